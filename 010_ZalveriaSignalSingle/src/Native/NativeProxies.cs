/*
 * Wraps native signal routines for callers that hold complex data as TCplx arrays. The native
 * complex routines take interleaved float pairs, so Pack copies a TCplx range into a new float
 * array, the native call works on that copy, and Unpack writes the pairs back into the caller's
 * array. InPlace chains these three steps for in-place routines. Real-valued overloads pass their
 * float arrays and offsets straight through. The status-returning wrappers hand back the native
 * IppStatus unchanged, and outputs are unpacked whatever that status is.
 */
using System;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single.Native
{
    /// <summary>
    /// Proxies of the native routines (NativeMethods) under the names the signal units call them by.
    /// The native side takes complex data as interleaved float pairs, so TCplx arrays are copied to
    /// and from such pairs around the call.
    /// </summary>
    internal static class NativeProxies
    {
        /// <summary>Remez exchange of the Parks-McClellan design (MtxVec.lapack5s.dll).</summary>
        public static void Remez(double[] AD, int ADIndex, ref double DEV, double[] X, int XIndex, double[] Y, int YIndex,
            double[] GRID, int GRIDIndex, double[] DES, int DESIndex, double[] WT, int WTIndex, double[] ALPHA, int ALPHAIndex,
            double[] IEXT, int IEXTIndex, ref int NFCNS, ref int NGRID, double[] A, int AIndex, double[] P, int PIndex,
            double[] Q, int QIndex, ref double ERR, ref int IterCount)
        {
            // Arrays and their offsets go through unchanged; DEV, NFCNS, NGRID, ERR and IterCount
            // are ref so values written by the native routine reach the caller.
            NativeMethods.Remez(AD, ADIndex, ref DEV, X, XIndex, Y, YIndex, GRID, GRIDIndex, DES, DESIndex, WT, WTIndex,
                ALPHA, ALPHAIndex, IEXT, IEXTIndex, ref NFCNS, ref NGRID, A, AIndex, P, PIndex, Q, QIndex, ref ERR, ref IterCount);
        }

        /// <summary>Conjugates Len values in place.</summary>
        public static IppStatus Conj(TCplx[] SrcDst, int Index, int Len)
        {
            // The lambda passes offset 0 because Pack has already moved element Index to the start
            // of p; Len is captured from this call, so the packed copy and the native call cover
            // the same count.
            return IppProxies.InPlace(SrcDst, Index, Len, p => NativeMethods.Conj_32fc_I(p, 0, Len));
        }

        /// <summary>Copies Len values.</summary>
        public static IppStatus Copy(TCplx[] Src, int SrcIndex, TCplx[] Dst, int DstIndex, int Len)
        {
            // The output buffer holds 2*Len floats, one pair per value (Len 3 gives 6 floats). Src
            // is packed into a separate new array, so Src and Dst may be the same array, even with
            // overlapping ranges.
            float[] d = new float[2 * Len];
            IppStatus s = NativeMethods.Copy_32fc(IppProxies.Pack(Src, SrcIndex, Len), 0, d, 0, Len);
            IppProxies.Unpack(d, Dst, DstIndex, Len);
            return s;
        }

        /// <summary>Dst[i] = conj(Src[Len-1-i]).</summary>
        public static IppStatus ConjFlip(TCplx[] Src, int SrcIndex, TCplx[] Dst, int DstIndex, int Len)
        {
            float[] d = new float[2 * Len];
            // Both buffers are fresh arrays, so overlapping Src and Dst ranges are fine; Len 3
            // with Src (a, b, c) gives Dst (conj c, conj b, conj a).
            IppStatus s = NativeMethods.ConjFlip_32fc(IppProxies.Pack(Src, SrcIndex, Len), 0, d, 0, Len);
            IppProxies.Unpack(d, Dst, DstIndex, Len);
            return s;
        }

        /// <summary>Optimal Blackman window, in place.</summary>
        public static IppStatus WinBlackmanOpt(TCplx[] SrcDst, int Index, int Len)
        {
            return IppProxies.InPlace(SrcDst, Index, Len, p => NativeMethods.WinBlackmanOpt_32fc_I(p, 0, Len));
        }

        /// <summary>
        /// The real overload needs no packing, and Index goes to the native routine as the offset.
        /// </summary>
        public static IppStatus WinBlackmanOpt(float[] SrcDst, int Index, int Len)
        {
            return NativeMethods.WinBlackmanOpt_32f_I(SrcDst, Index, Len);
        }

        /// <summary>Hamming window, in place.</summary>
        public static IppStatus WinHamming(TCplx[] SrcDst, int Index, int Len)
        {
            return IppProxies.InPlace(SrcDst, Index, Len, p => NativeMethods.WinHamming_32fc_I(p, 0, Len));
        }

        public static IppStatus WinHamming(float[] SrcDst, int Index, int Len)
        {
            return NativeMethods.WinHamming_32f_I(SrcDst, Index, Len);
        }

        /// <summary>Hann window, in place.</summary>
        public static IppStatus WinHann(TCplx[] SrcDst, int Index, int Len)
        {
            return IppProxies.InPlace(SrcDst, Index, Len, p => NativeMethods.WinHann_32fc_I(p, 0, Len));
        }

        public static IppStatus WinHann(float[] SrcDst, int Index, int Len)
        {
            return NativeMethods.WinHann_32f_I(SrcDst, Index, Len);
        }
    }

    /// <summary>
    /// Proxies of the native tone, triangle, IIR, Goertzel and window routines, and the conversion
    /// of a CCS half spectrum to the full one.
    /// </summary>
    internal static class IppProxies
    {
        /// <summary>Len values of Src from Index as interleaved (re, im) pairs; a negative Len takes the rest of the array.</summary>
        internal static float[] Pack(TCplx[] Src, int Index, int Len)
        {
            // Example: Src of length 10, Index 4 and Len -1 give Len 6 and a 12-float array.
            if (Len < 0) Len = Src.Length - Index;
            float[] p = new float[2 * Len];
            // Pair i holds Re at 2*i and Im at 2*i+1, the layout these wrappers hand to the native
            // calls.
            for (int i = 0; i < Len; i++) { p[2 * i] = Src[Index + i].Re; p[2 * i + 1] = Src[Index + i].Im; }
            return p;
        }

        /// <summary>Writes the pairs of p back to Dst from Index; a negative Len writes them all.</summary>
        internal static void Unpack(float[] p, TCplx[] Dst, int Index, int Len)
        {
            // A negative Len writes p.Length/2 pairs, the same count Pack produced for a negative
            // Len.
            if (Len < 0) Len = p.Length / 2;
            for (int i = 0; i < Len; i++) Dst[Index + i] = new TCplx(p[2 * i], p[2 * i + 1]);
        }

        /// <summary>
        /// Op must work on its argument from offset 0, because the range has been copied to the
        /// start of p; the copy is written back whatever status Op returns.
        /// </summary>
        internal static IppStatus InPlace(TCplx[] SrcDst, int Index, int Len, Func<float[], IppStatus> Op)
        {
            float[] p = Pack(SrcDst, Index, Len);
            IppStatus s = Op(p);
            // The caller's Len is reused here, so a negative Len again covers the whole packed
            // copy.
            Unpack(p, SrcDst, Index, Len);
            return s;
        }

        /// <summary>
        /// Expands the CCS half spectrum Src[SrcIndex..SrcIndex+LenDst/2] (DC to Nyquist) into the full
        /// conjugate-symmetric spectrum of LenDst values at Dst[DstIndex..]: Dst[k] = Src[k] up to
        /// the Nyquist bin and Dst[LenDst-k] = conj(Src[k]) above it.
        /// </summary>
        public static void __Indirect_ippsConjCcs_32fc(TCplx[] Src, int SrcIndex, TCplx[] Dst, int DstIndex, int LenDst)
        {
            // half holds bins 0 to LenDst/2 inclusive; copying them out first keeps the result
            // right when Src and Dst share storage.
            TCplx[] half = new TCplx[LenDst / 2 + 1];
            Array.Copy(Src, SrcIndex, half, 0, half.Length);
            // Example, LenDst 8: half has 5 bins, Dst[0..4] = half[0..4], Dst[5] = conj(half[3]),
            // Dst[6] = conj(half[2]), Dst[7] = conj(half[1]). For LenDst 7, half has 4 bins and
            // Dst[4] = conj(half[3]).
            for (int k = 0; k < LenDst; k++)
                Dst[DstIndex + k] = k < half.Length ? half[k] : new TCplx(half[LenDst - k].Re, -half[LenDst - k].Im);
        }

        public static IppStatus __Indirect_ippsGoertz_32f(float[] Src, int SrcIndex, int Len, ref TCplx Val, float Freq)
        {
            // The single complex result comes back through Val.
            return NativeMethods.Goertz_32f(Src, SrcIndex, Len, ref Val, Freq);
        }

        public static IppStatus __Indirect_ippsGoertz_32fc(TCplx[] Src, int SrcIndex, int Len, ref TCplx Val, float Freq)
        {
            // Only the input is packed; the result returns through Val, so nothing is unpacked.
            return NativeMethods.Goertz_32fc(Pack(Src, SrcIndex, Len), 0, Len, ref Val, Freq);
        }

        public static IppStatus __Indirect_ippsGoertzTwo_32f(float[] Src, int SrcIndex, int Len, ref ippTwoCplx Val, ref ippTwoSamples Freq)
        {
            return NativeMethods.GoertzTwo_32f(Src, SrcIndex, Len, ref Val, ref Freq);
        }

        public static IppStatus __Indirect_ippsGoertzTwo_32fc(TCplx[] Src, int SrcIndex, int Len, ref ippTwoCplx Val, ref ippTwoSamples Freq)
        {
            return NativeMethods.GoertzTwo_32fc(Pack(Src, SrcIndex, Len), 0, Len, ref Val, ref Freq);
        }

        /// <summary>
        /// State is filled by the native routine and is then passed by value to the IIR and IIROne
        /// wrappers below.
        /// </summary>
        public static IppStatus __Indirect_ippsIIRInit_BiQuad_32f(ref IntPtr State, float[] Taps, int TapsIndex, int NumBq, float[] DlyLine, int DlyLineIndex)
        {
            return NativeMethods.IIRInitAlloc_BiQuad_32f(ref State, Taps, TapsIndex, NumBq, DlyLine, DlyLineIndex);
        }

        public static IppStatus __Indirect_ippsIIRInit_BiQuad_32fc(ref IntPtr State, TCplx[] Taps, int TapsIndex, int NumBq, TCplx[] DlyLine, int DlyLineIndex)
        {
            // Taps are packed as 6*NumBq complex values and the delay line as 2*NumBq; a null
            // DlyLine stays null rather than being packed. NumBq 2 packs 12 taps into 24 floats
            // and 4 delay values into 8 floats.
            return NativeMethods.IIRInitAlloc_BiQuad_32fc(ref State, Pack(Taps, TapsIndex, 6 * NumBq), 0, NumBq,
                DlyLine == null ? null : Pack(DlyLine, DlyLineIndex, 2 * NumBq), 0);
        }

        public static IppStatus __Indirect_ippsIIR_32f(float[] Src, int SrcIndex, float[] Dst, int DstIndex, int Len, IntPtr State)
        {
            return NativeMethods.IIR_32f(Src, SrcIndex, Dst, DstIndex, Len, State);
        }

        public static IppStatus __Indirect_ippsIIR_32fc(TCplx[] Src, int SrcIndex, TCplx[] Dst, int DstIndex, int Len, IntPtr State)
        {
            // The output goes into a fresh pair buffer and reaches Dst only after the native call
            // has filtered the whole block.
            float[] d = new float[2 * Len];
            IppStatus s = NativeMethods.IIR_32fc(Pack(Src, SrcIndex, Len), 0, d, 0, Len, State);
            Unpack(d, Dst, DstIndex, Len);
            return s;
        }

        public static IppStatus __Indirect_ippsIIROne_32f(float Src, ref float Dst, IntPtr State)
        {
            return NativeMethods.IIROne_32f(Src, ref Dst, State);
        }

        public static IppStatus __Indirect_ippsIIROne_32fc(ref TCplx Src, ref TCplx Dst, IntPtr State)
        {
            // The single sample is passed by ref directly, with no packing.
            return NativeMethods.IIROne_32fc(ref Src, ref Dst, State);
        }

        /// <summary>Len samples of Mag*cos(2*pi*Freq*n + Phase); Phase is advanced past the block.</summary>
        public static IppStatus __Indirect_ippsTone_32f(float[] Dst, int DstIndex, int Len, float Mag, float Freq, ref float Phase, IppHintAlgorithm Hint)
        {
            // Phase is ref, so the next block can continue the waveform where this one ended.
            return NativeMethods.Tone_Direct_32f(Dst, DstIndex, Len, Mag, Freq, ref Phase, Hint);
        }

        /// <summary>Len samples of Mag*exp(j*(2*pi*Freq*n + Phase)); Phase is advanced past the block.</summary>
        public static IppStatus __Indirect_ippsTone_32fc(TCplx[] Dst, int DstIndex, int Len, float Mag, float Freq, ref float Phase, IppHintAlgorithm Hint)
        {
            // Nothing is read from Dst, so no input is packed; Len values are unpacked into Dst
            // from DstIndex.
            float[] d = new float[2 * Len];
            IppStatus s = NativeMethods.Tone_Direct_32fc(d, 0, Len, Mag, Freq, ref Phase, Hint);
            Unpack(d, Dst, DstIndex, Len);
            return s;
        }

        public static IppStatus __Indirect_ippsTriangle_32f(float[] Dst, int DstIndex, int Len, float Mag, float Freq, float Asym, ref float Phase)
        {
            return NativeMethods.Triangle_Direct_32f(Dst, DstIndex, Len, Mag, Freq, Asym, ref Phase);
        }

        public static IppStatus __Indirect_ippsTriangle_32fc(TCplx[] Dst, int DstIndex, int Len, float Mag, float Freq, float Asym, ref float Phase)
        {
            // Asym and the running Phase go to the native routine unchanged; only the generated
            // samples are unpacked.
            float[] d = new float[2 * Len];
            IppStatus s = NativeMethods.Triangle_Direct_32fc(d, 0, Len, Mag, Freq, Asym, ref Phase);
            Unpack(d, Dst, DstIndex, Len);
            return s;
        }

        public static IppStatus __Indirect_ippsWinBartlett_32f_I(float[] SrcDst, int Index, int Len)
        {
            return NativeMethods.WinBartlett_32f_I(SrcDst, Index, Len);
        }

        public static IppStatus __Indirect_ippsWinBartlett_32fc_I(TCplx[] SrcDst, int Index, int Len)
        {
            // Len is captured by the lambda, and the native call works on the packed copy from
            // offset 0.
            return InPlace(SrcDst, Index, Len, p => NativeMethods.WinBartlett_32fc_I(p, 0, Len));
        }

        public static IppStatus __Indirect_ippsWinBlackman_32f_I(float[] SrcDst, int Index, int Len, float Alpha)
        {
            return NativeMethods.WinBlackman_32f_I(SrcDst, Index, Len, Alpha);
        }

        public static IppStatus __Indirect_ippsWinBlackman_32fc_I(TCplx[] SrcDst, int Index, int Len, float Alpha)
        {
            // Alpha is captured by the lambda along with Len and reaches the native call
            // unchanged.
            return InPlace(SrcDst, Index, Len, p => NativeMethods.WinBlackman_32fc_I(p, 0, Len, Alpha));
        }
    }
}
