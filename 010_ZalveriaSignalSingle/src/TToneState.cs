namespace Zalveria.Signal.Single
{
    /// <summary>Sine tone generator state: relative frequency, magnitude and the phase of the next
    /// sample, carried from block to block.</summary>
    public struct TToneState
    {
        public float Freq, Mag, Phase;
        public bool Complex, Negative, EdgeFreq, Initialized;
    }
}
