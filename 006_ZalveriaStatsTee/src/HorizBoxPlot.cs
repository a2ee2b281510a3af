/*
 * Horizontal counterpart of BoxPlot. The constructor switches the series to horizontal and clears
 * ivertical. The Y extent is then fixed at Position, while the X extent takes in OuterFence1 and
 * OuterFence3 when UseCustomValues is set.
 */
using System;
using System.Drawing.Drawing2D;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Zalveria.Stats.Tee
{
    /// <summary>
    /// Summary description for HorizBoxPlot.
    /// </summary>
    public class HorizBoxPlot : CustomBoxPlot
    {

        public HorizBoxPlot() : this(null)
        {
        } // constructor

        public HorizBoxPlot(Chart c) :base(c)
        {
            // SetHorizontal comes from the TeeChart series base, and ivertical from CustomBoxPlot;
            // the overrides below assume both were set here.
            this.SetHorizontal();
            this.ivertical = false;
        } // constructor

		public override double MaxYValue() 
        {
			return this.Position;
		} // MaxYValue
		
		public override double MinYValue() 
        {
			return this.Position;
		} // MinYValue
		
		public override double MaxXValue() 
        {
            double max = base.MaxXValue();
            if (this.UseCustomValues) max = System.Math.Max(max, this.OuterFence3);
            return max;
        } // MaxXValue
		
		
		public override double MinXValue() 
        {
            double min = base.MinXValue();
            // Example: a base minimum of 5 with OuterFence1 at -2 gives -2, while a fence at 8
            // leaves 5.
            if (this.UseCustomValues) min = System.Math.Min(min, this.OuterFence1);
            return min;
        } // MinXValue

        public override string Description
        {
            get { return "Horizontal Box Plot"; }
        } // Description


    } // class

} // namespace
