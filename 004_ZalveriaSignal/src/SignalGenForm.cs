/*
 * A Windows Forms dialog that edits the signal template of a TSignalGenerator held in SG. Each row
 * of signalBox is either a function source or an operator. The form loads the selected record into
 * seven FloatEdit boxes and two combo boxes through signalBox_OnUpdateEdits. It writes the
 * controls back through edit0x_Leave, which SignalDefinition and OpDefinition serve. In Live mode
 * every change is committed and recomputed at once; otherwise changes wait for Leave, Enter or the
 * Update button. On close, the changes are either kept or undone by assigning Backup to SG, and
 * the generator is then refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public partial class SignalGenForm : Form
    {
        /// <summary>
        /// Owns windowEditMenu and toolTip, which are created with it as container, so Dispose
        /// releases them through this one object.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Button OKButton;
        private Button cancelButton;
        private Button optionsButton;
        private Button updateButton;
        private Panel panel2;
        private Button saveAsButton;
        private Button deleteTemplateButton;
        private ComboBox templateCombo;
        private Button newButton;
        private Panel panel3;
        /// <summary>
        /// Grid of template rows; the form reacts to its OnMtxDataIsDirty, OnLineDefinition and
        /// OnUpdateEdits events, and its AutoUpdate flag gates every write-back.
        /// </summary>
        private SignalGridView signalBox;
        private ColumnHeader columnHeader1;
        private GroupBox groupBox1;
        private Label label5;
        private Label label6x;
        private Label label4x;
        private Label label2x;
        private Label label0x;
        private CheckBox continuousBox;
        private Button resyncButton;
        private Button resyncAllButton;
        private CheckBox cplxCheckBox;
        private ComboBox opBox;
        private ComboBox signalTypeBox;
        private Math.Single.Controls.FloatEdit edit5x;
        private Math.Single.Controls.FloatEdit edit4x;
        private Math.Single.Controls.FloatEdit edit6x;
        private Math.Single.Controls.FloatEdit edit3x;
        private Math.Single.Controls.FloatEdit edit2x;
        private Math.Single.Controls.FloatEdit edit1x;
        private Math.Single.Controls.FloatEdit edit0x;
        private Button deleteSignalButton;
        private Button addOpButton;
        private Button addSignalButton;
        private ColumnHeader columnHeader2;
        private Label label10;
        private Label label8x;
        private Label label5x;
        private Label label3x;
        private Label label1x;
        /// <summary>
        /// Context menu shown by the Options button, holding the Live, Continuous, Stay on top and
        /// settings items.
        /// </summary>
        private ContextMenuStrip windowEditMenu;
        private ToolStripMenuItem liveToolStripMenuItem;
        private ToolStripMenuItem continuousToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem stayOnTopToolStripMenuItem;
        private Label messageLabel;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem saveSettingsToolStripMenuItem;
        private ToolStripMenuItem loadSettingsToolStripMenuItem;
        private ToolTip toolTip;

        /// <summary>
        /// Builds the controls and fills EditList and LabelList so that index i pairs edit{i}x with
        /// label{i}x. SG is not assigned here and must be set before any handler that reads it
        /// runs.
        /// </summary>
        public SignalGenForm()
        {
            InitializeComponent();
            Backup = new TSignalGenerator(this);
            CancelChanges = false;

            stayOnTopToolStripMenuItem.Checked = TopMost;
            // AutoUpdate must be true for edit0x_Leave and UpdateComp to do anything.
            signalBox.AutoUpdate = true;

            EditList[0] = edit0x;
            EditList[1] = edit1x;
            EditList[2] = edit2x;
            EditList[3] = edit3x;
            EditList[4] = edit4x;
            EditList[5] = edit5x;
            EditList[6] = edit6x;
            LabelList[0] = label0x;
            LabelList[1] = label1x;
            LabelList[2] = label2x;
            LabelList[3] = label3x;
            LabelList[4] = label4x;
            LabelList[5] = label5x;
            LabelList[6] = label6x;
            // Setting the indexes raises the combo handlers. opBox goes through
            // edit0x_TextChanged, which does nothing while Live is unchecked. signalTypeBox goes
            // to edit0x_Leave, which returns while no row is selected, before it touches SG.
            opBox.SelectedIndex = 0;
            signalTypeBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Standard form disposal; also releases the components container and whatever it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Note the shared wiring: cplxCheckBox, opBox and signalTypeBox reuse the
        /// edit boxes' Leave and KeyDown handlers, and addOpButton shares addSignalButton_Click,
        /// which tells them apart by sender.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            OKButton = new Button();
            cancelButton = new Button();
            optionsButton = new Button();
            updateButton = new Button();
            panel2 = new Panel();
            label10 = new Label();
            saveAsButton = new Button();
            deleteTemplateButton = new Button();
            templateCombo = new ComboBox();
            newButton = new Button();
            panel3 = new Panel();
            groupBox1 = new GroupBox();
            messageLabel = new Label();
            label8x = new Label();
            label5 = new Label();
            label6x = new Label();
            label4x = new Label();
            label2x = new Label();
            label5x = new Label();
            label3x = new Label();
            label1x = new Label();
            label0x = new Label();
            continuousBox = new CheckBox();
            resyncButton = new Button();
            resyncAllButton = new Button();
            cplxCheckBox = new CheckBox();
            opBox = new ComboBox();
            signalTypeBox = new ComboBox();
            edit5x = new Math.Single.Controls.FloatEdit();
            edit4x = new Math.Single.Controls.FloatEdit();
            edit6x = new Math.Single.Controls.FloatEdit();
            edit3x = new Math.Single.Controls.FloatEdit();
            edit2x = new Math.Single.Controls.FloatEdit();
            edit1x = new Math.Single.Controls.FloatEdit();
            edit0x = new Math.Single.Controls.FloatEdit();
            deleteSignalButton = new Button();
            addOpButton = new Button();
            addSignalButton = new Button();
            signalBox = new SignalGridView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            windowEditMenu = new ContextMenuStrip(components);
            liveToolStripMenuItem = new ToolStripMenuItem();
            continuousToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            stayOnTopToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            saveSettingsToolStripMenuItem = new ToolStripMenuItem();
            loadSettingsToolStripMenuItem = new ToolStripMenuItem();
            toolTip = new ToolTip(components);
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            groupBox1.SuspendLayout();
            windowEditMenu.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(OKButton);
            panel1.Controls.Add(cancelButton);
            panel1.Controls.Add(optionsButton);
            panel1.Controls.Add(updateButton);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 270);
            panel1.Name = "panel1";
            panel1.Size = new Size(542, 55);
            panel1.TabIndex = 0;
            // 
            // OKButton
            // 
            OKButton.Location = new Point(212, 20);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(75, 23);
            OKButton.TabIndex = 3;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += OKButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.Location = new Point(293, 20);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // optionsButton
            // 
            optionsButton.Location = new Point(374, 20);
            optionsButton.Name = "optionsButton";
            optionsButton.Size = new Size(75, 23);
            optionsButton.TabIndex = 1;
            optionsButton.Text = "Options...";
            optionsButton.UseVisualStyleBackColor = true;
            optionsButton.MouseDown += optionsButton_MouseDown;
            // 
            // updateButton
            // 
            updateButton.Location = new Point(455, 20);
            updateButton.Name = "updateButton";
            updateButton.Size = new Size(75, 23);
            updateButton.TabIndex = 0;
            updateButton.Text = "Update";
            updateButton.UseVisualStyleBackColor = true;
            updateButton.Click += updateButton_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(label10);
            panel2.Controls.Add(saveAsButton);
            panel2.Controls.Add(deleteTemplateButton);
            panel2.Controls.Add(templateCombo);
            panel2.Controls.Add(newButton);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(542, 49);
            panel2.TabIndex = 1;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(12, 17);
            label10.Name = "label10";
            label10.Size = new Size(59, 13);
            label10.TabIndex = 6;
            label10.Text = "Templates:";
            // 
            // saveAsButton
            // 
            saveAsButton.Location = new Point(397, 12);
            saveAsButton.Name = "saveAsButton";
            saveAsButton.Size = new Size(75, 23);
            saveAsButton.TabIndex = 5;
            saveAsButton.Text = "&Save As..";
            toolTip.SetToolTip(saveAsButton, "Save template under a new name");
            saveAsButton.UseVisualStyleBackColor = true;
            saveAsButton.Click += saveAsButton_Click;
            // 
            // deleteTemplateButton
            // 
            deleteTemplateButton.Location = new Point(316, 12);
            deleteTemplateButton.Name = "deleteTemplateButton";
            deleteTemplateButton.Size = new Size(75, 23);
            deleteTemplateButton.TabIndex = 4;
            deleteTemplateButton.Text = "&Delete";
            toolTip.SetToolTip(deleteTemplateButton, "Delete the selected template");
            deleteTemplateButton.UseVisualStyleBackColor = true;
            deleteTemplateButton.Click += deleteTemplateButton_Click;
            // 
            // templateCombo
            // 
            templateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            templateCombo.FormattingEnabled = true;
            templateCombo.Location = new Point(77, 14);
            templateCombo.Name = "templateCombo";
            templateCombo.Size = new Size(138, 21);
            templateCombo.TabIndex = 3;
            toolTip.SetToolTip(templateCombo, "Select the template");
            // 
            // newButton
            // 
            newButton.Location = new Point(235, 12);
            newButton.Name = "newButton";
            newButton.Size = new Size(75, 23);
            newButton.TabIndex = 2;
            newButton.Text = "&New..";
            toolTip.SetToolTip(newButton, "Create a new template...");
            newButton.UseVisualStyleBackColor = true;
            newButton.Click += newButton_Click;
            // 
            // panel3
            // 
            panel3.Controls.Add(groupBox1);
            panel3.Controls.Add(deleteSignalButton);
            panel3.Controls.Add(addOpButton);
            panel3.Controls.Add(addSignalButton);
            panel3.Controls.Add(signalBox);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 49);
            panel3.Name = "panel3";
            panel3.Size = new Size(542, 221);
            panel3.TabIndex = 2;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(messageLabel);
            groupBox1.Controls.Add(label8x);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label6x);
            groupBox1.Controls.Add(label4x);
            groupBox1.Controls.Add(label2x);
            groupBox1.Controls.Add(label5x);
            groupBox1.Controls.Add(label3x);
            groupBox1.Controls.Add(label1x);
            groupBox1.Controls.Add(label0x);
            groupBox1.Controls.Add(continuousBox);
            groupBox1.Controls.Add(resyncButton);
            groupBox1.Controls.Add(resyncAllButton);
            groupBox1.Controls.Add(cplxCheckBox);
            groupBox1.Controls.Add(opBox);
            groupBox1.Controls.Add(signalTypeBox);
            groupBox1.Controls.Add(edit5x);
            groupBox1.Controls.Add(edit4x);
            groupBox1.Controls.Add(edit6x);
            groupBox1.Controls.Add(edit3x);
            groupBox1.Controls.Add(edit2x);
            groupBox1.Controls.Add(edit1x);
            groupBox1.Controls.Add(edit0x);
            groupBox1.Location = new Point(221, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(309, 206);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Signal source";
            // 
            // messageLabel
            // 
            messageLabel.AutoSize = true;
            messageLabel.Location = new Point(6, 183);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new Size(0, 13);
            messageLabel.TabIndex = 11;
            // 
            // label8x
            // 
            label8x.AutoSize = true;
            label8x.Location = new Point(150, 129);
            label8x.Name = "label8x";
            label8x.Size = new Size(24, 13);
            label8x.TabIndex = 10;
            label8x.Text = "Op:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(16, 128);
            label5.Name = "label5";
            label5.Size = new Size(34, 13);
            label5.TabIndex = 10;
            label5.Text = "Type:";
            // 
            // label6x
            // 
            label6x.AutoSize = true;
            label6x.Location = new Point(14, 102);
            label6x.Name = "label6x";
            label6x.Size = new Size(36, 13);
            label6x.TabIndex = 10;
            label6x.Text = "Amplt:";
            // 
            // label4x
            // 
            label4x.AutoSize = true;
            label4x.Location = new Point(19, 76);
            label4x.Name = "label4x";
            label4x.Size = new Size(31, 13);
            label4x.TabIndex = 10;
            label4x.Text = "Freq:";
            // 
            // label2x
            // 
            label2x.AutoSize = true;
            label2x.Location = new Point(14, 50);
            label2x.Name = "label2x";
            label2x.Size = new Size(36, 13);
            label2x.TabIndex = 10;
            label2x.Text = "Amplt:";
            // 
            // label5x
            // 
            label5x.AutoSize = true;
            label5x.Location = new Point(169, 76);
            label5x.Name = "label5x";
            label5x.Size = new Size(40, 13);
            label5x.TabIndex = 10;
            label5x.Text = "Phase:";
            // 
            // label3x
            // 
            label3x.AutoSize = true;
            label3x.Location = new Point(187, 50);
            label3x.Name = "label3x";
            label3x.Size = new Size(22, 13);
            label3x.TabIndex = 10;
            label3x.Text = "DC";
            // 
            // label1x
            // 
            label1x.AutoSize = true;
            label1x.Location = new Point(169, 24);
            label1x.Name = "label1x";
            label1x.Size = new Size(40, 13);
            label1x.TabIndex = 10;
            label1x.Text = "Phase:";
            // 
            // label0x
            // 
            label0x.AutoSize = true;
            label0x.Location = new Point(19, 24);
            label0x.Name = "label0x";
            label0x.Size = new Size(31, 13);
            label0x.TabIndex = 10;
            label0x.Text = "Freq:";
            // 
            // continuousBox
            // 
            continuousBox.AutoSize = true;
            continuousBox.Location = new Point(172, 100);
            continuousBox.Name = "continuousBox";
            continuousBox.Size = new Size(79, 17);
            continuousBox.TabIndex = 9;
            continuousBox.Text = "Continuous";
            toolTip.SetToolTip(continuousBox, "If checked, the signal will be streamed.");
            continuousBox.UseVisualStyleBackColor = true;
            continuousBox.CheckedChanged += continuousBox_CheckedChanged;
            // 
            // resyncButton
            // 
            resyncButton.Location = new Point(147, 177);
            resyncButton.Name = "resyncButton";
            resyncButton.Size = new Size(75, 23);
            resyncButton.TabIndex = 8;
            resyncButton.Text = "&Resync";
            toolTip.SetToolTip(resyncButton, "Reset time to zero");
            resyncButton.UseVisualStyleBackColor = true;
            resyncButton.Click += resyncButton_Click;
            // 
            // resyncAllButton
            // 
            resyncAllButton.Location = new Point(228, 177);
            resyncAllButton.Name = "resyncAllButton";
            resyncAllButton.Size = new Size(75, 23);
            resyncAllButton.TabIndex = 7;
            resyncAllButton.Text = "&Resync all";
            toolTip.SetToolTip(resyncAllButton, "Reset time to zero for all signals");
            resyncAllButton.UseVisualStyleBackColor = true;
            resyncAllButton.Click += resyncAllButton_Click;
            // 
            // cplxCheckBox
            // 
            cplxCheckBox.AutoSize = true;
            cplxCheckBox.Location = new Point(241, 128);
            cplxCheckBox.Name = "cplxCheckBox";
            cplxCheckBox.Size = new Size(46, 17);
            cplxCheckBox.TabIndex = 6;
            cplxCheckBox.Text = "Cplx";
            toolTip.SetToolTip(cplxCheckBox, "Signal is complex");
            cplxCheckBox.UseVisualStyleBackColor = true;
            cplxCheckBox.CheckedChanged += edit0x_TextChanged;
            cplxCheckBox.Leave += edit0x_Leave;
            cplxCheckBox.KeyDown += edit0x_KeyDown;
            // 
            // opBox
            // 
            opBox.DropDownStyle = ComboBoxStyle.DropDownList;
            opBox.FormattingEnabled = true;
            opBox.Items.AddRange(new object[] {
    "+",
    "-",
    "*",
    "/",
    "Sin",
    "Cos",
    "Tan",
    "Exp",
    "Ln",
    "Log",
    "Abs",
    "Round",
    "Trunc",
    "Limit"});
            opBox.Location = new Point(180, 126);
            opBox.Name = "opBox";
            opBox.Size = new Size(53, 21);
            opBox.TabIndex = 5;
            toolTip.SetToolTip(opBox, "Operator type");
            opBox.SelectedIndexChanged += edit0x_TextChanged;
            opBox.Leave += edit0x_Leave;
            opBox.KeyDown += edit0x_KeyDown;
            // 
            // signalTypeBox
            // 
            signalTypeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            signalTypeBox.FormattingEnabled = true;
            signalTypeBox.Items.AddRange(new object[] {
    "Sine",
    "Unit impulse",
    "Impulse",
    "Triangle",
    "Square",
    "RandGauss",
    "RandUniform",
    "Chirp",
    "Constant",
    "Input 0",
    "Input 1",
    "Input 2",
    "Input 3",
    "Input 4",
    "Input 5",
    "Input 6",
    "Input 7"});
            signalTypeBox.Location = new Point(56, 126);
            signalTypeBox.Name = "signalTypeBox";
            signalTypeBox.Size = new Size(88, 21);
            signalTypeBox.TabIndex = 4;
            toolTip.SetToolTip(signalTypeBox, "Signal type");
            signalTypeBox.SelectedIndexChanged += signalTypeBox_SelectedIndexChanged;
            signalTypeBox.Leave += edit0x_Leave;
            signalTypeBox.KeyDown += edit0x_KeyDown;
            // 
            // edit5x
            // 
            edit5x.ImFormat = "+0.00########i;-0.00########i";
            edit5x.Increment = "1";
            edit5x.Location = new Point(215, 74);
            edit5x.Name = "edit5x";
            edit5x.ReFormat = "0.00##########;-0.00##########";
            edit5x.Size = new Size(88, 20);
            edit5x.TabIndex = 3;
            edit5x.Text = "0";
            edit5x.TextChanged += edit0x_TextChanged;
            edit5x.Leave += edit0x_Leave;
            edit5x.KeyDown += edit0x_KeyDown;
            // 
            // edit4x
            // 
            edit4x.ImFormat = "+0.00########i;-0.00########i";
            edit4x.Increment = "1";
            edit4x.Location = new Point(56, 74);
            edit4x.Name = "edit4x";
            edit4x.ReFormat = "0.00##########;-0.00##########";
            edit4x.Size = new Size(88, 20);
            edit4x.TabIndex = 3;
            edit4x.Text = "0";
            edit4x.TextChanged += edit0x_TextChanged;
            edit4x.Leave += edit0x_Leave;
            edit4x.KeyDown += edit0x_KeyDown;
            // 
            // edit6x
            // 
            edit6x.ImFormat = "+0.00########i;-0.00########i";
            edit6x.Increment = "1";
            edit6x.Location = new Point(56, 100);
            edit6x.Name = "edit6x";
            edit6x.ReFormat = "0.00##########;-0.00##########";
            edit6x.Size = new Size(88, 20);
            edit6x.TabIndex = 2;
            edit6x.Text = "0";
            edit6x.TextChanged += edit0x_TextChanged;
            edit6x.Leave += edit0x_Leave;
            edit6x.KeyDown += edit0x_KeyDown;
            // 
            // edit3x
            // 
            edit3x.ImFormat = "+0.00########i;-0.00########i";
            edit3x.Increment = "1";
            edit3x.Location = new Point(215, 48);
            edit3x.Name = "edit3x";
            edit3x.ReFormat = "0.00##########;-0.00##########";
            edit3x.Size = new Size(88, 20);
            edit3x.TabIndex = 1;
            edit3x.Text = "0";
            edit3x.TextChanged += edit0x_TextChanged;
            edit3x.Leave += edit0x_Leave;
            edit3x.KeyDown += edit0x_KeyDown;
            // 
            // edit2x
            // 
            edit2x.ImFormat = "+0.00########i;-0.00########i";
            edit2x.Increment = "1";
            edit2x.Location = new Point(56, 48);
            edit2x.Name = "edit2x";
            edit2x.ReFormat = "0.00##########;-0.00##########";
            edit2x.Size = new Size(88, 20);
            edit2x.TabIndex = 1;
            edit2x.Text = "0";
            edit2x.TextChanged += edit0x_TextChanged;
            edit2x.Leave += edit0x_Leave;
            edit2x.KeyDown += edit0x_KeyDown;
            // 
            // edit1x
            // 
            edit1x.ImFormat = "+0.00########i;-0.00########i";
            edit1x.Increment = "1";
            edit1x.Location = new Point(215, 22);
            edit1x.Name = "edit1x";
            edit1x.ReFormat = "0.00##########;-0.00##########";
            edit1x.Size = new Size(88, 20);
            edit1x.TabIndex = 0;
            edit1x.Text = "0";
            edit1x.TextChanged += edit0x_TextChanged;
            edit1x.Leave += edit0x_Leave;
            edit1x.KeyDown += edit0x_KeyDown;
            // 
            // edit0x
            // 
            edit0x.ImFormat = "+0.00########i;-0.00########i";
            edit0x.Increment = "1";
            edit0x.Location = new Point(56, 22);
            edit0x.Name = "edit0x";
            edit0x.ReFormat = "0.00##########;-0.00##########";
            edit0x.Size = new Size(88, 20);
            edit0x.TabIndex = 0;
            edit0x.Text = "0";
            edit0x.TextChanged += edit0x_TextChanged;
            edit0x.Leave += edit0x_Leave;
            edit0x.KeyDown += edit0x_KeyDown;
            // 
            // deleteSignalButton
            // 
            deleteSignalButton.Location = new Point(156, 189);
            deleteSignalButton.Name = "deleteSignalButton";
            deleteSignalButton.Size = new Size(59, 23);
            deleteSignalButton.TabIndex = 3;
            deleteSignalButton.Text = "D&elete";
            toolTip.SetToolTip(deleteSignalButton, "Delete selected definition");
            deleteSignalButton.UseVisualStyleBackColor = true;
            deleteSignalButton.Click += deleteSignalButton_Click;
            // 
            // addOpButton
            // 
            addOpButton.Location = new Point(93, 189);
            addOpButton.Name = "addOpButton";
            addOpButton.Size = new Size(57, 23);
            addOpButton.TabIndex = 2;
            addOpButton.Text = "Add &op";
            toolTip.SetToolTip(addOpButton, "Add new operator definition");
            addOpButton.UseVisualStyleBackColor = true;
            addOpButton.Click += addSignalButton_Click;
            // 
            // addSignalButton
            // 
            addSignalButton.Location = new Point(12, 189);
            addSignalButton.Name = "addSignalButton";
            addSignalButton.Size = new Size(75, 23);
            addSignalButton.TabIndex = 1;
            addSignalButton.Text = "&Add signal";
            toolTip.SetToolTip(addSignalButton, "Add new signal definition");
            addSignalButton.UseVisualStyleBackColor = true;
            addSignalButton.Click += addSignalButton_Click;
            // 
            // signalBox
            // 
            signalBox.CheckBoxes = true;
            signalBox.Columns.AddRange(new ColumnHeader[] {
    columnHeader1,
    columnHeader2});
            signalBox.ComboBox = templateCombo;
            signalBox.FullRowSelect = true;
            signalBox.GridLines = true;
            signalBox.HideSelection = false;
            signalBox.Location = new Point(12, 6);
            signalBox.MultiSelect = false;
            signalBox.Name = "signalBox";
            signalBox.Size = new Size(203, 177);
            signalBox.ST = null;
            signalBox.TabIndex = 0;
            signalBox.UseCompatibleStateImageBehavior = false;
            signalBox.View = View.Details;
            signalBox.OnMtxDataIsDirty += signalBox_OnMtxDataIsDirty;
            signalBox.OnLineDefinition += signalBox_OnLineDefinition;
            signalBox.OnUpdateEdits += signalBox_OnUpdateEdits;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "   Nr.";
            columnHeader1.Width = 38;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Signal type";
            columnHeader2.TextAlign = HorizontalAlignment.Center;
            columnHeader2.Width = 150;
            // 
            // windowEditMenu
            // 
            windowEditMenu.Items.AddRange(new ToolStripItem[] {
    liveToolStripMenuItem,
    continuousToolStripMenuItem,
    toolStripMenuItem1,
    stayOnTopToolStripMenuItem,
    toolStripMenuItem2,
    saveSettingsToolStripMenuItem,
    loadSettingsToolStripMenuItem});
            windowEditMenu.Name = "contextMenuStrip1";
            windowEditMenu.Size = new Size(154, 126);
            // 
            // liveToolStripMenuItem
            // 
            liveToolStripMenuItem.CheckOnClick = true;
            liveToolStripMenuItem.Name = "liveToolStripMenuItem";
            liveToolStripMenuItem.Size = new Size(153, 22);
            liveToolStripMenuItem.Text = "Live";
            liveToolStripMenuItem.Click += liveToolStripMenuItem_Click;
            // 
            // continuousToolStripMenuItem
            // 
            continuousToolStripMenuItem.CheckOnClick = true;
            continuousToolStripMenuItem.Name = "continuousToolStripMenuItem";
            continuousToolStripMenuItem.Size = new Size(153, 22);
            continuousToolStripMenuItem.Text = "Continuous";
            continuousToolStripMenuItem.Click += continuousToolStripMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(150, 6);
            // 
            // stayOnTopToolStripMenuItem
            // 
            stayOnTopToolStripMenuItem.CheckOnClick = true;
            stayOnTopToolStripMenuItem.Name = "stayOnTopToolStripMenuItem";
            stayOnTopToolStripMenuItem.Size = new Size(153, 22);
            stayOnTopToolStripMenuItem.Text = "Stay on top";
            stayOnTopToolStripMenuItem.Click += stayOnTopToolStripMenuItem_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(150, 6);
            // 
            // saveSettingsToolStripMenuItem
            // 
            saveSettingsToolStripMenuItem.Name = "saveSettingsToolStripMenuItem";
            saveSettingsToolStripMenuItem.Size = new Size(153, 22);
            saveSettingsToolStripMenuItem.Text = "Save settings...";
            saveSettingsToolStripMenuItem.Click += saveSettingsToolStripMenuItem_Click;
            // 
            // loadSettingsToolStripMenuItem
            // 
            loadSettingsToolStripMenuItem.Name = "loadSettingsToolStripMenuItem";
            loadSettingsToolStripMenuItem.Size = new Size(153, 22);
            loadSettingsToolStripMenuItem.Text = "Load settings...";
            loadSettingsToolStripMenuItem.Click += loadSettingsToolStripMenuItem_Click;
            // 
            // SignalGenForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(542, 325);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SignalGenForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Signal Generator/Mixer/Modulator";
            FormClosed += SignalGenForm_FormClosed;
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            windowEditMenu.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Raised with SG as sender just before SG.ParamUpdate, both in UpdateComp and when the
        /// form closes.
        /// </summary>
        public event EventHandler OnParameterUpdate;

        /// <summary>
        /// State that FormClosed assigns back into SG when the dialog is cancelled.
        /// </summary>
        internal TSignalGenerator Backup;
        /// <summary>
        /// Set only by the Cancel button; closing any other way keeps the edits.
        /// </summary>
        internal bool CancelChanges;
        public TSignalGenerator SG;
        /// <summary>
        /// EditList[i] holds parameter P(i+1) of the selected record, so edit0x maps to P1 and
        /// edit6x to P7.
        /// </summary>
        internal Math.Single.Controls.FloatEdit[] EditList = new Math.Single.Controls.FloatEdit[7];
        /// <summary>
        /// Only slots 0 to 6 are filled; ResetEdits walks EditList.Length, so slot 7 is never read.
        /// </summary>
        internal Label[] LabelList = new Label[8];

        /// <summary>
        /// Commits the controls into the selected record and recomputes that one entry, without the
        /// Live-mode recompute or row relabelling that edit0x_Leave adds. Does nothing when no row
        /// is selected.
        /// </summary>
        internal void SaveLastChanges()
        {
            if (signalBox.SelectedItems.Count == 0)
            {
                return;
            }
            var fSigRec = SG.Sounds.Template[signalBox.SelectedIndices[0]];
            switch (fSigRec.OpType)
            {
                case TOpType.optFunction:
                    SignalDefinition(fSigRec);
                    LabelEdits();
                    break;
                case TOpType.optOperator:
                    OpDefinition(fSigRec);
                    LabelEditsOp();
                    break;
            }
            SG.PartialUpdate(signalBox.SelectedIndices[0]);
        }

        /// <summary>
        /// Hides the edit boxes from Offset upward and blanks their labels. An Offset of 0 hides
        /// all seven; an Offset of 7 changes nothing.
        /// </summary>
        internal void ResetEdits(int Offset)
        {
            for (int i = Offset; i < EditList.Length; i++)
            {
                LabelList[i].Text = "";
                EditList[i].Visible = false;
            }
        }

        /// <summary>
        /// Sets the parameter captions for the chosen function type and shows just as many edits as
        /// it uses. Each case order matters: captions are written first, then SetEdits clears the
        /// labels past the range. The switch compares the combo index with TFuncSignalType values,
        /// so the combo items must stay in enum order.
        /// </summary>
        internal void LabelEdits()
        {
            continuousBox.Visible = true;
            switch (signalTypeBox.SelectedIndex)
            {
                case (int)TFuncSignalType.funSine:
                    label0x.Text = "Freq:";
                    label1x.Text = "Phase:";
                    label2x.Text = "Amplt:";
                    cplxCheckBox.Visible = true;
                    // Range 2 shows edit0x to edit2x, which hold P1 to P3.
                    SetEdits(2);
                    break;
                case (int)TFuncSignalType.funImpulse:
                    label0x.Text = "High:";
                    label1x.Text = "Low:";
                    label2x.Text = "Raise:";
                    label3x.Text = "Fall:";
                    label4x.Text = "Amplt:";
                    cplxCheckBox.Visible = false;
                    SetEdits(4);
                    break;
                case (int)TFuncSignalType.funUnitImpulse:
                    // The unit impulse takes no parameters, so SetEdits(-1) hides every edit.
                    SetEdits(-1);
                    cplxCheckBox.Visible = false;
                    break;
                case (int)TFuncSignalType.funTriangle:
                    label0x.Text = "Freq:";
                    label1x.Text = "Phase:";
                    label2x.Text = "Amplt:";
                    label3x.Text = "Asym:";
                    cplxCheckBox.Visible = true;
                    SetEdits(3);
                    break;
                case (int)TFuncSignalType.funSquare:
                    label0x.Text = "Freq:";
                    label1x.Text = "Phase:";
                    label2x.Text = "Amplt:";
                    label3x.Text = "DC:";
                    cplxCheckBox.Visible = false;
                    SetEdits(3);
                    break;
                case (int)TFuncSignalType.funRandGauss:
                    label0x.Text = "Mean:";
                    label1x.Text = "StdDev:";
                    cplxCheckBox.Visible = true;
                    SetEdits(1);
                    break;
                case (int)TFuncSignalType.funRandUniform:
                    label0x.Text = "Low:";
                    label1x.Text = "Hi:";
                    cplxCheckBox.Visible = true;
                    SetEdits(1);
                    break;
                case (int)TFuncSignalType.funChirp:
                    label0x.Text = "Freq:";
                    label1x.Text = "Phase:";
                    label2x.Text = "Amplt:";
                    label3x.Text = "DC:";
                    label4x.Text = "Freq2:";
                    label5x.Text = "Amplt2:";
                    label6x.Text = "Duty:";
                    cplxCheckBox.Visible = false;
                    // Chirp uses all seven parameters; ResetEdits(7) clears nothing.
                    SetEdits(6);
                    break;
                case (int)TFuncSignalType.funConstant:
                    label0x.Text = "Re:";
                    label1x.Text = "Im:";
                    cplxCheckBox.Visible = true;
                    SetEdits(1);
                    break;
                case (int)TFuncSignalType.funInput0:
                case (int)TFuncSignalType.funInput1:
                case (int)TFuncSignalType.funInput2:
                case (int)TFuncSignalType.funInput3:
                case (int)TFuncSignalType.funInput4:
                case (int)TFuncSignalType.funInput5:
                case (int)TFuncSignalType.funInput6:
                case (int)TFuncSignalType.funInput7:
                    // Input sources take no parameters and leave cplxCheckBox as the previous type
                    // left it.
                    SetEdits(-1);
                    break;
            }
        }

        /// <summary>
        /// Copies the function-type controls into record a. The combo index is cast straight to
        /// TFuncSignalType. If StrToVal throws, the parameters parsed before the failure keep their
        /// new values and the rest keep their old ones. For example, a bad edit2x updates P1 and P2
        /// but leaves P3 to P7 unchanged.
        /// </summary>
        internal void SignalDefinition(TFuncSignalRecord a)
        {
            a.OpType = TOpType.optFunction;
            a.Func = (TFuncSignalType)signalTypeBox.SelectedIndex;
            a.Cplx = cplxCheckBox.Checked;
            a.Continuous = continuousBox.Checked;
            try
            {
                a.P1 = Math.Single.Units.Math387.StrToVal(edit0x.Text);
                a.P2 = Math.Single.Units.Math387.StrToVal(edit1x.Text);
                a.P3 = Math.Single.Units.Math387.StrToVal(edit2x.Text);
                a.P4 = Math.Single.Units.Math387.StrToVal(edit3x.Text);
                a.P5 = Math.Single.Units.Math387.StrToVal(edit4x.Text);
                a.P6 = Math.Single.Units.Math387.StrToVal(edit5x.Text);
                a.P7 = Math.Single.Units.Math387.StrToVal(edit6x.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Operator rows store only P1 and P2, the Limit bounds. Oper is set after the try block,
        /// so it is updated even when parsing fails.
        /// </summary>
        internal void OpDefinition(TFuncSignalRecord a)
        {
            a.OpType = TOpType.optOperator;
            try
            {
                a.P1 = Math.Single.Units.Math387.StrToVal(edit0x.Text);
                a.P2 = Math.Single.Units.Math387.StrToVal(edit1x.Text);
            }
            catch
            {
            }
            a.Oper = (TOperSignalType)opBox.SelectedIndex;
        }

        /// <summary>
        /// Shows edits 0 to Range and hides the rest. For example, Range 3 calls ResetEdits(4) and
        /// makes edit0x to edit3x visible.
        /// </summary>
        internal void SetEdits(int Range)
        {
            ResetEdits(Range + 1);
            for (int i = 0; i <= Range; i++)
            {
                EditList[i].Visible = true;
            }
        }

        /// <summary>
        /// Recomputes only when Live is checked and the grid's AutoUpdate is on. It notifies
        /// listeners first and then calls ParamUpdate.
        /// </summary>
        internal void UpdateComp()
        {
            if (liveToolStripMenuItem.Checked && signalBox.AutoUpdate)
            {
                OnParameterUpdate?.Invoke(SG, EventArgs.Empty);
                SG.ParamUpdate(this);
            }
        }

        /// <summary>
        /// Copies the generator's latest compute message into the status label inside the group
        /// box.
        /// </summary>
        internal void UpdateDisplay(object sender)
        {
            messageLabel.Text = SG.ComputeMessage;
        }

        /// <summary>
        /// Only the Limit operator takes parameters, Upper in P1 and Lower in P2; every other
        /// operator hides all the edits.
        /// </summary>
        internal void LabelEditsOp()
        {
            if (opBox.SelectedIndex == (int)TOperSignalType.opLimit)
            {
                label0x.Text = "Upper:";
                label1x.Text = "Lower:";
                SetEdits(1);
            }
            else
            {
                SetEdits(-1);
            }
        }

        /// <summary>
        /// Serves both add buttons. The sender decides whether the new record is a function with no
        /// operator or an operator with no function. The record is added to the template before the
        /// grid line so both stay aligned by index, and the dirty handler then marks the generator
        /// unprepared.
        /// </summary>
        private void addSignalButton_Click(object sender, EventArgs e)
        {
            var t = new TFuncSignalRecord();
            if (sender == addSignalButton)
            {
                t.OpType = TOpType.optFunction;
                t.Oper = TOperSignalType.opNon;
            }
            else
            {
                t.OpType = TOpType.optOperator;
                t.Func = TFuncSignalType.funNone;
            }
            SG.Sounds.Template.AddPointer(t);
            signalBox.MtxAddNewLine();
            signalBox_OnMtxDataIsDirty(sender, e);
        }

        /// <summary>
        /// The flag is read by SignalGenForm_FormClosed to roll back and return Cancel.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelChanges = true;
            Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void continuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleContinuous(continuousToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Sets the generator-wide Continuous flag. This is separate from continuousBox, which is
        /// stored per record.
        /// </summary>
        public void ToggleContinuous(bool value)
        {
            continuousToolStripMenuItem.Checked = value;
            SG.Continuous = value;
        }

        private void liveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleLive(liveToolStripMenuItem.Checked);
        }

        /// <summary>
        /// In Live mode every change is applied at once, so the Update button is hidden.
        /// </summary>
        public void ToggleLive(bool Value)
        {
            liveToolStripMenuItem.Checked = Value;
            updateButton.Visible = !Value;
        }

        public void ToggleStayOnTop(bool Value)
        {
            stayOnTopToolStripMenuItem.Checked = Value;
            TopMost = Value;
        }

        /// <summary>
        /// Commits the current controls first so ParamUpdate sees them; edit0x_Leave itself
        /// recomputes only in Live mode.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            edit0x_Leave(this, EventArgs.Empty);
            SG.ParamUpdate(this);
        }

        /// <summary>
        /// Unlike cplxCheckBox, which commits only in Live mode, this box commits on every change.
        /// </summary>
        private void continuousBox_CheckedChanged(object sender, EventArgs e)
        {
            edit0x_Leave(sender, e);
        }

        private void deleteSignalButton_Click(object sender, EventArgs e)
        {
            signalBox.MtxDeleteLine();
        }

        private void deleteTemplateButton_Click(object sender, EventArgs e)
        {
            signalBox.MtxDeleteTemplate();
        }

        /// <summary>
        /// Shared change handler for the edits, opBox and cplxCheckBox. Outside Live mode it does
        /// nothing, and changes wait for Leave, Enter or Update.
        /// </summary>
        private void edit0x_TextChanged(object sender, EventArgs e)
        {
            if (liveToolStripMenuItem.Checked)
            {
                edit0x_Leave(this, e);
            }
        }

        /// <summary>
        /// Central commit path. It writes the controls into the selected record by its kind,
        /// refreshes the captions, recomputes that entry, recomputes the whole output in Live mode,
        /// and finally rewrites the row's header with the function or operator name and its checked
        /// state. When AutoUpdate is off or nothing is selected, nothing is written.
        /// </summary>
        private void edit0x_Leave(object sender, EventArgs e)
        {
            if (!signalBox.AutoUpdate || signalBox.SelectedItems.Count == 0)
            {
                return;
            }
            var fSigRec = SG.Sounds.Template[signalBox.SelectedIndices[0]];
            switch (fSigRec.OpType)
            {
                case TOpType.optFunction:
                    SignalDefinition(fSigRec);
                    LabelEdits();
                    break;
                case TOpType.optOperator:
                    OpDefinition(fSigRec);
                    LabelEditsOp();
                    break;
            }
            SG.PartialUpdate(signalBox.SelectedIndices[0]);
            if (liveToolStripMenuItem.Checked)
            {
                UpdateComp();
            }
            switch (fSigRec.OpType)
            {
                case TOpType.optFunction:
                    signalBox.MtxLineHeader(signalBox.SelectedItems[0], fSigRec.Checked, new[] { Single.Units.SignalProcessing.FuncToString(fSigRec.Func) });
                    break;
                case TOpType.optOperator:
                    signalBox.MtxLineHeader(signalBox.SelectedItems[0], fSigRec.Checked, new[] { Single.Units.SignalProcessing.OpToString(fSigRec.Oper) });
                    break;
            }
        }

        /// <summary>
        /// Enter commits the value without leaving the control.
        /// </summary>
        private void edit0x_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                edit0x_Leave(sender, e);
            }
        }

        /// <summary>
        /// Cancel copies Backup into SG and returns Cancel. Any other close saves the last edits
        /// and lets the grid apply its combo change before returning OK. Both paths then deactivate
        /// the editor, notify listeners, recompute, detach the display callback and consolidate the
        /// sound list.
        /// </summary>
        private void SignalGenForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (CancelChanges)
            {
                SG.Assign(Backup);
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                SaveLastChanges();
                signalBox.DoComboChange(null, e);
            }
            SG.EditorActive = false;
            OnParameterUpdate?.Invoke(SG, EventArgs.Empty);
            SG.ParamUpdate(this);
            SG.set_OnDisplayUpdate(null);
            SG.Sounds.Consolidate();
        }

        /// <summary>
        /// Resyncs only the selected entry, and does nothing without a selection.
        /// </summary>
        private void resyncButton_Click(object sender, EventArgs e)
        {
            if (signalBox.SelectedIndices.Count == 0)
            {
                return;
            }
            SG.ResyncFunction(signalBox.SelectedIndices[0]);
        }

        private void resyncAllButton_Click(object sender, EventArgs e)
        {
            SG.ResyncAll();
        }

        /// <summary>
        /// Commits at once, so the record's type and the visible edits follow the new selection.
        /// </summary>
        private void signalTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            edit0x_Leave(this, e);
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            signalBox.MtxNewTemplate();
        }

        private void saveAsButton_Click(object sender, EventArgs e)
        {
            signalBox.MtxSaveAsTemplate();
        }

        /// <summary>
        /// Any structural change in the grid clears Prepared, so the generator must prepare again,
        /// and triggers a Live-mode recompute.
        /// </summary>
        private void signalBox_OnMtxDataIsDirty(object sender, EventArgs e)
        {
            SG.Prepared = false;
            UpdateComp();
        }

        /// <summary>
        /// Writes the current controls into the record at LineIndex and copies the row's check
        /// state. Indexes past the end of the grid's template are ignored.
        /// </summary>
        private void signalBox_OnLineDefinition(object Sender, int LineIndex, ListViewItem Item)
        {
            if (LineIndex > signalBox.ST.Template.Count - 1)
            {
                return;
            }
            var f = signalBox.ST.Template[LineIndex] as TFuncSignalRecord;
            switch (f.OpType)
            {
                case TOpType.optFunction:
                    SignalDefinition(f);
                    break;
                case TOpType.optOperator:
                    OpDefinition(f);
                    break;
            }
            f.Checked = Item.Checked;
        }

        /// <summary>
        /// Loads the record at LineIndex into the controls. The control writes raise change
        /// handlers that lead to edit0x_Leave, so they are bracketed by MtxDisableUpdate and
        /// MtxRestoreUpdate, with the prior state kept in tmpUpdate.
        /// </summary>
        private void signalBox_OnUpdateEdits(object Sender, int LineIndex, ListViewItem Item)
        {
            var str = "";
            if (LineIndex > SG.Sounds.Template.Count - 1)
            {
                return;
            }
            var f = SG.Sounds.Template[LineIndex];
            signalBox.MtxDisableUpdate(out var tmpUpdate);
            switch (f.OpType)
            {
                case TOpType.optFunction:
                    Item.Checked = f.Checked;
                    str = Single.Units.SignalProcessing.FuncToString(f.Func);
                    // Set before LabelEdits, which reads this index to choose the captions.
                    signalTypeBox.SelectedIndex = (int)f.Func;
                    LabelEdits();
                    signalTypeBox.Enabled = true;
                    opBox.Enabled = false;
                    cplxCheckBox.Checked = f.Cplx;
                    continuousBox.Checked = f.Continuous;
                    break;
                case TOpType.optOperator:
                    Item.Checked = f.Checked;
                    str = Single.Units.SignalProcessing.OpToString(f.Oper);
                    signalTypeBox.Enabled = false;
                    opBox.Enabled = true;
                    opBox.SelectedIndex = (int)f.Oper;
                    LabelEditsOp();
                    // Operators have no complex or continuous setting, so both boxes are hidden.
                    cplxCheckBox.Visible = false;
                    continuousBox.Visible = false;
                    break;
            }
            // All seven values are loaded, including hidden ones, so switching type keeps the
            // stored parameters.
            edit0x.Position = f.P1;
            edit1x.Position = f.P2;
            edit2x.Position = f.P3;
            edit3x.Position = f.P4;
            edit4x.Position = f.P5;
            edit5x.Position = f.P6;
            edit6x.Position = f.P7;
            // The header is refreshed after updates are restored, showing the record's name and
            // checked state.
            signalBox.MtxRestoreUpdate(tmpUpdate);
            signalBox.MtxLineHeader(Item, f.Checked, new[] { str });
        }

        private void stayOnTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleStayOnTop(stayOnTopToolStripMenuItem.Checked);
        }

        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MtxDialogs.SaveTemplate(SG);
        }

        /// <summary>
        /// Copies the current templates before loading, because a load may replace them. If the
        /// load succeeds and there were templates before, the user may append them to the loaded
        /// set. The copy is disposed on every path, including when loading throws.
        /// </summary>
        private void loadSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var TmpList = new TStringStreamList();
            try
            {
                TmpList.Assign(SG.Sounds.Templates);
                if (MtxDialogs.LoadTemplate(SG))
                {
                    if (TmpList.Count > 0 &&
                        MessageBox.Show("Append existing signal templates?", "Load settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SG.Sounds.Templates.AppendFromList(TmpList);
                    }
                    UpdateEditor(SG, false);
                }
            }
            finally
            {
                TmpList.Dispose();
            }
        }

        private void optionsButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Opens the menu at the click point, in the button's own coordinates.
            windowEditMenu.Show(sender as Control, e.X, e.Y);
        }
    }
}
