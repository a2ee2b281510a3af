/*
 * Declares the managed entry points into two native libraries for single-precision signal work:
 * dot products, vector add, scale, copy and conjugate, window functions, Goertzel bins, tone and
 * triangle generators, median filtering, FIR and IIR filtering, two BLAS dot products and a Remez
 * routine. Every method is a static extern. Each array crosses as a pinned managed array paired
 * with an int index, and any scalar the native side writes comes back through ref. The filters
 * follow a fixed order: an InitAlloc call writes an IntPtr state, the filtering calls take that
 * state, and the matching Free call ends it.
 */
namespace Zalveria.Signal.Single.Native {
    /// <summary>
    /// Holds no state of its own and only groups the static extern declarations. The
    /// SuppressUnmanagedCodeSecurity attribute on each one skips the runtime's per-call security
    /// stack walk where that walk applies. CharSet.Auto has no effect here because no parameter is
    /// a string.
    /// </summary>
    internal sealed class NativeMethods {

        /// <summary>
        /// Dot product of a float array with complex data held in a float[]. The sum comes back
        /// through pDp as a double-precision TDCplx, so the result is wider than either input. The
        /// IppStatus return is the only error signal, and the declaration adds no range checks on
        /// the indexes or len.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsDotProd_32f32fc64fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus DotProd_32f32fc64fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc1,
            int pSrc1Index,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc2,
            int pSrc2Index,
            int len,
            ref Zalveria.Math.Single.TDCplx pDp);

