using System.Runtime.InteropServices;

namespace Zalveria.Math.Single
{
    /// <summary>Status returned by the native signal routines (MtxVec.Spls5.dll): 0 when the call
    /// succeeded, a negative error code otherwise.</summary>
    public enum IppStatus
    {
        ippStsNoErr = 0,
    }

    /// <summary>Speed against accuracy hint of the native tone generator.</summary>
    public enum IppHintAlgorithm
    {
        IppAlgHintNone = 0,
    }

    /// <summary>The two complex results of the two-frequency Goertzel routine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ippTwoCplx
    {
        public TCplx Param0;
        public TCplx Param1;
    }

    /// <summary>The two relative frequencies of the two-frequency Goertzel routine.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ippTwoSamples
    {
        public float Param0;
        public float Param1;
    }
}
