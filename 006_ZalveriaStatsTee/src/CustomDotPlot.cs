/*
 * Point series that draws one dot plot at a fixed position on its category axis, optionally inside
 * a dotted bounding box. Draw first computes the pixel rectangle l, r, t, b. Its size comes from
 * BoundingBox, and it spans the lowest to highest value of every CustomDotPlot in the chart. Draw
 * then paints the box and hands over to the base Draw, which paints each point through DrawValue
 * using that same rectangle. PlotStyle chooses between a line per value, dots scattered randomly
 * across the box, or dots stacked on the position line.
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

    /// <summary>
    /// Summary description for CustomDotPlot
    /// </summary>
    public class CustomDotPlot : Points
    {

        public CustomDotPlot() : this(null)
        {
        } // constructor

        /// <summary>
        /// True for vertical plots, where values run along Y and dPosition along X; HorizDotPlot
        /// clears it.
        /// </summary>
        internal bool iVertical = true;
        private Steema.TeeChart.Styles.SeriesPointer boundingBox;

        /// <summary>
        /// dpTextured by default, so dots are scattered sideways unless PlotStyle is changed.
        /// </summary>
        private DotPlotStyle dotplotstyle = Zalveria.Stats.Tee.DotPlotStyle.dpTextured;
        internal double dPosition;

        /// <summary>
        /// Drives the textured scatter, so dot placement changes on every repaint.
        /// </summary>
        private Random rnd = new Random();


        public CustomDotPlot(Steema.TeeChart.Chart c) : base(c)
        {
            this.AllowSinglePoint = false;
            this.calcVisiblePoints = false;
            this.vxValues.Name = "";
            this.vyValues.Name = "Data";
            this.Marks.Visible = false;
            this.Marks.ArrowLength = 0;
        } // constructor

		
		[Browsable(false), Description("Controls the appearance of CustomDotPlot bounding box.")]
		public Steema.TeeChart.Styles.SeriesPointer BoundingBox
		{
			get
			{
				// Created lazily with a 15-pixel half-size, white fill and a dotted black
				// one-pixel pen; creation here picks up the current Chart, and SetChart only
				// updates the box once it exists.
				if (this.boundingBox == null)
				{
					this.boundingBox = new Steema.TeeChart.Styles.SeriesPointer(this.Chart,this);
					this.boundingBox.HorizSize = 15;
					this.boundingBox.VertSize = 15;
					this.boundingBox.Brush.Color = Color.White;
					this.boundingBox.Pen.Color = Color.Black;
					this.boundingBox.Pen.Width = 1;
					this.boundingBox.Pen.Style = DashStyle.Dot;
				}
				return this.boundingBox;
			}
		} // BoundingBox
        
		
		[Browsable(false), Description("Defines dot plot drawing style.")]
		public DotPlotStyle PlotStyle
		{
			get
			{
				return this.dotplotstyle;
			}
			set
			{
				this.dotplotstyle = value;
                    this.Invalidate();
			}
        } // PlotStyle
		
		   
		[DefaultValue(0.0), Description("Specifies the position of dot plot.")]
		public double Position
		{
			get
			{
				return this.dPosition;
			}
			set
			{
                // dPosition is the axis value the plot is centred on; DotPlot and HorizDotPlot
                // report it as both their minimum and maximum on the position axis.
                this.SetDoubleProperty(ref this.dPosition, value);
			}
        } // Position


        private void SwapInteger(ref int a, ref int b)
        {
            int c = a;
            a = b;
            b = c;
        } // SwapInteger

        /// <summary>
        /// Pixel rectangle filled by SetupBoundingRectangle at the start of each Draw and read by
        /// DrawValue while the base Draw runs.
        /// </summary>
        private int l;
        private int r;
        private int t;
        private int b;

        private void SetupBoundingRectangle()
        {
            int bounds;
            // Example, vertical: with dPosition at pixel 200 and HorizSize 15, l is 185 and r is
            // 215; t and b come from the highest and lowest value across all dot plots, so every
            // dot plot in the chart gets the same height.
            if (this.iVertical)
            {
                bounds = this.BoundingBox.HorizSize;
                this.l = this.CalcXPosValue(this.dPosition) - bounds;
                this.r = this.CalcXPosValue(this.dPosition) + bounds;
                this.b = this.CalcYPosValue(this.GlobalMin());
                this.t = this.CalcYPosValue(this.GlobalMax());
            }
            else
            {
                bounds = this.BoundingBox.VertSize;
                this.l = this.CalcXPosValue(this.GlobalMin());
                this.r = this.CalcXPosValue(this.GlobalMax());
                this.t = this.CalcYPosValue(this.dPosition) - bounds;
                this.b = this.CalcYPosValue(this.dPosition) + bounds;
            } // if..else

            // An inverted value axis maps the maximum below the minimum, so the swap restores t
            // above b (or l left of r for horizontal plots) for the drawing that follows.
            if (this.iVertical && this.GetVertAxis.Inverted)
                this.SwapInteger(ref this.t, ref this.b);
            if (!this.iVertical && this.GetHorizAxis.Inverted)
                this.SwapInteger(ref this.l, ref this.r);
        } // SetupBoundingRectangle

        private double GlobalMin()
        {
            // Starts from this series' own minimum and lowers it for every same-class series in
            // the chart, e.g. an own minimum of 3 and another dot plot's 1 give 1; without a chart
            // only the own minimum counts.
            double globalMin = this.DataValues.Minimum;
            if (base.Chart != null)
            {
                foreach (Steema.TeeChart.Styles.Series s in base.Chart.Series)
                {
                    if (this.SameClass(s))
                    {
                        CustomDotPlot dot = ((CustomDotPlot)s);
                        if (dot.DataValues.Minimum < globalMin)
                            globalMin = dot.DataValues.Minimum;
                    } // if
                } // foreach
            } // if
            return globalMin;
        } // GlobalMin

        private double GlobalMax()
        {
            // Mirror of GlobalMin, keeping the largest maximum.
            double globalMax = this.DataValues.Maximum;
            if (base.Chart != null)
            {
                foreach (Steema.TeeChart.Styles.Series s in base.Chart.Series)
                {
                    if (this.SameClass(s))
                    {
                        CustomDotPlot dot = ((CustomDotPlot)s);
                        if (dot.DataValues.Maximum > globalMax)
                            globalMax = dot.DataValues.Maximum;
                    } // if
                } // foreach
            } // if
            return globalMax;
        } // GlobalMax
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false), Description("")]
		public Steema.TeeChart.Styles.ValueList DataValues
		{
			get
			{
				return this.mandatory;
			}
        } // DataValues

        protected override void SetChart(Steema.TeeChart.Chart c)
        {
            base.SetChart(c);
            if (this.boundingBox != null) this.boundingBox.Chart = c;
        } // SetChart

        public override void Draw()
        {
            // Must run before base.Draw so DrawValue sees this frame's rectangle.
            this.SetupBoundingRectangle();
            int bounds = this.BoundingBox.HorizSize;

            Graphics3D g = base.Chart.Graphics3D;
            if (this.BoundingBox.Visible)
            {
                g.Pen = this.BoundingBox.Pen;
                g.Brush = this.BoundingBox.Brush;
                int middle;
                if (this.iVertical)
                {
                    // The box is centred in the rectangle with half-height middle, e.g. t 50 and b
                    // 250 give middle 100 and centre 150.
                    middle = (this.b - this.t) / 2;
                    this.BoundingBox.Draw(g, base.Chart.Aspect.View3D,
                        this.l + bounds - 1, this.t + middle,
                        this.BoundingBox.HorizSize, middle,
                        this.BoundingBox.Brush.Color, this.BoundingBox.Style);
                }
                else
                {
                    middle = (this.r - this.l) / 2;
                    this.BoundingBox.Draw(g, base.Chart.Aspect.View3D,
                        this.l + middle, this.t + bounds - 1,
                        middle - 1, this.BoundingBox.VertSize,
                        this.BoundingBox.Brush.Color, this.BoundingBox.Style);
                } // if..else
            } // if
            // Points are painted after the box so they sit on top of it.
            base.Draw();
        } // Draw


        public override void DrawValue(int valueIndex)
        {
            Graphics3D g = base.Chart.Graphics3D;
            switch (this.dotplotstyle)
            {
                // Draws one line per value across the full rectangle width, or its height when
                // horizontal, with LinePen instead of the pointer.
                case DotPlotStyle.dpLines:
                    {
                        g.Pen = this.LinePen;
                        if (this.iVertical)
                            g.HorizontalLine(this.l, this.r,
                                this.CalcYPosValue(this.DataValues[valueIndex]));
                        else
                            g.VerticalLine(this.CalcXPosValue(this.DataValues[valueIndex]),
                                this.t, this.b);
                        break;
                    }

                default:
                    {
                        g.Brush = base.Pointer.Brush;
                        g.Pen = base.Pointer.Pen;
                        int pos;
                        // Random.Next returns a pixel from l up to but not including r, so
                        // textured dots fall anywhere across the box; any other non-line style
                        // puts every dot on the position line.
                        if (this.dotplotstyle == DotPlotStyle.dpTextured)
                        {
                            pos = this.iVertical ? this.rnd.Next(this.l, this.r) : this.rnd.Next(this.t, this.b);
                        }
                        else
                        {
                            pos = this.iVertical ? this.CalcXPosValue(this.dPosition) : this.CalcYPosValue(this.dPosition);
                        } // if..else
                        if (this.iVertical)
                            base.Pointer.Draw(pos, this.CalcYPos(valueIndex),
                                base.Colors[valueIndex]);
                        else
                            base.Pointer.Draw(this.CalcXPos(valueIndex), pos,
                                base.Colors[valueIndex]);
                        break;
                    }
            } // switch
	    } // DrawValue
    } // class
} // namespace
