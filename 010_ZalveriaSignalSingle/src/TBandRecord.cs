using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// One frequency band of TSpectrumBands. The band is full between StartHz and EndHz and fades
    /// linearly to zero over the transitions StartTransHz..StartHz and EndHz..EndTransHz. The four
    /// edges are in units of BandReference: Hz (fnSamplingFrequency), fractions of the Nyquist
    /// frequency (fnNyquist), orders of the peaks analyzer's normalizing frequency (fnOrder), or
    /// multiples of the frequency of mark PeakNumber (fnNthPeak, counted from 1). TSpectrumBands.Update
    /// writes the band's RMS to RMSValue when Checked, adjusted for the spectrum type when
    /// SpcTypeAdjust is set (see SignalUtils.RmsOfSpectrum).
    /// </summary>
    public partial class TBandRecord
    {
        public float StartTransHz;
        public float StartHz;
        public float EndHz;
        public float EndTransHz;
        public TBandReference BandReference = TBandReference.fnSamplingFrequency;
        public int PeakNumber = 1;
        public bool SpcTypeAdjust = true;
        public bool Checked = true;
        public float RMSValue;

        public void Assign(TBandRecord Source)
        {
            StartTransHz = Source.StartTransHz;
            StartHz = Source.StartHz;
            EndHz = Source.EndHz;
            EndTransHz = Source.EndTransHz;
            BandReference = Source.BandReference;
            PeakNumber = Source.PeakNumber;
            SpcTypeAdjust = Source.SpcTypeAdjust;
            Checked = Source.Checked;
            RMSValue = Source.RMSValue;
        }

        static TBandRecord()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
