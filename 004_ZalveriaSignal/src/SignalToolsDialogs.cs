using Zalveria.Signal.Single;
namespace Zalveria.Signal
{
	/// <summary>
	/// Provides static methods for showing specific Components editors.
	/// </summary>
	public sealed class SignalToolsDialogs
	{
    /// <summary>
		/// Present a <see cref="SignalIn"/> editor.
    /// </summary>
    public static void ShowDialog(SignalIn Component)
      {SignalInDialog aDialog = new SignalInDialog((System.ComponentModel.Component)null);
      // The try/finally makes sure the dialog is destroyed even when the editor throws, so no
      // dialog outlives the call.
      try
        {
        // Assigning the single component routes through SetSource, which also detaches any source
        // list, so the editor shows exactly this component.
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="SignalOut"/> editor.
    /// </summary>
    public static void ShowDialog(SignalOut Component)
      {SignalOutDialog aDialog = new SignalOutDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TSignalAnalyzer"/> editor.
    /// </summary>
    public static void ShowDialog(TSignalAnalyzer Component)
      {SignalAnalyzerDialog aDialog = new SignalAnalyzerDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TBiSpectrumAnalyzer"/> editor.
    /// </summary>
    public static void ShowDialog(TBiSpectrumAnalyzer Component)
      {BiSpectrumAnalyzerDialog aDialog = new BiSpectrumAnalyzerDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TCrossSpectrumAnalyzer"/> editor.
    /// </summary>
    public static void ShowDialog(TCrossSpectrumAnalyzer Component)
      {CrossSpectrumAnalyzerDialog aDialog = new CrossSpectrumAnalyzerDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TSignalRead"/> editor.
    /// </summary>
    public static void ShowDialog(TSignalRead Component)
      {SignalReadDialog aDialog = new SignalReadDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TSignalFilter"/> editor.
    /// </summary>
    public static void ShowDialog(TSignalFilter Component)
      {SignalFilterDialog aDialog = new SignalFilterDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TSignalGenerator"/> editor.
    /// </summary>
    public static void ShowDialog(TSignalGenerator Component)
      {
      // Every overload creates a dialog with no owner, edits the given component modally, and
      // always releases the dialog afterwards; the pattern is the same for each component type.
      SignalGeneratorDialog aDialog = new SignalGeneratorDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }

    /// <summary>
    /// Present a <see cref="TSpectrumAnalyzer"/> editor.
    /// </summary>
    public static void ShowDialog(TSpectrumAnalyzer Component)
      {SpectrumAnalyzerDialog aDialog = new SpectrumAnalyzerDialog((System.ComponentModel.Component)null);
      try
        {
        aDialog.Source = Component;
        aDialog.ExecuteModal();
        }
      finally
        {
        aDialog.Destroy();
        }
      }
   }
  }
