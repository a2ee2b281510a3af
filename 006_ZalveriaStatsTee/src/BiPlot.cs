/*
 * Draws each point of a TeeChart points series and then a segment from the pixel position of data
 * value (0,0) to that point, as an arrow or a plain line in the point's own colour. The arrow
 * flag, size and fill are read at draw time from the fields below.
 */
using System.ComponentModel;
using System.Drawing;


using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Zalveria.Stats.Tee
{
	public class BiPlot:Steema.TeeChart.Styles.Points
	{

		private bool drawarrow=true;
		private int arrowwidth=10;
		private int arrowheight=10;
		private bool filledarrows;

		/// <summary>
		///     Constructors.
		/// </summary>
		public BiPlot():this(null)
		{

		}



		/// <summary>
		///     Constructors.
		/// </summary>
		public BiPlot(Chart c):base(c)
		{
		}


		[Description("Controls if arrows are displayed.")]
		[DefaultValue(true)]
		public bool DrawArrows
		{
			get
			{
				return drawarrow;
			}
			set
			{
					this.drawarrow=value;
					this.Invalidate();
			}
		}

		[DefaultValue(10)]
		[Description("Arrow width.")]
		public int ArrowWidth
		{
			get
			{
				return arrowwidth;
			}
			set
			{
				SetIntegerProperty(ref arrowwidth,value);
			}
		}

	
		[DefaultValue(10)]
		[Description("Arrow height.")]
		public int ArrowHeight
		{
			get
			{
				return arrowheight;
			}
			set
			{
				SetIntegerProperty(ref arrowheight,value);
			}
		}

		[DefaultValue(false)]
		[Description("Draw filled arrows.")]
		public bool FilledArrows
		{
			get
			{
				return filledarrows;
			}
			set
			{
				SetBooleanProperty(ref filledarrows,value);
			}
		}

		public override void DrawValue(int valueIndex)
		{
			// The base marker is drawn first, so the arrow or line is painted over it.
			base.DrawValue (valueIndex);

			Color c=this.ValueColor(valueIndex);

			// Points whose colour is Color.Empty get only the marker and no segment.
			if(c!=Color.Empty)
			{
				Graphics3D g = Chart.Graphics3D;				
				// The start is the same for every point: the pixel position of data value 0 on
				// each axis.
				Point ptarrow=new Point(CalcXPosValue(0),CalcYPosValue(0));
				Point ptend=new Point(this.CalcXPos(valueIndex),this.CalcYPos(valueIndex));

				g.Pen=this.LinePen;	
				g.Pen.Color=c;
				if(drawarrow)
				{
					g.Arrow(filledarrows,ptarrow,ptend,arrowwidth,arrowheight,MiddleZ);
				}
				else
				{
					
					//Draw a line
					g.MoveTo(ptarrow,MiddleZ);
					g.LineTo(ptend,MiddleZ);
				}
				
			}
		}
	}
}
