using System;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
/// <summary>
/// A <see cref="TSignalFilterEditor">component </see>for editing of the <see cref="TSignalFilter">TSignalFilter component</see>.
/// </summary>
 [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(SignalFilterDialog), "TSignalFilterDialog.bmp")]
  public class SignalFilterDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public SignalFilterDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalFilterDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalFilterDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

    #region Properties
    
    /// <summary>
    /// Defines the <see cref="TSignalFilter"/>  for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.DefaultValue(null),System.ComponentModel.Browsable(true),
    System.ComponentModel.Description("Defines the component for which a component editor will be displayed."),
    System.ComponentModel.Category("Data"), System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
    public TSignalFilter Source
     {
      get {return base.Source as TSignalFilter;}
      set {SetSource(value);}
     }

	  /// <summary>
	  /// Defines the <see cref="TSignalFilterList"/>   source component list from which a component is comming for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.DefaultValue(null), System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
	  System.ComponentModel.Browsable(true), System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed."),
	  System.ComponentModel.Category("Data")]
	  public TSignalFilterList SourceList
	  {
		  get {return base.SourceList as TSignalFilterList;}
		  set {SetSourceList(value);}
	  }
    /// <summary>
    /// Defines the Index in component list specifying the component for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.Browsable(true), System.ComponentModel.Description("Defines the Index in component list specifying the component for which a component editor will be displayed."),
    System.ComponentModel.Category("Data"), System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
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
      FIRDesignForm tForm = EditorForm as FIRDesignForm;
      (EditorForm as FIRDesignForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
      // The editor content is loaded before the continuous, live and stay-on-top states are
      // applied.
      tForm.UpdateEditor(CurrentSource(), true);
      // As with the signal analyzer, this reads Continuous through a TSignal cast, so
      // CurrentSource must be a non-null TSignal when the dialog runs.
      tForm.ToggleContinuous((CurrentSource() as TSignal).Continuous);
      tForm.ToggleLive(ShowLive);
      tForm.ToggleStayOnTop(StayOnTop);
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
      return typeof(FIRDesignForm);
      }
    #endregion
    }
  }
