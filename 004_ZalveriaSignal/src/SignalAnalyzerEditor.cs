/*
 * Shows the signal tools dialog for Component, cast with as to TSignalAnalyzer, giving null
 * otherwise.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class SignalAnalyzerEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as TSignalAnalyzer);
        }
    }
}
