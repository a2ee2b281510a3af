/*
 * Holds the elements of a vector or matrix in one of two arrays, a float array for real data or a
 * TCplx array for complex data, chosen by FComplex, with element i at FOffset + i. SizeData is the
 * one place where length and kind change: it resizes or swaps the arrays, then runs SizeChanged
 * and OnSetSize. Most operations go through Apply (in place), ApplyFrom (from one source), Combine
 * (with one or two operands) or Reduce (a double accumulator over real data). These helpers check
 * ranges, pick the real or complex path, and raise through Math387.ERaise on bad input. Methods
 * with a source but no indexes size the result before writing into it.
 */
using System;
using System.Globalization;
using System.Text;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Vector or matrix data, real (SData) or complex (CData), with the element-wise operations
    /// that vectors and matrices share. Methods taking (Index, Len) work on that part of the data;
    /// Len = -1 means up to the end. Methods taking a source and no indexes size the result like
    /// the source first.
    /// </summary>
    public abstract partial class TMtxVec : TMtxVecBase
    {
        /// <summary>
        /// Only one of FSData and FCData holds the elements at a time. SizeData replaces the unused
        /// one with an empty array, so code must test FComplex before indexing either.
        /// </summary>
        internal float[] FSData = new float[0];
        internal TCplx[] FCData = new TCplx[0];
        internal bool FComplex;
        /// <summary>
        /// Wrappers behind Values and CValues, created on first use and then reused.
        /// </summary>
        private TFloatValues values;
        private TCplxValues cvalues;

        /// <summary>The real data array; element i is at SDataIndex(i).</summary>
        public float[] SData { get { return FSData; } }

        /// <summary>The complex data array; element i is at CDataIndex(i).</summary>
        public TCplx[] CData { get { return FCData; } }

        /// <summary>
        /// FOffset shifts element i to its place in the data array, so with a sub-range set,
        /// element 0 is not at array position 0. No bounds check is made here, unlike ElementIndex.
        /// </summary>
        public int SDataIndex(int i) { return FOffset + i; }

        /// <summary>
        /// Uses the same offset as SDataIndex, since both arrays are indexed alike.
        /// </summary>
        public int CDataIndex(int i) { return FOffset + i; }

        /// <summary>The real data array, for code that indexes it directly.</summary>
        public float[] Values1D { get { return FSData; } }

        public TCplx[] CValues1D { get { return FCData; } }

        /// <summary>Real elements.</summary>
        public TFloatValues Values { get { return values ?? (values = new TFloatValues(this)); } }

        /// <summary>Complex elements.</summary>
        public TCplxValues CValues { get { return cvalues ?? (cvalues = new TCplxValues(this)); } }

        /// <summary>
        /// Reads and writes go through the Values wrapper rather than FSData directly.
        /// </summary>
        public float this[int i]
        {
            get { return Values[i]; }
            set { Values[i] = value; }
        }

        /// <summary>
        /// Method forms of the default indexer, both routed through Values.
        /// </summary>
        public float get_DefaultArray(int i) { return Values[i]; }

        public void set_DefaultArray(int i, float value) { Values[i] = value; }

        /// <summary>Position of element i in the data array.</summary>
        internal int ElementIndex(int i)
        {
            // The unsigned cast folds the negative test into one compare. i = -1 becomes
            // 4294967295, which is never below FLength, so it raises just as i = FLength does.
            if ((uint)i >= (uint)FLength) throw new IndexOutOfRangeException("Index " + i + " out of range, Length = " + FLength);
            return FOffset + i;
        }

        /// <summary>Position of element (row, col) in the data array; matrices override.</summary>
        internal virtual int ElementIndex(int row, int col)
        {
            // A plain vector is treated as a single row, so only row 0 is accepted and col becomes
            // the element index.
            if (row != 0) throw new IndexOutOfRangeException("Row " + row + " out of range");
            return ElementIndex(col);
        }

        /// <summary>True when the elements are complex.</summary>
        public bool Complex
        {
            get { return FComplex; }
            // ReinterpretComplex is reached only when the flag actually changes; setting the
            // current value does nothing.
            set { if (value != FComplex) ReinterpretComplex(value); }
        }

        /// <summary>True when the elements hold integers (IValues).</summary>
        public bool IsInteger { get; set; }

        protected override void SetLength(int value)
        {
            // Setting Length keeps the current Complex and goes through SizeData, so it gets the
            // same checks and raises OnSetSize.
            SizeData(value, FComplex);
        }

        /// <summary>Sets the number of elements and whether they are complex, keeping the values that fit.</summary>
        internal void SizeData(int length, bool complex)
        {
            // A negative length raises before any state changes.
            if (length < 0) Math387.ERaise("Length can not be negative: " + length);
            // Nothing happens, and no OnSetSize is raised, when neither length nor kind changes.
            // This also makes Size(Src) do nothing when Src is this object.
            if (length == FLength && complex == FComplex) return;
            CheckResizable(length);
            // Switching kind replaces both arrays, so it is refused while IsSubRange is set.
            if (complex != FComplex && IsSubRange)
                Math387.ERaise("Can not change the Complex property while a sub-range is set");
            // Within the same kind, Array.Resize keeps the leading values and zero-fills any new
            // tail: length 3 to 5 keeps 3 values and adds 2 zeros. Across kinds a fresh zeroed
            // array is made and the old values are dropped, which is why PromoteToComplex copies
            // them out first.
            if (complex)
            {
                if (FComplex) Array.Resize(ref FCData, length);
                else FCData = new TCplx[length];
                FSData = new float[0];
            }
            else
            {
                if (!FComplex) Array.Resize(ref FSData, length);
                else FSData = new float[length];
                FCData = new TCplx[0];
            }
            // The integer array, when present, is kept at the same length as the data.
            if (FIData != null) Array.Resize(ref FIData, length);
            FComplex = complex;
            FLength = length;
            // Subclasses update their own state in SizeChanged before any OnSetSize handler runs.
            SizeChanged();
            OnSetSize?.Invoke(this);
        }

        /// <summary>Called after the size changed, before OnSetSize; matrices keep Rows and Cols in step.</summary>
        protected virtual void SizeChanged() { }

        /// <summary>Sizes like Src: its length and Complex.</summary>
        public virtual TMtxVec Size(TMtxVecBase Src)
        {
            // A source that is not a TMtxVec gives real data of its length.
            TMtxVec s = Src as TMtxVec;
            SizeData(Src.Length, s != null && s.FComplex);
            return this;
        }

        /// <summary>Sizes like Src, with the given Complex.</summary>
        public virtual TMtxVec Size(TMtxVecBase Src, bool Complex)
        {
            SizeData(Src.Length, Complex);
            return this;
        }

        internal void CheckReal(string name)
        {
            // Raises with the operation name as prefix, for example "Sum: complex data is not
            // supported".
            if (FComplex) Math387.ERaise(name + ": complex data is not supported");
        }

        private static void CheckSameLength(TMtxVec a, TMtxVec b)
        {
            // The whole-vector forms require equal lengths rather than resizing, because this
            // object is itself an operand.
            if (a.FLength != b.FLength) Math387.ERaise("Length mismatch: " + a.FLength + " <> " + b.FLength);
        }

        // ---- element-wise helpers ----

        internal TMtxVec Apply(Func<float, float> f, int Index, int Len, string name, Func<TCplx, TCplx> cf = null)
        {
            // CheckRange resolves Len before the loop, so Len = -1 works here.
            CheckRange(Index, ref Len);
            int o = FOffset + Index;
            // Complex data uses cf when one is given. Without cf it falls through to CheckReal,
            // which raises, so operations with no complex form (Ceil, Round, SubFrom, Normalize)
            // reject complex data.
            if (FComplex && cf != null)
            {
                for (int i = 0; i < Len; i++) FCData[o + i] = cf(FCData[o + i]);
                return this;
            }
            CheckReal(name);
            for (int i = 0; i < Len; i++) FSData[o + i] = f(FSData[o + i]);
            return this;
        }

        internal TMtxVec Apply(Func<float, float> f, string name, Func<TCplx, TCplx> cf = null)
        {
            return Apply(f, 0, FLength, name, cf);
        }

        internal TMtxVec ApplyFrom(TMtxVec Src, Func<float, float> f, int SrcIndex, int Index, int Len, string name, Func<TCplx, TCplx> cf = null)
        {
            // Both ranges are checked against the same Len. After -1 is resolved, the count must
            // fit Src from SrcIndex and this object from Index.
            Src.CheckRange(SrcIndex, ref Len);
            CheckRange(Index, ref Len);
            int so = Src.FOffset + SrcIndex, o = FOffset + Index;
            // Either side being complex takes the complex path. A real destination is promoted in
            // place, so its elements outside the range keep their values as real parts. Real
            // source elements are read through ComplexAt with a zero imaginary part.
            if (cf != null && (Src.FComplex || FComplex))
            {
                if (!FComplex) PromoteToComplex();
                for (int i = 0; i < Len; i++) FCData[o + i] = cf(Src.ComplexAt(so + i));
                return this;
            }
            // Without cf, complex data on either side raises here.
            Src.CheckReal(name);
            CheckReal(name);
            for (int i = 0; i < Len; i++) FSData[o + i] = f(Src.FSData[so + i]);
            return this;
        }

        internal TMtxVec ApplyFrom(TMtxVec Src, Func<float, float> f, string name, Func<TCplx, TCplx> cf = null)
        {
            // The check comes before Size so that a rejected complex source leaves this object's
            // size untouched.
            if (cf == null) Src.CheckReal(name);
            // After Size(Src) this object has Src's length and kind. The ranged call then covers
            // 0..Src.Length-1 and, for a complex Src, already has complex storage.
            Size(Src);
            return ApplyFrom(Src, f, 0, 0, Src.FLength, name, cf);
        }

        internal TMtxVec Combine(TMtxVec A, Func<float, float, float> f, int AIndex, int Index, int Len, string name, Func<TCplx, TCplx, TCplx> cf = null)
        {
            A.CheckRange(AIndex, ref Len);
            CheckRange(Index, ref Len);
            // Combine works in place: element o + i becomes f or cf of its own old value and A's
            // element, so this object is the left operand.
            int ao = A.FOffset + AIndex, o = FOffset + Index;
            if (cf != null && (A.FComplex || FComplex))
            {
                if (!FComplex) PromoteToComplex();
                // With this real and A complex, PromoteToComplex has kept this object's values as
                // real parts before they are combined.
                for (int i = 0; i < Len; i++) FCData[o + i] = cf(FCData[o + i], A.ComplexAt(ao + i));
                return this;
            }
            A.CheckReal(name);
            CheckReal(name);
            for (int i = 0; i < Len; i++) FSData[o + i] = f(FSData[o + i], A.FSData[ao + i]);
            return this;
        }

        internal TMtxVec Combine(TMtxVec A, Func<float, float, float> f, string name, Func<TCplx, TCplx, TCplx> cf = null)
        {
            CheckSameLength(this, A);
            return Combine(A, f, 0, 0, FLength, name, cf);
        }

        internal TMtxVec Combine(TMtxVec A, TMtxVec B, Func<float, float, float> f, int AIndex, int BIndex, int Index, int Len, string name, Func<TCplx, TCplx, TCplx> cf = null)
        {
            // All three ranges share one Len, resolved from A first and then narrowed by B and
            // this object.
            A.CheckRange(AIndex, ref Len);
            B.CheckRange(BIndex, ref Len);
            CheckRange(Index, ref Len);
            int ao = A.FOffset + AIndex, bo = B.FOffset + BIndex, o = FOffset + Index;
            if (cf != null && (A.FComplex || B.FComplex || FComplex))
            {
                if (!FComplex) PromoteToComplex();
                for (int i = 0; i < Len; i++) FCData[o + i] = cf(A.ComplexAt(ao + i), B.ComplexAt(bo + i));
                return this;
            }
            A.CheckReal(name);
            B.CheckReal(name);
            CheckReal(name);
            for (int i = 0; i < Len; i++) FSData[o + i] = f(A.FSData[ao + i], B.FSData[bo + i]);
            return this;
        }

        internal TMtxVec Combine(TMtxVec A, TMtxVec B, Func<float, float, float> f, string name, Func<TCplx, TCplx, TCplx> cf = null)
        {
            CheckSameLength(A, B);
            // c is true only when a complex form exists and an operand is complex; the result is
            // then sized complex.
            bool c = cf != null && (A.FComplex || B.FComplex);
            // Only A is tested here. B's kind is tested in the ranged call after sizing.
            if (!c) A.CheckReal(name);
            // An operand that is also the result keeps its values when it becomes complex.
            if (c && (ReferenceEquals(A, this) || ReferenceEquals(B, this))) PromoteToComplex();
            // Size follows A's length. When this object is A or B and was just promoted, SizeData
            // finds nothing to change and keeps the values. Example: X.Add(X, Y) with X real and Y
            // complex promotes X, keeping its values, and then writes the complex sum.
            Size(A, c);
            return Combine(A, B, f, 0, 0, 0, A.FLength, name, cf);
        }

        /// <summary>
        /// Accumulates in double and returns the double, which callers cast to float. The seed is
        /// the result for an empty range: 0 for Sum, 1 for Product.
        /// </summary>
        internal double Reduce(Func<double, float, double> f, double seed, int Index, int Len, string name)
        {
            CheckReal(name);
            CheckRange(Index, ref Len);
            int o = FOffset + Index;
            double acc = seed;
            for (int i = 0; i < Len; i++) acc = f(acc, FSData[o + i]);
            return acc;
        }

        // ---- copying ----

        /// <summary>Copies the values (and size) of Src.</summary>
        public virtual TMtxVec Copy(TMtxVec Src)
        {
            // Copying onto itself would change nothing, so it returns before any resize.
            if (ReferenceEquals(Src, this)) return this;
            // After Size the kinds match, so the FComplex test picks the right array on both
            // sides.
            Size(Src);
            if (FComplex) Array.Copy(Src.FCData, Src.FOffset, FCData, FOffset, FLength);
            else Array.Copy(Src.FSData, Src.FOffset, FSData, FOffset, FLength);
            return this;
        }

        /// <summary>Copies Len elements of Src starting at SrcIndex to Index.</summary>
        public TMtxVec Copy(TMtxVec Src, int SrcIndex, int Index, int Len)
        {
            // The ranged copy never resizes or converts, so the kinds must already match.
            if (Src.FComplex != FComplex) Math387.ERaise("Copy: Complex properties do not match");
            Src.CheckRange(SrcIndex, ref Len);
            CheckRange(Index, ref Len);
            if (FComplex) Array.Copy(Src.FCData, Src.FOffset + SrcIndex, FCData, FOffset + Index, Len);
            else Array.Copy(Src.FSData, Src.FOffset + SrcIndex, FSData, FOffset + Index, Len);
            return this;
        }

        /// <summary>Copies the values of an integer vector as real values.</summary>
        public TMtxVec Copy(TVecInt Src)
        {
            SizeData(Src.Length, false);
            // Each int is converted to float. Values above 2^24 in magnitude may round: 16777217
            // becomes 16777216.
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = Src.FIData[Src.FOffset + i];
            return this;
        }

        /// <summary>Copies Len values from a float array, starting at ArrayIndex, to Index.</summary>
        public TMtxVec CopyFromArray(float[] Src, int ArrayIndex, int Index, int Len)
        {
            // Only the destination range is checked here. A source range past the end of Src makes
            // Array.Copy throw ArgumentException.
            CheckReal("CopyFromArray");
            CheckRange(Index, ref Len);
            Array.Copy(Src, ArrayIndex, FSData, FOffset + Index, Len);
            return this;
        }

        /// <summary>Sets the values (real, or complex pairs re, im) from an array.</summary>
        public TMtxVec SetIt(bool AComplex, float[] A)
        {
            if (AComplex)
            {
                // An odd array length drops the last value: 5 floats give 2 complex elements, and
                // A[4] is unused.
                SizeData(A.Length / 2, true);
                for (int i = 0; i < FLength; i++) FCData[FOffset + i] = new TCplx(A[2 * i], A[2 * i + 1]);
            }
            else
            {
                SizeData(A.Length, false);
                Array.Copy(A, 0, FSData, FOffset, A.Length);
            }
            return this;
        }

        // ---- setting values ----

        public TMtxVec SetZero() { return SetZero(0, FLength); }

        public TMtxVec SetZero(int Index, int Len)
        {
            CheckRange(Index, ref Len);
            // Array.Clear sets complex elements to 0 + 0i and real elements to 0.
            if (FComplex) Array.Clear(FCData, FOffset + Index, Len);
            else Array.Clear(FSData, FOffset + Index, Len);
            return this;
        }

        public TMtxVec SetVal(float Value) { return SetVal(Value, 0, FLength); }

        public TMtxVec SetVal(float Value, int Index, int Len)
        {
            CheckRange(Index, ref Len);
            // Complex data gets Value as its real part and zero as its imaginary part.
            if (FComplex) for (int i = 0; i < Len; i++) FCData[FOffset + Index + i] = new TCplx(Value, 0);
            else for (int i = 0; i < Len; i++) FSData[FOffset + Index + i] = Value;
            return this;
        }

        // ---- unary functions: in place, or of a source ----

        /// <summary>Absolute values; complex elements become their real magnitudes.</summary>
        public TMtxVec Abs() { return Abs(this); }

        public TMtxVec Abs(TMtxVec Src)
        {
            // Real sources go through ApplyFrom. Complex sources need a change of kind, handled
            // below.
            if (!Src.FComplex) return ApplyFrom(Src, x => System.Math.Abs(x), "Abs");
            // Magnitudes are computed into a separate array before sizing, because Size(Src,
            // false) on complex data drops FCData. With Src == this, the input would otherwise be
            // lost. Example: 3 + 4i gives 5.
            float[] r = new float[Src.FLength];
            for (int i = 0; i < r.Length; i++)
            {
                TCplx c = Src.FCData[Src.FOffset + i];
                r[i] = (float)System.Math.Sqrt((double)c.Re * c.Re + (double)c.Im * c.Im);
            }
            Size(Src, false);
            Array.Copy(r, 0, FSData, FOffset, r.Length);
            return this;
        }

        /// <summary>
        /// Complex elements are squared as c * c, computed in double through CplxOps.
        /// </summary>
        public TMtxVec Sqr() { return Apply(x => x * x, "Sqr", c => CplxOps.Mul(c, c)); }

        public TMtxVec Sqr(TMtxVec Src) { return ApplyFrom(Src, x => x * x, "Sqr", c => CplxOps.Mul(c, c)); }

        /// <summary>
        /// A real negative value gives NaN from System.Math.Sqrt. Complex data uses CplxOps.Sqrt:
        /// the root of the magnitude at half the Atan2 angle.
        /// </summary>
        public TMtxVec Sqrt() { return Apply(x => (float)System.Math.Sqrt(x), "Sqrt", CplxOps.Sqrt); }

        public TMtxVec Sqrt(TMtxVec Src) { return ApplyFrom(Src, x => (float)System.Math.Sqrt(x), "Sqrt", CplxOps.Sqrt); }

        public TMtxVec Exp() { return Apply(x => (float)System.Math.Exp(x), "Exp", CplxOps.Exp); }

        public TMtxVec Exp(TMtxVec Src) { return ApplyFrom(Src, x => (float)System.Math.Exp(x), "Exp", CplxOps.Exp); }

        public TMtxVec Exp(int Index, int Len) { return Apply(x => (float)System.Math.Exp(x), Index, Len, "Exp", CplxOps.Exp); }

        /// <summary>
        /// Real zero gives negative infinity and real negatives give NaN. Complex data gives log|z|
        /// + i arg z.
        /// </summary>
        public TMtxVec Ln() { return Apply(x => (float)System.Math.Log(x), "Ln", CplxOps.Ln); }

        public TMtxVec Ln(TMtxVec Src) { return ApplyFrom(Src, x => (float)System.Math.Log(x), "Ln", CplxOps.Ln); }

        /// <summary>
        /// A real zero element becomes infinity.
        /// </summary>
        public TMtxVec Inv() { return Apply(x => 1 / x, "Inv", CplxOps.Inv); }

        public TMtxVec Inv(TMtxVec Src) { return ApplyFrom(Src, x => 1 / x, "Inv", CplxOps.Inv); }

        /// <summary>Changes the sign of every element.</summary>
        public TMtxVec Sign() { return Apply(x => -x, "Sign", CplxOps.Neg); }

        public TMtxVec Sign(TMtxVec Src) { return ApplyFrom(Src, x => -x, "Sign", CplxOps.Neg); }

        public TMtxVec Sign(TMtxVec Src, int SrcIndex, int Index, int Len) { return ApplyFrom(Src, x => -x, SrcIndex, Index, Len, "Sign", CplxOps.Neg); }

        /// <summary>
        /// Ceil, Trunc and Round have no complex form, so they raise on complex data.
        /// </summary>
        public TMtxVec Ceil() { return Apply(x => (float)System.Math.Ceiling(x), "Ceil"); }

        public TMtxVec Trunc() { return Apply(x => (float)System.Math.Truncate(x), "Trunc"); }

        /// <summary>
        /// System.Math.Round rounds halves to the even neighbour: 2.5 becomes 2, and 3.5 becomes 4.
        /// </summary>
        public TMtxVec Round() { return Apply(x => (float)System.Math.Round(x), "Round"); }

        /// <summary>
        /// Power has no complex form. A negative base with a non-integer exponent gives NaN.
        /// </summary>
        public TMtxVec Power(float Exponent) { return Apply(x => (float)System.Math.Pow(x, Exponent), "Power"); }

        public TMtxVec IntPower(int Exponent) { return Apply(x => (float)Math387.IntPower(x, Exponent), "IntPower"); }

        public TMtxVec IntPower(TMtxVec Src, int Exponent) { return ApplyFrom(Src, x => (float)Math387.IntPower(x, Exponent), "IntPower"); }

        /// <summary>Complex conjugate of Src.</summary>
        public TMtxVec Conj(TMtxVec Src)
        {
            // Size comes first, so the result's kind follows Src. A real result is just a copy,
            // and Copy returns at once when Src is this object.
            Size(Src);
            if (!FComplex) return Copy(Src);
            // Each element is read before it is written, so Src == this works in place.
            for (int i = 0; i < FLength; i++)
            {
                TCplx c = Src.FCData[Src.FOffset + i];
                FCData[FOffset + i] = new TCplx(c.Re, -c.Im);
            }
            return this;
        }

        // ---- arithmetic with a scalar ----

        public TMtxVec Add(float Value) { return Apply(x => x + Value, "Add", c => CplxOps.Add(c, Value)); }

        public TMtxVec Add(float Value, int Index, int Len) { return Apply(x => x + Value, Index, Len, "Add", c => CplxOps.Add(c, Value)); }

        /// <summary>
        /// On the complex path, subtraction is done as addition of -Value.
        /// </summary>
        public TMtxVec Sub(float Value) { return Apply(x => x - Value, "Sub", c => CplxOps.Add(c, -Value)); }

        public TMtxVec Sub(float Value, int Index, int Len) { return Apply(x => x - Value, Index, Len, "Sub", c => CplxOps.Add(c, -Value)); }

        /// <summary>Value minus each element.</summary>
        public TMtxVec SubFrom(float Value) { return Apply(x => Value - x, "SubFrom"); }

        public TMtxVec Mul(float Value) { return Apply(x => x * Value, "Mul", c => CplxOps.Scale(c, Value)); }

        /// <summary>
        /// The double is narrowed to float before scaling.
        /// </summary>
        public TMtxVec Mul(double Value) { return Mul((float)Value); }

        public TMtxVec Mul(float Value, int Index, int Len) { return Apply(x => x * Value, Index, Len, "Mul", c => CplxOps.Scale(c, Value)); }

        public TMtxVec Scale(float Factor) { return Mul(Factor); }

        /// <summary>Src plus Value.</summary>
        public TMtxVec Add(TMtxVec Src, float Value) { return ApplyFrom(Src, x => x + Value, "Add", c => CplxOps.Add(c, Value)); }

        /// <summary>Src times Value.</summary>
        public TMtxVec Mul(TMtxVec Src, float Value) { return ApplyFrom(Src, x => x * Value, "Mul", c => CplxOps.Scale(c, Value)); }

        /// <summary>Multiplies by a complex number; real data only by a real one.</summary>
        public TMtxVec Mul(TCplx Value)
        {
            // Real data with a complex factor raises here instead of being promoted.
            if (!FComplex)
            {
                if (Value.Im != 0) Math387.ERaise("Mul: real data can not be multiplied by a complex number");
                return Mul(Value.Re);
            }
            // This product is formed in float arithmetic, not in double through CplxOps as the
            // other complex paths are. c holds the old element, so both parts use the value from
            // before the write.
            for (int i = 0; i < FLength; i++)
            {
                TCplx c = FCData[FOffset + i];
                FCData[FOffset + i] = new TCplx(c.Re * Value.Re - c.Im * Value.Im, c.Re * Value.Im + c.Im * Value.Re);
            }
            return this;
        }

        /// <summary>
        /// Complex elements are scaled by the double 1.0 / Value; real elements are divided
        /// directly.
        /// </summary>
        public TMtxVec Divide(float Value) { return Apply(x => x / Value, "Divide", c => CplxOps.Scale(c, 1.0 / Value)); }

        // ---- arithmetic with vectors ----

        public TMtxVec Add(TMtxVec A) { return Combine(A, (x, y) => x + y, "Add", CplxOps.Add); }

        /// <summary>
        /// The result takes A's length, and B must match it.
        /// </summary>
        public TMtxVec Add(TMtxVec A, TMtxVec B) { return Combine(A, B, (x, y) => x + y, "Add", CplxOps.Add); }

        /// <summary>
        /// The ranged forms write into the given range without resizing this object.
        /// </summary>
        public TMtxVec Add(TMtxVec A, int AIndex, int Index, int Len) { return Combine(A, (x, y) => x + y, AIndex, Index, Len, "Add", CplxOps.Add); }

        public TMtxVec Add(TMtxVec A, TMtxVec B, int AIndex, int BIndex, int Index, int Len) { return Combine(A, B, (x, y) => x + y, AIndex, BIndex, Index, Len, "Add", CplxOps.Add); }

        public TMtxVec Sub(TMtxVec A) { return Combine(A, (x, y) => x - y, "Sub", CplxOps.Sub); }

        public TMtxVec Sub(TMtxVec A, TMtxVec B) { return Combine(A, B, (x, y) => x - y, "Sub", CplxOps.Sub); }

        public TMtxVec Sub(TMtxVec A, int AIndex, int Index, int Len) { return Combine(A, (x, y) => x - y, AIndex, Index, Len, "Sub", CplxOps.Sub); }

        public TMtxVec Sub(TMtxVec A, TMtxVec B, int AIndex, int BIndex, int Index, int Len) { return Combine(A, B, (x, y) => x - y, AIndex, BIndex, Index, Len, "Sub", CplxOps.Sub); }

        public TMtxVec Mul(TMtxVec A) { return Combine(A, (x, y) => x * y, "Mul", CplxOps.Mul); }

        public TMtxVec Mul(TMtxVec A, TMtxVec B) { return Combine(A, B, (x, y) => x * y, "Mul", CplxOps.Mul); }

        public TMtxVec Mul(TMtxVec A, int AIndex, int Index, int Len) { return Combine(A, (x, y) => x * y, AIndex, Index, Len, "Mul", CplxOps.Mul); }

        public TMtxVec Mul(TMtxVec A, TMtxVec B, int AIndex, int BIndex, int Index, int Len) { return Combine(A, B, (x, y) => x * y, AIndex, BIndex, Index, Len, "Mul", CplxOps.Mul); }

        /// <summary>
        /// A real zero divisor gives infinity or NaN; Divide(Vec, ZeroValue) substitutes a chosen
        /// value instead.
        /// </summary>
        public TMtxVec Divide(TMtxVec A) { return Combine(A, (x, y) => x / y, "Divide", CplxOps.Div); }

        public TMtxVec Divide(TMtxVec A, TMtxVec B) { return Combine(A, B, (x, y) => x / y, "Divide", CplxOps.Div); }

        public TMtxVec Divide(TMtxVec A, int AIndex, int Index, int Len) { return Combine(A, (x, y) => x / y, AIndex, Index, Len, "Divide", CplxOps.Div); }

        /// <summary>Adds Factor times A.</summary>
        public TMtxVec AddScaled(TMtxVec A, float Factor) { return Combine(A, (x, y) => x + Factor * y, "AddScaled", (x, y) => CplxOps.Add(x, CplxOps.Scale(y, Factor))); }

        /// <summary>
        /// Complex path: y is scaled by Factor in double, then added to x.
        /// </summary>
        public TMtxVec AddScaled(TMtxVec A, float Factor, int AIndex, int Index, int Len) { return Combine(A, (x, y) => x + Factor * y, AIndex, Index, Len, "AddScaled", (x, y) => CplxOps.Add(x, CplxOps.Scale(y, Factor))); }

        /// <summary>(Src - SubValue) / DivValue.</summary>
        public TMtxVec Normalize(TMtxVec Src, float SubValue, float DivValue) { return ApplyFrom(Src, x => (x - SubValue) / DivValue, "Normalize"); }

        /// <summary>
        /// Real only, since no complex form is passed.
        /// </summary>
        public TMtxVec Normalize(float SubValue, float DivValue) { return Apply(x => (x - SubValue) / DivValue, "Normalize"); }

        // ---- reductions ----

        public float Sum() { return (float)Reduce((a, x) => a + x, 0, 0, FLength, "Sum"); }

        /// <summary>Sum of the elements, real or complex.</summary>
        public void Sum(ref TCplx ASum)
        {
            // Complex sums accumulate in float, unlike Sum(), which accumulates in double.
            ASum = new TCplx();
            if (!FComplex) { ASum.Re = Sum(); return; }
            for (int i = 0; i < FLength; i++) { ASum.Re += FCData[FOffset + i].Re; ASum.Im += FCData[FOffset + i].Im; }
        }

        public float Sum(int Index, int Len) { return (float)Reduce((a, x) => a + x, 0, Index, Len, "Sum"); }

        public float Mean() { return Mean(0, FLength); }

        public float Mean(int Index, int Len)
        {
            // CheckRange is needed here even though Sum checks again: it turns Len = -1 into the
            // real count before the division. Index 2 with Len -1 on 10 elements gives Len 8. An
            // empty range gives 0 / 0, NaN.
            CheckRange(Index, ref Len);
            return Sum(Index, Len) / Len;
        }

        public float SumOfSquares() { return (float)SqrSum(0, FLength); }

        public float SumOfSquares(int Index, int Len) { return (float)SqrSum(Index, Len); }

        /// <summary>Sum of the squared magnitudes (|z|^2 for complex data).</summary>
        internal double SqrSum(int Index, int Len)
        {
            // Real data is squared in double through Reduce. Complex data sums Re^2 + Im^2 for
            // each element.
            if (!FComplex) return Reduce((a, x) => a + (double)x * x, 0, Index, Len, "SumOfSquares");
            CheckRange(Index, ref Len);
            double acc = 0;
            for (int i = FOffset + Index; i < FOffset + Index + Len; i++) acc += (double)FCData[i].Re * FCData[i].Re + (double)FCData[i].Im * FCData[i].Im;
            return acc;
        }

        /// <summary>Euclidean norm.</summary>
        public float NormL2() { return (float)System.Math.Sqrt(SqrSum(0, FLength)); }

        /// <summary>Root mean square.</summary>
        public float RMS() { return (float)System.Math.Sqrt(SqrSum(0, FLength) / FLength); }

        /// <summary>Sample standard deviation (divisor n - 1).</summary>
        public float StdDev() { return StdDev(Mean()); }

        /// <summary>Sample standard deviation around AMean (divisor n - 1).</summary>
        public float StdDev(float AMean)
        {
            // Real only through Reduce, divided by n - 1. Values 1, 2, 3 with mean 2 give ss = 2,
            // then 2 / 2 = 1, so StdDev is 1. A single element gives 0 / 0, NaN.
            double ss = Reduce((a, x) => a + ((double)x - AMean) * ((double)x - AMean), 0, 0, FLength, "StdDev");
            return (float)System.Math.Sqrt(ss / (FLength - 1));
        }

        public float Max()
        {
            // Emptiness is checked first, because Reduce would otherwise return its seed, negative
            // infinity.
            if (FLength == 0) Math387.ERaise("Max: the vector is empty");
            return (float)Reduce((a, x) => x > a ? x : a, float.NegativeInfinity, 0, FLength, "Max");
        }

        public float Min()
        {
            // The same check applies here; without it an empty vector would give the seed,
            // positive infinity.
            if (FLength == 0) Math387.ERaise("Min: the vector is empty");
            return (float)Reduce((a, x) => x < a ? x : a, float.PositiveInfinity, 0, FLength, "Min");
        }

        /// <summary>The largest value and the index of its first occurrence.</summary>
        public void Max(ref float AMax, ref int AIndex)
        {
            CheckReal("Max");
            if (FLength == 0) Math387.ERaise("Max: the vector is empty");
            // Strict > keeps the first occurrence: [3, 5, 5] gives AMax 5 and AIndex 1. AIndex
            // counts from element 0 of this view, not from the start of the array.
            AIndex = 0;
            AMax = FSData[FOffset];
            for (int i = 1; i < FLength; i++)
                if (FSData[FOffset + i] > AMax) { AMax = FSData[FOffset + i]; AIndex = i; }
        }

        /// <summary>
        /// The largest and the smallest element; both 0 for an empty vector (the spectra clear
        /// their Phase before MinMax when a result has no phase).
        /// </summary>
        public void MaxMin(out float AMax, out float AMin)
        {
            // Both out values are set before the early return, as C# requires.
            AMax = AMin = 0;
            if (FLength == 0) return;
            // Two passes over the data, one for each bound; each raises on complex data.
            AMax = Max();
            AMin = Min();
        }

        public float DotProd(TMtxVec A)
        {
            CheckSameLength(this, A);
            return DotProd(A, 0, 0, FLength);
        }

        public float DotProd(TMtxVec A, int AIndex, int Index, int Len)
        {
            // Both operands must be real, and the sum is formed in double.
            A.CheckReal("DotProd");
            CheckReal("DotProd");
            A.CheckRange(AIndex, ref Len);
            CheckRange(Index, ref Len);
            double s = 0;
            for (int i = 0; i < Len; i++) s += (double)FSData[FOffset + Index + i] * A.FSData[A.FOffset + AIndex + i];
            return (float)s;
        }

        /// <summary>Product of all elements.</summary>
        public void Product(out float AProduct)
        {
            // Empty data yields the seed, 1.
            AProduct = (float)Reduce((a, x) => a * x, 1, 0, FLength, "Product");
        }

        /// <summary>Middle value of the sorted elements; the mean of the two middle values for an even count.</summary>
        public float Median()
        {
            CheckReal("Median");
            if (FLength == 0) Math387.ERaise("Median: the vector is empty");
            // Sorting a copy leaves the data order unchanged. Example: 4, 1, 3, 2 sorts to 1, 2,
            // 3, 4, h = 2, and the result is (2 + 3) / 2 = 2.5.
            float[] s = new float[FLength];
            Array.Copy(FSData, FOffset, s, 0, FLength);
            Array.Sort(s);
            int h = FLength / 2;
            return (FLength % 2 == 1) ? s[h] : 0.5f * (s[h - 1] + s[h]);
        }

        // ---- random values ----

        /// <summary>Normally distributed random values with mean AMean and standard deviation AStdDev.</summary>
        public TMtxVec RandGauss(float AMean, float AStdDev)
        {
            CheckReal("RandGauss");
            // Draws from Math387's generator, with no seed given here; the overloads that take a
            // Seed use their own Random.
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = (float)(AMean + AStdDev * Math387.RandomGaussian());
            return this;
        }

        /// <summary>Uniformly distributed random values in [0, 1).</summary>
        public TMtxVec RandUniform()
        {
            CheckReal("RandUniform");
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = (float)Math387.RandomUniform();
            return this;
        }

        /// <summary>The elements as text, complex elements as re+imi.</summary>
        public string ComplexValues
        {
            get
            {
                // Empty data gives "[]". Real elements use the invariant culture, so [1, 2.5]
                // prints the same whatever the current culture.
                StringBuilder sb = new StringBuilder("[");
                for (int i = 0; i < FLength; i++)
                {
                    if (i > 0) sb.Append(", ");
                    // Complex elements are written by TCplx.ToString.
                    sb.Append(FComplex ? FCData[FOffset + i].ToString() : FSData[FOffset + i].ToString(CultureInfo.InvariantCulture));
                }
                return sb.Append(']').ToString();
            }
        }

        /// <summary>
        /// ToString returns the same text as ComplexValues.
        /// </summary>
        public override string ToString() { return ComplexValues; }
    }

    /// <summary>Vectors and matrices that hold every element in memory.</summary>
    public abstract partial class TDenseMtxVec : TMtxVec
    {
    }
}
