using System.Runtime.InteropServices;

namespace Zalveria.Signal.ASIO.Managed
{
    /// <summary>
    /// ASIOTime structure: the time information an ASIO driver passes with a buffer switch.
    /// </summary>
    public struct ASIOTime
    {
        public int reserved0;
        public int reserved1;
        public int reserved2;
        public int reserved3;
        public ASIOTimeInfo timeInfo;
        public ASIOTimeCode timeCode;
    }

    /// <summary>
    /// The driver's buffer switch with time information; returns the time information (may be 0).
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate nint BufferSwitchTimeInfoHandler(ref ASIOTime timeInfo, int doubleBufferIndex, bool directProcess);
}
