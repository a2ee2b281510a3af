using System.Runtime.InteropServices;

namespace Zalveria.Signal.ASIO.Managed
{
    /// <summary>
    /// ASIOBufferInfo structure.
    /// </summary>
    public struct ASIOBufferInfo
    {
        /// <summary>
        /// This is an int rather than a bool so the field keeps a fixed 4-byte width; nonzero means
        /// input.
        /// </summary>
        public int isInput;
        public int channelNum;
        /// <summary>
        /// There are two buffer pointers, one for each half of the double buffer.
        /// </summary>
        public nint buffer0;
        public nint buffer1;
    }

    /// <summary>
    /// ASIOCallbacks structure.
    /// </summary>
    public struct ASIOCallbacks
    {
        /// <summary>
        /// These delegates must stay referenced while native code holds pointers made from them.
        /// Otherwise the garbage collector can free them.
        /// </summary>
        public BufferSwitchHandler BufferSwitch;
        public SampleRateDidChangeHandler SampleRateDidChange;
        public MessageHandler Message;
        public BufferSwitchTimeInfoHandler BufferSwitchTimeInfo;
    }

    /// <summary>
    /// ASIOCallbacks structure with unmanaged function pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ASIOCallbacksPtr
    {
        /// <summary>
        /// The field order must match ASIOCallbacks, because each pointer here stands for the
        /// delegate in the same position there.
        /// </summary>
        public nint BufferSwitch;
        public nint SampleRateDidChange;
        public nint Message;
        public nint BufferSwitchTimeInfo;
    }

    /// <summary>
    /// ASIOClockSource Structure.
    /// </summary>
    public struct ASIOClockSource
    {
        /// <summary>
        /// An index used for calling ASIOSetClockSource(). Set by the driver.
        /// </summary>
        public int index;

        /// <summary>
        /// For informational purposes. NOTE: The associated channel does not
        /// imply that you must or even can use the clock source when recording
        /// from this channel. You can only receive a clock source's name and use
        /// it to call ASIOSetClockSource() if the isCurrentSource memeber. is
        /// set to true.
        /// </summary>
        public int associatedChannel;

        /// <summary>
        /// For informational purposes. NOTE: The associated group does not
        /// imply that you must or even can use the clock source when recording
        /// from channels belonging to this group. You can only receive a clock
        /// source's name and use it to call ASIOSetClockSource() if the
        /// * isCurrentSource member is set to true.
        /// </summary>
        public int associatedGroup;

        /// <summary>
        /// Not zero if this source is currently in use as the source of the
        /// sample clock.
        /// </summary>
        public int isCurrentSource;

        /// <summary>
        /// The four longs give 32 bytes of inline storage for the source name, so no managed array
        /// is needed.
        /// </summary>
        public long name0;
        public long name1;
        public long name2;
        public long name3;
    }

    /// <summary>
    /// ASIOTimeCode structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ASIOTimeCode
    {
        /// <summary>
        /// The fields are private and never assigned, so the struct can only be passed through
        /// whole. Field order sets the layout.
        /// </summary>
        double speed;
        long timeCodeSamples;
        uint flags;

        /// <summary>
        /// The 64-byte reserved block is marshalled inline so the size matches the native struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        private byte[] future;
    }

    /// <summary>
    /// ASIOTimeInfo structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ASIOTimeInfo
    {
        public double speed;               // absolute speed (1. = nominal)
        public long systemTime;            // system time related to samplePosition, in nanoseconds
        // on Windows, must be derived from timeGetTime()
        public long samplePosition;
        public double sampleRate;                 // current rate

        public uint flags;
        /// <summary>
        /// Reserved fields must be 0.
        /// </summary>
        public long Reserved0;              // must be 0
        public int Reserved1;              // must be 0
    }

    /// <summary>
    /// Cdecl is required because the native driver calls these delegates through function pointers.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void BufferSwitchHandler(int doubleBufferIndex, bool directProcess);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SampleRateDidChangeHandler(double sRate);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int MessageHandler(int selector, int value, nint message, ref double opt);

}
