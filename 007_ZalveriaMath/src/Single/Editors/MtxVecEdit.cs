/*
 * Shows a dense matrix, a vector or an integer vector in a grid and lets the user edit it through
 * a private working copy, workMtx. The static ViewValues overloads build the form, copy the source
 * into workMtx (a vector becomes one column), apply the settings stored in the registry and show
 * the form. Menu items and toolbar buttons share the Action methods, and each of these changes
 * workMtx, refreshes the grid, then calls UpdateGUI to re-enable commands and redraw the status
 * text. When a modal form is closed by the user and the grid reports changes, the user may copy
 * workMtx back into the source object; the window layout and view options are saved to the
 * registry at that point.
 */
namespace Zalveria.Math.Single.Editors {
    using System;
    using System.Windows.Forms;
    using System.IO;
    using Microsoft.Win32;
    using Zalveria;
    using Zalveria.Math;
    using Zalveria.Math.Editors;

    /// <summary>
    /// A form for displaying and editing values of a <see cref="TMtx"/> or
    /// <see cref="TVec"/> derivation.
    /// </summary>
    /// <remarks>
    /// This class is mainly used as a design time editing form for derivations of 
    /// <see cref="TMtx"/> and <see cref="TVec"/> derivation. New derivations of this
    /// types should nomally invoke the static method <see cref="ViewValues(TDenseMtxVec)"/>.
    /// </remarks>
    public sealed partial class MtxVecEdit : Form {
        /// <summary>
        /// Column separator used for clipboard text and for .txt files; it starts as a tab and is
        /// replaced by the registry value or the Text Delimiter dialog.
        /// </summary>
        private string delimiter = "\t";
        /// <summary>
        /// Custom cell format pattern, applied to the grid only while sciformat is false.
        /// </summary>
        private string strformat = "0.0000";
        /// <summary>
        /// When true, the grid's cell format is set to the empty string, so cells do not use the
        /// custom pattern.
        /// </summary>
        private bool sciformat = true;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public MtxVecEdit() {
            // InitializeComponent must run first, because it creates the grid and menus that the
            // properties and handlers below read.
            InitializeComponent();
            // Starts empty; ViewValues fills it before the form is shown, and the Load handler
            // binds it to the grid.
            workMtx = new TMtx();
        }


        #region Properties.
        /// <summary>
        /// Whether this class is showing a <see cref="TVec"/> or <see cref="TMtx"/>.
        /// </summary>
        public bool ShowingVector {
            // True only for a TVec source; an integer vector leaves originalObject null, so it
            // reports false and is labelled a matrix.
            get { return (originalObject as TVec != null); }
        }

        /// <summary>
        /// False if MtxGridView ReadOnly is true.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("False if MtxGridView ReadOnly is true.")]
        public bool Editable {
            // Inverts the grid's ReadOnly flag, so there is no separate field to keep in step.
            get { return !mtxGridView.ReadOnly; }
            set { mtxGridView.ReadOnly = !value; }
        }

        /// <summary>
        /// Apply scientific format to cell values.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Apperance")]
        [System.ComponentModel.Description("Apply scientific format to cell values.")]
        public bool SciFormat {
            get { return sciformat; }
            set {
                // Setting the same value again does nothing, so the grid format is left as it is.
                if (value != sciformat) {
                    sciformat = value;
                    // Same branch as StringFormat and the format text box: an empty format when
                    // scientific, otherwise the custom pattern.
                    if (sciformat)
                        mtxGridView.DefaultCellStyle.Format = "";
                    else
                        mtxGridView.DefaultCellStyle.Format = strformat;
                }
            }
        }

        /// <summary>
        /// A string containing the default string format for cells. If SciFormat is true
        /// then this string will be ignored.
        /// </summary>
        [System.ComponentModel.Category("Apperance")]
        [System.ComponentModel.DefaultValue("0.0000")]
        [System.ComponentModel.Description("Default string format for cells.")]
        public string StringFormat {
            get { return strformat; }
            set {
                // The pattern is always stored, but it reaches the grid only when scientific
                // format is off.
                if (value != strformat) {
                    strformat = value;
                    if (sciformat)
                        mtxGridView.DefaultCellStyle.Format = "";
                    else
                        mtxGridView.DefaultCellStyle.Format = strformat;
                }
            }
        }

