/*
 * Edits a Tee.SpectrumMarkTool through a tabbed dialog. When the form is shown, every control is
 * loaded from the tool. After that, each control's change or click handler writes its value
 * straight back to the tool or calls one of the tool's actions. Loading the controls in the Shown
 * handler fires those same handlers, so during setup the tool is handed its own current values
 * back. The four series pickers share one fill routine and one format handler, and each lists a
 * None entry ahead of the chart's series.
 */
using System;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Steema.TeeChart;

namespace Zalveria.Signal.Editors
{
    public partial class SpectrumMarkToolEditorForm : Form
    {
        /// <summary>
        /// Only the Tool constructor sets this, and it stays null when the argument is not a
        /// SpectrumMarkTool. The Shown and change handlers read it without a check, so the form
        /// must be built through that constructor.
        /// </summary>
        private Tee.SpectrumMarkTool tool;

        public SpectrumMarkToolEditorForm()
        {
            InitializeComponent();
        }

        public SpectrumMarkToolEditorForm(Tool tool)
            : this()
        {
            this.tool = tool as Tee.SpectrumMarkTool;            
        }

        /// <summary>
        /// Rebuilds the list as None followed by every chart series, then selects the entry
        /// matching the tool's current series. For example, with series A and B and B selected, the
        /// items are [None, A, B] and index 2 is selected.
        /// </summary>
        private static void FillSeries(ComboBox box, Chart chart, Steema.TeeChart.Styles.Series selected)
        {
            box.BeginUpdate();
            try
            {
                box.Items.Clear();

                // None takes index 0, so each series sits one index higher. Picking None makes
                // "SelectedItem as Series" yield null, which clears that series on the tool.
                box.Items.Add(Texts.None);

                int index;

                foreach (Steema.TeeChart.Styles.Series series in chart.Series)
                {
                    index = box.Items.Add(series);
                    if (series == selected)
                        box.SelectedIndex = index;
                }

                // A null selection shows None. If a non-null series is not in the chart,
                // Items.Clear has already left nothing selected.
                if (selected == null)
                    box.SelectedIndex = 0;
            }
            finally
            {
                box.EndUpdate();
            }
        }

        private void SpectrumMarkToolEditorForm_Shown(object sender, EventArgs e)
        {
            FillSeries(spectrumBox, tool.Chart, tool.Series);
            // With no chart series the box holds only None and is disabled.
            spectrumBox.Enabled = tool.Chart.Series.Count > 0;
            FillSeries(markSeriesBox, tool.Chart, tool.MarkSeries);
            markSeriesBox.Enabled = tool.Chart.Series.Count > 0;
            FillSeries(upperLimitBox, tool.Chart, tool.UpperLimitSeries);
            upperLimitBox.Enabled = tool.Chart.Series.Count > 0;
            FillSeries(lowerLimitBox, tool.Chart, tool.LowerLimitSeries);
            lowerLimitBox.Enabled = tool.Chart.Series.Count > 0;            
            // The index is the enum value itself, so the combo items must stay in the same order
            // as Tee.SpectrumMarkMode. MarkType relies on the same pairing.
            markModeBox.SelectedIndex = (byte)tool.MarkMode;
            markTypeBox.SelectedIndex = (byte)tool.MarkType;
            filterBox.Checked = tool.PeakFilterMode;
            activeBox.Checked = tool.CursorActive;
            amplitudeEdit.Text = tool.AmpltFormat;
            phaseEdit.Text = tool.PhaseFormat;
            frequencyEdit.Text = tool.FreqFormat;
            labelHeadersBox.Checked = tool.LabelHeaders;
            peakZoomBandBox.Checked = tool.PeakZoomBand;
            doubleClickClear.Checked = tool.DoubleClickClear;
            confidenceBox.Checked = tool.ConfMarksOnly;
            coordinatesBox.Checked = tool.DisplayCoordinates;
        }

        /// <summary>
        /// Shared by all four series combo boxes: a Series shows its ToString, and a null item
        /// shows the None text.
        /// </summary>
        private void spectrumBox_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem != null)
                e.Value = e.ListItem.ToString();
            else
                e.Value = Texts.None;
        }

        private void spectrumBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.Series = spectrumBox.SelectedItem as Series;
        }

        private void markSeriesBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.MarkSeries = markSeriesBox.SelectedItem as Series;
        }

        private void markModeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.MarkMode = (Tee.SpectrumMarkMode)markModeBox.SelectedIndex;
        }

        private void activeBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.CursorActive = activeBox.Checked;
        }

        private void clearPeaksButton_Click(object sender, EventArgs e)
        {
            tool.ClearMarks();
        }

        private void filterPeaksButton_Click(object sender, EventArgs e)
        {
            tool.FilterPeaks();
        }

        private void amplitudeEdit_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so partly typed format strings reach the tool too.
            tool.AmpltFormat = amplitudeEdit.Text;
        }

        private void phaseEdit_TextChanged(object sender, EventArgs e)
        {
            tool.PhaseFormat = phaseEdit.Text;
        }

        private void frequencyEdit_TextChanged(object sender, EventArgs e)
        {
            tool.FreqFormat = frequencyEdit.Text;
        }

        private void markTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.MarkType = (Tee.SpectrumMarkType)markTypeBox.SelectedIndex;
        }

        private void filterBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.PeakFilterMode = filterBox.Checked;
        }

        private void peakZoomBandBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.PeakZoomBand = peakZoomBandBox.Checked;
        }

        private void confidenceBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.ConfMarksOnly = confidenceBox.Checked;
        }

        private void upperLimitBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.UpperLimitSeries = upperLimitBox.SelectedItem as Series;
        }

        private void lowerLimitBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.LowerLimitSeries = lowerLimitBox.SelectedItem as Series;
        }

        private void doubleClickClear_CheckedChanged(object sender, EventArgs e)
        {
            tool.DoubleClickClear = doubleClickClear.Checked;
        }

        private void labelHeadersBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.LabelHeaders = labelHeadersBox.Checked;
        }

        private void coordinatesBox_CheckedChanged(object sender, EventArgs e)
        {
            tool.DisplayCoordinates = coordinatesBox.Checked;
        }
    }
}
