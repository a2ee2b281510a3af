/*
 * Vertical box-plot series built on CustomBoxPlot. Both X bounds return Position, so the series
 * occupies a single X value. When UseCustomValues is set, MinYValue and MaxYValue widen to take in
 * OuterFence1 and OuterFence3, so axis scaling includes those fences.
 */
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Zalveria.Stats.Tee
{
    /// <summary>
    /// Summary description for BoxPlot.
    /// </summary>
    public class BoxPlot : CustomBoxPlot
    {

        public BoxPlot() : this(null)
        {
        } // constructor

        public BoxPlot(Chart c) : base(c)
        {
        } // constructor


        public override double MaxXValue()
        {
            return this.Position;
        } // MaxXValue

        public override double MinXValue()
        {
            return this.Position;
        } // MinXValue

        public override double MaxYValue()
        {
            double max = base.MaxYValue();
            // Example: a base maximum of 40 with OuterFence3 at 52 gives 52, while a fence of 30
            // leaves 40.
            if (this.UseCustomValues) max = System.Math.Max(max, this.OuterFence3);
            return max;
        } // MaxYValue


        public override double MinYValue()
        {
            double min = base.MinYValue();
            if (this.UseCustomValues) min = System.Math.Min(min, this.OuterFence1);
            return min;
        } // MinYValue


        public override string Description
        {
            get { return "Box Plot"; }
        } // Description

    } // class


} // namespace
