using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Chirp Z-transform settings of a TSpectrumAnalyzer (Method = smCZT): the spectrum is computed
    /// from StartFrequency to StopFrequency (Hz) in steps of FrequencyStep, on a contour whose
    /// radius goes from StartRadius to StopRadius (1 and 1 = the unit circle, i.e. DFT values).
    /// A change restarts the owner's averaging. Defaults: 0 .. 0.5 Hz (the band of the default
    /// 1 Hz sampling frequency) in 0.001 Hz steps, unit circle.
    /// </summary>
    public partial class TSpectrumCZT
    {
        internal TSpectrumAnalyzer FOwner;
        internal float FStartFrequency;
        internal float FStopFrequency = 0.5f;
        internal float FFrequencyStep = 0.001f;
        internal float FStartRadius = 1;
        internal float FStopRadius = 1;

        public TSpectrumCZT(TSpectrumAnalyzer AOwner)
        {
            FOwner = AOwner;
        }

        private void Changed()
        {
            if (FOwner != null) FOwner.Stats.Averaged = 0;
        }

        [Category("Behavior")]
        [Description("Lowest frequency of the CZT spectrum in Hz.")]
        [DefaultValue(0f)]
        public float StartFrequency
        {
            get { return FStartFrequency; }
            [param: In] set { if (value != FStartFrequency) { FStartFrequency = value; Changed(); } }
        }

        [Category("Behavior")]
        [Description("Highest frequency of the CZT spectrum in Hz.")]
        [DefaultValue(0.5f)]
        public float StopFrequency
        {
            get { return FStopFrequency; }
            [param: In] set { if (value != FStopFrequency) { FStopFrequency = value; Changed(); } }
        }

        /// <summary>Distance between the CZT frequency lines in Hz; values not above zero are ignored.</summary>
        [Category("Behavior")]
        [Description("Frequency resolution of the CZT spectrum in Hz.")]
        [DefaultValue(0.001f)]
        public float FrequencyStep
        {
            get { return FFrequencyStep; }
            [param: In] set { if (value > 0 && value != FFrequencyStep) { FFrequencyStep = value; Changed(); } }
        }

        /// <summary>Radius of the contour at StartFrequency; values not above zero are ignored.</summary>
        [Category("Behavior")]
        [Description("Radius of the z-plane contour at the start frequency.")]
        [DefaultValue(1f)]
        public float StartRadius
        {
            get { return FStartRadius; }
            [param: In] set { if (value > 0 && value != FStartRadius) { FStartRadius = value; Changed(); } }
        }

        /// <summary>Radius of the contour at StopFrequency; values not above zero are ignored.</summary>
        [Category("Behavior")]
        [Description("Radius of the z-plane contour at the stop frequency.")]
        [DefaultValue(1f)]
        public float StopRadius
        {
            get { return FStopRadius; }
            [param: In] set { if (value > 0 && value != FStopRadius) { FStopRadius = value; Changed(); } }
        }

        static TSpectrumCZT()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
