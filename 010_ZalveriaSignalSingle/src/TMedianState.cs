using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
    /// <summary>State of the running median (Length = mask size) or of the integer delay line
    /// (Length = delay): the last samples of the stream so far, which the next block continues.</summary>
    public struct TMedianState
    {
        public int Length;
        public TVec History;
    }
}
