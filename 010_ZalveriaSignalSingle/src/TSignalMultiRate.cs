/*
 * Shared base for the decimator and the interpolator: it holds the filter settings, designs the
 * two tap sets and manages the per-stage FIR array. State is invalidated at two levels. Settings
 * that change the filter design clear FirInitialized, which also clears Initialized, while Factor
 * clears only Initialized. Initialize, reached from the subclasses' InternalUpdate or from
 * FilterDelay, redesigns the taps if FirInitialized is false, then frees and reallocates the stage
 * buffers through the abstract FreeFirBuffers and AllocFirBuffers. Process runs a plain vector
 * through the same pipeline.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single.Controls;
using Zalveria.Signal.Single;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalProcessing"), ToolboxItem(false)]
    public abstract class TSignalMultiRate : TSignal
    {
        /// <summary>
        /// Input signal used by Process; created on first use and freed in Destroy.
        /// </summary>
        internal TSignal TempSignal;
        internal int FFactor;
        /// <summary>
        /// Number of stages in use; AllocFirBuffers sets it and FreeFirBuffers returns it to 0.
        /// </summary>
        internal int Stages;
        internal float FRipple;
        internal bool FInitialized;
        internal float FTransBW;
        internal bool FExternalTaps;
        internal TNotifyEvent FOnGetFilterTaps;
        /// <summary>
        /// Per-stage intermediate buffer and FIR state. Stages indexes into this fixed array, so it
        /// must not exceed 20.
        /// </summary>
        internal TTapsStages[] TapsStages = new TTapsStages[20];
        internal bool FFirInitialized;
        /// <summary>
        /// Delay set by AllocFirBuffers and read through FilterDelay.
        /// </summary>
        internal float FFilterDelay;
        internal float FScaleFactor;
        internal bool FAudioSignal;
        internal bool FHalfBand;

        public Zalveria.Math.Single.TVec FirTaps;
        /// <summary>
        /// Separately designed taps that carry ScaleFactor and the TransBW edges; FirTaps serves
        /// every other stage.
        /// </summary>
        public Zalveria.Math.Single.TVec FinalStageTaps;

        protected abstract void AllocFirBuffers();
        protected abstract void FreeFirBuffers();

        /// <summary>
        /// This and the other design setters clear FirInitialized on a change, so the next
        /// Initialize redesigns the taps.
        /// </summary>
        internal void SetAudioSignal([In] bool Value)
        {
            if (FAudioSignal != Value)
            {
                FAudioSignal = Value;
                FirInitialized = false;
            }
        }
        internal void SetRipple( [In] float Value) 
        {
    if( Value != FRipple) {
        FRipple = Value;
        FirInitialized = false;
    }
}

        /// <summary>
        /// Plain assignment; clearing it forces the stage buffers to be rebuilt on the next
        /// Initialize.
        /// </summary>
        internal void SetInitialized( [In] bool Value) 
        {
    FInitialized = Value;
}

        /// <summary>
        /// Clamped to 1.192093E-07..1, so zero or negative input becomes the lower bound and
        /// anything above 1 becomes 1.
        /// </summary>
        internal void SetTransBW( [In] float Value) 
        {
    if( Value != FTransBW) {
        FTransBW = Math387.EnsureRange( 1.192093E-07f, Value, 1.0f);
        FirInitialized = false;
    }
}

        internal void SetExternalTaps( [In] bool Value) 
        {
    if( FExternalTaps != Value) {
        FExternalTaps = Value;
        FirInitialized = false;
    }
}

        internal void SetOnGetFilterTaps( [In] TNotifyEvent Value) 
        {
    FOnGetFilterTaps = Value;
}

        /// <summary>
        /// Any change, including becoming true after InitFilters, clears Initialized so the stage
        /// buffers are rebuilt with the current taps.
        /// </summary>
        internal void SetFirInitialized( [In] bool Value) 
        {
    if( FFirInitialized != Value) {
        FFirInitialized = Value;
        FInitialized = false;
    }
}

        /// <summary>
        /// The next AllocFirBuffers overwrites this value.
        /// </summary>
        internal void SetFilterDelay( [In] float Value) 
        {
    FFilterDelay = Value;
}

        /// <summary>
        /// Zero is stored as 1, so the final taps are never scaled to zero; InitFilters applies the
        /// value.
        /// </summary>
        internal void SetScaleFactor( [In] float  Value)
        {
            if( Value != FScaleFactor) 
            {
                if( Value == 0) 
                {
                    FScaleFactor = 1.0f;
                }
                else 
                {
                    FScaleFactor = Value;
                }
                FirInitialized = false;
            }
        }







/// <summary>
/// Initializes on demand so the delay matches the current settings; with no Input, Initialize does
/// nothing and the last stored value is returned.
/// </summary>
internal float GetFilterDelay()
{
    if(  !Initialized) {
        Initialize();
    }
    return FFilterDelay;
}






        /// <summary>
        /// Does nothing once initialized or while Input is null, and raises for multichannel input.
        /// Buffers are freed before allocation, so a changed Factor or HalfBand replaces the old
        /// stage states.
        /// </summary>
        protected virtual void Initialize() 
        {
    if( ( !Initialized) && ( Input != null)) {
        if( Input.ChannelCount > 1) {
            Math387.ERaise( "MultiRate: Input.ChannelCount > 1 not supported!");
        }
        if( !FirInitialized) {
            InitFilters();
        }
        FreeFirBuffers();
        AllocFirBuffers();
        Initialized = true;
    }
}



        /// <summary>
        /// Values above 1 are rounded through LargestExp2, while 1, 0 and negatives become 1. Only
        /// the buffers are invalidated; the tap design is kept.
        /// </summary>
        protected virtual void SetFactor( [In] int Value) 
        {
    if( Value != FFactor) {
        if( Value > 1) {
            FFactor = Math387.LargestExp2( Value);
        }
        else {
            FFactor = 1;
        }
        Initialized = false;

    }
}

        /// <summary>
        /// HalfBand changes the filter design, so a change clears FirInitialized.
        /// </summary>
        protected virtual void SetHalfBand( [In] bool Value) 
        {
    if( FHalfBand != Value) {
        FHalfBand = Value;
        FirInitialized = false;
    }
}


        protected bool FirInitialized
        {
        get 
			{
			return FFirInitialized;
			}
        [param: In]		set 
			{
			this.SetFirInitialized( value);
			}
    }






        /// <summary>
        /// With external taps, the filters are also marked undesigned, so the next Initialize calls
        /// InitFilters, which raises OnGetFilterTaps to obtain taps again.
        /// </summary>
        public override void Reset() 
        {
    base.Reset();
    Initialized = false;
    if( FExternalTaps) {
        FFirInitialized = false;
    }
}



        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initialized
        {
        get 
			{
			return FInitialized;
			}
        [param: In]		set 
			{
			this.SetInitialized( value);
			}
    }

        [Browsable(false)]
        public float FilterDelay
        {
        get 
			{
			return GetFilterDelay();
			}
        [param: In]		set 
			{
			this.SetFilterDelay( value);
			}
    }

        [Browsable(false), DefaultValue(0.0001), Description("Maximum ripple allowed in the passband and in the stopband."), Category("Behavior")]
        public float Ripple
        {
        get 
			{
			return FRipple;
			}
        [param: In]		set 
			{
			this.SetRipple( value);
			}
    }

        [Category("Behavior"), Browsable(false), Description("Decimation/Interpolation factor.")]
        public int Factor
        {
        get 
			{
			return FFactor;
			}
        [param: In]		set 
			{
			this.SetFactor( value);
			}
    }

        [Browsable(false), Description("Defines the width of the transition band of the FIR filter used for interpolation/decimation."), Category("Behavior"), DefaultValue(0.1)]
        public float TransBW
        {
        get 
			{
			return FTransBW;
			}
        [param: In]		set 
			{
			this.SetTransBW( value);
			}
    }

        /// <summary>
        /// Runs Src through Update by swapping a temporary signal in as Input and putting the
        /// previous Input back afterwards; Dst receives a copy of Data.
        /// </summary>
        public virtual void Process(TVec Src, TVec Dst) 
        {
    if( this.TempSignal == null) {
        this.TempSignal = new TSignal(((Component)(null)));
    }
    this.TempSignal.@Data.Copy( Src);
    TSignal _local1_ = this.Input;
    this.Input = this.TempSignal;
    this.Update();
    this.Input = _local1_;
    Dst.Copy( this.@Data);
}


        /// <summary>
        /// Defaults: factor 2, ripple 0.0001, transition width 0.1, scale 1 and built-in taps.
        /// </summary>
        public TSignalMultiRate( Component AOwner) : base(AOwner)
        {
            FExternalTaps = false;
            this.UsesInputs = true;
            FFactor = 2;
            FRipple = 0.0001f;
            FTransBW = 0.1f;
            FScaleFactor = 1.0f;
            FirTaps = new Zalveria.Math.Single.TVec();
            FinalStageTaps = new Zalveria.Math.Single.TVec();
            Math387.ClearFPU();
        }

        /// <summary>
        /// Frees the stage buffers before the tap vectors they were built from; Disposed_ makes a
        /// second call do nothing.
        /// </summary>
        public override void Destroy()
        {
            if (! this.Disposed_)
            {
                if (this.TempSignal != null)
                {
                    this.TempSignal.Free();
                }
                this.FreeFirBuffers();
                TObjectHelper.Free(this.FirTaps);
                TObjectHelper.Free(this.FinalStageTaps);
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Designs FirTaps with Remez using 4/5 of Ripple (0.0001 becomes 0.00008) and band edges
        /// 0.25 and 0.75, then FinalStageTaps with Kaiser. A first tap below 1.192093E-05 in
        /// magnitude leads to rotating by one and trimming two taps. OnGetFilterTaps is raised
        /// whenever a handler is set, whether or not taps are external, and FirInitialized is set
        /// last.
        /// </summary>
        public virtual void InitFilters()
        {
            if (! ExternalTaps)
            {
                OptimalFir.RemezImpulse(this.FirTaps, new[] { 0.25f, 0.75f }, (float)(FRipple * 4.0 / 5.0), TFilterType.ftLowPass, 1.0f, 2.0f, true);
                if (System.Math.Abs(this.FirTaps.Values[0]) < 1.192093E-05)
                {
                    this.FirTaps.Rotate(-1);
                    this.FirTaps.Resize(this.FirTaps.Length - 2, false);
                }
                float fs = 0.5f;
                float df, fl;

                // Final-stage band edges: with TransBW 0.1, AudioSignal gives 0.45..0.5, keeping
                // the stop edge at 0.5; otherwise the edges are 0.45..0.55, centring the
                // transition on 0.5.
                if (this.FAudioSignal)
                {
                    df= (float)(fs*FTransBW);
                    fl =  (float)(fs -  df);
                }
                else 
                {
                    df = (float) ( fs*FTransBW*2.0);
                    fl = (float) (fs - df/2.0);
                }
                SignalUtils.KaiserImpulse(this.FinalStageTaps, new[] { fl, (float)(fl + df) }, FRipple, TFilterType.ftLowPass, 1.0f, 2.0f, true);
                if (System.Math.Abs(this.FinalStageTaps.Values[0]) < 1.192093E-05)
                {
                    this.FinalStageTaps.Rotate(-1);
                    this.FinalStageTaps.Resize(this.FinalStageTaps.Length - 2, false);
                }
                // Only the final-stage taps carry ScaleFactor, so the chain's gain is scaled once.
                this.FinalStageTaps.Scale(FScaleFactor);
            }
            if (get_OnGetFilterTaps() != null)
                get_OnGetFilterTaps()(this);
            FirInitialized = true;
        }

        [DefaultValue(false), Browsable(true), Description("If true, then anti-aliasing filters will be without overlap in the pass-band."), Category("Behavior")]
        public bool AudioSignal
        {
        get 
			{
			return FAudioSignal;
			}
        [param: In]		set 
			{
			this.SetAudioSignal( value);
			}
    }

        [Browsable(true), Description("Enables user specified filter."), Category("Behavior"), DefaultValue(false)]
        public bool ExternalTaps
        {
        get 
			{
			return FExternalTaps;
			}
        [param: In]		set 
			{
			this.SetExternalTaps( value);
			}
    }

        public new TSignal Input
        {
            get
            {
                return base.Input;
            }
            [param: In]
            set
            {
                base.Input = value;
            }
        }

        public new bool stored_Input()
        {
            return base.stored_Input();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnGetFilterTaps()
        {
            return FOnGetFilterTaps;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetFilterTaps([In] TNotifyEvent Value)
        {
            SetOnGetFilterTaps(Value);
        }

        /// <summary>
        /// Holds a single handler: adding replaces the current one, and removing clears it whatever
        /// handler is passed.
        /// </summary>
        [Category("Behavior"), Description("Triggered when ExternalTaps is false.")]
        public event TNotifyEvent OnGetFilterTaps
        {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
			this.set_OnGetFilterTaps( value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
			this.set_OnGetFilterTaps( null);
			}
    }

        [DefaultValue(1d), Browsable(true), Description("Defines the factor by which the signal will be scaled (amplified)."), Category("Behavior")]
        public float ScaleFactor
        {
            get
            {
                return FScaleFactor;
            }
            [param: In]
            set
            {
                this.SetScaleFactor(value);
            }
        }

        [DefaultValue(false), Browsable(true), Description("If true, the upper half of the bandwidth will be filtered out."), Category("Behavior")]
        public bool HalfBand
        {
            get
            {
                return FHalfBand;
            }
            [param: In]
            set
            {
                this.SetHalfBand(value);
            }
        }

        public TSignalMultiRate()
        {
        }

        public TSignalMultiRate(IContainer Container) : base(Container)
        {
        }
    }
}
