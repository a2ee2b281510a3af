using System.Windows.Forms;

namespace Zalveria.Signal
{
    /// <summary>
    /// Editor of a SignalIn (SignalInDialog): its recording settings on a property grid. With
    /// docking the form stands at the right edge of its screen's working area, full height.
    /// </summary>
    public class SignalInDialogForm : SignalEditorForm
    {
        public SignalInDialogForm() { Text = "Sound card input"; }

        public void ToggleDock(bool Value)
        {
            if (!Value || !TopLevel) return;
            StartPosition = FormStartPosition.Manual;
            System.Drawing.Rectangle a = Screen.FromControl(this).WorkingArea;
            Bounds = new System.Drawing.Rectangle(a.Right - Width, a.Top, Width, a.Height);
        }
    }
}
