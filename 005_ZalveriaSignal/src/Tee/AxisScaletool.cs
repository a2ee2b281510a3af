/*
 * Adds margins and a peak-hold range to TeeChart's axis scaling. Before axes are drawn on an
 * unzoomed chart, ChartEvent finds the data range of the axis and widens it by UpperMargin and
 * LowerMargin percent. Depending on AxisScaleMode, it then applies that range, keeps the widest
 * range seen so far, or leaves the axis alone. When DataIsSpectrum is set, the active
 * SpectrumMarkTool's analyzer decides whether the data are logarithmic.
 */
using System;
using Steema.TeeChart.Tools;
using Zalveria.Signal.Single;
using Zalveria.Signal.Single.Units;
using System.ComponentModel;

namespace Zalveria.Signal.Tee
{
	public class AxisScaleTool : ToolAxis
	{
		private bool Logarithmic;
		/// <summary>
		/// Held range for amPeakHold, kept between draws. Reset sets these to the extreme double
		/// values, so the first computed range always replaces them.
		/// </summary>
		private double OldMax;
		private double OldMin;
		private AxisScaleMode FAxisScaleMode;
		private int FUpperMargin;
		private int FLowerMargin;
		private bool FDataIsSpectrum;

		protected override void ChartEvent(EventArgs e)
		{
			base.ChartEvent(e);
			double Max, Min, d;
			Max = 0;
			Min = 0;
			if (e is Steema.TeeChart.Tools.BeforeDrawAxesEventArgs)
			{
				if (Axis != null)
				{
					if (Chart.Zoom.Zoomed == false)
					{
						bool DataIsLog = false;

						if (DataIsSpectrum)
						{
							// If several active SpectrumMarkTool instances exist, the last one in
							// the tool list sets DataIsLog.
							for (int i = 0; i < Chart.Tools.Count; i+=1)
							{
								if (Chart.Tools[i].Active)
								{
									if (Chart.Tools[i] is SpectrumMarkTool)
									{
										SpectrumMarkTool SpectrumMarkTool1;
										SpectrumMarkTool1 = (SpectrumMarkTool) Chart.Tools[i];
										

										TSpectrumAnalyzer MySpectrum;
										MySpectrum = SpectrumMarkTool1.GetSpectrum() as TSpectrumAnalyzer;
										if (MySpectrum != null)
										{
											DataIsLog = MySpectrum.Logarithmic;
										}
										else
										{
											DataIsLog = false;
										}
									}
								}
							}
						}
						
						
						if (AxisScaleMode != AxisScaleMode.amNone)
						{
							// A range is computed only when at least one end of the axis is fixed.
							// With both ends automatic, the held range is dropped.
							if (!Axis.AutomaticMinimum || !Axis.AutomaticMaximum)
							{
								bool OldAutomaticMinimum, OldAutomaticMaximum;
								OldAutomaticMinimum = Axis.AutomaticMinimum;
								OldAutomaticMaximum = Axis.AutomaticMaximum;
								// The axis is made automatic so CalcMinMax returns the data range.
								// The saved flags are then restored, so the fixed ends stay fixed.
								Axis.Automatic = true;
								Axis.CalcMinMax(ref Min, ref Max);
								Axis.AutomaticMinimum = OldAutomaticMinimum;
								Axis.AutomaticMaximum = OldAutomaticMaximum;
								// Margins are percentages of the span, and a zero or negative span
								// counts as 1. Example: Min 10, Max 50, UpperMargin 10 and
								// LowerMargin 5 give Max 54 and Min 8. For linear spectrum data,
								// Min is first pinned to 0 and ends at -2.
								d = Max - Min;
								if (d <= 0) d = 1;
								Max = UpperMargin*0.01*d + Max;
								if (DataIsSpectrum && !DataIsLog) Min = 0;
								Min = Min - LowerMargin*0.01*d;
							}
							else
							{
								Reset();
							}
						}
						else
						{
							Reset();
						}
						
						switch(AxisScaleMode)
						{
							case AxisScaleMode.amNone:
								Reset();
								break;
							case AxisScaleMode.amPeakHold:
								// Switching a spectrum between linear and logarithmic data discards
								// the held range, because the two scales cannot be compared.
								if (DataIsSpectrum && DataIsLog != Logarithmic)
								{
									Logarithmic = DataIsLog;
									Reset();
								}
								// The held range only grows, and only on ends that are not
								// automatic.
								if ( Min < OldMin
									&& !Axis.AutomaticMinimum)
								{
									OldMin = Min;
									Axis.Minimum = Min;
								}
								if ( Max > OldMax
									&& !Axis.AutomaticMaximum)
								{
									OldMax = Max;
									Axis.Maximum = Max;
								}
								break;
							case AxisScaleMode.amAuto:
								Reset();
								if (!Axis.AutomaticMinimum)
								{
									Axis.Minimum = Min;
								}
								if (!Axis.AutomaticMaximum)
								{
									Axis.Maximum = Max;
								}
								break;
						}
						Axis.AdjustMaxMin();
					}
				}
			}
		}

		public AxisScaleTool() : this(null)
		{
		}

		public AxisScaleTool(Steema.TeeChart.Chart c) : base(c)
		{
			Reset();
		}

		public void Reset()
		{
			OldMax = -1.797693134862315e+308;
			OldMin = 1.797693134862315e+308;
		}

		public override string Description { get {
				return "Axis scale";} }
		
		public override string Summary { get {
				return "Use this component to add more options to the default axis scaling provided by TeeChart. The tool allows you to define top and bottom margins for any axis and a \"peak hold\" behaviour.";}} 

		[Browsable(true)]
		public int UpperMargin
		{
			get
			{
				return FUpperMargin;
			}
			set
			{
				FUpperMargin = value;
			}
		}

		[Browsable(true)]
		public int LowerMargin
		{
			get
			{
				return FLowerMargin;
			}
			set
			{
				FLowerMargin = value;
			}
		}

		[Browsable(true)]
		public AxisScaleMode AxisScaleMode
		{
			get
			{
				return FAxisScaleMode;
			}
			set
			{
				FAxisScaleMode = value;
			}
		}

		[Browsable(true)]
		public bool DataIsSpectrum
		{
			get
			{
				return FDataIsSpectrum;
			}
			set
			{
				FDataIsSpectrum = value;
			}
		}
	}
}
