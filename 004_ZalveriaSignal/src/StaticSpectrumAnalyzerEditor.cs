using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    /// <summary>
    /// Designer named by TStaticSpectrumAnalyzer: its descendants without a designer of their own
    /// (e.g. TSpectrogram) are edited in the spectrum analyzer dialog.
    /// </summary>
    public class StaticSpectrumAnalyzerEditor : WinformEditableEditor
    {
        public override void DisplayDialog()
        {
            MtxDialog aDialog = new SpectrumAnalyzerDialog((System.ComponentModel.Component)null);
            try
            {
                aDialog.Source = Component as TStaticSpectrumAnalyzer;
                aDialog.ExecuteModal();
            }
            finally
            {
                aDialog.Destroy();
            }
        }
    }
}
