using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    // Members the signal chart series (005 Zalveria.Signal.Tee) call: parts of complex data and
    // copies of ranges of other vectors and of the charts' value arrays.
    public partial class TVec
    {
        /// <summary>The imaginary parts of Src (zeros for a real vector).</summary>
        public TVec ImagPart(TVec Src)
        {
            float[] r = new float[Src.Length];
            if (Src.Complex) for (int i = 0; i < r.Length; i++) r[i] = Src.CValues[i].Im;
            StoreValues(r);
            return this;
        }

        /// <summary>
        /// Every Factor-th element of the Len elements of Src from SrcIndex on, starting Phase elements
        /// in, written into this vector from Index on (its size is kept). Src and this vector must
        /// both be real or both complex.
        /// </summary>
        public TVec DownSample(TVec Src, int Factor, int SrcIndex, int Index, int Len, int Phase)
        {
            if (Factor < 1 || Phase < 0) Math387.ERaise("DownSample: Factor must be positive and Phase not negative");
            if (Src.FComplex != FComplex) Math387.ERaise("DownSample: Src and the result must both be real or both complex");
            Src.CheckRange(SrcIndex, ref Len);
            int n = Len > Phase ? (Len - Phase + Factor - 1) / Factor : 0;
            CheckRange(Index, ref n);
            for (int i = 0; i < n; i++)
            {
                int k = Src.FOffset + SrcIndex + Phase + i * Factor;
                if (FComplex) FCData[FOffset + Index + i] = Src.FCData[k];
                else FSData[FOffset + Index + i] = Src.FSData[k];
            }
            return this;
        }

        /// <summary>Copies Len values of A from ArrayIndex on into this vector from Index on.</summary>
        public TVec SetIt(int Index, int ArrayIndex, int Len, double[] A)
        {
            CopyFromArray(A, ArrayIndex, Index, Len);
            return this;
        }
    }
}
