using System.ComponentModel;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Designer converter of TAnalysis.Input: offers the analysis components of the design surface
    /// by name (as ReferenceConverter does), leaving out the component being edited, which cannot
    /// be its own input.
    /// </summary>
    public class TAnalysisInputConverter : ReferenceConverter
    {
        public TAnalysisInputConverter() : base(typeof(TAnalysis))
        {
        }

        protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
        {
            return context == null || !object.ReferenceEquals(value, context.Instance);
        }
    }
}
