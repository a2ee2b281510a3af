namespace Zalveria.Math.Single.Units
{
    /// <summary>Plain loops over float arrays at given offsets (the fractional resampler's inner loops).</summary>
    public static class RtlVclOptimized
    {
        /// <summary>Dst[DstIndex + i] = Src[SrcIndex + i] * Factor for i &lt; Count.</summary>
        public static void CopyFloatArray(float[] Src, int SrcIndex, float[] Dst, int DstIndex, float Factor, uint Count)
        {
            for (int i = 0; i < Count; i++) Dst[DstIndex + i] = Src[SrcIndex + i] * Factor;
        }

        /// <summary>Dst[DstIndex + i] += Src[SrcIndex + i] for i &lt; Count.</summary>
        public static void AddFloatArray(float[] Src, int SrcIndex, float[] Dst, int DstIndex, int Count)
        {
            for (int i = 0; i < Count; i++) Dst[DstIndex + i] += Src[SrcIndex + i];
        }

        /// <summary>Result = sum of A[AIndex + i] * B[BIndex + i] for i &lt; Count, summed in double.</summary>
        public static void DotProductSingle(float[] A, int AIndex, float[] B, int BIndex, int Count, ref float Result)
        {
            double s = 0;
            for (int i = 0; i < Count; i++) s += (double)A[AIndex + i] * B[BIndex + i];
            Result = (float)s;
        }

        /// <summary>Result = sum of A[AIndex + i] * B[BIndex + i] (real times complex) for i &lt; Count, in double.</summary>
        public static void DotProductSplitComplex(float[] A, int AIndex, TCplx[] B, int BIndex, int Count, ref TDCplx Result)
        {
            double re = 0, im = 0;
            for (int i = 0; i < Count; i++)
            {
                double a = A[AIndex + i];
                re += a * B[BIndex + i].Re;
                im += a * B[BIndex + i].Im;
            }
            Result = new TDCplx(re, im);
        }
    }
}
