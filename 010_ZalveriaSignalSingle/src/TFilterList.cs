using System.ComponentModel;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The named band templates of a filter (TSignalFilter.Filters); Template is the band list the
    /// filter is designed from.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TFilterList : TStreamTemplates
    {
        public TFilterList(Component AOwner) : base(AOwner)
        {
        }

        protected override TStreamedList GetStreamedTemplate()
        {
            return new TBandFilterList();
        }

        [Browsable(false)]
        public new TBandFilterList Template
        {
            get { return (TBandFilterList)base.Template; }
        }
    }
}
