/*
 * Lowers the sampling rate of a single-channel signal by Factor through a chain of FIR stages,
 * optionally taking absolute values at one point of the chain for envelope detection. Property
 * setters only record settings and clear Initialized. InternalUpdate then calls Initialize, which
 * in TSignalMultiRate designs the taps if needed and runs FreeFirBuffers and AllocFirBuffers here
 * to size TapsStages, before ApplyDecimation pushes Input.Data through the stages into Data.
 * Intermediate results live in TapsStages[0..Stages-2].Data, and each stage keeps its filter
 * history in TapsStages[k].State between updates. The setters keep LastStageFilterOnly and
 * HalfBand from being on together.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    [ToolboxBitmap(typeof(TSignalDecimator), "TSignalDecimator.bmp"), TUnitName("Zalveria.Signal.Single.SignalProcessing"), ToolboxItem(true)]
    public partial class TSignalDecimator : TSignalMultiRate
    {
        /// <summary>
        /// Scratch vector holding |Src| when EnvelopeFactor is 1 and at least one stage runs, so
        /// Src itself is left unchanged; it is created on first use and freed in Destroy.
        /// </summary>
        internal TVec FAbsVec;
        /// <summary>
        /// Where absolute values are taken: 0 means never, 1 before the first stage, and 2^k after
        /// k filter stages, as matched in ApplyDecimation. SetFactor keeps it no larger than
        /// FFactor.
        /// </summary>
        internal int FEnvelopeFactor;
        /// <summary>
        /// When true, the last stage filters without decimating, so the overall rate reduction
        /// becomes FFactor/2.
        /// </summary>
        internal bool FLastStageFilterOnly;

        /// <summary>
        /// Turning this on clears HalfBand so the two modes are never both set; any change forces
        /// the stage buffers to be rebuilt on the next update.
        /// </summary>
        internal void SetLastStageFilterOnly([In] bool Value)
        {
            if (FLastStageFilterOnly != Value)
            {
                FLastStageFilterOnly = Value;
                if (Value)
                {
                    this.HalfBand = false;
                }
                base.Initialized = false;
            }
        }
        /// <summary>
        /// Runs Src through the stage cascade into Data. The point where absolute values are taken
        /// is chosen by comparing EnvelopeFactor with 2 raised to the number of stages already run.
        /// </summary>
        protected virtual void ApplyDecimation(TVec Src)
        {
            // Empty input is accepted and gives an empty result; because 0 % Factor is 0, the
            // divisibility check below does not raise for it.
            if (this.Input.Length < this.Factor)
            {
                if (this.Input.Length == 0)
                {
                    this.Length = 0;
                }
                else
                {
                    Math387.ERaise("Input.Length < DecimationFactor (Input buffer too short)");
                }
            }
            // Each decimating stage halves the length, so the input must split evenly: Factor 4
            // with 10 samples raises, while 12 samples pass.
            if (this.Input.Length % Factor != 0)
            {
                Math387.ERaise("Input.Length must be divisable with Factor");
            }
            int i;
            switch (Stages)
            {
                // No filter stages: the output is the input itself or its absolute value.
                case 0:
                    switch (FEnvelopeFactor)
                    {
                        case 0:
                            Data.Copy(Src);
                            break;
                        case 1:
                            Data.Abs(Src);
                            break;
                    }
                    break;
                // Single stage: EnvelopeFactor 1 rectifies before filtering and 2 rectifies after
                // it.
                case 1:
                    switch (FEnvelopeFactor)
                    {
                        case 0:
                            SignalUtils.FirFilter(Src, Data, ref TapsStages[0].State);
                            break;
                        case 1: //envelop factor is on the first filtering stage
                            if (FAbsVec == null)
                                FAbsVec = new TVec();
                            FAbsVec.Abs(Src);
                            SignalUtils.FirFilter(FAbsVec, Data, ref TapsStages[0].State);
                            break;
                        case 2: //envelop factor is on after the first filtering stage
                            SignalUtils.FirFilter(Src, Data, ref TapsStages[0].State);
                            Data.Abs();
                            break;
                    }
                    break;
                // Stage 0 writes TapsStages[0].Data; each middle stage k reads
                // TapsStages[k-1].Data into TapsStages[k].Data using State k; the last stage
                // writes Data using State Stages-1. For example, with 3 stages and EnvelopeFactor
                // 4, the check before the final stage passes (4 == 2^(3-1)), so rectification
                // follows two filter stages.
                default: // for dfiltering at least two stages
                    TVec _local1_;
                    if (FEnvelopeFactor == 1)
                    {
                        if (FAbsVec == null)
                            FAbsVec = new TVec();
                        FAbsVec.Abs(Src);
                        _local1_ = FAbsVec;
                    }
                    else
                    {
                        _local1_ = Src;
                    }
                    SignalUtils.FirFilter(_local1_, TapsStages[0].Data, ref TapsStages[0].State);
                    // The loop covers only the middle stages; the last one is handled afterwards
                    // because it writes Data instead of a TapsStages buffer.
                    for (i = 0; i <= Stages - 3; i++)
                    {
                        if (FEnvelopeFactor == Math387.Power(2.0f, (i + 1)))
                        {
                            TapsStages[i].Data.Abs();
                        }
                        SignalUtils.FirFilter(TapsStages[i].Data, TapsStages[i + 1].Data, ref TapsStages[i + 1].State);
                    }
                    if (FEnvelopeFactor == Math387.Power(2.0f, (Stages - 1)))
                    {
                        TapsStages[this.Stages - 2].Data.Abs();
                    }
                    SignalUtils.FirFilter(TapsStages[Stages - 2].Data, Data, ref TapsStages[Stages - 1].State);
                    if (FEnvelopeFactor == Math387.Power(2.0f, Stages))
                    {
                        Data.Abs();
                    }
                    break;
            }
        }

        /// <summary>
        /// Releases what AllocFirBuffers created: the last stage owns only a State, while earlier
        /// stages also own a Data buffer. Setting Stages to 0 makes a repeated call free nothing.
        /// </summary>
        protected override void FreeFirBuffers()
        {
            if (this.Stages > 0)
            {
                SignalUtils.FirFree(ref TapsStages[this.Stages - 1].State);
            }
            for (int i = 0; i <= this.Stages - 2; i++)
            {
                TObjectHelper.Free(TapsStages[i].Data);
                TapsStages[i].Data = null;
                SignalUtils.FirFree(ref TapsStages[i].State);
            }
            this.Stages = 0;
        }

        /// <summary>
        /// Creates LargestLog2(FFactor) stages, plus one when HalfBand. Stages before the last use
        /// FirTaps with 2 as the fifth FirInit argument. The last stage uses FinalStageTaps and
        /// takes 1 there when LastStageFilterOnly or HalfBand is set. This matches the filter-only
        /// final stage assumed by the sampling-rate divisor in InternalUpdate and by the delay
        /// computed below.
        /// </summary>
        protected override void AllocFirBuffers()
        {
            Stages = Math387.LargestLog2(FFactor);
            if (this.HalfBand)
            {
                this.Stages = this.Stages + 1;
            }
            // Only the stages before the last need an intermediate buffer; the last writes
            // straight into Data.
            for (int i = 0; i <= this.Stages - 2; i++)
            {
                TapsStages[i].@Data = new TVec();
                SignalUtils.FirInit(this.FirTaps, ref TapsStages[i].State, 1, 0, 2, 0);
            }
            if (this.Stages > 0)
            {
                if (LastStageFilterOnly || HalfBand)
                {
                    SignalUtils.FirInit(this.FinalStageTaps, ref TapsStages[Stages - 1].State, 1, 0, 1, 0);
                }
                else
                {
                    SignalUtils.FirInit(this.FinalStageTaps, ref TapsStages[Stages - 1].State, 1, 0, 2, 0);
                }
            }
            // Delay in output samples: each stage halves the delay accumulated before it and adds
            // half its own tap span. For example, 2 stages with 11 FirTaps and 21 final taps give
            // (5/2+10)/2 = 6.25 when the last stage also decimates.
            switch (Stages)
            {
                case 0:
                    FFilterDelay = 0;
                    break;
                // One stage: the delay is half the final tap span, halved again when that stage
                // decimates; 21 taps give 10, or 5 when decimating.
                case 1:
                    FFilterDelay = (FinalStageTaps.Length - 1) * 0.5f;
                    if (!this.HalfBand && !LastStageFilterOnly)
                    {
                        FFilterDelay = FFilterDelay / 2.0f;
                    }
                    break;
                default:
                    FFilterDelay = (FirTaps.Length - 1) * 0.5f;
                    for (int i = 0; i <= Stages - 3; i++)
                    {
                        FFilterDelay = FFilterDelay / 2.0f + (FirTaps.Length - 1) * 0.5f;
                    }
                    FFilterDelay = FFilterDelay / 2.0f + (FinalStageTaps.Length - 1) * 0.5f;
                    if (!this.HalfBand && !LastStageFilterOnly)
                    {
                        FFilterDelay = FFilterDelay / 2.0f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Realizes pending settings, filters Input.Data, then sets the output rate. Example: with
        /// an input of 48000 Hz, Factor 8, LastStageFilterOnly on and HalfBand off, the divisor is
        /// 8/2 = 4, giving 12000 Hz.
        /// </summary>
        protected override TPipeState InternalUpdate()
        {
            TPipeState InternalUpdate;
            Initialize();
            ApplyDecimation(this.Input.Data);
            base.SamplingFrequency = (float)((double)Input.SamplingFrequency / (double)((FLastStageFilterOnly && !HalfBand && Stages > 0) ? FFactor / 2 : FFactor));
            InternalUpdate = TPipeState.pipeOK;
            return InternalUpdate;
        }
        /// <summary>
        /// Replaces the base setter to reject factors above 2^20 and to pull EnvelopeFactor down,
        /// so it never names a point beyond the last stage.
        /// </summary>
        protected override void SetFactor([In] int Value)
        {
            if (Value != FFactor)
            {
                if (Value > 1048576)
                {
                    Math387.ERaise("Rate conversion factor exceeds 2^20!");
                }
                if (Value > 1)
                {
                    FFactor = Math387.LargestExp2(Value);
                }
                else
                {
                    FFactor = 1;
                }
                this.FEnvelopeFactor = Math387.Min(FFactor, this.FEnvelopeFactor);
                base.Initialized = false;
            }
        }
        /// <summary>
        /// Negative values become 0, 0 and 1 are kept, and larger values go through LargestExp2. If
        /// the envelope point then exceeds the current factor, Factor is raised to match, which
        /// runs SetFactor.
        /// </summary>
        protected virtual void SetEnvelopeFactor([In] int Value)
        {
            if (Value != this.FEnvelopeFactor)
            {
                if (Value > 1)
                {
                    this.FEnvelopeFactor = Math387.Max(Math387.LargestExp2(Value), 0);
                }
                else
                {
                    this.FEnvelopeFactor = Math387.Max(Value, 0);
                }
                Factor = Math387.Max(this.FFactor, this.FEnvelopeFactor);
                base.Initialized = false;
            }
        }

        /// <summary>
        /// Clearing the field directly adds no invalidation of its own; when HalfBand actually
        /// changes, the base setter has already cleared FirInitialized.
        /// </summary>
        protected override void SetHalfBand([In] bool Value)
        {
            base.SetHalfBand(Value);
            if (Value)
            {
                this.FLastStageFilterOnly = false;
            }
        }

        /// <summary>
        /// Frees the envelope scratch vector before the base class frees the stage buffers and
        /// taps; Disposed_ makes a second call do nothing.
        /// </summary>
        public override void Destroy()
        {
            if (!base.Disposed_)
            {
                TObjectHelper.Free(this.FAbsVec);
                base.Destroy();
                base.Disposed_ = true;
            }
        }

        /// <summary>
        /// Creates an instance with no owner and no designer site.
        /// </summary>
        public TSignalDecimator()
            : this((Component)null)
        {
            Site = null;
        }

        /// <summary>
        /// Registers the new instance with the given container.
        /// </summary>
        public TSignalDecimator(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// The setter rounds and clamps the value through SetEnvelopeFactor and may raise Factor.
        /// </summary>
        [Description("Defines the filter stage at which to apply envelope detection. "), Category("Behavior"), Browsable(true), DefaultValue(0)]
        public int EnvelopeFactor
        {
            get { return FEnvelopeFactor; }
            [param: In]
            set { SetEnvelopeFactor(value); }
        }

        /// <summary>
        /// Ripple, Factor and TransBW are redeclared here only to make them browsable; they read
        /// and write the base properties.
        /// </summary>
        [Browsable(true)]
        public float Ripple
        {
            get { return base.Ripple; }
            [param: In]
            set { base.Ripple = value; }
        }

        [Browsable(true), DefaultValue(2)]
        public int Factor
        {
            get { return base.Factor; }
            [param: In]
            set { base.Factor = value; }
        }

        [Browsable(true)]
        public float TransBW
        {
            get { return base.TransBW; }
            [param: In]
            set { base.TransBW = value; }
        }

        /// <summary>
        /// The setter clears HalfBand when this is turned on.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("Defines the filter stage at which to apply envelope detection. "), DefaultValue(false)]
        public bool LastStageFilterOnly
        {
            get { return FLastStageFilterOnly; }
            [param: In]
            set { SetLastStageFilterOnly(value); }
        }

        public TSignalDecimator(Component AOwner)
            : base(AOwner)
        {
        }
    }
}
