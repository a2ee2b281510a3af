using System;

namespace Zalveria.Signal
{
  /// <summary>
  /// A <see cref="SignalInEditor">component </see>for editing of the <see cref="SignalIn">SignalIn component</see>.
  /// </summary>
  [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(SignalInDialog), "TSignalInDialog.bmp")]
  public class SignalInDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public SignalInDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalInDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public SignalInDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

    #region Properties
    
    /// <summary>
    /// Defines the component for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
    System.ComponentModel.DefaultValue(null),
    System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint),
    System.ComponentModel.Description("Defines the component for which a component editor will be displayed.")]
    public SignalIn Source
      {
      // The cast returns null when the base source is a different component type, instead of
      // throwing.
      get {return base.Source as SignalIn;}
      set {base.Source = value;}
      }

    /// <summary>
    /// Defines the source component list from which a component is comming for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Category("Data"), System.ComponentModel.Browsable(true),
    System.ComponentModel.DefaultValue(null), 
    System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
    public SignalInList SourceList
      {
      get {return base.SourceList as SignalInList;}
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
			// The form is wired to forward parameter updates to this dialog's OnParameterUpdate
			// before the editor is loaded, so changes made during loading are reported too.
			SignalInDialogForm sigForm = EditorForm as SignalInDialogForm;
			(EditorForm as SignalInDialogForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
			// CurrentSource resolves either the single source or the chosen list entry, so this
			// may pass null when the index no longer points into the list.
			sigForm.UpdateEditor(CurrentSource(), true);
			// Docking, live display and stay-on-top are applied after the editor content is
			// loaded.
			sigForm.ToggleDock(Docking);
      sigForm.ToggleLive(ShowLive);
      sigForm.ToggleStayOnTop(StayOnTop);
      }

    /// <summary>
    /// Gets the sourceForm component editor form.
    /// </summary>
    protected override Type getFormType()
      {
      return typeof(SignalInDialogForm);
      }

    #endregion
 }
}