        /// <summary>
        /// True to display complex numbers as real and imaginary parts in two columns.
        /// </summary>
        [System.ComponentModel.Category("Apperance")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Display complex numbers as real and imaginary parts in two columns.")]
        public bool SplitCplx{
            get { return this.mtxGridView.SplitCplx; }
            set{
                // Passes the flag straight to the grid and writes it only when it differs.
                if (this.mtxGridView.SplitCplx != value)
                    this.mtxGridView.SplitCplx = value;
            }
        }
        #endregion


        #region Static member functions overloading.
        /// <summary>
        /// This static member function allow to open a <see cref="MtxVecEdit"/> form.
        /// </summary>
        /// <param name="obj">The object to view/edit.</param>
        /// <param name="FormCaption">The form caption to use.</param>
        /// <param name="Modal">Whether to display the form modally or not.</param>
        /// <param name="StayOnTop">Whether to display the form always on top.</param>
        /// <param name="Editable">Whether to display the form editable or not.</param>
        public static void ViewValues(TDenseMtxVec obj, string FormCaption, bool Modal, bool StayOnTop, bool Editable) {
            // A fresh form holds an empty workMtx; ShowingVector depends on originalObject, so
            // that field must be set before the check below.
            MtxVecEdit NewForm = new MtxVecEdit();
            NewForm.originalObject = obj;
            // For a vector both file dialogs open on the second filter (Vec files, the index is
            // 1-based), and the data is copied into a Length x 1 matrix; a vector of length 5
            // becomes 5 rows by 1 column.
            if (NewForm.ShowingVector) {
                NewForm.openFileDialog.FilterIndex = 2;
                NewForm.saveFileDialog.FilterIndex = 2;
                NewForm.workMtx.Size((obj as TVec).Length, 1, obj.Complex, false);
                NewForm.workMtx.SetCol(obj as TVec, 0);
            } else {
                // Matrices start on the first filter, Mtx files.
                NewForm.saveFileDialog.FilterIndex = 1;
                NewForm.openFileDialog.FilterIndex = 1;
                NewForm.workMtx.Copy(obj);
            }
            // Caption, on-top, editable state and showing are shared with the integer overload.
            ViewValuesCommon(NewForm, FormCaption, Modal, StayOnTop, Editable);
        }

        /// <summary>
        /// This static member function allow to open a <see cref="MtxVecEdit"/> form.
        /// </summary>
        /// <param name="obj">The object to view/edit.</param>
        /// <param name="FormCaption">The form caption to use.</param>
        /// <param name="Modal">Whether to display the form modally or not.</param>
        /// <param name="StayOnTop">Whether to display the form always on top.</param>
        /// <param name="Editable">Whether to display the form editable or not.</param>
        public static void ViewValues(TVecInt obj, string FormCaption, bool Modal, bool StayOnTop, bool Editable) {
            // Integer vectors leave originalObject null, so ShowingVector is false and the dialogs
            // start on the Mtx filter.
            MtxVecEdit NewForm = new MtxVecEdit();
            NewForm.originalIntObject = obj;
            NewForm.saveFileDialog.FilterIndex = 1;
            NewForm.openFileDialog.FilterIndex = 1;
            // Sizes workMtx as one column before the copy.
            NewForm.workMtx.Size(obj.Length, 1, false, true);
            NewForm.workMtx.Copy(obj);
            ViewValuesCommon(NewForm, FormCaption, Modal, StayOnTop, Editable);
        }

        private static void ViewValuesCommon(MtxVecEdit Form, string FormCaption, bool Modal,
        bool StayOnTop, bool Editable) {

            // Stored bounds and view options are applied before the form is shown, so the Load
            // handler, which runs on Show, syncs the menu checkmarks with them.
            LoadSettings(Form);
            Form.TopMost = StayOnTop;
            Form.Editable = Editable;
            // An empty caption falls back to the working matrix's Caption, or to a generic title
            // when that is null.
            if (FormCaption == "") {
                if (Form.workMtx.Caption == null)
                    Form.Text = (Form.ShowingVector) ? "Vector values" : "Matrix values";
                else
                    Form.Text = Form.workMtx.Caption;
            } else
                Form.Text = FormCaption;
            // ShowDialog blocks until the form closes; Show returns at once. Only the modal path
            // can offer to apply changes on close.
            if (Modal)
                Form.ShowDialog();
            else
                Form.Show();
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TDenseMtxVec,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TDenseMtxVec obj, string FormCaption, bool Modal) {
            // A null object opens no form; the form is shown modeless when Modal is false, not on
            // top and read-only.
            if (obj != null) ViewValues(obj, FormCaption, Modal, false, false);
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TVecInt,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TVecInt obj, string FormCaption, bool Modal) {
            if (obj != null) ViewValues(obj, FormCaption, Modal, false, false);
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TDenseMtxVec,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TDenseMtxVec obj, string FormCaption) {
            // Modeless, not on top and read-only.
            if (obj != null) ViewValues(obj, FormCaption, false, false, false);
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TVecInt,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TVecInt obj, string FormCaption) {
            if (obj != null) ViewValues(obj, FormCaption, false, false, false);
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TDenseMtxVec,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TDenseMtxVec obj) {
            // Empty caption, so the title comes from the Caption rule in ViewValuesCommon.
            if (obj != null) ViewValues(obj, "", false, false, false);
        }

        /// <summary>
        /// Shortcut function to <see cref="ViewValues(TVecInt,string,bool,bool,bool)"/>.
        /// used by derivation to TMtx and TVec classes.
        /// </summary>
        public static void ViewValues(TVecInt obj) {
            if (obj != null) ViewValues(obj, "", false, false, false);
        }
        #endregion


        #region Private methods.
        private void MtxVecEdit_Load(object sender, System.EventArgs e) {
            // Column sizing follows the Auto size checkmark, which the designer leaves unchecked,
            // so the default is None.
            mtxGridView.AutoSizeColumnsMode = (toolStripMenuItemColAutoSize.Checked) ?
                DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader : DataGridViewAutoSizeColumnsMode.None;
            // IsInteger must be set before DataObject is bound, so the grid knows from the start
            // that the data is integer.
            if (originalIntObject != null)
                mtxGridView.IsInteger = true;
            // The grid shows workMtx itself, so every Action that changes workMtx only needs
            // UpdateGrid afterwards.
            mtxGridView.DataObject = workMtx;
            SetupMenuItems();
            UpdateGUI();
        }

        private void splitComplexNumbersToolStripMenuItem_Click(object sender, System.EventArgs e) {
            // CheckOnClick has already flipped the checkmark, so the handler copies the new state
            // to the grid.
            mtxGridView.SplitCplx = this.splitComplexNumbersToolStripMenuItem.Checked;
        }

        private void toolStripMenuEditable_Click(object sender, System.EventArgs e) {
            Editable = toolStripMenuEditable.Checked;
        }

        private void toolStripMenuItemRowIndex_Click(object sender, System.EventArgs e) {
            mtxGridView.RowHeadersVisible = toolStripMenuItemRowIndex.Checked;
        }

        private void toolStripMenuItemColumnIndex_Click(object sender, System.EventArgs e) {
            mtxGridView.ColumnHeadersVisible = toolStripMenuItemColumnIndex.Checked;
        }

        private void openToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionLoad();
        }

