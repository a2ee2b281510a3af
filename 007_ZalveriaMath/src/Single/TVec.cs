using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>Vector of real or complex single precision values.</summary>
    public partial class TVec : TDenseMtxVec
    {
        public TVec() { }

        /// <summary>Sets the length, keeping Complex.</summary>
        public TVec Size(int ALength)
        {
            SizeData(ALength, FComplex);
            return this;
        }

        public TVec Size(int ALength, bool AComplex)
        {
            SizeData(ALength, AComplex);
            return this;
        }

        /// <summary>Changes the length keeping the values; new elements are zero.</summary>
        public TVec Resize(int ALength)
        {
            return Resize(ALength, true);
        }

        /// <summary>Changes the length keeping the values; new elements are zero (ZeroIt is kept for callers).</summary>
        public TVec Resize(int ALength, bool ZeroIt)
        {
            int old = FLength;
            SizeData(ALength, FComplex);
            if (ALength > old) SetZero(old, ALength - old);
            return this;
        }

        /// <summary>Copies the values of Src.</summary>
        public void Assign(TMtxVec Src)
        {
            Copy(Src);
        }

        /// <summary>All elements of a matrix, row by row.</summary>
        public TVec Copy(TMtx Src)
        {
            base.Copy(Src);
            return this;
        }

        /// <summary>Start + i * Step for every element.</summary>
        public TVec Ramp(float Start, float Step)
        {
            CheckReal("Ramp");
            for (int i = 0; i < FLength; i++) FSData[FOffset + i] = Start + i * Step;
            return this;
        }

        // ---- sorting and gathering ----

        public TVec SortAscend()
        {
            CheckReal("SortAscend");
            Array.Sort(FSData, FOffset, FLength);
            return this;
        }

        /// <summary>Sorts ascending; IndexVec.IValues receives the original index of each sorted element.</summary>
        public TVec SortAscend(TVec IndexVec)
        {
            return SortWithIndex(IndexVec, false);
        }

        /// <summary>Sorts descending; IndexVec.IValues receives the original index of each sorted element.</summary>
        public TVec SortDescend(TVec IndexVec)
        {
            return SortWithIndex(IndexVec, true);
        }

        private TVec SortWithIndex(TVec IndexVec, bool descending)
        {
            CheckReal("Sort");
            float[] keys = new float[FLength];
            int[] idx = new int[FLength];
            Array.Copy(FSData, FOffset, keys, 0, FLength);
            for (int i = 0; i < FLength; i++) idx[i] = i;
            // A stable order keeps equal values in their original order.
            Array.Sort(idx, (a, b) =>
            {
                int c = keys[a].CompareTo(keys[b]);
                if (descending) c = -c;
                return c != 0 ? c : a.CompareTo(b);
            });
            IndexVec.SizeData(FLength, false);
            IndexVec.IsInteger = true;
            TIntValues iv = IndexVec.IValues;
            for (int i = 0; i < FLength; i++)
            {
                FSData[FOffset + i] = keys[idx[i]];
                iv[i] = idx[i];
            }
            return this;
        }

        /// <summary>Element i is Src[Indexes.IValues[i]].</summary>
        public TVec GatherByIndex(TVec Src, TVec Indexes)
        {
            Src.CheckReal("GatherByIndex");
            int n = Indexes.Length;
            TIntValues iv = Indexes.IValues;
            float[] r = new float[n];
            for (int i = 0; i < n; i++) r[i] = Src.Values[iv[i]];
            SizeData(n, false);
            Array.Copy(r, 0, FSData, FOffset, n);
            return this;
        }

        private static Func<float, float, bool> Comparison(string Op)
        {
            switch (Op)
            {
                case "=": case "==": return (a, b) => a == b;
                case "<>": case "!=": return (a, b) => a != b;
                case ">": return (a, b) => a > b;
                case ">=": return (a, b) => a >= b;
                case "<": return (a, b) => a < b;
                case "<=": return (a, b) => a <= b;
            }
            Math387.ERaise("Unknown comparison operator: " + Op);
            return null;
        }

        /// <summary>IValues receive the indexes of the elements of Src for which "Src[i] Op Value" holds.</summary>
        public TVec FindIndexes(TVec Src, string Op, float Value)
        {
            Src.CheckReal("FindIndexes");
            Func<float, float, bool> cmp = Comparison(Op);
            int count = 0;
            int[] found = new int[Src.Length];
            for (int i = 0; i < Src.Length; i++)
                if (cmp(Src.Values[i], Value)) found[count++] = i;
            SizeData(count, false);
            IsInteger = true;
            TIntValues iv = IValues;
            for (int i = 0; i < count; i++) iv[i] = found[i];
            return this;
        }

        /// <summary>The elements of Src for which "Src[i] Op Value" holds; their indexes go to Indexes when it is given.</summary>
        public TVec FindAndGather(TMtxVec Src, string Op, float Value, TVec Indexes)
        {
            Src.CheckReal("FindAndGather");
            Func<float, float, bool> cmp = Comparison(Op);
            int n = Src.Length, count = 0;
            float[] r = new float[n];
            int[] found = new int[n];
            for (int i = 0; i < n; i++)
            {
                float x = Src.Values[i];
                if (cmp(x, Value)) { r[count] = x; found[count] = i; count++; }
            }
            SizeData(count, false);
            Array.Copy(r, 0, FSData, FOffset, count);
            if (Indexes != null)
            {
                Indexes.SizeData(count, false);
                Indexes.IsInteger = true;
                TIntValues iv = Indexes.IValues;
                for (int i = 0; i < count; i++) iv[i] = found[i];
            }
            return this;
        }

        public TVec FindAndGather(TMtxVec Src, string Op, float Value)
        {
            return FindAndGather(Src, Op, Value, null);
        }

        /// <summary>Replaces the elements within Tolerance of OldValue with NewValue; NaN replaces NaN, an infinity either infinity.</summary>
        public TVec Replace(float OldValue, float NewValue, float Tolerance)
        {
            return (TVec)Apply(x => (x == OldValue || System.Math.Abs(x - OldValue) <= Tolerance || (float.IsNaN(OldValue) && float.IsNaN(x)) || (float.IsInfinity(OldValue) && float.IsInfinity(x))) ? NewValue : x, "Replace");
        }

        // ---- running sums and differences ----

        /// <summary>Cumulative sum in place.</summary>
        public TVec CumSum() { return CumSum(0, -1); }

        /// <summary>Cumulative sum of the elements Index..Index+Len-1, in place.</summary>
        public TVec CumSum(int Index, int Len)
        {
            CheckReal("CumSum");
            CheckRange(Index, ref Len);
            double s = 0;
            for (int i = 0; i < Len; i++) FSData[FOffset + Index + i] = (float)(s += FSData[FOffset + Index + i]);
            return this;
        }

        /// <summary>Cumulative sum of Src.</summary>
        public TVec CumSum(TVec Src)
        {
            Size(Src);
            return CumSum(Src, 0, 0, Src.Length);
        }

        public TVec CumSum(TVec Src, int SrcIndex, int Index, int Len)
        {
            Copy(Src, SrcIndex, Index, Len);
            return CumSum(Index, Len);
        }

        /// <summary>Differences in place: element i becomes x[i + Lag] - x[i]; the length shrinks by Lag.</summary>
        public TVec Difference(int Lag)
        {
            CheckReal("Difference");
            int n = System.Math.Max(FLength - Lag, 0);
            for (int i = 0; i < n; i++) FSData[FOffset + i] = FSData[FOffset + i + Lag] - FSData[FOffset + i];
            SizeData(n, false);
            return this;
        }

        /// <summary>Differences of Src: element i is Src[i + Lag] - Src[i].</summary>
        public TVec Difference(TVec Src, int Lag)
        {
            Copy(Src);
            return Difference(Lag);
        }

        /// <summary>The Len - 1 differences Src[SrcIndex + i + 1] - Src[SrcIndex + i], written from Index on.</summary>
        public TVec Difference(TVec Src, int SrcIndex, int Index, int Len)
        {
            Src.CheckReal("Difference");
            Src.CheckRange(SrcIndex, ref Len);
            int n = Len - 1;
            CheckRange(Index, ref n);
            for (int i = 0; i < n; i++) Values[Index + i] = Src.Values[SrcIndex + i + 1] - Src.Values[SrcIndex + i];
            return this;
        }

        /// <summary>
        /// Inverse of Difference applied Init.Length times: each pass prepends the start value Init[k]
        /// (from the highest difference down to the level) and sums up. The result keeps the length
        /// of the data and holds the values that follow the start values.
        /// </summary>
        public TVec Integrate(TVec Init)
        {
            CheckReal("Integrate");
            int n = FLength, d = Init.Length;
            double[] cur = new double[n];
            for (int i = 0; i < n; i++) cur[i] = FSData[FOffset + i];
            for (int k = d - 1; k >= 0; k--)
            {
                double[] next = new double[cur.Length + 1];
                next[0] = Init.Values[k];
                for (int i = 0; i < cur.Length; i++) next[i + 1] = next[i] + cur[i];
                cur = next;
            }
            for (int i = 0; i < n; i++) FSData[FOffset + i] = (float)cur[d + i];
            return this;
        }

        public TVec Integrate(TVec Src, TVec Init)
        {
            Copy(Src);
            return Integrate(Init);
        }

        // ---- rearranging ----

        public TVec Reverse()
        {
            if (FComplex) Array.Reverse(FCData, FOffset, FLength);
            else Array.Reverse(FSData, FOffset, FLength);
            return this;
        }

        public TVec Reverse(TMtxVec Src)
        {
            Copy(Src);
            return Reverse();
        }

        /// <summary>Circular shift: element i moves to (i + Offset) mod Length.</summary>
        public TVec Rotate(int Offset)
        {
            if (FComplex) RotateData(FCData, FOffset, FLength, Offset);
            else RotateData(FSData, FOffset, FLength, Offset);
            return this;
        }

        /// <summary>Element i moves to i + Offset; the elements shifted in are zero.</summary>
        public TVec Shift(int Offset)
        {
            return Shift(Offset, 0, FLength);
        }

        /// <summary>The vectors one after another.</summary>
        public TVec Concat(params TVec[] Src)
        {
            int n = 0;
            bool cplx = Src.Length > 0 && Src[0].Complex;
            foreach (TVec v in Src) n += v.Length;
            TVec r = new TVec();
            r.SizeData(n, cplx);
            int k = 0;
            foreach (TVec v in Src)
            {
                r.Copy(v, 0, k, v.Length);
                k += v.Length;
            }
            Copy(r);
            return this;
        }

        /// <summary>Splits the elements into the vectors, each taking as many as its length.</summary>
        public void Split(params TVec[] Dst)
        {
            int k = 0;
            foreach (TVec v in Dst)
            {
                v.SizeData(v.Length, FComplex);
                v.Copy(this, k, 0, v.Length);
                k += v.Length;
            }
        }

        // ---- matrix parts ----

        public TVec GetRow(TMtx Src, int Row)
        {
            if (Row < 0 || Row >= Src.Rows) Math387.ERaise("GetRow: row out of range");
            SizeData(Src.Cols, Src.Complex);
            return (TVec)Copy(Src, Row * Src.Cols, 0, Src.Cols);
        }

        /// <summary>Len elements of row Row of Src, from column Col, written from Index on.</summary>
        public TVec GetRow(TMtx Src, int Row, int Col, int Index, int Len)
        {
            if (Row < 0 || Row >= Src.Rows || Col < 0 || Col + Len > Src.Cols) Math387.ERaise("GetRow: out of range");
            return (TVec)Copy(Src, Row * Src.Cols + Col, Index, Len);
        }

        public TVec GetCol(TMtx Src, int Col)
        {
            if (Col < 0 || Col >= Src.Cols) Math387.ERaise("GetCol: column out of range");
            SizeData(Src.Rows, Src.Complex);
            for (int r = 0; r < Src.Rows; r++)
            {
                if (FComplex) CValues[r] = Src.CValues[r, Col];
                else Values[r] = Src.Values[r, Col];
            }
            return this;
        }

        /// <summary>The K-th diagonal of Src (K &gt; 0 above the main diagonal, K &lt; 0 below).</summary>
        public TVec Diag(TMtx Src, int K)
        {
            Src.CheckReal("Diag");
            int r0 = K < 0 ? -K : 0, c0 = K > 0 ? K : 0;
            int n = System.Math.Max(0, System.Math.Min(Src.Rows - r0, Src.Cols - c0));
            SizeData(n, false);
            for (int i = 0; i < n; i++) Values[i] = Src.Values[r0 + i, c0 + i];
            return this;
        }

        /// <summary>Matrix times vector: Operation(M) * V.</summary>
        public TVec TensorProd(TMtx M, TVec V, TMtxType MtxType, TMtxOperation Operation)
        {
            M.CheckReal("TensorProd");
            V.CheckReal("TensorProd");
            bool t = Operation != TMtxOperation.opNone;
            int rows = t ? M.Cols : M.Rows, inner = t ? M.Rows : M.Cols;
            if (inner != V.Length) Math387.ERaise("TensorProd: matrix and vector sizes do not match");
            float[] r = new float[rows];
            for (int i = 0; i < rows; i++)
            {
                double s = 0;
                for (int j = 0; j < inner; j++) s += (double)(t ? M.Values[j, i] : M.Values[i, j]) * V.Values[j];
                r[i] = (float)s;
            }
            SizeData(rows, false);
            Array.Copy(r, 0, FSData, FOffset, rows);
            return this;
        }

        // ---- correlation and convolution ----

        /// <summary>Biased auto-correlation for lags 0..Lags-1: (1/n) * sum x[i] * x[i + lag].</summary>
        public TVec AutoCorrBiased(TVec Src, int Lags)
        {
            Src.CheckReal("AutoCorrBiased");
            int n = Src.Length;
            float[] r = new float[Lags];
            for (int k = 0; k < Lags; k++)
            {
                double s = 0;
                for (int i = 0; i + k < n; i++) s += (double)Src.Values[i] * Src.Values[i + k];
                r[k] = (float)(s / n);
            }
            SizeData(Lags, false);
            Array.Copy(r, 0, FSData, FOffset, Lags);
            return this;
        }

        /// <summary>Cross-correlation for lags LoLag..HiLag: element k - LoLag is sum X[i] * Y[i + k].</summary>
        public TVec CrossCorr(TVec X, TVec Y, int HiLag, int LoLag)
        {
            X.CheckReal("CrossCorr");
            Y.CheckReal("CrossCorr");
            int n = HiLag - LoLag + 1;
            float[] r = new float[n];
            for (int k = LoLag; k <= HiLag; k++)
            {
                double s = 0;
                for (int i = 0; i < X.Length; i++)
                    if (i + k >= 0 && i + k < Y.Length) s += (double)X.Values[i] * Y.Values[i + k];
                r[k - LoLag] = (float)s;
            }
            SizeData(n, false);
            Array.Copy(r, 0, FSData, FOffset, n);
            return this;
        }

        /// <summary>Full convolution (polynomial product) of X and Y; complex when either is complex.</summary>
        public TVec Convolve(TVec X, TVec Y)
        {
            int n = X.Length + Y.Length - 1;
            if (X.Complex || Y.Complex)
            {
                TCplx[] c = new TCplx[System.Math.Max(n, 0)];
                for (int i = 0; i < X.Length; i++)
                    for (int j = 0; j < Y.Length; j++) c[i + j] = CplxOps.Add(c[i + j], CplxOps.Mul(X.Complex ? X.CValues[i] : new TCplx(X.Values[i], 0), Y.Complex ? Y.CValues[j] : new TCplx(Y.Values[j], 0)));
                return SetCplx(c);
            }
            float[] r = new float[System.Math.Max(n, 0)];
            for (int i = 0; i < X.Length; i++)
                for (int j = 0; j < Y.Length; j++) r[i + j] += X.Values[i] * Y.Values[j];
            SizeData(r.Length, false);
            Array.Copy(r, 0, FSData, FOffset, r.Length);
            return this;
        }

        // ---- other ----

        /// <summary>(Src - mean) / standard deviation.</summary>
        public TVec ZScore(TVec Src)
        {
            float m = Src.Mean();
            Normalize(Src, m, Src.StdDev(m));
            return this;
        }

        /// <summary>The real parts of a complex vector.</summary>
        public TVec RealPart(TVec Src)
        {
            if (!Src.Complex) return (TVec)Copy(Src);
            float[] r = new float[Src.Length];
            for (int i = 0; i < r.Length; i++) r[i] = Src.CValues[i].Re;
            SizeData(r.Length, false);
            Array.Copy(r, 0, FSData, FOffset, r.Length);
            return this;
        }
    }
}
