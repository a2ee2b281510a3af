/*
 * Draws a quality-control chart: a single-colour line of the data without point markers, then
 * horizontal control lines at UCL and LCL and a centre line at CL across the whole plot area. Each
 * line is optionally labelled with its value in TextNumericFormat. The limits are plain values set
 * through properties, and MaxYValue and MinYValue widen the series range to include UCL and LCL so
 * their lines fall inside the axes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;


using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Zalveria.Stats.Tee
{
	public class QCSeries:Steema.TeeChart.Styles.Line
	{
		private ChartPen centerpen;
		private ChartPen controlpen;
		private double lcl;
		private double ucl;
		private double cl;
		private bool showtext=true;
		private string textnumericformat="0.000";

		/// <summary>
		///     Constructors.
		/// </summary>
		public QCSeries(Chart c):base(c)
		{
				//Pointer.
				this.Pointer.Visible=false;
		
				// Turning off ColorEachLine keeps the whole line in the series colour.
				this.ColorEachLine=false;

		}


		/// <summary>
		///     Constructors.
		/// </summary>
		public QCSeries():this(null)
		{

		}

		[Description("Controls if control limits values are displayed.")]
		[DefaultValue(true)]
		public bool ShowText
		{
			get
			{
				return showtext;
			}
			set
			{
				SetBooleanProperty(ref showtext, value);
			}
		}

		[DefaultValue("0.000")]
		[Description("Defines the numeric format for LCL,CL and UCL values")]
		public string TextNumericFormat
		{
			get
			{
				return textnumericformat;
			}
			set
			{
				SetStringProperty(ref textnumericformat,value);
			}
		}

		public double UCL
		{
			get
			{
				return ucl;
			}
			set
			{
				SetDoubleProperty(ref ucl,value);
			}
		}

		public double LCL
		{
			get
			{
				return lcl;
			}
			set
			{
				SetDoubleProperty(ref lcl,value);
			}
		}

		public double CL
		{
			get
			{
				return cl;
			}
			set
			{
				SetDoubleProperty(ref cl,value);
			}
		}
		public ChartPen CenterLinePen
		{
			get
			{
				if (centerpen == null)
				{	
					centerpen = new ChartPen(this.Chart);
					centerpen.Style = DashStyle.Dot;
				}

				return centerpen;
			}
		}

		public ChartPen ControlLimitPen
		{
			get
			{
				if (controlpen == null)
				{	
					controlpen = new ChartPen(this.Chart);
					controlpen.Style = DashStyle.Dot;
				}

				return controlpen;
			}
		}

		public override double MaxYValue()
		{
			
			// For example, data peaking at 8 with UCL 10 reports 10; CL is not included in either
			// bound.
			return System.Math.Max(base.MaxYValue(),ucl);
		}

		public override double MinYValue()
		{
			
			return System.Math.Min(base.MinYValue(),lcl);
		}


		protected override void DoAfterDrawValues()
		{
			base.DoAfterDrawValues ();
				// Style	
				Graphics3D g=Chart.Graphics3D;
				Rectangle cr=Chart.ChartRect;
		
				g.Font=this.Marks.Font;
				
				// The height of "W" in the marks font is used to lift the LCL label.
				int numberHeight = Convert.ToInt16 (g.TextHeight("W"));

				int z = Chart.Aspect.View3D ? StartZ : 0;
		
				g.ClipRectangle(cr);
		
				try
				{

				//Draw UCL
				g.Pen=this.ControlLimitPen;
				int ypos=CalcYPosValue(this.ucl);

				g.HorizontalLine(cr.Left,cr.Right,ypos,z);
				if(this.showtext)
				{
					g.TextOut(cr.Left+50,ypos,z,"UCL = "+ucl.ToString(this.textnumericformat));
				}

				//LCL
				ypos=CalcYPosValue(this.lcl);

				g.HorizontalLine(cr.Left,cr.Right,ypos,z);
				if(this.showtext)
				{
						// The LCL label is moved up by one text height plus the control pen width
						// so it sits above its line. controlpen is read directly here and is
						// already set because ControlLimitPen was read above.
						g.TextOut(cr.Left+50,ypos-numberHeight-controlpen.Width,z,"LCL = "+lcl.ToString(this.textnumericformat));
				}
				
				//Center Line
				g.Pen=this.CenterLinePen;
				ypos=CalcYPosValue(this.cl);

				g.HorizontalLine(cr.Left,cr.Right,ypos,z);

				if(this.showtext)
				{
					g.TextOut(cr.Left+50,ypos,z,"CL = "+cl.ToString(this.textnumericformat));
				}

				}
				finally
				{
					// The clip region is removed even if drawing throws.
					g.UnClip();
				}

				
		
		}

	}
}
