namespace Zalveria.Signal.Single
{
    /// <summary>State of the block-wise integrator (SignalUtils.Integrate): the last output (Sum1) and
    /// the last (Start1) and next-to-last (Start2) input samples of the previous block, real and
    /// imaginary parts; zero before the first block.</summary>
    public struct TIntegrateState
    {
        public float SumR1, SumI1, StartR1, StartI1, StartR2, StartI2;
    }
}
