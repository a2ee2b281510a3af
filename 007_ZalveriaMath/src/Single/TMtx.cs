using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Matrix of real or complex single precision values, stored row by row: element (r, c) is
    /// element r * Cols + c of the data. The linear algebra (decompositions, solvers) is in
    /// TMtx.LinAlg.cs.
    /// </summary>
    public partial class TMtx : TDenseMtxVec
    {
        private int FRows;
        private int FCols;
        private int FFullRows;
        private int FFullCols;

        public TMtx() { }

        public int Rows
        {
            get { return FRows; }
            set { Size(value, FCols, FComplex); }
        }

        public int Cols
        {
            get { return FCols; }
            set { Size(FRows, value, FComplex); }
        }

        /// <summary>True for a square matrix.</summary>
        public bool Quadratic { get { return FRows == FCols; } }

        /// <summary>Solvers improve their solution by iterative refinement when set.</summary>
        public bool RefineSolution { get; set; }

        /// <summary>Which triangle a triangular (mtTriangle) operand uses.</summary>
        public TTriangleForm TriangleForm { get; set; }

        /// <summary>A triangular (mtTriangle) operand has ones on its diagonal when set.</summary>
        public bool TriangleUnit { get; set; }

        internal override int ElementIndex(int row, int col)
        {
            if ((uint)row >= (uint)FRows || (uint)col >= (uint)FCols)
                throw new IndexOutOfRangeException("Element (" + row + ", " + col + ") out of range, size " + FRows + " x " + FCols);
            return FOffset + row * FCols + col;
        }

        public float this[int row, int col]
        {
            get { return Values[row, col]; }
            set { Values[row, col] = value; }
        }

        public float get_DefArray(int row, int col) { return Values[row, col]; }

        public void set_DefArray(int row, int col, float value) { Values[row, col] = value; }

        protected override void SizeChanged()
        {
            // A change of the length alone makes the matrix one row wide.
            if (FRows * FCols != FLength)
            {
                FRows = FLength;
                FCols = FLength > 0 ? 1 : 0;
            }
        }

        protected override void SaveFullState()
        {
            FFullRows = FRows;
            FFullCols = FCols;
        }

        /// <summary>A sub-range makes the matrix one row of Len elements.</summary>
        public override void SetSubRange(int Index, int Len)
        {
            base.SetSubRange(Index, Len);
            FRows = 1;
            FCols = FLength;
        }

        protected override void RestoreFullState()
        {
            FRows = FFullRows;
            FCols = FFullCols;
        }

        public TMtx Size(int ARows, int ACols)
        {
            return Size(ARows, ACols, FComplex);
        }

        public TMtx Size(int ARows, int ACols, bool AComplex)
        {
            if (ARows < 0 || ACols < 0) Math387.ERaise("Size: Rows and Cols can not be negative");
            CheckResizable(ARows * ACols);
            FRows = ARows;
            FCols = ACols;
            SizeData(ARows * ACols, AComplex);
            FRows = ARows;
            FCols = ACols;
            return this;
        }

        /// <summary>Sizes the matrix; ZeroIt also sets every element to zero.</summary>
        public TMtx Size(int ARows, int ACols, bool AComplex, bool ZeroIt)
        {
            Size(ARows, ACols, AComplex);
            if (ZeroIt) SetZero();
            return this;
        }

        /// <summary>Sizes like Src; a matrix source also gives its Rows and Cols.</summary>
        public override TMtxVec Size(TMtxVecBase Src)
        {
            return Size(Src, Src is TMtxVec v && v.Complex);
        }

        public override TMtxVec Size(TMtxVecBase Src, bool AComplex)
        {
            if (Src is TMtx m) return Size(m.Rows, m.Cols, AComplex);
            // A vector of as many elements keeps the shape set before (Size(r, c) then an
            // element-wise operation or Copy of vectors), as the resampler and writers expect.
            if (FRows * FCols == Src.Length) return Size(FRows, FCols, AComplex);
            return Size(Src.Length, 1, AComplex);
        }

        /// <summary>Copies Src; a matrix source also gives its Rows and Cols. A vector of as many values
        /// as the matrix holds fills it by rows and keeps its shape (the text writer sizes rows x
        /// channels and copies the interleaved samples); other vectors give one column.</summary>
        public override TMtxVec Copy(TMtxVec Src)
        {
            if (ReferenceEquals(Src, this)) return this;
            if (!(Src is TMtx) && Src.Length == Length && Src.Complex == Complex) return Copy(Src, 0, 0, Length);
            base.Copy(Src);
            return this;
        }

        public void Assign(TMtx Src)
        {
            Copy(Src);
        }

        /// <summary>
        /// Copies the RowCount x ColCount block of Src at (SrcRow, SrcCol) to (Row, Col); with
        /// Transpose the block is written transposed.
        /// </summary>
        public TMtx Copy(TMtx Src, int SrcRow, int SrcCol, int Row, int Col, int RowCount, int ColCount, bool Transpose)
        {
            if (SrcRow < 0 || SrcCol < 0 || SrcRow + RowCount > Src.Rows || SrcCol + ColCount > Src.Cols)
                Math387.ERaise("Copy: the source block is out of range");
            int dr = Transpose ? ColCount : RowCount, dc = Transpose ? RowCount : ColCount;
            if (Row < 0 || Col < 0 || Row + dr > FRows || Col + dc > FCols)
                Math387.ERaise("Copy: the destination block is out of range");
            if (Src.Complex != FComplex) Math387.ERaise("Copy: Complex properties do not match");
            for (int i = 0; i < RowCount; i++)
                for (int j = 0; j < ColCount; j++)
                {
                    int d = Transpose ? ElementIndex(Row + j, Col + i) : ElementIndex(Row + i, Col + j);
                    int s = Src.ElementIndex(SrcRow + i, SrcCol + j);
                    if (FComplex) FCData[d] = Src.FCData[s];
                    else FSData[d] = Src.FSData[s];
                }
            return this;
        }

        public TMtx Copy(TMtx Src, int SrcRow, int SrcCol, int Row, int Col, int RowCount, int ColCount)
        {
            return Copy(Src, SrcRow, SrcCol, Row, Col, RowCount, ColCount, false);
        }

        /// <summary>Sets the size and the values (real, or complex pairs re, im) row by row.</summary>
        public TMtx SetIt(int ARows, int ACols, bool AComplex, float[] A)
        {
            Size(ARows, ACols, AComplex);
            int n = AComplex ? 2 * FLength : FLength;
            if (A.Length < n) Math387.ERaise("SetIt: not enough values");
            for (int i = 0; i < FLength; i++)
            {
                if (AComplex) FCData[FOffset + i] = new TCplx(A[2 * i], A[2 * i + 1]);
                else FSData[FOffset + i] = A[i];
            }
            return this;
        }

        /// <summary>Changes the size keeping the values in the rows and columns that remain; new elements are zero.</summary>
        public TMtx Resize(int ARows, int ACols)
        {
            TMtx old = new TMtx();
            old.Copy(this);
            Size(ARows, ACols, FComplex);
            SetZero();
            int r = System.Math.Min(ARows, old.Rows), c = System.Math.Min(ACols, old.Cols);
            if (r > 0 && c > 0) Copy(old, 0, 0, 0, 0, r, c);
            return this;
        }

        public TMtx SetRow(TMtxVec Src, int Row)
        {
            if (Src.Length != FCols) Math387.ERaise("SetRow: the vector length does not match Cols");
            if (Row < 0 || Row >= FRows) Math387.ERaise("SetRow: row out of range");
            Copy(Src, 0, Row * FCols, FCols);
            return this;
        }

        public TMtx SetCol(TMtxVec Src, int Col)
        {
            if (Src.Length != FRows) Math387.ERaise("SetCol: the vector length does not match Rows");
            if (Col < 0 || Col >= FCols) Math387.ERaise("SetCol: column out of range");
            for (int r = 0; r < FRows; r++)
            {
                if (FComplex) CValues[r, Col] = Src.CValues[r];
                else Values[r, Col] = Src.Values[r];
            }
            return this;
        }

        /// <summary>Identity-like ARows x ACols matrix: ones on the main diagonal.</summary>
        public TMtx Eye(int ARows, int ACols, bool AComplex)
        {
            Size(ARows, ACols, AComplex);
            SetZero();
            for (int i = 0; i < System.Math.Min(ARows, ACols); i++)
            {
                if (AComplex) CValues[i, i] = new TCplx(1, 0);
                else Values[i, i] = 1;
            }
            return this;
        }

        /// <summary>Sizes the matrix to the smallest that holds Vec on its K-th diagonal (Vec.Length rows
        /// and Vec.Length + K columns for K &gt;= 0, the transpose shape for K &lt; 0), keeping the values
        /// that fit like Size, and writes Vec onto that diagonal. Callers clear or set the rest
        /// (Eye then Diag(v, 1) gives the difference contrasts e_i - e_(i+1)).</summary>
        public TMtx Diag(TVec Vec, int K)
        {
            int n = Vec.Length, a = System.Math.Abs(K);
            Size(K >= 0 ? n : n + a, K >= 0 ? n + a : n, false);
            for (int i = 0; i < Vec.Length; i++)
            {
                if (K >= 0) Values[i, i + K] = Vec.Values[i];
                else Values[i - K, i] = Vec.Values[i];
            }
            return this;
        }

        /// <summary>Symmetric Toeplitz matrix whose first row and column are Vec.</summary>
        public TMtx Toeplitz(TVec Vec)
        {
            int n = Vec.Length;
            Size(n, n, false);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) Values[i, j] = Vec.Values[System.Math.Abs(i - j)];
            return this;
        }

        /// <summary>Toeplitz matrix with first row Row and, below the diagonal, first column Col: element (i, j) is Row[j - i] for j &gt;= i and Col[i - j - 1] for i &gt; j.</summary>
        public TMtx Toeplitz(TVec Row, TVec Col)
        {
            int n = Row.Length;
            if (Col.Length < n - 1) Math387.ERaise("Toeplitz: Col must hold Row.Length - 1 values");
            Size(n, n, false);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) Values[i, j] = j >= i ? Row.Values[j - i] : Col.Values[i - j - 1];
            return this;
        }

        /// <summary>Vandermonde matrix of XVals with ACols columns in descending powers: element (i, j) is XVals[i]^(ACols - 1 - j), so the last column is ones.</summary>
        public TMtx VanderMonde(int ACols, TVec XVals)
        {
            Size(XVals.Length, ACols, false);
            for (int i = 0; i < XVals.Length; i++)
            {
                double p = 1;
                for (int j = ACols - 1; j >= 0; j--) { Values[i, j] = (float)p; p *= XVals.Values[i]; }
            }
            return this;
        }

        /// <summary>The real parts of a complex matrix.</summary>
        public TMtx RealPart(TMtx Src)
        {
            if (!Src.Complex) { Copy(Src); return this; }
            TMtx r = new TMtx();
            r.Size(Src.Rows, Src.Cols, false);
            for (int i = 0; i < Src.Length; i++) r.FSData[i] = Src.CValues[i].Re;
            Copy(r);
            return this;
        }

        // ---- joining ----

        /// <summary>The matrices side by side.</summary>
        public TMtx ConcatHorz(params TMtx[] Src)
        {
            int rows = Src[0].Rows, cols = 0;
            foreach (TMtx m in Src)
            {
                if (m.Rows != rows) Math387.ERaise("ConcatHorz: the matrices must have the same number of rows");
                cols += m.Cols;
            }
            TMtx r = new TMtx();
            r.Size(rows, cols, Src[0].Complex);
            int c = 0;
            foreach (TMtx m in Src) { r.Copy(m, 0, 0, 0, c, m.Rows, m.Cols); c += m.Cols; }
            Copy(r);
            return this;
        }

        /// <summary>Writes the matrices side by side into this matrix, starting at (DestRow, DestCol).</summary>
        public TMtx ConcatHorz(int DestRow, int DestCol, params TMtx[] Src)
        {
            int c = DestCol;
            foreach (TMtx m in Src) { Copy(m, 0, 0, DestRow, c, m.Rows, m.Cols); c += m.Cols; }
            return this;
        }

        /// <summary>The matrices one below the other.</summary>
        public TMtx ConcatVert(params TMtx[] Src)
        {
            int cols = Src[0].Cols, rows = 0;
            foreach (TMtx m in Src)
            {
                if (m.Cols != cols) Math387.ERaise("ConcatVert: the matrices must have the same number of columns");
                rows += m.Rows;
            }
            TMtx r = new TMtx();
            r.Size(rows, cols, Src[0].Complex);
            int k = 0;
            foreach (TMtx m in Src) { r.Copy(m, 0, 0, k, 0, m.Rows, m.Cols); k += m.Rows; }
            Copy(r);
            return this;
        }

        // ---- products ----

        public TMtx Transp()
        {
            return Transp(this);
        }

        public TMtx Transp(TMtx Src)
        {
            TMtx r = new TMtx();
            r.Size(Src.Cols, Src.Rows, Src.Complex);
            r.Copy(Src, 0, 0, 0, 0, Src.Rows, Src.Cols, true);
            Copy(r);
            return this;
        }

        private static float Get(TMtx m, int i, int j, bool t)
        {
            return t ? m.Values[j, i] : m.Values[i, j];
        }

        /// <summary>
        /// Matrix product Alfa * OpA(A) * OpB(B) + Beta * this (real parts of Alfa and Beta; this keeps
        /// its size when Beta is not zero). Alfa and Beta are reset to 1 and 0 afterwards.
        /// </summary>
        public TMtx Mul(TMtx A, TMtx B, TMtxOperation OpA, TMtxOperation OpB)
        {
            A.CheckReal("Mul");
            B.CheckReal("Mul");
            bool ta = OpA != TMtxOperation.opNone, tb = OpB != TMtxOperation.opNone;
            int m = ta ? A.Cols : A.Rows, k = ta ? A.Rows : A.Cols;
            int kb = tb ? B.Cols : B.Rows, n = tb ? B.Rows : B.Cols;
            if (k != kb) Math387.ERaise("Mul: inner matrix dimensions do not match: " + k + " <> " + kb);
            double alfa = Alfa.Re, beta = Beta.Re;
            Alfa = new TCplx(1, 0);
            Beta = new TCplx();
            if (beta != 0 && (FRows != m || FCols != n)) Math387.ERaise("Mul: with Beta the result must have the size of the product");
            TMtx r = new TMtx();
            r.Size(m, n, false);
            for (int i = 0; i < m; i++)
                for (int j = 0; j < n; j++)
                {
                    double s = 0;
                    for (int l = 0; l < k; l++) s += (double)Get(A, i, l, ta) * Get(B, l, j, tb);
                    r.FSData[i * n + j] = (float)(alfa * s + (beta != 0 ? beta * Values[i, j] : 0));
                }
            Copy(r);
            return this;
        }

        public TMtx Mul(TMtx A, TMtx B)
        {
            return Mul(A, B, TMtxOperation.opNone, TMtxOperation.opNone);
        }

        /// <summary>Matrix product; a triangular (mtTriangle) operand uses its TriangleForm and TriangleUnit.</summary>
        public TMtx Mul(TMtx A, TMtx B, TMtxType TypeA, TMtxType TypeB, TMtxOperation OpA, TMtxOperation OpB)
        {
            return Mul(TypeA == TMtxType.mtTriangle ? A.TriangleOf() : A, TypeB == TMtxType.mtTriangle ? B.TriangleOf() : B, OpA, OpB);
        }

        /// <summary>The triangle selected by TriangleForm, with a unit diagonal when TriangleUnit is set.</summary>
        internal TMtx TriangleOf()
        {
            TMtx r = new TMtx();
            r.Copy(this);
            for (int i = 0; i < FRows; i++)
                for (int j = 0; j < FCols; j++)
                {
                    if (TriangleForm == TTriangleForm.tfLower ? j > i : j < i) r.Values[i, j] = 0;
                    else if (i == j && TriangleUnit) r.Values[i, j] = 1;
                }
            return r;
        }

        public new TMtx Mul(float Value)
        {
            base.Mul(Value);
            return this;
        }

        public new TMtx Mul(TCplx Value)
        {
            base.Mul(Value);
            return this;
        }

        /// <summary>Element by element product with A.</summary>
        public TMtx MulElem(TMtx A)
        {
            base.Mul(A);
            return this;
        }

        /// <summary>Element by element inverse.</summary>
        public TMtx InvElem()
        {
            base.Inv();
            return this;
        }

        /// <summary>Outer product A * B'.</summary>
        public TMtx TensorProd(TVec A, TVec B)
        {
            Size(A.Length, B.Length, false);
            for (int i = 0; i < A.Length; i++)
                for (int j = 0; j < B.Length; j++) Values[i, j] = A.Values[i] * B.Values[j];
            return this;
        }

        /// <summary>Adds the outer product A * B' (ConjB is for complex data).</summary>
        public TMtx AddTensorProd(TVec A, TVec B, bool ConjB)
        {
            if (FRows != A.Length || FCols != B.Length) Math387.ERaise("AddTensorProd: sizes do not match");
            for (int i = 0; i < A.Length; i++)
                for (int j = 0; j < B.Length; j++) Values[i, j] += A.Values[i] * B.Values[j];
            return this;
        }

        /// <summary>Sum of the diagonal.</summary>
        public TCplx Trace()
        {
            TCplx s = new TCplx();
            for (int i = 0; i < System.Math.Min(FRows, FCols); i++)
            {
                if (FComplex) { s.Re += CValues[i, i].Re; s.Im += CValues[i, i].Im; }
                else s.Re += Values[i, i];
            }
            return s;
        }

        // ---- column and row statistics ----

        private TVec ColumnStat(TVec Result, Func<TVec, float> f)
        {
            TVec col = new TVec();
            float[] r = new float[FCols];
            for (int j = 0; j < FCols; j++) r[j] = f(col.GetCol(this, j));
            Result.SizeData(FCols, false);
            Array.Copy(r, 0, Result.FSData, Result.FOffset, FCols);
            return Result;
        }

        private TVec RowStat(TVec Result, Func<TVec, float> f)
        {
            TVec row = new TVec();
            float[] r = new float[FRows];
            for (int i = 0; i < FRows; i++) r[i] = f(row.GetRow(this, i));
            Result.SizeData(FRows, false);
            Array.Copy(r, 0, Result.FSData, Result.FOffset, FRows);
            return Result;
        }

        public TVec MeanCols(TVec Result) { return ColumnStat(Result, v => v.Mean()); }

        public TVec MeanRows(TVec Result) { return RowStat(Result, v => v.Mean()); }

        public TVec SumCols(TVec Result) { return ColumnStat(Result, v => v.Sum()); }

        public TVec StdDevCols(TVec Result) { return ColumnStat(Result, v => v.StdDev()); }

        public TVec StdDevRows(TVec Result) { return RowStat(Result, v => v.StdDev()); }

        /// <summary>Each column of Src standardized by its mean and standard deviation.</summary>
        public TMtx ZScore(TMtx Src)
        {
            TMtx r = new TMtx();
            r.Copy(Src);
            TVec col = new TVec();
            for (int j = 0; j < Src.Cols; j++) r.SetCol(col.ZScore(col.GetCol(Src, j)), j);
            Copy(r);
            return this;
        }
    }
}
