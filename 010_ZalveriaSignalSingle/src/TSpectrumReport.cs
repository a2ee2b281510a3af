using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Text report of a spectrum analyzer (TStaticSpectrumAnalyzer.Report), written like
    /// TSignalReport: CreateReport appends the sections chosen in ReportItems (date/time, general
    /// info, the distortion and noise measures of the marked peaks, the marked peaks, the band RMS
    /// values and the frequency lines, with phase when ReportItems.Phase is set), formatting numbers
    /// with FrequencyFormat, AmplitudeFormat and PhaseFormat.
    /// </summary>
    public partial class TSpectrumReport
    {
        internal TStaticSpectrumAnalyzer Spectrum;
        internal string FFrequencyFormat = "";
        internal string FAmplitudeFormat = "";
        internal string FPhaseFormat = "";
        internal TSpectrumReportSet FReportItems;
        protected internal bool Disposed_;

        public TSpectrumReport(TStaticSpectrumAnalyzer AOwner)
        {
            // Every entry of the report is read from the analyzer.
            if (AOwner == null) Math387.ERaise("AOwner = nil");
            // ERaise throws, so Spectrum is never null past this point.
            Spectrum = AOwner;
            FReportItems = new TSpectrumReportSet();
        }

        public void CreateReport(TStrings Strings)
        {
            TSpectrumReportSet items = ReportItems;
            TSpectrumAnalyzer analyzer = Spectrum as TSpectrumAnalyzer;
            // A TSpectrumAnalyzer reports its ActualZeroPadding; other analyzers give ZeroPadding.
            // pad feeds the RMS, THD+N, SNR, SINAD and noise floor lines, but not THD or SFDR.
            float pad = analyzer != null ? analyzer.ActualZeroPadding : Spectrum.ZeroPadding;
            if (items.DateTime)
            {
                // Formatted in the current culture.
                Strings.Add("Date/time: " + System.DateTime.Now.ToString());
                Strings.Add("");
            }
            if (items.GeneralInfo)
            {
                Strings.Add("General info:");
                Strings.Add("");
                Strings.Add("Sampling frequency: " + Math387.SampleToStr(Spectrum.SamplingFrequency) + " [Hz]");
                Strings.Add("Bandwidth: " + Math387.SampleToStr(Spectrum.BandWidth) + " [Hz]");
                Strings.Add("Frequency resolution: " + Math387.SampleToStr(Spectrum.HzRes) + " [Hz]");
                Strings.Add("Frequency lines: " + Math387.IntToStr(Spectrum.Length));
                Strings.Add("Zero padding: " + Math387.SampleToStr(pad));
                if (analyzer != null)
                {
                    Strings.Add("Window: " + SignalUtils.SignalWindowToString(analyzer.Window));
                    Strings.Add("Averages made: " + Math387.IntToStr((int)analyzer.Stats.Averaged));
                }
                // Left out when there is no input vector.
                if (Spectrum.Input != null) Strings.Add("Samples analyzed: " + Math387.IntToStr(Spectrum.Input.Length));
                Strings.Add("");
            }
            // The header appears only when IncludesStats reports at least one selected measure.
            if (items.IncludesStats())
            {
                Strings.Add("Statistics:");
                Strings.Add("");
                if (items.RMS) Strings.Add("RMS: " + Math387.FormatSample(AmplitudeFormat, Spectrum.RMS(pad)));
                // These measures use fixed formats; AmplitudeFormat applies only to RMS.
                if (items.THD) Strings.Add("THD: " + Math387.FormatSample("0.0000", Spectrum.THD()) + " [%]");
                if (items.THDN) Strings.Add("THD+N: " + Math387.FormatSample("0.0000", Spectrum.THDN(pad)) + " [%]");
                if (items.SNR) Strings.Add("SNR: " + Math387.FormatSample("0.00", Spectrum.SNR(pad)) + " [dB]");
                if (items.SINAD) Strings.Add("SINAD: " + Math387.FormatSample("0.00", Spectrum.SINAD(pad)) + " [dB]");
                if (items.SFDR) Strings.Add("SFDR: " + Math387.FormatSample("0.00", Spectrum.SFDR()) + " [dB]");
                if (items.NF) Strings.Add("Noise floor: " + Math387.FormatSample("0.00", Spectrum.NF(pad)) + " [dB]");
                Strings.Add("");
            }
            // Skipped when there are no marks, even if MarkedPeaks is set.
            if (items.MarkedPeaks && Spectrum.Marks.Count > 0)
            {
                Strings.Add("Marked peaks:");
                Strings.Add("");
                Spectrum.MarksToStrings(Strings, FrequencyFormat, AmplitudeFormat, PhaseFormat, "Frequency [Hz]", "Amplitude", "Phase", items.Phase);
                Strings.Add("");
            }
            // Bands are read from the Template; without Bands the section is left out.
            TSpectrumBands bands = Spectrum.Bands != null ? Spectrum.Bands.Template : null;
            if (items.BandsRMS && bands != null && bands.Count > 0)
            {
                Strings.Add("Bands RMS:");
                Strings.Add("");
                for (int i = 0; i < bands.Count; i++)
                {
                    TBandRecord b = bands[i];
                    // Unchecked bands are skipped, but the header is still written when every band
                    // is unchecked.
                    if (!b.Checked) continue;
                    string range = Math387.FormatSample(FrequencyFormat, b.StartHz) + " - " + Math387.FormatSample(FrequencyFormat, b.EndHz);
                    // The range is padded to twice the column width so the RMS values line up.
                    Strings.Add(SignalUtils.AlignString(range, 2 * SignalTools.SignalTextColumnWidth, TStringAlign.saLeft)
                        + Math387.FormatSample(AmplitudeFormat, b.RMSValue));
                }
                Strings.Add("");
            }
            if (items.FrequencyLines)
            {
                Strings.Add("Frequency lines:");
                Strings.Add("");
                Spectrum.ValuesToStrings(Strings, FrequencyFormat, AmplitudeFormat, PhaseFormat, "Frequency [Hz]", "Amplitude", "Phase", items.Phase);
                Strings.Add("");
            }
        }

        public virtual void Dispose()
        {
            // Guards against freeing FReportItems twice. Dispose frees whichever set ReportItems
            // holds at that time.
            if (!Disposed_)
            {
                TObjectHelper.Free(FReportItems);
                Disposed_ = true;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Selects the information included in the report.")]
        public TSpectrumReportSet ReportItems
        {
            get { return FReportItems; }
            [param: In] set { FReportItems = value; }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Defines the floating point number formating applied to frequency values in the frequency analysis report.")]
        public string FrequencyFormat
        {
            get { return FFrequencyFormat; }
            [param: In] set { FFrequencyFormat = value; }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Defines the floating point number formating applied to amplitude values in the frequency analysis report.")]
        public string AmplitudeFormat
        {
            get { return FAmplitudeFormat; }
            [param: In] set { FAmplitudeFormat = value; }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Defines the floating point number formating applied to phase values in the frequency analysis report.")]
        public string PhaseFormat
        {
            get { return FPhaseFormat; }
            [param: In] set { FPhaseFormat = value; }
        }

        static TSpectrumReport()
        {
            // Forces the class constructor of SignalAnalysis to run before any TSpectrumReport
            // member is used.
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