        /// <summary>
        /// Reads a file into workMtx. The FilterIndex the user picked, not the file extension,
        /// decides the parser: 1 Mtx, 2 Vec, 3 plain text.
        /// </summary>
        private void ActionLoad() {
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                switch (openFileDialog.FilterIndex) {
                    case 1: //Mtx.
                        workMtx.LoadFromFile(openFileDialog.FileName);
                        break;
                    case 2: //vec
                        // A .vec file is read into a temporary vector and then copied into workMtx
                        // using its full length.
                        TVec V = new TVec();
                        V.LoadFromFile(openFileDialog.FileName);
                        this.workMtx.CopyVec(V, V.Length);
                        break;
                    case 3: //TXT
                        // The whole file is read as one string and split with the current
                        // delimiter; the finally block closes the reader even when parsing throws.
                        StreamReader File = new StreamReader(openFileDialog.FileName);
                        try {
                            File.BaseStream.Position = 0;
                            string Store = File.ReadToEnd();
                            workMtx.TextToValues(Store,delimiter);
                        }
                        finally {
                            File.Close();
                        }
                        break;
                }
                // The grid is refreshed only after a file was chosen; cancelling the dialog
                // changes nothing.
                mtxGridView.UpdateGrid();
                UpdateGUI();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        private void MtxVecEdit_FormClosing(object sender, FormClosingEventArgs e) {
            // Closing from code or by the system skips both the apply prompt and the saving of
            // settings.
            if (e.CloseReason == CloseReason.UserClosing) {
                // Changes are offered back only for modal forms; in a modeless form workMtx is
                // discarded when it closes.
                if (originalObject != null && Modal && mtxGridView.DataObjectChanged()) {
                    if (MessageBox.Show("Apply changes ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        originalObject.Copy(workMtx);
                } else if (originalIntObject != null && Modal && mtxGridView.DataObjectChanged()) {
                    // For integer sources the direction is reversed: workMtx copies itself into
                    // the integer vector.
                    if (MessageBox.Show("Apply changes ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        workMtx.CopyTo(originalIntObject);
                }
                // Settings are saved whether or not the user applied the changes.
                SaveSettings();
            }
        }

        private void saveToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionSave();
        }

        private void SaveSettings() {
            // CreateSubKey opens the key or creates it under the current user's hive.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Zalveria Research\\MtxVec\\.NET Values Editor");
            if (key != null) {
                // RestoreBounds is used when the form is maximized or minimized, so the normal
                // window size and position are stored instead of the maximized ones.
                System.Drawing.Rectangle bounds = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
                key.SetValue("Width", bounds.Width, RegistryValueKind.DWord);
                key.SetValue("Height", bounds.Height, RegistryValueKind.DWord);
                key.SetValue("Left", bounds.Left, RegistryValueKind.DWord);
                key.SetValue("Top", bounds.Top, RegistryValueKind.DWord);
                key.SetValue("Text Delimiter", delimiter, RegistryValueKind.String);
                key.SetValue("String Format", StringFormat, RegistryValueKind.String);
                // Booleans are stored as DWORD values and turned back into booleans by
                // Convert.ToBoolean when loading.
                key.SetValue("SplitCplx", SplitCplx, RegistryValueKind.DWord);
                key.SetValue("ColumnIndex", mtxGridView.ColumnHeadersVisible, RegistryValueKind.DWord);
                key.SetValue("RowIndex", mtxGridView.RowHeadersVisible, RegistryValueKind.DWord);
                key.SetValue("Status Strip", statusStrip.Visible, RegistryValueKind.DWord);
                key.SetValue("Actions Strip", toolStripActions.Visible, RegistryValueKind.DWord);
                key.SetValue("Basic Strip", toolStripBasic.Visible, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Static, so it can set up a form before it is shown; each value is optional, and a
        /// missing one keeps the designer default.
        /// </summary>
        private static void LoadSettings(MtxVecEdit form) {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Zalveria Research\\MtxVec\\.NET Values Editor");
            if (key != null) {
                object Value = key.GetValue("Left");
                // Stored integers are narrowed with Convert.ToInt16 before being assigned.
                if (Value != null) form.Left = Convert.ToInt16(Value);
                Value = key.GetValue("Top");
                if (Value != null) form.Top = Convert.ToInt16(Value);
                Value = key.GetValue("Width");
                if (Value != null) form.Width = Convert.ToInt16(Value);
                Value = key.GetValue("Height");
                if (Value != null) form.Height = Convert.ToInt16(Value);
                Value = key.GetValue("Text Delimiter");
                // Written to the field directly, since only clipboard and file actions use the
                // delimiter.
                if (Value != null) form.delimiter = Value.ToString();
                Value = key.GetValue("String Format");
                // Goes through the property so the grid's cell format is updated at once.
                if (Value != null) form.StringFormat = Value.ToString();
                Value = key.GetValue("SplitCplx");
                if (Value != null) form.SplitCplx = Convert.ToBoolean(Value);
                Value = key.GetValue("ColumnIndex");
                if (Value != null) form.mtxGridView.ColumnHeadersVisible = Convert.ToBoolean(Value);
                Value = key.GetValue("RowIndex");
                if (Value != null) form.mtxGridView.RowHeadersVisible = Convert.ToBoolean(Value);
                Value = key.GetValue("Status Strip");
                if (Value != null) form.statusStrip.Visible = Convert.ToBoolean(Value);
                Value = key.GetValue("Actions Strip");
                if (Value != null) form.toolStripActions.Visible = Convert.ToBoolean(Value);
                Value = key.GetValue("Basic Strip");
                if (Value != null) form.toolStripBasic.Visible = Convert.ToBoolean(Value);
            }
        }

        private void toolStripTextBoxFormat_TextChanged(object sender, System.EventArgs e) {
            // Updates the field rather than the property, and reapplies the format on every
            // keystroke; SetupMenuItems filling the text box also lands here.
            strformat = toolStripTextBoxFormat.Text;
            if (sciformat)
                mtxGridView.DefaultCellStyle.Format = "";
            else
                mtxGridView.DefaultCellStyle.Format = strformat;
        }

        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionCopy();
        }

        /// <summary>
        /// Copies all values as text separated by the delimiter; real parts use a leading space or
        /// minus sign and up to five decimals, imaginary parts a sign and an i, so 1.5 and -2
        /// become " 1.5" and "-2", and an imaginary 3 becomes "+3i".
        /// </summary>
        private void ActionCopy() {
            string Store = null;
            workMtx.ValuesToText(ref Store, delimiter, " 0.#####;-0.#####", "+0.#####i;-0.#####i");
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(Store, true);
        }

        private void toolStripMenuCopyAsReal_Click(object sender, System.EventArgs e) {
            ActionCopyAsReal();
        }

        private void ActionCopyAsReal() {
            // Works on a copy so that switching Complex off does not change the edited data.
            TMtx Tmp = new TMtx();
            Tmp.Copy(workMtx);
            Tmp.Complex = false;
            string Store = null;
            Tmp.ValuesToText(ref Store, delimiter, " 0.#####;-0.#####", "+0.#####i;-0.#####i");
            Clipboard.SetDataObject(Store, true);
        }

        private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionPaste();
        }

        private void ActionPaste() {
            // Does nothing when the clipboard holds no text; the text is parsed with the same
            // delimiter as copy, so copy and paste round-trip.
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) {
                string Value = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
                workMtx.TextToValues(Value, delimiter);
                mtxGridView.UpdateGrid();
                UpdateGUI();
            }
        }

        private void pasteAsComplexToolStripMenuItem_Click(object sender, EventArgs e) {
            ActionPasteAsComplex();
        }

        private void ActionPasteAsComplex() {
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) {
                string Value = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
                workMtx.TextToValues(Value, delimiter);
                // The parsed values are then marked as complex, which is the only difference from
                // ActionPaste.
                workMtx.Complex = true;
                mtxGridView.UpdateGrid();
                UpdateGUI();
            }
        }

        /// <summary>
        /// Both the Scientific and the Custom item use this handler; sender decides which one is
        /// checked, so the two act as radio buttons, and clicking the already checked item leaves
        /// it checked although CheckOnClick flipped it.
        /// </summary>
        private void toolStripMenuItemSciFormat_Click(object sender, System.EventArgs e) {
            toolStripMenuItemCustomFmt.Checked = sender == toolStripMenuItemCustomFmt;
            toolStripMenuItemSciFormat.Checked = sender == toolStripMenuItemSciFormat;
            SciFormat = toolStripMenuItemSciFormat.Checked;
            // When switching to custom format, focus moves to the pattern box so the user can type
            // at once.
            if (!sciformat)
                toolStripTextBoxFormat.Focus();
            EnableMenuItems();
        }

        private void realPartToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionRealPart();
        }

        private void ActionRealPart() {
            // The result goes into a new matrix and is then copied back, so the source and
            // destination are not the same object; ActionImagPart and ActionMagnitude follow the
            // same pattern.
            TMtx t = new TMtx();
            t.RealPart(workMtx);
            workMtx.Copy(t);
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void imaginaryPartToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionImagPart();
        }

        private void ActionImagPart() {
            TMtx t = new TMtx();
            t.ImagPart(workMtx);
            workMtx.Copy(t);
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void transposeToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionTranspose();
        }

        private void ActionTranspose() {
            // Transpose and adjungate work on workMtx in place, with no temporary matrix.
            workMtx.Transp();
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void adjungateToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionAdjungate();
        }

        private void ActionAdjungate() {
            workMtx.Adjung();
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void magnitudeToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionMagnitude();
        }

        private void ActionMagnitude() {
            TMtx t = new TMtx();
            t.Mag(this.workMtx);
            this.workMtx.Copy(t);
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void setToZeroToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionSetToZero();
        }

        private void ActionSetToZero() {
            workMtx.SetZero();
            mtxGridView.UpdateGrid();
            UpdateGUI();
        }

        private void textDelimiterToolStripMenuItem_Click(object sender, EventArgs e) {
            // The delimiter is replaced only when the dialog returns OK; cancelling keeps the old
            // one.
            TextDelEdit txtDlg = new TextDelEdit();
            txtDlg.Delimiter = this.delimiter;
            txtDlg.ShowDialog();
            if (txtDlg.DialogResult == DialogResult.OK) this.delimiter = txtDlg.Delimiter;
        }

        private void resizeToolStripMenuItem_Click(object sender, System.EventArgs e) {
            ActionResize();
        }

        private void ActionResize() {
            string strRows;
            int Rows, Cols;
            if (this.ShowingVector) {
                // A vector only asks for its length and always keeps one column.
                strRows = Zalveria.Math.Editors.InputBox.ShowInputBox("Matrix rows", "Enter vector length", workMtx.Rows.ToString());
                // Cancelling the input box returns null and keeps the current size, as does text
                // that is not a number.
                Rows = (strRows != null && int.TryParse(strRows, out Rows)) ? Rows : workMtx.Rows;
                Cols = 1;
            } else {
                strRows = Zalveria.Math.Editors.InputBox.ShowInputBox("Matrix rows", "Enter number of matrix rows", workMtx.Rows.ToString());
                Rows = (strRows != null && int.TryParse(strRows, out Rows)) ? Rows : workMtx.Rows;
                strRows = Zalveria.Math.Editors.InputBox.ShowInputBox("Matrix columns", "Enter number of matrix columns", workMtx.Cols.ToString());
                Cols = (strRows != null && int.TryParse(strRows, out Cols)) ? Cols : workMtx.Cols;
            }
            // Resize is called only when a dimension changed, so cancelling both prompts leaves
            // the data and grid untouched.
            if (Rows != workMtx.Rows || Cols != workMtx.Cols) {
                workMtx.Resize(Rows, Cols);
                mtxGridView.UpdateGrid();
                UpdateGUI();
            }
        }

        private void mtxGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            // Row and column indexes are the grid's zero-based cell positions.
            toolStripStatusGridState.Text = "Editing Row " + e.RowIndex.ToString() + ", Col " + e.ColumnIndex.ToString();
        }

        private void mtxGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            toolStripStatusGridState.Text = "";
        }

