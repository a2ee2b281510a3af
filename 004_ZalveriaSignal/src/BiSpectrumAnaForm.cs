/*
 * Edits the settings of a TBiSpectrumAnalyzer held in SG. Each control's change handler writes its
 * value into one of SG's parts (Peaks, Stats, Report, Bands, BiAnalyzer) and most then call
 * UpdateComp. UpdateComp pushes the parameters through SG.ParamUpdate, and raises
 * OnParameterUpdate with SG as sender, only while Live is checked and bandsBox.AutoUpdate is true;
 * otherwise the Update button pushes them by hand. Band edits go through startTransEdit_Leave in
 * three steps: bandsBox_OnLineDefinition writes the edits into the selected TBandRecord,
 * UpdateComp runs, and bandsBox_OnUpdateEdits reloads the edits with the clamped values.
 * UpdateDisplay sets UpdatingDisplay around the band grid redraw, which stops
 * bandsBox_OnUpdateEdits from rewriting the edit boxes during that redraw. SG is dereferenced
 * without null checks, so it has to be assigned before any handler that reaches it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public partial class BiSpectrumAnaForm : Form
    {
        #region Private data members

        internal TBiSpectrumAnalyzer Backup;
        /// <summary>
        /// Set to true only by the Cancel button before closing. The OK button closes without
        /// touching it, and that is the only difference between the two buttons here.
        /// </summary>
        internal bool CancelChanges;
        /// <summary>
        /// Numeric format string used by bandsBox_OnUpdateEdits for the RMS column of the band
        /// grid. It defaults to "0.000" and is changed by double-clicking the grid.
        /// </summary>
        internal string FFormatFloatRMS;
        /// <summary>
        /// Backing delegate for OnParameterUpdate. It is null while nobody is subscribed, which is
        /// why UpdateComp tests it before invoking.
        /// </summary>
        private EventHandler d;
        /// <summary>
        /// True only while UpdateDisplay redraws bandsBox. bandsBox_OnUpdateEdits then refreshes
        /// the row text but leaves the band edit boxes untouched.
        /// </summary>
        internal bool UpdatingDisplay;

        #endregion


        #region Properties


        [Browsable(false)]
        public event EventHandler OnParameterUpdate
        {
            // Delegate.Combine and Remove build and shrink the multicast chain by hand. Removing
            // the last handler leaves d null.
            add { d = (EventHandler)System.Delegate.Combine(d, value); }
            remove { d = (EventHandler)System.Delegate.Remove(d, value); }
        }

        [Browsable(true)]
        public string FormatFloatRMS
        {
            get
            {
                return FFormatFloatRMS;
            }
            set
            {
                FFormatFloatRMS = value;
            }
        }

        /// <summary>
        /// The analyzer every handler reads and writes. It is public and is never checked for null
        /// in this class.
        /// </summary>
        public TBiSpectrumAnalyzer SG;


        #endregion


        #region Constructors and Destructors

        public BiSpectrumAnaForm()
        {
            InitializeComponent();

            Backup = new TBiSpectrumAnalyzer(this);

            CancelChanges = false;
            // This raises referenceBox_SelectedIndexChanged during construction. That handler only
            // reaches SG when Live is checked, and Live starts unchecked, so it is harmless before
            // SG is assigned.
            referenceBox.SelectedIndex = 0;
            stayOnTopToolStripMenuItem.Checked = TopMost;
            FFormatFloatRMS = "0.000";
        }

        #endregion


        #region Methods

        /// <summary>
        /// Joins the constant-region edges as start, "&lt;-&gt;" and end, for example 100 and 200
        /// give the two formatted numbers around "&lt;-&gt;". The transition edges are not shown in
        /// the row.
        /// </summary>
        internal string BandToStr(TBandRecord a)
        {
            return Zalveria.Math.Single.Units.Math387.SampleToStr(a.StartHz) + "<->" + Zalveria.Math.Single.Units.Math387.SampleToStr(a.EndHz);
        }

        /// <summary>
        /// Enables the seven band parameter controls together. DisableBandEdits is its exact
        /// counterpart.
        /// </summary>
        internal void EnableBandEdits()
        {
            startTransEdit.Enabled = true;
            startEdit.Enabled = true;
            endEdit.Enabled = true;
            endTransEdit.Enabled = true;
            referenceBox.Enabled = true;
            bandsPeakNumberEdit.Enabled = true;
            bandsRMSBox.Enabled = true;
        }

        internal void DisableBandEdits()
        {
            startTransEdit.Enabled = false;
            startEdit.Enabled = false;
            endEdit.Enabled = false;
            endTransEdit.Enabled = false;
            referenceBox.Enabled = false;
            bandsPeakNumberEdit.Enabled = false;
            bandsRMSBox.Enabled = false;
        }

        /// <summary>
        /// Both checks must pass: Live means changes apply at once, and AutoUpdate lets the band
        /// grid suppress pushes while it is being filled. The parameters reach SG before
        /// subscribers are notified, so a handler of OnParameterUpdate sees the new state.
        /// </summary>
        internal void UpdateComp()
        {
            if ((liveToolStripMenuItem.Checked) 
                 && (bandsBox.AutoUpdate))
            {
                SG.ParamUpdate(this);

                if (d != null)
                {
                    d.Invoke(SG, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Refreshes the Info tab and the averaging count from SG. The Averaged statistic is cast
        /// to int for display.
        /// </summary>
        internal void UpdateDisplay(object Sender)
        {
            averagesMadeLabel.Text
                = "Averages made: "
                + Zalveria.Math.Single.Units.Math387.IntToStr((int) SG.Stats.Averaged);

            FSLabel.Text
                = "Sampling frequency: "
                + Zalveria.Math.Single.Units.Math387.SampleToStr(SG.Peaks.NormalizedFreq.DefaultFS,
                                                         0, 7)
                + " [Hz]";

            // The label says "Bandwidth" but shows half the sampling frequency: a DefaultFS of
            // 44100 gives 22050 [Hz].
            nyquistLabel.Text
                = "Bandwidth: "
                + Zalveria.Math.Single.Units.Math387.SampleToStr(SG.Peaks.NormalizedFreq.
                                                         DefaultFS / 2, 0, 7)
                + " [Hz]";

            // With no input attached, the three input-based labels keep their previous text
            // instead of being cleared.
            if (SG.Input != null)
            {
                samplesAnaLabel.Text
                    = "Samples analyzed: "
                    + Zalveria.Math.Single.Units.Math387.IntToStr(SG.Input.Length);

                signalLenLabel.Text
                    = "Signal length: "
                    + Zalveria.Math.Single.Units.Math387.SampleToStr(SG.Input.SamplingTime,
                                                             0, 7) + " [s]";

                freqResLabel.Text
                    = "Frequency resolution: "
                    + Zalveria.Math.Single.Units.Math387.SampleToStr(SG.Input.HzRes, 0, 7) + " [Hz]";
            }

            freqBinsLabel.Text
                = "Frequency bins: "
                + Zalveria.Math.Single.Units.Math387.IntToStr(SG.Length);

            freqBinSpaceLabel.Text
                = "Frequency bin spacing: "
                + Zalveria.Math.Single.Units.Math387.SampleToStr(SG.
                                                    Peaks.NormalizedFreq.
                                             DefaultHzRes, 0, 7) + " [Hz]";
            averagesMade.Text
                = "Averages made: "
                + Zalveria.Math.Single.Units.Math387.IntToStr((int) SG.Stats.Averaged);

            // The flag has to be set before the grid redraw so that bandsBox_OnUpdateEdits, called
            // per row by that redraw, does not reload the edit boxes and re-enable them.
            UpdatingDisplay = true;

            bandsBox.UpdateDisplay();

            UpdatingDisplay = false;
        }


        /// <summary>
        /// Keeps the menu check mark and SG.Continuous in step. When called from the menu,
        /// CheckOnClick has already flipped the check, so Value is the new state.
        /// </summary>
        public void ToggleContinuous(bool Value)
        {
            continuousToolStripMenuItem.Checked = Value;
            SG.Continuous = Value;
        }

        /// <summary>
        /// The Update button is hidden while Live is on, because every change is then applied at
        /// once. Switching Live on does not itself push the changes made so far.
        /// </summary>
        public void ToggleLive(bool Value)
        {
            liveToolStripMenuItem.Checked = Value;
            updateButton.Visible = !Value;
        }

        /// <summary>
        /// Besides changing TopMost, this disables the band edit controls. They are enabled again
        /// the next time bandsBox_OnUpdateEdits runs for a selected row outside a display refresh.
        /// </summary>
        public void ToggleStayOnTop(bool Value)
        {
            stayOnTopToolStripMenuItem.Checked = Value;
            TopMost = Value;

            DisableBandEdits();
        }


        /// <summary>
        /// With full bandwidth checked, the manual low and high edges and their labels are greyed
        /// out, since peaks are then searched in the whole spectrum.
        /// </summary>
        private void fullBWBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Peaks.UseFullBandwidth = fullBWBox.Checked;

            bandwidthHEdit.Enabled = !fullBWBox.Checked;
            bandwidthLEdit.Enabled = !fullBWBox.Checked;
            BWLowLabel.Enabled = !fullBWBox.Checked;
            BWHighLabel.Enabled = !fullBWBox.Checked;

            UpdateComp();
        }

        private void windowBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices 9 and 10 are Kaiser and Chebyshev in the designer's list, the two windows
            // the sidelobe attenuation tooltip names. Every other window disables that edit.
            if ((windowBox.SelectedIndex == 9)
                 || (windowBox.SelectedIndex == 10))
            {
                sidelobeAttBox.Enabled = true;
                sidelobeAttLabel.Enabled = true;
                sidelobeAttLabel2.Enabled = true;
            }
            else
            {
                sidelobeAttBox.Enabled = false;
                sidelobeAttLabel.Enabled = false;
                sidelobeAttLabel2.Enabled = false;
            }

            // The cast assumes the combo items are listed in the same order as the
            // TSignalWindowType values.
            SG.Window = (TSignalWindowType)windowBox.SelectedIndex;

            UpdateComp();
        }

        private void peakTraceBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Trace interval is enabled for Current and FreqHarmonics, and harmonics for Current,
            // AmpltHarmonics and FreqHarmonics. An index that matches none of the cases leaves
            // that pair's enabled state as it was.
            switch (peakTraceBox.SelectedIndex)
            {
                case (int) TPeakTraceMethod.ptNone:
                    traceIntervalLabel.Enabled = false;
                    traceIntervalEdit.Enabled = false;
                    break;

                case (int) TPeakTraceMethod.ptCurrent:
                    traceIntervalLabel.Enabled = true;
                    traceIntervalEdit.Enabled = true;
                    break;

                case (int) TPeakTraceMethod.ptLargest:
                    traceIntervalLabel.Enabled = false;
                    traceIntervalEdit.Enabled = false;
                    break;

                case (int) TPeakTraceMethod.ptAmpltHarmonics:
                    traceIntervalLabel.Enabled = false;
                    traceIntervalEdit.Enabled = false;
                    break;

                case (int) TPeakTraceMethod.ptFreqHarmonics:
                    traceIntervalLabel.Enabled = true;
                    traceIntervalEdit.Enabled = true;
                    break;
            }

            switch (peakTraceBox.SelectedIndex)
            {
                case (int) TPeakTraceMethod.ptNone:
                    harmonicsLabel.Enabled = false;
                    harmonicsEdit.Enabled = false;
                    break;

                case (int) TPeakTraceMethod.ptCurrent:
                    harmonicsLabel.Enabled = true;
                    harmonicsEdit.Enabled = true;
                    break;

                case (int) TPeakTraceMethod.ptLargest:
                    harmonicsLabel.Enabled = false;
                    harmonicsEdit.Enabled = false;
                    break;

                case (int) TPeakTraceMethod.ptAmpltHarmonics:
                    harmonicsLabel.Enabled = true;
                    harmonicsEdit.Enabled = true;
                    break;

                case (int) TPeakTraceMethod.ptFreqHarmonics:
                    harmonicsLabel.Enabled = true;
                    harmonicsEdit.Enabled = true;
                    break;
            }

            // The largest-peaks count is enabled only for the Largest method. This check uses
            // if/else, so every other index disables it.
            if (peakTraceBox.SelectedIndex == (int) TPeakTraceMethod.ptLargest)
            {
                largestLabel.Enabled = true;
                largestEdit.Enabled = true;
            }
            else
            {
                largestLabel.Enabled = false;
                largestEdit.Enabled = false;
            }

            SG.Peaks.TraceMethod = (TPeakTraceMethod) peakTraceBox.SelectedIndex;

            UpdateComp();
        }

        /// <summary>
        /// All averaging inputs are disabled first, and then only the one used by the chosen type
        /// is enabled. With no selection (-1), both stay disabled and SG.Stats.Averaging is left
        /// unchanged.
        /// </summary>
        private void averagingTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            expDecayLabel.Enabled = false;
            expDecayBox.Enabled = false;

            averagesLabel.Enabled = false;
            averagesEdit.Enabled = false;

            switch (averagingTypeBox.SelectedIndex)
            {
                case 0:
                    SG.Stats.Averaging = TAveraging.avLinearInf;
                    break;

                case 1:
                    expDecayLabel.Enabled = true;
                    expDecayBox.Enabled = true;

                    SG.Stats.Averaging = TAveraging.avExponentInf;
                    break;

                case 2:
                    averagesLabel.Enabled = true;
                    averagesEdit.Enabled = true;

                    SG.Stats.Averaging = TAveraging.avLinear;
                    break;
            }

            UpdateComp();
        }

        /// <summary>
        /// The record is appended to the template before the grid line is created, so the new line
        /// finds a matching entry at the same index when bandsBox_OnLineDefinition or
        /// bandsBox_OnUpdateEdits runs for it.
        /// </summary>
        private void addSignalButton_Click(object sender, EventArgs e)
        {
            SG.Bands.Template.AddPointer(new TBandRecord());
            bandsBox.MtxAddNewLine();
        }


        /// <summary>
        /// Report settings do not call UpdateComp. They only take effect when a report is built, as
        /// in button9_Click.
        /// </summary>
        private void ampltFormatEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Report.AmplitudeFormat = ampltFormatEdit.Text;
        }

        private void averagesEdit_TextChanged(object sender, EventArgs e)
        {
            // The edit's Position is rounded to the nearest whole count before it is stored, so
            // 20.4 becomes 20.
            SG.Stats.Averages = (uint)System.Math.Round(averagesEdit.Position);
            UpdateComp();
        }

        /// <summary>
        /// Works on a copy of the format. The field changes, and the grid redraws with the new
        /// format, only when the query is confirmed.
        /// </summary>
        private void bandsBox_DoubleClick(object sender, EventArgs e)
        {
            string s = FFormatFloatRMS;

            if (InputQuery.Show("Change RMS number format", "New float format:", ref s))
            {
                FormatFloatRMS = s;
                bandsBox.UpdateDisplay();    
            }
        }

        private void bandsBox_OnMtxDataIsDirty(object sender, EventArgs e)
        {
            UpdateComp();
        }

        /// <summary>
        /// Copies the band edits into the template record at LineIndex, keeping StartTransHz &lt;=
        /// StartHz &lt;= EndHz &lt;= EndTransHz. The edge named by Sender is taken as typed, and
        /// the other edges are moved to fit around it. An index past the end of the template is
        /// ignored.
        /// </summary>
        private void bandsBox_OnLineDefinition(object Sender, int LineIndex, ListViewItem Item)
        {
            if (LineIndex <= (SG.Bands.Template.Count - 1))
            {
                TBandRecord Pointer = SG.Bands.Template[LineIndex];

                // Check start transition range

                if (Sender == startTransEdit)
                {
                    // Example: for a band of 10/20/30/40, typing 25 here keeps StartTrans at 25,
                    // raises Start from 20 to 25, and leaves End at 30 and EndTrans at 40.
                    Pointer.StartTransHz = Zalveria.Math.Single.Units.Math387.StrToVal(startTransEdit.Text);
                    
                    if (Pointer.StartHz < Pointer.StartTransHz )
                    {
                        Pointer.StartHz = Pointer.StartTransHz;
                    }

                    if (Pointer.EndHz < Pointer.StartHz)
                    {
                        Pointer.EndHz = Pointer.StartHz;
                    }

                    if (Pointer.EndTransHz < Pointer.EndHz)
                    {
                        Pointer.EndTransHz = Pointer.EndHz;
                    }
                }

                // Check start range

                if (Sender == startEdit)
                {
                    // Example: for 10/20/30/40 with Start set to 35, StartTrans stays 10, End
                    // rises to 35 and EndTrans stays 40, giving 10/35/35/40.
                    Pointer.StartHz = Zalveria.Math.Single.Units.Math387.StrToVal(startEdit.Text);
                    
                    if (Pointer.StartTransHz > Pointer.StartHz)
                    {
                        Pointer.StartTransHz = Pointer.StartHz;
                    }
        
                    if (Pointer.EndHz < Pointer.StartHz)
                    {
                        Pointer.EndHz = Pointer.StartHz;
                    }
        
                    if (Pointer.EndTransHz < Pointer.EndHz)
                    {
                        Pointer.EndTransHz = Pointer.EndHz;
                    }
                }

                // Check end range

                if (Sender == endEdit)
                {
                    // Example: for 10/20/30/40 with End set to 5, Start drops to 5 and StartTrans
                    // to 5, and EndTrans stays 40, giving 5/5/5/40.
                    Pointer.EndHz = Zalveria.Math.Single.Units.Math387.StrToVal(endEdit.Text);
        
                    if (Pointer.StartHz > Pointer.EndHz)
                    {
                        Pointer.StartHz = Pointer.EndHz;
                    }
        
                    if (Pointer.StartTransHz > Pointer.StartHz)
                    {
                        Pointer.StartTransHz = Pointer.StartHz;
                    }
        
                    if (Pointer.EndTransHz < Pointer.EndHz)
                    {
                        Pointer.EndTransHz = Pointer.EndHz;
                    }
                }

                // Check end transition range

                if (Sender == endTransEdit)
                {
                    // Example: for 10/20/30/40 with EndTrans set to 15, End drops to 15 and Start
                    // to 15, and StartTrans stays 10, giving 10/15/15/15.
                    Pointer.EndTransHz = Zalveria.Math.Single.Units.Math387.StrToVal(endTransEdit.Text);
        
                    if (Pointer.EndHz > Pointer.EndTransHz)
                    {
                        Pointer.EndHz = Pointer.EndTransHz;
                    }
        
                    if (Pointer.StartHz > Pointer.EndHz)
                    {
                        Pointer.StartHz = Pointer.EndHz;
                    }
        
                    if (Pointer.StartTransHz > Pointer.StartHz)
                    {
                        Pointer.StartTransHz = Pointer.StartHz;
                    }
                }

                // These four fields are copied whatever the sender is. When referenceBox or
                // bandsPeakNumberEdit triggered the call, none of the edge blocks above run and
                // only these change. The peak number is rounded, so 2.6 is stored as 3.
                Pointer.BandReference = (TBandReference)referenceBox.SelectedIndex;
                Pointer.SpcTypeAdjust = bandsRMSBox.Checked;
                Pointer.Checked       = Item.Checked;
                Pointer.PeakNumber    = (int)System.Math.Round(bandsPeakNumberEdit.Position);
            }

            return;
        }

        /// <summary>
        /// Shows the record at LineIndex in the edit boxes and always refreshes that row's check
        /// mark, range and RMS text. The edit boxes are skipped while UpdateDisplay is redrawing
        /// the grid.
        /// </summary>
        private void bandsBox_OnUpdateEdits(object Sender, int LineIndex, ListViewItem Item)
        {
            if (LineIndex <= (SG.Bands.Template.Count - 1))
            {
                TBandRecord Pointer = SG.Bands.Template[LineIndex];

                if (!UpdatingDisplay)
                {
                    EnableBandEdits();

                    bool xx;
                    // The edits are loaded between MtxDisableUpdate and MtxRestoreUpdate, with the
                    // prior state carried in xx, so the grid's updating is suspended while the
                    // seven controls are set.
                    bandsBox.MtxDisableUpdate(out xx);

                    startTransEdit.Position = Pointer.StartTransHz;
                    startEdit.Position      = Pointer.StartHz;
                    endEdit.Position        = Pointer.EndHz;
                    endTransEdit.Position   = Pointer.EndTransHz;
                    // Setting this index also raises referenceBox_SelectedIndexChanged, which
                    // shows or hides the peak number and Hz labels to match the record.
                    referenceBox.SelectedIndex = (int)Pointer.BandReference;
        
                    bandsPeakNumberEdit.Position = Pointer.PeakNumber;
                    bandsRMSBox.Checked          = Pointer.SpcTypeAdjust;

                    bandsBox.MtxRestoreUpdate(xx);
                }

                // Formats RMSValue with FFormatFloatRMS, so changing that format and redrawing
                // changes every row.
                bandsBox.MtxLineHeader(Item, Pointer.Checked, new string[] { BandToStr(Pointer), Pointer.RMSValue.ToString(FFormatFloatRMS) });
            }
        }

        private void bandwidthHEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.BandwidthH = bandwidthHEdit.Position;
            UpdateComp();
        }

        private void bandwidthLEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.BandwidthL = bandwidthLEdit.Position;
            UpdateComp();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelChanges = true;
            Close();
        }

        private void conjugateExtendBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.ConjExtend = conjugateExtendBox.Checked;
            UpdateComp();
        }

        private void continuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleContinuous(continuousToolStripMenuItem.Checked);
        }

        private void dateTimeBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.DateTime = dateTimeBox.Checked;
        }

        private void deleteBandButton_Click(object sender, EventArgs e)
        {
            // Deleting lines and templates is handled entirely inside the grid control, which
            // raises OnMtxDataIsDirty as needed.
            bandsBox.MtxDeleteLine();
        }

        private void deleteTemplateButton_Click(object sender, EventArgs e)
        {
            bandsBox.MtxDeleteTemplate();
        }

        private void expDecayBox_TextChanged(object sender, EventArgs e)
        {
            SG.Stats.ExpDecay = (int)System.Math.Round(expDecayBox.Position);
            UpdateComp();
        }

        private void flipBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.ConjFlip = flipBox.Checked;
            UpdateComp();
        }

        private void freqFormatEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Report.FrequencyFormat = freqFormatEdit.Text;
        }

        private void frequencyEdit_TextChanged(object sender, EventArgs e)
        {
            // The frequency line to analyze is stored as given. It is not rounded, unlike the
            // count edits.
            SG.BiAnalyzer.Frequency = frequencyEdit.Position;
            UpdateComp();
        }

        private void harmonicsEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Harmonics = (int)System.Math.Round(harmonicsEdit.Position);
            UpdateComp();
        }

        private void includeBandsBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.BandsRMS = includeBandsBox.Checked; 
        }

        private void includeInfoBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.GeneralInfo = includeInfoBox.Checked;
        }

        private void includeLinesBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.FrequencyLines = includeLinesBox.Checked;
        }

        private void includePeaksBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.MarkedPeaks = includePeaksBox.Checked;
        }

        private void includePhaseBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.Report.ReportItems.Phase = includePhaseBox.Checked;
        }

        private void largestEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.LargestCount = (int)System.Math.Round(largestEdit.Position);
            UpdateComp();
        }

        private void liveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleLive(liveToolStripMenuItem.Checked);
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            bandsBox.MtxNewTemplate();
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void orderActiveBox_CheckedChanged(object sender, EventArgs e)
        {                                          
            SG.Peaks.NormalizedFreq.Active = orderActiveBox.Checked;

            UpdateComp();
        }

        private void orderEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.NormalizedFreq.NormFrequency = orderEdit.Position;

            UpdateComp();
        }

        private void orderPeakNumber_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.NormalizedFreq.PeakNumber = (int)System.Math.Round(orderPeakNumber.Position);

            UpdateComp();
        }

        private void orderTracingEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            SG.Peaks.NormalizedFreq.Tracing = (TNormTracing)orderTracingEdit.SelectedIndex;

            UpdateComp();
        }

        private void phaseFormatEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Report.PhaseFormat = phaseFormatEdit.Text;
        }

        private void referenceBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 3 is "N'th peak", the only reference that needs a peak number.
            if (referenceBox.SelectedIndex == 3)
            {
                peakNumberLabel.Visible = true;
                bandsPeakNumberEdit.Visible = true;
            }
            else
            {
                peakNumberLabel.Visible = false;
                bandsPeakNumberEdit.Visible = false;
            }

            // The [Hz] unit labels are shown only for index 0, "Sampling freq."; every other
            // reference hides them.
            if (referenceBox.SelectedIndex == 0)
            {
                HzLabel1.Visible = true;
                HzLabel2.Visible = true;
                HzLabel3.Visible = true;
                HzLabel4.Visible = true;
            }
            else
            {
                HzLabel1.Visible = false;
                HzLabel2.Visible = false;
                HzLabel3.Visible = false;
                HzLabel4.Visible = false;
            }

            // Forwards to the shared band edit handler so that, when Live is on, the record picks
            // up the new reference at once.
            startTransEdit_TextChanged(sender, e);
        }

        private void removeDCBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.DCDump = removeDCBox.Checked;
            UpdateComp();
        }

        /// <summary>
        /// Builds the report in a string list and copies its text. The copy is skipped for an empty
        /// report, because Clipboard.SetText throws on an empty string.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            Zalveria.Math.Single.TStringList TextBuff = new Zalveria.Math.Single.TStringList();

            SG.Report.CreateReport(TextBuff);

            if (!string.IsNullOrEmpty(TextBuff.Text))
            {
                System.Windows.Forms.Clipboard.SetText(TextBuff.Text);
            }
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            SG.ResetAveraging();
        }

        private void saveAsButton_Click(object sender, EventArgs e)
        {
            bandsBox.MtxSaveAsTemplate();    
        }

        private void sidelobeAttBox_TextChanged(object sender, EventArgs e)
        {
            SG.SidelobeAtt = sidelobeAttBox.Position;
            UpdateComp();
        }

        private void singleLinesBox_CheckedChanged(object sender, EventArgs e)
        {
            SG.BiAnalyzer.SingleLinesOnly = singleLinesBox.Checked;
            UpdateComp();
        }

        private void frequencyLinesButton_Click(object sender, EventArgs e)
        {
            // Opens an editor directly on SG.BiAnalyzer.Lines, so any changes land in that vector
            // without passing through UpdateComp.
            Zalveria.Math.Single.Editors.MtxVecEdit.ViewValues(SG.BiAnalyzer.Lines, "Define spectral lines", true, false, true);
        }

        /// <summary>
        /// Shared TextChanged handler for all five band edits. While Live is on, every keystroke is
        /// applied; otherwise nothing happens until the edit loses focus or Enter is pressed.
        /// </summary>
        private void startTransEdit_TextChanged(object sender, EventArgs e)
        {
            if (liveToolStripMenuItem.Checked)
            {
                startTransEdit_Leave(sender, e);   
            }
        }
        
        /// <summary>
        /// Needs a selected row and AutoUpdate. The three steps run in this order: write the
        /// record, push it, then reload the edits so they show any edges the clamping moved.
        /// </summary>
        private void startTransEdit_Leave(object sender, EventArgs e)
        {
            if ((bandsBox.AutoUpdate)
                 && (bandsBox.SelectedItems.Count > 0))
            {
                bandsBox_OnLineDefinition(sender, bandsBox.SelectedIndices[0], bandsBox.SelectedItems[0]);
                UpdateComp();
                bandsBox_OnUpdateEdits(sender, bandsBox.SelectedIndices[0], bandsBox.SelectedItems[0]);
            }
        }

        private void startTransEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                startTransEdit_Leave(sender, e);
            }
        }

        private void stayOnTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleStayOnTop(stayOnTopToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Pushes the parameters whatever the Live state. Unlike UpdateComp, it does not raise
        /// OnParameterUpdate.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            SG.ParamUpdate(this);
        }

        private void traceIntervalEdit_TextChanged(object sender, EventArgs e)
        {
            SG.Peaks.TraceInterval = traceIntervalEdit.Position;
            UpdateComp();
        }

        private void updatePeaksButton_Click(object sender, EventArgs e)
        {
            SG.Peaks.Update();
        }

        private void zeroPaddingBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo holds "1" to "64", so the selected text parses directly to the padding
            // factor, for example "8" gives 8.
            SG.ZeroPadding
                = Zalveria.Math.Single.Units.Math387.StrToInt(zeroPaddingBox.Text);

            UpdateComp();
        }

        #endregion

        private void optionsButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu opens at the mouse position relative to the button, on mouse down rather
            // than on click.
            windowEditMenu.Show(sender as Control, e.X, e.Y);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MtxDialogs.SaveTemplate(SG);
        }

        private void loadSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps a copy of the current band templates, because loading settings can replace
            // SG.Bands.Templates.
            TStringStreamList TmpTempl = new TStringStreamList();

            try
            {
                TmpTempl.Assign(SG.Bands.Templates);
                if (MtxDialogs.LoadTemplate(SG))
                {
                    // The user is asked only if templates existed before the load. Answering Yes
                    // appends the saved copy to the loaded templates.
                    if ((TmpTempl.Count > 0)
                         && (System.Windows.Forms.MessageBox.Show ("Append existing bands templates?",  "Load settings", 
                                                                   System.Windows.Forms.MessageBoxButtons.YesNo, 
                                                                   System.Windows.Forms.MessageBoxIcon.Question)
                                       == System.Windows.Forms.DialogResult.Yes))
                    {
                        SG.Bands.Templates.AppendFromList(TmpTempl);
                    }

                    // Runs only after a successful load. If the load is declined or fails, the
                    // form and SG are left as they were.
                    UpdateEditor(SG, false);
                }
            }
            finally
            {
                // The temporary copy is disposed even if loading throws.
                TmpTempl.Dispose();
            }
        }
    }
}
