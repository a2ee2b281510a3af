/*
 * Shows the signal tools dialog for Component, cast with as to TSignalFilter, giving null
 * otherwise.
 */
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class SignalFilterEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as TSignalFilter);
        }
    }
}