        private void mtxGridView_CurrentCellChanged(object sender, EventArgs e) {
            // CurrentCell is null when no cell is selected, for example while the grid is empty,
            // so the label is cleared instead.
            if (mtxGridView.CurrentCell != null)
                toolStripStatusGridState.Text = "Row " + mtxGridView.CurrentCell.RowIndex.ToString() +
                    ", Col " + mtxGridView.CurrentCell.ColumnIndex.ToString();
            else
                toolStripStatusGridState.Text = "";
        }

        private void toolStripButtonResize_Click(object sender, System.EventArgs e) {
            ActionResize();
        }

        private void toolStripButton1_Click(object sender, System.EventArgs e) {
            ActionSetToZero();
        }

        private void toolStripButtonRePart_Click(object sender, System.EventArgs e) {
            ActionRealPart();
        }

        private void toolStripButtonImPart_Click(object sender, System.EventArgs e) {
            ActionImagPart();
        }

        private void toolStripButtonTranspose_Click(object sender, System.EventArgs e) {
            ActionTranspose();
        }

        private void toolStripButtonAdjungate_Click(object sender, System.EventArgs e) {
            ActionAdjungate();
        }

        private void toolStripButtonMagnitude_Click(object sender, System.EventArgs e) {
            ActionMagnitude();
        }

