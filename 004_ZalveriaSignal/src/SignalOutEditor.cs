/*
 * Shows the signal tools dialog for Component, cast with as to SignalOut, giving null otherwise.
 */
using Zalveria.Signal;

namespace Zalveria.Signal
{
    public class SignalOutEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            SignalToolsDialogs.ShowDialog(Component as SignalOut);
        }
    }
}
