namespace Zalveria.Signal.Single
{
    /// <summary>State of the block-wise differentiator (SignalUtils.Differentiate): the last (Start1)
    /// and next-to-last (Start2) input samples of the previous block, real and imaginary parts;
    /// zero before the first block.</summary>
    public struct TDiffState
    {
        public float Start1R, Start1I, Start2R, Start2I;
    }
}
