/*
 * Draws a points series and, after the values, one dotted reference line between two data
 * coordinates held in minX/minY and maxX/maxY. SetupSlope sets these and repaints once, while
 * AddSampleValues sets them to span x from 0 to the point count and y from the lowest to the
 * highest value. The pen is created on first use and kept in step with the series colour and
 * chart.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;


namespace Zalveria.Stats.Tee
{
	public class ProbabilityPlot:Steema.TeeChart.Styles.Points
	{
		private ChartPen slopepen;
		public double minX;
		public double minY;
		public double maxX;
		public double maxY;

		protected override void DoAfterDrawValues()
		{
			if (this.SlopePen.Visible)
			{
				Point p1 = new Point(this.CalcXPosValue(minX), this.CalcYPosValue(minY));
				Point p2 = new Point(this.CalcXPosValue(maxX), this.CalcYPosValue(maxY));



				// Get the 3D engine
				Graphics3D g = Chart.Graphics3D;
				int z = Chart.Aspect.View3D ? StartZ : 0;


				// Draw the lines
				g.Brush.Visible = false;
				g.Pen = this.SlopePen;

				// Clipping keeps the slope line inside the plot area when its ends lie beyond the
				// axes, and UnClip lifts the clip before the base call.
				g.ClipRectangle(Chart.ChartRect);

				g.Line(p1, p2, z);

				g.UnClip();

			}

			// Paint Values
			base.DoAfterDrawValues();
		}


		protected override void AddSampleValues(int numValues)
		{
			base.AddSampleValues(numValues);

			minX = 0;
			minY = this.YValues.Minimum;
			maxX = this.Count;
			maxY = this.YValues.Maximum;
		}

		protected override void SetSeriesColor(Color value)
		{
			base.SetSeriesColor(value);

			if (slopepen != null)
				slopepen.Color = value;
		}

		protected override void SetChart(Chart c)
		{
			base.SetChart(c);

			if (slopepen != null)
				slopepen.Chart = c;
		}

		/// <summary>
		///     Constructors.
		/// </summary>
		public ProbabilityPlot(Chart c) : base(c)
		{
		}

		public void SetupSlope(double x1, double y1, double x2, double y2)
		{
			// Auto-repaint is off while the four fields change, and the old setting is restored in
			// finally before one explicit repaint.
			bool a = this.Chart.AutoRepaint;
			this.Chart.AutoRepaint = false;

			try
			{
				minX = x1;
				minY = y1;
				maxX = x2;
				maxY = y2;
			}
			finally
			{
				this.Chart.AutoRepaint = a;
				this.Repaint();
			}
		}
		/// <summary>
		///     Constructors.
		/// </summary>
		public ProbabilityPlot() : this(null)
		{
		}

		[Description("Defines slope pen properties.")]
		public ChartPen SlopePen
		{
			get
			{
				if (slopepen == null)
				{
					slopepen = new ChartPen(Chart);
					slopepen.Style = DashStyle.Dot;
					slopepen.Width = 2;
				}

				return slopepen;
			}
		}
	}
}