        private void toolStripMenuItemAutoSize_Click(object sender, System.EventArgs e) {
            // Shared by Auto size and Custom, which act as radio buttons like the format items;
            // Auto size fits columns to the displayed cells, Custom turns automatic sizing off.
            toolStripMenuItemColAutoSize.Checked = sender == toolStripMenuItemColAutoSize;
            customToolStripMenuItemCustomSize.Checked = sender == customToolStripMenuItemCustomSize;
            mtxGridView.AutoSizeColumnsMode = (toolStripMenuItemColAutoSize.Checked) ?
                DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader : DataGridViewAutoSizeColumnsMode.None;
        }

        private void statusBarToolStripMenuItemStatusBar_Click(object sender, System.EventArgs e) {
            // This checkmark and the two toolbar checkmarks are saved to the registry on a user
            // close.
            statusStrip.Visible = statusBarToolStripMenuItemStatusBar.Checked;
        }

        private void actionToolStripMenuItemToolbarAction_Click(object sender, System.EventArgs e) {
            toolStripActions.Visible = actionToolStripMenuItemToolbarAction.Checked;
        }

        private void basicToolStripMenuItem_Click(object sender, System.EventArgs e) {
            toolStripBasic.Visible = basicToolStripMenuItem.Checked;
        }

        #endregion

