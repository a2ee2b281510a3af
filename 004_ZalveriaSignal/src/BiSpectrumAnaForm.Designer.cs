namespace Zalveria.Signal
{
    partial class BiSpectrumAnaForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.OKbutton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionsButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.averagesLabel = new System.Windows.Forms.Label();
            this.expDecayLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.averagesMadeLabel = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.averagingTypeBox = new System.Windows.Forms.ComboBox();
            this.expDecayBox = new Zalveria.Math.Single.Controls.FloatEdit();
            this.averagesEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.frequencyLinesButton = new System.Windows.Forms.Button();
            this.singleLinesBox = new System.Windows.Forms.CheckBox();
            this.frequencyEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flipBox = new System.Windows.Forms.CheckBox();
            this.conjugateExtendBox = new System.Windows.Forms.CheckBox();
            this.removeDCBox = new System.Windows.Forms.CheckBox();
            this.sidelobeAttLabel2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.zeroPaddingBox = new System.Windows.Forms.ComboBox();
            this.sidelobeAttBox = new Zalveria.Math.Single.Controls.FloatEdit();
            this.sidelobeAttLabel = new System.Windows.Forms.Label();
            this.windowBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.updatePeaksButton = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.traceIntervalLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.BWHighLabel = new System.Windows.Forms.Label();
            this.BWLowLabel = new System.Windows.Forms.Label();
            this.fullBWBox = new System.Windows.Forms.CheckBox();
            this.traceIntervalEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.bandwidthHEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.bandwidthLEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.largestLabel = new System.Windows.Forms.Label();
            this.harmonicsLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.largestEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.harmonicsEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.peakTraceBox = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.bandsBox = new Zalveria.Signal.SignalGridView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.templateCombo = new System.Windows.Forms.ComboBox();
            this.deleteBandButton = new System.Windows.Forms.Button();
            this.addSignalButton = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.HzLabel4 = new System.Windows.Forms.Label();
            this.HzLabel3 = new System.Windows.Forms.Label();
            this.HzLabel2 = new System.Windows.Forms.Label();
            this.HzLabel1 = new System.Windows.Forms.Label();
            this.peakNumberLabel = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.bandsRMSBox = new System.Windows.Forms.CheckBox();
            this.bandsPeakNumberEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.referenceBox = new System.Windows.Forms.ComboBox();
            this.endTransEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.endEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.startEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.startTransEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.deleteTemplateButton = new System.Windows.Forms.Button();
            this.newButton = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.orderTracingEdit = new System.Windows.Forms.ComboBox();
            this.orderActiveBox = new System.Windows.Forms.CheckBox();
            this.orderPeakNumber = new Zalveria.Math.Single.Controls.FloatEdit();
            this.orderEdit = new Zalveria.Math.Single.Controls.FloatEdit();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.averagesMade = new System.Windows.Forms.Label();
            this.freqBinSpaceLabel = new System.Windows.Forms.Label();
            this.nyquistLabel = new System.Windows.Forms.Label();
            this.samplesAnaLabel = new System.Windows.Forms.Label();
            this.freqBinsLabel = new System.Windows.Forms.Label();
            this.signalLenLabel = new System.Windows.Forms.Label();
            this.freqResLabel = new System.Windows.Forms.Label();
            this.FSLabel = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.button9 = new System.Windows.Forms.Button();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.phaseFormatEdit = new System.Windows.Forms.TextBox();
            this.ampltFormatEdit = new System.Windows.Forms.TextBox();
            this.freqFormatEdit = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.includeBandsBox = new System.Windows.Forms.CheckBox();
            this.dateTimeBox = new System.Windows.Forms.CheckBox();
            this.includePhaseBox = new System.Windows.Forms.CheckBox();
            this.includeLinesBox = new System.Windows.Forms.CheckBox();
            this.includePeaksBox = new System.Windows.Forms.CheckBox();
            this.includeInfoBox = new System.Windows.Forms.CheckBox();
            this.windowEditMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.liveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.stayOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.windowEditMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.OKbutton);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.optionsButton);
            this.panel1.Controls.Add(this.updateButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 275);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(491, 47);
            this.panel1.TabIndex = 0;
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(161, 12);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 3;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(242, 12);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // optionsButton
            // 
            this.optionsButton.Location = new System.Drawing.Point(323, 12);
            this.optionsButton.Name = "optionsButton";
            this.optionsButton.Size = new System.Drawing.Size(75, 23);
            this.optionsButton.TabIndex = 1;
            this.optionsButton.Text = "Options...";
            this.optionsButton.UseVisualStyleBackColor = true;
            this.optionsButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.optionsButton_MouseDown);
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(404, 12);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(75, 23);
            this.updateButton.TabIndex = 0;
            this.updateButton.Text = "Update";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(491, 275);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(483, 249);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Basic";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.averagesLabel);
            this.groupBox3.Controls.Add(this.expDecayLabel);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.averagesMadeLabel);
            this.groupBox3.Controls.Add(this.resetButton);
            this.groupBox3.Controls.Add(this.averagingTypeBox);
            this.groupBox3.Controls.Add(this.expDecayBox);
            this.groupBox3.Controls.Add(this.averagesEdit);
            this.groupBox3.Location = new System.Drawing.Point(8, 133);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(469, 100);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Averaging";
            // 
            // averagesLabel
            // 
            this.averagesLabel.AutoSize = true;
            this.averagesLabel.Location = new System.Drawing.Point(248, 50);
            this.averagesLabel.Name = "averagesLabel";
            this.averagesLabel.Size = new System.Drawing.Size(142, 13);
            this.averagesLabel.TabIndex = 7;
            this.averagesLabel.Text = "Number of averages to take:";
            // 
            // expDecayLabel
            // 
            this.expDecayLabel.AutoSize = true;
            this.expDecayLabel.Location = new System.Drawing.Point(263, 22);
            this.expDecayLabel.Name = "expDecayLabel";
            this.expDecayLabel.Size = new System.Drawing.Size(127, 13);
            this.expDecayLabel.TabIndex = 6;
            this.expDecayLabel.Text = "Exponential decay factor:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Averaging type:";
            // 
            // averagesMadeLabel
            // 
            this.averagesMadeLabel.AutoSize = true;
            this.averagesMadeLabel.Location = new System.Drawing.Point(6, 51);
            this.averagesMadeLabel.Name = "averagesMadeLabel";
            this.averagesMadeLabel.Size = new System.Drawing.Size(93, 13);
            this.averagesMadeLabel.TabIndex = 4;
            this.averagesMadeLabel.Text = "Averages made: 0";
            // 
            // resetButton
            // 
            this.resetButton.Location = new System.Drawing.Point(139, 46);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 3;
            this.resetButton.Text = "Reset";
            this.toolTip.SetToolTip(this.resetButton, "Reset averaging.");
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // averagingTypeBox
            // 
            this.averagingTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.averagingTypeBox.FormattingEnabled = true;
            this.averagingTypeBox.Items.AddRange(new object[] {
            "Linear infinite",
            "Exponential Infinite",
            "Linear finite"});
            this.averagingTypeBox.Location = new System.Drawing.Point(93, 19);
            this.averagingTypeBox.Name = "averagingTypeBox";
            this.averagingTypeBox.Size = new System.Drawing.Size(121, 21);
            this.averagingTypeBox.TabIndex = 2;
            this.toolTip.SetToolTip(this.averagingTypeBox, "Select averaging type");
            this.averagingTypeBox.SelectedIndexChanged += new System.EventHandler(this.averagingTypeBox_SelectedIndexChanged);
            // 
            // expDecayBox
            // 
            this.expDecayBox.Increment = "1";
            this.expDecayBox.IntegerIncrement = true;
            this.expDecayBox.Location = new System.Drawing.Point(396, 19);
            this.expDecayBox.MaxValue = "3000000";
            this.expDecayBox.Name = "expDecayBox";
            this.expDecayBox.ReFormat = "0";
            this.expDecayBox.Scientific = false;
            this.expDecayBox.Size = new System.Drawing.Size(63, 20);
            this.expDecayBox.StoreInRegistry = false;
            this.expDecayBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.expDecayBox, "Used by infinite exponential averaging to indicate the rate of the decay");
            this.expDecayBox.Value = "5";
            this.expDecayBox.TextChanged += new System.EventHandler(this.expDecayBox_TextChanged);
            // 
            // averagesEdit
            // 
            this.averagesEdit.Increment = "1";
            this.averagesEdit.IntegerIncrement = true;
            this.averagesEdit.Location = new System.Drawing.Point(396, 48);
            this.averagesEdit.MaxValue = "3000000";
            this.averagesEdit.Name = "averagesEdit";
            this.averagesEdit.ReFormat = "0";
            this.averagesEdit.Scientific = false;
            this.averagesEdit.Size = new System.Drawing.Size(63, 20);
            this.averagesEdit.StoreInRegistry = false;
            this.averagesEdit.TabIndex = 0;
            this.toolTip.SetToolTip(this.averagesEdit, "Defines number of avarages");
            this.averagesEdit.Value = "20";
            this.averagesEdit.TextChanged += new System.EventHandler(this.averagesEdit_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.frequencyLinesButton);
            this.groupBox2.Controls.Add(this.singleLinesBox);
            this.groupBox2.Controls.Add(this.frequencyEdit);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(295, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(182, 121);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Higher order control";
            this.toolTip.SetToolTip(this.groupBox2, "Select the frequency line from the bispectrum to be analyzed.");
            // 
            // frequencyLinesButton
            // 
            this.frequencyLinesButton.Location = new System.Drawing.Point(35, 80);
            this.frequencyLinesButton.Name = "frequencyLinesButton";
            this.frequencyLinesButton.Size = new System.Drawing.Size(120, 23);
            this.frequencyLinesButton.TabIndex = 3;
            this.frequencyLinesButton.Text = "Frequency lines...";
            this.frequencyLinesButton.UseVisualStyleBackColor = true;
            this.frequencyLinesButton.Click += new System.EventHandler(this.frequencyLinesButton_Click);
            // 
            // singleLinesBox
            // 
            this.singleLinesBox.AutoSize = true;
            this.singleLinesBox.Location = new System.Drawing.Point(9, 46);
            this.singleLinesBox.Name = "singleLinesBox";
            this.singleLinesBox.Size = new System.Drawing.Size(101, 17);
            this.singleLinesBox.TabIndex = 2;
            this.singleLinesBox.Text = "Single lines only";
            this.toolTip.SetToolTip(this.singleLinesBox, "If checked, only specified frequency lines will be computed.");
            this.singleLinesBox.UseVisualStyleBackColor = true;
            this.singleLinesBox.CheckedChanged += new System.EventHandler(this.singleLinesBox_CheckedChanged);
            // 
            // frequencyEdit
            // 
            this.frequencyEdit.Location = new System.Drawing.Point(109, 20);
            this.frequencyEdit.Name = "frequencyEdit";
            this.frequencyEdit.ReFormat = "0";
            this.frequencyEdit.Size = new System.Drawing.Size(55, 20);
            this.frequencyEdit.StoreInRegistry = false;
            this.frequencyEdit.TabIndex = 1;
            this.frequencyEdit.Value = "1";
            this.frequencyEdit.TextChanged += new System.EventHandler(this.frequencyEdit_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Analyze frequency:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.flipBox);
            this.groupBox1.Controls.Add(this.conjugateExtendBox);
            this.groupBox1.Controls.Add(this.removeDCBox);
            this.groupBox1.Controls.Add(this.sidelobeAttLabel2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.zeroPaddingBox);
            this.groupBox1.Controls.Add(this.sidelobeAttBox);
            this.groupBox1.Controls.Add(this.sidelobeAttLabel);
            this.groupBox1.Controls.Add(this.windowBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(281, 121);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Spectrum parameters";
            // 
            // flipBox
            // 
            this.flipBox.AutoSize = true;
            this.flipBox.Location = new System.Drawing.Point(175, 97);
            this.flipBox.Name = "flipBox";
            this.flipBox.Size = new System.Drawing.Size(90, 17);
            this.flipBox.TabIndex = 8;
            this.flipBox.Text = "Conjugate flip";
            this.toolTip.SetToolTip(this.flipBox, "If True, the conjugate symmetric spectrum part will be placed to the left.");
            this.flipBox.UseVisualStyleBackColor = true;
            this.flipBox.CheckedChanged += new System.EventHandler(this.flipBox_CheckedChanged);
            // 
            // conjugateExtendBox
            // 
            this.conjugateExtendBox.AutoSize = true;
            this.conjugateExtendBox.Location = new System.Drawing.Point(9, 97);
            this.conjugateExtendBox.Name = "conjugateExtendBox";
            this.conjugateExtendBox.Size = new System.Drawing.Size(109, 17);
            this.conjugateExtendBox.TabIndex = 2;
            this.conjugateExtendBox.Text = "Conjugate extend";
            this.toolTip.SetToolTip(this.conjugateExtendBox, "Conjugate and mirror existing spectrum and append to the right.");
            this.conjugateExtendBox.UseVisualStyleBackColor = true;
            this.conjugateExtendBox.CheckedChanged += new System.EventHandler(this.conjugateExtendBox_CheckedChanged);
            // 
            // removeDCBox
            // 
            this.removeDCBox.AutoSize = true;
            this.removeDCBox.Location = new System.Drawing.Point(194, 72);
            this.removeDCBox.Name = "removeDCBox";
            this.removeDCBox.Size = new System.Drawing.Size(84, 17);
            this.removeDCBox.TabIndex = 7;
            this.removeDCBox.Text = "Remove DC";
            this.toolTip.SetToolTip(this.removeDCBox, "Subtract the mean from the signal before applying frequency transform");
            this.removeDCBox.UseVisualStyleBackColor = true;
            this.removeDCBox.CheckedChanged += new System.EventHandler(this.removeDCBox_CheckedChanged);
            // 
            // sidelobeAttLabel2
            // 
            this.sidelobeAttLabel2.AutoSize = true;
            this.sidelobeAttLabel2.Location = new System.Drawing.Point(191, 46);
            this.sidelobeAttLabel2.Name = "sidelobeAttLabel2";
            this.sidelobeAttLabel2.Size = new System.Drawing.Size(26, 13);
            this.sidelobeAttLabel2.TabIndex = 6;
            this.sidelobeAttLabel2.Text = "[dB]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Zero padding:";
            // 
            // zeroPaddingBox
            // 
            this.zeroPaddingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zeroPaddingBox.FormattingEnabled = true;
            this.zeroPaddingBox.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.zeroPaddingBox.Location = new System.Drawing.Point(85, 70);
            this.zeroPaddingBox.Name = "zeroPaddingBox";
            this.zeroPaddingBox.Size = new System.Drawing.Size(103, 21);
            this.zeroPaddingBox.TabIndex = 4;
            this.toolTip.SetToolTip(this.zeroPaddingBox, "Define FFT interpolation factor for higher amplitude and frequency accuracy");
            this.zeroPaddingBox.SelectedIndexChanged += new System.EventHandler(this.zeroPaddingBox_SelectedIndexChanged);
            // 
            // sidelobeAttBox
            // 
            this.sidelobeAttBox.Location = new System.Drawing.Point(93, 44);
            this.sidelobeAttBox.Name = "sidelobeAttBox";
            this.sidelobeAttBox.ReFormat = "0";
            this.sidelobeAttBox.Scientific = false;
            this.sidelobeAttBox.Size = new System.Drawing.Size(92, 20);
            this.sidelobeAttBox.StoreInRegistry = false;
            this.sidelobeAttBox.TabIndex = 3;
            this.toolTip.SetToolTip(this.sidelobeAttBox, "Define the sidelobe attenuation of Kaiser\'s and Chebyshev\'s window functions");
            this.sidelobeAttBox.Value = "40";
            this.sidelobeAttBox.TextChanged += new System.EventHandler(this.sidelobeAttBox_TextChanged);
            // 
            // sidelobeAttLabel
            // 
            this.sidelobeAttLabel.AutoSize = true;
            this.sidelobeAttLabel.Location = new System.Drawing.Point(6, 46);
            this.sidelobeAttLabel.Name = "sidelobeAttLabel";
            this.sidelobeAttLabel.Size = new System.Drawing.Size(81, 13);
            this.sidelobeAttLabel.TabIndex = 2;
            this.sidelobeAttLabel.Text = "Sidelobe atten.:";
            // 
            // windowBox
            // 
            this.windowBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.windowBox.FormattingEnabled = true;
            this.windowBox.Items.AddRange(new object[] {
            "Rectangular",
            "Hanning",
            "Hamming",
            "FlatTop",
            "Bartlet",
            "Blackman",
            "BlackmanHarris",
            "BlackmanExact",
            "CosineTappered",
            "Kaiser",
            "Chebyshev",
            "Exponent"});
            this.windowBox.Location = new System.Drawing.Point(65, 17);
            this.windowBox.Name = "windowBox";
            this.windowBox.Size = new System.Drawing.Size(167, 21);
            this.windowBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.windowBox, "Select the windowing function used by FFT");
            this.windowBox.SelectedIndexChanged += new System.EventHandler(this.windowBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Window:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.updatePeaksButton);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(483, 249);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Peaks";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // updatePeaksButton
            // 
            this.updatePeaksButton.Location = new System.Drawing.Point(383, 186);
            this.updatePeaksButton.Name = "updatePeaksButton";
            this.updatePeaksButton.Size = new System.Drawing.Size(94, 23);
            this.updatePeaksButton.TabIndex = 2;
            this.updatePeaksButton.Text = "Update peaks";
            this.updatePeaksButton.UseVisualStyleBackColor = true;
            this.updatePeaksButton.Click += new System.EventHandler(this.updatePeaksButton_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.traceIntervalLabel);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.BWHighLabel);
            this.groupBox5.Controls.Add(this.BWLowLabel);
            this.groupBox5.Controls.Add(this.fullBWBox);
            this.groupBox5.Controls.Add(this.traceIntervalEdit);
            this.groupBox5.Controls.Add(this.bandwidthHEdit);
            this.groupBox5.Controls.Add(this.bandwidthLEdit);
            this.groupBox5.Location = new System.Drawing.Point(6, 97);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(471, 83);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Bandwidth selection";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(381, 24);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(21, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "[%]";
            // 
            // traceIntervalLabel
            // 
            this.traceIntervalLabel.AutoSize = true;
            this.traceIntervalLabel.Location = new System.Drawing.Point(229, 24);
            this.traceIntervalLabel.Name = "traceIntervalLabel";
            this.traceIntervalLabel.Size = new System.Drawing.Size(75, 13);
            this.traceIntervalLabel.TabIndex = 8;
            this.traceIntervalLabel.Text = "Trace interval:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(157, 50);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(26, 13);
            this.label16.TabIndex = 7;
            this.label16.Text = "[Hz]";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(157, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(26, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "[Hz]";
            // 
            // BWHighLabel
            // 
            this.BWHighLabel.AutoSize = true;
            this.BWHighLabel.Location = new System.Drawing.Point(17, 50);
            this.BWHighLabel.Name = "BWHighLabel";
            this.BWHighLabel.Size = new System.Drawing.Size(32, 13);
            this.BWHighLabel.TabIndex = 5;
            this.BWHighLabel.Text = "High:";
            // 
            // BWLowLabel
            // 
            this.BWLowLabel.AutoSize = true;
            this.BWLowLabel.Location = new System.Drawing.Point(17, 24);
            this.BWLowLabel.Name = "BWLowLabel";
            this.BWLowLabel.Size = new System.Drawing.Size(30, 13);
            this.BWLowLabel.TabIndex = 4;
            this.BWLowLabel.Text = "Low:";
            // 
            // fullBWBox
            // 
            this.fullBWBox.AutoSize = true;
            this.fullBWBox.Location = new System.Drawing.Point(232, 49);
            this.fullBWBox.Name = "fullBWBox";
            this.fullBWBox.Size = new System.Drawing.Size(113, 17);
            this.fullBWBox.TabIndex = 3;
            this.fullBWBox.Text = "Use full bandwidth";
            this.toolTip.SetToolTip(this.fullBWBox, "Peaks will be searched for in the entire spectrum.");
            this.fullBWBox.UseVisualStyleBackColor = true;
            this.fullBWBox.CheckedChanged += new System.EventHandler(this.fullBWBox_CheckedChanged);
            // 
            // traceIntervalEdit
            // 
            this.traceIntervalEdit.Increment = "1";
            this.traceIntervalEdit.Location = new System.Drawing.Point(310, 22);
            this.traceIntervalEdit.MaxValue = "100";
            this.traceIntervalEdit.Name = "traceIntervalEdit";
            this.traceIntervalEdit.ReFormat = "00.0#;-0.0#";
            this.traceIntervalEdit.Scientific = false;
            this.traceIntervalEdit.Size = new System.Drawing.Size(65, 20);
            this.traceIntervalEdit.TabIndex = 2;
            this.toolTip.SetToolTip(this.traceIntervalEdit, "Amount of total bandwidth in % around the marked peak to search for its new posit" +
                    "ion.");
            this.traceIntervalEdit.Value = "00.0";
            this.traceIntervalEdit.TextChanged += new System.EventHandler(this.traceIntervalEdit_TextChanged);
            // 
            // bandwidthHEdit
            // 
            this.bandwidthHEdit.Increment = "1";
            this.bandwidthHEdit.Location = new System.Drawing.Point(86, 48);
            this.bandwidthHEdit.MaxValue = "1e+30";
            this.bandwidthHEdit.Name = "bandwidthHEdit";
            this.bandwidthHEdit.ReFormat = "0";
            this.bandwidthHEdit.Size = new System.Drawing.Size(64, 20);
            this.bandwidthHEdit.TabIndex = 1;
            this.bandwidthHEdit.Value = "0";
            this.toolTip.SetToolTip(this.bandwidthHEdit, "Higher edge frequency");
            this.bandwidthHEdit.TextChanged += new System.EventHandler(this.bandwidthHEdit_TextChanged);
            // 
            // bandwidthLEdit
            // 
            this.bandwidthLEdit.Increment = "1";
            this.bandwidthLEdit.Location = new System.Drawing.Point(87, 22);
            this.bandwidthLEdit.MaxValue = "1e+30";
            this.bandwidthLEdit.Name = "bandwidthLEdit";
            this.bandwidthLEdit.ReFormat = "0";
            this.bandwidthLEdit.Size = new System.Drawing.Size(64, 20);
            this.bandwidthLEdit.TabIndex = 0;
            this.bandwidthLEdit.Value = "0";
            this.toolTip.SetToolTip(this.bandwidthLEdit, "Lower edge frequency");
            this.bandwidthLEdit.TextChanged += new System.EventHandler(this.bandwidthLEdit_TextChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.largestLabel);
            this.groupBox4.Controls.Add(this.harmonicsLabel);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.largestEdit);
            this.groupBox4.Controls.Add(this.harmonicsEdit);
            this.groupBox4.Controls.Add(this.peakTraceBox);
            this.groupBox4.Location = new System.Drawing.Point(6, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(471, 85);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Peak tracing";
            // 
            // largestLabel
            // 
            this.largestLabel.AutoSize = true;
            this.largestLabel.Location = new System.Drawing.Point(221, 25);
            this.largestLabel.Name = "largestLabel";
            this.largestLabel.Size = new System.Drawing.Size(77, 13);
            this.largestLabel.TabIndex = 5;
            this.largestLabel.Text = "Largest peaks:";
            // 
            // harmonicsLabel
            // 
            this.harmonicsLabel.AutoSize = true;
            this.harmonicsLabel.Location = new System.Drawing.Point(17, 51);
            this.harmonicsLabel.Name = "harmonicsLabel";
            this.harmonicsLabel.Size = new System.Drawing.Size(60, 13);
            this.harmonicsLabel.TabIndex = 4;
            this.harmonicsLabel.Text = "Harmonics:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Peak trace:";
            // 
            // largestEdit
            // 
            this.largestEdit.Increment = "1";
            this.largestEdit.IntegerIncrement = true;
            this.largestEdit.Location = new System.Drawing.Point(304, 23);
            this.largestEdit.MaxValue = "600";
            this.largestEdit.Name = "largestEdit";
            this.largestEdit.ReFormat = "0";
            this.largestEdit.Scientific = false;
            this.largestEdit.Size = new System.Drawing.Size(57, 20);
            this.largestEdit.StoreInRegistry = false;
            this.largestEdit.TabIndex = 2;
            this.toolTip.SetToolTip(this.largestEdit, "Number of largest peaks to be marked.");
            this.largestEdit.Value = "1";
            this.largestEdit.TextChanged += new System.EventHandler(this.largestEdit_TextChanged);
            // 
            // harmonicsEdit
            // 
            this.harmonicsEdit.Increment = "1";
            this.harmonicsEdit.IntegerIncrement = true;
            this.harmonicsEdit.Location = new System.Drawing.Point(86, 49);
            this.harmonicsEdit.MaxValue = "30";
            this.harmonicsEdit.Name = "harmonicsEdit";
            this.harmonicsEdit.ReFormat = "0";
            this.harmonicsEdit.Scientific = false;
            this.harmonicsEdit.Size = new System.Drawing.Size(64, 20);
            this.harmonicsEdit.StoreInRegistry = false;
            this.harmonicsEdit.TabIndex = 1;
            this.toolTip.SetToolTip(this.harmonicsEdit, "Number of harmonics to be marked.");
            this.harmonicsEdit.Value = "10";
            this.harmonicsEdit.TextChanged += new System.EventHandler(this.harmonicsEdit_TextChanged);
            // 
            // peakTraceBox
            // 
            this.peakTraceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.peakTraceBox.FormattingEnabled = true;
            this.peakTraceBox.Items.AddRange(new object[] {
            "None",
            "Current",
            "Largest",
            "Amplt harmonics",
            "Freq harmonics",
            "All"});
            this.peakTraceBox.Location = new System.Drawing.Point(86, 22);
            this.peakTraceBox.Name = "peakTraceBox";
            this.peakTraceBox.Size = new System.Drawing.Size(121, 21);
            this.peakTraceBox.TabIndex = 0;
            this.toolTip.SetToolTip(this.peakTraceBox, "Defines how peaks will be marked.");
            this.peakTraceBox.SelectedIndexChanged += new System.EventHandler(this.peakTraceBox_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.bandsBox);
            this.tabPage3.Controls.Add(this.deleteBandButton);
            this.tabPage3.Controls.Add(this.addSignalButton);
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Controls.Add(this.saveAsButton);
            this.tabPage3.Controls.Add(this.deleteTemplateButton);
            this.tabPage3.Controls.Add(this.newButton);
            this.tabPage3.Controls.Add(this.templateCombo);
            this.tabPage3.Controls.Add(this.label19);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(483, 249);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Bands";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // bandsBox
            // 
            this.bandsBox.CheckBoxes = true;
            this.bandsBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.bandsBox.ComboBox = this.templateCombo;
            this.bandsBox.FullRowSelect = true;
            this.bandsBox.GridLines = true;
            this.bandsBox.HideSelection = false;
            this.bandsBox.Location = new System.Drawing.Point(6, 37);
            this.bandsBox.MultiSelect = false;
            this.bandsBox.Name = "bandsBox";
            this.bandsBox.ST = null;
            this.bandsBox.Size = new System.Drawing.Size(216, 177);
            this.bandsBox.TabIndex = 17;
            this.bandsBox.UseCompatibleStateImageBehavior = false;
            this.bandsBox.View = System.Windows.Forms.View.Details;
            this.bandsBox.OnLineDefinition += new Zalveria.Signal.LineDefinitionEventHandler(this.bandsBox_OnLineDefinition);
            this.bandsBox.DoubleClick += new System.EventHandler(this.bandsBox_DoubleClick);
            this.bandsBox.OnMtxDataIsDirty += new System.EventHandler(this.bandsBox_OnMtxDataIsDirty);
            this.bandsBox.OnUpdateEdits += new Zalveria.Signal.LineDefinitionEventHandler(this.bandsBox_OnUpdateEdits);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "  Nr.";
            this.columnHeader1.Width = 38;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Range";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 85;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "RMS";
            this.columnHeader3.Width = 82;
            // 
            // templateCombo
            // 
            this.templateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateCombo.FormattingEnabled = true;
            this.templateCombo.Location = new System.Drawing.Point(73, 8);
            this.templateCombo.Name = "templateCombo";
            this.templateCombo.Size = new System.Drawing.Size(121, 21);
            this.templateCombo.TabIndex = 1;
            this.toolTip.SetToolTip(this.templateCombo, "Defines the template to be used.");
            // 
            // deleteBandButton
            // 
            this.deleteBandButton.Location = new System.Drawing.Point(87, 220);
            this.deleteBandButton.Name = "deleteBandButton";
            this.deleteBandButton.Size = new System.Drawing.Size(75, 23);
            this.deleteBandButton.TabIndex = 7;
            this.deleteBandButton.Text = "Delete";
            this.toolTip.SetToolTip(this.deleteBandButton, "Delete selected frequency band definition");
            this.deleteBandButton.UseVisualStyleBackColor = true;
            this.deleteBandButton.Click += new System.EventHandler(this.deleteBandButton_Click);
            // 
            // addSignalButton
            // 
            this.addSignalButton.Location = new System.Drawing.Point(6, 220);
            this.addSignalButton.Name = "addSignalButton";
            this.addSignalButton.Size = new System.Drawing.Size(75, 23);
            this.addSignalButton.TabIndex = 6;
            this.addSignalButton.Text = "Add band";
            this.toolTip.SetToolTip(this.addSignalButton, "Add a new frequency band definition.");
            this.addSignalButton.UseVisualStyleBackColor = true;
            this.addSignalButton.Click += new System.EventHandler(this.addSignalButton_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.HzLabel4);
            this.groupBox6.Controls.Add(this.HzLabel3);
            this.groupBox6.Controls.Add(this.HzLabel2);
            this.groupBox6.Controls.Add(this.HzLabel1);
            this.groupBox6.Controls.Add(this.peakNumberLabel);
            this.groupBox6.Controls.Add(this.label24);
            this.groupBox6.Controls.Add(this.label23);
            this.groupBox6.Controls.Add(this.label22);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.bandsRMSBox);
            this.groupBox6.Controls.Add(this.bandsPeakNumberEdit);
            this.groupBox6.Controls.Add(this.referenceBox);
            this.groupBox6.Controls.Add(this.endTransEdit);
            this.groupBox6.Controls.Add(this.endEdit);
            this.groupBox6.Controls.Add(this.startEdit);
            this.groupBox6.Controls.Add(this.startTransEdit);
            this.groupBox6.Location = new System.Drawing.Point(228, 37);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(247, 206);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Band parameters";
            // 
            // HzLabel4
            // 
            this.HzLabel4.AutoSize = true;
            this.HzLabel4.Location = new System.Drawing.Point(207, 99);
            this.HzLabel4.Name = "HzLabel4";
            this.HzLabel4.Size = new System.Drawing.Size(26, 13);
            this.HzLabel4.TabIndex = 16;
            this.HzLabel4.Text = "[Hz]";
            // 
            // HzLabel3
            // 
            this.HzLabel3.AutoSize = true;
            this.HzLabel3.Location = new System.Drawing.Point(207, 73);
            this.HzLabel3.Name = "HzLabel3";
            this.HzLabel3.Size = new System.Drawing.Size(26, 13);
            this.HzLabel3.TabIndex = 15;
            this.HzLabel3.Text = "[Hz]";
            // 
            // HzLabel2
            // 
            this.HzLabel2.AutoSize = true;
            this.HzLabel2.Location = new System.Drawing.Point(207, 47);
            this.HzLabel2.Name = "HzLabel2";
            this.HzLabel2.Size = new System.Drawing.Size(26, 13);
            this.HzLabel2.TabIndex = 14;
            this.HzLabel2.Text = "[Hz]";
            // 
            // HzLabel1
            // 
            this.HzLabel1.AutoSize = true;
            this.HzLabel1.Location = new System.Drawing.Point(208, 21);
            this.HzLabel1.Name = "HzLabel1";
            this.HzLabel1.Size = new System.Drawing.Size(26, 13);
            this.HzLabel1.TabIndex = 13;
            this.HzLabel1.Text = "[Hz]";
            // 
            // peakNumberLabel
            // 
            this.peakNumberLabel.AutoSize = true;
            this.peakNumberLabel.Location = new System.Drawing.Point(20, 152);
            this.peakNumberLabel.Name = "peakNumberLabel";
            this.peakNumberLabel.Size = new System.Drawing.Size(73, 13);
            this.peakNumberLabel.TabIndex = 12;
            this.peakNumberLabel.Text = "Peak number:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(33, 126);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 13);
            this.label24.TabIndex = 11;
            this.label24.Text = "Reference:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(19, 99);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(74, 13);
            this.label23.TabIndex = 10;
            this.label23.Text = "End transition:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(64, 73);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(29, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "End:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(61, 47);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(32, 13);
            this.label21.TabIndex = 8;
            this.label21.Text = "Start:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(17, 21);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 13);
            this.label20.TabIndex = 7;
            this.label20.Text = "Start transition:";
            // 
            // bandsRMSBox
            // 
            this.bandsRMSBox.AutoSize = true;
            this.bandsRMSBox.Location = new System.Drawing.Point(99, 176);
            this.bandsRMSBox.Name = "bandsRMSBox";
            this.bandsRMSBox.Size = new System.Drawing.Size(139, 17);
            this.bandsRMSBox.TabIndex = 6;
            this.bandsRMSBox.Text = "Adjust for spectrum type";
            this.toolTip.SetToolTip(this.bandsRMSBox, "The RMS of the frequency bands will always be the same, regardless of the spectr" +
                    "um type, if checked.");
            this.bandsRMSBox.UseVisualStyleBackColor = true;
            // 
            // bandsPeakNumberEdit
            // 
            this.bandsPeakNumberEdit.Increment = "1";
            this.bandsPeakNumberEdit.IntegerIncrement = true;
            this.bandsPeakNumberEdit.Location = new System.Drawing.Point(99, 150);
            this.bandsPeakNumberEdit.MaxValue = "32000";
            this.bandsPeakNumberEdit.Name = "bandsPeakNumberEdit";
            this.bandsPeakNumberEdit.ReFormat = "0.00#;-0.00#";
            this.bandsPeakNumberEdit.Size = new System.Drawing.Size(102, 20);
            this.bandsPeakNumberEdit.TabIndex = 5;
            this.toolTip.SetToolTip(this.bandsPeakNumberEdit, "If the reference of the frequency band is a selected peak, this defines the peak " +
                    "number.");
            this.bandsPeakNumberEdit.Value = "1";
            this.bandsPeakNumberEdit.TextChanged += new System.EventHandler(this.startTransEdit_TextChanged);
            this.bandsPeakNumberEdit.Leave += new System.EventHandler(this.startTransEdit_Leave);
            this.bandsPeakNumberEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTransEdit_KeyDown);
            // 
            // referenceBox
            // 
            this.referenceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.referenceBox.FormattingEnabled = true;
            this.referenceBox.Items.AddRange(new object[] {
            "Sampling freq.",
            "Nyquist freq.",
            "Order freq.",
            "N\'th peak"});
            this.referenceBox.Location = new System.Drawing.Point(99, 123);
            this.referenceBox.Name = "referenceBox";
            this.referenceBox.Size = new System.Drawing.Size(103, 21);
            this.referenceBox.TabIndex = 4;
            this.toolTip.SetToolTip(this.referenceBox, "The frequency band can be selected with a reference");
            this.referenceBox.SelectedIndexChanged += new System.EventHandler(this.referenceBox_SelectedIndexChanged);
            // 
            // endTransEdit
            // 
            this.endTransEdit.Increment = "1";
            this.endTransEdit.Location = new System.Drawing.Point(99, 97);
            this.endTransEdit.MaxValue = "1e+38";
            this.endTransEdit.Name = "endTransEdit";
            this.endTransEdit.ReFormat = "0.00#;-0.00#";
            this.endTransEdit.Size = new System.Drawing.Size(102, 20);
            this.endTransEdit.StoreInRegistry = false;
            this.endTransEdit.TabIndex = 3;
            this.endTransEdit.Value = "0";
            this.toolTip.SetToolTip(this.endTransEdit, "Transition region end frequency");
            this.endTransEdit.TextChanged += new System.EventHandler(this.startTransEdit_TextChanged);
            this.endTransEdit.Leave += new System.EventHandler(this.startTransEdit_Leave);
            this.endTransEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTransEdit_KeyDown);
            // 
            // endEdit
            // 
            this.endEdit.Increment = "1";
            this.endEdit.Location = new System.Drawing.Point(99, 71);
            this.endEdit.MaxValue = "1e+38";
            this.endEdit.Name = "endEdit";
            this.endEdit.ReFormat = "0.00#;-0.00#";
            this.endEdit.Size = new System.Drawing.Size(102, 20);
            this.endEdit.StoreInRegistry = false;
            this.endEdit.TabIndex = 2;
            this.endEdit.Value = "0";
            this.toolTip.SetToolTip(this.endEdit, "Constant region end frequency");
            this.endEdit.TextChanged += new System.EventHandler(this.startTransEdit_TextChanged);
            this.endEdit.Leave += new System.EventHandler(this.startTransEdit_Leave);
            this.endEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTransEdit_KeyDown);
            // 
            // startEdit
            // 
            this.startEdit.Increment = "1";
            this.startEdit.Location = new System.Drawing.Point(99, 45);
            this.startEdit.MaxValue = "1e+38";
            this.startEdit.Name = "startEdit";
            this.startEdit.ReFormat = "0.00#;-0.00#";
            this.startEdit.Size = new System.Drawing.Size(102, 20);
            this.startEdit.StoreInRegistry = false;
            this.startEdit.TabIndex = 1;
            this.startEdit.Value = "0";
            this.toolTip.SetToolTip(this.startEdit, "Constant region start frequency");
            this.startEdit.TextChanged += new System.EventHandler(this.startTransEdit_TextChanged);
            this.startEdit.Leave += new System.EventHandler(this.startTransEdit_Leave);
            this.startEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTransEdit_KeyDown);
            // 
            // startTransEdit
            // 
            this.startTransEdit.Increment = "1";
            this.startTransEdit.Location = new System.Drawing.Point(100, 19);
            this.startTransEdit.MaxValue = "1e+38";
            this.startTransEdit.Name = "startTransEdit";
            this.startTransEdit.ReFormat = "0.00#;-0.00#";
            this.startTransEdit.Size = new System.Drawing.Size(102, 20);
            this.startTransEdit.StoreInRegistry = false;
            this.startTransEdit.TabIndex = 0;
            this.startTransEdit.Value = "0";
            this.toolTip.SetToolTip(this.startTransEdit, "Transition region start frequency");
            this.startTransEdit.TextChanged += new System.EventHandler(this.startTransEdit_TextChanged);
            this.startTransEdit.Leave += new System.EventHandler(this.startTransEdit_Leave);
            this.startTransEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.startTransEdit_KeyDown);
            // 
            // saveAsButton
            // 
            this.saveAsButton.Location = new System.Drawing.Point(400, 8);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(75, 23);
            this.saveAsButton.TabIndex = 4;
            this.saveAsButton.Text = "Save as...";
            this.toolTip.SetToolTip(this.saveAsButton, "Save template under a different name...");
            this.saveAsButton.UseVisualStyleBackColor = true;
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            // 
            // deleteTemplateButton
            // 
            this.deleteTemplateButton.Location = new System.Drawing.Point(319, 8);
            this.deleteTemplateButton.Name = "deleteTemplateButton";
            this.deleteTemplateButton.Size = new System.Drawing.Size(75, 23);
            this.deleteTemplateButton.TabIndex = 3;
            this.deleteTemplateButton.Text = "Delete";
            this.toolTip.SetToolTip(this.deleteTemplateButton, "Delete currently selected temlpate");
            this.deleteTemplateButton.UseVisualStyleBackColor = true;
            this.deleteTemplateButton.Click += new System.EventHandler(this.deleteTemplateButton_Click);
            // 
            // newButton
            // 
            this.newButton.Location = new System.Drawing.Point(238, 8);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(75, 23);
            this.newButton.TabIndex = 2;
            this.newButton.Text = "New";
            this.toolTip.SetToolTip(this.newButton, "New frequency band template...");
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 13);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Templates:";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox7);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(483, 249);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Order";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label32);
            this.groupBox7.Controls.Add(this.label31);
            this.groupBox7.Controls.Add(this.label30);
            this.groupBox7.Controls.Add(this.orderTracingEdit);
            this.groupBox7.Controls.Add(this.orderActiveBox);
            this.groupBox7.Controls.Add(this.orderPeakNumber);
            this.groupBox7.Controls.Add(this.orderEdit);
            this.groupBox7.Location = new System.Drawing.Point(8, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(469, 85);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Parameters";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(235, 48);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(73, 13);
            this.label32.TabIndex = 6;
            this.label32.Text = "Peak number:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(28, 48);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(46, 13);
            this.label31.TabIndex = 5;
            this.label31.Text = "Tracing:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(14, 21);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(60, 13);
            this.label30.TabIndex = 4;
            this.label30.Text = "Frequency:";
            // 
            // orderTracingEdit
            // 
            this.orderTracingEdit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orderTracingEdit.FormattingEnabled = true;
            this.orderTracingEdit.Items.AddRange(new object[] {
            "None",
            "N\'th peak",
            "Largest peak"});
            this.orderTracingEdit.Location = new System.Drawing.Point(80, 45);
            this.orderTracingEdit.Name = "orderTracingEdit";
            this.orderTracingEdit.Size = new System.Drawing.Size(121, 21);
            this.orderTracingEdit.TabIndex = 3;
            this.toolTip.SetToolTip(this.orderTracingEdit, "Specifies how to track the order frequency.");
            this.orderTracingEdit.SelectedIndexChanged += new System.EventHandler(this.orderTracingEdit_SelectedIndexChanged);
            // 
            // orderActiveBox
            // 
            this.orderActiveBox.AutoSize = true;
            this.orderActiveBox.Location = new System.Drawing.Point(238, 20);
            this.orderActiveBox.Name = "orderActiveBox";
            this.orderActiveBox.Size = new System.Drawing.Size(56, 17);
            this.orderActiveBox.TabIndex = 2;
            this.orderActiveBox.Text = "Active";
            this.orderActiveBox.UseVisualStyleBackColor = true;
            this.orderActiveBox.CheckedChanged += new System.EventHandler(this.orderActiveBox_CheckedChanged);
            // 
            // orderPeakNumber
            // 
            this.orderPeakNumber.Increment = "1";
            this.orderPeakNumber.IntegerIncrement = true;
            this.orderPeakNumber.Location = new System.Drawing.Point(314, 46);
            this.orderPeakNumber.MaxValue = "1000";
            this.orderPeakNumber.MinValue = "1";
            this.orderPeakNumber.Name = "orderPeakNumber";
            this.orderPeakNumber.ReFormat = "0";
            this.orderPeakNumber.Scientific = false;
            this.orderPeakNumber.Size = new System.Drawing.Size(120, 20);
            this.orderPeakNumber.StoreInRegistry = false;
            this.orderPeakNumber.TabIndex = 1;
            this.toolTip.SetToolTip(this.orderPeakNumber, "If multiple peaks are selected, this defines the peak to be considered as the ord" +
                    "er frequency.");
            this.orderPeakNumber.Value = "1";
            this.orderPeakNumber.TextChanged += new System.EventHandler(this.orderPeakNumber_TextChanged);
            // 
            // orderEdit
            // 
            this.orderEdit.Increment = "1";
            this.orderEdit.Location = new System.Drawing.Point(80, 19);
            this.orderEdit.MaxValue = "1e+30";
            this.orderEdit.Name = "orderEdit";
            this.orderEdit.ReFormat = "0";
            this.orderEdit.Scientific = false;
            this.orderEdit.Size = new System.Drawing.Size(120, 20);
            this.orderEdit.StoreInRegistry = false;
            this.orderEdit.TabIndex = 0;
            this.toolTip.SetToolTip(this.orderEdit, "With this frequency will the frequency axis be normalized.");
            this.orderEdit.Value = "1";
            this.orderEdit.TextChanged += new System.EventHandler(this.orderEdit_TextChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox8);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(483, 249);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Info";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.averagesMade);
            this.groupBox8.Controls.Add(this.freqBinSpaceLabel);
            this.groupBox8.Controls.Add(this.nyquistLabel);
            this.groupBox8.Controls.Add(this.samplesAnaLabel);
            this.groupBox8.Controls.Add(this.freqBinsLabel);
            this.groupBox8.Controls.Add(this.signalLenLabel);
            this.groupBox8.Controls.Add(this.freqResLabel);
            this.groupBox8.Controls.Add(this.FSLabel);
            this.groupBox8.Location = new System.Drawing.Point(6, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(471, 106);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "General";
            // 
            // averagesMade
            // 
            this.averagesMade.AutoSize = true;
            this.averagesMade.Location = new System.Drawing.Point(229, 74);
            this.averagesMade.Name = "averagesMade";
            this.averagesMade.Size = new System.Drawing.Size(93, 13);
            this.averagesMade.TabIndex = 7;
            this.averagesMade.Text = "Averages made: 0";
            // 
            // freqBinSpaceLabel
            // 
            this.freqBinSpaceLabel.AutoSize = true;
            this.freqBinSpaceLabel.Location = new System.Drawing.Point(229, 56);
            this.freqBinSpaceLabel.Name = "freqBinSpaceLabel";
            this.freqBinSpaceLabel.Size = new System.Drawing.Size(148, 13);
            this.freqBinSpaceLabel.TabIndex = 6;
            this.freqBinSpaceLabel.Text = "Frequency bin spacing: 0 [Hz]";
            // 
            // nyquistLabel
            // 
            this.nyquistLabel.AutoSize = true;
            this.nyquistLabel.Location = new System.Drawing.Point(11, 38);
            this.nyquistLabel.Name = "nyquistLabel";
            this.nyquistLabel.Size = new System.Drawing.Size(126, 13);
            this.nyquistLabel.TabIndex = 5;
            this.nyquistLabel.Text = "Nyquist frequency: 0 [Hz]";
            // 
            // samplesAnaLabel
            // 
            this.samplesAnaLabel.AutoSize = true;
            this.samplesAnaLabel.Location = new System.Drawing.Point(11, 56);
            this.samplesAnaLabel.Name = "samplesAnaLabel";
            this.samplesAnaLabel.Size = new System.Drawing.Size(104, 13);
            this.samplesAnaLabel.TabIndex = 4;
            this.samplesAnaLabel.Text = "Samples analyzed: 0";
            // 
            // freqBinsLabel
            // 
            this.freqBinsLabel.AutoSize = true;
            this.freqBinsLabel.Location = new System.Drawing.Point(11, 74);
            this.freqBinsLabel.Name = "freqBinsLabel";
            this.freqBinsLabel.Size = new System.Drawing.Size(91, 13);
            this.freqBinsLabel.TabIndex = 3;
            this.freqBinsLabel.Text = "Frequency bins: 0";
            // 
            // signalLenLabel
            // 
            this.signalLenLabel.AutoSize = true;
            this.signalLenLabel.Location = new System.Drawing.Point(229, 20);
            this.signalLenLabel.Name = "signalLenLabel";
            this.signalLenLabel.Size = new System.Drawing.Size(94, 13);
            this.signalLenLabel.TabIndex = 2;
            this.signalLenLabel.Text = "Signal length: 0 [s]";
            // 
            // freqResLabel
            // 
            this.freqResLabel.AutoSize = true;
            this.freqResLabel.Location = new System.Drawing.Point(229, 38);
            this.freqResLabel.Name = "freqResLabel";
            this.freqResLabel.Size = new System.Drawing.Size(139, 13);
            this.freqResLabel.TabIndex = 1;
            this.freqResLabel.Text = "Frequency resolution: 0 [Hz]";
            // 
            // FSLabel
            // 
            this.FSLabel.AutoSize = true;
            this.FSLabel.Location = new System.Drawing.Point(11, 20);
            this.FSLabel.Name = "FSLabel";
            this.FSLabel.Size = new System.Drawing.Size(134, 13);
            this.FSLabel.TabIndex = 0;
            this.FSLabel.Text = "Sampling frequency: 0 [Hz]";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.button9);
            this.tabPage6.Controls.Add(this.groupBox10);
            this.tabPage6.Controls.Add(this.groupBox9);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(483, 249);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Report";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(369, 220);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(106, 23);
            this.button9.TabIndex = 2;
            this.button9.Text = "Copy to clipboard";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label43);
            this.groupBox10.Controls.Add(this.label42);
            this.groupBox10.Controls.Add(this.label41);
            this.groupBox10.Controls.Add(this.phaseFormatEdit);
            this.groupBox10.Controls.Add(this.ampltFormatEdit);
            this.groupBox10.Controls.Add(this.freqFormatEdit);
            this.groupBox10.Location = new System.Drawing.Point(8, 129);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(469, 81);
            this.groupBox10.TabIndex = 1;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Number formating";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(12, 27);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(60, 13);
            this.label43.TabIndex = 5;
            this.label43.Text = "Frequency:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(218, 27);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(56, 13);
            this.label42.TabIndex = 4;
            this.label42.Text = "Amplitude:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(32, 53);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(40, 13);
            this.label41.TabIndex = 3;
            this.label41.Text = "Phase:";
            // 
            // phaseFormatEdit
            // 
            this.phaseFormatEdit.Location = new System.Drawing.Point(78, 50);
            this.phaseFormatEdit.Name = "phaseFormatEdit";
            this.phaseFormatEdit.Size = new System.Drawing.Size(100, 20);
            this.phaseFormatEdit.TabIndex = 2;
            this.toolTip.SetToolTip(this.phaseFormatEdit, "Specifies number format of the phase. (Example: 0.##)");
            this.phaseFormatEdit.TextChanged += new System.EventHandler(this.phaseFormatEdit_TextChanged);
            // 
            // ampltFormatEdit
            // 
            this.ampltFormatEdit.Location = new System.Drawing.Point(280, 24);
            this.ampltFormatEdit.Name = "ampltFormatEdit";
            this.ampltFormatEdit.Size = new System.Drawing.Size(100, 20);
            this.ampltFormatEdit.TabIndex = 1;
            this.toolTip.SetToolTip(this.ampltFormatEdit, "Specifies number format of the amplitude. (Example: 0.##)");
            this.ampltFormatEdit.TextChanged += new System.EventHandler(this.ampltFormatEdit_TextChanged);
            // 
            // freqFormatEdit
            // 
            this.freqFormatEdit.Location = new System.Drawing.Point(78, 24);
            this.freqFormatEdit.Name = "freqFormatEdit";
            this.freqFormatEdit.Size = new System.Drawing.Size(100, 20);
            this.freqFormatEdit.TabIndex = 0;
            this.toolTip.SetToolTip(this.freqFormatEdit, "Specifies number format of the frequencies: (Example: 0.##)");
            this.freqFormatEdit.TextChanged += new System.EventHandler(this.freqFormatEdit_TextChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.includeBandsBox);
            this.groupBox9.Controls.Add(this.dateTimeBox);
            this.groupBox9.Controls.Add(this.includePhaseBox);
            this.groupBox9.Controls.Add(this.includeLinesBox);
            this.groupBox9.Controls.Add(this.includePeaksBox);
            this.groupBox9.Controls.Add(this.includeInfoBox);
            this.groupBox9.Location = new System.Drawing.Point(6, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(471, 117);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Include";
            // 
            // includeBandsBox
            // 
            this.includeBandsBox.AutoSize = true;
            this.includeBandsBox.Location = new System.Drawing.Point(158, 19);
            this.includeBandsBox.Name = "includeBandsBox";
            this.includeBandsBox.Size = new System.Drawing.Size(83, 17);
            this.includeBandsBox.TabIndex = 5;
            this.includeBandsBox.Text = "Bands RMS";
            this.includeBandsBox.UseVisualStyleBackColor = true;
            this.includeBandsBox.CheckedChanged += new System.EventHandler(this.includeBandsBox_CheckedChanged);
            // 
            // dateTimeBox
            // 
            this.dateTimeBox.AutoSize = true;
            this.dateTimeBox.Location = new System.Drawing.Point(305, 19);
            this.dateTimeBox.Name = "dateTimeBox";
            this.dateTimeBox.Size = new System.Drawing.Size(77, 17);
            this.dateTimeBox.TabIndex = 4;
            this.dateTimeBox.Text = "Date/Time";
            this.dateTimeBox.UseVisualStyleBackColor = true;
            this.dateTimeBox.CheckedChanged += new System.EventHandler(this.dateTimeBox_CheckedChanged);
            // 
            // includePhaseBox
            // 
            this.includePhaseBox.AutoSize = true;
            this.includePhaseBox.Location = new System.Drawing.Point(12, 88);
            this.includePhaseBox.Name = "includePhaseBox";
            this.includePhaseBox.Size = new System.Drawing.Size(56, 17);
            this.includePhaseBox.TabIndex = 3;
            this.includePhaseBox.Text = "Phase";
            this.includePhaseBox.UseVisualStyleBackColor = true;
            this.includePhaseBox.CheckedChanged += new System.EventHandler(this.includePhaseBox_CheckedChanged);
            // 
            // includeLinesBox
            // 
            this.includeLinesBox.AutoSize = true;
            this.includeLinesBox.Location = new System.Drawing.Point(12, 65);
            this.includeLinesBox.Name = "includeLinesBox";
            this.includeLinesBox.Size = new System.Drawing.Size(111, 17);
            this.includeLinesBox.TabIndex = 2;
            this.includeLinesBox.Text = "All frequency lines";
            this.includeLinesBox.UseVisualStyleBackColor = true;
            this.includeLinesBox.CheckedChanged += new System.EventHandler(this.includeLinesBox_CheckedChanged);
            // 
            // includePeaksBox
            // 
            this.includePeaksBox.AutoSize = true;
            this.includePeaksBox.Location = new System.Drawing.Point(12, 42);
            this.includePeaksBox.Name = "includePeaksBox";
            this.includePeaksBox.Size = new System.Drawing.Size(94, 17);
            this.includePeaksBox.TabIndex = 1;
            this.includePeaksBox.Text = "Marked peaks";
            this.includePeaksBox.UseVisualStyleBackColor = true;
            this.includePeaksBox.CheckedChanged += new System.EventHandler(this.includePeaksBox_CheckedChanged);
            // 
            // includeInfoBox
            // 
            this.includeInfoBox.AutoSize = true;
            this.includeInfoBox.Location = new System.Drawing.Point(12, 19);
            this.includeInfoBox.Name = "includeInfoBox";
            this.includeInfoBox.Size = new System.Drawing.Size(83, 17);
            this.includeInfoBox.TabIndex = 0;
            this.includeInfoBox.Text = "General info";
            this.includeInfoBox.UseVisualStyleBackColor = true;
            this.includeInfoBox.CheckedChanged += new System.EventHandler(this.includeInfoBox_CheckedChanged);
            // 
            // windowEditMenu
            // 
            this.windowEditMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.liveToolStripMenuItem,
            this.continuousToolStripMenuItem,
            this.toolStripMenuItem1,
            this.stayOnTopToolStripMenuItem,
            this.toolStripMenuItem2,
            this.saveToolStripMenuItem,
            this.loadSettingsToolStripMenuItem});
            this.windowEditMenu.Name = "windowEditMenu";
            this.windowEditMenu.Size = new System.Drawing.Size(154, 126);
            // 
            // liveToolStripMenuItem
            // 
            this.liveToolStripMenuItem.CheckOnClick = true;
            this.liveToolStripMenuItem.Name = "liveToolStripMenuItem";
            this.liveToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.liveToolStripMenuItem.Text = "Live";
            this.liveToolStripMenuItem.Click += new System.EventHandler(this.liveToolStripMenuItem_Click);
            // 
            // continuousToolStripMenuItem
            // 
            this.continuousToolStripMenuItem.Checked = true;
            this.continuousToolStripMenuItem.CheckOnClick = true;
            this.continuousToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.continuousToolStripMenuItem.Name = "continuousToolStripMenuItem";
            this.continuousToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.continuousToolStripMenuItem.Text = "Continuous";
            this.continuousToolStripMenuItem.Click += new System.EventHandler(this.continuousToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(150, 6);
            // 
            // stayOnTopToolStripMenuItem
            // 
            this.stayOnTopToolStripMenuItem.CheckOnClick = true;
            this.stayOnTopToolStripMenuItem.Name = "stayOnTopToolStripMenuItem";
            this.stayOnTopToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.stayOnTopToolStripMenuItem.Text = "Stay on top";
            this.stayOnTopToolStripMenuItem.Click += new System.EventHandler(this.stayOnTopToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(150, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.saveToolStripMenuItem.Text = "Save settings...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // loadSettingsToolStripMenuItem
            // 
            this.loadSettingsToolStripMenuItem.Name = "loadSettingsToolStripMenuItem";
            this.loadSettingsToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.loadSettingsToolStripMenuItem.Text = "Load settings...";
            this.loadSettingsToolStripMenuItem.Click += new System.EventHandler(this.loadSettingsToolStripMenuItem_Click);
            // 
            // BiSpectrumAnaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 322);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BiSpectrumAnaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Higher order spectral analysis";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BiSpectrumAnaForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.windowEditMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox2;
        private Zalveria.Math.Single.Controls.FloatEdit frequencyEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button optionsButton;
        private System.Windows.Forms.Button updateButton; 
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button frequencyLinesButton;
        private System.Windows.Forms.CheckBox singleLinesBox;
        private System.Windows.Forms.CheckBox flipBox;
        private System.Windows.Forms.CheckBox conjugateExtendBox;
        private System.Windows.Forms.CheckBox removeDCBox;
        private System.Windows.Forms.Label sidelobeAttLabel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox zeroPaddingBox;
        private Zalveria.Math.Single.Controls.FloatEdit sidelobeAttBox;
        private System.Windows.Forms.Label sidelobeAttLabel;
        private System.Windows.Forms.ComboBox windowBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label averagesLabel;
        private System.Windows.Forms.Label expDecayLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label averagesMadeLabel;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.ComboBox averagingTypeBox;
        private Zalveria.Math.Single.Controls.FloatEdit expDecayBox;
        private Zalveria.Math.Single.Controls.FloatEdit averagesEdit;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label largestLabel;
        private System.Windows.Forms.Label harmonicsLabel;
        private System.Windows.Forms.Label label10;
        private Zalveria.Math.Single.Controls.FloatEdit largestEdit;
        private Zalveria.Math.Single.Controls.FloatEdit harmonicsEdit;
        private System.Windows.Forms.ComboBox peakTraceBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label traceIntervalLabel;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label BWHighLabel;
        private System.Windows.Forms.Label BWLowLabel;
        private System.Windows.Forms.CheckBox fullBWBox;
        private Zalveria.Math.Single.Controls.FloatEdit traceIntervalEdit;
        private Zalveria.Math.Single.Controls.FloatEdit bandwidthHEdit;
        private Zalveria.Math.Single.Controls.FloatEdit bandwidthLEdit;
        private System.Windows.Forms.Button updatePeaksButton;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.Button deleteTemplateButton;
        private System.Windows.Forms.Button newButton;
        private System.Windows.Forms.ComboBox templateCombo;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button deleteBandButton;
        private System.Windows.Forms.Button addSignalButton;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox bandsRMSBox;
        private Zalveria.Math.Single.Controls.FloatEdit bandsPeakNumberEdit;
        private System.Windows.Forms.ComboBox referenceBox;
        private Zalveria.Math.Single.Controls.FloatEdit endTransEdit;
        private Zalveria.Math.Single.Controls.FloatEdit endEdit;
        private Zalveria.Math.Single.Controls.FloatEdit startEdit;
        private Zalveria.Math.Single.Controls.FloatEdit startTransEdit;
        private System.Windows.Forms.Label HzLabel4;
        private System.Windows.Forms.Label HzLabel3;
        private System.Windows.Forms.Label HzLabel2;
        private System.Windows.Forms.Label HzLabel1;
        private System.Windows.Forms.Label peakNumberLabel;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;

        private SignalGridView bandsBox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox orderTracingEdit;
        private System.Windows.Forms.CheckBox orderActiveBox;
        private Zalveria.Math.Single.Controls.FloatEdit orderPeakNumber;
        private Zalveria.Math.Single.Controls.FloatEdit orderEdit;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label averagesMade;
        private System.Windows.Forms.Label freqBinSpaceLabel;
        private System.Windows.Forms.Label nyquistLabel;
        private System.Windows.Forms.Label samplesAnaLabel;
        private System.Windows.Forms.Label freqBinsLabel;
        private System.Windows.Forms.Label signalLenLabel;
        private System.Windows.Forms.Label freqResLabel;
        private System.Windows.Forms.Label FSLabel;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox phaseFormatEdit;
        private System.Windows.Forms.TextBox ampltFormatEdit;
        private System.Windows.Forms.TextBox freqFormatEdit;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox includeBandsBox;
        private System.Windows.Forms.CheckBox dateTimeBox;
        private System.Windows.Forms.CheckBox includePhaseBox;
        private System.Windows.Forms.CheckBox includeLinesBox;
        private System.Windows.Forms.CheckBox includePeaksBox;
        private System.Windows.Forms.CheckBox includeInfoBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip windowEditMenu;
        private System.Windows.Forms.ToolStripMenuItem liveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continuousToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem stayOnTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
