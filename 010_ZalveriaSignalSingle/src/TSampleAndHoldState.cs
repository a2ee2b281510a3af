using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
    /// <summary>State of the sample-and-hold and sample-and-decay filters (SignalUtils): the last
    /// output value of the previous block (only Re is used for real data) and the number of samples
    /// it has been held so far.</summary>
    public struct TSampleAndHoldState
    {
        public TCplx Value;
        public int Hold;
    }
}
