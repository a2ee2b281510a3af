using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// What the values of a spectrum are: its type, dB scale, phase form, frequency axis and, for a
    /// TSpectrumAnalyzer, the method, window and zero padding that produced it. Analyzers assign it
    /// from themselves after each spectrum (Descriptor.Assign(this)); a spectrum that is not a
    /// TCustomSpectrumAnalyzer takes type, scale and log type from its own Descriptor.
    /// </summary>
    public partial class TSpectrumDescriptor
    {
        public TSpectrumType SpectrumType { get; private set; }
        /// <summary>True when the amplitudes are in dB; owners that convert their amplitudes set it.</summary>
        public bool Logarithmic { get; set; }
        public TLogType LogType { get; private set; }
        public TPhaseMode PhaseMode { get; private set; }
        public TPhaseUnits PhaseUnits { get; private set; }
        public float SamplingFrequency { get; private set; }
        public float HzRes { get; private set; }
        public float BandWidthL { get; private set; }
        public float ActualZeroPadding { get; private set; }
        public TSpectrumMethod Method { get; private set; }
        public TSignalWindowType Window { get; private set; }

        public void Assign(TSpectrum Source)
        {
            if (Source is TCustomSpectrumAnalyzer)
            {
                TCustomSpectrumAnalyzer c = (TCustomSpectrumAnalyzer)Source;
                SpectrumType = c.SpectrumType;
                Logarithmic = c.Logarithmic;
                LogType = c.LogType;
            }
            else if (Source is TStaticSpectrumAnalyzer && (Source as TStaticSpectrumAnalyzer).Descriptor != null
                && (Source as TStaticSpectrumAnalyzer).Descriptor != this)
            {
                TSpectrumDescriptor d = (Source as TStaticSpectrumAnalyzer).Descriptor;
                SpectrumType = d.SpectrumType;
                Logarithmic = d.Logarithmic;
                LogType = d.LogType;
            }
            PhaseMode = Source.PhaseMode;
            PhaseUnits = Source.PhaseUnits;
            SamplingFrequency = Source.SamplingFrequency;
            HzRes = Source.HzRes;
            BandWidthL = Source.BandWidthL;
            ActualZeroPadding = Source.ZeroPadding;
            if (Source is TSpectrumAnalyzer)
            {
                TSpectrumAnalyzer a = (TSpectrumAnalyzer)Source;
                ActualZeroPadding = a.ActualZeroPadding;
                Method = a.Method;
                Window = a.Window;
            }
        }

        static TSpectrumDescriptor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
