using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single {
    ///<summary>
    ///<para>Class which performs rate conversion of frequency samples of the signal sent to the Input property.  Interpolation (increasing the </para>
    ///<para>sampling rate) or decimation (decreasing the sampling rate), or both (to derive any real rate conversion factor), can be introduced. It is </para>
    ///<para>assumed that adjacent input samples are less than half band apart in intervening intervals have zero signal energy.</para>
    ///</summary>
    [ToolboxItem(true)]
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalRateConverter), "TSignalRateConverter.bmp")]
    public partial class TSignalRateConverter : TSignal {
        internal bool Initialized;
        internal TSignalDecimator DownSample;
        internal TSignalInterpolator UpSample;
        internal TSignalInterpolator FirstUpsample;
        internal TBandlimitedInterpolator BLSample;
        internal float FRipple;
        internal float FFactor;
        internal float FTransBW;
        internal bool FAudioSignal;
        internal float FScaleFactor;
        internal bool FHalfBand;
        internal float FFilterDelay;
        protected float EpsR;
        internal void SetAudioSignal([In]bool Value) {
            if (FAudioSignal != Value) {
                FAudioSignal = Value;
                // The sub-stages must be kept in sync, since each one designs its own filter from
                // this flag.
                DownSample.AudioSignal = Value;
                UpSample.AudioSignal = Value;
                FirstUpsample.AudioSignal = Value;
                Initialized = false;
            }
        }

        internal void SetRipple([In]float Value) {
            if (FRipple != Value) {
                // Ripple is clamped to the range 1e-12 to 0.1.
                FRipple = Math387.EnsureRange(1e-12f, Value, 0.1f);
                Initialized = false;
            }
        }

        internal void SetTransBW([In]float Value) {
            if (FTransBW != Value) {
                // TransBW is clamped to the range of float epsilon up to 1 (full band).
                FTransBW = Math387.EnsureRange(1.192093e-07f, Value, 1f);
                Initialized = false;
            }
        }

        internal void SetScaleFactor([In]float Value) {
            if (FScaleFactor != Value) {
                // A scale of zero is replaced by 1, so the output is never silenced.
                if (Value == 0f) FScaleFactor = 1f;
                else
                    FScaleFactor = Value;
                Initialized = false;
            }
        }

        internal float GetFilterDelay() {
            float result;
            // FilterDelay is valid only after Initialize, so reading it can rebuild the stage
            // chain.
            if (!Initialized) Initialize();
            result = FFilterDelay;
            return result;
        }

        protected override TPipeState InternalUpdate() {
            if (!Initialized) Initialize();
            // The output rate is set before the stages run. For example, 8000 Hz input with Factor
            // 1.5 gives 12000 Hz.
            SamplingFrequency = Input.SamplingFrequency * Factor;
            int k;
            // Factor above 1 by more than EpsR: interpolation. Three routes: an exact power of two
            // uses UpSample alone; above 2 the chain is FirstUpsample, BLSample, UpSample; between
            // 1 and 2 it is FirstUpsample, BLSample.
            if (Math387.Bigger(Factor, 1f, EpsR)) {
                k = (int)Borland.Delphi.Units.System.Trunc(Factor);
                // Power-of-two test: Factor 8.0 gives k = 8, LargestExp2(8) = 8, equal, so only
                // UpSample runs. Factor 6.0 gives k = 6, LargestExp2(6) = 8, not equal, so the
                // three-stage chain runs.
                if (Math387.Equal((float)Math387.LargestExp2(k), Factor, EpsR)) {
                    UpSample.Update();
                    Data.Copy(UpSample.Data);
                } else if (Factor > 2f) {
                    FirstUpsample.Update();
                    BLSample.Update();
                    UpSample.Update();
                    Data.Copy(UpSample.Data);
                } else {
                    FirstUpsample.Update();
                    BLSample.Update();
                    Data.Copy(BLSample.Data);
                }
            } else if (Math387.Smaller(Factor, 1f, EpsR)) {
                k = (int)Borland.Delphi.Units.System.Trunc(1.0 / Factor);
                // Factor 0.25 gives 1/Factor = 4, a power of two, so DownSample alone decimates.
                if (Math387.Equal((float)Math387.LargestExp2(k), (float)(1.0 / Factor), EpsR)) {
                    DownSample.Update();
                    Data.Copy(DownSample.Data);
                } else {
                    // Between 0.5 and 1 the signal is first upsampled by 2 and then resampled by
                    // BLSample at Factor/2.
                    if (Factor > 0.5f) {
                        FirstUpsample.Update();
                        BLSample.Update();
                    } else {
                        DownSample.Update();
                        BLSample.Update();
                    }
                    Data.Copy(BLSample.Data);
                }
            } else
                Data.Copy(Input.Data);
            TPipeState result = TPipeState.pipeOK;
            return result;
        }

       ///<summary>
       ///<para>Set to True if you want the signal to have its negative frequency </para>
       ///<para>components removed (or outside the nyquist rate), and be resampled </para>
       ///<para>at a rate no greater than twice the highest frequency in its </para>
       ///<para>baseband spectrum. Useful for resampling complex (DSSSB) signals </para>
       ///<para>such as baseband sound signals and image signals.</para>
       ///</summary>
        protected virtual void SetHalfBand([In]bool Value) {
            if (Value != FHalfBand) {
                FHalfBand = Value;
                Initialized = false;
            }
        }

       ///<summary>
       ///<para>Rate conversion factor, representing ratio of output signal's sampling frequency to input signal's sampling frequency. For </para>
       ///<para>input signals with SamplingFrequency denoted with F0, sampling frequency of output signal is F0*Factor. If Factor </para>
       ///<para>is greater than one, the signal is oversampled up to the rate specified by the Factor property, and if less than one, </para>
       ///<para>subsampling is performed. </para>
       ///</summary>
        protected virtual void SetFactor([In]float Value) {
            // A change of Factor invalidates the stage chain. A value of zero is treated as 1. The
            // accepted range is 2^-20 to 2^20, and values outside it raise an error.
            if (FFactor != Value) {
                float tmpFactor = Value;
                if (tmpFactor == 0f) tmpFactor = 1f;
                if (tmpFactor < 0f) Math387.ERaise("Rate conversion factor can not be negative!");
                if (tmpFactor > 1048576f) Math387.ERaise("Rate conversion factor exceeds 2^20 !");
                if (1.0 / tmpFactor > 1048576f) Math387.ERaise("Rate conversion factor exceeds 2^-20 !");
                FFactor = tmpFactor;
                Initialized = false;
			}
		}

        ///<summary>
        ///<para>Method which initializes the rate conversion algorithm implemented in this class. It is </para>
        ///<para>called automatically on update or when reading FilterDelay, if any of the settings has </para>
        ///<para>changed. It is recommended to call this method once Input is connected to where its data </para>
        ///<para>comes from, AFTER setting all the necessary property values.</para>
        ///</summary>
        public virtual void Initialize() {
            // Reset also clears Initialized, and that flag is set again at the end of this method.
            Reset();
            int k;
            float fC, wT, tP;
            // These branch conditions must stay identical to the ones in InternalUpdate, which
            // runs only the stages wired here.
            if (Math387.Bigger(Factor, 1f, EpsR)) {
                k = (int)Borland.Delphi.Units.System.Trunc(Factor);
                if (Math387.Equal((float)Math387.LargestExp2(k), Factor, EpsR)) {
                    UpSample.Reset();
                    UpSample.ExternalTaps = false;
                    UpSample.Ripple = Ripple;
                    UpSample.Factor = k;
                    UpSample.TransBW = TransBW;
                    UpSample.Input = Input;
                    UpSample.ScaleFactor = FScaleFactor;
                    UpSample.HalfBand = HalfBand;
                    FFilterDelay = UpSample.FilterDelay;
                } else {
                    FirstUpsample.Ripple = Ripple;
                    FirstUpsample.Factor = 2;
                    FirstUpsample.TransBW = TransBW;
                    FirstUpsample.ExternalTaps = false;
                    FirstUpsample.HalfBand = HalfBand;
                    // UpSample takes external taps here, so its taps are designed below and not
                    // computed internally. ScaleFactor is applied once, in BLSample, and the other
                    // stages use 1.
                    UpSample.Reset();
                    UpSample.ExternalTaps = true;
                    UpSample.Factor = Math387.LargestExp2(k) / 2;
                    UpSample.ScaleFactor = 1f;
                    // UpSample.Factor << 1 equals 2*UpSample.Factor, which is the combined gain of
                    // FirstUpsample and UpSample. This ratio must be set before PrepareFilter.
                    BLSample.ResampleFactor = Factor / (UpSample.Factor << 1);
                    BLSample.Ripple = FRipple;
                    BLSample.ScaleFactor = FScaleFactor;
                    BLSample.PrepareFilter();
                    if (Factor > 2f) {
                        wT = BLSample.ResampleFactor * 2f;
                        tP = FTransBW / 2f;
                        fC = 0.5f - tP;
                        // The half-band lowpass (edges 0.25 and 0.75 at a rate of 2) is used for
                        // the intermediate UpSample stages.
                        OptimalFir.RemezImpulse(UpSample.FirTaps, new float[] { 0.25f, 0.75f }, FRipple, TFilterType.ftLowPass, 1f, 2f, true);
                        // When BLSample's ratio is above 1, the final stage reuses the same taps.
                        // Otherwise a Kaiser lowpass is designed with its transition capped at
                        // 0.08, to suppress images.
                        if (wT > 2f) UpSample.FinalStageTaps.Copy(UpSample.FirTaps);
                        else {
                            tP = Math387.Min(0.08f, tP);
                            SignalUtils.KaiserImpulse(UpSample.FinalStageTaps, new float[] { fC, fC + tP }, FRipple, TFilterType.ftLowPass, 1f, 2f, true);
                        }
                        FirstUpsample.Input = Input;
                        BLSample.Input = FirstUpsample;
                        UpSample.Input = BLSample;
                        // Delays are accumulated in output samples. Each stage's delay is
                        // multiplied by the rate gain of every stage that follows it, then the
                        // next stage's own delay is added.
                        FFilterDelay = (FirstUpsample.FilterDelay * BLSample.ResampleFactor + BLSample.FilterDelay) * UpSample.Factor + UpSample.FilterDelay;
                    } else {
                        FirstUpsample.Input = Input;
                        BLSample.Input = FirstUpsample;
                        FFilterDelay = FirstUpsample.FilterDelay * BLSample.ResampleFactor + BLSample.FilterDelay;
                    }
                }
            } else if (Math387.Smaller(Factor, 1f, EpsR)) {
                k = (int)Borland.Delphi.Units.System.Trunc(1.0 / Factor);
                if (Math387.Equal((float)Math387.LargestExp2(k), (float)(1.0 / Factor), EpsR)) {
                    DownSample.Reset();
                    DownSample.ExternalTaps = false;
                    DownSample.LastStageFilterOnly = false;
                    DownSample.HalfBand = HalfBand;
                    DownSample.Ripple = Ripple;
                    DownSample.Factor = k;
                    DownSample.TransBW = TransBW;
                    DownSample.Input = Input;
                    DownSample.ScaleFactor = FScaleFactor;
                    FFilterDelay = DownSample.FilterDelay;
                } else if (Factor > 0.5f) {
                    BLSample.ResampleFactor = Factor / 2;
                    BLSample.Ripple = FRipple;
                    BLSample.ScaleFactor = FScaleFactor;
                    BLSample.PrepareFilter();
                    FirstUpsample.Reset();
                    FirstUpsample.Ripple = Ripple;
                    FirstUpsample.Factor = 2;
                    FirstUpsample.ExternalTaps = true;
                    FirstUpsample.TransBW = TransBW;
                    FirstUpsample.ScaleFactor = 1f;
                    fC = BLSample.ResampleFactor;
                    // In HalfBand mode only half the band is kept, so the cutoff is halved as
                    // well.
                    if (HalfBand) fC = fC / 2;
                    tP = FTransBW * fC;
                    // The passband edge is set a transition width below the cutoff. For example,
                    // fC = 0.375 with TransBW 0.1 gives tP = 0.0375 and wT = 0.3375.
                    wT = fC - tP;
                    tP = Math387.Min(0.08f, tP);
                    SignalUtils.KaiserImpulse(FirstUpsample.FinalStageTaps, new float[] { wT, wT + tP }, FRipple, TFilterType.ftLowPass, 1f, 2f, true);
                    FirstUpsample.Input = Input;
                    BLSample.Input = FirstUpsample;
                    FFilterDelay = FirstUpsample.FilterDelay * (Factor / 2) + BLSample.FilterDelay;
                } else {
                    DownSample.Reset();
                    DownSample.ExternalTaps = true;
                    // In LastStageFilterOnly mode only the final stage uses the Kaiser taps
                    // designed below.
                    DownSample.LastStageFilterOnly = true;
                    DownSample.ScaleFactor = 1f;
                    DownSample.Factor = Math387.SmallestExp2(k);
                    OptimalFir.RemezImpulse(DownSample.FirTaps, new float[] { 0.25f, 0.75f }, FRipple, TFilterType.ftLowPass, 1f, 2f, true);
                    BLSample.ResampleFactor = DownSample.Factor * Factor * 0.5f;
                    BLSample.Ripple = FRipple;
                    BLSample.ScaleFactor = FScaleFactor;
                    BLSample.PrepareFilter();
                    fC = BLSample.ResampleFactor;
                    if (HalfBand) fC = fC / 2;
                    tP = FTransBW * fC;
                    wT = fC - tP;
                    tP = Math387.Min(0.08f, tP);
                    SignalUtils.KaiserImpulse(DownSample.FinalStageTaps, new float[] { wT, wT + tP }, FRipple, TFilterType.ftLowPass, 1f, 2f, true);
                    DownSample.Input = Input;
                    BLSample.Input = DownSample;
                    FFilterDelay = DownSample.FilterDelay * Factor + BLSample.FilterDelay;
                }
            } else {
                DownSample.Input = null;
                UpSample.Input = null;
                BLSample.Input = null;
                FirstUpsample.Input = null;
                FFilterDelay = 0f;
            }
            Initialized = true;
        }

        [Browsable(false)]
        public bool HalfBand { get { return FHalfBand; } [param: In]set { SetHalfBand(value); } }

        ///<summary>
        ///<para>Readonly property which holds the filter delay of the signal converter, accumulated </para>
        ///<para>over all filtering stages of the rate conversion process.</para>
        ///</summary>
        [Browsable(false)]
        public float FilterDelay { get { return GetFilterDelay(); } }

        public override void Reset() {
            base.Reset();
            DownSample.Reset();
            UpSample.Reset();
            FirstUpsample.Reset();
            BLSample.Reset();
            Initialized = false;
        }

        public TSignalRateConverter(Component AOwner) : base(AOwner) {
            UsesInputs = true;
            DownSample = new TSignalDecimator((Component)null);
            UpSample = new TSignalInterpolator((Component)null);
            FirstUpsample = new TSignalInterpolator((Component)null);
            BLSample = new TBandlimitedInterpolator((Component)null);
            Initialized = false;
            FFactor = 1f;
            FRipple = 0.001f;
            FTransBW = 0.1f;
            // The tolerance EpsR is used to compare Factor against 1 and against powers of two.
            EpsR = 1.192093e-05f;
            FScaleFactor = 1f;
            AudioSignal = true;
        }

        public override void Destroy() {
            if (!Disposed_) {
                DownSample.Free();
                UpSample.Free();
                FirstUpsample.Free();
                BLSample.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        public TSignalRateConverter() : this((Component)null){
          Site = null;
        }

        public TSignalRateConverter(IContainer Container) : this(){
          Container.Add(this);
        }

        [Category("Behavior")]
        [Description("Enable when the signal processed is Audio signal and ensure no aliasing in the filter transition region.")]
        [DefaultValue(true)]
        [Browsable(true)]
		public bool AudioSignal { get { return FAudioSignal; } [param: In]set { SetAudioSignal(value); } }

        public new TSignal get_Input() {
            return base.Input;
        }

        public new void set_Input([In] TSignal Value) {
            base.Input = Value;
        }

        public new bool stored_Input() {
            return base.stored_Input();
        }

       ///<summary>
       ///<para>Defines the ripple of the passband and of the stopband of the FIR lowpass filter used for interpolation. </para>
       ///<para>It represents the minimal attenuation measured in dB.</para>
       ///</summary>
        [Category("Behavior")]
        [Description("Defines the ripple of the passband and of the stopband of the FIR lowpass filter used for interpolation.")]
        [DefaultValue(0.001)]
        [Browsable(true)]
		public float Ripple { get { return FRipple; } [param: In]set { SetRipple(value); } }

       ///<summary>
       ///<para>Factor by which to change the sampling frequency of the signal connected to the Input property.</para>
       ///</summary>
        [Category("Behavior")]
        [Description("Factor by which to change the sampling frequency of the signal connected to the Input property.")]
        [DefaultValue(1d)]
        [Browsable(true)]
		public float Factor { get { return FFactor; } [param: In]set { SetFactor(value); } }

        ///<summary>
        ///<para>Defines the width of the transition band of the FIR filter used for interpolation/decimation, </para>
        ///<para>where full bandwidth is 1.</para>
        ///</summary>
        [Description("Defines the width of the transition band of the FIR filter used for interpolation/decimation, where full bandwidth is 1.")]
        [DefaultValue(0.1)]
        [Browsable(true)]
        [Category("Behavior")]
		public float TransBW { get { return FTransBW; } [param: In]set { SetTransBW(value); } }

        ///<summary>
        ///<para>Additional scaling factor which is applied without extra performance cost.</para>
        ///</summary>
        [Description("Additional scaling factor which is applied without extra performance cost.")]
        [Category("Behavior")]
        [DefaultValue(1d)]
        [Browsable(true)]
		public float ScaleFactor { get { return FScaleFactor; } [param: In]set { SetScaleFactor(value); } }

    }


	///<summary>
	///<para>Class which Demodulates frequency samples of the signal sent to the Input property by mixing with a Complex Tone filter to shift it .</para>
	///<para>In a first pass baseband center of frequency range is shifted to the bottom of the spectrum and is followed by first subsampling and bandlimiting.</para>
	///<para>In a following pass a final upsampling stage performs final rate conversion specified by SubBandWidth property.</para>
	///</summary>
	[ToolboxItem(true)]
	[TUnitName("Zalveria.Signal.Single.SignalProcessing")]
	[ToolboxBitmap(typeof(TSignalDemodulator), "TSignalDemodulator.bmp")]
	public partial class TSignalDemodulator : TSignalRateConverter {
		internal float FSubBandWidth,FSubBandFrequency;
		internal TToneState DownToneState,UpToneState;
		internal TVec ToneData;
		internal TSignal WorkSignal;
		internal TSignalRateConverter WorkConverter;

		internal void SetSubBandWidth([In]float Value) {
			if (Value != FSubBandWidth) {
				FSubBandWidth = Math387.EnsureRange(0f, Value, 0.5f);
				Initialized = false;
			}
		}

		internal void SetSubBandFrequency([In]float Value) {
			if (Value != FSubBandFrequency) {
				FSubBandFrequency = Math387.EnsureRange(0f, Value, 0.5f);
				// A nonzero band start selects the mixing path, and that path uses half-band
				// filtering.
				if (FSubBandFrequency == 0) FHalfBand = false;
				else
					FHalfBand = true;
				Initialized = false;
			}
		}

        ///<summary>
        ///<para>Method which computes the decimation factor from SubBandFrequency and SubBandWidth</para>
        ///<para>and initializes the tone states used for mixing.</para>
        ///</summary>
        protected virtual void ComputeFactor() {
            // The band has to fit below 0.5, which is Nyquist in normalised frequency. If it does
            // not, or if the width is zero, Factor becomes 1 and no rate change happens.
            if (FSubBandFrequency + SubBandWidth < 0.5f) {
                if (FSubBandWidth > 0f) {
                    // The decimation factor equals the band width relative to Nyquist. For
                    // example, a width of 0.1 gives Factor 0.2.
                    base.SetFactor(SubBandWidth / 0.5f);
                    // The down tone is set at the band centre, so the band is shifted to be
                    // centred at zero. The up tone at 0.25 with rate 2 moves it back up to one
                    // quarter of the output rate.
                    SignalUtils.ToneInit(FSubBandFrequency + FSubBandWidth / 2, 0f, 1f, ref DownToneState, true);
                    SignalUtils.ToneInit(0.25f, 0f, 2f, ref UpToneState, true);
                } else
                    base.SetFactor(1f);
            } else
                base.SetFactor(1f);
        }

        protected override TPipeState InternalUpdate() {
            if (!Initialized) Initialize();
            TPipeState result;
            // With a zero band start the plain rate converter is used and no mixing takes place.
            if (FSubBandFrequency == 0) {
                base.InternalUpdate();
                result = TPipeState.pipeOK;
            } else {
                // The conjugate tone moves the band down. The product feeds WorkSignal, which
                // WorkConverter reads as its input.
                ToneData.Size(Input.Data.Length, true);
                SignalUtils.Tone(ToneData, ref DownToneState);
                ToneData.Conj();
                WorkSignal.SamplingFrequency = SamplingFrequency;
                WorkSignal.Data.Mul(ToneData, Input.Data);
                WorkConverter.Update();
                ToneData.Size(WorkConverter.Length, true);
                SignalUtils.Tone(ToneData, ref UpToneState);
                WorkSignal.Data.Mul(WorkConverter.Data, ToneData);
                // Only the real part is kept, which gives a real output signal.
                Data.RealPart(WorkSignal.Data);
                BandWidthL = FSubBandFrequency * Input.SamplingFrequency;
                // The output rate is twice the band width in Hz.
                SamplingFrequency = FSubBandWidth * Input.SamplingFrequency * 2;
                result = TPipeState.pipeOK;
            }
            return result;
        }

        /// <summary>
        /// This is intentionally empty, so Factor can be changed only through ComputeFactor, which
        /// calls base.SetFactor directly.
        /// </summary>
        protected override void SetFactor([In]float Value) {
        }

        protected override void SetHalfBand([In]bool Value) {
        }

        public TSignalDemodulator(Component AOwner) : base(AOwner) {
            ToneData = new TVec();
            FHalfBand = false;
            WorkSignal = new TSignal((Component)null);
            WorkConverter = new TSignalRateConverter((Component)null);
            // WorkConverter is wired once here, and its other settings are copied from this object
            // in Initialize.
            WorkConverter.Input = WorkSignal;
        }

        public override void Destroy() {
            if (!Disposed_) {
                TObjectHelper.Free(this.ToneData);
                WorkSignal.Free();
                WorkConverter.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        public TSignalDemodulator() : this((Component)null){
          Site = null;
        }

        public TSignalDemodulator(IContainer Container) : this(){
          Container.Add(this);
        }

        ///<summary>
        ///<para>Method which initializes the rate conversion algorithm implemented in this class. It is</para>
        ///<para>called automatically on update or when reading FilterDelay, if any of the settings has</para>
        ///<para>changed. It is recommended to call this method once Input is connected to where its data</para>
        ///<para>comes from, AFTER setting all the necessary property values.</para>
        ///</summary>
        public override void Initialize() {
            // The factor must be computed before any initialisation, because WorkConverter copies
            // Factor.
            ComputeFactor();
            if (FSubBandFrequency == 0) base.Initialize();
            else {
                WorkConverter.Reset();
                WorkConverter.Factor = Factor;
                WorkConverter.AudioSignal = AudioSignal;
                WorkConverter.Ripple = Ripple;
                WorkConverter.HalfBand = HalfBand;
                WorkConverter.TransBW = TransBW;
                WorkConverter.ScaleFactor = ScaleFactor;
                WorkConverter.Name = Name + "_WorkConverter";
                FFilterDelay = WorkConverter.FilterDelay;
            }
            Initialized = true;
        }

       ///<summary>
       ///<para>Defines the starting frequency of the frequency band to be extracted.</para>
       ///<para></para>
       ///</summary>
        [Category("Behavior")]
        [Description("Defines the starting frequency of the frequency band to be extracted.")]
        [DefaultValue(0d)]
        [Browsable(true)]
        public float SubBandFrequency { get { return FSubBandFrequency; } [param: In]set { SetSubBandFrequency(value); } }

       ///<summary>
       ///<para>Defines the width of the frequency band to be demodulated.</para>
       ///<para></para>
       ///</summary>
        [Browsable(true)]
        [Description("Defines the width of the frequency band to be demodulated.")]
        [Category("Behavior")]
        [DefaultValue(0d)]
        public float SubBandWidth { get { return FSubBandWidth; } [param: In]set { SetSubBandWidth(value); } }

    }


    ///<summary>
    ///<para>Class which Modulates frequency samples of the signal sent to the Input property by mixing with a Complex Tone filter to shift it .</para>
    ///<para>In a first pass baseband center of frequency range is shifted towards higher frequency by CarrierFrequency and is followed by first subsampling and bandlimiting.</para>
    ///<para>In a following pass a final upsampling stage performs final rate conversion specified by Factor property.</para>
    ///</summary>
        [ToolboxItem(true)]
        [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
        [ToolboxBitmap(typeof(TSignalModulator), "TSignalModulator.bmp")]
        public class TSignalModulator : TSignalRateConverter {
            internal TToneState DownToneState,UpToneState;
            internal TVec ToneData;
            internal TSignal WorkSignal;
            internal TSignalRateConverter WorkConverter;
            internal float FCarrierFrequency;
            internal void SetCarrierFrequency([In]float Value) {
                if (Value != FCarrierFrequency) {
                    // The carrier is limited to the range from 0 to Factor/2.
                    FCarrierFrequency = Math387.EnsureRange(0f, Value, (float)(Factor / 2));
                    Initialized = false;
                }
            }

        protected override TPipeState InternalUpdate() {
            if (!Initialized) Initialize();
            TPipeState result;
            if (FCarrierFrequency == 0) {
                base.InternalUpdate();
                result = TPipeState.pipeOK;
            } else {
                ToneData.Size(Input.Data.Length, true);
                SignalUtils.Tone(ToneData, ref DownToneState);
                ToneData.Conj();
                WorkSignal.SamplingFrequency = SamplingFrequency;
                WorkSignal.Data.Mul(ToneData, Input.Data);
                WorkConverter.Update();
                ToneData.Size(WorkConverter.Length, true);
                SignalUtils.Tone(ToneData, ref UpToneState);
                WorkSignal.Data.Mul(WorkConverter.Data, ToneData);
                Data.RealPart(WorkSignal.Data);
                BandWidthL = 0;
                // The output rate follows the modulator's Factor, independent of WorkConverter's
                // rate.
                SamplingFrequency = Input.SamplingFrequency * FFactor;
                result = TPipeState.pipeOK;
            }
            return result;
        }

        protected override void SetFactor([In]float Value) {
            if (Value != Factor) {
                // The modulator only upsamples, so Factor is clamped to the range 1 to 2^20.
                base.SetFactor(Math387.EnsureRange(1f, Value, Math387.Exp2(20f)));
                Initialized = false;
            }
        }

        protected override void SetHalfBand([In]bool Value) {
        }

        ///<summary>
        ///<para>Method which initializes the tone states used to shift the signal in the frequency domain.</para>
        ///</summary>
        protected void UpdateToneState() {
            float wT;
            float fsmod = Factor;
            // The carrier is normalised to the output rate, together with a 0.25 offset.
            wT = (float)((FCarrierFrequency + 0.25) / fsmod);
            SignalUtils.ToneInit(wT, 0, 1, ref UpToneState, true);
            SignalUtils.ToneInit(0.25f, 0, 2, ref DownToneState, true);
        }

        public TSignalModulator(Component AOwner) : base(AOwner) {
            ToneData = new TVec();
            WorkSignal = new TSignal((Component)null);
            WorkConverter = new TSignalRateConverter((Component)null);
            WorkConverter.Input = WorkSignal;
        }

        public override void Destroy() {
            if (!Disposed_) {
                TObjectHelper.Free(this.ToneData);
                WorkSignal.Free();
                WorkConverter.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        public TSignalModulator() : this((Component)null){
          Site = null;
        }

        public TSignalModulator(IContainer Container) : this(){
          Container.Add(this);
        }

              ///<summary>
	///<para>Method which initializes the rate conversion algorithm implemented in this class. It is</para>
	///<para>called automatically on update or when reading FilterDelay, if any of the settings has</para>
	///<para>changed. It is recommended to call this method once Input is connected to where its data</para>
	///<para>comes from, AFTER setting all the necessary property values.</para>
	///</summary>
            public override void Initialize() {
                UpdateToneState();
                WorkConverter.Factor = Factor;
                WorkConverter.AudioSignal = AudioSignal;
                WorkConverter.Ripple = Ripple;
                WorkConverter.TransBW = TransBW;
                WorkConverter.ScaleFactor = ScaleFactor;
                // WorkConverter runs in half-band mode here, while the modulator's own HalfBand
                // setter does nothing.
                WorkConverter.HalfBand = true;
                WorkConverter.Reset();
                base.Initialize();
                // On the mixing path the delay comes from WorkConverter, replacing the delay of
                // the base chain.
                if (FCarrierFrequency != 0) FFilterDelay = WorkConverter.FilterDelay;
            }

            [Description("Specifies in [Hz] where to move the Input signal in the frequency domain.")]
            [Category("Behavior")]
            [DefaultValue(0d)]
            [Browsable(true)]
            public float CarrierFrequency { get { return FCarrierFrequency; } [param: In]set { SetCarrierFrequency(value); } }

    }

}
