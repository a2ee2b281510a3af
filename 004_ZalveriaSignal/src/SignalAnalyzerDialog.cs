using System;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
  /// <summary>
  /// A <see cref="TSignalAnalyzerEditor">component </see>for editing of the <see cref="TSignalAnalyzer">TSignalAnalyzer component</see>.
  /// </summary>
  [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(SignalAnalyzerDialog), "TSignalAnalyzerDialog.bmp")]
  public class SignalAnalyzerDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public SignalAnalyzerDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalAnalyzerDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalAnalyzerDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

    #region Properties

	  /// <summary>
	  /// Defines the <see cref="TSignalAnalyzer"/>  for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
	  System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
	  System.ComponentModel.DefaultValue(null), 
	  System.ComponentModel.Description("Defines the component for which a component editor will be displayed.")]
	  public TSignalAnalyzer Source
	  {
		  // GetSource here is the typed helper below, which hides the base GetSource; it casts
		  // base.Source and gives null for other component types.
		  get {return GetSource();}
		  set {SetSource(value);}
	  }
    
	  /// <summary>
	  /// Defines the <see cref="TSignalAnalyzerList"/>   source component list from which a component is comming for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
	  System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
	  System.ComponentModel.DefaultValue(null), 
	  System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
	  public TSignalAnalyzerList SourceList
	  {
		  get {return GetSourceList();}
		  set {SetSourceList(value);}
	  }

    /// <summary>
    /// Defines the Index in component list specifying the component for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
    System.ComponentModel.Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
    public int SourceListIndex
      {
      get {return base.SourceListIndex;}
      set {base.SourceListIndex = value;}
      }
    #endregion

    #region Methods
    /// <summary>
    /// Gets the Source property.
    /// </summary>
    protected internal TSignalAnalyzer GetSource()
      {
      return base.Source as TSignalAnalyzer;
      }

    /// <summary>
    /// Gets the sourceList property.
    /// </summary>
    protected internal TSignalAnalyzerList GetSourceList()
      {
      // The cast gives null when the base list is not a TSignalAnalyzerList.
      return base.SourceList as TSignalAnalyzerList;
      }

    /// <summary>
    /// Invokes the form.
    /// </summary>
    /// <param name="Modal"> Modal.</param>
    protected internal override void InternalExecute(bool Modal)
      {
      TimeAnaForm tForm = EditorForm as TimeAnaForm;
      (EditorForm as TimeAnaForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
      tForm.UpdateEditor(CurrentSource(), true);
      // The current source is cast to TSignal to read Continuous, so a null source or a
      // non-TSignal component throws here.
      tForm.ToggleContinuous((CurrentSource() as TSignal).Continuous);
      tForm.ToggleLive(ShowLive);
      tForm.ToggleStayOnTop(StayOnTop);
      }

    /// <summary>
    /// Sets the Source property.
    /// </summary>
    protected internal void SetSource(TSignalAnalyzer Value)
      {
      // The base call clears any source list when a non-null analyzer is set.
      base.SetSource(Value);
      }

    /// <summary>
    /// Sets the sourceList property.
    /// </summary>
    protected internal void SetSourceList(TSignalAnalyzerList Value)
      {
      base.SetSourceList(Value);
      }

    /// <summary>
    /// Determines the Source property has to be serialized.
    /// </summary>
    public bool stored_Source()
      {
      // ---
      return StoredCheck();
      }

    /// <summary>
    /// Gets the sourceForm component editor form.
    /// </summary>
    protected override Type getFormType()
      {
      return typeof(TimeAnaForm);
      }
    #endregion
    }
  }
