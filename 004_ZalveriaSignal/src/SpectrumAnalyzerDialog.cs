/*
 * Provides a spectrum-analyzer editor dialog together with a small options object that chooses
 * which settings pages the editor shows. SpectrumAnalyzerDialogTabs holds eight page flags, and
 * the property grid edits it as an expandable sub-object. When the dialog executes, it copies each
 * flag onto the matching page-visibility property of SpectrumAnaForm. Only after that does it load
 * the current source and apply the live and stay-on-top options. Unlike the generator and read
 * dialogs, it does not pass a continuous flag to the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    /// <summary>
    /// ExpandableObjectConverter lets the property grid unfold the eight flags under the
    /// TabsVisible entry.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class SpectrumAnalyzerDialogTabs
    {
        /// <summary>
        /// Gives the collapsed grid row a fixed caption in place of the type name.
        /// </summary>
        public override string ToString()
        {
            return "(Tabs)";
        }


        /// <summary>
        /// Parameters are taken in alphabetical order (averaging, bands, basic, info, order, peaks,
        /// phase, report), which is not the order in which InternalExecute applies them.
        /// </summary>
        public SpectrumAnalyzerDialogTabs(bool averaging, bool bands, bool basic, bool info, bool order, bool peaks, bool phase, bool report)
        {
            this.averaging = averaging;
            this.bands = bands;
            this.basic = basic;
            this.info = info;
            this.order = order;
            this.peaks = peaks;
            this.phase = phase;
            this.report = report;
        }


        private bool averaging;
        private bool bands;
        private bool basic;
        private bool info;
        private bool order;
        private bool peaks;
        private bool phase;
        private bool report;

        /// <summary>
        /// Every flag is true here, which matches the DefaultValue(true) on each property. A fresh
        /// dialog therefore shows all eight pages.
        /// </summary>
        public static SpectrumAnalyzerDialogTabs GetDefault()
        {
            return new SpectrumAnalyzerDialogTabs(true, true, true, true, true, true, true, true);
        }


        [DefaultValue(true), Description("If True, the dialog will show the averaging settings panel."), Category("Behavior")]
        public bool Averaging
        {
            get { return averaging; }
            set { averaging = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the RMS bands settings panel."), Category("Behavior")]
        public bool Bands
        {
            get { return bands; }
            set { bands = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the basic settings panel."), Category("Behavior")]
        public bool Basic
        {
            get { return basic; }
            set { basic = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the info settings panel."), Category("Behavior")]
        public bool Info
        {
            get { return info; }
            set { info = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the order settings panel."), Category("Behavior")]
        public bool Order
        {
            get { return order; }
            set { order = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the peaks settings panel."), Category("Behavior")]
        public bool Peaks
        {
            get { return peaks; }
            set { peaks = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the phase settings panel."), Category("Behavior")]
        public bool Phase
        {
            get { return phase; }
            set { phase = value; }
        }


        [DefaultValue(true), Description("If True, the dialog will show the report settings panel."), Category("Behavior")]
        public bool Report
        {
            get { return report; }
            set { report = value; }
        }
    }


    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(SpectrumAnalyzerDialog), "TSpectrumAnalyzerDialog.bmp")]
    public class SpectrumAnalyzerDialog : CustomSignalDialog
    {
        public SpectrumAnalyzerDialog()
            : this((Component)null)
        {
            Site = null;            
        }


        /// <summary>
        /// Each dialog starts with its own all-true instance from GetDefault, so flags edited on
        /// one dialog do not affect another.
        /// </summary>
        private SpectrumAnalyzerDialogTabs tabsVisible = SpectrumAnalyzerDialogTabs.GetDefault();


        public SpectrumAnalyzerDialog(Component AOwner)
            : base(AOwner)
        {
        }


        public SpectrumAnalyzerDialog(IContainer aContainer)
            : this()
        {
            aContainer.Add(this);
        }

        /// <summary>
        /// EditorForm must be a SpectrumAnaForm, as returned by getFormType.
        /// </summary>
        protected internal override void InternalExecute(bool Modal)
        {
            var formRef = EditorForm as SpectrumAnaForm;

            (EditorForm as SpectrumAnaForm).OnParameterUpdate += DoParameterUpdate;

            // The page visibility is set before UpdateEditor loads the source, so the editor is
            // filled with its final page set already in place. Each flag maps to the page property
            // of the same name, e.g. Bands to BandsPageVisible.
            formRef.BasicPageVisible = TabsVisible.Basic;
            formRef.AveragingPageVisible = TabsVisible.Averaging;
            formRef.OrderPageVisible = TabsVisible.Order;
            formRef.PhasePageVisible = TabsVisible.Phase;
            formRef.PeaksPageVisible = TabsVisible.Peaks;
            formRef.InfoPageVisible = TabsVisible.Info;
            formRef.ReportPageVisible = TabsVisible.Report;
            formRef.BandsPageVisible = TabsVisible.Bands;

            // CurrentSource() is passed straight in here, with no TSignal cast, because no
            // continuous flag is read in this dialog.
            formRef.UpdateEditor(CurrentSource(), true);
            formRef.ToggleLive(ShowLive);
            formRef.ToggleStayOnTop(StayOnTop);
        }


        public bool stored_Source()
        {
            return StoredCheck();
        }

        protected override Type getFormType()
        {
            // This type must agree with the SpectrumAnaForm cast in InternalExecute.
            return typeof(SpectrumAnaForm);
        }

        #region Properties

        [Browsable(true)]
        [Category("Data"), Description("Defines the component for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSpectrumAnalyzer Source
        {
            // Returns null if the base source is some other component type.
            get { return base.Source as TSpectrumAnalyzer; }
            set 
            { 
                base.Source = value; 
            }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the source component list from which a component is comming for which a component editor will be displayed.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public TSpectrumAnalyzerList SourceList
        {
            get { return base.SourceList as TSpectrumAnalyzerList; }
            set { base.SourceList = value; }
        }

        [Browsable(true)]
        [Category("Data"), Description("Defines the Index in component list specifying the component for which a component editor will be displayed.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int SourceListIndex
        {
            get { return base.SourceListIndex; }
            set { base.SourceListIndex = value; }
        }

        /// <summary>
        /// Content serialization makes the designer write out the individual flag properties of the
        /// existing object rather than assigning a new one.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior"), Description("Specifies the settings pages in the component editor to be visible.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SpectrumAnalyzerDialogTabs TabsVisible
        {
            get { return tabsVisible; }
            // The setter replaces the whole object. InternalExecute reads its flags on every
            // execution, so later changes take effect the next time the dialog runs.
            set { tabsVisible = value; }
        }


        #endregion
    }
}
