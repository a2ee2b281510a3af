/*
 * Computes averaged cross, input and output spectra between two signals, and fills a buffer with
 * one statistic per input block. TCrossSpectrumAnalyzer.InternalUpdate takes a spectrum of Input
 * and of Output, either computed or supplied by the two events. It forms their conjugate product
 * and both power spectra, and averages them into CrossAnalyzer's CrossSpectrum, InputSpectrum and
 * OutputSpectrum, with Stats.Averaged counting the blocks. When CrossAnalyzer.Recursive is set,
 * each block is browsed at once; otherwise Update suspends notification and browsing waits for
 * UpdateSpectrum. TSignalStatsBuffer computes a statistic of each Input block and writes it at
 * slot Counter, returning pipeOK once the last slot is filled. Linked Mean and StdDev buffers can
 * supply values already computed for the same block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single;
using Math387 = Zalveria.Math.Single.Units.Math387;
using MtxVec = Zalveria.Math.Single.Units.MtxVec;
namespace Zalveria.Signal.Single
{
	
	[DesignerCategory("Component"), Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis"), Designer("Zalveria.Signal.CrossSpectrumAnalyzerEditor,Zalveria")]
	[ToolboxBitmap(typeof(TCrossSpectrumAnalyzer), @"TCrossSpectrumAnalyzer.bmp")]
	public partial class TCrossSpectrumAnalyzer : TSpectrumAnalyzer
	{
		
		/// <summary>
		/// Holds the averaged cross, input and output spectra; it is created in the constructor,
		/// freed in Destroy, and dereferenced without null checks.
		/// </summary>
		internal TCrossAnalyzer FCrossAnalyzer;
		
		/// <summary>
		/// When set, this handler fills the input spectrum vector in place of ApplySpectrumMethod,
		/// and its vector is not multiplied by FSpectrumScale.
		/// </summary>
		internal TNotifyVecEvent FOnGetInputSpectrum;
		/// <summary>
		/// Same as FOnGetInputSpectrum, for the output spectrum; the handler's vector is also left
		/// unscaled.
		/// </summary>
		internal TNotifyVecEvent FOnGetoutputSpectrum;
		/// <summary>
		/// Fired by UpdateSpectrum and UpdateLogarithmic after browsing and before UpdateNotify.
		/// </summary>
		internal TNotifyEvent FOnUpdateSpectrum;
		
		internal void SetCrossAnalyzer([In] TCrossAnalyzer Value)
		{
		}
		
		internal void SetOnGetInputSpectrum([In] TNotifyVecEvent Value)
		{
			FOnGetInputSpectrum = Value;
		}
		
		internal void SetOnGetoutputSpectrum([In] TNotifyVecEvent Value)
		{
			FOnGetoutputSpectrum = Value;
		}
		
		internal void SetOnUpdateSpectrum([In] TNotifyEvent Value)
		{
			FOnUpdateSpectrum = Value;
		}
		
		
		/// <summary>
		/// Gives the analyzer's FCrossSpectrum field, which holds the averaged conjugate product
		/// formed from the output and input spectra.
		/// </summary>
		internal TVec GetComplexSpectrum()
		{
			TVec result = default(TVec);
			TVec Ret = default(TVec);
			Ret = CrossAnalyzer.FCrossSpectrum;
			result = Ret;
			return result;
		}
		
		/// <summary>
		/// The designer form class is named by a plain string.
		/// </summary>
		public override string EditorClass()
		{
			string result = default(string);
			result = "TCrossSpectrumAnaForm";
			return result;
		}
		
		protected override TPipeState InternalUpdate()
		{
			TPipeState result = default(TPipeState);
			TPipeState Ret = default(TPipeState);
			Ret = TPipeState.pipeOK;
			// Once UpdateSpectrum has set FInishedAveraging, a block only re-browses the held
			// averages and notifies; no new spectra are computed.
			if (FInishedAveraging)
			{
				UpdateSpectrum();
			}
			else
			{
				if (Output == null)
					Math387.ERaise("Output = nil");
				
				// These modes stop after Stats.Averages blocks: with Averages 8, blocks 1 to 8 are
				// processed, and later blocks leave all spectra untouched and still return pipeOK.
				if (((Stats.Averaging == TAveraging.avLinear) || (Stats.Averaging == TAveraging.avPeakHold) || (Stats.Averaging == TAveraging.avCplxLinear)) && (Stats.Averaged >= Stats.Averages))
				{
				}
				else
				{
					// Both spectra share one frequency axis, so their rates must match.
					if (Input.SamplingFrequency != Output.SamplingFrequency)
						Math387.ERaise("Input.SamplingFrequency <> Output.SamplingFrequency");
					
					if ((Method != TSpectrumMethod.smFFT) && (Method != TSpectrumMethod.smCZT))
						Math387.ERaise("not ((Method = smfFFT) or (Method = smfCZT))");
					
					// Input is saved because the output spectrum is computed by pointing Input at
					// Output.
					TSignal OldInput = default(TSignal);
					int Power = 0;
					TVec pVec;
					TVec xVec;
					MtxVec.CreateIt(out pVec, out xVec);
					try
					{
						OldInput = Input;
						if (FOnGetInputSpectrum != null)
						{
							FOnGetInputSpectrum(this, pVec);
						}
						else
						{
							// Both spectra use the longer of the two lengths, so they have the
							// same number of lines: an Input of 1000 and an Output of 1024 samples
							// give 1024 for each.
							ApplySpectrumMethod(Math387.Max(Input.Length, Output.Length), pVec);
							pVec.Scale(FSpectrumScale);
						}
						if (FOnGetoutputSpectrum != null)
						{
							FOnGetoutputSpectrum(this, xVec);
						}
						else
						{
							// ApplySpectrumMethod works on Input, so Input is swapped to Output
							// here and restored right after.
							Input = Output;
							ApplySpectrumMethod(Math387.Max(Input.Length, Output.Length), xVec);
							xVec.Scale(FSpectrumScale);
							Input = OldInput;
						}
						// A real FFT gives N/2 + 1 lines; the even cut keeps N/2, at k Fs/N as in TSpectrumAnalyzer.
						if (Method == TSpectrumMethod.smFFT) { pVec.Resize(pVec.Length / 2 * 2, false); xVec.Resize(xVec.Length / 2 * 2, false); }
						// The conjugate product must be formed from the complex spectra before
						// pVec and xVec are overwritten by their power spectra below.
						CrossAnalyzer.FTempSpectrum.ConjMul(xVec, pVec);
						// TempData is scratch space: each power spectrum is computed into it and
						// copied back, and it is then emptied.
						TempData.PowerSpectrum(pVec);
						pVec.Copy(TempData);
						TempData.PowerSpectrum(xVec);
						xVec.Copy(TempData);
						TempData.Length = 0;
						// A change in spectrum length restarts averaging, so the first block is
						// copied rather than added to vectors of another length.
						if (CrossAnalyzer.CrossSpectrum.Length != CrossAnalyzer.FTempSpectrum.Length)
							Stats.Averaged = 0;
						
						// Only the linear, exponential-infinite and linear-infinite modes average
						// here; every other mode, peak hold and complex linear included, keeps
						// just the latest block.
						switch (Stats.Averaging)
						{
							case TAveraging.avLinear:
							case TAveraging.avExponentInf:
							case TAveraging.avLinearInf:
							{
								switch (Stats.Averaging)
								{
									case TAveraging.avLinear:
									case TAveraging.avLinearInf:
									{
										// Linear modes weight by block count: the fourth block,
										// with Averaged at 3, gets Power 4.
										Power = (int)Stats.Averaged + 1;
										break;
									}
									
									default:
									{
										// Exponential averaging uses the fixed Stats.ExpDecay in
										// place of the count.
										Power = Stats.ExpDecay;
										break;
									}
								}
								var Analyzer = CrossAnalyzer;
								// Recursive mode keeps a running average after every block;
								// otherwise the three spectra hold plain sums that are not divided
								// here.
								if (Analyzer.Recursive)
								{
									// Averaged is the count before this block, and Power is the
									// weight computed above.
									Units.SignalUtils.RunningAverage(Analyzer.CrossSpectrum, CrossAnalyzer.FTempSpectrum, (int)Stats.Averaged, Power);
									Units.SignalUtils.RunningAverage(Analyzer.InputSpectrum, pVec, (int)Stats.Averaged, Power);
									Units.SignalUtils.RunningAverage(Analyzer.OutputSpectrum, xVec, (int)Stats.Averaged, Power);
								}
								else
								{
									// Averaged is zero for the first block, so each sum starts
									// with a copy and later blocks add to it.
									if (Stats.Averaged <= 0.0)
									{
										Analyzer.CrossSpectrum.Copy(CrossAnalyzer.FTempSpectrum);
									}
									else
										Analyzer.CrossSpectrum.Add(CrossAnalyzer.FTempSpectrum);
									if (Stats.Averaged <= 0.0)
									{
										Analyzer.InputSpectrum.Copy(pVec);
									}
									else
										Analyzer.InputSpectrum.Add(pVec);
									if (Stats.Averaged <= 0.0)
									{
										Analyzer.OutputSpectrum.Copy(xVec);
									}
									else
										Analyzer.OutputSpectrum.Add(xVec);
								}
                                // The count wraps to zero instead of overflowing, which makes the
                                // next block restart each sum with a copy.
                                if (Stats.Averaged == uint.MaxValue)
								{
									Stats.Averaged = 0;
								}
								else
									Stats.Averaged++;
								break;
							}
							
							default:
							{
								// Non-averaging modes keep Averaged at zero and replace all three
								// spectra with this block.
								Stats.Averaged = 0;
								CrossAnalyzer.CrossSpectrum.Copy(CrossAnalyzer.FTempSpectrum);
								CrossAnalyzer.InputSpectrum.Copy(pVec);
								CrossAnalyzer.OutputSpectrum.Copy(xVec);
								break;
							}
						}
						// Only recursive mode browses per block; otherwise results appear when
						// UpdateSpectrum is called.
						if (CrossAnalyzer.Recursive)
						{
							CrossAnalyzer.Update();
							BrowseCrossSpectrum();
						}
					}
					finally
					{
						// Both scratch vectors are released even if a handler or spectrum call
						// throws.
						MtxVec.FreeIt(ref pVec, ref xVec);
					}
					Ret = TPipeState.pipeOK;
				}
			}
			result = Ret;
			return result;
		}
		
		/// <summary>
		/// Derives display amplitude and phase from CrossAnalyzer and updates peaks and bands on
		/// the linear values. It then converts to a log scale when Logarithmic is set, and finishes
		/// with MinMax.
		/// </summary>
		protected virtual void BrowseCrossSpectrum()
		{
			CrossAnalyzer.ApplySpectrumType();
			if (SpectrumType != TSpectrumType.spComplex)
				ApplyPhaseSpectrum();
			
			// Peaks get the current rate and resolution before they are updated, so their
			// frequencies map to Hz.
			FPeaks.NormalizedFreq.DefaultFS = SamplingFrequency;
			FPeaks.NormalizedFreq.DefaultHzRes = HzRes;
			FDescriptor.Assign(this);
			if (FOnPeaksUpdate != null)
			{
				// A handler replaces the built-in peak search; the two do not both run.
				get_OnPeaksUpdate()(this);
			}
			else
			{
				Peaks.Update();
			}
			if (FOnBandsUpdate != null)
			{
				// As with peaks, a handler replaces Bands.Update.
				get_OnBandsUpdate()(this);
			}
			else
			{
				Bands.Update();
			}
			
			// Coherence results stay linear: both the square root and the log conversion are
			// skipped for them.
			if (!(CrossAnalyzer.Transform == TCrossTransform.ctCoherence))
			{
			    // A power spectrum is square-rooted before the log conversion; other spectrum
			    // types go to it directly.
			    if ((Logarithmic) && (SpectrumType == TSpectrumType.spPower))
				Amplt.Sqrt();

                if ((Logarithmic) && (FSpectrumType != TSpectrumType.spComplex) && (CrossAnalyzer.Transform != TCrossTransform.ctCoherence))
                {
                    // The maximum is taken before conversion and serves as the reference level,
                    // which matters when LogType is ltRelative.
                    LogMaxAmplt = Amplt.Max();
					
					LogAmplt(10f, (float)LDbSpan, LogMaxAmplt, (LogType == TLogType.ltRelative));
					
					// Peaks found on the linear values are moved to the same log scale afterwards.
					Peaks.LogAmplt();
                }
			}
			// MinMax runs last, on the values after any log conversion.
			MinMax();
		}
		
		/// <summary>
		/// Unwraps the phase, then divides each bin's phase by its frequency in the phase units,
		/// turning phase into delay.
		/// </summary>
		protected override void ComputePhaseDelay()
		{
			int i = 0, cnt = 0;
			float div = 1f;
			Units.SignalUtils.PhaseUnwrap(Phase, Phase, TRunningPhase.rpDefault, ActualZeroPadding, PhaseUnits == TPhaseUnits.puRad, 180);
			switch (PhaseUnits)
			{
				case TPhaseUnits.puRad:
				{
					// For radians the divisor is -2π·HzRes per bin, and for degrees -360·HzRes;
					// any other unit keeps div at 1, so the phase is divided only by the bin
					// index.
					div = (float) (-Math387.TWOPI * HzRes);
					break;
				}
				
				case TPhaseUnits.puDeg:
				{
					div = (float) (-360 * HzRes);
					break;
				}
			}
			
			
			// Bin 0 is DC, where i·div would be zero, so its delay is set to zero and the loop
			// starts at 1.
			Phase.set_DefaultArray(0, 0.0f);
			cnt = Phase.Length;

            for (i = 1; i < cnt; i++)
            {
                // With HzRes 10 Hz in radians, bin 5 with phase -π gets divided by -2π·10·5 ≈
                // -314.16, giving 0.01 s.
                Phase.Values.set_Items(i, (float)(Phase.Values.get_Items(i) / ((double)div * i)));
            }
		}
		
		/// <summary>
		/// Only pm360 with UnwrapPhase does anything; other modes leave the phase as
		/// ApplySpectrumType produced it.
		/// </summary>
		protected override void ApplyPhaseSpectrum()
		{
			
			switch (PhaseMode)
			{
				case TPhaseMode.pm360:
				{
					if (UnwrapPhase)
						Units.SignalUtils.PhaseUnwrap(Phase, Phase, TRunningPhase.rpDefault, (float)(ActualZeroPadding * Input.Length / (System.Double) (Input.Length - 1)), PhaseUnits == TPhaseUnits.puRad, 180);
					break;
				}
			}
		}
		
		/// <summary>
		/// Re-browses so that a changed log setting takes effect, then notifies like
		/// UpdateSpectrum, but leaves FInishedAveraging as it is.
		/// </summary>
		public override void UpdateLogarithmic()
		{
			
			
			BrowseCrossSpectrum();
			
			if (FOnUpdateSpectrum != null)
				get_OnUpdateSpectrum()(this);
			
			UpdateNotify();
		}
		
		
		
		[Browsable(false)]
		public TVec ComplexSpectrum
		{
			get
			{
				return GetComplexSpectrum();
			}
		}

        /// <summary>
        /// Setting FInishedAveraging makes later InternalUpdate calls browse the held averages
        /// instead of adding new blocks, for as long as the flag stays set.
        /// </summary>
        public void UpdateSpectrum()
        {
            FInishedAveraging = true;

            BrowseCrossSpectrum();
            if (FOnUpdateSpectrum != null)
                get_OnUpdateSpectrum()(this);

            UpdateNotify();
        }
		
		/// <summary>
		/// In non-recursive mode a block only adds to the sums and is not browsed, so notifications
		/// from base.Update are suspended. The previous setting is restored in finally, so an outer
		/// suspension survives.
		/// </summary>
		public override TPipeState Update()
		{
			TPipeState result = default(TPipeState);
			
			if (!CrossAnalyzer.Recursive)
			{
				bool OldSuspended = SuspendNotifyUpdate;
				SuspendNotifyUpdate = true;
				try
				{
					result = base.Update();
				}
				finally
				{
					SuspendNotifyUpdate = OldSuspended;
				}
			}
			else
			{
				result = base.Update();
			}
			return result;
		}
		
		public TCrossSpectrumAnalyzer(Component AOwner) : base(AOwner)
		{
			FCrossAnalyzer = new TCrossAnalyzer(this);
			// Complex spectra are turned off for this analyzer.
			SupportComplexSpectra = false;
			// The default averaging mode keeps summing blocks, without the Stats.Averages stop.
			Stats.Averaging = TAveraging.avLinearInf;
		}
		
		public override void Destroy()
		{
			// Disposed_ keeps FCrossAnalyzer from being freed twice when Destroy is called again.
			if (Disposed_ == false)
			{
				Borland.Delphi.TObjectHelper.Free(FCrossAnalyzer);
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		public TCrossSpectrumAnalyzer() : this((Component)null)
		{
			Site = null;
		}
		
		public TCrossSpectrumAnalyzer(IContainer Container) : this()
		{
			// Registers with the container only after construction has finished.
			Container.Add(this);
		}
		
        /// <summary>
        /// Output is redeclared only to carry designer attributes; its value lives in the base
        /// class.
        /// </summary>
        [DefaultValue(null),  DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new TSignal Output
		{
			get
			{
				TSignal Ret = default(TSignal);
                Ret = base.Output;
                return Ret;
			}
			
			set
			{
                base.Output = value;
            }
        }
		public new bool stored_Output()
		{
			bool Ret = default(bool);
            Ret = base.stored_Output();
            return Ret;
        }
		[Description("Holder for all the storage and settings required by the cross spectral analysis.")]
		
		[Category("Behaviour")]
		[Browsable(true)]  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TCrossAnalyzer CrossAnalyzer
		{
			get
			{
				return FCrossAnalyzer;
			}
			
			set
			{
				SetCrossAnalyzer(value);
			}
		}
		/// <summary>
		/// These accessors lock on this instance through MethodImplOptions.Synchronized.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyVecEvent get_OnGetInputSpectrum()
		{
			return FOnGetInputSpectrum;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetInputSpectrum([In] TNotifyVecEvent Value)
		{
			SetOnGetInputSpectrum(Value);
		}
		
		/// <summary>
		/// The event holds one handler: add replaces any earlier one, and remove clears it whatever
		/// handler is passed.
		/// </summary>
		[Description("Event returning the custom computed frequency spectrum to be used for computation of the input spectrum.")]
		[Category("Behaviour")]
		public event TNotifyVecEvent OnGetInputSpectrum
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetInputSpectrum(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				set_OnGetInputSpectrum(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyVecEvent get_OnGetoutputSpectrum()
		{
			return FOnGetoutputSpectrum;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetoutputSpectrum([In] TNotifyVecEvent Value)
		{
			SetOnGetoutputSpectrum(Value);
		}
		
		/// <summary>
		/// It holds a single handler, as OnGetInputSpectrum does.
		/// </summary>
		[Description("Event returning the custom computed frequency spectrum to be used for computation of the output spectrum.")]
		[Category("Behaviour")]
		public event TNotifyVecEvent OnGetoutputSpectrum
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetoutputSpectrum(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				set_OnGetoutputSpectrum(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnUpdateSpectrum()
		{
			return FOnUpdateSpectrum;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateSpectrum([In] TNotifyEvent Value)
		{
			SetOnUpdateSpectrum(Value);
		}
		
		/// <summary>
		/// It holds a single handler, as OnGetInputSpectrum does.
		/// </summary>
		[Description("This event is called from the UpdateSpectrum routine. The event is called after the spectrum data is updated and before the chart is updated.")]
		[Category("Behaviour")]
		public event TNotifyEvent OnUpdateSpectrum
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnUpdateSpectrum(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				set_OnUpdateSpectrum(null);
			}
		}
	}
	
}
namespace Zalveria.Signal.Single
{
	
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TStatsBuffer : TSignal
	{
		
		internal TMtxExpression FExpression;
		/// <summary>
		/// The slot that the next statistic is written to, from 0 to Length-1; it wraps after the
		/// last slot, and Reset sets it to 0.
		/// </summary>
		internal int Counter;
		internal TOnComputeStats FOnComputeStats;
		internal TNotifyEvent FOnBufferFilled;
		
		internal int FStrideLength;
		
		internal void SetExpression([In] TMtxExpression Value)
		{
			FExpression = Value;
		}
		
		internal void SetOnComputeStats([In] TOnComputeStats Value)
		{
			FOnComputeStats = Value;
		}
		
		internal void SetOnBufferFilled([In] TNotifyEvent Value)
		{
			FOnBufferFilled = Value;
		}
		
		internal void SetStrideLength([In] int Value)
		{
			// The stride is kept at zero or more; 0 means none: one value per input block.
			FStrideLength = Math387.Max(Value, 0);
		}
		
		/// <summary>
		/// One value is produced per stride, so the output rate is the input rate divided by the
		/// stride: 1000 Hz with a stride of 100 gives 10 Hz; with no stride (0) it is one value per
		/// input block: 40-sample blocks at 100 Hz give 2.5 Hz. A TSignalBuffer input gives its
		/// stride; an overlapping one advances by the part of its block that is not overlapped.
		/// </summary>
		internal void SetRateFromInput()
		{
			if (Input is TSignalBuffer)
			{
				StrideLength = (Input as TSignalBuffer).StrideLength;
				// An Overlapping of 75 on 1024 samples gives round(0.25·1024) = 256; the floor of
				// 1 keeps the rate divisor from being zero.
				if ((Input as TSignalBuffer).Overlapping > 0) StrideLength = System.Math.Max((int)System.Math.Round((1 - (Input as TSignalBuffer).Overlapping / 100d) * Input.Length), 1);
			}
			SamplingFrequency = (float)(Input.SamplingFrequency / (double) (StrideLength > 0 ? StrideLength : Input.Length));
		}
		
		[Browsable(false)]
		public TMtxExpression Expression
		{
			get
			{
				return FExpression;
			}
			
			set
			{
				SetExpression(value);
			}
		}
		
		/// <summary>
		/// Clearing Counter makes the next statistic land in slot 0.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			Counter = 0;
		}
		
		/// <summary>
		/// Counts the values written since the last wrap, so it is 0 both before the first block
		/// and right after a full buffer; linked buffers compare it with their own Counter.
		/// </summary>
		public int CurrentCount()
		{
			int Ret = default(int);
			Ret = Counter;
			return Ret;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TOnComputeStats get_OnComputeStats()
		{
			return FOnComputeStats;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnComputeStats([In] TOnComputeStats Value)
		{
			SetOnComputeStats(Value);
		}
		
		/// <summary>
		/// Holds one handler, which add replaces and remove clears.
		/// </summary>
		[Description("To compute custom statistics, place the computation inside this event and assign the result to the result variable.")]
		[Category("Behavior")]
		public event TOnComputeStats OnComputeStats
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnComputeStats(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				set_OnComputeStats(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnBufferFilled()
		{
			return FOnBufferFilled;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnBufferFilled([In] TNotifyEvent Value)
		{
			SetOnBufferFilled(Value);
		}
		
		/// <summary>
		/// Fired from TSignalStatsBuffer.Update when the pipe state is pipeOK, and holds one
		/// handler.
		/// </summary>
		[Description("Called when buffer is full and before the data contained is used by any conected components.")]
		[Category("Behavior")]
		public event TNotifyEvent OnBufferFilled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnBufferFilled(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				set_OnBufferFilled(null);
			}
		}
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("Specifies the number of samples the input buffer skips forward on each new buffer returned.")]
		public int StrideLength
		{
			get
			{
				return FStrideLength;
			}
			
			set
			{
				SetStrideLength(value);
			}
		}
		
		public TStatsBuffer() : base()
		{
		}
		
		public TStatsBuffer(IContainer Container) : base(Container)
		{
		}
		
		public TStatsBuffer(Component AOwner) : base(AOwner)
		{
		}
	}
	
}
namespace Zalveria.Signal.Single
{
	
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis"), ToolboxBitmap(typeof(TSignalStatsBuffer), @"TSignalStatsBuffer.bmp")]
	public partial class TSignalStatsBuffer : TStatsBuffer
	{
		
		internal TSignalStatsBuffer FMean;
		internal TSignalStatistics FStatistics;
		internal TSignalStatsBuffer FStdDev;
		
		/// <summary>
		/// Moves the registration: this buffer is removed from the old buffer's Reference list
		/// without notification and added to the new one's, so ReferenceRemoved can clear the link
		/// if that buffer goes away.
		/// </summary>
		internal void SetMean([In] TSignalStatsBuffer Value)
		{
			if (!object.Equals(FMean, Value))
			{
				if (FMean != null)
				{
					FMean.Reference.RemoveWithoutNotify(this);
				}
				FMean = Value;
				if (FMean != null)
				{
					FMean.Reference.Add(this);
				}
			}
		}
		
		/// <summary>
		/// Changing the statistic resets the buffer, so values of two different statistics never
		/// share it.
		/// </summary>
		internal void SetStatistics([In] TSignalStatistics Value)
		{
			if (FStatistics != Value)
			{
				Reset();
				FStatistics = Value;
			}
		}
		
		/// <summary>
		/// Follows the same registration steps as SetMean.
		/// </summary>
		internal void SetStdDev([In] TSignalStatsBuffer Value)
		{
			if (!object.Equals(FStdDev, Value))
			{
				if (FStdDev != null)
				{
					FStdDev.Reference.RemoveWithoutNotify(this);
				}
				FStdDev = Value;
				if (FStdDev != null)
				{
					FStdDev.Reference.Add(this);
				}
			}
		}
		
		protected override TPipeState InternalUpdate()
		{
			// The output rate is recomputed from Input on every block.
			SetRateFromInput();
			float mV = 0f, dV = 0f, Minv = 0f, Maxv = 0f, Result = default(float);
			TPipeState Ret;
			TVec Temp;
			// Complex input is reduced to magnitudes in a temporary vector; real input is used in
			// place and must not be freed.
			if (Input.Complex)
			{
				TVec AbsVec;
                MtxVec.CreateIt(out AbsVec);
                Temp = AbsVec;
                Temp.Abs(Input.Data);
			}
			else
			{
				Temp = Input.Data;
			}
			switch (FStatistics)
			{
				case TSignalStatistics.ssPeak:
				case TSignalStatistics.ssStdDev:
				case TSignalStatistics.ssCrest:
				case TSignalStatistics.ssMean:
				case TSignalStatistics.ssKurtosis:
				case TSignalStatistics.ssSkewness:
				{
					// A linked Mean is used only when it has written at least as many values as
					// this buffer in the current pass: with Counter 3 and Mean.CurrentCount 4 it
					// reads Mean slot 3. After Mean wraps to 0, the mean is computed from Temp.
					if ((FMean != null) && FMean.CurrentCount() >= Counter && FMean.CurrentCount() > 0)
					{
						mV = FMean.get_Values(FMean.CurrentCount() - 1);
					}
					else
					{
						mV = Temp.Mean();
					}
					break;
				}
				
				default:
				{
					mV = 0.0f;
					break;
				}
			}
			switch (FStatistics)
			{
				case TSignalStatistics.ssStdDev:
				case TSignalStatistics.ssCrest:
				case TSignalStatistics.ssKurtosis:
				case TSignalStatistics.ssSkewness:
				{
					// The same rule applies to a linked StdDev; otherwise the deviation is
					// computed around mV from above.
					if ((FStdDev != null) && FStdDev.CurrentCount() >= Counter && FStdDev.CurrentCount() > 0)
					{
						dV = FStdDev.get_Values(FStdDev.CurrentCount() - 1);
					}
					else
					{
						dV = Temp.StdDev(mV);
					}
					break;
				}
				
				default:
				{
					dV = 0.0f;
					break;
				}
			}
			
			switch (FStatistics)
			{
				case TSignalStatistics.ssRMS:
				{
					Data.set_DefaultArray(Counter, Temp.RMS());
					break;
				}
				
				case TSignalStatistics.ssPeak:
				{
					Temp.MaxMin(out Maxv, out Minv);
					Data.set_DefaultArray(Counter, Units.SignalUtils.Peak(Maxv, Minv, mV));
					break;
				}
				
				case TSignalStatistics.ssStdDev:
				{
					Data.set_DefaultArray(Counter, Temp.StdDev(mV));
					break;
				}
				
				case TSignalStatistics.ssCrest:
				{
					// Crest recomputes the deviation from Temp around mV, whatever a linked StdDev
					// holds.
					Temp.MaxMin(out Maxv, out Minv);
					dV = Temp.StdDev(mV);
					Data.set_DefaultArray(Counter, Units.SignalUtils.Crest(dV, Units.SignalUtils.Peak(Maxv, Minv, mV)));
					break;
				}
				
				case TSignalStatistics.ssMean:
				{
					Data.set_DefaultArray(Counter, mV);
					break;
				}
				
				case TSignalStatistics.ssKurtosis:
				{
					Data.set_DefaultArray(Counter, Temp.Kurtosis(mV, dV));
					break;
				}
				
				case TSignalStatistics.ssSkewness:
				{
					Data.set_DefaultArray(Counter, Temp.Skewness(mV, dV));
					break;
				}
				
				case TSignalStatistics.ssMax:
				{
					Data.set_DefaultArray(Counter, Temp.Max());
					break;
				}
				
				case TSignalStatistics.ssMin:
				{
					Data.set_DefaultArray(Counter, Temp.Min());
					break;
				}
				
				case TSignalStatistics.ssSignalCustom:
				{
					// With no handler the slot keeps whatever it held before, though Counter still
					// advances.
					if (FOnComputeStats != null)
					{
						FOnComputeStats(this, ref Result);
						Data.set_DefaultArray(Counter, Result);
					}
					break;
				}
			}
			// Temp is freed only when it is the magnitude copy, not Input's own data.
			if (!object.Equals(Input.Data, Temp))
			{
				MtxVec.FreeIt(ref Temp);
			}
			// With Length 4, blocks at Counter 0, 1 and 2 return pipeStream; Counter 3 returns
			// pipeOK and Counter wraps to 0.
			if (Counter + 1 == Length)
			{
				Ret = TPipeState.pipeOK;
			}
			else
			{
				Ret = TPipeState.pipeStream;
			}
			Counter = (Counter + 1) % Length;
			return Ret;
		}
		
		/// <summary>
		/// Drops the Mean or StdDev link when Sender is that buffer, so a removed buffer is no
		/// longer read.
		/// </summary>
		public override void ReferenceRemoved(object Sender)
		{
			base.ReferenceRemoved(Sender);
            if (Sender != null)
            {
                if (object.Equals(Sender, FMean))
                {
                    FMean = null;
                }
                if (object.Equals(Sender, FStdDev))
                {
                    FStdDev = null;
                }
            }
		}
		
		public override TPipeState Update()
		{
			TPipeState Result = default(TPipeState);
			Result = base.Update();
			// Only a block that filled the last slot leaves PipeState at pipeOK, so the event
			// fires once per full buffer.
			if ((FOnBufferFilled != null) && (PipeState == TPipeState.pipeOK))
			{
				get_OnBufferFilled()(this);
			}
			return Result;
		}
		[Category("Data")]
		[Description("Connect optional object with Mean values.")]
		[Browsable(true)]
		[Bindable(true)]
		public TSignalStatsBuffer Mean
		{
			get
			{
				return FMean;
			}
			
			set
			{
				SetMean(value);
			}
		}
		[Description("Connect optional object with StdDev values.")]
		[Bindable(true)]
		[Category("Data")]
		[Browsable(true)]
		public TSignalStatsBuffer StdDev
		{
			get
			{
				return FStdDev;
			}
			
			set
			{
				SetStdDev(value);
			}
		}
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Specifies statistics to be stored in the component.")]
		[DefaultValue(TSignalStatistics.ssRMS)]
		public TSignalStatistics Statistics
		{
			get
			{
				return FStatistics;
			}
			
			set
			{
				SetStatistics(value);
			}
		}
        
        /// <summary>
        /// Input is redeclared only to carry designer attributes; its value lives in the base
        /// class.
        /// </summary>
        [DefaultValue(null),  DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new TSignal Input
		{
			get
			{
				TSignal Ret = default(TSignal);
                Ret = base.Input;
                return Ret;
			}
			
			set
			{
                base.Input = value;
            }
        }
		public new bool stored_Input()
		{
			bool Ret = default(bool);
            Ret = base.stored_Input();
            return Ret;
        }
		
		public TSignalStatsBuffer() : base()
		{
		}
		
		public TSignalStatsBuffer(IContainer Container) : base(Container)
		{
		}
		
		public TSignalStatsBuffer(Component AOwner) : base(AOwner)
		{
		}
	}
	
}
