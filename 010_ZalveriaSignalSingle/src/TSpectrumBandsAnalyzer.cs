using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The frequency bands of a spectrum analyzer (TStaticSpectrumAnalyzer.Bands) as named
    /// templates: Template is the live band set (a TSpectrumBands), Templates holds the stored sets.
    /// Update, called by the analyzer after each spectrum, computes every checked band's RMS; the
    /// indexer gives the bands of the live set.
    /// </summary>
    public partial class TSpectrumBandsAnalyzer
    {
        [NonSerialized]
        internal TStaticSpectrumAnalyzer FSpectrum;

        public TSpectrumBandsAnalyzer(Component AOwner) : base(AOwner)
        {
            FSpectrum = AOwner as TStaticSpectrumAnalyzer;
        }

        public TSpectrumBandsAnalyzer(TStaticSpectrumAnalyzer AOwner) : this((Component)AOwner)
        {
        }

        protected override TStreamedList GetStreamedTemplate()
        {
            return new TSpectrumBands(this);
        }

        /// <summary>The spectrum whose bands are analyzed.</summary>
        [Browsable(false)]
        public TStaticSpectrumAnalyzer Spectrum
        {
            get { return FSpectrum; }
        }

        /// <summary>The live band set.</summary>
        [Browsable(false)]
        public new TSpectrumBands Template
        {
            get { return FTemplate as TSpectrumBands; }
        }

        [IndexerName("Items")]
        [Browsable(false)]
        public TBandRecord this[int index]
        {
            get { return Template[index]; }
        }

        static TSpectrumBandsAnalyzer()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
