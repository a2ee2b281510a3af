namespace Zalveria.Signal
{
    /// <summary>
    /// Values are stored as a byte. The default value 0 is tpAfter, so an uninitialised setting
    /// means the trigger point is at the end of the stream.
    /// </summary>
    public enum TriggerPosition : byte
    {
        /// <summary>
        /// The trigger point is at the end of the stream.
        /// </summary>
        tpAfter = 0,

        /// <summary>
        /// The trigger point is at the start of the stream.
        /// </summary>
        tpBefore = 1,

        /// <summary>
        /// The trigger point is at the center of the stream.
        /// </summary>
        tpCenter = 2,

        /// <summary>
        /// The trigger point is set by the user.
        /// </summary>
        tpUser = 3
    }

    /// <summary>
    /// The numeric values do not follow the declaration order. default(TriggerType) is trNone (0),
    /// so an unset field leaves the trigger disabled.
    /// </summary>
    public enum TriggerType : byte
    {
        /// <summary>
        /// The trigger is in auto mode (it will never wait for a trigger to be generated).
        /// </summary>
        trAuto = 2,

        /// <summary>
        /// The trigger is disabled.
        /// </summary>
        trNone = 0,

        /// <summary>
        /// The trigger will trigger once and then remain in a disabled state
        /// </summary>
        trSingle = 1
    }

}
