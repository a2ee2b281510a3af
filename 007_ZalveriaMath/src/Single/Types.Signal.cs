namespace Zalveria.Math.Single
{
    /// <summary>Notification from a vector or matrix (TMtxVec.OnSetSize).</summary>
    public delegate void TMtxNotifyEvent(object Sender);

    /// <summary>Notification from a component or connector (update, parameter and input events).</summary>
    public delegate void TNotifyEvent(object Sender);

    /// <summary>
    /// Storage of the FFT of real data. fsfCCS (complex conjugate-symmetric): the n/2 + 1 complex
    /// values of frequencies 0 .. n/2 (floor), the rest follows by symmetry.
    /// </summary>
    public enum TFFTStorageFormat
    {
        fsfCCS,
    }

    /// <summary>How TVec.Scatter places the values: indIncrement = every Increment-th element from Offset on.</summary>
    public enum TIndexType
    {
        indIncrement,
    }
}
