/*
 * Shows the signal tools dialog for Component, cast with as to TSignalGenerator, giving null
 * otherwise.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class SignalGeneratorEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as TSignalGenerator);
        }
    }
}
