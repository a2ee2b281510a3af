/*
 * Shows the signal tools dialog for Component, cast with as to SignalIn, giving null otherwise.
 */
using Zalveria.Signal;

namespace Zalveria.Signal
{
    public class SignalInEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as SignalIn);
        }
    }
}
