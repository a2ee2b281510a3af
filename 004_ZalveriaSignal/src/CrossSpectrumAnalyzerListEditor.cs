/*
 * Shows the signal tools dialog for the selected list item, cast to TCrossSpectrumAnalyzer, and
 * does nothing when ComponentItem() returns null.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class CrossSpectrumAnalyzerListEditor : WinformEditableEditorList
    {
        public override void DisplayDialog()
        {
            if (ComponentItem() != null)
            {
                SignalToolsDialogs.ShowDialog(ComponentItem() as TCrossSpectrumAnalyzer);
            }
        }
    }
}
