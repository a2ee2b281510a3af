using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    /// <summary>
    /// Editor form of a signal component: pages with a property grid each, on the component or on
    /// one of its parts, with OK, Cancel, Update and an Options menu (Live, Continuous, Stay on top).
    /// Changes go straight into the component; in Live mode each one raises OnParameterUpdate and
    /// the component's ParamUpdate, otherwise Update calls ParamUpdate. Cancel restores the settings
    /// the component had when UpdateEditor made the backup. Closing ends the editor session
    /// (EditorActive), raises OnParameterUpdate and calls ParamUpdate.
    /// </summary>
    public class SignalEditorForm : Form
    {
        protected TAnalysis SG;
        internal TAnalysis Backup;
        internal bool CancelChanges;
        private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };
        private readonly Button updateButton = new Button { Text = "Update" };
        private readonly ToolStripMenuItem liveItem = new ToolStripMenuItem("Live") { CheckOnClick = true };
        private readonly ToolStripMenuItem continuousItem = new ToolStripMenuItem("Continuous") { CheckOnClick = true };
        private readonly ToolStripMenuItem stayOnTopItem = new ToolStripMenuItem("Stay on top") { CheckOnClick = true };

        public event EventHandler OnParameterUpdate;

        public SignalEditorForm()
        {
            ClientSize = new Size(420, 460);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Button ok = new Button { Text = "OK" }, cancel = new Button { Text = "Cancel" }, options = new Button { Text = "Options..." };
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { liveItem, continuousItem, new ToolStripSeparator(), stayOnTopItem });
            liveItem.Click += (s, e) => ToggleLive(liveItem.Checked);
            continuousItem.Click += (s, e) => ToggleContinuous(continuousItem.Checked);
            stayOnTopItem.Click += (s, e) => ToggleStayOnTop(stayOnTopItem.Checked);
            ok.Click += (s, e) => Close();
            cancel.Click += (s, e) => { CancelChanges = true; Close(); };
            options.Click += (s, e) => menu.Show(options, 0, options.Height);
            updateButton.Click += (s, e) => SG.ParamUpdate(this);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { updateButton, options, cancel, ok });
            Controls.Add(pages);
            Controls.Add(buttons);
            FormClosed += SignalEditorForm_FormClosed;
        }

        /// <summary>The pages to show: caption and the object its property grid edits.</summary>
        protected virtual IEnumerable<KeyValuePair<string, object>> Pages()
        {
            yield return new KeyValuePair<string, object>("Settings", SG);
        }

        /// <summary>
        /// Shows the pages of Source. With CreateBackup (when the editor opens) a copy of its
        /// settings is kept for Cancel.
        /// </summary>
        public void UpdateEditor(TMtxComponent Source, bool CreateBackup)
        {
            SG = (TAnalysis)Source;
            if (CreateBackup)
            {
                Backup = (TAnalysis)Source.GetType().GetConstructor(new[] { typeof(Component) }).Invoke(new object[] { this });
                Backup.Assign(SG);
            }
            pages.TabPages.Clear();
            foreach (KeyValuePair<string, object> p in Pages())
            {
                TabPage page = new TabPage(p.Key);
                pages.TabPages.Add(page);
                // A page given as a control (FIRDesignForm's band table) is shown as it is.
                if (p.Value is Control) { page.Controls.Add((Control)p.Value); continue; }
                // Alphabetical, set before the object: Mono's categorized grid puts a property whose
                // category is also a property's name (Length, of category Data) under that property.
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Alphabetical, SelectedObject = p.Value };
                grid.PropertyValueChanged += (s, e) => UpdateComp();
                page.Controls.Add(grid);
            }
            continuousItem.Checked = SG.Continuous;
        }

        internal void UpdateComp()
        {
            if (liveItem.Checked)
            {
                OnParameterUpdate?.Invoke(SG, EventArgs.Empty);
                SG.ParamUpdate(this);
            }
        }

        public void ToggleContinuous(bool Value)
        {
            continuousItem.Checked = Value;
            SG.Continuous = Value;
        }

        /// <summary>In Live mode every change recomputes, so the Update button is hidden.</summary>
        public void ToggleLive(bool Value)
        {
            liveItem.Checked = Value;
            updateButton.Visible = !Value;
        }

        public void ToggleStayOnTop(bool Value)
        {
            stayOnTopItem.Checked = Value;
            TopMost = Value;
        }

        private void SignalEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DialogResult = CancelChanges ? DialogResult.Cancel : DialogResult.OK;
            if (CancelChanges) SG.Assign(Backup);
            SG.EditorActive = false;
            OnParameterUpdate?.Invoke(SG, EventArgs.Empty);
            SG.ParamUpdate(this);
        }
    }

    /// <summary>
    /// Editor of a TSignalFilter (SignalFilterDialog): its settings, and on the page Bands the bands
    /// of the current template (Filters.Template), one row each, read again when the page is shown.
    /// An edited band goes into the template, and the filter is designed again from it (Live, Update
    /// or OK).
    /// </summary>
    public class FIRDesignForm : SignalEditorForm
    {
        private readonly DataGridView bands = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public FIRDesignForm()
        {
            Text = "Filter design";
            bands.CellValueChanged += (s, e) => UpdateComp();
            bands.VisibleChanged += (s, e) => ShowBands();
        }

        protected override IEnumerable<KeyValuePair<string, object>> Pages()
        {
            ShowBands();
            return new[] { new KeyValuePair<string, object>("Settings", SG), new KeyValuePair<string, object>("Bands", bands) };
        }

        private void ShowBands()
        {
            TBandFilterList t = ((TSignalFilter)SG).Filters.Template;
            List<Band> rows = new List<Band>();
            for (int i = 0; i < t.Count; i++) rows.Add(new Band { B = t[i] });
            bands.DataSource = rows;
        }

        /// <summary>A band of the template as a row of the table: edges, gain (0 = stop band), attenuation or ripple (dB).</summary>
        internal class Band
        {
            internal TBandFilterRecord B;

            public float BandStart { get { return B.BandStart; } set { B.BandStart = value; } }
            public float BandEnd { get { return B.BandEnd; } set { B.BandEnd = value; } }
            public float Gain { get { return B.Gain; } set { B.Gain = value; } }
            public float AttRipple { get { return B.AttRipple; } set { B.AttRipple = value; } }
        }
    }

    /// <summary>Editor of a TSignalAnalyzer (SignalAnalyzerDialog).</summary>
    public class TimeAnaForm : SignalEditorForm
    {
        public TimeAnaForm() { Text = "Time signal analysis"; }
    }

    /// <summary>Editor of a TSignalRead (SignalReadDialog).</summary>
    public class FileReadDialogForm : SignalEditorForm
    {
        public FileReadDialogForm() { Text = "Signal file reader"; }
    }

    /// <summary>
    /// Editor of a spectrum analyzer (SpectrumAnalyzerDialog): the pages Basic, Averaging, Order,
    /// Phase, Peaks, Info, Report and Bands, each shown when its *PageVisible is set before UpdateEditor.
    /// </summary>
    public class SpectrumAnaForm : SignalEditorForm
    {
        public SpectrumAnaForm() { Text = "Spectrum analysis"; }

        public bool BasicPageVisible { get; set; } = true;
        public bool AveragingPageVisible { get; set; } = true;
        public bool OrderPageVisible { get; set; } = true;
        public bool PhasePageVisible { get; set; } = true;
        public bool PeaksPageVisible { get; set; } = true;
        public bool InfoPageVisible { get; set; } = true;
        public bool ReportPageVisible { get; set; } = true;
        public bool BandsPageVisible { get; set; } = true;

        protected override IEnumerable<KeyValuePair<string, object>> Pages()
        {
            TStaticSpectrumAnalyzer s = (TStaticSpectrumAnalyzer)SG;
            TSpectrumAnalyzer a = SG as TSpectrumAnalyzer;
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
            if (BasicPageVisible) list.Add(new KeyValuePair<string, object>("Basic", s));
            if (AveragingPageVisible && a != null) list.Add(new KeyValuePair<string, object>("Averaging", a.Stats));
            if (OrderPageVisible) list.Add(new KeyValuePair<string, object>("Order", s.Peaks.NormalizedFreq));
            if (PhasePageVisible && a != null) list.Add(new KeyValuePair<string, object>("Phase", new PhaseSettings(a)));
            if (PeaksPageVisible) list.Add(new KeyValuePair<string, object>("Peaks", s.Peaks));
            if (InfoPageVisible) list.Add(new KeyValuePair<string, object>("Info", s.Descriptor));
            if (ReportPageVisible) list.Add(new KeyValuePair<string, object>("Report", s.Report));
            if (BandsPageVisible) list.Add(new KeyValuePair<string, object>("Bands", s.Bands));
            return list;
        }

        /// <summary>The phase settings of a spectrum analyzer (its Phase page).</summary>
        internal class PhaseSettings
        {
            private readonly TSpectrumAnalyzer a;

            public PhaseSettings(TSpectrumAnalyzer Analyzer) { a = Analyzer; }

            public TPhaseMode PhaseMode { get { return a.PhaseMode; } set { a.PhaseMode = value; } }
            public TPhaseUnits PhaseUnits { get { return a.PhaseUnits; } set { a.PhaseUnits = value; } }
            public TPhaseRange PhaseRange { get { return a.PhaseRange; } set { a.PhaseRange = value; } }
            public bool UnwrapPhase { get { return a.UnwrapPhase; } set { a.UnwrapPhase = value; } }
            public TRunningPhase RunningPhase { get { return a.RunningPhase; } set { a.RunningPhase = value; } }
        }
    }

    /// <summary>Editor of a TCrossSpectrumAnalyzer (CrossSpectrumAnalyzerDialog), with the pages of SpectrumAnaForm.</summary>
    public class CrossSpectrumAnaForm : SpectrumAnaForm
    {
        public CrossSpectrumAnaForm() { Text = "Cross spectrum analysis"; }
    }
}