        /// <summary>
        /// Real counterpart of the dot product above. Both inputs are float arrays and the result
        /// is written into the caller's float through ref. Read pDp after the call; the return
        /// value is only the status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsDotProd_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus DotProd_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc1,
            int pSrc1Index,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc2,
            int pSrc2Index,
            int len,
            ref float pDp);

        /// <summary>
        /// In-place add: values from pSrc are added into pSrcDst, overwriting it. The float[] is
        /// blittable and pinned, so native writes land directly in the managed array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsAdd_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Add_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Scales src by val into dst. Unlike most entries here it returns void, so there is no
        /// status to check. It takes len as a uint, so callers converting from an int must pass a
        /// non-negative count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ScaleByValue_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void ScaleByValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] src,
            int srcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] dst,
            int dstIndex,
            float val,
            uint len);

        /// <summary>
        /// Remez routine in the second native library, and the only entry in the file that works on
        /// double arrays. Each array goes with its own start index. DEV, NFCNS, NGRID, ERR and
        /// IterCount are passed by reference, so the native side can read them and write values
        /// back into the caller's variables. It returns void, so results can be read only from
        /// those arrays and ref values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.lapack5s.dll", EntryPoint="REMEZ_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void Remez([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] AD,
            int ADIndex,
            ref double DEV,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] X,
            int XIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] Y,
            int YIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] GRID,
            int GRIDIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] DES,
            int DESIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] WT,
            int WTIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ALPHA,
            int ALPHAIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] IEXT,
            int IEXTIndex,
            ref int NFCNS,
            ref int NGRID,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] A,
            int AIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] P,
            int PIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] Q,
            int QIndex,
            ref double ERR,
            ref int IterCount);

        /// <summary>
        /// Conjugates complex values in place, negating the imaginary parts. As with every
        /// array-taking 32fc entry in this class, the complex data travels in a plain float array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsConj_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Conj_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Copies len complex values from pSrc to pDst. Source and destination are separate
        /// arguments, each with its own start index.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsCopy_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Copy_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len);

        /// <summary>
        /// Multiplies the complex data in place by the Blackman window variant that takes no alpha,
        /// unlike WinBlackman_32fc_I further down.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBlackmanOpt_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBlackmanOpt_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Real-valued form of the alpha-free Blackman window above, overwriting pSrcDst starting
        /// at pSrcDstIndex.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBlackmanOpt_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBlackmanOpt_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Writes the conjugated values of pSrc to pDst in flipped order, as the entry name states.
        /// The output goes to a separate argument rather than in place.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsConjFlip_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus ConjFlip_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len);

        /// <summary>
        /// Goertzel evaluation on complex input for the frequencies held in the ippTwoSamples
        /// struct. Both freq and Val are structs passed by ref: the native side reads freq and
        /// writes its results into Val.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsGoertzTwo_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus GoertzTwo_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            int len,
            ref Zalveria.Math.Single.ippTwoCplx Val,
            ref Zalveria.Math.Single.ippTwoSamples freq);

        /// <summary>
        /// Real-input form of the call above with the same struct arguments. The results are still
        /// complex because a Goertzel bin of a real signal carries both magnitude and phase.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsGoertzTwo_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus GoertzTwo_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            int len,
            ref Zalveria.Math.Single.ippTwoCplx Val,
            ref Zalveria.Math.Single.ippTwoSamples freq);

        /// <summary>
        /// Single-frequency Goertzel on complex input. freq goes by value, and the one complex
        /// result is written into pVal.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsGoertz_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Goertz_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            int len,
            ref Zalveria.Math.Single.TCplx pVal,
            float freq);

        /// <summary>
        /// Real-input single-frequency Goertzel. As with the two-frequency form, the result lands
        /// in a complex TCplx through pVal.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsGoertz_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Goertz_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            int len,
            ref Zalveria.Math.Single.TCplx pVal,
            float freq);

        /// <summary>
        /// Fills len complex values of pDst with a triangle wave from magn, rFreq and asym. pPhase
        /// is ref, so the native side can hand back the phase at the end of the block. Passing that
        /// value to the next call lets a long signal be generated in blocks.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsTriangle_Direct_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Triangle_Direct_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            float magn,
            float rFreq,
            float asym,
            ref float pPhase);

        /// <summary>
        /// Real-valued triangle generator with the same phase handling: keep the pPhase value
        /// between calls to continue one waveform across buffers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsTriangle_Direct_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Triangle_Direct_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            float magn,
            float rFreq,
            float asym,
            ref float pPhase);

        /// <summary>
        /// Writes a complex tone into pDst from magn, rFreq and the phase in pPhase, which is read
        /// and can be updated through ref. hint is passed to the native side unchanged as an
        /// IppHintAlgorithm value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsTone_Direct_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Tone_Direct_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            float magn,
            float rFreq,
            ref float pPhase,
            Zalveria.Math.Single.IppHintAlgorithm hint);

        /// <summary>
        /// Real tone generator. Like the complex form it reports nothing but IppStatus, and the
        /// generated samples overwrite pDst from pDstIndex on.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsTone_Direct_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus Tone_Direct_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            float magn,
            float rFreq,
            ref float pPhase,
            Zalveria.Math.Single.IppHintAlgorithm hint);

        /// <summary>
        /// Filters one complex sample through an IIR state handle of the kind the 32fc IIR
        /// InitAlloc calls write. It has no _Idx suffix, takes no arrays and uses StdCall rather
        /// than Cdecl. On 32-bit x86 a mismatched convention corrupts the stack, while on x64 both
        /// map to the same convention.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIROne_32fc", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIROne_32fc([System.Runtime.InteropServices.In]
            ref Zalveria.Math.Single.TCplx src,
            ref Zalveria.Math.Single.TCplx Dst,
            System.IntPtr pState);

        /// <summary>
        /// Real single-sample IIR step: src goes by value and the filtered sample comes back
        /// through Dst. pState carries the filter history between calls, so samples must be fed in
        /// order.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIROne_32f", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIROne_32f(float src,
            ref float Dst,
            System.IntPtr pState);

        /// <summary>
        /// Block IIR filtering of len complex values from pSrc into pDst using pState. The state
        /// keeps history, so successive blocks of one signal continue where the last one ended.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIR_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIR_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            System.IntPtr pState);

        /// <summary>
        /// Real block IIR filter with the same state rules as the complex form. It uses a 32f state
        /// handle from IIRInitAlloc_32f or IIRInitAlloc_BiQuad_32f.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIR_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIR_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            System.IntPtr pState);

        /// <summary>
        /// Builds a complex IIR state from numBq biquad sections whose taps start at pTapsIndex,
        /// and writes the new handle into pState. pDlyLine supplies the starting delay-line values;
        /// the managed array is pinned only for the duration of this call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRInitAlloc_BiQuad_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRInitAlloc_BiQuad_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int numBq,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Real-valued biquad IIR setup. The handle written into pState is later passed to
        /// IIRFree_32f, since the garbage collector does not track memory behind an IntPtr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRInitAlloc_BiQuad_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRInitAlloc_BiQuad_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int numBq,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Complex IIR setup from a single filter of the given order rather than from biquad
        /// sections. Taps and delay line are read from the arrays at their start indexes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRInitAlloc_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRInitAlloc_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int order,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Real direct IIR setup. pState is an [In, Out] ref, so the caller's IntPtr variable is
        /// overwritten with the new handle; check the IppStatus before using it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRInitAlloc_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRInitAlloc_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int order,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Frees the state handle written by the 32fc IIR InitAlloc calls. The handle is not to be
        /// used again afterward.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRFree_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRFree_32fc(System.IntPtr pState);

        /// <summary>
        /// Real counterpart of IIRFree_32fc. Each handle is freed once, with the free routine that
        /// matches the element type it was created for.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsIIRFree_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus IIRFree_32f(System.IntPtr pState);

        /// <summary>
        /// Steps one complex sample through an FIR state. Like IIROne_32fc it uses StdCall and has
        /// no _Idx form, and it passes src as [In] ref so the struct is read but not copied back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIROne_32fc", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIROne_32fc([System.Runtime.InteropServices.In]
            ref Zalveria.Math.Single.TCplx src,
            ref Zalveria.Math.Single.TCplx pDstVal,
            System.IntPtr pState);

        /// <summary>
        /// Real single-sample FIR step. The output goes to pDstVal, and the state in pState carries
        /// the history from one call to the next.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIROne_32f", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIROne_32f(float src,
            ref float pDstVal,
            System.IntPtr pState);

        /// <summary>
        /// Median filter from pSrc into pDst over len values, with a window of maskSize samples. It
        /// takes no state, so nothing carries over between calls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFilterMedian_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FilterMedian_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int len,
            int maskSize);

        /// <summary>
        /// In-place form of the median filter: the input in pSrcDst is overwritten with the
        /// filtered result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFilterMedian_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FilterMedian_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len,
            int maskSize);

        /// <summary>
        /// Frees a complex FIR state from FIRInitAlloc_32fc or FIRMRInitAlloc_32fc. FIR and IIR
        /// handles are both plain IntPtr, so matching the free routine to how the handle was made
        /// is up to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRFree_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRFree_32fc(System.IntPtr pState);

        /// <summary>
        /// Real FIR free routine, paired with FIRInitAlloc_32f or FIRMRInitAlloc_32f.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRFree_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRFree_32f(System.IntPtr pState);

        /// <summary>
        /// Block FIR filtering of real data from pSrc into pDst using pState. The count argument is
        /// numIters, and the state keeps history between calls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIR_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIR_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int numIters,
            System.IntPtr pState);

        /// <summary>
        /// Complex block FIR with the same argument order as FIR_32f, with the complex data carried
        /// in float arrays.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIR_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIR_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrc,
            int pSrcIndex,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDst,
            int pDstIndex,
            int numIters,
            System.IntPtr pState);

        /// <summary>
        /// Creates a complex multirate FIR state whose rate change is set by upFactor and
        /// downFactor, with upPhase and downPhase also passed. For example, upFactor 3 with
        /// downFactor 2 yields three output samples for every two input samples.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRMRInitAlloc_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRMRInitAlloc_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int tapsLen,
            int upFactor,
            int upPhase,
            int downFactor,
            int downPhase,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Creates a complex single-rate FIR state from tapsLen taps and an initial delay line. It
        /// writes the handle into pState for use with FIR_32fc and FIROne_32fc.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRInitAlloc_32fc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRInitAlloc_32fc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int tapsLen,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Real multirate FIR setup with the same up and down arguments as the complex form. The
        /// handle goes to FIR_32f and is freed with FIRFree_32f.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRMRInitAlloc_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRMRInitAlloc_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int tapsLen,
            int upFactor,
            int upPhase,
            int downFactor,
            int downPhase,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// Real single-rate FIR setup. Taps are read from pTaps starting at pTapsIndex, and
        /// pDlyLine gives the starting history.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsFIRInitAlloc_32f_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus FIRInitAlloc_32f([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref System.IntPtr pState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pTaps,
            int pTapsIndex,
            int tapsLen,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pDlyLine,
            int pDlyLineIndex);

        /// <summary>
        /// BLAS cdotc on single-precision complex data, which conjugates X before summing the
        /// products. N, incX and incY go by ref because the routine takes them by address, and the
        /// sum comes back in Res rather than as a return value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.lapack5s.dll", EntryPoint="cdotc_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void Cdotc(ref Zalveria.Math.Single.TCplx Res,
            ref int N,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] X,
            int XIndex,
            ref int incX,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] Y,
            int YIndex,
            ref int incY);

        /// <summary>
        /// BLAS sdot, which returns the float dot product directly. The increments are strides:
        /// with N = 3 and incX = 2, X contributes the elements at offsets 0, 2 and 4 from its
        /// start.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.lapack5s.dll", EntryPoint="sdot_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern float Sdot(ref int N,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] X,
            int XIndex,
            ref int incX,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] Y,
            int YIndex,
            ref int incY);

        /// <summary>
        /// Complex in-place Blackman window with an explicit alpha parameter, unlike the alpha-free
        /// WinBlackmanOpt variants.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBlackman_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBlackman_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len,
            float alpha);

        /// <summary>
        /// Real in-place Blackman window taking alpha, overwriting pSrcDst from pSrcDstIndex.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBlackman_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBlackman_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len,
            float alpha);

        /// <summary>
        /// In-place Bartlett window on complex data.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBartlett_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBartlett_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Real in-place Bartlett window. Like the other window entries here, it returns only
        /// IppStatus and rewrites the existing values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinBartlett_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinBartlett_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Complex in-place Hamming window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinHamming_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinHamming_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Real in-place Hamming window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinHamming_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinHamming_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Complex in-place Hann window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinHann_32fc_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinHann_32fc_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);

        /// <summary>
        /// Real in-place Hann window over len values starting at pSrcDstIndex.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MtxVec.Spls5.dll", EntryPoint="ippsWinHann_32f_I_Idx", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl), System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern Zalveria.Math.Single.IppStatus WinHann_32f_I([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] float[] pSrcDst,
            int pSrcDstIndex,
            int len);
    }
}
