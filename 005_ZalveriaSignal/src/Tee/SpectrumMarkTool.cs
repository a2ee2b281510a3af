/*
 * Marks peaks of a frequency spectrum drawn on a SpectrumChart and labels them with frequency,
 * amplitude and phase. Committed marks live in the spectrum's Marks list. TempPeaks holds what is
 * plotted: DrawMarks rebuilds it from the committed marks, and MouseMove then adds preview marks
 * at the cursor. MouseUp commits marks through AddPeak according to MarkMode; the side-band and
 * modes variants take two clicks, with FirstMark holding the first peak's frequency or -1.
 * ChartEvent replays the last mouse move before the axes are drawn, so previews follow rescaling.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Steema.TeeChart.Tools;
using Zalveria.Signal.Single.Units;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single;
using Steema.TeeChart.Styles;

namespace Zalveria.Signal.Tee
{
	public class SpectrumMarkTool : CursorMarkTool
	{
		public override string Description { get {
				return "Spetrum mark";} }
		public override string Summary { get {
				return "Use this Tool to examine peaks (their exact frequency, amplitude and phase) of a frequency spectrum.";}}

		private SpectrumMarkMode fMarkMode;
		private SpectrumMarkType fMarkType;

		/// <summary>
		/// Frequency of the first click in the two-click modes, or -1 when no first click is
		/// pending.
		/// </summary>
		private double FirstMark;
		private bool fPeakFilterMode;
		private string fAmpltFormat;
		private string fPhaseFormat;
		private string fFreqFormat;
		private bool fLabelHeaders;

		private bool fPeakZoomBand;
		private Series fLowerLimitSeries;
		private Series fUpperLimitSeries;
		private bool fConfMarksOnly;

		#region external access

		/// <summary>
		/// Returns the spectrum whose series is the series of this tool, or null.
		/// </summary>
		public TSpectrum GetSpectrum()
		{
			// The spectrum is the Input of the chart entry whose Series is this tool's Series;
			// null is returned when no entry matches.
			if (ParentChart == null) return null;
			SpectrumChart MyChart;
			int i;
			TSpectrum MySpectrum = null;
			MyChart = ParentChart as SpectrumChart;

			for (i = 0; i < MyChart.Spectrums.Count; i+=1)
			{
				if (MyChart.Spectrums[i].Series == Series)
				{
					MySpectrum = MyChart.Spectrums[i].Input;
					break;
				}
			}
			return MySpectrum;
		}

		public override int MarkedPeakCount()
		{
			TSpectrum mSpectrum = GetSpectrum();
			if (mSpectrum != null)
				return mSpectrum.Marks.Count;
			else 
				return 0;
		}

		public void FilterPeaks()
		{
			TSpectrum mSpectrum = GetSpectrum();
			int i;
			if (mSpectrum == null) return;
			if (mSpectrum.Length == 0) return;
			// Each committed mark's peak is filtered out of the spectrum. The marks are then
			// cleared and the spectrum recomputed.
			for (i = 0; i < mSpectrum.Marks.Count; i+=1)
			{
				mSpectrum.FilterPeak(i);
			}
			ClearMarks();
			mSpectrum.Update();
		}

		public override void ClearMarks()
		{
			TSpectrum mSpectrum = GetSpectrum();
			if (mSpectrum!= null) mSpectrum.Marks.Clear();
			if (MarkSeries!= null) MarkSeries.Clear();
			TempPeaks.Clear();
			ResetTitle();
			// Resetting FirstMark makes a pending two-click mark start over.
			FirstMark = -1;
		}
		#endregion

		public SpectrumMarkTool() : this(null)
		{
		}

		public SpectrumMarkTool(Steema.TeeChart.Chart c) : base(c)
		{
			// Each value is shown with two to three decimals, e.g. 1.5 as "1.50" and 1.2345 as
			// "1.235".
			fAmpltFormat = "0.00#";
			fFreqFormat = "0.00#";
			fPhaseFormat = "0.00#";

			fLabelHeaders = true;
			FirstMark = -1;
		}

		[Browsable(true)]
		public string AmpltFormat
		{
			get
			{
				return fAmpltFormat;
			}
			set
			{
				if (fAmpltFormat != value)
				{
					fAmpltFormat = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public string FreqFormat
		{
			get
			{
				return fFreqFormat;
			}
			set
			{
				if (fFreqFormat != value)
				{
					fFreqFormat = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public string PhaseFormat
		{
			get
			{
				return fPhaseFormat;
			}
			set
			{
				if (fPhaseFormat != value)
				{
					fPhaseFormat = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public SpectrumMarkMode MarkMode
		{
			get
			{
				return fMarkMode;
			}
			set
			{
				if (fMarkMode != value)
				{
					fMarkMode = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public SpectrumMarkType MarkType
		{
			get
			{
				return fMarkType;
			}
			set
			{
				if (fMarkType != value)
				{
					fMarkType = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public Series UpperLimitSeries
		{
			get
			{
				return fUpperLimitSeries;
			}
			set
			{
				if (fUpperLimitSeries != value)
				{
					fUpperLimitSeries = value;
				};
			}
		}

		[Browsable(true)]
		public Series LowerLimitSeries
		{
			get
			{
				return fLowerLimitSeries;
			}
			set
			{
				if (fLowerLimitSeries != value)
				{
					fLowerLimitSeries = value;
				};
			}
		}

		[Browsable(true)]
		public bool ConfMarksOnly
		{
			get
			{
				return fConfMarksOnly;
			}
			set
			{
				if (fConfMarksOnly != value)
				{
					fConfMarksOnly = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public bool PeakZoomBand
		{
			get
			{
				return fPeakZoomBand;
			}
			set
			{
				if (fPeakZoomBand != value)
				{
					fPeakZoomBand = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public bool LabelHeaders 
		{
			get
			{
				return fLabelHeaders;
			}
			set 
			{
				if (fLabelHeaders != value)
				{
					fLabelHeaders = value;
					Invalidate();
				}
			}
		}

		[Browsable(true)]
		public bool PeakFilterMode
		{
			get
			{
				return fPeakFilterMode;
			}
			set 
			{
				if (fPeakFilterMode != value)
				{
					fPeakFilterMode = value;
					Invalidate();
				}
			}
		}
		private void AddMark(TSpectrum mSpectrum, double Freq)
		{
			bool FExists;
			TMarkRecord MyMark;
			int i;
			MyMark = new TMarkRecord();
			try
			{
				SpectrumChart MySpectrumChart;
				MySpectrumChart = ParentChart as SpectrumChart;
				MyMark.Freq = (float)Freq;
				// Frequencies outside the spectrum's bandwidth add no preview mark.
				if (Math387.CheckRange(mSpectrum.BandWidthL, MyMark.Freq, mSpectrum.BandWidthH))
				{
					if (mSpectrum is TSpectrumAnalyzer)
					{
						TSpectrumAnalyzer m1 = (TSpectrumAnalyzer) mSpectrum;

						MyMark.Amplt = m1.AmpltEst((float)Freq);
						// For logarithmic analyzers the linear estimate is passed to AmpltLogEst,
						// which updates it in place.
						if (m1.Logarithmic)
						{
							m1.AmpltLogEst(ref MyMark.Amplt, (float)Freq);
						}
					}
					else
					{
						MyMark.Amplt = mSpectrum.AmpltEst((float)Freq);
					}
					MyMark.Phase = mSpectrum.PhaseEst((float)Freq);
					FExists = false;
					// The mark is added to TempPeaks only when no MarkSeries x value equals its
					// estimated amplitude (amplitude view) or phase (phase view).
					switch(MySpectrumChart.SpectrumPart)
					{
						case SpectrumPart.sppAmplt:
							for (i = 0; i < MarkSeries.XValues.Count; i+=1)
							{
								if (MarkSeries.XValues.Value[i] == MyMark.Amplt) FExists = true;
							}
							break;
						case SpectrumPart.sppPhase:
							for (i = 0; i < MarkSeries.XValues.Count; i+=1)
							{
								if (MarkSeries.XValues.Value[i] == MyMark.Phase) FExists = true;
							}
							break;
					}
					if (!FExists) TempPeaks.Add(MyMark);
				}
			}
			finally
			{
				MyMark.Free();
			}
		}
		private void AddMarkXY(ref TMarkRecord a, [System.Runtime.InteropServices.In] string ALabel)
		{
			SpectrumChart MySpectrumChart;
			MySpectrumChart = ParentChart as SpectrumChart;

			// Points are plotted at frequency against amplitude or phase, matching the chart's
			// SpectrumPart. Points with a NaN or infinite coordinate are skipped.
			switch (MySpectrumChart.SpectrumPart)
			{
				case SpectrumPart.sppAmplt:
					if (!Math387.IsNanInf(a.Freq) && !Math387.IsNanInf(a.Amplt))
					{
						MarkSeries.Add(a.Freq, a.Amplt, ALabel);
					}
					break;
				case SpectrumPart.sppPhase:
					if (!Math387.IsNanInf(a.Freq) && !Math387.IsNanInf(a.Phase))
					{
						MarkSeries.Add(a.Freq, a.Phase, ALabel);
					}
					break;
			}
		}
		internal void AddPeak(TSpectrum mSpectrum, bool Toggle, int x, int y)
		{
			int ItemIndex;
			int i;
			ItemIndex = -1;

			//check existing peak
			for (i = 0; i < mSpectrum.Marks.Count; i+=1)
			{
				if (mSpectrum.Marks[i].Freq == CurrentMark.Freq) ItemIndex = i;
			}
			if (ItemIndex < 0)
			{
				if (Math387.CheckRange(mSpectrum.BandWidthL, CurrentMark.Freq, mSpectrum.BandWidthH))
				{
					int i2;
					if (mSpectrum is TSpectrumAnalyzer)
					{
						TSpectrumAnalyzer m = (TSpectrumAnalyzer) mSpectrum;

						CurrentMark.Amplt = m.AmpltEst(CurrentMark.Freq);
						if (m.Logarithmic)
						{
							m.AmpltLogEst(ref CurrentMark.Amplt, CurrentMark.Freq);
						}
					}
					else
					{
						CurrentMark.Amplt = mSpectrum.AmpltEst(CurrentMark.Freq);
					}
					CurrentMark.Phase = mSpectrum.PhaseEst(CurrentMark.Freq);
					i2 = mSpectrum.Marks.Add(CurrentMark);
					
					// In filter mode the mark is only used to filter its peak: it is removed
					// straight away and the spectrum recomputed.
					if (PeakFilterMode)
					{
						mSpectrum.FilterPeak(i2);
						mSpectrum.Marks.Delete(i2);
						mSpectrum.Update();
					}
				}
				DrawMarks(mSpectrum);
			}
			else if (Toggle)
			{
				mSpectrum.Marks.Delete(ItemIndex);
				MarkSeries.Clear();
				mSpectrum.Marks.SortFreq();
			}
		}

		protected override void ChartEvent(EventArgs e)
		{
			base.ChartEvent(e);

			TSpectrumAnalyzer mSpectrum;
			mSpectrum = GetSpectrum() as TSpectrumAnalyzer;
			if (mSpectrum == null) return;
			if (mSpectrum.Length == 0) return;
			
			if (e is BeforeDrawAxesEventArgs)
			{
				// While the cursor is active, the last mouse position is replayed so preview marks
				// are recomputed against the new axis scale.
				if (CursorActive)
				{
					MouseMove(new MouseEventArgs(MouseButtons.None, 0, LastMouseX, LastMouseY, 0));
				}
				else
				{
					DrawMarks(mSpectrum);
					AddAllMarks(TempPeaks);
				}
			}
			
			if (e is AfterDrawEventArgs)
			{
				// Peak searching is limited to the visible horizontal axis range.
				if (PeakZoomBand)
				{
					mSpectrum.Peaks.BandwidthH = (float)Series.GetHorizAxis.Maximum;
					mSpectrum.Peaks.BandwidthL = (float)Series.GetHorizAxis.Minimum;
				}
			}
		}

		private void DrawMarks(TSpectrum mSpectrum)
		{
			if (MarkSeries == null) return;
			if (Series == null) return;
			if (mSpectrum == null) return;
			// TempPeaks restarts from the committed marks in frequency order. Callers then append
			// preview marks.
			TempPeaks.Clear();
			MarkSeries.Clear();
					mSpectrum.Marks.SortFreq();
					
					for (int i = 0; i < mSpectrum.Marks.Count; i+=1)
					{
						TMarkRecord MyMark = mSpectrum.Marks[i];
						TempPeaks.Add(MyMark);
					}
			if (mSpectrum.Marks.Count == 0)
				ResetTitle();
			else
				AdjustTitle();
		}

		protected override void GetMarkText(Series series, GetSeriesMarkEventArgs e)
		{
			string s = "";
			// Labels beyond TempPeaks keep their default text. Sorting by frequency matches
			// ValueIndex to the order in which AddAllMarks plotted the points.
			if (e.ValueIndex > TempPeaks.Count - 1)
				return;
			TempPeaks.SortFreq();
			TMarkRecord Peak = TempPeaks[e.ValueIndex];

			SpectrumChart cSpectrumChart;
			cSpectrumChart = ParentChart as SpectrumChart;

			switch(cSpectrumChart.SpectrumPart)
			{
				case SpectrumPart.sppAmplt:
					switch(MarkType)
					{
						case SpectrumMarkType.mtAmplt:
							e.MarkText = Peak.Amplt.ToString(fAmpltFormat);
							break;
						case SpectrumMarkType.mtPhase:
							if (LabelHeaders) s = "P=";
							e.MarkText = s + Peak.Phase.ToString(fPhaseFormat);
							break;
						case SpectrumMarkType.mtAmpltPhase:
							if (LabelHeaders) s = "A=";
							// Amplitude and phase are separated by a carriage return, e.g.
							// "A=1.23" then "P=45.00".
							e.MarkText = s + Peak.Amplt.ToString(fAmpltFormat) + (char)(13);
							if (LabelHeaders) s = "P=";
							e.MarkText = e.MarkText + s + Peak.Phase.ToString(fPhaseFormat);
							break;
					}
					break;
				case SpectrumPart.sppPhase:
					// The phase view always shows the phase, whatever MarkType is set to.
					e.MarkText = Peak.Phase.ToString(fPhaseFormat);
					break;
			}
		}

		protected override void MouseMove(MouseEventArgs e)
		{
			if (MarkSeries == null) return;
			if (Series == null) return;
			// Stored so ChartEvent can replay this move on the next redraw.
			LastMouseX = e.X;
			LastMouseY = e.Y;
			if (CursorActive)
			{
				double x, y;
				int Index;
				double f, p, d;
				double f1, f2;
				double dd;
				double ff;
				int j, h;
				TSpectrum mSpectrum = GetSpectrum();
				if (mSpectrum == null) return;
				if (mSpectrum.Length == 0) return;
				x = Series.XScreenToValue(e.X);
				y = Series.YScreenToValue(e.Y);
				f1 = mSpectrum.BandWidthL;
				f2 = mSpectrum.HzRes;
				// Bin index of the cursor frequency, at least 1, then moved to the nearest
				// amplitude maximum. Example: BandWidthL 0, HzRes 0.5, x 10.3 give bin 20.
				// PeakApproximate then refines that bin's frequency of 10.0.
				Index = (int) System.Math.Truncate((x - f1) / f2);
				if (Index <= 0) Index = 1;
				SignalUtils.NearestMaximum(mSpectrum.Amplt, ref Index);
				DrawMarks(mSpectrum);
				switch(MarkMode)
				{
					case SpectrumMarkMode.mmFreeStyle:
						FirstMark = -1;
						// Free style snaps to the bin grid without searching for a maximum: x 10.3
						// gives 10.0.
						CurrentMark.Freq = (float)(System.Math.Truncate((x - f1) / f2) * f2 + f1);
						AddMark(mSpectrum, CurrentMark.Freq);
						break;
					case SpectrumMarkMode.mmSingle:
						FirstMark = -1;
						CurrentMark.Freq = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
						AddMark(mSpectrum, CurrentMark.Freq);
						break;
					case SpectrumMarkMode.mmHarmonic:
						FirstMark = -1;
  						f = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
						// Previews multiples of the peak up to Harmonics, e.g. 50 with 3 harmonics
						// gives 50, 100 and 150.
						for (j = mSpectrum.Harmonics, h = 0; h < j; h+=1)
						{
							d = f * (h + 1);
							AddMark(mSpectrum, d);
						}
						CurrentMark.Freq = (float)f;
						break;
					case SpectrumMarkMode.mmSideBand:
						if (FirstMark == -1)
						{
							CurrentMark.Freq = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
							AddMark(mSpectrum, CurrentMark.Freq);
						}
						else
						{
							CurrentMark.Freq = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
							AddMark(mSpectrum, CurrentMark.Freq);
							f = FirstMark;
							// Second side-band stage: the mirror of the cursor peak about
							// FirstMark and their distance. Example: FirstMark 100 and cursor peak
							// 90 add 110 and 10.
							d = f + (f - CurrentMark.Freq);
							AddMark(mSpectrum, d);
							d = System.Math.Abs(f - CurrentMark.Freq);
							AddMark(mSpectrum, d);
							// CurrentMark.Freq goes back to the bin frequency, which MouseUp
							// refines again with PeakApproximate.
							CurrentMark.Freq = (float)(Index * f2 + f1);
						}
						break;
					case SpectrumMarkMode.mmModes:
						if (FirstMark == -1)
						{
							CurrentMark.Freq = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
							AddMark(mSpectrum, CurrentMark.Freq);
						}
						else
						{
							CurrentMark.Freq = mSpectrum.PeakApproximate((float)(Index * f2 + f1));
							AddMark(mSpectrum, CurrentMark.Freq);
							f = FirstMark;
							p = mSpectrum.PeakApproximate(CurrentMark.Freq);
							// Second modes stage: the difference and sum of the cursor peak and
							// FirstMark, e.g. 50 and 30 add 20 and 80.
							dd = p - f;
							AddMark(mSpectrum, dd);
							ff = p + f;
							AddMark(mSpectrum, ff);
							CurrentMark.Freq = (float)(Index * f2 + f1);
						}
						break;
				}
				TempPeaks.SortFreq();
				AddAllMarks(TempPeaks);
			}
			else
			{
				// With the cursor inactive, only the base class's positions are updated.
				CalcValuePositions(e.X, e.Y);
				CalcScreenPositions();
			}
		}

		protected void AddAllMarks(TMarkList list)
		{
			for (int i = 0; i < list.Count; i+=1)
			{
				TMarkRecord MyMark = list[i];
				string Text;
				// Every odd-indexed label starts with a line feed, which drops it one text line
				// below its neighbours. Each label shows the frequency in FreqFormat.
				if (i % 2 != 0)
					Text = ((char)(10)).ToString();
				else
					Text = "";
				AddMarkXY(ref MyMark, Text + MyMark.Freq.ToString(FreqFormat));
			}
		}

		protected override void MouseUp(MouseEventArgs e)
		{
			// Marks are placed only when the release position equals MouseX and MouseY.
			if (MouseX != e.X || MouseY != e.Y) return;
			if (CursorActive)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks != 2 && !fDblClicked)
				{
					int i, j;
					double d, d1, f1, p1, f2, d2;

					TSpectrum mSpectrum = GetSpectrum();
					if (mSpectrum == null) return;
					if (mSpectrum.Length == 0) return;
					switch(MarkMode)
					{
						case SpectrumMarkMode.mmSingle:
							// Single and free-style clicks toggle: clicking an existing mark
							// removes it.
							AddPeak(mSpectrum, true, e.X, e.Y);
							break;
						case SpectrumMarkMode.mmFreeStyle:
							AddPeak(mSpectrum, true, e.X, e.Y);
							break;
						case SpectrumMarkMode.mmHarmonic:
							// All harmonics are committed at once; existing marks are kept rather
							// than toggled.
							p1 = mSpectrum.PeakApproximate(CurrentMark.Freq);
							
							for (i = mSpectrum.Harmonics, j = 0; j < i; j+=1)
							{
								d = p1 * (j + 1);
								CurrentMark.Freq = (float)d;
								AddPeak(mSpectrum, false, e.X, e.Y);
							}
							break;
						case SpectrumMarkMode.mmSideBand:
							if (FirstMark == -1)
							{
								CurrentMark.Freq = mSpectrum.PeakApproximate(CurrentMark.Freq);
								// The first click only records the base peak; the mirror and
								// distance marks come on the second click.
								FirstMark = CurrentMark.Freq;
								AddPeak(mSpectrum, false, e.X, e.Y);
							}
							else
							{
								CurrentMark.Freq = mSpectrum.PeakApproximate(CurrentMark.Freq);
								AddPeak(mSpectrum, false, e.X, e.Y);
								d2 = FirstMark;
								f1 = d2 + (d2 - CurrentMark.Freq);
								CurrentMark.Freq = (float)f1;
								AddPeak(mSpectrum, false, e.X, e.Y);
								// CurrentMark.Freq now holds the mirror, so this is still the
								// distance between FirstMark and the clicked peak: 100 and 90 give
								// 10.
								d1 = System.Math.Abs(d2 - CurrentMark.Freq);
								CurrentMark.Freq = (float)d1;
								AddPeak(mSpectrum, false, e.X, e.Y);
								FirstMark = -1; 
							}
							break;
						case SpectrumMarkMode.mmModes:
							if (FirstMark == -1)
							{
								CurrentMark.Freq = mSpectrum.PeakApproximate(CurrentMark.Freq);
								FirstMark = CurrentMark.Freq;
								AddPeak(mSpectrum, false, e.X, e.Y);
							}
							else
							{
								CurrentMark.Freq = mSpectrum.PeakApproximate(CurrentMark.Freq);
								AddPeak(mSpectrum, false, e.X, e.Y);
								d2 = FirstMark;
								// Adds the difference and sum of the clicked peak and FirstMark,
								// then clears FirstMark for the next pair.
								d = mSpectrum.PeakApproximate(CurrentMark.Freq);
								f2 = d - d2;
								CurrentMark.Freq = (float)f2;
								AddPeak(mSpectrum, false, e.X, e.Y);
								f1 = d + d2;
								CurrentMark.Freq = (float)f1;
								AddPeak(mSpectrum, false, e.X, e.Y);
								FirstMark = -1; 
							}
							break;
					}
					SpectrumChart _ParentChart;
					_ParentChart = ParentChart as SpectrumChart;
					if (_ParentChart.fOnAfterMarkPeak != null)
					{
						// The event is not raised after the first click of a two-click pair.
						if (FirstMark == - 1) _ParentChart.fOnAfterMarkPeak(this);
					}
				}
				else if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks == 2 && fDoubleClickClear)
				{
					// A left double click clears every mark when fDoubleClickClear is set, then
					// raises the same event.
					ClearMarks();
					SpectrumChart _ParentChart;
					_ParentChart = ParentChart as SpectrumChart;
					if (_ParentChart.fOnAfterMarkPeak != null)
					{
						_ParentChart.fOnAfterMarkPeak(this);
					}
				}
			}
		}
	}
}
