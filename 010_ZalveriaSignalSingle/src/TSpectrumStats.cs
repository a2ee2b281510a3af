/*
 * Accumulates the spectra produced by a TSpectrumAnalyzer into an averaged spectrum, with optional
 * per-bin standard deviation, confidence limits or running minimum and maximum. Each Update reads
 * the analyzer's current spectrum and, depending on Recursive, takes one of two paths. The
 * recursive path keeps a normalised result after every frame: a running mean, exponential average,
 * peak hold or peak-and-decay. The non-recursive path only sums frames, so UpdateStats must divide
 * by the count and UpdateStatsLimits must then build the limits. FAveraged is the shared frame
 * counter: when it is zero the next update restarts from the incoming spectrum, and Reset and
 * several setters zero it. Work holds scratch data whose layout depends on the branch that filled
 * it.
 */
using System;
using System.ComponentModel;

using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;


namespace Zalveria.Signal.Single
{
    using Math = global::System.Math;
    [TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TSpectrumStats : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Scratch vectors whose meaning depends on the path that filled them. With deviation
        /// tracking, indices 0 and 1 hold the amplitude and phase squared-value sums and 2 and 3
        /// hold the current frame's squares. With non-recursive min/max tracking, indices 0 to 3
        /// hold amplitude max, amplitude min, phase max and phase min. In peak-hold modes they hold
        /// per-bin integer age counters for amplitude and phase.
        /// </summary>
        internal TVecList Work;

        /// <summary>
        /// The owning analyzer; its current spectrum is the input read on every update, and Dispose
        /// does not free it.
        /// </summary>
        internal TSpectrumAnalyzer Spectrum;

        internal bool FCalcStdDev;

        internal bool FCalcLimits;

        /// <summary>
        /// In this class it is read only by the peak-hold modes, as the number of frames a held
        /// peak may age before the current value replaces it.
        /// </summary>
        internal uint FAverages;

        /// <summary>
        /// Number of frames accumulated. Zero makes the next update reseed from the incoming
        /// spectrum, and wrapping from uint.MaxValue back to zero restarts the same way.
        /// </summary>
        internal uint FAveraged;

        internal float FConfidenceInterval;

        /// <summary>
        /// Decay parameter for exponential averaging and peak-and-decay; its setter keeps it at 1
        /// or more.
        /// </summary>
        internal int FExpDecay;

        internal TAveraging FAveraging;

        internal TVecList FStdDev;

        internal TVecList FLowerLimit;

        internal TVecList FUpperLimit;

        internal TSpectrum FAveragedSpectrum;

        /// <summary>
        /// Two-sided standard normal multiplier for ConfidenceInterval; the limits are the mean
        /// plus or minus this many standard deviations.
        /// </summary>
        internal float XLimitValue;

        internal bool FRecursive;

        internal bool FCalcMinMax;

        protected internal bool Disposed_;

        internal void SetAveraged(uint Value)
        {
            FAveraged = Value;
        }

        internal void SetAverages(uint Value)
        {
            FAverages = Value;
        }

        internal void SetAveraging(TAveraging Value)
        {
            if (FAveraging != Value)
            {
                FAveraging = Value;
                // A new mode starts from scratch, because the accumulated data means something
                // different in each mode.
                FAveraged = 0u;
            }
        }

        internal void SetCalcLimits(bool Value)
        {
            FCalcLimits = Value;
        }

        internal void SetCalcStdDev(bool Value)
        {
            if (Value != FCalcStdDev)
            {
                FCalcStdDev = Value;
                // Switching deviation on restarts accumulation and turns min/max tracking off, so
                // the two never share Work. Switching it off leaves the counter alone.
                if (Value)
                {
                    FAveraged = 0u;
                    FCalcMinMax = false;
                }
            }
        }

        internal void SetConfidenceInterval(float Value)
        {
            if (FConfidenceInterval != Value)
            {
                // Out-of-range percentages are clamped, e.g. 150 becomes 99.99999 and 0 becomes 1.
                FConfidenceInterval = Math387.EnsureRange(1f, Value, 99.99999f);
                // Example: 99 gives p = (1 - 0.99) / 2 = 0.005, whose inverse normal CDF is about
                // -2.576, so 2.576 is stored; 95 gives about 1.96. It is recomputed only when the
                // new value differs from the stored one.
                XLimitValue = (float)Math.Abs(Probabilities.NormalCDFInv((float)((1.0 - (double)FConfidenceInterval / 100.0) / 2.0), 0f, 1f));
            }
        }

        internal void SetExpDecay(int Value)
        {
            if (FExpDecay != Value)
            {
                // Values below 1 become 1, e.g. 0 or -3 both give 1. Any change restarts
                // averaging.
                FExpDecay = Math387.Max(Value, 1);
                FAveraged = 0u;
            }
        }

        internal void SetLowerLimit(TVecList Value)
        {
        }

        internal void SetStdDev(TVecList Value)
        {
        }

        internal void SetUpperLimit(TVecList Value)
        {
        }

        internal void SetAveragedSpectrum(TSpectrum Value)
        {
        }

        /// <summary>
        /// The complex modes (avCplxLinear and after), whose mean and frame count the analyzer keeps.
        /// </summary>
        private bool AnalyzerAverages { get { return Averaging >= TAveraging.avCplxLinear; } }

        /// <summary>
        /// Sums spectra without normalising them. Only the linear modes accumulate; the complex
        /// modes take the analyzer's mean and count; every other mode keeps the counter at zero.
        /// </summary>
        internal void UpdateNonRecursive()
        {
            // A change of length or sampling frequency makes earlier spectra incompatible, so
            // averaging restarts (the analyzer restarts the complex modes).
            if (AveragedSpectrum.Length != Spectrum.Length && !AnalyzerAverages)
            {
                Averaged = 0u;
            }

            if (AveragedSpectrum.SamplingFrequency != Spectrum.SamplingFrequency && !AnalyzerAverages)
            {
                AveragedSpectrum.SamplingFrequency = Spectrum.SamplingFrequency;
                Averaged = 0u;
            }

            // Without deviation tracking, the deviation and limit lists are all emptied here. In
            // this path the min/max extremes live in Work, not in the limit lists.
            if (!CalcStdDev)
            {
                StdDev.Count = 0;
                UpperLimit.Count = 0;
                LowerLimit.Count = 0;
            }

            switch (Averaging)
            {
                // These modes are not accumulated in the non-recursive path. AveragedSpectrum
                // keeps whatever it last held, apart from a sampling-frequency update above.
                case TAveraging.avNone:
                case TAveraging.avExponentInf:
                case TAveraging.avPeakHold:
                case TAveraging.avPeakHoldInf:
                case TAveraging.avPeakAndDecay:
                    FAveraged = 0u;
                    break;
                case TAveraging.avCplxLinear:
                case TAveraging.avCplxLinearInf:
                case TAveraging.avCplxExponentInf:
                    AveragedSpectrum.Copy(Spectrum);
                    break;
                case TAveraging.avLinearInf:
                case TAveraging.avLinear:
                    // The first frame of a batch seeds the sum with a copy and sizes the scratch
                    // lists for whichever statistic is tracked.
                    if (FAveraged == 0)
                    {
                        AveragedSpectrum.Copy(Spectrum);
                        if (CalcStdDev)
                        {
                            // StdDev receives the amplitude and phase deviations at indices 0 and
                            // 1. Work[2] and Work[3] stay free as scratch for later squares.
                            StdDev.Count = 2;
                            Work.Count = 4;
                            Work[0].Sqr(Spectrum.Amplt);
                            Work[1].Sqr(Spectrum.Phase);
                        }
                        else if (CalcMinMax)
                        {
                            StdDev.Count = 0;
                            Work.Count = 4;
                            // The maximum (Work[0], Work[2]) and the minimum (Work[1], Work[3])
                            // both start at the first frame's values, matching how
                            // UpdateStatsLimits and UpdateStatsAmpltLimits later copy them.
                            Work[0].Copy(Spectrum.Amplt);
                            Work[1].Copy(Spectrum.Amplt);
                            Work[2].Copy(Spectrum.Phase);
                            Work[3].Copy(Spectrum.Phase);
                        }
                        else
                        {
                            Work.Count = 0;
                        }
                    }
                    else
                    {
                        // Later frames are summed without normalising. E.g. amplitudes 2, 4 and 6
                        // in one bin leave 12, which UpdateStats later divides by 3.
                        AveragedSpectrum.Add(Spectrum);
                        if (FCalcStdDev)
                        {
                            // The current frame's squared amplitude goes to Work[2] as scratch
                            // before being added to the running sum in Work[0].
                            Work[2].Sqr(Spectrum.Amplt);
                            ((TDenseMtxVec)Work[0]).Add(Work[2]);
                            // Phase squares are summed only when phase is not ignored; otherwise
                            // Work[1] keeps the first frame's squared phase.
                            if (Spectrum.PhaseMode != TPhaseMode.pmIgnore)
                            {
                                Work[3].Sqr(Spectrum.Phase);
                                ((TDenseMtxVec)Work[1]).Add(Work[3]);
                            }
                        }
                        else if (CalcMinMax)
                        {
                            // The running maximum is passed before the minimum, matching
                            // UpdateRecursive, where the second argument is UpperLimit and the
                            // third LowerLimit.
                            SignalAnalysis.VectorMinMax(Spectrum.Amplt, Work[0], Work[1]);
                            SignalAnalysis.VectorMinMax(Spectrum.Phase, Work[2], Work[3]);
                        }
                    }

                    // The counter wraps to zero instead of overflowing, so the next call restarts
                    // the batch as if freshly reset.
                    if (FAveraged == uint.MaxValue)
                    {
                        FAveraged = 0u;
                    }
                    else
                    {
                        FAveraged++;
                    }

                    break;
            }
        }

        /// <summary>
        /// Leaves AveragedSpectrum normalised after every call, and updates deviation, confidence
        /// limits or min/max in the same pass. It uses the same length and sampling-frequency
        /// restart checks as UpdateNonRecursive.
        /// </summary>
        internal void UpdateRecursive()
        {
            if (AveragedSpectrum.Length != Spectrum.Length && !AnalyzerAverages)
            {
                Averaged = 0u;
            }

            if (AveragedSpectrum.SamplingFrequency != Spectrum.SamplingFrequency && !AnalyzerAverages)
            {
                AveragedSpectrum.SamplingFrequency = Spectrum.SamplingFrequency;
                Averaged = 0u;
            }

            // With deviation tracking off, stale deviation lists are emptied, and the limit lists
            // too unless min/max tracking keeps its running extremes there.
            if (!CalcStdDev)
            {
                StdDev.Count = 0;
                if (!CalcMinMax)
                {
                    UpperLimit.Count = 0;
                    LowerLimit.Count = 0;
                }
            }

            switch (Averaging)
            {
                case TAveraging.avNone:
                    // With no averaging the counter stays at zero and AveragedSpectrum is not
                    // touched.
                    FAveraged = 0u;
                    break;
                case TAveraging.avCplxLinear:
                case TAveraging.avCplxLinearInf:
                case TAveraging.avCplxExponentInf:
                    AveragedSpectrum.Copy(Spectrum);
                    break;
                case TAveraging.avLinearInf:
                case TAveraging.avLinear:
                case TAveraging.avExponentInf:
                    {
                        if (FAveraged == 0)
                        {
                            AveragedSpectrum.Copy(Spectrum);
                            if (CalcStdDev)
                            {
                                StdDev.Count = 2;
                                Work.Count = 4;
                                Work[0].Sqr(Spectrum.Amplt);
                                Work[1].Sqr(Spectrum.Phase);
                            }
                            else if (CalcMinMax)
                            {
                                // Here min/max extremes are stored directly in UpperLimit
                                // (maximum) and LowerLimit (minimum), index 0 for amplitude and 1
                                // for phase, so Work is emptied.
                                Work.Count = 0;
                                UpperLimit.Count = 2;
                                LowerLimit.Count = 2;
                                UpperLimit[0].Copy(Spectrum.Amplt);
                                LowerLimit[0].Copy(Spectrum.Amplt);
                                UpperLimit[1].Copy(Spectrum.Phase);
                                LowerLimit[1].Copy(Spectrum.Phase);
                            }
                            else
                            {
                                Work.Count = 0;
                            }
                        }
                        else
                        {
                            // The divisor is the frame count including this frame for the linear
                            // modes, and ExpDecay otherwise. Linear example: mean 3 over 2 frames
                            // plus a new frame of 6 gives num2 = 3 and (3·2 + 6) / 3 = 4.
                            // Exponential with ExpDecay 5 gives (4·mean + x) / 5, i.e. 0.8·mean +
                            // 0.2·x.
                            float num2 = ((Averaging != TAveraging.avLinearInf && Averaging != TAveraging.avLinear) ? ((float)ExpDecay) : ((float)(FAveraged + 1u)));
                            // Scaling by num2 - 1 turns the stored mean back into a weighted total
                            // before the new frame is added.
                            AveragedSpectrum.Scale(num2 - 1f);
                            AveragedSpectrum.Add(Spectrum);
                            if (FCalcStdDev)
                            {
                                Work[2].Sqr(Spectrum.Amplt);
                                // Unlike the non-recursive path, phase squares are summed whatever
                                // the phase mode; only the phase deviation is skipped when phase
                                // is ignored.
                                Work[3].Sqr(Spectrum.Phase);
                                ((TDenseMtxVec)Work[0]).Add(Work[2]);
                                ((TDenseMtxVec)Work[1]).Add(Work[3]);
                                // StdDev is taken while AveragedSpectrum still holds the unscaled
                                // sum, before the division below. The sums hold FAveraged + 1
                                // spectra: FAveraged is incremented for this spectrum only below.
                                SignalUtils.StdDev(Work[0], AveragedSpectrum.Amplt, (int)FAveraged + 1, StdDev[0]);
                                if (Spectrum.PhaseMode != TPhaseMode.pmIgnore)
                                {
                                    SignalUtils.StdDev(Work[1], AveragedSpectrum.Phase, (int)FAveraged + 1, StdDev[1]);
                                }

                                AveragedSpectrum.Scale(1f / num2);
                                // Limits are rebuilt on every frame from the new mean. E.g. mean
                                // 10, deviation 2 and XLimitValue 2.576 give 15.152 and 4.848.
                                if (CalcLimits)
                                {
                                    UpperLimit.Count = 2;
                                    LowerLimit.Count = 2;
                                    UpperLimit[0].Copy(AveragedSpectrum.Amplt);
                                    ((TDenseMtxVec)UpperLimit[0]).AddScaled(StdDev[0], XLimitValue);
                                    UpperLimit[1].Copy(AveragedSpectrum.Phase);
                                    ((TDenseMtxVec)UpperLimit[1]).AddScaled(StdDev[1], XLimitValue);
                                    LowerLimit[0].Copy(AveragedSpectrum.Amplt);
                                    ((TDenseMtxVec)LowerLimit[0]).AddScaled(StdDev[0], -1f * XLimitValue);
                                    LowerLimit[1].Copy(AveragedSpectrum.Phase);
                                    ((TDenseMtxVec)LowerLimit[1]).AddScaled(StdDev[1], -1f * XLimitValue);
                                }
                            }
                            else
                            {
                                AveragedSpectrum.Scale(1f / num2);
                            }

                            // Min/max runs after the mean and uses the limit lists as maximum and
                            // minimum stores. It relies on the first frame having sized those
                            // lists to two vectors.
                            if (CalcMinMax)
                            {
                                SignalAnalysis.VectorMinMax(Spectrum.Amplt, UpperLimit[0], LowerLimit[0]);
                                SignalAnalysis.VectorMinMax(Spectrum.Phase, UpperLimit[1], LowerLimit[1]);
                            }
                        }

                        if (FAveraged == uint.MaxValue)
                        {
                            FAveraged = 0u;
                        }
                        else
                        {
                            FAveraged++;
                        }

                        return;
                    }
                case TAveraging.avPeakHold:
                case TAveraging.avPeakHoldInf:
                    {
                        // Peak hold starts with the held spectrum and the per-bin age counters at
                        // zero. On the first frame, every bin whose value is above zero is taken
                        // over.
                        if (FAveraged == 0)
                        {
                            AveragedSpectrum.Size(Spectrum);
                            AveragedSpectrum.SetZero();
                            Work.Count = 2;
                            Work[0].Size(Spectrum.Amplt.Length);
                            Work[0].SetZero();
                            Work[1].Size(Spectrum.Phase.Length);
                            Work[1].SetZero();
                        }

                        // vec and vec2 are read through IValues as integer ages, one per bin, for
                        // amplitude and phase.
                        TVec vec = Work[0];
                        TVec vec2 = Work[1];
                        TVec amplt3 = AveragedSpectrum.Amplt;
                        TVec phase3 = AveragedSpectrum.Phase;
                        TVec amplt4 = Spectrum.Amplt;
                        TVec phase4 = Spectrum.Phase;
                        int length = AveragedSpectrum.Length - 1;
                        for (int i = 0; i <= length; i++)
                        {
                            // A held value older than Averages frames is replaced even if the new
                            // value is smaller. With Averages 30, a captured peak's age climbs by
                            // one for each frame that does not exceed it, reaching 31 after 31
                            // frames, and the following frame replaces it.
                            if (vec.IValues[i] > (int)FAverages)
                            {
                                amplt3[i] = amplt4[i];
                                vec.IValues[i] = 0;
                            }
                            else if (amplt3[i] < amplt4[i])
                            {
                                amplt3[i] = amplt4[i];
                                vec.IValues[i] = 0;
                            }
                            else
                            {
                                // Not exceeded, so the held value stays and ages by one frame.
                                vec.IValues[i]++;
                            }

                            // Phase is held the same way, with its own age counters.
                            if (vec2.IValues[i] > (int)FAverages)
                            {
                                phase3[i] = phase4[i];
                                vec2.IValues[i] = 0;
                            }
                            else if (phase3[i] < phase4[i])
                            {
                                phase3[i] = phase4[i];
                                vec2.IValues[i] = 0;
                            }
                            else
                            {
                                vec2.IValues[i]++;
                            }
                        }

                        if (FAveraged == uint.MaxValue)
                        {
                            FAveraged = 0u;
                        }
                        else
                        {
                            FAveraged++;
                        }

                        return;
                    }
                case TAveraging.avPeakAndDecay:
                    {
                        // The first frame starts from a zeroed held spectrum of the incoming size.
                        if (Averaged == 0)
                        {
                            AveragedSpectrum.Size(Spectrum);
                            AveragedSpectrum.SetZero();
                        }

                        // The per-frame decay factor is 1 - 1/ExpDecay. ExpDecay 5 gives 0.8, so a
                        // held 10 that is not exceeded becomes 8, then 6.4; ExpDecay 1 gives 0 and
                        // drops it at once.
                        float num = (float)(1.0 - 1.0 / (double)FExpDecay);
                        TVec amplt = AveragedSpectrum.Amplt;
                        TVec phase = AveragedSpectrum.Phase;
                        TVec amplt2 = Spectrum.Amplt;
                        TVec phase2 = Spectrum.Phase;
                        int length = AveragedSpectrum.Length - 1;
                        for (int i = 0; i <= length; i++)
                        {
                            // A larger incoming value replaces the held one; otherwise the held
                            // value decays.
                            if (amplt[i] < amplt2[i])
                            {
                                amplt[i] = amplt2[i];
                            }
                            else
                            {
                                amplt[i] = num * amplt[i];
                            }

                            if (phase[i] < phase2[i])
                            {
                                phase[i] = phase2[i];
                            }
                            else
                            {
                                phase[i] = num * phase[i];
                            }
                        }

                        if (FAveraged == uint.MaxValue)
                        {
                            FAveraged = 0u;
                        }
                        else
                        {
                            FAveraged++;
                        }

                        break;
                    }
            }
        }

        internal void SetRecursive(bool Value)
        {
            FRecursive = Value;
        }

        /// <summary>
        /// Builds the amplitude limits at index 0 after UpdateStats has normalised. It uses mean ±
        /// XLimitValue·σ with deviation tracking, or the running max/min from Work otherwise. It
        /// expects UpperLimit and LowerLimit to already hold vectors, which UpdateStatsLimits sets
        /// up.
        /// </summary>
        internal void UpdateStatsAmpltLimits()
        {
            if (FAveraged > 0 && CalcLimits)
            {
                if (FCalcStdDev)
                {
                    // AveragedSpectrum already holds the mean here, because UpdateStats has
                    // divided the sum.
                    UpperLimit[0].Copy(AveragedSpectrum.Amplt);
                    ((TDenseMtxVec)UpperLimit[0]).AddScaled(StdDev[0], XLimitValue);
                    LowerLimit[0].Copy(AveragedSpectrum.Amplt);
                    ((TDenseMtxVec)LowerLimit[0]).AddScaled(StdDev[0], -1f * XLimitValue);
                }
                else if (FCalcMinMax)
                {
                    // Work[0] and Work[1] hold the amplitude maximum and minimum from the
                    // non-recursive min/max path.
                    UpperLimit[0].Copy(Work[0]);
                    LowerLimit[0].Copy(Work[1]);
                }

                // For a logarithmic spectrum, both limits go through SignalUtils.AmpltToDb with
                // the spectrum's dB span, maximum amplitude and relative log setting. Power
                // spectra are square-rooted first.
                if (Spectrum.Logarithmic)
                {
                    if (Spectrum.SpectrumType == TSpectrumType.spPower)
                    {
                        UpperLimit[0].Sqrt();
                        LowerLimit[0].Sqrt();
                    }

                    SignalUtils.AmpltToDb(UpperLimit[0], 10f, (float)Spectrum.LDbSpan, Spectrum.LogMaxAmplt, Spectrum.LogType == TLogType.ltRelative);
                    SignalUtils.AmpltToDb(LowerLimit[0], 10f, (float)Spectrum.LDbSpan, Spectrum.LogMaxAmplt, Spectrum.LogType == TLogType.ltRelative);
                }
            }
        }

        internal void SetCalcMinMax(bool Value)
        {
            if (Value != FCalcMinMax)
            {
                FCalcMinMax = Value;
                if (Value)
                {
                    // Switching min/max on restarts accumulation and disables deviation tracking,
                    // mirroring SetCalcStdDev.
                    FAveraged = 0u;
                    FCalcStdDev = false;
                }
            }
        }

        [Browsable(false)]
        public TSpectrum AveragedSpectrum
        {
            get
            {
                TSpectrum fAveragedSpectrum = FAveragedSpectrum;
                return fAveragedSpectrum;
            }

            set
            {
                SetAveragedSpectrum(value);
            }
        }

        /// <summary>
        /// Sets defaults: ExpDecay 5, Averages 30, confidence 99 percent and recursive mode. The
        /// fields are written directly, so the setters' clamping and side effects do not run here.
        /// </summary>
        public TSpectrumStats(TSpectrumAnalyzer AOwner)
        {
            FExpDecay = 5;
            FAveraged = 0u;
            FAverages = 30u;
            FConfidenceInterval = 99f;
            Spectrum = AOwner;
            FCalcStdDev = false;
            // The averaged spectrum belongs to this object and has no component owner; Dispose
            // frees it together with the lists.
            FAveragedSpectrum = new TSpectrum((Component)null);
            FStdDev = new TVecList();
            FLowerLimit = new TVecList();
            FUpperLimit = new TVecList();
            Work = new TVecList();
            FRecursive = true;
        }

        public virtual void Dispose()
        {
            // Disposed_ makes repeated calls do nothing.
            if (!Disposed_)
            {
                Work.Free();
                FStdDev.Free();
                FLowerLimit.Free();
                FUpperLimit.Free();
                FAveragedSpectrum.Free();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Call once for each new analyzer spectrum; the Recursive flag picks the path.
        /// </summary>
        public virtual void Update()
        {
            if (Recursive)
            {
                UpdateRecursive();
            }
            else
            {
                UpdateNonRecursive();
            }
        }

        /// <summary>
        /// Deviations are taken from the squared sums and the plain sums before the divide, and
        /// then the sum becomes a mean. E.g. four frames summing to 20 in a bin leave 5.
        /// </summary>
        public virtual void UpdateStats()
        {
            // Only non-recursive sums need normalising here (the complex modes hold a mean). Each
            // call divides by the count again, so it should run once per accumulated batch.
            if (FAveraged > 0 && !FRecursive && !AnalyzerAverages)
            {
                if (FCalcStdDev)
                {
                    SignalUtils.StdDev(Work[0], AveragedSpectrum.Amplt, (int)FAveraged, StdDev[0]);
                    if (Spectrum.PhaseMode != TPhaseMode.pmIgnore)
                    {
                        SignalUtils.StdDev(Work[1], AveragedSpectrum.Phase, (int)FAveraged, StdDev[1]);
                    }

                    AveragedSpectrum.Scale((float)(1.0 / (double)FAveraged));
                }
                else
                {
                    AveragedSpectrum.Scale((float)(1.0 / (double)FAveraged));
                }
            }
        }

        public void UpdateStatsLimits()
        {
            // Recursive mode builds its limits inside UpdateRecursive, so only non-recursive
            // results are finished here. Call it after UpdateStats, because the deviation branch
            // reads the normalised mean and StdDev.
            if (!CalcLimits || Recursive)
            {
                return;
            }

            // Phase limits are built here and the amplitude limits are delegated, because only the
            // amplitude limits may need decibel conversion.
            if (CalcStdDev)
            {
                UpperLimit.Count = 2;
                LowerLimit.Count = 2;
                UpperLimit[1].Copy(AveragedSpectrum.Phase);
                ((TDenseMtxVec)UpperLimit[1]).AddScaled(StdDev[1], XLimitValue);
                LowerLimit[1].Copy(AveragedSpectrum.Phase);
                ((TDenseMtxVec)LowerLimit[1]).AddScaled(StdDev[1], -1f * XLimitValue);
                UpdateStatsAmpltLimits();
            }
            else if (CalcMinMax)
            {
                UpperLimit.Count = 2;
                LowerLimit.Count = 2;
                // Work[2] and Work[3] hold the phase maximum and minimum from the non-recursive
                // min/max path.
                UpperLimit[1].Copy(Work[2]);
                LowerLimit[1].Copy(Work[3]);
                UpdateStatsAmpltLimits();
            }
        }

        /// <summary>
        /// Restarts averaging. Peak modes also clear the held spectrum and their Work vectors;
        /// other modes reseed on the next update because the counter is zero.
        /// </summary>
        public void Reset()
        {
            FAveraged = 0u;
            switch (Averaging)
            {
                case TAveraging.avPeakHoldInf:
                case TAveraging.avPeakHold:
                case TAveraging.avPeakAndDecay:
                    {
                        int num = 0;
                        int num2 = Work.Count - 1;
                        // In peak modes these Work vectors are the per-bin age counters.
                        for (int i = num; i <= num2; i++)
                        {
                            Work[i].SetZero();
                        }

                        AveragedSpectrum.SetZero();
                        break;
                    }
            }
        }

        public bool ConfidenceLimitsPresent()
        {
            // True only when both limit lists hold the amplitude and phase vectors that the
            // limit-building code and the recursive min/max path set up.
            return UpperLimit.Count == 2 && LowerLimit.Count == 2;
        }

        public TVecList UpperLimit
        {
            get
            {
                TVecList fUpperLimit = FUpperLimit;
                return fUpperLimit;
            }

            set
            {
                SetUpperLimit(value);
            }
        }

        public bool stored_UpperLimit()
        {
            return false;
        }

        public TVecList LowerLimit
        {
            get
            {
                TVecList fLowerLimit = FLowerLimit;
                return fLowerLimit;
            }

            set
            {
                SetLowerLimit(value);
            }
        }

        public bool stored_LowerLimit()
        {
            return false;
        }

        [Description("The parameter for the exponential averaging.")]
        [DefaultValue(5)]
        [Category("Behavior")]
        [Browsable(true)]
        public int ExpDecay
        {
            get
            {
                int fExpDecay = FExpDecay;
                return fExpDecay;
            }

            set
            {
                SetExpDecay(value);
            }
        }

        public TVecList StdDev
        {
            get
            {
                TVecList fStdDev = FStdDev;
                return fStdDev;
            }

            set
            {
                SetStdDev(value);
            }
        }

        public bool stored_StdDev()
        {
            return false;
        }

        [Description("If True, the averaging process will also compute the standard deviation.")]
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool CalcStdDev
        {
            get
            {
                bool fCalcStdDev = FCalcStdDev;
                return fCalcStdDev;
            }

            set
            {
                SetCalcStdDev(value);
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If True, the averaging process will also compute minimum and maximum values found for each spectral line.")]
        public bool CalcMinMax
        {
            get
            {
                bool fCalcMinMax = FCalcMinMax;
                return fCalcMinMax;
            }

            set
            {
                SetCalcMinMax(value);
            }
        }

        [DefaultValue(false)]
        [Description("If True, the upper and lower limits of the confidence interval will be calculated and placed in UpperLimit and LowerLimit.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool CalcLimits
        {
            get
            {
                bool fCalcLimits = FCalcLimits;
                return fCalcLimits;
            }

            set
            {
                SetCalcLimits(value);
            }
        }

        [Category("Behavior")]
        [DefaultValue(99d)]
        [Browsable(true)]
        [Description("Defines the confidence interval in percent to determine the upper and lower confidence limit.")]
        public float ConfidenceInterval
        {
            get
            {
                float fConfidenceInterval = FConfidenceInterval;
                return fConfidenceInterval;
            }

            set
            {
                SetConfidenceInterval(value);
            }
        }

        [DefaultValue(typeof(uint), "0")]
        [Browsable(true)]
        [Description("Contains the number of averages made so far.")]
        [Category("Behavior")]
        public uint Averaged
        {
            get
            {
                uint fAveraged = FAveraged;
                return fAveraged;
            }

            // Writes the counter with no other effect; writing 0 makes the next update restart
            // accumulation.
            set
            {
                SetAveraged(value);
            }
        }

        [DefaultValue(typeof(uint), "30")]
        [Category("Behavior")]
        [Description("Defines the number of averages to make.")]
        [Browsable(true)]
        public uint Averages
        {
            get
            {
                uint fAverages = FAverages;
                return fAverages;
            }

            // Changing it does not restart averaging; peak-hold ages are compared against the new
            // value from the next frame.
            set
            {
                SetAverages(value);
            }
        }

        [DefaultValue(TAveraging.avNone)]
        [Description("Defines the type of averaging to perform.")]
        [Category("Behavior")]
        [Browsable(true)]
        public TAveraging Averaging
        {
            get
            {
                TAveraging fAveraging = FAveraging;
                return fAveraging;
            }

            set
            {
                SetAveraging(value);
            }
        }

        [Description("If True, the result is computed each time a new spectrum is added.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool Recursive
        {
            get
            {
                bool fRecursive = FRecursive;
                return fRecursive;
            }

            // Switching paths does not reset Averaged.
            set
            {
                SetRecursive(value);
            }
        }
    }
}
