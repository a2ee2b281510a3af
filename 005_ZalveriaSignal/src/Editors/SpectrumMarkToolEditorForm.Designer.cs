using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Steema.TeeChart;

namespace Zalveria.Signal.Editors
{
    public partial class SpectrumMarkToolEditorForm : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.filterPeaksButton = new System.Windows.Forms.Button();
            this.clearPeaksButton = new System.Windows.Forms.Button();
            this.activeBox = new System.Windows.Forms.CheckBox();
            this.coordinatesBox = new System.Windows.Forms.CheckBox();
            this.markModeBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.markSeriesBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.spectrumBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.markTypeBox = new System.Windows.Forms.ComboBox();
            this.labelHeadersBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.frequencyEdit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.phaseEdit = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.amplitudeEdit = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.peakZoomBandBox = new System.Windows.Forms.CheckBox();
            this.filterBox = new System.Windows.Forms.CheckBox();
            this.doubleClickClear = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.stdDevLabel = new System.Windows.Forms.Label();
            this.confidenceBox = new System.Windows.Forms.CheckBox();
            this.confidenceEdit = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lowerLimitBox = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.upperLimitBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(3, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(261, 182);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.filterPeaksButton);
            this.tabPage1.Controls.Add(this.clearPeaksButton);
            this.tabPage1.Controls.Add(this.activeBox);
            this.tabPage1.Controls.Add(this.coordinatesBox);
            this.tabPage1.Controls.Add(this.markModeBox);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.markSeriesBox);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.spectrumBox);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(253, 156);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Configuration";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // filterPeaksButton
            // 
            this.filterPeaksButton.Location = new System.Drawing.Point(122, 115);
            this.filterPeaksButton.Name = "filterPeaksButton";
            this.filterPeaksButton.Size = new System.Drawing.Size(75, 21);
            this.filterPeaksButton.TabIndex = 15;
            this.filterPeaksButton.Text = "Filter peaks";
            this.filterPeaksButton.UseVisualStyleBackColor = true;
            this.filterPeaksButton.Click += new System.EventHandler(this.filterPeaksButton_Click);
            // 
            // clearPeaksButton
            // 
            this.clearPeaksButton.Location = new System.Drawing.Point(122, 88);
            this.clearPeaksButton.Name = "clearPeaksButton";
            this.clearPeaksButton.Size = new System.Drawing.Size(75, 21);
            this.clearPeaksButton.TabIndex = 16;
            this.clearPeaksButton.Text = "Clear peaks";
            this.clearPeaksButton.UseVisualStyleBackColor = true;
            this.clearPeaksButton.Click += new System.EventHandler(this.clearPeaksButton_Click);
            // 
            // activeBox
            // 
            this.activeBox.AutoSize = true;
            this.activeBox.Location = new System.Drawing.Point(6, 118);
            this.activeBox.Name = "activeBox";
            this.activeBox.Size = new System.Drawing.Size(88, 17);
            this.activeBox.TabIndex = 13;
            this.activeBox.Text = "Cursor active";
            this.activeBox.UseVisualStyleBackColor = true;
            this.activeBox.CheckedChanged += new System.EventHandler(this.activeBox_CheckedChanged);
            // 
            // coordinatesBox
            // 
            this.coordinatesBox.AutoSize = true;
            this.coordinatesBox.Checked = true;
            this.coordinatesBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.coordinatesBox.Location = new System.Drawing.Point(6, 91);
            this.coordinatesBox.Name = "coordinatesBox";
            this.coordinatesBox.Size = new System.Drawing.Size(118, 17);
            this.coordinatesBox.TabIndex = 14;
            this.coordinatesBox.Text = "Display coordinates";
            this.coordinatesBox.UseVisualStyleBackColor = true;
            this.coordinatesBox.CheckedChanged += new System.EventHandler(this.coordinatesBox_CheckedChanged);
            // 
            // markModeBox
            // 
            this.markModeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markModeBox.FormattingEnabled = true;
            this.markModeBox.Items.AddRange(new object[] {
            "Single peak",
            "Harmonic series",
            "Modulation side bands",
            "Modulation modes",
            "Free style"});
            this.markModeBox.Location = new System.Drawing.Point(76, 61);
            this.markModeBox.Name = "markModeBox";
            this.markModeBox.Size = new System.Drawing.Size(121, 21);
            this.markModeBox.TabIndex = 12;
            this.markModeBox.SelectedIndexChanged += new System.EventHandler(this.markModeBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Mark mode:";
            // 
            // markSeriesBox
            // 
            this.markSeriesBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markSeriesBox.FormattingEnabled = true;
            this.markSeriesBox.Location = new System.Drawing.Point(76, 34);
            this.markSeriesBox.Name = "markSeriesBox";
            this.markSeriesBox.Size = new System.Drawing.Size(121, 21);
            this.markSeriesBox.TabIndex = 11;
            this.markSeriesBox.SelectedIndexChanged += new System.EventHandler(this.markSeriesBox_SelectedIndexChanged);
            this.markSeriesBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.spectrumBox_Format);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Mark series:";
            // 
            // spectrumBox
            // 
            this.spectrumBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spectrumBox.FormattingEnabled = true;
            this.spectrumBox.Location = new System.Drawing.Point(76, 7);
            this.spectrumBox.Name = "spectrumBox";
            this.spectrumBox.Size = new System.Drawing.Size(121, 21);
            this.spectrumBox.TabIndex = 10;
            this.spectrumBox.SelectedIndexChanged += new System.EventHandler(this.spectrumBox_SelectedIndexChanged);
            this.spectrumBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.spectrumBox_Format);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Spectrum:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(253, 156);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Display";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.markTypeBox);
            this.groupBox1.Controls.Add(this.labelHeadersBox);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.frequencyEdit);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.phaseEdit);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.amplitudeEdit);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 144);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Format";
            // 
            // markTypeBox
            // 
            this.markTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markTypeBox.FormattingEnabled = true;
            this.markTypeBox.Items.AddRange(new object[] {
            "Amplitude",
            "Phase",
            "Amplitude and Phase"});
            this.markTypeBox.Location = new System.Drawing.Point(89, 93);
            this.markTypeBox.Name = "markTypeBox";
            this.markTypeBox.Size = new System.Drawing.Size(131, 21);
            this.markTypeBox.TabIndex = 12;
            this.markTypeBox.SelectedIndexChanged += new System.EventHandler(this.markTypeBox_SelectedIndexChanged);
            // 
            // labelHeadersBox
            // 
            this.labelHeadersBox.AutoSize = true;
            this.labelHeadersBox.Location = new System.Drawing.Point(74, 119);
            this.labelHeadersBox.Name = "labelHeadersBox";
            this.labelHeadersBox.Size = new System.Drawing.Size(93, 17);
            this.labelHeadersBox.TabIndex = 11;
            this.labelHeadersBox.Text = "Label headers";
            this.labelHeadersBox.UseVisualStyleBackColor = true;
            this.labelHeadersBox.CheckedChanged += new System.EventHandler(this.labelHeadersBox_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(39, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Display:";
            // 
            // frequencyEdit
            // 
            this.frequencyEdit.Location = new System.Drawing.Point(89, 67);
            this.frequencyEdit.Name = "frequencyEdit";
            this.frequencyEdit.Size = new System.Drawing.Size(131, 20);
            this.frequencyEdit.TabIndex = 10;
            this.frequencyEdit.Text = "0.00#";
            this.frequencyEdit.TextChanged += new System.EventHandler(this.frequencyEdit_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Frequency:";
            // 
            // phaseEdit
            // 
            this.phaseEdit.Location = new System.Drawing.Point(89, 41);
            this.phaseEdit.Name = "phaseEdit";
            this.phaseEdit.Size = new System.Drawing.Size(131, 20);
            this.phaseEdit.TabIndex = 9;
            this.phaseEdit.Text = "0.00#";
            this.phaseEdit.TextChanged += new System.EventHandler(this.phaseEdit_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(43, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Phase:";
            // 
            // amplitudeEdit
            // 
            this.amplitudeEdit.Location = new System.Drawing.Point(89, 15);
            this.amplitudeEdit.Name = "amplitudeEdit";
            this.amplitudeEdit.Size = new System.Drawing.Size(131, 20);
            this.amplitudeEdit.TabIndex = 8;
            this.amplitudeEdit.Text = "0.00#";
            this.amplitudeEdit.TextChanged += new System.EventHandler(this.amplitudeEdit_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Amplitude:";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.peakZoomBandBox);
            this.tabPage3.Controls.Add(this.filterBox);
            this.tabPage3.Controls.Add(this.doubleClickClear);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(253, 156);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Interface";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // peakZoomBandBox
            // 
            this.peakZoomBandBox.AutoSize = true;
            this.peakZoomBandBox.Location = new System.Drawing.Point(13, 60);
            this.peakZoomBandBox.Name = "peakZoomBandBox";
            this.peakZoomBandBox.Size = new System.Drawing.Size(176, 17);
            this.peakZoomBandBox.TabIndex = 0;
            this.peakZoomBandBox.Text = "Peak search band follows zoom";
            this.peakZoomBandBox.UseVisualStyleBackColor = true;
            this.peakZoomBandBox.CheckedChanged += new System.EventHandler(this.peakZoomBandBox_CheckedChanged);
            // 
            // filterBox
            // 
            this.filterBox.AutoSize = true;
            this.filterBox.Location = new System.Drawing.Point(13, 37);
            this.filterBox.Name = "filterBox";
            this.filterBox.Size = new System.Drawing.Size(146, 17);
            this.filterBox.TabIndex = 0;
            this.filterBox.Text = "Digital filter clicked peaks";
            this.filterBox.UseVisualStyleBackColor = true;
            this.filterBox.CheckedChanged += new System.EventHandler(this.filterBox_CheckedChanged);
            // 
            // doubleClickClear
            // 
            this.doubleClickClear.AutoSize = true;
            this.doubleClickClear.Location = new System.Drawing.Point(13, 14);
            this.doubleClickClear.Name = "doubleClickClear";
            this.doubleClickClear.Size = new System.Drawing.Size(157, 17);
            this.doubleClickClear.TabIndex = 0;
            this.doubleClickClear.Text = "Clear peaks on double click";
            this.doubleClickClear.UseVisualStyleBackColor = true;
            this.doubleClickClear.CheckedChanged += new System.EventHandler(this.doubleClickClear_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Controls.Add(this.stdDevLabel);
            this.tabPage4.Controls.Add(this.confidenceBox);
            this.tabPage4.Controls.Add(this.confidenceEdit);
            this.tabPage4.Controls.Add(this.label10);
            this.tabPage4.Controls.Add(this.lowerLimitBox);
            this.tabPage4.Controls.Add(this.label9);
            this.tabPage4.Controls.Add(this.upperLimitBox);
            this.tabPage4.Controls.Add(this.label8);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(253, 156);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Conf. intervals";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Enabled = false;
            this.label12.Location = new System.Drawing.Point(187, 68);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(21, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "[%]";
            // 
            // stdDevLabel
            // 
            this.stdDevLabel.AutoSize = true;
            this.stdDevLabel.Location = new System.Drawing.Point(24, 115);
            this.stdDevLabel.Name = "stdDevLabel";
            this.stdDevLabel.Size = new System.Drawing.Size(162, 13);
            this.stdDevLabel.TabIndex = 4;
            this.stdDevLabel.Text = "Standard deviation not available!";
            // 
            // confidenceBox
            // 
            this.confidenceBox.AutoSize = true;
            this.confidenceBox.Location = new System.Drawing.Point(101, 91);
            this.confidenceBox.Name = "confidenceBox";
            this.confidenceBox.Size = new System.Drawing.Size(77, 17);
            this.confidenceBox.TabIndex = 3;
            this.confidenceBox.Text = "Marks only";
            this.confidenceBox.UseVisualStyleBackColor = true;
            this.confidenceBox.CheckedChanged += new System.EventHandler(this.confidenceBox_CheckedChanged);
            // 
            // confidenceEdit
            // 
            this.confidenceEdit.Enabled = false;
            this.confidenceEdit.Location = new System.Drawing.Point(101, 65);
            this.confidenceEdit.Name = "confidenceEdit";
            this.confidenceEdit.Size = new System.Drawing.Size(77, 20);
            this.confidenceEdit.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Enabled = false;
            this.label10.Location = new System.Drawing.Point(31, 68);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Confidence:";
            // 
            // lowerLimitBox
            // 
            this.lowerLimitBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lowerLimitBox.Enabled = false;
            this.lowerLimitBox.FormattingEnabled = true;
            this.lowerLimitBox.Location = new System.Drawing.Point(101, 38);
            this.lowerLimitBox.Name = "lowerLimitBox";
            this.lowerLimitBox.Size = new System.Drawing.Size(100, 21);
            this.lowerLimitBox.TabIndex = 1;
            this.lowerLimitBox.SelectedIndexChanged += new System.EventHandler(this.lowerLimitBox_SelectedIndexChanged);
            this.lowerLimitBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.spectrumBox_Format);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Enabled = false;
            this.label9.Location = new System.Drawing.Point(6, 41);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Lower limit series:";
            // 
            // upperLimitBox
            // 
            this.upperLimitBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.upperLimitBox.Enabled = false;
            this.upperLimitBox.FormattingEnabled = true;
            this.upperLimitBox.Location = new System.Drawing.Point(101, 11);
            this.upperLimitBox.Name = "upperLimitBox";
            this.upperLimitBox.Size = new System.Drawing.Size(100, 21);
            this.upperLimitBox.TabIndex = 1;
            this.upperLimitBox.SelectedIndexChanged += new System.EventHandler(this.upperLimitBox_SelectedIndexChanged);
            this.upperLimitBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.spectrumBox_Format);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Enabled = false;
            this.label8.Location = new System.Drawing.Point(6, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Upper limit series:";
            // 
            // SpectrumMarkToolEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 187);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SpectrumMarkToolEditorForm";
            this.Text = "SpectrumMarkToolEditorForm";
            this.Shown += new System.EventHandler(this.SpectrumMarkToolEditorForm_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private Button filterPeaksButton;
        private Button clearPeaksButton;
        private CheckBox activeBox;
        private CheckBox coordinatesBox;
        private ComboBox markModeBox;
        private Label label3;
        private ComboBox markSeriesBox;
        private Label label2;
        private ComboBox spectrumBox;
        private Label label1;
        private GroupBox groupBox1;
        private ComboBox markTypeBox;
        private CheckBox labelHeadersBox;
        private Label label7;
        private TextBox frequencyEdit;
        private Label label6;
        private TextBox phaseEdit;
        private Label label5;
        private TextBox amplitudeEdit;
        private Label label4;
        private CheckBox peakZoomBandBox;
        private CheckBox filterBox;
        private CheckBox doubleClickClear;
        private Label label12;
        private Label stdDevLabel;
        private CheckBox confidenceBox;
        private TextBox confidenceEdit;
        private Label label10;
        private ComboBox lowerLimitBox;
        private Label label9;
        private ComboBox upperLimitBox;
        private Label label8;
    }
}
