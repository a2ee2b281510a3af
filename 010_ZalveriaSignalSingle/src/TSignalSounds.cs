using System.ComponentModel;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The named templates of a signal generator (TSignalGenerator.Sounds); Template is the
    /// formula being edited and evaluated, a list of TFuncSignalRecord lines.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TSignalSounds : TStreamTemplates
    {
        public TSignalSounds(Component AOwner) : base(AOwner)
        {
        }

        protected override TStreamedList GetStreamedTemplate()
        {
            return new TFuncSignalList();
        }

        [Browsable(false)]
        public new TFuncSignalList Template
        {
            get { return (TFuncSignalList)base.Template; }
        }
    }
}
