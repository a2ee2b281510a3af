/*
 * Raises the sampling rate of a single-channel signal by Factor through a chain of FIR stages.
 * Initialize in TSignalMultiRate designs the taps when needed and calls FreeFirBuffers and
 * AllocFirBuffers here. InternalUpdate then runs Input.Data through TapsStages into Data. The
 * FinalStageTaps stage comes first in this chain, followed by the FirTaps stages.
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
    [TUnitName("Zalveria.Signal.Single.SignalProcessing"), ToolboxBitmap(typeof(TSignalInterpolator), "TSignalInterpolator.bmp"), ToolboxItem(true)]
    public class TSignalInterpolator : TSignalMultiRate
    {
        /// <summary>
        /// Stage 0 reads Input directly and owns only a State; each later stage also owns the
        /// buffer it reads from.
        /// </summary>
        protected override void FreeFirBuffers()
        {
            if (Stages > 0)
            {
                SignalUtils.FirFree(ref TapsStages[0].State);
            }
            for (int i = 1; i <= this.Stages - 1; i++)
            {
                TObjectHelper.Free(TapsStages[i].@Data);
                SignalUtils.FirFree(ref TapsStages[i].State);
            }
            this.Stages = 0;
        }

        /// <summary>
        /// Taps are doubled only for stages built with 2 as FirInit's third argument, then divided
        /// back afterwards. This runs on every reallocation without a fresh filter design, so
        /// leaving the taps scaled would compound the gain on each call. Under HalfBand, stage 0 is
        /// built with 1 in that position and FinalStageTaps stays unscaled.
        /// </summary>
        protected override void AllocFirBuffers()
        {
            float scale = 2.0f;
            this.FirTaps.Scale(scale);
            if (!this.HalfBand)
            {
                this.FinalStageTaps.Scale(scale);
            }
            Stages = (int) System.Math.Round((double)Math387.LargestLog2(FFactor));
            if (this.HalfBand)
            {
                this.Stages = this.Stages + 1;
            }
            if (this.Stages > 0)
            {
                if (this.HalfBand)
                {
                    SignalUtils.FirInit(this.FinalStageTaps, ref this.TapsStages[0].State, 1, 0, 1, 0);
                }
                else
                {
                    SignalUtils.FirInit(this.FinalStageTaps, ref this.TapsStages[0].State, 2, 0, 1, 0);
                }
            }
            // Stages 1..Stages-1 use FirTaps; stage k reads TapsStages[k].Data.
            for (int i = 1; i <= this.Stages - 1; i++)
            {
                TapsStages[i].@Data = new TVec();
                SignalUtils.FirInit(this.FirTaps, ref this.TapsStages[i].State, 2, 0, 1, 0);
            }
            this.FirTaps.Scale((float)(1.0 / scale));
            if (!this.HalfBand)
            {
                this.FinalStageTaps.Scale((float)(1.0 / scale));
            }
            // The delay starts at half the first stage's tap span; each later stage doubles it and
            // adds its own half span. With 21 final taps and 11 FirTaps over 2 stages: 10*2+5 =
            // 25.
            switch (Stages)
            {
                case 0:
                    this.FFilterDelay = 0;
                    break;
                case 1:
                    this.FFilterDelay = (this.FinalStageTaps.Length - 1) * 0.5f;
                    break;
                default:
                    this.FFilterDelay = (this.FinalStageTaps.Length - 1) * 0.5f;
                    for (int i = 1; i <= Stages - 1; i++)
                    {
                        this.FFilterDelay = (float)(this.FFilterDelay*2.0 + (this.FirTaps.Length - 1) * 0.5);
                    }
                    break;
            }
        }

        /// <summary>
        /// The output rate is the input rate times Factor. With 3 stages, the path is Input to
        /// TapsStages[1].Data (State 0), then to TapsStages[2].Data (State 1), then to Data (State
        /// 2).
        /// </summary>
        protected override TPipeState InternalUpdate()
        {
            Initialize();
            SamplingFrequency = (float)(this.Input.SamplingFrequency * this.Factor);
            switch (Stages)
            {
                case 0:
                    Data.Copy(this.Input.@Data);
                    break;
                case 1:
                    SignalUtils.FirFilter(this.Input.@Data, this.@Data, ref this.TapsStages[0].State);
                    break;
                default:
                    SignalUtils.FirFilter(Input.Data, TapsStages[1].Data, ref TapsStages[0].State);
                    int p;
                    for (p = 1; p <= Stages - 2; p++)
                    {
                        SignalUtils.FirFilter(TapsStages[p].Data, TapsStages[p + 1].Data, ref TapsStages[p].State);
                    }
                    SignalUtils.FirFilter(TapsStages[Stages - 1].Data, Data, ref TapsStages[Stages - 1].State);
                    break;
            }
            return TPipeState.pipeOK;
        }

        public TSignalInterpolator(Component AOwner)
            : base(AOwner)
        {
        }

        public TSignalInterpolator()
            : this((Component)null)
        {
            Site = null;
        }

        public TSignalInterpolator(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        [Browsable(true)]
        public float Ripple
        {
            get { return base.Ripple; }
            [param: In]
            set { base.Ripple = value; }
        }

        [DefaultValue(2), Browsable(true)]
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
    }
}
