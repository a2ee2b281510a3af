/*
 * Shows the signal tools dialog for Component, cast with as to TSignalRead, giving null otherwise.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class SignalReadEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as TSignalRead);
        }
    }
}
