using System;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
  /// <summary>
  /// A <see cref="TBiSpectrumAnalyzerEditor">component </see>for editing of the <see cref="TBiSpectrumAnalyzer">TBiSpectrumAnalyzer component</see>.
  /// </summary>
  [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(BiSpectrumAnalyzerDialog), "TBiSpectrumAnalyzerDialog.bmp")]
  public class BiSpectrumAnalyzerDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public BiSpectrumAnalyzerDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public BiSpectrumAnalyzerDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public BiSpectrumAnalyzerDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

    #region Properties

	  /// <summary>
	  /// Defines the <see cref="TBiSpectrumAnalyzer"/>  for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
	  System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
	  System.ComponentModel.Description("Defines the component for which a component editor will be displayed."),
	  System.ComponentModel.DefaultValue(null)]
	  public TBiSpectrumAnalyzer Source
	  {
		  get {return base.Source as TBiSpectrumAnalyzer;}
		  // Assigning through base.Source still reaches the overridden SetSource, so a list set
		  // earlier is dropped.
		  set {base.Source = value;}
	  }
    
	  /// <summary>
	  /// Defines the <see cref="TBiSpectrumAnalyzerList"/>   source component list from which a component is comming for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
	  System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
	  System.ComponentModel.DefaultValue(null), 
	  System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
	  public TBiSpectrumAnalyzerList SourceList
	  {
		  get {return base.SourceList as TBiSpectrumAnalyzerList;}
		  set {base.SourceList = value;}
	  }

    /// <summary>
    /// Defines the Index in component list specifying the component for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.Category("Data"), System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Browsable(true), System.ComponentModel.Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
    public int SourceListIndex
      {
      get {return base.SourceListIndex;}
      set {base.SourceListIndex = value;}
      }
    #endregion

    #region Methods
    /// <summary>
    /// Invokes the form.
    /// </summary>
    /// <param name="Modal"> Modal.</param>
    protected internal override void InternalExecute(bool Modal)
      {
      BiSpectrumAnaForm tForm = EditorForm as BiSpectrumAnaForm;
			(EditorForm as BiSpectrumAnaForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
			// No continuous toggle is applied for this form; only the live and stay-on-top states
			// follow the load.
			tForm.UpdateEditor(CurrentSource(), true);
      tForm.ToggleLive(ShowLive);
      tForm.ToggleStayOnTop(StayOnTop);
      }

    /// <summary>
    /// Gets the sourceForm component editor form.
    /// </summary>
    protected override Type getFormType()
      {
      return typeof(BiSpectrumAnaForm);
      }
    #endregion
    }
  }
