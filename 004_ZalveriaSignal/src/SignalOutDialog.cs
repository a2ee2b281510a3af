using System;

namespace Zalveria.Signal
{
  /// <summary>
  /// A <see cref="SignalOutEditor">component </see>for editing of the <see cref="SignalOut">SignalOut component</see>.
  /// </summary>
  [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(SignalOutDialog), "TSignalOutDialog.bmp")]
  public class SignalOutDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public SignalOutDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalOutDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalOutDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

    #region Properties
    
    /// <summary>
    /// Defines the <see cref="SignalOut"/>  for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
    System.ComponentModel.DefaultValue(null), System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
    System.ComponentModel.Description("Defines the component for which a component editor will be displayed.")]
    public SignalOut Source
      {
      get {return base.Source as SignalOut;}
      // Goes through SetSource directly, which keeps the single source and the source list
      // mutually exclusive.
      set {SetSource(value);}
      }


	  /// <summary>
	  /// Defines the <see cref="SignalOutList"/>   source component list from which a component is comming for which a component editor will be displayed.
	  /// </summary>
	  [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
	  System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
	  System.ComponentModel.DefaultValue(null), 
	  System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
	  public SignalOutList SourceList
	  {
		  get {return base.SourceList as SignalOutList;}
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
    /// Invokes the form.
    /// </summary>
    /// <param name="Modal"> Modal.</param>
    protected internal override void InternalExecute(bool Modal)
      {
			SignalOutDialogForm sigoutForm = EditorForm as SignalOutDialogForm;
			(EditorForm as SignalOutDialogForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
			// Unlike the input dialog, only stay-on-top is applied; docking and live display are
			// not passed to this form.
			sigoutForm.UpdateEditor(CurrentSource(), true);
      sigoutForm.ToggleStayOnTop(StayOnTop);
      }

    /// <summary>
    /// This overload narrows the accepted type to SignalOutList and then uses the shared list
    /// logic.
    /// </summary>
    internal void SetSourceList(SignalOutList Value)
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
      return typeof(SignalOutDialogForm);
      }

    #endregion
    }
  }
