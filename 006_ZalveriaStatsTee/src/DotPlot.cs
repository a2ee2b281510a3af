using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace Zalveria.Stats.Tee
{
    /// <summary>
    /// Summary description for DotPlot.
    /// </summary>
    public class DotPlot : CustomDotPlot
    {

        public DotPlot() : this(null)
        {
        } // constructor

        public DotPlot(Steema.TeeChart.Chart c) : base(c)
        {
        } // constructor


        /// <summary>
        /// The plot sits at its position on the X axis, so the X range is that single value.
        /// </summary>
        public override double MaxXValue()
        {
            return base.dPosition;
        } // MaxXValue

        public override double MinXValue()
        {
            return base.dPosition;
        } // MinXValue

    } // class

} // namespace
