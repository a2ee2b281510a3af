namespace Zalveria.Signal.Single
{
    /// <summary>State of a circular buffer (SignalUtils.InitCircularBuffer and the read, write,
    /// monitor and resize functions): the buffer size, the position of the oldest unread sample,
    /// the number of unread samples, the growth factor of an auto-resizing buffer, and the overrun
    /// and underrun flags, which stay set until the buffer is reset or resized.</summary>
    public struct TCircularBufferState
    {
        public int BufferSize, ReadPosition, DataLen;
        public float IncrementStep;
        public bool BufferOverrun, BufferUnderrun;
    }
}
