using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public partial class BiSpectrumAnaForm
    {
        /// <summary>
        /// Loads the settings of the analyzer Source into the pages; the bands grid shows the
        /// current bands template. While the controls are loaded their handlers write the same
        /// values back without recomputing (updates of the grid are off). With CreateBackup (when
        /// the editor opens) Backup takes the settings Cancel restores.
        /// </summary>
        public void UpdateEditor(TMtxComponent Source, bool CreateBackup)
        {
            SG = Source as TBiSpectrumAnalyzer;
            if (CreateBackup)
            {
                Backup.Assign(SG);
            }
            bool temp;
            bandsBox.MtxDisableUpdate(out temp);
            // Basic
            windowBox.SelectedIndex = (int)SG.Window;
            int i = zeroPaddingBox.Items.IndexOf(Math387.IntToStr(SG.ZeroPadding));
            if (i >= 0) zeroPaddingBox.SelectedIndex = i;
            sidelobeAttBox.Position = SG.SidelobeAtt;
            removeDCBox.Checked = SG.DCDump;
            conjugateExtendBox.Checked = SG.ConjExtend;
            flipBox.Checked = SG.ConjFlip;
            singleLinesBox.Checked = SG.BiAnalyzer.SingleLinesOnly;
            frequencyEdit.Position = SG.BiAnalyzer.Frequency;
            switch (SG.Stats.Averaging)
            {
                case TAveraging.avLinearInf: averagingTypeBox.SelectedIndex = 0; break;
                case TAveraging.avExponentInf: averagingTypeBox.SelectedIndex = 1; break;
                case TAveraging.avLinear: averagingTypeBox.SelectedIndex = 2; break;
            }
            expDecayBox.Position = SG.Stats.ExpDecay;
            averagesEdit.Position = SG.Stats.Averages;
            // Peaks
            peakTraceBox.SelectedIndex = (int)SG.Peaks.TraceMethod;
            harmonicsEdit.Position = SG.Harmonics;
            largestEdit.Position = SG.Peaks.LargestCount;
            fullBWBox.Checked = SG.Peaks.UseFullBandwidth;
            bandwidthLEdit.Position = SG.Peaks.BandwidthL;
            bandwidthHEdit.Position = SG.Peaks.BandwidthH;
            traceIntervalEdit.Position = SG.Peaks.TraceInterval;
            // Order
            orderActiveBox.Checked = SG.Peaks.NormalizedFreq.Active;
            orderEdit.Position = SG.Peaks.NormalizedFreq.NormFrequency;
            orderPeakNumber.Position = SG.Peaks.NormalizedFreq.PeakNumber;
            orderTracingEdit.SelectedIndex = System.Math.Min((int)SG.Peaks.NormalizedFreq.Tracing, orderTracingEdit.Items.Count - 1);
            // Report
            freqFormatEdit.Text = SG.Report.FrequencyFormat;
            ampltFormatEdit.Text = SG.Report.AmplitudeFormat;
            phaseFormatEdit.Text = SG.Report.PhaseFormat;
            dateTimeBox.Checked = SG.Report.ReportItems.DateTime;
            includeInfoBox.Checked = SG.Report.ReportItems.GeneralInfo;
            includePeaksBox.Checked = SG.Report.ReportItems.MarkedPeaks;
            includeLinesBox.Checked = SG.Report.ReportItems.FrequencyLines;
            includePhaseBox.Checked = SG.Report.ReportItems.Phase;
            includeBandsBox.Checked = SG.Report.ReportItems.BandsRMS;
            bandsBox.MtxRestoreUpdate(temp);
            // Bands
            bandsBox.ST = SG.Bands;
            int index = SG.Bands.TemplateIndex;
            templateCombo.Items.Clear();
            for (i = 0; i < SG.Bands.Templates.Count; i++)
            {
                templateCombo.Items.Add(SG.Bands.Templates.get_Strings(i));
            }
            if (templateCombo.Items.Count > 0)
            {
                templateCombo.SelectedIndex = Math387.EnsureRange(0, index, templateCombo.Items.Count - 1);
            }
            else
            {
                DisableBandEdits();
            }
            continuousToolStripMenuItem.Checked = SG.Continuous;
            UpdateDisplay(SG);
            SG.set_OnDisplayUpdate(UpdateDisplay);
        }

        /// <summary>
        /// Runs however the form closes: Cancel restores the settings from Backup, otherwise the
        /// edits of the selected band are committed. Either way the editor session ends and the
        /// analyzer is updated with the final parameters.
        /// </summary>
        private void BiSpectrumAnaForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (CancelChanges)
            {
                SG.Assign(Backup);
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                startTransEdit_Leave(this, e);
            }
            SG.EditorActive = false;
            if (d != null)
            {
                d.Invoke(SG, System.EventArgs.Empty);
            }
            SG.ParamUpdate(this);
            SG.set_OnDisplayUpdate(null);
            SG.Bands.Consolidate();
        }
    }
}
