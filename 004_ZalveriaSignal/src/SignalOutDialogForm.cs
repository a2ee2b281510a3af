namespace Zalveria.Signal
{
    /// <summary>Editor of a SignalOut (SignalOutDialog): its playback settings on a property grid.</summary>
    public class SignalOutDialogForm : SignalEditorForm
    {
        public SignalOutDialogForm() { Text = "Sound card output"; }
    }
}