        /// <summary>
        /// Called after every change to workMtx, so the enabled commands and the status text always
        /// match its current shape and type.
        /// </summary>
        private void UpdateGUI() {
            EnableMenuItems();
            toolStripStatusObjectInfo.Text = ObjectInfo();
        }

        private string ObjectInfo() {
            // A 3 x 2 complex matrix gives "Matrix: 3 x 2 (Complex)"; a vector always shows 1 as
            // its column count.
            string Result = (ShowingVector) ? "Vector: " : "Matrix: ";
            if (workMtx != null) {
                Result += workMtx.Rows.ToString() + " x ";
                Result += (ShowingVector) ? "1 " : workMtx.Cols.ToString() + " ";
                Result += (workMtx.Complex) ? "(Complex)" : "(Real)";
            }
            return Result;
        }

        private void EnableMenuItems() {
            // Copy needs at least one value; Copy As Real also needs complex data.
            copyToolStripMenuItem.Enabled = workMtx != null && workMtx.Length > 0;
            toolStripMenuCopyAsReal.Enabled = workMtx != null && workMtx.Complex && workMtx.Length > 0;
            pasteToolStripMenuItem.Enabled = (Clipboard.GetDataObject() != null)
                && (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) ==
                    Clipboard.GetDataObject().GetDataPresent(DataFormats.Text));
            this.pasteAsComplexToolStripMenuItem.Enabled = this.pasteToolStripMenuItem.Enabled;
            // Real and imaginary part are offered only for non-empty complex data.
            realPartToolStripMenuItem.Enabled = workMtx.Complex && workMtx.Length > 0;
            imaginaryPartToolStripMenuItem.Enabled = workMtx.Complex && workMtx.Length > 0;
            setToZeroToolStripMenuItem.Enabled = workMtx != null && workMtx.Length > 0;
            // Transpose, adjungate and magnitude need a dense matrix source, so vectors and
            // integer vectors never get them.
            transposeToolStripMenuItem.Enabled = originalObject != null && !ShowingVector && workMtx.Length > 0 && !ShowingVector;
            adjungateToolStripMenuItem.Enabled = originalObject != null && !ShowingVector && workMtx.Length > 0 && !ShowingVector;
            magnitudeToolStripMenuItem.Enabled = originalObject != null && !ShowingVector && workMtx.Length > 0 && !ShowingVector;
            // The toolbar buttons copy the menu item states, so the menu states must be set first.
            toolStripButtonSetZero.Enabled = this.setToZeroToolStripMenuItem.Enabled;
            toolStripButtonRePart.Enabled = this.realPartToolStripMenuItem.Enabled;
            toolStripButtonImPart.Enabled = this.imaginaryPartToolStripMenuItem.Enabled;
            toolStripButtonTranspose.Enabled = this.transposeToolStripMenuItem.Enabled;
            toolStripButtonAdjungate.Enabled = this.adjungateToolStripMenuItem.Enabled;
            toolStripButtonMagnitude.Enabled = this.magnitudeToolStripMenuItem.Enabled;
            toolStripButtonCopy.Enabled = workMtx != null && workMtx.Length > 0;
            toolStripButtonPaste.Enabled = (Clipboard.GetDataObject() != null)
                && (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) ==
                    Clipboard.GetDataObject().GetDataPresent(DataFormats.Text));
        }

        /// <summary>
        /// Copies the current settings, which may come from the registry, into the menu checkmarks
        /// and the format box; Load calls it once, before the first UpdateGUI.
        /// </summary>
        private void SetupMenuItems() {
            toolStripMenuItemSciFormat.Checked = SciFormat;
            toolStripMenuItemCustomFmt.Checked = !SciFormat;
            toolStripMenuEditable.Checked = Editable;
            splitComplexNumbersToolStripMenuItem.Checked = SplitCplx;
            toolStripMenuItemColumnIndex.Checked = this.mtxGridView.ColumnHeadersVisible;
            toolStripMenuItemRowIndex.Checked = this.mtxGridView.RowHeadersVisible;
            toolStripTextBoxFormat.Text = this.StringFormat;
            statusBarToolStripMenuItemStatusBar.Checked = this.statusStrip.Visible;
            actionToolStripMenuItemToolbarAction.Checked = this.toolStripActions.Visible;
            basicToolStripMenuItem.Checked = this.toolStripBasic.Visible;
        }

        /// <summary>
        /// As with loading, the chosen FilterIndex decides the format: 1 Mtx, 2 Vec, 3 text, 4
        /// Matrix Market; cancelling writes nothing.
        /// </summary>
        private void ActionSave() {
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                switch (saveFileDialog.FilterIndex) {
                    case 1: //.Mtx.
                        this.workMtx.SaveToFile(this.saveFileDialog.FileName, false);
                        break;
                    case 2: //.Vec
                        // Vec output goes through a temporary vector copied from workMtx.
                        TVec V = new TVec();
                        V.Copy(this.workMtx);
                        V.SaveToFile(this.saveFileDialog.FileName, false);
                        break;
                    case 3: //.TXT
                        // Text output overwrites the file, since append is false, and the finally
                        // block closes the writer even if formatting fails.
                        StreamWriter File = new StreamWriter(this.saveFileDialog.FileName, false);
                        try {
                            string Store = null;
                            // Both real and imaginary parts use the grid's current cell format, so
                            // a file saved in scientific mode is written with an empty format
                            // string.
                            workMtx.ValuesToText(ref Store, delimiter, this.mtxGridView.DefaultCellStyle.Format,
                            this.mtxGridView.DefaultCellStyle.Format);
                            File.Write(Store);
                        }
                        finally { File.Close(); }
                        break;
                    case 4: //.Tmx - Matrix market files.
                        this.workMtx.SaveToMatrixMarketFile(this.saveFileDialog.FileName);
                        break;
                }
            }
        }
    }
}
