/*
 * Finds, tracks and refines peaks in an owning spectrum and keeps them as marks in that spectrum's
 * own mark list. Update is the main entry point: it refreshes the sampling frequency and the band
 * bin indices, runs one search routine chosen by TraceMethod, sets the mainlobe width from the
 * window settings, and then applies frequency and amplitude normalization. Each search routine
 * first finds bin-level frequencies, then refines them through Approximate, and finally reads
 * amplitude and phase back through the spectrum's estimators. Band limits are kept both as
 * frequencies and as bin indices. Filter and FilterAll subtract a tone rebuilt from a mark from
 * the owning analyzer's input data.
 */
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single.Controls;
using Zalveria.Signal.Single.Units;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TSpectrumPeaksAnalyzer : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Bin index of BandwidthL, measured from Spectrum.BandWidthL and never below 0. Only
        /// SetBandwidthL recomputes it. Example: BandwidthL 100, Spectrum.BandWidthL 0 and
        /// DefaultHzRes 10 give index 10.
        /// </summary>
        internal int BandLIndex;
        /// <summary>
        /// Bin index of BandwidthH, capped at Spectrum.Length - 1. Only SetBandwidthH recomputes
        /// it.
        /// </summary>
        internal int BandHIndex;
        /// <summary>
        /// Kept at 0 or above by SetLargestCount. At 0, both FindAllPeaks and FindLargestPeaks
        /// clear the list and add nothing.
        /// </summary>
        internal int FLargestCount;
        internal TPeakTraceMethod FTraceMethod;
        /// <summary>
        /// A percentage of the spectrum bandwidth, kept between 0 and 100. Find searches half of
        /// this percentage on each side of the current frequency.
        /// </summary>
        internal float FTraceInterval;
        internal TSpectrumPeakInterpolation FInterpolation;
        internal float FBandwidthL;
        internal float FBandwidthH;
        /// <summary>
        /// When true, the search routines scan from bin 0 up to the end of the amplitude vector and
        /// ignore BandLIndex and BandHIndex.
        /// </summary>
        internal bool FUseFullBandwidth;
        internal bool FActive;
        /// <summary>
        /// The spectrum passed to the constructor. Marks and the harmonics count are stored on it,
        /// not on this object.
        /// </summary>
        internal TSpectrum FSpectrum;
        internal TNormalizedFreq FNormalizedFreq;
        internal TNormalizedAmplt FNormalizedAmplt;
        /// <summary>
        /// Lets Dispose free the owned helpers only once.
        /// </summary>
        protected internal bool Disposed_;
        /// <summary>
        /// There is no local field for this value; it is written to Spectrum.Harmonics, so the
        /// spectrum and this analyzer share it.
        /// </summary>
        internal void SetHarmonicsCount([In] int Value)
        {
            Spectrum.Harmonics = Value;
        }

        internal void SetInterpolation([In] TSpectrumPeakInterpolation Value)
        {
            FInterpolation = Value;
        }

        internal void SetLargestCount([In] int Value)
        {
            // Negative values become 0. Example: -3 is stored as 0.
            FLargestCount = Math387.Max(Value, 0);
        }

        /// <summary>
        /// Clamps the value to the range 0 to 100. Example: -5 is stored as 0 and 150 as 100. A
        /// value of 0 makes Find skip the windowed search.
        /// </summary>
        internal void SetTraceInterval([In] float Value)
        {
            if (Value < 0f)
            {
                FTraceInterval = 0f;
            }
            else
            {
                if (Value > 100f)
                {
                    FTraceInterval = 100f;
                }
                else
                {
                    FTraceInterval = Value;
                }

            }

        }

        internal void SetTraceMethod([In] TPeakTraceMethod Value)
        {
            FTraceMethod = Value;
        }

        /// <summary>
        /// Returns the spectrum's own list, so Clear and Add calls made through List change
        /// Spectrum.Marks directly.
        /// </summary>
        internal TMarkList GetList()
        {
            TMarkList Result = Spectrum.Marks;
            return Result;
        }

        internal int GetHarmonicsCount()
        {
            int Result = Spectrum.Harmonics;
            return Result;
        }

        /// <summary>
        /// Converts the frequency to a bin using NormalizedFreq.DefaultHzRes, not Spectrum.HzRes.
        /// Example: 1000 with Spectrum.BandWidthL 0 and DefaultHzRes 10 gives bin 100, which is
        /// then capped at Length - 1. A resolution of zero sets index 0 so the division is never
        /// attempted.
        /// </summary>
        internal void SetBandwidthH([In] float Value)
        {
            FBandwidthH = Value;
            if (NormalizedFreq.DefaultHzRes != 0f)
            {
                BandHIndex = Math387.Min((int)System.Math.Round((double)((Value - Spectrum.BandWidthL) / NormalizedFreq.DefaultHzRes)), Spectrum.Length - 1);
            }
            else
            {
                BandHIndex = 0;
            }

        }

        /// <summary>
        /// A value below Spectrum.BandWidthL gives a negative bin, which Max raises to 0.
        /// </summary>
        internal void SetBandwidthL([In] float Value)
        {
            FBandwidthL = Value;
            if (NormalizedFreq.DefaultHzRes != 0f)
            {
                BandLIndex = Math387.Max((int)System.Math.Round((double)((Value - Spectrum.BandWidthL) / NormalizedFreq.DefaultHzRes)), 0);
            }
            else
            {
                BandLIndex = 0;
            }

        }

        internal void SetUseFullBandwidth([In] bool Value)
        {
            FUseFullBandwidth = Value;
        }

        internal void SetActive([In] bool Value)
        {
            FActive = Value;
        }

        internal TMarkRecord GetMarks(int i)
        {
            TMarkRecord Result = Spectrum.Marks[i];
            return Result;
        }

        /// <summary>
        /// Marks cannot be replaced through the indexer. Every assignment goes to Math387.ERaise
        /// with "Not supported!".
        /// </summary>
        internal void SetMarks(int i, [In] TMarkRecord Value)
        {
            Math387.ERaise("Not supported!");
        }

        /// <summary>
        /// Assigning this property leaves FNormalizedAmplt in place. The instance created in the
        /// constructor is set up through its own members, as Assign does.
        /// </summary>
        internal void SetNormalizedAmplt([In] TNormalizedAmplt Value)
        {
        }

        /// <summary>
        /// Assigning this property leaves FNormalizedFreq in place. The instance created in the
        /// constructor is kept.
        /// </summary>
        internal void SetNormalizedFreq([In] TNormalizedFreq Value)
        {
        }

        /// <summary>
        /// Helper for the imQuinnSecond branch of Approximate, which passes it squared ratios. It
        /// computes 0.25·ln(3x²+6x+1) − (√6/24)·ln((x+1−√(2/3))/(x+1+√(2/3))). At x = 0 this is
        /// about 0.234, so equal arguments cancel in Tau(z²) − Tau(y²).
        /// </summary>
        protected internal float Tau(float x)
        {
            float Result = (float)(0.25 * Borland.Delphi.Units.System.Ln(3.0 * ((double)x * (double)x) + 6.0 * x + 1.0) - Borland.Delphi.Units.System.Sqrt(6.0) / 24.0 * Borland.Delphi.Units.System.Ln((x + 1.0 - Borland.Delphi.Units.System.Sqrt(0.6666666666666666)) / (x + 1.0 + Borland.Delphi.Units.System.Sqrt(0.6666666666666666))));
            return Result;
        }

        /// <summary>
        /// Read-only. The owner is fixed at construction.
        /// </summary>
        [Browsable(false)]
        public TSpectrum Spectrum
        {
            get
            {
                TSpectrum Result = FSpectrum;
                return Result;
            }
        }

        /// <summary>
        /// Reads go to Spectrum.Marks. Writes go through SetMarks.
        /// </summary>
        [IndexerName("Marks")]
        [Browsable(false)]
        public TMarkRecord this[int i]
        {
            get
            {
                TMarkRecord Result = GetMarks(i);
                return Result;
            }

            [param: In]
            set
            {
                SetMarks(i, value);
            }

        }

        [Browsable(false)]
        public TMarkList List
        {
            get
            {
                TMarkList Result = GetList();
                return Result;
            }
        }

        public void Update()
        {
            // With frequency normalization active, the sampling frequency becomes DefaultFS /
            // NormFrequency. Example: 1000 / 50 = 20.
            if (FNormalizedFreq.Active)
            {
                Spectrum.SamplingFrequency = (float)(FNormalizedFreq.DefaultFS / FNormalizedFreq.NormFrequency);
            }

            // These self-assignments rerun the setters so BandHIndex and BandLIndex are rebuilt
            // from the current Spectrum.BandWidthL, Length and DefaultHzRes. Without them the
            // indices keep values computed for an earlier spectrum.
            BandwidthH = BandwidthH;
            BandwidthL = BandwidthL;
            // When inactive, the marks, the mainlobe width and the normalization are left as they
            // are. The sampling frequency and band indices above are still refreshed.
            if (Active)
            {
                // ptNone keeps mark frequencies and only re-reads amplitude and phase. ptCurrent
                // moves each mark to a nearby peak. ptLargest and the two harmonics methods
                // rebuild the list. FindAllPeaks is never called from here.
                switch (TraceMethod)
                {
                    case TPeakTraceMethod.ptNone:
                        {
                            Adjust();
                            break;
                        }

                    case TPeakTraceMethod.ptCurrent:
                        {
                            Trace();
                            break;
                        }

                    case TPeakTraceMethod.ptLargest:
                        {
                            FindLargestPeaks();
                            break;
                        }

                    case TPeakTraceMethod.ptAmpltHarmonics:
                        {
                            AmpltHarmonics();
                            break;
                        }

                    case TPeakTraceMethod.ptFreqHarmonics:
                        {
                            FreqHarmonics();
                            break;
                        }

                }
                TSpectrumAnalyzer AnalyzerOwner;
                TSpectrum withVar_10 = Spectrum;
                // Starts at 6. Kaiser and Chebyshev windows raise it according to SidelobeAtt. The
                // thresholds are checked in rising order, so the last one exceeded wins. Example:
                // 120 passes 55, 90, 100 and 115, giving 12. Values of 55 or less keep 6.
                withVar_10.MainlobeWidth = 6;
                if (Spectrum is TSpectrumAnalyzer)
                {
                    AnalyzerOwner = (TSpectrumAnalyzer)Spectrum;
                    if (AnalyzerOwner.Window == TSignalWindowType.wtKaiser || AnalyzerOwner.Window == TSignalWindowType.wtChebyshev)
                    {
                        if (AnalyzerOwner.SidelobeAtt > 55f)
                        {
                            AnalyzerOwner.MainlobeWidth = 8;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 90f)
                        {
                            AnalyzerOwner.MainlobeWidth = 9;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 100f)
                        {
                            AnalyzerOwner.MainlobeWidth = 10;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 115f)
                        {
                            AnalyzerOwner.MainlobeWidth = 12;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 130f)
                        {
                            AnalyzerOwner.MainlobeWidth = 14;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 145f)
                        {
                            AnalyzerOwner.MainlobeWidth = 16;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 160f)
                        {
                            AnalyzerOwner.MainlobeWidth = 17;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 175f)
                        {
                            AnalyzerOwner.MainlobeWidth = 18;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 190f)
                        {
                            AnalyzerOwner.MainlobeWidth = 19;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 205f)
                        {
                            AnalyzerOwner.MainlobeWidth = 21;
                        }

                        if (AnalyzerOwner.SidelobeAtt > 230f)
                        {
                            AnalyzerOwner.MainlobeWidth = 23;
                        }

                    }

                }

                // Normalization runs last, after the marks have been rebuilt and the mainlobe
                // width set.
                NormalizedFreq.ApplyNormalization();
                NormalizedAmplt.ApplyNormalization();
            }

        }

        /// <summary>
        /// Keeps each mark's frequency and re-estimates only its amplitude and phase. An empty list
        /// does nothing.
        /// </summary>
        public void Adjust()
        {
            int i;
            TMarkList withVar_2 = List;
            {
                int stop = withVar_2.Count - 1;
                i = 0;
                if (stop >= i)
                {
                    stop++;
                    do
                    {
                        withVar_2[i].Amplt = Spectrum.AmpltEst(withVar_2[i].Freq);
                        withVar_2[i].Phase = Spectrum.PhaseEst(withVar_2[i].Freq);
                    }
                    while (++i != stop);
                }

            }
        }

        /// <summary>
        /// For an analyzer, AmpltLogEst receives both amplitude and frequency by reference, and
        /// both are written back, so the mark's frequency may change too. For a plain spectrum, the
        /// linear AmpltEst is used and the frequency is written back unchanged.
        /// </summary>
        public void LogAmplt()
        {
            int i;
            float f;
            int stop;
            float a;
            if (Spectrum is TSpectrumAnalyzer)
            {
                {
                    stop = List.Count - 1;
                    i = 0;
                    if (stop >= i)
                    {
                        stop++;
                        do
                        {
                            a = List[i].Amplt;
                            f = List[i].Freq;
                            ((TSpectrumAnalyzer)Spectrum).AmpltLogEst(ref a, f);
                            List[i].Amplt = a;
                            List[i].Freq = f;
                        }
                        while (++i != stop);
                    }

                }
            }
            else
            {
                {
                    stop = List.Count - 1;
                    i = 0;
                    if (stop >= i)
                    {
                        stop++;
                        do
                        {
                            a = List[i].Amplt;
                            f = List[i].Freq;
                            List[i].Amplt = Spectrum.AmpltEst(f);
                            List[i].Freq = f;
                        }
                        while (++i != stop);
                    }

                }
            }

        }

        /// <summary>
        /// Collects every local maximum in range, merges close pairs, sorts by amplitude and
        /// refines each one. LargestCount only has to be at least 1 here; it does not limit how
        /// many marks are kept.
        /// </summary>
        public void FindAllPeaks()
        {
            List.Clear();
            if (LargestCount >= 1)
            {
                TMarkRecord fOneEntry = new TMarkRecord(), TempEntry = fOneEntry;
                try
                {
                    int i;
                    int LargestIndex;
                    int start;
                    int stop;
                    TVec a = Spectrum.Amplt;
                    if (UseFullBandwidth)
                    {
                        start = 0;
                        // The upper limit is Length - 3 because the peak test reads a[i + 2],
                        // whose highest index is then Length - 1.
                        stop = Spectrum.Length - 3;
                    }
                    else
                    {
                        start = BandLIndex;
                        stop = Math387.Min(BandHIndex, Spectrum.Length - 3);
                    }

                    // Two marks closer than 1.4 bins are merged, keeping the larger one. Example:
                    // with HzRes 10, peaks less than 14 Hz apart are merged.
                    float AllowedError = (float)(Spectrum.HzRes * 1.4);
                    List.Capacity = stop - start;
                    int stop_ = start;
                    int i_ = stop;
                    if (i_ >= stop_)
                    {
                        i_++;
                        do
                        {
                            i = stop_;
                            // The test allows a non-strict rise and requires a strict fall, so a
                            // flat top is marked at its last bin. Example: for a = 1, 3, 3, 2, the
                            // test succeeds at i = 1, marking bin 2.
                            if (a[i] <= a[i + 1] && a[i + 1] > a[i + 2])
                            {
                                // Converts the bin to Hz. Example: i = 4, HzRes 10 and BandWidthL
                                // 0 give (4+1)·10 = 50 Hz.
                                fOneEntry.Freq = (float)((double)(i + 1) * Spectrum.HzRes + Spectrum.BandWidthL);
                                fOneEntry.Amplt = a[i + 1];
                                List.Add(fOneEntry);
                                LargestIndex = List.Count - 1;
                                if (LargestIndex > 1 && System.Math.Abs(List[LargestIndex].Freq - List[LargestIndex - 1].Freq) < AllowedError)
                                {
                                    if (List[LargestIndex].Amplt > List[LargestIndex - 1].Amplt)
                                    {
                                        List.Delete(LargestIndex - 1);
                                    }
                                    else
                                    {
                                        List.Delete(LargestIndex);
                                    }

                                }

                            }

                        }
                        while (++stop_ != i_);
                    }

                    // After sorting, fOneEntry is pointed at each stored mark in turn, so the
                    // writes below change the list entries themselves.
                    List.SortAmplt();
                    int stop__ = 0;
                    int i__ = List.Count - 1;
                    i = stop__;
                    if (i__ >= i)
                    {
                        i__++;
                        do
                        {
                            fOneEntry = List[i];
                            fOneEntry.Freq = Approximate(fOneEntry.Freq);
                            fOneEntry.Amplt = Spectrum.AmpltEst(fOneEntry.Freq);
                            fOneEntry.Phase = Spectrum.PhaseEst(fOneEntry.Freq);
                        }
                        while (++i != i__);
                    }

                }
                finally
                {
                    // The single record is reused for every Add, which requires Add to copy its
                    // values; otherwise every mark would alias one object. The loop above rebinds
                    // fOneEntry to the stored marks, so the record itself is freed as TempEntry.
                    TempEntry.Free();
                }
            }

        }

        /// <summary>
        /// Uses the same local-maximum test as FindAllPeaks, without merging. It keeps only the
        /// LargestCount entries at the tail of the amplitude-sorted list and then refines them.
        /// </summary>
        public void FindLargestPeaks()
        {
            List.Clear();
            if (LargestCount >= 1)
            {
                int i;
                TMarkRecord fOneEntry;
                TMarkList LargestPeaks;
                int start;
                int stop;
                int n;
                if (UseFullBandwidth)
                {
                    start = 0;
                    stop = Spectrum.Length - 3;
                }
                else
                {
                    start = BandLIndex;
                    stop = Math387.Min(BandHIndex, Spectrum.Length - 3);
                }

                fOneEntry = new TMarkRecord();
                try
                {
                    List.Capacity = stop;
                    int stop_ = start;
                    int i_ = stop;
                    i = stop_;
                    if (i_ >= i)
                    {
                        i_++;
                        do
                        {
                            if (Spectrum.Amplt[i] <= Spectrum.Amplt[i + 1] && Spectrum.Amplt[i + 1] > Spectrum.Amplt[i + 2])
                            {
                                fOneEntry.Freq = (float)((double)(i + 1) * Spectrum.HzRes + Spectrum.BandWidthL);
                                fOneEntry.Amplt = Spectrum.Amplt[i + 1];
                                List.Add(fOneEntry);
                            }

                        }
                        while (++i != i_);
                    }

                }
                finally
                {
                    fOneEntry.Free();
                }

                List.SortAmplt();
                // n is the smaller of LargestCount and the number of peaks found. Example:
                // LargestCount 3 with 10 peaks keeps entries 7, 8 and 9.
                n = LargestCount;
                if (List.Count < n)
                {
                    n = List.Count;
                }

                // The kept entries are copied into a temporary list first, because List.Clear
                // below would otherwise drop them before they are added back.
                LargestPeaks = new TMarkList();
                try
                {
                    LargestPeaks.Capacity = n;
                    int stop_;
                    int i_;
                    stop_ = 0;
                    i_ = n - 1;
                    i = stop_;
                    if (i_ >= i)
                    {
                        i_++;
                        do
                        {
                            LargestPeaks.Add(List[List.Count - n + i]);
                        }
                        while (++i != i_);
                    }

                    List.Clear();
                    List.Capacity = n;
                    stop_ = 0;
                    i_ = n - 1;
                    i = stop_;
                    if (i_ >= i)
                    {
                        i_++;
                        do
                        {
                            List.Add(LargestPeaks[i]);
                        }
                        while (++i != i_);
                    }

                }
                finally
                {
                    LargestPeaks.Free();
                }

                // Each kept mark gets an interpolated frequency and then fresh amplitude and phase
                // at that frequency.
                int i__;
                int stop__;
                stop__ = 0;
                i__ = List.Count - 1;
                i = stop__;
                if (i__ >= i)
                {
                    i__++;
                    do
                    {
                        fOneEntry = List[i];
                        fOneEntry.Freq = Approximate(fOneEntry.Freq);
                        fOneEntry.Amplt = Spectrum.AmpltEst(fOneEntry.Freq);
                        fOneEntry.Phase = Spectrum.PhaseEst(fOneEntry.Freq);
                    }
                    while (++i != i__);
                }

            }

        }

        /// <summary>
        /// Moves Frequency in place to a nearby peak. With TraceInterval &gt; 0, it searches a
        /// window of ±TraceInterval/200·BandWidth in bins. Example: 1000 Hz, BandWidthL 0,
        /// TraceInterval 10, BandWidth 4000 and HzRes 10 give bins 80 to 120; the largest of the 40
        /// bins from 80 sets the result.
        /// </summary>
        public void Find(ref float Frequency)
        {
            float FirstFrequency = Spectrum.BandWidthL;
            int estimate_res;
            int StopIndex;
            float resulttemp;
            int resultindex = 0;
            if (TraceInterval > 0f)
            {
                estimate_res = (int)System.Math.Round((Frequency - FirstFrequency - (double)TraceInterval / 200.0 * Spectrum.BandWidth) / Spectrum.HzRes);
                StopIndex = (int)System.Math.Round((Frequency - FirstFrequency + (double)TraceInterval / 200.0 * Spectrum.BandWidth) / Spectrum.HzRes);
                if (UseFullBandwidth)
                {
                    estimate_res = Math387.Max(estimate_res, 0);
                    StopIndex = Math387.Min(StopIndex, Spectrum.Length - 1);
                }
                else
                {
                    estimate_res = Math387.Max(estimate_res, BandLIndex);
                    StopIndex = Math387.Min(StopIndex, BandHIndex);
                }

                // When clamping leaves an empty window and the band is restricted, the frequency
                // snaps to the nearer band edge, with a tie going to BandHIndex. With full
                // bandwidth the frequency is left unchanged.
                if (StopIndex - estimate_res > 0)
                {
                    Spectrum.Amplt.Max(out resulttemp, out resultindex, estimate_res, StopIndex - estimate_res);
                    Frequency = (float)((double)Spectrum.HzRes * resultindex + FirstFrequency);
                }
                else
                {
                    if (!UseFullBandwidth)
                    {
                        resultindex = (int)System.Math.Round((double)((Frequency - FirstFrequency) / Spectrum.HzRes));
                        if (System.Math.Abs(resultindex - BandLIndex) >= System.Math.Abs(resultindex - BandHIndex))
                        {
                            resultindex = BandHIndex;
                        }
                        else
                        {
                            resultindex = BandLIndex;
                        }

                        Frequency = (float)((double)Spectrum.HzRes * resultindex + FirstFrequency);
                    }

                }

            }
            else
            {
                // With no trace interval, the frequency changes only if the band is restricted,
                // both limits are nonzero, and CheckRange reports the frequency outside them. It
                // then jumps to the largest bin in the band.
                if (BandwidthL != 0f && BandwidthH != 0f)
                {
                    if (!UseFullBandwidth && !Math387.CheckRange(BandwidthL, Frequency, BandwidthH))
                    {
                        Spectrum.Amplt.Max(out resulttemp, out resultindex, BandLIndex, BandHIndex - BandLIndex);
                        Frequency = (float)((double)Spectrum.HzRes * resultindex + FirstFrequency);
                    }

                }

            }

        }

        /// <summary>
        /// Estimates the complex value and phase at mark Index, builds a tone as long as the
        /// analyzer's input, and subtracts that tone from AnalyzerOwner.Input.Data.
        /// </summary>
        public void Filter(int Index)
        {
            TSpectrumAnalyzer AnalyzerOwner;
            float Amplitude;
            float Phase;
            float LocalFrequency;
            float FrqRes;
            TToneState Tone = default;
            if (Spectrum is TSpectrumAnalyzer)
            {
                AnalyzerOwner = (TSpectrumAnalyzer)Spectrum;
                // Needs numeric interpolation, no averaging, and complex spectra; otherwise ERaise
                // is called with the message below.
                if (!AnalyzerOwner.SupportComplexSpectra || AnalyzerOwner.Stats.Averaging != 0 || Interpolation.Method != TInterpolationMethod.imNumeric)
                {
                    Math387.ERaise("Peak interpolation must be numeric and spectrum may not be averaged. Complex spectrum must be available.");
                }

                // The tone frequency is passed as a fraction of DefaultFS. Example: 50 Hz at 1000
                // gives 0.05.
                FrqRes = NormalizedFreq.DefaultFS;
                LocalFrequency = List[Index].Freq;
                // With normalization active, the stored mark frequency is scaled by
                // AppliedFrequency before estimation.
                if (NormalizedFreq.Active)
                {
                    LocalFrequency = (float)(LocalFrequency * NormalizedFreq.AppliedFrequency);
                }

                TVec a;
                TCplx b = AnalyzerOwner.ComplexEst(LocalFrequency);
                // The amplitude is the magnitude of the complex estimate times SpectrumScale. The
                // phase is turned into radians below when the analyzer reports degrees.
                Amplitude = (float)(Math387.CAbs(b) * AnalyzerOwner.SpectrumScale);
                Phase = AnalyzerOwner.PhaseEst(LocalFrequency);
                if (AnalyzerOwner.PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase = Math387.DegToRad(Phase);
                }

                MtxVec.CreateIt(out a);
                try
                {
                    a.Size(AnalyzerOwner.Input.Data);
                    SignalUtils.ToneInit((float)(LocalFrequency / FrqRes), Phase, Amplitude, ref Tone, a.Complex);
                    SignalUtils.Tone(a, ref Tone);
                    AnalyzerOwner.Input.Data.Sub(a);
                }
                finally
                {
                    MtxVec.FreeIt(ref a);
                }
            }
            else
            {
                Math387.ERaise("TSpectrumPeaksAnalyzer.Filter: TSpectrumAnalyzer is not the Owner!");
            }

        }

        /// <summary>
        /// Refines a frequency near a peak. It first moves the frequency with ConvergeToMaximum,
        /// then applies the interpolation method, which may be downgraded for this call only.
        /// </summary>
        public float Approximate(float Freq)
        {
            float Result;
            float LowerAmplitude;
            float HigherAmplitude;
            float FoundAmplitude;
            TSpectrumAnalyzer AnalyzerOwner;
            float x;
            float y;
            float z;
            float d;
            float Domega;
            float alfa;
            float deltaFi;
            float Ratio;
            int DefaultResult;
            TCplx[] Bins = new TCplx[3];
            d = Spectrum.HzRes;
            // The caller's method is saved here and restored before returning, so any downgrade
            // below lasts only for this call.
            TInterpolationMethod OldInterpolationMethod = Interpolation.Method;

            AnalyzerOwner = null;
            if (Spectrum is TSpectrumAnalyzer)
            {
                AnalyzerOwner = (TSpectrumAnalyzer)Spectrum;
                // Zero padding other than 1 (within 1.192093E-05), a non-rectangular window, or a
                // power or complex spectrum turns methods ordered after imQuadratic into imNone.
                if (System.Math.Abs(AnalyzerOwner.ActualZeroPadding - 1.0) > 1.192093E-05 || AnalyzerOwner.Window != TSignalWindowType.wtRectangular || AnalyzerOwner.SpectrumType == TSpectrumType.spPower || AnalyzerOwner.SpectrumType == TSpectrumType.spComplex)
                {
                    if (Interpolation.Method > TInterpolationMethod.imQuadratic)
                    {
                        Interpolation.Method = TInterpolationMethod.imNone;
                    }

                }

                // Averaged statistics or a lack of complex spectra turn the numeric and both Quinn
                // methods into imNone.
                if (AnalyzerOwner.Stats.Averaged > 0u || !AnalyzerOwner.SupportComplexSpectra)
                {
                    switch (OldInterpolationMethod)
                    {
                        case TInterpolationMethod.imNumeric:
                        case TInterpolationMethod.imQuinnFirst:
                        case TInterpolationMethod.imQuinnSecond:
                            {
                                Interpolation.Method = TInterpolationMethod.imNone;
                                break;
                            }

                    }
                }
            }

            x = (float)(1.0 / d);
            // DefaultResult is the bin nearest the converged frequency. Example: 52 Hz, BandWidthL
            // 0 and d 10 give bin 5. The bin-based branches read bins DefaultResult - 1 and
            // DefaultResult + 1, so they need it between 1 and Length - 2.
            Freq = Spectrum.ConvergeToMaximum(Freq);
            DefaultResult = (int)System.Math.Round((double)((Freq - Spectrum.BandWidthL) * x));
            switch (Interpolation.Method)
            {
                case TInterpolationMethod.imNumeric:
                    {
                        // The step starts at d/8 and shrinks by 0.33 each pass while it is above
                        // d/IPrecision. Example: d 10 and IPrecision 1000 give steps 1.25, 0.4125,
                        // 0.136, 0.0449 and 0.0148, which is five passes.
                        z = (float)(d / Interpolation.IPrecision);
                        Domega = (float)(0.125 * d);
                        FoundAmplitude = Spectrum.AmpltEst(Freq);
                        bool SchemeMoved = false;
                        for (; Domega > z; Domega = (float)(Domega * 0.33))
                        {
                            // Climbs upward while the estimate keeps rising. Only if no upward
                            // move happened in this pass does it try downward. SchemeMoved is
                            // reset after every pass.
                            LowerAmplitude = Spectrum.AmpltEst(Freq + Domega);
                            while (LowerAmplitude > FoundAmplitude)
                            {
                                Freq = (float)(Freq + Domega);
                                FoundAmplitude = LowerAmplitude;
                                LowerAmplitude = Spectrum.AmpltEst(Freq + Domega);
                                SchemeMoved = true;
                            }

                            if (!SchemeMoved)
                            {
                                LowerAmplitude = Spectrum.AmpltEst(Freq - Domega);
                                while (LowerAmplitude > FoundAmplitude)
                                {
                                    Freq = (float)(Freq - Domega);
                                    FoundAmplitude = LowerAmplitude;
                                    LowerAmplitude = Spectrum.AmpltEst(Freq - Domega);
                                }

                            }

                            SchemeMoved = false;
                        }

                        break;
                    }

                case TInterpolationMethod.imQuadratic:
                    {
                        LowerAmplitude = Spectrum.Amplt.Values[DefaultResult - 1];
                        FoundAmplitude = Spectrum.Amplt.Values[DefaultResult];
                        HigherAmplitude = Spectrum.Amplt.Values[DefaultResult + 1];
                        // Fits a parabola through three bins. Example: L 2, F 4 and H 3 give alfa
                        // = 0.5·1/(8−5) ≈ 0.167 bins, or +1.67 Hz at d 10. At a true local
                        // maximum, |alfa| ≤ 0.5.
                        alfa = (float)(0.5 * (HigherAmplitude - LowerAmplitude) / (2.0 * FoundAmplitude - LowerAmplitude - HigherAmplitude));
                        Freq = (float)(Freq + alfa * d);
                        break;
                    }

                case TInterpolationMethod.imBarycentric:
                    {
                        LowerAmplitude = Spectrum.Amplt.Values[DefaultResult - 1];
                        FoundAmplitude = Spectrum.Amplt.Values[DefaultResult];
                        HigherAmplitude = Spectrum.Amplt.Values[DefaultResult + 1];
                        // The barycentric shift for the same values is (3−2)/(2+4+3) ≈ 0.111 bins.
                        alfa = (float)((HigherAmplitude - LowerAmplitude) / (LowerAmplitude + FoundAmplitude + HigherAmplitude));
                        Freq = (float)(Freq + alfa * d);
                        break;
                    }

                case TInterpolationMethod.imQuinnFirst:
                    {
                        // The Quinn branches run only when the spectrum is an analyzer. Otherwise
                        // the converged frequency is returned.
                        if (AnalyzerOwner is object)
                        {
                            Bins[0] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult - 1];
                            Bins[1] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult];
                            Bins[2] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult + 1];

                            // Ratio is Re(X[k+1]·conj(X[k]))/|X[k]|². z comes from the upper
                            // neighbour and y from the lower; z is used only when both are
                            // positive. Example: with Bins[1] = 1, Bins[2] = −0.2 and Bins[0] =
                            // 0.2 (all real), z ≈ −0.167 and y = 0.25, so the shift is +0.25 bins.
                            Ratio = (float)((Bins[2].Re * Bins[1].Re + Bins[2].Im * Bins[1].Im) / (Bins[1].Re * Bins[1].Re + Bins[1].Im * Bins[1].Im));
                            z = (float)(Ratio / (1.0 - Ratio));
                            Ratio = (float)((Bins[0].Re * Bins[1].Re + Bins[0].Im * Bins[1].Im) / (Bins[1].Re * Bins[1].Re + Bins[1].Im * Bins[1].Im));
                            y = (float)(Ratio / (1.0 - Ratio));
                            if (z > 0f && y > 0f)
                            {
                                deltaFi = z;
                            }
                            else
                            {
                                deltaFi = y;
                            }

                            Freq = (float)(Freq + deltaFi * d);
                        }

                        break;
                    }

                case TInterpolationMethod.imQuinnSecond:
                    {
                        if (AnalyzerOwner is object)
                        {
                            Bins[0] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult - 1];
                            Bins[1] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult];
                            Bins[2] = AnalyzerOwner.ComplexSpectrum.CValues[DefaultResult + 1];

                            Ratio = (float)((Bins[2].Re * Bins[1].Re + Bins[2].Im * Bins[1].Im) / (Bins[1].Re * Bins[1].Re + Bins[1].Im * Bins[1].Im));
                            // z is negated here, and the shift averages y and z before adding
                            // Tau(z²) − Tau(y²). Equal ratios on both sides give z = −y, so the
                            // shift is 0 and the peak stays on its bin.
                            z = (float)(-(double)Ratio / (1.0 - Ratio));
                            Ratio = (float)((Bins[0].Re * Bins[1].Re + Bins[0].Im * Bins[1].Im) / (Bins[1].Re * Bins[1].Re + Bins[1].Im * Bins[1].Im));
                            y = (float)(Ratio / (1.0 - Ratio));
                            deltaFi = (float)((y + z) / 2.0 + Tau(z * z) - Tau(y * y));
                            Freq = (float)(Freq + deltaFi * d);
                        }

                        break;
                    }

                case TInterpolationMethod.imJain:
                    {
                        LowerAmplitude = Spectrum.Amplt.Values[DefaultResult - 1];
                        FoundAmplitude = Spectrum.Amplt.Values[DefaultResult];
                        HigherAmplitude = Spectrum.Amplt.Values[DefaultResult + 1];
                        // Uses whichever neighbour is larger, and the result is rebuilt from the
                        // bin index. Example: L 2, F 4, H 3 and DefaultResult 5 give ratio 0.75
                        // and delta ≈ 0.4286, so bin 5.4286, which is 54.29 Hz above BandWidthL at
                        // d 10.
                        if (LowerAmplitude > HigherAmplitude)
                        {
                            Domega = (float)(FoundAmplitude / LowerAmplitude);
                            deltaFi = (float)((double)Domega / (1.0 + Domega));
                            alfa = (float)((DefaultResult - 1) + (double)deltaFi);
                        }
                        else
                        {
                            Domega = (float)(HigherAmplitude / FoundAmplitude);
                            deltaFi = (float)((double)Domega / (1.0 + Domega));
                            alfa = (float)(DefaultResult + (double)deltaFi);
                        }

                        Freq = (float)(alfa * d + Spectrum.BandWidthL);
                        break;
                    }

                // Keeps the frequency returned by ConvergeToMaximum.
                case TInterpolationMethod.imNone:
                    {
                        break;
                    }
            }

            Interpolation.Method = OldInterpolationMethod;
            Result = Freq;
            return Result;
        }

        /// <summary>
        /// Takes the strongest bin as the fundamental and refines it. It then adds multiples of the
        /// fundamental until HarmonicsCount is reached or Spectrum.BandWidthH is passed. Example:
        /// f0 101.3, count 5 and BandWidthH 400 give 101.3, 202.6 and 303.9, then stop at 405.2.
        /// </summary>
        public void AmpltHarmonics()
        {
            TMarkRecord TempPeak;
            float FirstFrequency;
            int i;
            FirstFrequency = Spectrum.BandWidthL;
            List.Clear();
            TempPeak = new TMarkRecord();
            try
            {
                // Returns with an empty list; the finally block still frees TempPeak.
                if (HarmonicsCount < 1)
                {
                    return;
                }

                float fundamentalfreq;
                if (UseFullBandwidth)
                {
                    Spectrum.MinMaxAmplt();
                    TempPeak.Freq = Approximate((float)(Spectrum.MaxFreqIndex * (double)Spectrum.HzRes + FirstFrequency));
                }
                else
                {
                    // Max counts BandHIndex - BandLIndex + 1 bins, so both band edges are
                    // included. The amplitude written into fundamentalfreq is replaced by the
                    // frequency below.
                    Spectrum.Amplt.Max(out fundamentalfreq, out i, BandLIndex, BandHIndex - BandLIndex + 1);
                    TempPeak.Freq = Approximate((float)(i * (double)Spectrum.HzRes + FirstFrequency));
                }

                fundamentalfreq = TempPeak.Freq;
                List.Add(TempPeak);
                int start = 1;
                int stop = HarmonicsCount - 1;
                i = start;
                if (stop >= i)
                {
                    stop++;
                    do
                    {
                        // fundamentalfreq is absolute here, as in FreqHarmonics, so its
                        // multiples are too.
                        TempPeak.Freq = (float)((double)fundamentalfreq * (i + 1));
                        if (TempPeak.Freq > Spectrum.BandWidthH)
                        {
                            break;
                        }

                        List.Add(TempPeak);
                    }
                    while (++i != stop);
                }

            }
            finally
            {
                TempPeak.Free();
            }

            {
                // With Interpolation.Harmonics set, every mark is refined here, including the
                // fundamental, which then passes through Approximate a second time.
                int stop = List.Count - 1;
                i = 0;
                if (stop >= i)
                {
                    stop++;
                    do
                    {
                        TempPeak = List[i];
                        if (Interpolation.Harmonics)
                        {
                            TempPeak.Freq = Approximate(TempPeak.Freq);
                        }

                        TempPeak.Amplt = Spectrum.AmpltEst(TempPeak.Freq);
                        TempPeak.Phase = Spectrum.PhaseEst(TempPeak.Freq);
                    }
                    while (++i != stop);
                }

            }
        }

        /// <summary>
        /// Needs existing marks; with an empty list or a count below 1, the list is left as it is.
        /// After sorting by frequency it starts from List[0], lets Find move that frequency,
        /// refines it, and rebuilds the list as multiples of the result.
        /// </summary>
        public void FreqHarmonics()
        {
            if (HarmonicsCount >= 1 && List.Count != 0)
            {
                List.SortFreq();
                int i;
                int stop;
                TMarkRecord fOneEntry = new TMarkRecord();
                try
                {
                    // The first mark is copied into the scratch record so its values survive the
                    // List.Clear below.
                    fOneEntry.Assign(List[0]);
                    Find(ref fOneEntry.Freq);
                    float FundamentalFreq = Approximate(fOneEntry.Freq);
                    fOneEntry.Freq = FundamentalFreq;
                    List.Clear();
                    List.Add(fOneEntry);
                    int start = 1;
                    stop = HarmonicsCount - 1;
                    i = start;
                    if (stop >= i)
                    {
                        stop++;
                        do
                        {
                            fOneEntry.Freq = (float)((double)FundamentalFreq * (i + 1));
                            if (fOneEntry.Freq > Spectrum.BandWidthH)
                            {
                                break;
                            }

                            List.Add(fOneEntry);
                        }
                        while (++i != stop);
                    }

                }
                finally
                {
                    fOneEntry.Free();
                }

                int stop_;
                stop_ = 0;
                stop = List.Count - 1;
                i = stop_;
                if (stop >= i)
                {
                    stop++;
                    do
                    {
                        fOneEntry = List[i];
                        if (Interpolation.Harmonics)
                        {
                            fOneEntry.Freq = Approximate(fOneEntry.Freq);
                        }

                        fOneEntry.Amplt = Spectrum.AmpltEst(fOneEntry.Freq);
                        fOneEntry.Phase = Spectrum.PhaseEst(fOneEntry.Freq);
                    }
                    while (++i != stop);
                }

            }

        }

        /// <summary>
        /// Calls Filter for each mark in list order. Each call subtracts its own tone from the
        /// input data, and a failing call stops the marks after it.
        /// </summary>
        public void FilterAll()
        {
            int start;
            int stop;
            int i;
            start = 0;
            stop = List.Count - 1;
            i = start;
            if (stop >= i)
            {
                stop++;
                do
                {
                    Filter(i);
                }
                while (++i != stop);
            }

        }

        /// <summary>
        /// For each mark, Find moves it to a nearby peak, Approximate refines it, and amplitude and
        /// phase are then re-estimated at the new frequency.
        /// </summary>
        public void Trace()
        {
            int i;
            {
                TMarkList withVar_2 = List;
                {
                    int stop = withVar_2.Count - 1;
                    i = 0;
                    if (stop >= i)
                    {
                        stop++;
                        do
                        {
                            float f = withVar_2[i].Freq;
                            Find(ref f);
                            withVar_2[i].Freq = Approximate(f);
                            withVar_2[i].Amplt = Spectrum.AmpltEst(withVar_2[i].Freq);
                            withVar_2[i].Phase = Spectrum.PhaseEst(withVar_2[i].Freq);
                        }
                        while (++i != stop);
                    }

                }
            }
        }

        /// <summary>
        /// Appends a blank record and returns its index. The frequency is stored as given, with no
        /// peak search or interpolation.
        /// </summary>
        public int AddMark(float Freq)
        {
            int Result = List.Add();
            List[Result].Freq = Freq;
            List[Result].Amplt = Spectrum.AmpltEst(Freq);
            List[Result].Phase = Spectrum.PhaseEst(Freq);
            return Result;
        }

        /// <summary>
        /// Copies settings, not marks; a source of any other type changes nothing. The
        /// normalization values go into the existing helper objects. The bandwidths come last so
        /// their setters convert them using the DefaultHzRes just copied.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TSpectrumPeaksAnalyzer)
            {
                Interpolation.Method = ((TSpectrumPeaksAnalyzer)Source).Interpolation.Method;
                Interpolation.Precision = ((TSpectrumPeaksAnalyzer)Source).Interpolation.Precision;
                Interpolation.Harmonics = ((TSpectrumPeaksAnalyzer)Source).Interpolation.Harmonics;
                LargestCount = ((TSpectrumPeaksAnalyzer)Source).LargestCount;
                TraceMethod = ((TSpectrumPeaksAnalyzer)Source).TraceMethod;
                TraceInterval = ((TSpectrumPeaksAnalyzer)Source).TraceInterval;
                HarmonicsCount = ((TSpectrumPeaksAnalyzer)Source).HarmonicsCount;
                FNormalizedFreq.Active = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.Active;
                FNormalizedFreq.NormFrequency = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.NormFrequency;
                FNormalizedFreq.Tracing = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.Tracing;
                FNormalizedFreq.PeakNumber = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.PeakNumber;
                FNormalizedFreq.DefaultFS = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.DefaultFS;
                FNormalizedFreq.DefaultHzRes = ((TSpectrumPeaksAnalyzer)Source).NormalizedFreq.DefaultHzRes;
                FNormalizedAmplt.Active = ((TSpectrumPeaksAnalyzer)Source).NormalizedAmplt.Active;
                FNormalizedAmplt.NormAmplitude = ((TSpectrumPeaksAnalyzer)Source).NormalizedAmplt.NormAmplitude;
                FNormalizedAmplt.Tracing = ((TSpectrumPeaksAnalyzer)Source).NormalizedAmplt.Tracing;
                FNormalizedAmplt.PeakNumber = ((TSpectrumPeaksAnalyzer)Source).NormalizedAmplt.PeakNumber;
                UseFullBandwidth = ((TSpectrumPeaksAnalyzer)Source).UseFullBandwidth;
                BandwidthL = ((TSpectrumPeaksAnalyzer)Source).BandwidthL;
                BandwidthH = ((TSpectrumPeaksAnalyzer)Source).BandwidthH;
            }

        }

        /// <summary>
        /// BandwidthL and BandwidthH are not set here, so the band indices stay 0 until they are
        /// assigned or Update runs. Their setters read NormalizedFreq, which is only created at the
        /// end of this constructor.
        /// </summary>
        public TSpectrumPeaksAnalyzer(TSpectrum AOwner)
        {
            FSpectrum = AOwner;
            FInterpolation = new TSpectrumPeakInterpolation();
            FInterpolation.Method = TInterpolationMethod.imNumeric;
            FInterpolation.Precision = TInterpolationPrecision.ip6;
            FInterpolation.Harmonics = false;
            LargestCount = 1;
            TraceMethod = TPeakTraceMethod.ptNone;
            TraceInterval = 0f;
            UseFullBandwidth = true;
            Active = true;
            FNormalizedFreq = new TNormalizedFreq(AOwner);
            FNormalizedAmplt = new TNormalizedAmplt(AOwner);
        }

        /// <summary>
        /// Frees the three helpers this object created. The spectrum is not freed, since it was
        /// passed in by the caller.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                TObjectHelper.Free(FInterpolation);
                TObjectHelper.Free(FNormalizedFreq);
                TObjectHelper.Free(FNormalizedAmplt);
                Disposed_ = true;
            }

        }

        [Category("Behavior")]
        [Description("Set this property to false, to disable peak tracing, marking, interpolation and filtering.")]
        [Browsable(true)]
        [DefaultValue((bool)true)]
        public bool Active
        {
            get
            {
                bool Result = FActive;
                return Result;
            }

            [param: In]
            set
            {
                SetActive(value);
            }

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Description("Defines peak interpolation parameters.")]
        [Category("Behavior")]
        public TSpectrumPeakInterpolation Interpolation
        {
            get
            {
                TSpectrumPeakInterpolation Result = FInterpolation;
                return Result;
            }

            [param: In]
            set
            {
                SetInterpolation(value);
            }

        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue((int)1)]
        [Description("Defines the number of largest peaks to mark, when TraceMethod = ptLargest.")]
        public int LargestCount
        {
            get
            {
                int Result = FLargestCount;
                return Result;
            }

            [param: In]
            set
            {
                SetLargestCount(value);
            }

        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(TPeakTraceMethod.ptNone)]
        [Description("Defines the method used to trace and mark the peaks.")]
        public TPeakTraceMethod TraceMethod
        {
            get
            {
                TPeakTraceMethod Result = FTraceMethod;
                return Result;
            }

            [param: In]
            set
            {
                SetTraceMethod(value);
            }

        }

        [DefaultValue(0.0)]
        [Browsable(true)]
        [Description("Defines the peak search interval centered around the current position of the peak in percentage of the bandwidth.")]
        [Category("Behavior")]
        public float TraceInterval
        {
            get
            {
                float Result = FTraceInterval;
                return Result;
            }

            [param: In]
            set
            {
                SetTraceInterval(value);
            }

        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Defines the number of harmonics to be marked, if TraceMethod is ptAmpltHarmonics or ptFreqHarmonics.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((int)10)]
        public int HarmonicsCount
        {
            get
            {
                int Result = GetHarmonicsCount();
                return Result;
            }

            [param: In]
            set
            {
                SetHarmonicsCount(value);
            }

        }

        [Category("Behavior")]
        [Description("Defines the lower frequency that limits the search for peak.")]
        [Browsable(true)]
        [DefaultValue(0.0)]
        public float BandwidthL
        {
            get
            {
                float Result = FBandwidthL;
                return Result;
            }

            [param: In]
            set
            {
                SetBandwidthL(value);
            }

        }

        [DefaultValue(0.0)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Defines the upper frequency that limits the search for peak.")]
        public float BandwidthH
        {
            get
            {
                float Result = FBandwidthH;
                return Result;
            }

            [param: In]
            set
            {
                SetBandwidthH(value);
            }

        }

        /// <summary>
        /// True makes the searches use indices 0 to Length - 1. BandwidthL and BandwidthH keep
        /// their stored values.
        /// </summary>
        [DefaultValue(true)]
        [Description("Set this property to true, to assume that BandwidthL = 0 and BandwidthH equals the Nyquist frequency.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool UseFullBandwidth
        {
            get
            {
                bool Result = FUseFullBandwidth;
                return Result;
            }

            [param: In]
            set
            {
                SetUseFullBandwidth(value);
            }

        }

        [Category("Behavior")]
        [Description("Parameters for normalizing the frequency.")]
        [Browsable(true)]
        public TNormalizedFreq NormalizedFreq
        {
            get
            {
                TNormalizedFreq Result = FNormalizedFreq;
                return Result;
            }

            [param: In]
            set
            {
                SetNormalizedFreq(value);
            }

        }

        [Category("Behavior")]
        [Description("Parameters for normalizing the amplitude.")]
        [Browsable(true)]
        public TNormalizedAmplt NormalizedAmplt
        {
            get
            {
                TNormalizedAmplt Result = FNormalizedAmplt;
                return Result;
            }

            [param: In]
            set
            {
                SetNormalizedAmplt(value);
            }

        }

        /// <summary>
        /// Makes sure the class initializer of the SignalAnalysis unit class has run before this
        /// type is first used.
        /// </summary>
        static TSpectrumPeaksAnalyzer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
