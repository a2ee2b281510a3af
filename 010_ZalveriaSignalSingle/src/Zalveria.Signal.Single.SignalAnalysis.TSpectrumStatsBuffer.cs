/*
 * Records one spectrum statistic per update into a ring of Length slots, taking the value from the
 * connected spectrum analyzer. Statistics chooses what is read: a marked peak's amplitude, phase
 * or frequency, a distortion or noise figure, a band's RMS, the maximum amplitude, or a custom
 * value from a handler or an expression. The analyzer is tracked through its Reference list, so
 * ReferenceRemoved can clear the field when the analyzer goes away. Update reports a completed
 * ring to OnBufferFilled.
 */
namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using PA3 = Zalveria.Math.Single.TMtxComponent;
	using PA36 = Zalveria.Signal.Single.TSpectrumStatistics;
	using PA37_1 = Zalveria.Signal.Single.TPipeState;

	[ToolboxBitmap(typeof(TSpectrumStatsBuffer), "TSpectrumStatsBuffer.bmp")]
	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[ToolboxItem(true)]
	public partial class TSpectrumStatsBuffer : TStatsBuffer
	{
		/// <summary>
		/// Source of all statistics; InternalUpdate raises an error while it is null.
		/// </summary>
		internal TSpectrumAnalyzer FSpectrumAnalyzer = null;
		internal int FBandIndex = 0;
	    internal int FMarkedPeak = 0;
		internal PA36 FStatistics = PA36.ssPeakAmplt;
		
		internal void SetBandIndex([In] int Value)
		{
			FBandIndex = Value;
		}
		
		internal void SetMarkedPeak([In] int Value)
		{
			FMarkedPeak = Value;
		}
		
		/// <summary>
		/// Moves this component's registration from the old analyzer's Reference list to the new
		/// one, so only the current analyzer notifies it on removal. The old analyzer is detached
		/// without notification, and assigning the same analyzer does nothing.
		/// </summary>
		internal void SetSpectrumAnalyzer([In] TSpectrumAnalyzer Value)
		{
			if (!object.Equals((object) FSpectrumAnalyzer, (object) Value))
			{
				if (FSpectrumAnalyzer != null)
				{
					FSpectrumAnalyzer.Reference.RemoveWithoutNotify(((PA3) this));
				}
				FSpectrumAnalyzer = Value;
				if (FSpectrumAnalyzer != null)
				{
					FSpectrumAnalyzer.Reference.Add(((PA3) this));
				}
			}
		}
		
		internal void SetStatistics([In] PA36 Value)
		{
			FStatistics = Value;
		}
		
		static TSpectrumStatsBuffer()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
		}
		
		protected override PA37_1 InternalUpdate()
		{
			PA37_1 Result;
			float v1 = default(float);
			if ((object) FSpectrumAnalyzer == null)
			{
				Zalveria.Math.Single.Units.Math387.ERaise("TSpectrumStatsBuffer.SpectrumAnalyzer = nil");
			}
			SetRateFromInput();
			switch (FStatistics)
			{
				case PA36.ssPeakAmplt:
					// An index outside 0..Count-1 of the peak list stores 0.
					if (Zalveria.Math.Single.Units.Math387.CheckRange(0, FMarkedPeak, SpectrumAnalyzer.Peaks.List.Count - 1))
					{
						Data.set_DefaultArray(Counter, SpectrumAnalyzer.Peaks[FMarkedPeak].Amplt);
					} else
					{
						Data.set_DefaultArray(Counter, 0f);
					}
					break;
				case PA36.ssPeakPhase:
					if (Zalveria.Math.Single.Units.Math387.CheckRange(0, FMarkedPeak, SpectrumAnalyzer.Peaks.List.Count - 1))
					{
						Data.set_DefaultArray(Counter, SpectrumAnalyzer.Peaks[FMarkedPeak].Phase);
					} else
					{
						Data.set_DefaultArray(Counter, 0f);
					}
					break;
				case PA36.ssPeakFreq:
					if (Zalveria.Math.Single.Units.Math387.CheckRange(0, FMarkedPeak, SpectrumAnalyzer.Peaks.List.Count - 1))
					{
						Data.set_DefaultArray(Counter, SpectrumAnalyzer.Peaks[FMarkedPeak].Freq);
					} else
					{
						Data.set_DefaultArray(Counter, 0f);
					}
					break;
				case PA36.ssTHD:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.THD());
					break;
				case PA36.ssTHDNoise:
					// The noise-based figures are computed with the analyzer's actual zero
					// padding.
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.THDN(SpectrumAnalyzer.ActualZeroPadding));
					break;
				case PA36.ssSNR:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.SNR(SpectrumAnalyzer.ActualZeroPadding));
					break;
				case PA36.ssSINAD:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.SINAD(SpectrumAnalyzer.ActualZeroPadding));
					break;
				case PA36.ssSFDR:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.SFDR());
					break;
				case PA36.ssNF:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.NF(SpectrumAnalyzer.ActualZeroPadding));
					break;
				case PA36.ssBandRMS:
					// The band index is checked against the band template count, and 0 is stored
					// outside it.
					if (Zalveria.Math.Single.Units.Math387.CheckRange(0, FBandIndex, SpectrumAnalyzer.Bands.Template.Count - 1))
					{
						Data.set_DefaultArray(Counter, SpectrumAnalyzer.Bands[FBandIndex].RMSValue);
					} else
					{
						Data.set_DefaultArray(Counter, 0f);
					}
					break;
				case PA36.ssMaxAmplt:
					Data.set_DefaultArray(Counter, SpectrumAnalyzer.Amplt.Max());
					break;
				case PA36.ssSpectrumCustom:
					// A handler takes precedence over the expression. Without a handler and
					// without an expression, the slot keeps whatever it held before.
					if (FOnComputeStats == null)
					{
						if (Expression.ExprCount > 0)
						{
							Data.set_DefaultArray(Counter, (float) Expression.EvaluateDouble());
						}
					} else
					{
						// v1 starts at 0, and the handler sets it by reference.
						FOnComputeStats(this, ref v1);
						Data.set_DefaultArray(Counter, v1);
					}
					break;
			}
			// Counter is the slot just written, and writing the last slot completes the ring. With
			// Length 4, slots 0, 1 and 2 return pipeStream, slot 3 returns pipeOK, and Counter
			// wraps to 0.
			if ((Counter + 1) == (int)Length)
			{
				Result = PA37_1.pipeOK;
			}
			else
			{
				Result = PA37_1.pipeStream;
			}
			Counter = (Counter + 1) % Length;
			return Result;
		}
		
		/// <summary>
		/// Drops the field when the analyzer being removed is the connected one, so later updates
		/// reach the null check in InternalUpdate.
		/// </summary>
		public override void ReferenceRemoved(object Sender)
		{
			base.ReferenceRemoved(Sender);
			if (object.Equals((object) Sender, (object) FSpectrumAnalyzer))
			{
				FSpectrumAnalyzer = null;
			}
		}
		
		/// <summary>
		/// Runs the base update first, then fires OnBufferFilled only when PipeState is pipeOK
		/// afterwards.
		/// </summary>
		public override PA37_1 Update()
		{
			PA37_1 Result;
			PA37_1 temp = base.Update();
			if (FOnBufferFilled != null)
			{
				if (PipeState == PA37_1.pipeOK)
				{
					FOnBufferFilled(this);
				}
			}
			Result = temp;
			return Result;
			
		}
		
		[DefaultValue(PA36.ssPeakAmplt)]
		[Browsable(true)]
		[Description("Specifies statistics to be stored in the component.")]
		[Category("Behavior")]
		public PA36 Statistics
		{
			get
			{
				PA36 Result;
				Result = FStatistics;
				return Result;
			}
			set
			{
				SetStatistics(value);
			}
		}
		
		[DefaultValue(0)]
		[Browsable(true)]
		[Description("Specifies the marked peak number whose data is to be stored, if peak based statistics is required.")]
		[Category("Behavior")]
		public int MarkedPeak
		{
			get
			{
				int Result;
				Result = FMarkedPeak;
				return Result;
			}
			set
			{
				SetMarkedPeak(value);
			}
		}
		
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Specifies the frequency band number whose RMS data is to be stored, if band based statistics is required.")]
		public int BandIndex
		{
			get
			{
				int Result;
				Result = FBandIndex;
				return Result;
			}
			set
			{
				SetBandIndex(value);
			}
		}
		
		[Bindable(true)]
		[Description("Connect spectrum analyzer component for the source of data and statistics.")]
		[Category("Data")]
		[Browsable(true)]
		public TSpectrumAnalyzer SpectrumAnalyzer
		{
			get
			{
				TSpectrumAnalyzer Result;
				Result = FSpectrumAnalyzer;
				return Result;
			}
			set
			{
				SetSpectrumAnalyzer(value);
			}
		}
		
		public TSpectrumStatsBuffer() : base()
		{
		}
		
		public TSpectrumStatsBuffer(System.ComponentModel.IContainer Container) : base(Container)
		{
		}
		
		public TSpectrumStatsBuffer(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
	}
	
}
