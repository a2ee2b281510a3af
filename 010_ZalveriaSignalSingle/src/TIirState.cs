using System;

namespace Zalveria.Signal.Single
{
    /// <summary>IIR filter state: the native states for real and for complex data.</summary>
    public struct TIirState
    {
        public IntPtr NSPIirState, NSPIirStatec;
        public bool Initialized, ComplexImpulse;
    }
}
