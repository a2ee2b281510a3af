/*
 * Tracks a cursor on a TeeChart series tool in both screen pixels and axis values, prints its
 * coordinates under the chart after each redraw, and manages a separate series that carries peak
 * marks. Chart mouse events reach the abstract MouseUp/MouseMove and the virtual MouseDown only
 * when both MarkSeries and the tool's series are set. Activating the cursor saves the bottom-axis
 * label separation, grid and minor-tick settings into int backups and switches to a cursor layout.
 * Deactivating it restores them through RestoreCursorlessState, which does so only while
 * MarkedPeakCount returns 0. Derived tools supply the mark text, the mouse handling and the peak
 * count.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal.Tee
{
	/// <summary>
	/// GetMarkText is attached to MarkSeries.GetSeriesMark by the MarkSeries setter, so derived
	/// classes decide every label drawn on that series.
	/// </summary>
	public abstract class CursorMarkTool: ToolSeries
	{
		
		private bool fCursorActive;

		private bool fDisplayCoordinates;

		protected bool fDoubleClickClear;

		private Steema.TeeChart.Styles.Series fMarkSeries;

        protected Steema.TeeChart.TChart ParentChart;

		protected TMarkList TempPeaks; //Useful for tracking all peaks created 

		protected TMarkRecord CurrentMark; //Useful for determining the mark currently underneath the cursor 

		protected Point IPoint;

		protected double IXValue;

		protected double IYValue;
		
		protected int MouseX;

		protected int MouseY;

		private int OldLength;

		protected bool fDblClicked;

		/// <summary>
		/// Backups use -1 for "nothing saved", 0 for false and 1 for true; on -1
		/// RestoreCursorlessState falls back to separation 10 with grids and minor ticks visible.
		/// </summary>
		private int BackupSeparation; //Backups used when hiding the cursor 

		private int BackupGridHorizAxis;

		private int BackupGridVertAxis;

		private int BackupMinorBottomAxisTicks;
		
		protected int LastMouseX;

		protected int LastMouseY;

		protected abstract void GetMarkText(Steema.TeeChart.Styles.Series series, GetSeriesMarkEventArgs e);

		protected abstract void MouseUp(MouseEventArgs e);

		protected abstract void MouseMove(MouseEventArgs e);

		public CursorMarkTool(Steema.TeeChart.Chart AOwner) : base(AOwner)
		{
			fDisplayCoordinates = true;
			fMarkSeries = null;
			TempPeaks = new TMarkList();
			fCursorActive = true;
			fDoubleClickClear = true;
			IXValue = 0;
			IYValue = 0;
			// (-1, -1) means "no cursor position yet" to CalcScreenPositions.
			IPoint.X = -1;
			IPoint.Y = -1;
			OldLength = 0;
			CurrentMark = new TMarkRecord();
			BackupSeparation = -1;
			BackupGridHorizAxis = -1;
			BackupGridVertAxis = -1;
			BackupMinorBottomAxisTicks = -1;
			if (AOwner != null)
			{
				ParentChart = GetTChart(AOwner);
			}
		}

        /// <summary>
        /// Reads the chart's "parent" field by reflection, including non-public fields, and caches
        /// it in ParentChart so the lookup runs only while the cache is null; if the field holds
        /// something other than a TChart, "as" yields null and the next call looks again.
        /// </summary>
        protected TChart GetTChart(Steema.TeeChart.Chart chart)
        {
            if (ParentChart == null)
            {
                FieldInfo field = chart.GetType().GetField("parent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                // Crutch for TeeChart/TeeChart.Net.
                // .NET only support upcasting, even if object is known 100% on
                // runtime, that could not be achieved.
                ParentChart = field.GetValue(chart) as TChart;
            }

            return ParentChart;
        }

		/// <summary>
		/// Encodes a flag in the backup scheme: true becomes 1, false becomes 0, leaving -1 free
		/// for "unsaved".
		/// </summary>
		private int BoolToInt(bool a)
		{
			int result;
			if (a)
				result = 1;
			else
				result = 0;
			return result;
		}

		protected internal bool DisplayCoordinates
		{
			get
			{
				return fDisplayCoordinates;
			}
			set
			{
				fDisplayCoordinates = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
        public TMarkRecord ActiveMark
		{
			get
			{
				return CurrentMark;
			}
			set
			{
				CurrentMark = value;
			}
		}

        [System.ComponentModel.Browsable(true)]
        public bool CursorActive
		{
			get
			{
				return fCursorActive;
			}
			set
			{
                // Only a real change switches the layout, but the clearing block below runs on
                // every assignment of false, even a repeated one.
                if (value != fCursorActive)
				{
					fCursorActive = value;
					if (Series != null)
					{
                        if (fCursorActive)
						{
							// Settings are captured only while TempPeaks is empty, so reactivating
							// while peaks remain does not overwrite the originals with the cursor
							// layout.
							if (TempPeaks.Count == 0)
							{
								BackupSeparation = iSeries.GetHorizAxis.Labels.Separation;
								BackupGridHorizAxis = BoolToInt(iSeries.GetHorizAxis.Grid.Visible);
								BackupGridVertAxis = BoolToInt(iSeries.GetVertAxis.Grid.Visible);
								BackupMinorBottomAxisTicks = BoolToInt(iSeries.GetHorizAxis.MinorTicks.Visible);
							} //if
							// Cursor layout: label separation 0, bottom-axis grid shown, left-axis
							// grid hidden, bottom minor ticks hidden.
							iSeries.GetHorizAxis.Labels.Separation = 0;
							iSeries.GetHorizAxis.Grid.Visible = true;
							iSeries.GetVertAxis.Grid.Visible = false;
							iSeries.GetHorizAxis.MinorTicks.Visible = false;
						}
						 //if
						else
						{
							RestoreCursorlessState();
						}
					} //if
				} //if
				//If disabling cursor and no previous peak mark then clear chart
                if (MarkSeries != null && !fCursorActive)
				{
					MarkSeries.Clear();
					TempPeaks.Clear(); //Remember to clear this, just in case 

					RestoreCursorlessState();
				} //if
			}
		}

        [System.ComponentModel.Browsable(true)]
        public bool DoubleClickClear
		{
			get
			{
				return fDoubleClickClear;
			}
			set
			{
				fDoubleClickClear = value;
			}
		}

        [System.ComponentModel.Browsable(true)]
        public Steema.TeeChart.Styles.Series MarkSeries
		{
			get
			{
				return fMarkSeries;
			}
			set
			{
				//If assigned then unhook events for point user clicked on (used if mean of cursor was changed
                if (fMarkSeries != null)
				{
					// The old handler is removed before the new series is stored, so reassigning
					// the same series re-attaches GetMarkText exactly once.
					fMarkSeries.GetSeriesMark -= GetMarkText;
					fMarkSeries = null;
				}
                if (value != fMarkSeries)
				{
					fMarkSeries = value;

                    if (fMarkSeries != null)
					{
						//unhooking events in destructor does not work so do it here
						fMarkSeries.GetSeriesMark += GetMarkText;
					}
				}
			}
		}

		/// <summary>
		/// Pushes the bottom-axis caption to a second line under an empty first line and sizes the
		/// title area to 2.5 font heights, e.g. a 12-pixel font gives 30; the checks on '\n' and an
		/// empty first line stop repeated calls from stacking blank lines.
		/// </summary>
		protected void AdjustTitle()
		{
			string TitleString;
			if (iSeries != null)
			{
				TitleString = Series.GetHorizAxis.Title.Caption;
				if (!string.IsNullOrEmpty(TitleString) && iSeries.GetHorizAxis.Labels.Style == AxisLabelStyle.Auto && TitleString[0] != '\n' && iSeries.GetHorizAxis.Title.Lines[0].Length > 0)
				{
                    iSeries.GetHorizAxis.Title.Lines = new string[] { "", TitleString };
                    iSeries.GetHorizAxis.Title.CustomSize = (int)System.Math.Round((double)(iSeries.GetHorizAxis.Title.Font.DrawingFont.Height * 2.5));
				}
			}
		}
       
		/// <summary>
		/// Without a position yet, the cursor starts at the axis midpoints (start 40, end 440 gives
		/// 240); those pixels are converted to values and the recursive call then takes the else
		/// branch, recomputing pixels from the values.
		/// </summary>
		internal void CalcScreenPositions()
		{
            if (IPoint.X == -1 || IPoint.Y == -1)
			{
				Steema.TeeChart.Axis iAxis = this.GetHorizAxis;
				IPoint.X = (iAxis.IStartPos + iAxis.IEndPos) / 2;
				Steema.TeeChart.Axis iAxisY = this.GetVertAxis;
				IPoint.Y = (iAxisY.IStartPos + iAxisY.IEndPos) / 2;
				CalcValuePositions(IPoint.X, IPoint.Y);
				CalcScreenPositions();
			}
			else
			{
				IPoint.X = this.GetHorizAxis.CalcPosValue(IXValue);
				IPoint.Y = this.GetVertAxis.CalcPosValue(IYValue);
			}
		}
		
		/// <summary>
		/// Converts pixels to axis values with CalcPosPoint, the inverse of the CalcPosValue used
		/// in CalcScreenPositions.
		/// </summary>
		internal void CalcValuePositions(int X, int Y)
		{
			IXValue = this.GetHorizAxis.CalcPosPoint(X);
			IYValue = this.GetVertAxis.CalcPosPoint(Y);
		}
       
		protected void DrawCoordinates()
		{
			if (DisplayCoordinates)
			{
				Graphics3D graphics = Chart.Graphics3D;
				// The bottom axis labels are drawn 4 pixels below ChartRect in their own font; the
				// text goes under them.
				graphics.Font = Chart.Axes.Bottom.Labels.Font;
				int top = Chart.ChartRect.Bottom + 4 + graphics.TextHeight("0");
				// Font, brush and pen of their own, so that the settings below don't change the chart
				// part whose tools are current after the drawing.
				graphics.Font = new ChartFont();
				graphics.Brush = new ChartBrush();
				graphics.Pen = new ChartPen(Chart) { Visible = false };
				graphics.Font.Color = Chart.Axes.Bottom.Labels.Font.Color;
				graphics.Font.Size = Chart.Axes.Bottom.Labels.Font.Size - 1;
				graphics.Font.Name = Chart.Axes.Bottom.Labels.Font.Name;
				graphics.Brush.Color = Chart.Panel.Color;
				graphics.Brush.Solid = true;
				string st = new string(' ', 10);
				// With IXValue 1.5 and a ValueFormat of "0.00" the text starts "X: 1.50 Y: ".
				st = (IXValue).ToString(Chart.Axes.Bottom.Labels.ValueFormat);
				st = "X: " + st + " Y: ";
				st += (IYValue).ToString(Chart.Axes.Left.Labels.ValueFormat);
				OldLength = st.Length;
				// The box is filled with the panel colour and has no outline, so it blends with
				// the panel behind the text.
				graphics.Rectangle(new Rectangle(Chart.ChartRect.Left, top, graphics.TextWidth(st), graphics.TextHeight(st)));
				graphics.TextOut(Chart.ChartRect.Left, top, st);
			}
		}

		protected override void ChartEvent(EventArgs e)
		{
			base.ChartEvent(e);
			// After the drawing, an active cursor shows the values at the last mouse position.
			if (e is AfterDrawEventArgs && CursorActive)
			{
				// Values are recomputed from LastMouseX/LastMouseY on each redraw, so after a zoom
				// or scroll they match the axes as they are now.
				CalcValuePositions(LastMouseX, LastMouseY);
				DrawCoordinates();
			}
		}
        
		/// <summary>
		/// Reverses AdjustTitle: when the first title line is empty or "\n", only the second line
		/// is kept and CustomSize returns to 0; that second line must exist, as AdjustTitle leaves
		/// it.
		/// </summary>
		protected void ResetTitle()
		{
			if (iSeries == null)
				return;
			string TitleString = iSeries.GetHorizAxis.Title.Caption;
			if (TitleString.Length > 0 && iSeries.GetHorizAxis.Labels.Style == AxisLabelStyle.Auto)
			{
				if (iSeries.GetHorizAxis.Title.Lines[0] == "\n" || iSeries.GetHorizAxis.Title.Lines[0].Length == 0)
				{
                    iSeries.GetHorizAxis.Title.Lines = new string[] { iSeries.GetHorizAxis.Title.Lines[1] };
                    iSeries.GetHorizAxis.Title.CustomSize = 0;
				}
			}
		}


		/// <summary>
		/// The event argument is ignored; derived MouseMove code receives a move with no button at
		/// pixel (0, 0).
		/// </summary>
		public void PublicChartEvent(EventArgs e)
		{
			MouseMove(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
		}

		protected void RestoreCursorlessState()
		{
            // The base MarkedPeakCount returns 0, so without an override the settings are always
            // restored.
            if (MarkedPeakCount() == 0)
			{
				if (BackupSeparation >= 0)
				{
					Chart.Axes.Bottom.Labels.Separation = BackupSeparation;
				}
				else
				{
                    Chart.Axes.Bottom.Labels.Separation = 10;
				};
				if (BackupGridHorizAxis >= 0)
				{
					Chart.Axes.Bottom.Grid.Visible = BackupGridHorizAxis > 0;
				}
				else
				{
					Chart.Axes.Bottom.Grid.Visible = true;
				};
				if (BackupGridVertAxis >= 0)
				{
					Chart.Axes.Left.Grid.Visible = BackupGridVertAxis > 0;
				}
				else
				{
                    Chart.Axes.Left.Grid.Visible = true;
				}
				if (BackupMinorBottomAxisTicks >= 0)
				{
					Chart.Axes.Bottom.MinorTicks.Visible = BackupMinorBottomAxisTicks > 0;
				}
				else
				{
                    Chart.Axes.Bottom.MinorTicks.Visible = true;
				}
			}
		}

		protected virtual void MouseDown(MouseEventArgs e)
		{
			MouseX = e.X;
			MouseY = e.Y;
			fDblClicked = false;
			// A left double click clears the marks only while the cursor is active and
			// DoubleClickClear is set; fDblClicked lets derived handlers tell that the click was
			// consumed.
			if (CursorActive && e.Button == MouseButtons.Left && e.Clicks == 2 && fDoubleClickClear)
			{
				ClearMarks();
				// ParentChart must be an AnalysisChart here, or the cast throws
				// InvalidCastException.
				if (((AnalysisChart)ParentChart).fOnAfterMarkPeak != null)
				{
					((AnalysisChart)ParentChart).fOnAfterMarkPeak(this);
				}
				fDblClicked = true;
			}
		}

		protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			// Without a mark series or a tool series, no mouse event reaches the handlers.
			if (MarkSeries == null)
				return;

			if (iSeries == null)
				return;
			
			switch(kind)
			{
				case MouseEventKinds.Up:
					MouseUp(e);
					break;

				case MouseEventKinds.Move:
					MouseMove(e);
					break;

				case MouseEventKinds.Down:
					MouseDown(e);
					break;
			}
		}
        
		/// <summary>
		/// Clears the mark series, TempPeaks and the title layout; the axis settings stay as they
		/// are until CursorActive is set to false.
		/// </summary>
		public virtual void ClearMarks()
		{
			if (MarkSeries != null)
			{
				MarkSeries.Clear();
			}

			TempPeaks.Clear();
			ResetTitle();
		}

		public virtual int MarkedPeakCount()
		{
			return 0;
		}
		
	}
}
