using System;

namespace Zalveria.Signal.Single
{
    /// <summary>FIR filter state: native states for the real and imaginary channels (real taps) and
    /// for complex data (complex taps), with the rate factors they were made for.</summary>
    public struct TFirState
    {
        public IntPtr State_Re, State_Im, Statec;
        public int UpSample, DownSample;
        public bool Initialized, ComplexImpulse;
    }
}
