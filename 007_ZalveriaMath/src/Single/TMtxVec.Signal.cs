using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>Complex arithmetic of the element-wise operations, in double precision.</summary>
    internal static class CplxOps
    {
        private static TCplx C(double re, double im) { return new TCplx((float)re, (float)im); }

        public static TCplx Add(TCplx a, TCplx b) { return C((double)a.Re + b.Re, (double)a.Im + b.Im); }

        public static TCplx Sub(TCplx a, TCplx b) { return C((double)a.Re - b.Re, (double)a.Im - b.Im); }

        public static TCplx Neg(TCplx a) { return new TCplx(-a.Re, -a.Im); }

        public static TCplx Conj(TCplx a) { return new TCplx(a.Re, -a.Im); }

        public static TCplx Scale(TCplx a, double b) { return C(a.Re * b, a.Im * b); }

        public static TCplx Mul(TCplx a, TCplx b)
        {
            return C((double)a.Re * b.Re - (double)a.Im * b.Im, (double)a.Re * b.Im + (double)a.Im * b.Re);
        }

        public static TCplx Div(TCplx a, TCplx b)
        {
            double d = (double)b.Re * b.Re + (double)b.Im * b.Im;
            return C(((double)a.Re * b.Re + (double)a.Im * b.Im) / d, ((double)a.Im * b.Re - (double)a.Re * b.Im) / d);
        }

        public static TCplx Inv(TCplx a) { return Div(new TCplx(1, 0), a); }

        public static double Abs(TCplx a) { return Hypot(a.Re, a.Im); }

        public static double Hypot(double x, double y)
        {
            x = System.Math.Abs(x); y = System.Math.Abs(y);
            double m = System.Math.Max(x, y);
            if (m == 0 || double.IsInfinity(m)) return m;
            double r = System.Math.Min(x, y) / m;
            return m * System.Math.Sqrt(1 + r * r);
        }

        public static double Arg(TCplx a) { return System.Math.Atan2(a.Im, a.Re); }

        public static TCplx Exp(TCplx a)
        {
            double e = System.Math.Exp(a.Re);
            return C(e * System.Math.Cos(a.Im), e * System.Math.Sin(a.Im));
        }

        public static TCplx Ln(TCplx a) { return C(System.Math.Log(Abs(a)), Arg(a)); }

        public static TCplx Sqrt(TCplx a)
        {
            double r = System.Math.Sqrt(Abs(a)), t = Arg(a) / 2;
            return C(r * System.Math.Cos(t), r * System.Math.Sin(t));
        }

        /// <summary>exp(i * x).</summary>
        public static TCplx Expj(double x) { return C(System.Math.Cos(x), System.Math.Sin(x)); }
    }

    // Members the signal-processing components (010) call on every vector and matrix.
    public abstract partial class TMtxVec
    {
        /// <summary>Raised after the size (Length or Complex) changed.</summary>
        public TMtxNotifyEvent OnSetSize { get; set; }

        /// <summary>Element i of the data array as a complex number (a real element with zero imaginary part).</summary>
        internal TCplx ComplexAt(int i) { return FComplex ? FCData[i] : new TCplx(FSData[i], 0); }

        /// <summary>Makes real data complex keeping the values as real parts.</summary>
        internal void PromoteToComplex()
        {
            if (FComplex) return;
            float[] r = new float[FLength];
            Array.Copy(FSData, FOffset, r, 0, FLength);
            SizeData(FLength, true);
            for (int i = 0; i < r.Length; i++) FCData[FOffset + i] = new TCplx(r[i], 0);
        }

        /// <summary>The real elements, [i] or [row, col], get and set.</summary>
        public TFloatValues DefaultArray { get { return Values; } }

        /// <summary>Resolves Len = -1 (to the end) and checks that Index..Index+Len-1 lies inside the data.</summary>
        public void ValidateParams(int Index, ref int Len)
        {
            CheckRange(Index, ref Len);
        }

        /// <summary>Resolves Len = -1 (the rest of Src) and checks both ranges, for Len elements of Src from SrcIndex written from Index on.</summary>
        public void ValidateParams(TMtxVec Src, int SrcIndex, int Index, ref int Len)
        {
            Src.CheckRange(SrcIndex, ref Len);
            CheckRange(Index, ref Len);
        }

        /// <summary>Empties the object: no elements, real, no sub-range.</summary>
        public virtual void Reset()
        {
            SetFullRange();
            SizeData(0, false);
        }

        // ---- arrays ----

        /// <summary>Real values from Src; the length becomes Src.Length.</summary>
        public TMtxVec CopyFromArray(float[] Src)
        {
            SizeData(Src.Length, false);
            Array.Copy(Src, 0, FSData, FOffset, Src.Length);
            return this;
        }

        /// <summary>Copies Len complex values from Src, starting at ArrayIndex, to Index.</summary>
        public TMtxVec CopyFromArray(TCplx[] Src, int ArrayIndex, int Index, int Len)
        {
            if (!FComplex) Math387.ERaise("CopyFromArray: the object is not complex");
            CheckRange(Index, ref Len);
            Array.Copy(Src, ArrayIndex, FCData, FOffset + Index, Len);
            return this;
        }

        /// <summary>Copies the real values to Dst, which is made Length long unless it already is.</summary>
        public void CopyToArray(ref float[] Dst)
        {
            SizeToArray(ref Dst);
            Array.Copy(FSData, FOffset, Dst, 0, FLength);
        }

        /// <summary>Makes Dst a float array of Length elements unless it already is.</summary>
        public void SizeToArray(ref float[] Dst)
        {
            CheckReal("SizeToArray");
            if (Dst == null || Dst.Length != FLength) Dst = new float[FLength];
        }

        // ---- setting values ----

        public TMtxVec SetVal(TCplx Value) { return SetVal(Value, 0, FLength); }

        /// <summary>Sets Len elements from Index to Value; real data takes the real part when the imaginary part is zero.</summary>
        public TMtxVec SetVal(TCplx Value, int Index, int Len)
        {
            if (!FComplex)
            {
                if (Value.Im != 0) Math387.ERaise("SetVal: real data can not hold a complex value");
                return SetVal(Value.Re, Index, Len);
            }
            CheckRange(Index, ref Len);
            for (int i = 0; i < Len; i++) FCData[FOffset + Index + i] = Value;
            return this;
        }

        // ---- element-wise functions ----

        /// <summary>Complex conjugate in place (real data is left as it is).</summary>
        public TMtxVec Conj()
        {
            if (FComplex) for (int i = 0; i < FLength; i++) FCData[FOffset + i].Im = -FCData[FOffset + i].Im;
            return this;
        }

        public TMtxVec Sin() { return Apply(x => (float)System.Math.Sin(x), "Sin"); }

        public TMtxVec Cos() { return Apply(x => (float)System.Math.Cos(x), "Cos"); }

        public TMtxVec Tan() { return Apply(x => (float)System.Math.Tan(x), "Tan"); }

        public TMtxVec Log10() { return Apply(x => (float)System.Math.Log10(x), "Log10"); }

        /// <summary>Logarithm to the base Base.</summary>
        public TMtxVec LogN(float Base)
        {
            double lb = System.Math.Log(Base);
            return Apply(x => (float)(System.Math.Log(x) / lb), "LogN");
        }

        /// <summary>10 to the power of each element.</summary>
        public TMtxVec Exp10() { return Apply(x => (float)System.Math.Pow(10, x), "Exp10"); }

        public TMtxVec Exp10(TMtxVec Src) { return ApplyFrom(Src, x => (float)System.Math.Pow(10, x), "Exp10"); }

        /// <summary>Cube root (negative for negative values).</summary>
        public TMtxVec Cbrt() { return Apply(x => (float)(System.Math.Sign(x) * System.Math.Pow(System.Math.Abs(x), 1.0 / 3)), "Cbrt"); }

        /// <summary>Values above Value become Value.</summary>
        public TMtxVec ThreshTop(float Value) { return Apply(x => x > Value ? Value : x, "ThreshTop"); }

        /// <summary>Values below Value become Value.</summary>
        public TMtxVec ThreshBottom(float Value) { return Apply(x => x < Value ? Value : x, "ThreshBottom"); }

        /// <summary>In place: values above GTLevel become GTValue, values below LTLevel become LTValue.</summary>
        public TMtxVec ThresholdGT_LT(float GTLevel, float GTValue, float LTLevel, float LTValue)
        {
            return Apply(x => x > GTLevel ? GTValue : (x < LTLevel ? LTValue : x), "ThresholdGT_LT");
        }

        // ---- arithmetic ----

        /// <summary>Adds Value to every element (complex data adds it to the real parts).</summary>
        public TMtxVec Offset(float Value) { return Add(Value); }

        public TMtxVec Offset(float Value, int Index, int Len) { return Add(Value, Index, Len); }

        public TMtxVec Offset(TCplx Value) { return Offset(Value, 0, FLength); }

        /// <summary>Adds a complex value to Len elements from Index; real data only a real value.</summary>
        public TMtxVec Offset(TCplx Value, int Index, int Len)
        {
            if (!FComplex && Value.Im != 0) Math387.ERaise("Offset: real data can not be offset by a complex number");
            return Apply(x => x + Value.Re, Index, Len, "Offset", c => CplxOps.Add(c, Value));
        }

        /// <summary>Src[SrcIndex + i] + Value into this[Index + i], for Len elements.</summary>
        public TMtxVec Add(TMtxVec Src, float Value, int SrcIndex, int Index, int Len)
        {
            return ApplyFrom(Src, x => x + Value, SrcIndex, Index, Len, "Add", c => CplxOps.Add(c, Value));
        }

        public TMtxVec Add(TMtxVec Src, TCplx Value, int SrcIndex, int Index, int Len)
        {
            if (!Src.FComplex && !FComplex && Value.Im != 0) Math387.ERaise("Add: real data can not be offset by a complex number");
            return ApplyFrom(Src, x => x + Value.Re, SrcIndex, Index, Len, "Add", c => CplxOps.Add(c, Value));
        }

        /// <summary>Src minus Value.</summary>
        public TMtxVec Sub(TMtxVec Src, float Value) { return ApplyFrom(Src, x => x - Value, "Sub", c => CplxOps.Add(c, -Value)); }

        /// <summary>Element-wise this / Vec; where Vec is zero the element becomes ZeroValue.</summary>
        public TMtxVec Divide(TMtxVec Vec, float ZeroValue)
        {
            return Combine(Vec, (x, y) => y == 0 ? ZeroValue : x / y, "Divide",
                (x, y) => y.Re == 0 && y.Im == 0 ? new TCplx(ZeroValue, 0) : CplxOps.Div(x, y));
        }

        public TMtxVec Scale(float Factor, int Index, int Len) { return Mul(Factor, Index, Len); }

        /// <summary>Multiplies by a complex number; real data becomes complex when the factor has an imaginary part.</summary>
        public TMtxVec Scale(TCplx Factor) { if (!FComplex && Factor.Im != 0) ExtendToComplex(true); return Mul(Factor); }

        // ---- reductions ----

        /// <summary>The product of all elements as a complex number.</summary>
        public void Product(out TCplx AProduct)
        {
            double re = 1, im = 0;
            for (int i = 0; i < FLength; i++)
            {
                TCplx c = ComplexAt(FOffset + i);
                double t = re * c.Re - im * c.Im;
                im = re * c.Im + im * c.Re;
                re = t;
            }
            AProduct = new TCplx((float)re, (float)im);
        }

        /// <summary>The product of Len real elements from Index.</summary>
        public void Product(out float AProduct, int Index, int Len)
        {
            AProduct = (float)Reduce((a, x) => a * x, 1, Index, Len, "Product");
        }

        public void Sum(out float ASum, int Index, int Len) { ASum = Sum(Index, Len); }

        public void Mean(out float AMean, int Index, int Len) { AMean = Mean(Index, Len); }

        /// <summary>Mean of all elements as a complex number.</summary>
        public TCplx Meanc() { return Meanc(0, FLength); }

        public TCplx Meanc(int Index, int Len)
        {
            CheckRange(Index, ref Len);
            double re = 0, im = 0;
            for (int i = 0; i < Len; i++)
            {
                TCplx c = ComplexAt(FOffset + Index + i);
                re += c.Re; im += c.Im;
            }
            return new TCplx((float)(re / Len), (float)(im / Len));
        }

        /// <summary>Euclidean norm of Len elements from Index (magnitudes for complex data).</summary>
        public float NormL2(int Index, int Len)
        {
            CheckRange(Index, ref Len);
            double s = 0;
            for (int i = 0; i < Len; i++)
            {
                TCplx c = ComplexAt(FOffset + Index + i);
                s += (double)c.Re * c.Re + (double)c.Im * c.Im;
            }
            return (float)System.Math.Sqrt(s);
        }

        /// <summary>Root mean square of Len elements from Index.</summary>
        public float RMS(int Index, int Len)
        {
            CheckRange(Index, ref Len);
            return (float)(NormL2(Index, Len) / System.Math.Sqrt(Len));
        }

        /// <summary>The largest of Len real elements from Index and its index in the whole data.</summary>
        public void Max(out float AMax, out int AIndex, int Index, int Len)
        {
            CheckReal("Max");
            CheckRange(Index, ref Len);
            if (Len <= 0) Math387.ERaise("Max: the range is empty");
            AIndex = Index;
            AMax = FSData[FOffset + Index];
            for (int i = Index + 1; i < Index + Len; i++)
                if (FSData[FOffset + i] > AMax) { AMax = FSData[FOffset + i]; AIndex = i; }
        }

        /// <summary>The smallest value and the index of its first occurrence.</summary>
        public void Min(out float AMin, out int AIndex)
        {
            CheckReal("Min");
            if (FLength == 0) Math387.ERaise("Min: the vector is empty");
            AIndex = 0;
            AMin = FSData[FOffset];
            for (int i = 1; i < FLength; i++)
                if (FSData[FOffset + i] < AMin) { AMin = FSData[FOffset + i]; AIndex = i; }
        }

        /// <summary>The largest and smallest element with their indexes; 0 (index 0) for an empty vector.</summary>
        public void MaxMin(out float AMax, out int AMaxIdx, out float AMin, out int AMinIdx)
        {
            AMax = AMin = 0; AMaxIdx = AMinIdx = 0;
            if (FLength == 0) return;
            float max = 0;
            int imax = 0;
            Max(ref max, ref imax);
            Min(out AMin, out AMinIdx);
            AMax = max;
            AMaxIdx = imax;
        }

        /// <summary>The first and the last element.</summary>
        public float First() { return Values[0]; }

        public float Last() { return Values[FLength - 1]; }

        public TCplx Lastc() { return CValues[FLength - 1]; }

        /// <summary>Sum of this[i] * Vec[i] as a complex number.</summary>
        public TCplx DotProdc(TMtxVec Vec) { return DotProdc(Vec, false); }

        /// <summary>Sum of this[i] * Vec[i], with Vec conjugated when ConjVec is set.</summary>
        public TCplx DotProdc(TMtxVec Vec, bool ConjVec)
        {
            if (Vec.FLength != FLength) Math387.ERaise("DotProdc: Length mismatch: " + FLength + " <> " + Vec.FLength);
            double re = 0, im = 0;
            for (int i = 0; i < FLength; i++)
            {
                TCplx a = ComplexAt(FOffset + i), b = Vec.ComplexAt(Vec.FOffset + i);
                if (ConjVec) b.Im = -b.Im;
                re += (double)a.Re * b.Re - (double)a.Im * b.Im;
                im += (double)a.Re * b.Im + (double)a.Im * b.Re;
            }
            return new TCplx((float)re, (float)im);
        }

        /// <summary>Skewness of the real values, the mean of ((x - AMean) / AStdDev)^3.</summary>
        public float Skewness(float AMean, float AStdDev)
        {
            return (float)(Reduce((a, x) => a + Math387.IntPower((x - (double)AMean) / AStdDev, 3), 0, 0, FLength, "Skewness") / FLength);
        }

        /// <summary>Excess kurtosis of the real values, the mean of ((x - AMean) / AStdDev)^4 minus 3.</summary>
        public float Kurtosis(float AMean, float AStdDev)
        {
            return (float)(Reduce((a, x) => a + Math387.IntPower((x - (double)AMean) / AStdDev, 4), 0, 0, FLength, "Kurtosis") / FLength - 3);
        }

        // ---- random values ----

        /// <summary>Normally distributed values from a generator started with Seed (the same Seed gives the same values).</summary>
        public TMtxVec RandGauss(int Seed, float AMean, float AStdDev)
        {
            CheckReal("RandGauss");
            Random r = new Random(Seed);
            for (int i = 0; i < FLength; i++)
            {
                double u1 = 1.0 - r.NextDouble(), u2 = r.NextDouble();
                FSData[FOffset + i] = (float)(AMean + AStdDev * System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Cos(2 * System.Math.PI * u2));
            }
            return this;
        }

        /// <summary>Uniformly distributed values in [Low, High).</summary>
        public TMtxVec RandUniform(float Low, float High)
        {
            CheckReal("RandUniform");
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = (float)(Low + (High - Low) * Math387.RandomUniform());
            return this;
        }

        /// <summary>Uniformly distributed values in [Low, High) from a generator started with Seed.</summary>
        public TMtxVec RandUniform(int Seed, float Low, float High)
        {
            CheckReal("RandUniform");
            Random r = new Random(Seed);
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = (float)(Low + (High - Low) * r.NextDouble());
            return this;
        }
    }

    public abstract partial class TDenseMtxVec
    {
        /// <summary>The complex element of the largest magnitude.</summary>
        public TCplx Maxc()
        {
            return ExtremeMagnitude(true);
        }

        /// <summary>The complex element of the smallest magnitude.</summary>
        public TCplx Minc()
        {
            return ExtremeMagnitude(false);
        }

        private TCplx ExtremeMagnitude(bool largest)
        {
            if (!FComplex) Math387.ERaise("Maxc, Minc: the vector is not complex");
            if (FLength == 0) Math387.ERaise("Maxc, Minc: the vector is empty");
            TCplx best = FCData[FOffset];
            double bm = best.Re * (double)best.Re + best.Im * (double)best.Im;
            for (int i = 1; i < FLength; i++)
            {
                TCplx c = FCData[FOffset + i];
                double m = c.Re * (double)c.Re + c.Im * (double)c.Im;
                if (largest ? m > bm : m < bm) { best = c; bm = m; }
            }
            return best;
        }
    }
}
