namespace Zalveria.Signal.Single
{
    /// <summary>Triangle generator state: relative frequency, magnitude, asymmetry and the phase of
    /// the next sample, carried from block to block.</summary>
    public struct TTriangleState
    {
        public float Freq, Mag, Asym, Phase;
        public bool Complex, Initialized;
    }
}
