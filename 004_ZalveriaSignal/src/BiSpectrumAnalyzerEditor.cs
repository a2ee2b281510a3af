/*
 * Shows the signal tools dialog for Component, cast with as to TBiSpectrumAnalyzer, which yields
 * null for other types.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class BiSpectrumAnalyzerEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as TBiSpectrumAnalyzer);
        }
    }
}
