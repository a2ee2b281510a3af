/*
 * A chart tool for placing marks on a signal series. While the cursor is active, each mouse move
 * snaps a candidate mark to a sample, or to the nearest maximum, minimum or zero crossing,
 * depending on MarkMode. It then shows the candidate in MarkSeries alongside the marks already
 * stored on the signal. TempPeaks is the shared working list: DrawMarks refills it from the
 * signal's Marks, the candidate is appended, and AddAllMarks turns it into chart points that
 * GetMarkText labels by index. A click without movement stores or removes the candidate, and
 * before axes are drawn the same rebuild runs again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Styles;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Tee
{
	public class SignalMarkTool :CursorMarkTool
	{
		private string FAmpltFormat;
		private SignalMarkMode FMarkMode;
		private string FTimeFormat;
		private bool mSecs;

		/// <summary>
		/// Queues the candidate in TempPeaks only when its time lies within the signal's X range
		/// and no point already in MarkSeries has exactly that time.
		/// </summary>
		private void AddMark( TSignal mSignal, double Time )
		{
			CurrentMark.Time = (float)Time;
			if (CurrentMark.Time >= mSignal.MinX && CurrentMark.Time <= mSignal.MaxX)
			{
				var isAdded = false;
				for (var i = 0; i < MarkSeries.XValues.Count; i++)
				{
					if (MarkSeries.XValues.Value[i] == CurrentMark.Time)
					{
						isAdded = true;
					}
				}
				if (!isAdded)
				{
					TempPeaks.Add( CurrentMark );
				}
			}
		}

		private void AddMarkXY( ref TMarkRecord a, [In] string ALabel )
		{
			var FSeries = MarkSeries as SignalDiscreteSeries;
			// Points whose time or amplitude is NaN or infinite are not added to the series.
			if (!Math387.IsNanInf( a.Time ) && !Math387.IsNanInf( a.Amplt ))
			{
				MarkSeries.Add( a.Time, a.Amplt, ALabel, Color.Empty );
			}
		}

		/// <summary>
		/// Stores the candidate, or removes it when a stored mark has exactly the same time. A new
		/// mark is appended only if it lies within the signal's X range, and the display is then
		/// rebuilt. A matching mark is deleted only when Toggle is set.
		/// </summary>
		internal void AddPeak( TSignal MSignal, bool Toggle, int x, int y )
		{
			var FoundIndex = -1;
			for (var k = 0; k < MSignal.Marks.Count; k++)
			{
				if (MSignal.Marks[k].Time == CurrentMark.Time)
				{
					FoundIndex = k;
					break;
				}
			}

			// New mark
			if (FoundIndex < 0)
			{
				if (CurrentMark.Time >= MSignal.MinX && CurrentMark.Time <= MSignal.MaxX)
				{
					MSignal.Marks.Add( CurrentMark );
					DrawMarks( MSignal );
				}
			}
			else
			{
				// remove mark
				if (Toggle)
				{
					MSignal.Marks.Delete( FoundIndex );
					MarkSeries.Clear();
					MSignal.Marks.SortTime();
				}
			}
		}

		public SignalMarkTool( Steema.TeeChart.Chart c ) : base( c )
		{
			// The format "0.00#" shows two or three decimals, e.g. 0.5 becomes "0.50" and 2.125
			// stays "2.125".
			FAmpltFormat = "0.00#";
			FTimeFormat = "0.00#";
			mSecs = false;
		}

		public SignalMarkTool() : this( null )
		{
		}

		// Properties
		public override string Description
		{
			get
			{
				return "Signal mark";
			}
		}

		public override string Summary
		{
			get
			{
				return "Use this Tool to examine time series: minimums, maximums amd zero crossings.";
			}
		}

		protected override void ChartEvent( EventArgs e )
		{
			base.ChartEvent( e );
			// With the cursor active, a synthetic move at the last known position rebuilds both
			// the stored marks and the candidate. Otherwise only the stored marks are redrawn.
			if (e is BeforeDrawAxesEventArgs)
			{
				if (CursorActive)
				{
					MouseMove( new MouseEventArgs(MouseButtons.None, 0, LastMouseX, LastMouseY, 0));
				}
				else
				{
					DrawMarks( GetSignal() );
					AddAllMarks( TempPeaks );
				}
			}
		}

		/// <summary>
		/// Empties the signal's stored marks, the chart points and the working list, then resets
		/// the title.
		/// </summary>
		public override void ClearMarks()
		{
			var Signal = GetSignal();
			if (Signal != null)
			{
				Signal.Marks.Clear();
			}
			if (MarkSeries != null)
			{
				MarkSeries.Clear();
			}
			TempPeaks.Clear();
			ResetTitle();
		}

		/// <summary>
		/// Clears TempPeaks and MarkSeries and refills TempPeaks with the stored marks sorted by
		/// time, so any candidate must be added after this call. The title is reset when there are
		/// no marks and adjusted otherwise.
		/// </summary>
		private void DrawMarks(TSignal mSignal)
		{
			if (MarkSeries == null )
			{
				return;
			}
			if (Series == null )
			{
				return;
			}
			if (mSignal == null )
			{
				return;
			}

			// Clear mark temporary list and point set
			TempPeaks.Clear();
			MarkSeries.Clear();

			// Sort mark list by time in increasing order
			mSignal.Marks.SortTime();

			// Copy all marks to the temporary list
			for (int i = 0; i < mSignal.Marks.Count; i++)
			{
				// Get mark value
				var m = mSignal.Marks[i];
				TempPeaks.Add(m);
			}

			// No marks: reset title
			if (mSignal.Marks.Count == 0)
			{
				ResetTitle();
				return;
			}

			// Update title
			AdjustTitle();
		}

		protected override void GetMarkText( Steema.TeeChart.Styles.Series series, Steema.TeeChart.Styles.GetSeriesMarkEventArgs e )
		{
			// The point index is used as a TempPeaks index, relying on AddAllMarks adding points
			// in list order.
			if ((e.ValueIndex < TempPeaks.Count))
			{
				e.MarkText = TempPeaks[e.ValueIndex].Amplt.ToString(FAmpltFormat);
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Returns the Input of the chart signal whose Series is this tool's Series, or null if
		/// none matches. ParentChart is read as a SignalChart.
		/// </summary>
		public TSignal GetSignal()
		{
			var chart = ParentChart as SignalChart;
			TSignal result = null;
			for (var i = 0; i < chart.Signals.Count; i++)
			{
				if (chart.Signals[i].Series == Series)
				{
					result = chart.Signals[i].Input;
					break;
				}
			}
			return result;
		}

		public override int MarkedPeakCount()
		{
			var Signal = GetSignal();
			if (Signal != null)
			{
				return Signal.Marks.Count;
			}
			return 0;
		}

		protected void AddAllMarks(TMarkList list)
		{
			for (var i = 0; i < list.Count; i++)
			{
				var Value = list[i];
				string lineFeed;
				// Odd-indexed labels start with a line break, so neighbouring labels alternate
				// between two lines.
				if ((i % 2) != 0)
				{
					lineFeed = "\n";
				}
				else
				{
					lineFeed = "";
				}
				// When mSecs is set, the time is multiplied by 1000 for the point and its label
				// and divided back afterwards.
				if (mSecs)
				{
					Value.Time = (float)(Value.Time * 1000.0);
				}
				AddMarkXY(ref Value, lineFeed + Value.Time.ToString(FTimeFormat));
				if (mSecs)
				{
					Value.Time = (float)(Value.Time / 1000.0);
				}
			}
		}

		protected override void MouseMove( MouseEventArgs e )
		{
			if (MarkSeries == null )
			{
				return;
			}
			if (Series == null )
			{
				return;
			}
			LastMouseX = e.X;
			LastMouseY = e.Y;
			if (CursorActive)
			{
				var Signal = GetSignal();
				if (Signal == null )
				{
					return;
				}
				if (Signal.Length == 0)
				{
					return;
				}
				var xValue = Series.XScreenToValue(e.X);
				var yValue = Series.YScreenToValue( e.Y );
				// avoid negative times 
				if (xValue < 0)
				{
					xValue = 0.0;
				}

				// Update temporary mark list
				if (mSecs)
				{
					xValue = xValue / 1000.0;
				}
				DrawMarks(Signal);

				// Position of cursor in sample units
				var cursorPos = (int) System.Math.Round( Math387.EnsureRange( 0, (xValue - Signal.MinX) / Signal.Dt, Signal.Length - 1 ) );

				// Select according to mark mode
				switch (MarkMode)
				{
					case SignalMarkMode.tmFreeStyle:
						CurrentMark.Time = Signal.MinX + cursorPos * Signal.Dt;
						CurrentMark.Amplt = Signal.Data.Values[cursorPos];
						AddMark( Signal, CurrentMark.Time );
						break;
					// Maximum and minimum modes move cursorPos to the nearby extreme before time
					// and amplitude are read.
					case SignalMarkMode.tmMaximum:
						SignalUtils.NearestMaximum( Signal.Data, ref cursorPos );
						CurrentMark.Time = Signal.MinX + cursorPos * Signal.Dt;
						CurrentMark.Amplt = Signal.get_Values(cursorPos);
						AddMark( Signal, CurrentMark.Time );
						break;
					case SignalMarkMode.tmMinimum:
						SignalUtils.NearestMinimum( Signal.Data, ref cursorPos );
						CurrentMark.Time = Signal.MinX + cursorPos * Signal.Dt;
						CurrentMark.Amplt = Signal.get_Values(cursorPos);
						AddMark( Signal, CurrentMark.Time );
						break;
					case SignalMarkMode.tmZeroCrossing:
						// A float position is used so a zero crossing can fall between samples;
						// the returned position and amplitude are used directly.
						float work = cursorPos;
						float amplt;
						SignalUtils.NearestZeroCrossing( Signal.Data, ref work, out amplt, true );
						CurrentMark.Time = Signal.MinX + work * Signal.Dt;
						CurrentMark.Amplt = amplt;
						AddMark( Signal, CurrentMark.Time );
						break;
				}
				// Sorting puts the candidate in time order among the stored marks before the
				// points are rebuilt.
				TempPeaks.SortTime();

				// Update mark list of temporary series
				AddAllMarks(TempPeaks);
			}
			else
			{
				CalcValuePositions( e.X, e.Y );
				CalcScreenPositions();
			}
		}

		protected override void MouseUp( MouseEventArgs e )
		{
			// A release at a different position than the press is ignored, so drags never add
			// marks.
			if (MouseX != e.X || MouseY != e.Y)
			{
				return;
			}
			if (CursorActive && (e.Button == MouseButtons.Left) && (e.Clicks != 2) && !fDblClicked)
			{
				var Signal = GetSignal();
				if (Signal == null)
				{
					return;
				}
				if (Signal.Length == 0)
				{
					return;
				}
				AddPeak(Signal, true, e.X, e.Y);
			}
			else if (CursorActive && (e.Button == MouseButtons.Left) && (e.Clicks == 2) && fDoubleClickClear)
			{
				ClearMarks();
			}
		}

		[Browsable(true)]
		public string AmpltFormat
		{
			get
			{
				return FAmpltFormat;
			}
			[param: In] set
			{
				// Invalidates the chart only when the value actually changes.
				if (FAmpltFormat != value)
				{
					FAmpltFormat = value;
                    Invalidate();
				}
			}
		}

		[Browsable(true)]
		public SignalMarkMode MarkMode
		{
			get
			{
				return FMarkMode;
			}
			[param: In] set
			{
				if (FMarkMode != value)
				{
					FMarkMode = value;
                    Invalidate();
				}
			}
		}

		[Browsable(true)]
		public string TimeFormat
		{
			get
			{
				return FTimeFormat;
			}
			[param: In] set
			{
				if (FTimeFormat != value)
				{
					FTimeFormat = value;
                    Invalidate();
				}
			}
		}
	}
}
