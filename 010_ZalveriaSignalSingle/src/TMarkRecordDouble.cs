using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// A mark in double precision as it is written to streams (SignalTools.MarkRecordsToBytes and
    /// BytesToMarkRecords copy arrays of it byte by byte, so it is a blittable struct).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TMarkRecordDouble
    {
        public double Freq;
        public double Amplt;
        public double Phase;
        public double Time;
    }
}
