using System;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
  /// <summary>
  /// A <see cref="TCrossSpectrumAnalyzerEditor">component </see>for editing of the <see cref="TCrossSpectrumAnalyzer">TCrossSpectrumAnalyzer component</see>.
  /// </summary>
  [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(CrossSpectrumAnalyzerDialog), "TCrossSpectrumAnalyzerDialog.bmp")]
  public class CrossSpectrumAnalyzerDialog : CustomSignalDialog
    {
    /// <summary>
    /// Construction.
   /// </summary>
    public CrossSpectrumAnalyzerDialog(): this((System.ComponentModel.Component)null)
      {
      // ---
      Site = null;
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public CrossSpectrumAnalyzerDialog(System.ComponentModel.Component AOwner):
      base(AOwner)
      {
      }

    /// <summary>
    /// Construction.
    /// </summary>
    public CrossSpectrumAnalyzerDialog(System.ComponentModel.IContainer aContainer):
      this()
      {
      // ---
      aContainer.Add(this);
      }

		/// <summary>
		/// Each dialog gets its own tab settings object, starting from the defaults, which designer
		/// serialization fills in as content.
		/// </summary>
		private SpectrumAnalyzerDialogTabs tabsVisible = SpectrumAnalyzerDialogTabs.GetDefault();

    #region Properties
    
    /// <summary>
    /// Defines the <see cref="TCrossSpectrumAnalyzer"/>   for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.DefaultValue(null), 
    System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Category("Data"),System.ComponentModel.Browsable(true),
    System.ComponentModel.Description("Defines the component for which a component editor will be displayed.")]
    public TCrossSpectrumAnalyzer Source
      {
      get {return base.Source as TCrossSpectrumAnalyzer;}
      set {SetSource(value);}
      }

    /// <summary>
    ///Defines the <see cref="TCrossSpectrumAnalyzerList"/>    source component list from which a component is comming for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.DefaultValue(null),
    System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Category("Data"),System.ComponentModel.Browsable(true),
    System.ComponentModel.Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
    public TCrossSpectrumAnalyzerList SourceList
      {
      get {return base.SourceList as TCrossSpectrumAnalyzerList;}
      set {SetSourceList(value);}
      }

    /// <summary>
    /// Defines the Index in component list specifying the component for which a component editor will be displayed.
    /// </summary>
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint), 
    System.ComponentModel.Category("Data"),System.ComponentModel.Browsable(true),
    System.ComponentModel.Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
    public int SourceListIndex
      {
      get {return base.SourceListIndex;}
      set {base.SourceListIndex = value;}
      }

		/// <summary>
		/// Specifies the settings pages in the component editor to be visible.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Behavior"),
		System.ComponentModel.Description("Specifies the settings pages in the component editor to be visible."),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public SpectrumAnalyzerDialogTabs TabsVisible
		{
			get {return tabsVisible;}
			set {tabsVisible = value;}
		}
	  #endregion

    #region Methods
    /// <summary>
    /// Invokes the form.
    /// </summary>
    /// <param name="Modal"> Modal.</param>
    protected internal override void InternalExecute(bool Modal)
      {
      CrossSpectrumAnaForm tForm = EditorForm as CrossSpectrumAnaForm;
			(EditorForm as CrossSpectrumAnaForm).OnParameterUpdate += new EventHandler(DoParameterUpdate);
			// Page visibility is set before UpdateEditor so the editor is loaded with only the
			// chosen pages shown.
			tForm.BasicPageVisible = TabsVisible.Basic;
			tForm.AveragingPageVisible = TabsVisible.Averaging;
			tForm.OrderPageVisible = TabsVisible.Order;
			tForm.PhasePageVisible = TabsVisible.Phase;
			tForm.PeaksPageVisible = TabsVisible.Peaks;
			tForm.InfoPageVisible = TabsVisible.Info;
			tForm.ReportPageVisible = TabsVisible.Report;
			tForm.BandsPageVisible = TabsVisible.Bands;
      // CurrentSource may be null when the list index is out of range; what the form does with
      // null is decided by the form.
      tForm.UpdateEditor(CurrentSource(), true);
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
      return typeof(CrossSpectrumAnaForm);
      }
    #endregion
    }
  }
