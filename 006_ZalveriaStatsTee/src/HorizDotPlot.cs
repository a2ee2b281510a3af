/*
 * Horizontal dot plot: the constructor turns the series horizontal and clears iVertical so
 * CustomDotPlot lays its box and dots along X, and both Y bounds return the position so the plot
 * sits on one Y value.
 */
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace Zalveria.Stats.Tee
{
    /// <summary>
    /// Summary description for HorizDotPlot.
    /// </summary>
    public class HorizDotPlot : CustomDotPlot
    {
        public HorizDotPlot() : this(null)
        {
        }

        public HorizDotPlot(Steema.TeeChart.Chart c) : base(c)
        {
            this.SetHorizontal();
            this.iVertical = false;
        }

        public override double MaxYValue()
        {
            return base.dPosition;
        }

        public override double MinYValue()
        {
            return base.dPosition;
        }

    }
} // namespace
