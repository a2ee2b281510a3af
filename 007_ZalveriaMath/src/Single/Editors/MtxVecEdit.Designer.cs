namespace Zalveria.Math.Single.Editors {
    using System.Windows.Forms;
    using Zalveria.Math.Single.Controls;

    /// <summary>
    /// A form for displaying and editing values of a <see cref="TMtx"/> or <see cref="TVec"/> derivation.
    /// </summary>
    public sealed partial class MtxVecEdit : Form {
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private MtxGridView mtxGridView;
        private ToolStripMenuItem toolStripMenuCopyAsReal;
        private ToolStripMenuItem pasteAsComplexToolStripMenuItem;
        private ToolStripMenuItem actionsToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem splitComplexNumbersToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuEditable;
        private ToolStripMenuItem toolStripMenuItemRowIndex;
        private ToolStripMenuItem toolStripMenuItemColumnIndex;
        private ToolStripSeparator toolStripSeparator3;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusObjectInfo;
        private ToolStripMenuItem formattingToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem resizeToolStripMenuItem;
        private ToolStripMenuItem setToZeroToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem operationsToolStripMenuItem;
        private ToolStripMenuItem realPartToolStripMenuItem;
        private ToolStripMenuItem imaginaryPartToolStripMenuItem;
        private ToolStripMenuItem transposeToolStripMenuItem;
        private ToolStripMenuItem adjungateToolStripMenuItem;
        private ToolStripMenuItem magnitudeToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusGridState;
        private ToolStrip toolStripActions;
        private ToolStripButton toolStripButtonResize;
        private ToolStripButton toolStripButtonSetZero;
        private ToolStripSeparator toolStripButton2;
        private ToolStripButton toolStripButtonRePart;
        private ToolStripButton toolStripButtonImPart;
        private ToolStripButton toolStripButtonTranspose;
        private ToolStripButton toolStripButtonAdjungate;
        private ToolStripButton toolStripButtonMagnitude;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem textDelimiterToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemCustomFmt;
        private ToolStripMenuItem toolStripMenuItemSciFormat;
        private ToolStripTextBox toolStripTextBoxFormat;
        private ToolStripMenuItem columnSizeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemColAutoSize;
        private ToolStripMenuItem customToolStripMenuItemCustomSize;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem statusBarToolStripMenuItemStatusBar;
        private ToolStripMenuItem toolbarsToolStripMenuItem;
        private ToolStripMenuItem actionToolStripMenuItemToolbarAction;
        private ToolStrip toolStripBasic;
        private ToolStripMenuItem toolStripButtonCopy;
        private ToolStripMenuItem toolStripButtonPaste;
        private ToolStripMenuItem toolStripButtonOpen;
        private ToolStripMenuItem toolStripButtonSave;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem basicToolStripMenuItem;
        private ToolStripContainer toolStripContainer1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Work matrix.
        /// </summary>
        private TMtx workMtx;

        /// <summary>
        /// If this class view is for a <see cref="TDenseMtxVec"/> derivation, then this
        /// properties contains that object. Otherwise, is null.
        /// </summary>
        private TDenseMtxVec originalObject = null;

        /// <summary>
        /// If this class view is for a <see cref="TVecInt"/>, then this properties contains
        /// that object. Otherwise, is null.
        /// </summary>
        private TVecInt originalIntObject = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MtxVecEdit));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuCopyAsReal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAsComplexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.textDelimiterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuEditable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.splitComplexNumbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRowIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemColumnIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.formattingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSciFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomFmt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxFormat = new System.Windows.Forms.ToolStripTextBox();
            this.columnSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemColAutoSize = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItemCustomSize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.statusBarToolStripMenuItemStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItemToolbarAction = new System.Windows.Forms.ToolStripMenuItem();
            this.basicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setToZeroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.operationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.realPartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imaginaryPartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transposeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjungateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magnitudeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusObjectInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusGridState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripActions = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonResize = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSetZero = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRePart = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImPart = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTranspose = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAdjungate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMagnitude = new System.Windows.Forms.ToolStripButton();
            this.toolStripBasic = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mtxGridView = new Zalveria.Math.Single.Controls.MtxGridView();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripActions.SuspendLayout();
            this.toolStripBasic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mtxGridView)).BeginInit();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Filter = "Mtx files (*.mtx)|*.MTX|Vec files (*.vec)|*.VEC|text file (*.txt)|*.TXT";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Mtx files (*.mtx)|*.MTX|Vec files (*.vec)|*.VEC|text file (*.txt)|*.TXT|Matrix ma" +
                "rket files (*.tmx)|*.tmx";
            // 
            // menuStrip
            // 
            this.menuStrip.AllowMerge = false;
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.actionsToolStripMenuItem});
            this.menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(680, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.toolStripMenuCopyAsReal,
            this.toolStripSeparator4,
            this.pasteToolStripMenuItem,
            this.pasteAsComplexToolStripMenuItem,
            this.toolStripSeparator6,
            this.textDelimiterToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripMenuCopyAsReal
            // 
            this.toolStripMenuCopyAsReal.Name = "toolStripMenuCopyAsReal";
            this.toolStripMenuCopyAsReal.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuCopyAsReal.Text = "Copy As Real";
            this.toolStripMenuCopyAsReal.Click += new System.EventHandler(this.toolStripMenuCopyAsReal_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(165, 6);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // pasteAsComplexToolStripMenuItem
            // 
            this.pasteAsComplexToolStripMenuItem.Name = "pasteAsComplexToolStripMenuItem";
            this.pasteAsComplexToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.pasteAsComplexToolStripMenuItem.Text = "Paste As Complex";
            this.pasteAsComplexToolStripMenuItem.Click += new System.EventHandler(this.pasteAsComplexToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(165, 6);
            // 
            // textDelimiterToolStripMenuItem
            // 
            this.textDelimiterToolStripMenuItem.Name = "textDelimiterToolStripMenuItem";
            this.textDelimiterToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.textDelimiterToolStripMenuItem.Text = "Text Delimiter";
            this.textDelimiterToolStripMenuItem.Click += new System.EventHandler(this.textDelimiterToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuEditable,
            this.toolStripSeparator3,
            this.splitComplexNumbersToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItemRowIndex,
            this.toolStripMenuItemColumnIndex,
            this.formattingToolStripMenuItem,
            this.columnSizeToolStripMenuItem,
            this.toolStripSeparator7,
            this.statusBarToolStripMenuItemStatusBar,
            this.toolbarsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // toolStripMenuEditable
            // 
            this.toolStripMenuEditable.CheckOnClick = true;
            this.toolStripMenuEditable.Name = "toolStripMenuEditable";
            this.toolStripMenuEditable.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuEditable.Text = "Editable";
            this.toolStripMenuEditable.Click += new System.EventHandler(this.toolStripMenuEditable_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // splitComplexNumbersToolStripMenuItem
            // 
            this.splitComplexNumbersToolStripMenuItem.CheckOnClick = true;
            this.splitComplexNumbersToolStripMenuItem.Name = "splitComplexNumbersToolStripMenuItem";
            this.splitComplexNumbersToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.splitComplexNumbersToolStripMenuItem.Text = "Split Complex Numbers";
            this.splitComplexNumbersToolStripMenuItem.Click += new System.EventHandler(this.splitComplexNumbersToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
            // 
            // toolStripMenuItemRowIndex
            // 
            this.toolStripMenuItemRowIndex.Checked = true;
            this.toolStripMenuItemRowIndex.CheckOnClick = true;
            this.toolStripMenuItemRowIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemRowIndex.Name = "toolStripMenuItemRowIndex";
            this.toolStripMenuItemRowIndex.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuItemRowIndex.Text = "Row Index";
            this.toolStripMenuItemRowIndex.Click += new System.EventHandler(this.toolStripMenuItemRowIndex_Click);
            // 
            // toolStripMenuItemColumnIndex
            // 
            this.toolStripMenuItemColumnIndex.Checked = true;
            this.toolStripMenuItemColumnIndex.CheckOnClick = true;
            this.toolStripMenuItemColumnIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemColumnIndex.Name = "toolStripMenuItemColumnIndex";
            this.toolStripMenuItemColumnIndex.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuItemColumnIndex.Text = "Column  Index";
            this.toolStripMenuItemColumnIndex.Click += new System.EventHandler(this.toolStripMenuItemColumnIndex_Click);
            // 
            // formattingToolStripMenuItem
            // 
            this.formattingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSciFormat,
            this.toolStripMenuItemCustomFmt});
            this.formattingToolStripMenuItem.Name = "formattingToolStripMenuItem";
            this.formattingToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.formattingToolStripMenuItem.Text = "Formatting";
            // 
            // toolStripMenuItemSciFormat
            // 
            this.toolStripMenuItemSciFormat.Checked = true;
            this.toolStripMenuItemSciFormat.CheckOnClick = true;
            this.toolStripMenuItemSciFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemSciFormat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemSciFormat.Name = "toolStripMenuItemSciFormat";
            this.toolStripMenuItemSciFormat.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemSciFormat.Text = "Scientific Format";
            this.toolStripMenuItemSciFormat.ToolTipText = "Use Scientific Format";
            this.toolStripMenuItemSciFormat.Click += new System.EventHandler(this.toolStripMenuItemSciFormat_Click);
            // 
            // toolStripMenuItemCustomFmt
            // 
            this.toolStripMenuItemCustomFmt.CheckOnClick = true;
            this.toolStripMenuItemCustomFmt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemCustomFmt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxFormat});
            this.toolStripMenuItemCustomFmt.Name = "toolStripMenuItemCustomFmt";
            this.toolStripMenuItemCustomFmt.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemCustomFmt.Text = "Custom";
            this.toolStripMenuItemCustomFmt.ToolTipText = "Use Custom Format";
            this.toolStripMenuItemCustomFmt.Click += new System.EventHandler(this.toolStripMenuItemSciFormat_Click);
            // 
            // toolStripTextBoxFormat
            // 
            this.toolStripTextBoxFormat.Name = "toolStripTextBoxFormat";
            this.toolStripTextBoxFormat.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxFormat.Text = "0.0000";
            this.toolStripTextBoxFormat.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolStripTextBoxFormat.TextChanged += new System.EventHandler(this.toolStripTextBoxFormat_TextChanged);
            // 
            // columnSizeToolStripMenuItem
            // 
            this.columnSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemColAutoSize,
            this.customToolStripMenuItemCustomSize});
            this.columnSizeToolStripMenuItem.Name = "columnSizeToolStripMenuItem";
            this.columnSizeToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.columnSizeToolStripMenuItem.Text = "Column size";
            // 
            // toolStripMenuItemColAutoSize
            // 
            this.toolStripMenuItemColAutoSize.CheckOnClick = true;
            this.toolStripMenuItemColAutoSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemColAutoSize.Name = "toolStripMenuItemColAutoSize";
            this.toolStripMenuItemColAutoSize.Size = new System.Drawing.Size(122, 22);
            this.toolStripMenuItemColAutoSize.Text = "Auto size";
            this.toolStripMenuItemColAutoSize.Click += new System.EventHandler(this.toolStripMenuItemAutoSize_Click);
            // 
            // customToolStripMenuItemCustomSize
            // 
            this.customToolStripMenuItemCustomSize.CheckOnClick = true;
            this.customToolStripMenuItemCustomSize.Checked = true;
            this.customToolStripMenuItemCustomSize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.customToolStripMenuItemCustomSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.customToolStripMenuItemCustomSize.Name = "customToolStripMenuItemCustomSize";
            this.customToolStripMenuItemCustomSize.Size = new System.Drawing.Size(122, 22);
            this.customToolStripMenuItemCustomSize.Text = "Custom";
            this.customToolStripMenuItemCustomSize.Click += new System.EventHandler(this.toolStripMenuItemAutoSize_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(196, 6);
            // 
            // statusBarToolStripMenuItemStatusBar
            // 
            this.statusBarToolStripMenuItemStatusBar.Checked = true;
            this.statusBarToolStripMenuItemStatusBar.CheckOnClick = true;
            this.statusBarToolStripMenuItemStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItemStatusBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusBarToolStripMenuItemStatusBar.Name = "statusBarToolStripMenuItemStatusBar";
            this.statusBarToolStripMenuItemStatusBar.Size = new System.Drawing.Size(199, 22);
            this.statusBarToolStripMenuItemStatusBar.Text = "Status Bar";
            this.statusBarToolStripMenuItemStatusBar.Click += new System.EventHandler(this.statusBarToolStripMenuItemStatusBar_Click);
            // 
            // toolbarsToolStripMenuItem
            // 
            this.toolbarsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionToolStripMenuItemToolbarAction,
            this.basicToolStripMenuItem});
            this.toolbarsToolStripMenuItem.Name = "toolbarsToolStripMenuItem";
            this.toolbarsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.toolbarsToolStripMenuItem.Text = "Toolbars";
            // 
            // actionToolStripMenuItemToolbarAction
            // 
            this.actionToolStripMenuItemToolbarAction.Checked = true;
            this.actionToolStripMenuItemToolbarAction.CheckOnClick = true;
            this.actionToolStripMenuItemToolbarAction.CheckState = System.Windows.Forms.CheckState.Checked;
            this.actionToolStripMenuItemToolbarAction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.actionToolStripMenuItemToolbarAction.Name = "actionToolStripMenuItemToolbarAction";
            this.actionToolStripMenuItemToolbarAction.Size = new System.Drawing.Size(114, 22);
            this.actionToolStripMenuItemToolbarAction.Text = "Actions";
            this.actionToolStripMenuItemToolbarAction.Click += new System.EventHandler(this.actionToolStripMenuItemToolbarAction_Click);
            // 
            // basicToolStripMenuItem
            // 
            this.basicToolStripMenuItem.Checked = true;
            this.basicToolStripMenuItem.CheckOnClick = true;
            this.basicToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.basicToolStripMenuItem.Name = "basicToolStripMenuItem";
            this.basicToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.basicToolStripMenuItem.Text = "Basic";
            this.basicToolStripMenuItem.Click += new System.EventHandler(this.basicToolStripMenuItem_Click);
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resizeToolStripMenuItem,
            this.setToZeroToolStripMenuItem,
            this.toolStripSeparator5,
            this.operationsToolStripMenuItem});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // resizeToolStripMenuItem
            // 
            this.resizeToolStripMenuItem.Name = "resizeToolStripMenuItem";
            this.resizeToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.resizeToolStripMenuItem.Text = "Resize";
            this.resizeToolStripMenuItem.Click += new System.EventHandler(this.resizeToolStripMenuItem_Click);
            // 
            // setToZeroToolStripMenuItem
            // 
            this.setToZeroToolStripMenuItem.Name = "setToZeroToolStripMenuItem";
            this.setToZeroToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.setToZeroToolStripMenuItem.Text = "Set To Zero";
            this.setToZeroToolStripMenuItem.Click += new System.EventHandler(this.setToZeroToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(131, 6);
            // 
            // operationsToolStripMenuItem
            // 
            this.operationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.realPartToolStripMenuItem,
            this.imaginaryPartToolStripMenuItem,
            this.transposeToolStripMenuItem,
            this.adjungateToolStripMenuItem,
            this.magnitudeToolStripMenuItem});
            this.operationsToolStripMenuItem.Name = "operationsToolStripMenuItem";
            this.operationsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.operationsToolStripMenuItem.Text = "Operations";
            // 
            // realPartToolStripMenuItem
            // 
            this.realPartToolStripMenuItem.Name = "realPartToolStripMenuItem";
            this.realPartToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.realPartToolStripMenuItem.Text = "Real Part";
            this.realPartToolStripMenuItem.Click += new System.EventHandler(this.realPartToolStripMenuItem_Click);
            // 
            // imaginaryPartToolStripMenuItem
            // 
            this.imaginaryPartToolStripMenuItem.Name = "imaginaryPartToolStripMenuItem";
            this.imaginaryPartToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.imaginaryPartToolStripMenuItem.Text = "Imaginary Part";
            this.imaginaryPartToolStripMenuItem.Click += new System.EventHandler(this.imaginaryPartToolStripMenuItem_Click);
            // 
            // transposeToolStripMenuItem
            // 
            this.transposeToolStripMenuItem.Name = "transposeToolStripMenuItem";
            this.transposeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.transposeToolStripMenuItem.Text = "Transpose";
            this.transposeToolStripMenuItem.Click += new System.EventHandler(this.transposeToolStripMenuItem_Click);
            // 
            // adjungateToolStripMenuItem
            // 
            this.adjungateToolStripMenuItem.Name = "adjungateToolStripMenuItem";
            this.adjungateToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.adjungateToolStripMenuItem.Text = "Adjungate";
            this.adjungateToolStripMenuItem.Click += new System.EventHandler(this.adjungateToolStripMenuItem_Click);
            // 
            // magnitudeToolStripMenuItem
            // 
            this.magnitudeToolStripMenuItem.Name = "magnitudeToolStripMenuItem";
            this.magnitudeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.magnitudeToolStripMenuItem.Text = "Magnitude";
            this.magnitudeToolStripMenuItem.Click += new System.EventHandler(this.magnitudeToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.AllowMerge = false;
            this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusObjectInfo,
            this.toolStripStatusGridState});
            this.statusStrip.Location = new System.Drawing.Point(0, 365);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip.Size = new System.Drawing.Size(680, 23);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusObjectInfo
            // 
            this.toolStripStatusObjectInfo.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripStatusObjectInfo.Name = "toolStripStatusObjectInfo";
            this.toolStripStatusObjectInfo.Size = new System.Drawing.Size(130, 15);
            this.toolStripStatusObjectInfo.Text = "Object info comes here";
            this.toolStripStatusObjectInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusGridState
            // 
            this.toolStripStatusGridState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusGridState.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripStatusGridState.Name = "toolStripStatusGridState";
            this.toolStripStatusGridState.Size = new System.Drawing.Size(0, 15);
            // 
            // toolStripActions
            // 
            this.toolStripActions.AllowMerge = false;
            this.toolStripActions.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonResize,
            this.toolStripButtonSetZero,
            this.toolStripButton2,
            this.toolStripButtonRePart,
            this.toolStripButtonImPart,
            this.toolStripButtonTranspose,
            this.toolStripButtonAdjungate,
            this.toolStripButtonMagnitude});
            this.toolStripActions.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripActions.Location = new System.Drawing.Point(133, 24);
            this.toolStripActions.Name = "toolStripActions";
            this.toolStripActions.Size = new System.Drawing.Size(284, 25);
            this.toolStripActions.TabIndex = 3;
            this.toolStripActions.Text = "Actions";
            // 
            // toolStripButtonResize
            // 
            this.toolStripButtonResize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonResize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonResize.Image")));
            this.toolStripButtonResize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonResize.Name = "toolStripButtonResize";
            this.toolStripButtonResize.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonResize.Size = new System.Drawing.Size(43, 22);
            this.toolStripButtonResize.Text = "Resize";
            this.toolStripButtonResize.ToolTipText = "Resize object";
            this.toolStripButtonResize.Click += new System.EventHandler(this.toolStripButtonResize_Click);
            // 
            // toolStripButtonSetZero
            // 
            this.toolStripButtonSetZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSetZero.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSetZero.Image")));
            this.toolStripButtonSetZero.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSetZero.Name = "toolStripButtonSetZero";
            this.toolStripButtonSetZero.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonSetZero.Size = new System.Drawing.Size(33, 22);
            this.toolStripButtonSetZero.Text = "A=0";
            this.toolStripButtonSetZero.ToolTipText = "Set all values to zero";
            this.toolStripButtonSetZero.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRePart
            // 
            this.toolStripButtonRePart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRePart.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRePart.Image")));
            this.toolStripButtonRePart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRePart.Name = "toolStripButtonRePart";
            this.toolStripButtonRePart.Size = new System.Drawing.Size(40, 22);
            this.toolStripButtonRePart.Text = "Re(A)";
            this.toolStripButtonRePart.ToolTipText = "Real part";
            this.toolStripButtonRePart.Click += new System.EventHandler(this.toolStripButtonRePart_Click);
            // 
            // toolStripButtonImPart
            // 
            this.toolStripButtonImPart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonImPart.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonImPart.Image")));
            this.toolStripButtonImPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImPart.Name = "toolStripButtonImPart";
            this.toolStripButtonImPart.Size = new System.Drawing.Size(41, 22);
            this.toolStripButtonImPart.Text = "Im(A)";
            this.toolStripButtonImPart.ToolTipText = "Complex part";
            this.toolStripButtonImPart.Click += new System.EventHandler(this.toolStripButtonImPart_Click);
            // 
            // toolStripButtonTranspose
            // 
            this.toolStripButtonTranspose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTranspose.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTranspose.Image")));
            this.toolStripButtonTranspose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTranspose.Name = "toolStripButtonTranspose";
            this.toolStripButtonTranspose.Size = new System.Drawing.Size(34, 22);
            this.toolStripButtonTranspose.Text = "A(T)";
            this.toolStripButtonTranspose.ToolTipText = "Transpose";
            this.toolStripButtonTranspose.Click += new System.EventHandler(this.toolStripButtonTranspose_Click);
            // 
            // toolStripButtonAdjungate
            // 
            this.toolStripButtonAdjungate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAdjungate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdjungate.Image")));
            this.toolStripButtonAdjungate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdjungate.Name = "toolStripButtonAdjungate";
            this.toolStripButtonAdjungate.Size = new System.Drawing.Size(24, 22);
            this.toolStripButtonAdjungate.Text = "A*";
            this.toolStripButtonAdjungate.ToolTipText = "Adjungate";
            this.toolStripButtonAdjungate.Click += new System.EventHandler(this.toolStripButtonAdjungate_Click);
            // 
            // toolStripButtonMagnitude
            // 
            this.toolStripButtonMagnitude.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonMagnitude.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMagnitude.Image")));
            this.toolStripButtonMagnitude.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMagnitude.Name = "toolStripButtonMagnitude";
            this.toolStripButtonMagnitude.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonMagnitude.Text = "Mag(A)";
            this.toolStripButtonMagnitude.ToolTipText = "Magnitude";
            this.toolStripButtonMagnitude.Click += new System.EventHandler(this.toolStripButtonMagnitude_Click);
            // 
            // toolStripBasic
            // 
            this.toolStripBasic.AllowMerge = false;
            this.toolStripBasic.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripBasic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator8,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripBasic.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripBasic.Location = new System.Drawing.Point(3, 24);
            this.toolStripBasic.Name = "toolStripBasic";
            this.toolStripBasic.Size = new System.Drawing.Size(130, 25);
            this.toolStripBasic.TabIndex = 4;
            this.toolStripBasic.Text = "Basic";
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.AutoToolTip = true;
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpen.Image")));
            this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolStripButtonOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.toolStripButtonOpen.Size = new System.Drawing.Size(28, 25);
            this.toolStripButtonOpen.Text = "&Open";
            this.toolStripButtonOpen.ToolTipText = "Open";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.AutoToolTip = true;
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolStripButtonSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.toolStripButtonSave.Size = new System.Drawing.Size(28, 25);
            this.toolStripButtonSave.Text = "&Save";
            this.toolStripButtonSave.ToolTipText = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.AutoToolTip = true;
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolStripButtonCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.toolStripButtonCopy.ShowShortcutKeys = false;
            this.toolStripButtonCopy.Size = new System.Drawing.Size(28, 25);
            this.toolStripButtonCopy.Text = "&Copy";
            this.toolStripButtonCopy.ToolTipText = "Copy to clipboard";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.AutoToolTip = true;
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPaste.Image")));
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolStripButtonPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.toolStripButtonPaste.ShowShortcutKeys = false;
            this.toolStripButtonPaste.Size = new System.Drawing.Size(28, 25);
            this.toolStripButtonPaste.Text = "&Paste";
            this.toolStripButtonPaste.ToolTipText = "Paste from clipboard";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // mtxGridView
            // 
            this.mtxGridView.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.mtxGridView.AllowUserToAddRows = false;
            this.mtxGridView.AllowUserToDeleteRows = false;
            this.mtxGridView.AllowUserToResizeColumns = false;
            this.mtxGridView.AllowUserToResizeRows = false;
            this.mtxGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader;
            this.mtxGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.mtxGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Format = "0.0000";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mtxGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.mtxGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mtxGridView.Location = new System.Drawing.Point(0, 0);
            this.mtxGridView.MultiSelect = false;
            this.mtxGridView.Name = "mtxGridView";
            this.mtxGridView.ObjectInfoText = "";
            this.mtxGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.mtxGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.mtxGridView.ShowCellToolTips = false;
            this.mtxGridView.ShowEditingIcon = false;
            this.mtxGridView.Size = new System.Drawing.Size(680, 316);
            this.mtxGridView.TabIndex = 1;
            this.mtxGridView.VirtualMode = true;
            this.mtxGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.mtxGridView_CellBeginEdit);
            this.mtxGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.mtxGridView_CellEndEdit);
            this.mtxGridView.CurrentCellChanged += new System.EventHandler(this.mtxGridView_CurrentCellChanged);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.mtxGridView);
            this.toolStripContainer1.ContentPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(680, 316);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(680, 365);
            this.toolStripContainer1.TabIndex = 5;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripBasic);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripActions);
            // 
            // MtxVecEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(680, 388);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MtxVecEdit";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MtxVec Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MtxVecEdit_FormClosing);
            this.Load += new System.EventHandler(this.MtxVecEdit_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripActions.ResumeLayout(false);
            this.toolStripActions.PerformLayout();
            this.toolStripBasic.ResumeLayout(false);
            this.toolStripBasic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mtxGridView)).EndInit();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
