/*
 * A modal WinForms dialog for editing an expression context: its expression text, its named
 * variables, and a browser of constants, functions and operators that can be inserted into the
 * text. Setting Context copies the given object into a private working copy and fills the text box
 * and variable list from it. All edits change only that copy until the form closes with OK, when
 * the copy is assigned back into the caller's object. The text box writes into context.Expression
 * on every change, and the calculator pad is attached to the same text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalveria.Math.Single.Editors
{
	/// <summary>
	/// Summary description for ExprContextEditor.
	/// </summary>
	public class ExprContextEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Working copy created in the constructor and never replaced; every edit in the dialog
		/// goes here.
		/// </summary>
		private TExprContext context;
		/// <summary>
		/// The object passed to the Context setter; it is written only by the FormClosing handler
		/// on OK.
		/// </summary>
		private TExprContext originalcontext;

		private Panel panelFormButtons;
		private Button buttonCancel;
		private Button buttonOk;
		private Panel panelLeft;
		private GroupBox groupBox1;
		private Splitter splitter1;
		private Panel panelRight;
		private GroupBox groupBox2;
		private ListBox listBoxVariables;
		private Zalveria.Math.Editors.CalculatorPad calculatorPad;
		private GroupBox groupBox3;
		private ToolStrip toolStripExpression;
		private ToolStrip toolStripVariables;
		private ToolStrip toolStripSymbols;
		private ListBox listBoxSymbols;
		private TextBox textBoxExpressions;
		private ToolStripButton toolStripButtonClearExpr;
		private ToolStripButton toolStripButtonDetectExpr;
		private ToolStripButton toolStripButtonClearVar;
		private ToolStripButton toolStripButtonAddVar;
		private ToolStripButton toolStripButtonDeleteVar;
		private ToolStripButton toolStripButtonEditVar;
		private ToolStripComboBox toolStripComboBoxSymbols;
		private ToolStripButton toolStripButtonCopySymbol;	
		private ToolTip toolTipHelp;
		/// <summary>
		/// Help texts for the symbol list, filled by the same TMtxExpression call as the list so
		/// that ShowHelp can look them up by list index.
		/// </summary>
		private TStringList helpList;

		private System.ComponentModel.IContainer components;

		
		public ExprContextEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			context = new TExprContext();
			helpList = new TStringList();
		}

		/// <summary>
		/// When value is the working copy itself, as from the Detect button, nothing is copied and
		/// only the display is rebuilt. Setting the text fires TextChanged, which writes the same
		/// text back into context.Expression.
		/// </summary>
		private void SetContext(TExprContext value) {
			TNamedVariable vi;
			int i;

			if (value != context)
				context.Assign(value);
			
			textBoxExpressions.Text = context.Expression;
			
			listBoxVariables.BeginUpdate();
			try {
				listBoxVariables.Items.Clear();
				for (i = 0; i < context.Variables.Count; i++) {
					vi = context.Variables[i];
					// List rows use the form "name : value" and keep the same index as
					// context.Variables, which DeleteVariable and InvokeVariableEditor rely on.
					listBoxVariables.Items.Add(  vi.VarName +" : " + vi.Value.AsString);
				}
			}
			finally {
				listBoxVariables.EndUpdate();
				if (listBoxVariables.Items.Count > 0)
					listBoxVariables.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Replaces the selection with text and puts the caret just after the first '(' if there is
		/// one. The space trimming tests the whole text, not the characters beside the caret.
		/// Example: inserting " sin(x) " into an empty box at 0 drops the leading space, gives
		/// "sin(x) " with p = 4, and puts the caret after "sin(".
		/// </summary>
		private void InsertText(string text) {
			int p, ss;
			string s;

			if (text != null) {		
				// The caret position is read before the insert, because setting SelectedText moves
				// it.
				ss = textBoxExpressions.SelectionStart;
				s = text;
				// remove all unnecesary spaces around...
				if (s[0] == ' ') 
					if ((ss == 0) ||  (textBoxExpressions.Text.IndexOf(' ') != -1) ||(textBoxExpressions.Text.IndexOf('(') != -1)) 
					s = s.Remove(0, 1);
				
				if ((s.Length > 0) && (s[s.Length-1] == ' ')) 
					if ((ss < textBoxExpressions.Text.Length) && ((textBoxExpressions.Text.IndexOf(',') != -1)|| (textBoxExpressions.Text.IndexOf(')') != -1)))
						s = s.Remove(s.Length-1,1);
			
				p = s.IndexOf('(') + 1;
			
				textBoxExpressions.SelectedText = s; 
				if (p > 0)
					textBoxExpressions.SelectionStart = ss + p;

				if (textBoxExpressions.CanFocus) textBoxExpressions.Focus();
			}
		}
				
		/// <summary>
		/// The tooltip is turned off while the mouse is not over an item, so a stale tip is not
		/// shown.
		/// </summary>
		private void ShowHelp(ListBox lb, TStringList help, MouseEventArgs e) {
			int i;
			Point pt;

			pt = new Point(e.X, e.Y);
			i = lb.IndexFromPoint(pt);
			toolTipHelp.Active = (i != -1);
			
			if ((i != -1) && (help[i] != null))
				toolTipHelp.SetToolTip(lb, help[i]);
		}
		
		/// <summary>
		/// The item is removed from context.Variables and from the list at the same index, so both
		/// stay aligned. It is freed only after it is out of the collection.
		/// </summary>
		private void DeleteVariable(int index) {
			TNamedVariable var;
			
			var = context.Variables[index];
			if ((var != null) && (MessageBox.Show("Delete variable ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)) {
				context.Variables.Remove(var);
				var.Free();
				listBoxVariables.Items.RemoveAt(index);
			}		
		}

		/// <summary>
		/// VariableEditor edits var.Value in place; the row text is refreshed only when Execute
		/// returns true.
		/// </summary>
		private void InvokeVariableEditor(int index) {
			VariableEditor f;
			TNamedVariable var;

			var = context.Variables[index];
			if (var != null) {
				f = new VariableEditor();
				f.Text = "Editing " + var.VarName;
				if (f.Execute(var.Value))
					listBoxVariables.Items[index] = var.VarName + " : " + var.Value.AsString;
			}
		}
		
		private void InsertSymbolText() {
			string s;
			int i;

			i = listBoxSymbols.SelectedIndex;
			if (i != -1) {
				// The symbol is padded with spaces on both sides so that InsertText can decide
				// which of them to keep.
				s = " " + listBoxSymbols.Items[i].ToString() + " ";
				InsertText(s);
			}
		}

		/// <summary>
		/// Compares names case-insensitively under the current culture; index is -1 when no
		/// variable matches.
		/// </summary>
		private bool VariablExists(string varname, out int index) {
			int i;
			index = -1;
			
			for (i = 0; i < context.Variables.Count; i++) {
				if (string.Equals(varname, context.Variables[i].VarName, StringComparison.CurrentCultureIgnoreCase)) {
					index = i;
					break;
				}				
			}
			return (index != -1);
		}
		
		private void EditVariable() {
			int i;
			
			i = listBoxVariables.SelectedIndex;
			if ((i != -1) && (context.Variables[i] != null)) {
				InvokeVariableEditor(i);
			}
		}

		
		[Category("Data"),
		 Description("Defines Editor Expression Context."),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		 ]
		public TExprContext Context {
			get { 
				return context; 
			}
			set {
				// The caller's object is recorded even when it is already the working copy; a
				// different object is copied in.
				originalcontext = value;
				if (context != value) SetContext(value);
			}
		}

		[
		Category("Appearance"),
		Description("Controls visibility of OK and Cancel buttons."), 
		DefaultValue(true)
		]
		public bool ShowOkCancel
		{
			get 
			{
				return panelFormButtons.Visible;
			}
			set
			{
				panelFormButtons.Visible = value;
			}
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelFormButtons = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.toolStripExpression = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonClearExpr = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDetectExpr = new System.Windows.Forms.ToolStripButton();
			this.textBoxExpressions = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.listBoxVariables = new System.Windows.Forms.ListBox();
			this.toolStripVariables = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonClearVar = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAddVar = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDeleteVar = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonEditVar = new System.Windows.Forms.ToolStripButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelRight = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.listBoxSymbols = new System.Windows.Forms.ListBox();
			this.toolStripSymbols = new System.Windows.Forms.ToolStrip();
			this.toolStripComboBoxSymbols = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonCopySymbol = new System.Windows.Forms.ToolStripButton();
			this.calculatorPad = new Zalveria.Math.Editors.CalculatorPad();
			this.toolTipHelp = new System.Windows.Forms.ToolTip(this.components);
			this.panelFormButtons.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.toolStripExpression.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.toolStripVariables.SuspendLayout();
			this.panelRight.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.toolStripSymbols.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFormButtons
			// 
			this.panelFormButtons.Controls.Add(this.buttonCancel);
			this.panelFormButtons.Controls.Add(this.buttonOk);
			this.panelFormButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelFormButtons.Location = new System.Drawing.Point(0, 297);
			this.panelFormButtons.Name = "panelFormButtons";
			this.panelFormButtons.Size = new System.Drawing.Size(394, 34);
			this.panelFormButtons.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(315, 6);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOk.Location = new System.Drawing.Point(234, 6);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "&OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.groupBox1);
			this.panelLeft.Controls.Add(this.groupBox2);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(205, 297);
			this.panelLeft.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.toolStripExpression);
			this.groupBox1.Controls.Add(this.textBoxExpressions);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(178, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Expression";
			// 
			// toolStripExpression
			// 
			this.toolStripExpression.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripExpression.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClearExpr,
            this.toolStripButtonDetectExpr});
			this.toolStripExpression.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripExpression.Location = new System.Drawing.Point(3, 121);
			this.toolStripExpression.Margin = new System.Windows.Forms.Padding(3);
			this.toolStripExpression.Name = "toolStripExpression";
			this.toolStripExpression.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStripExpression.Size = new System.Drawing.Size(172, 20);
			this.toolStripExpression.TabIndex = 1;
			this.toolStripExpression.Text = "toolStripExpression";
			// 
			// toolStripButtonClearExpr
			// 
			this.toolStripButtonClearExpr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonClearExpr.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonClearExpr.Name = "toolStripButtonClearExpr";
			this.toolStripButtonClearExpr.Size = new System.Drawing.Size(36, 17);
			this.toolStripButtonClearExpr.Text = "Clear";
			this.toolStripButtonClearExpr.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripButtonDetectExpr
			// 
			this.toolStripButtonDetectExpr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonDetectExpr.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDetectExpr.Name = "toolStripButtonDetectExpr";
			this.toolStripButtonDetectExpr.Size = new System.Drawing.Size(43, 17);
			this.toolStripButtonDetectExpr.Text = "Detect";
			this.toolStripButtonDetectExpr.Click += new System.EventHandler(this.toolStripButtonDetectExpr_Click);
			// 
			// textBoxExpressions
			// 
			this.textBoxExpressions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxExpressions.Location = new System.Drawing.Point(3, 16);
			this.textBoxExpressions.Multiline = true;
			this.textBoxExpressions.Name = "textBoxExpressions";
			this.textBoxExpressions.Size = new System.Drawing.Size(172, 125);
			this.textBoxExpressions.TabIndex = 0;
			this.textBoxExpressions.TextChanged += new System.EventHandler(this.textBoxExpressions_TextChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.listBoxVariables);
			this.groupBox2.Controls.Add(this.toolStripVariables);
			this.groupBox2.Location = new System.Drawing.Point(12, 172);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(178, 109);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Variables";
			// 
			// listBoxVariables
			// 
			this.listBoxVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxVariables.FormattingEnabled = true;
			this.listBoxVariables.Location = new System.Drawing.Point(3, 16);
			this.listBoxVariables.Name = "listBoxVariables";
			this.listBoxVariables.Size = new System.Drawing.Size(172, 69);
			this.listBoxVariables.TabIndex = 0;
			this.listBoxVariables.DoubleClick += new System.EventHandler(this.listBoxVariables_DoubleClick);
			// 
			// toolStripVariables
			// 
			this.toolStripVariables.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripVariables.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClearVar,
            this.toolStripButtonAddVar,
            this.toolStripButtonDeleteVar,
            this.toolStripButtonEditVar});
			this.toolStripVariables.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripVariables.Location = new System.Drawing.Point(3, 86);
			this.toolStripVariables.Name = "toolStripVariables";
			this.toolStripVariables.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStripVariables.Size = new System.Drawing.Size(172, 20);
			this.toolStripVariables.TabIndex = 1;
			this.toolStripVariables.Text = "toolStrip1";
			// 
			// toolStripButtonClearVar
			// 
			this.toolStripButtonClearVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonClearVar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonClearVar.Name = "toolStripButtonClearVar";
			this.toolStripButtonClearVar.Size = new System.Drawing.Size(36, 17);
			this.toolStripButtonClearVar.Text = "Clear";
			this.toolStripButtonClearVar.ToolTipText = "Clear variable";
			this.toolStripButtonClearVar.Click += new System.EventHandler(this.toolStripButtonClearVar_Click);
			// 
			// toolStripButtonAddVar
			// 
			this.toolStripButtonAddVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonAddVar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAddVar.Name = "toolStripButtonAddVar";
			this.toolStripButtonAddVar.Size = new System.Drawing.Size(30, 17);
			this.toolStripButtonAddVar.Text = "Add";
			this.toolStripButtonAddVar.Click += new System.EventHandler(this.toolStripButtonAddVar_Click);
			// 
			// toolStripButtonDeleteVar
			// 
			this.toolStripButtonDeleteVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonDeleteVar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDeleteVar.Name = "toolStripButtonDeleteVar";
			this.toolStripButtonDeleteVar.Size = new System.Drawing.Size(42, 17);
			this.toolStripButtonDeleteVar.Text = "Delete";
			this.toolStripButtonDeleteVar.Click += new System.EventHandler(this.toolStripButtonDeleteVar_Click);
			// 
			// toolStripButtonEditVar
			// 
			this.toolStripButtonEditVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonEditVar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonEditVar.Name = "toolStripButtonEditVar";
			this.toolStripButtonEditVar.Size = new System.Drawing.Size(29, 17);
			this.toolStripButtonEditVar.Text = "Edit";
			this.toolStripButtonEditVar.ToolTipText = "Edit variable";
			this.toolStripButtonEditVar.Click += new System.EventHandler(this.toolStripButtonEditVar_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(202, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 297);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panelRight
			// 
			this.panelRight.Controls.Add(this.groupBox3);
			this.panelRight.Controls.Add(this.calculatorPad);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(205, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(189, 297);
			this.panelRight.TabIndex = 3;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.listBoxSymbols);
			this.groupBox3.Controls.Add(this.toolStripSymbols);
			this.groupBox3.Location = new System.Drawing.Point(19, 172);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(148, 109);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Symbols";
			// 
			// listBoxSymbols
			// 
			this.listBoxSymbols.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxSymbols.FormattingEnabled = true;
			this.listBoxSymbols.Location = new System.Drawing.Point(3, 37);
			this.listBoxSymbols.Name = "listBoxSymbols";
			this.listBoxSymbols.Size = new System.Drawing.Size(142, 69);
			this.listBoxSymbols.TabIndex = 1;
			this.listBoxSymbols.DoubleClick += new System.EventHandler(this.listBoxSymbols_DoubleClick);
			this.listBoxSymbols.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBoxSymbols_MouseMove);
			// 
			// toolStripSymbols
			// 
			this.toolStripSymbols.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxSymbols,
            this.toolStripButtonCopySymbol});
			this.toolStripSymbols.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripSymbols.Location = new System.Drawing.Point(3, 16);
			this.toolStripSymbols.Name = "toolStripSymbols";
			this.toolStripSymbols.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStripSymbols.Size = new System.Drawing.Size(142, 21);
			this.toolStripSymbols.TabIndex = 0;
			this.toolStripSymbols.Text = "toolStrip1";
			// 
			// toolStripComboBoxSymbols
			// 
			this.toolStripComboBoxSymbols.AutoSize = false;
			this.toolStripComboBoxSymbols.Items.AddRange(new object[] {
            "Constants",
            "Functions",
            "Operators"});
			this.toolStripComboBoxSymbols.Name = "toolStripComboBoxSymbols";
			this.toolStripComboBoxSymbols.Size = new System.Drawing.Size(80, 21);
			this.toolStripComboBoxSymbols.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxSymbols_SelectedIndexChanged);
			// 
			// toolStripButtonCopySymbol
			// 
			this.toolStripButtonCopySymbol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonCopySymbol.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCopySymbol.Name = "toolStripButtonCopySymbol";
			this.toolStripButtonCopySymbol.Size = new System.Drawing.Size(36, 17);
			this.toolStripButtonCopySymbol.Text = "Copy";
			this.toolStripButtonCopySymbol.Click += new System.EventHandler(this.toolStripButtonCopySymbol_Click);
			// 
			// calculatorPad
			// 
			this.calculatorPad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.calculatorPad.Location = new System.Drawing.Point(19, 7);
			this.calculatorPad.Name = "calculatorPad";
			this.calculatorPad.Size = new System.Drawing.Size(148, 146);
			this.calculatorPad.TabIndex = 0;
			this.calculatorPad.TextBox = this.textBoxExpressions;
			// 
			// ExprContextEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 331);
			this.ControlBox = false;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.panelFormButtons);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "ExprContextEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Expresion Context Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExprContextEditor_FormClosing);
			this.Load += new System.EventHandler(this.ExprContextEditor_Load);
			this.panelFormButtons.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.toolStripExpression.ResumeLayout(false);
			this.toolStripExpression.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.toolStripVariables.ResumeLayout(false);
			this.toolStripVariables.PerformLayout();
			this.panelRight.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.toolStripSymbols.ResumeLayout(false);
			this.toolStripSymbols.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wired to the Clear button of the expression toolbar.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Delete expression ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				textBoxExpressions.Clear();
		}

		/// <summary>
		/// Loads the working context into a TMtxExpression and reads it back into the same context,
		/// then redisplays the result.
		/// </summary>
		private void toolStripButtonDetectExpr_Click(object sender, EventArgs e)
		{
			TMtxExpression e0;
			if (context.Expression != null) { 
				e0 = new TMtxExpression();
				
				// load context:
				e0.LoadContext(context);
				
				// retrive context:
				e0.RetriveContext(context);
				
				SetContext(context);
			}
		}

		private void toolStripButtonClearVar_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Delete all variables ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				context.Variables.Clear();
				
				listBoxVariables.Items.Clear();
			}
		}

		private void toolStripComboBoxSymbols_SelectedIndexChanged(object sender, EventArgs e)
		{
			TMtxExpression e0 = new TMtxExpression();
			TStringList nl = new TStringList();

			listBoxSymbols.BeginUpdate();
			try {
				listBoxSymbols.Items.Clear();
				// Indexes 0, 1 and 2 match the combo items Constants, Functions and Operators; any
				// other index leaves the list empty.
				switch (toolStripComboBoxSymbols.SelectedIndex) {
					case 0:
						e0.GetConstList(nl, helpList);
						for (int i = 0; i < nl.Count; i++)
							listBoxSymbols.Items.Add(nl[i]);
						break;
					case 1:
						e0.GetFuncList(nl, helpList, true);
						for (int i = 0; i < nl.Count; i++)
							listBoxSymbols.Items.Add(nl[i]);
						
						break;
					case 2:
						e0.GetOperList(nl, helpList);
						
						// Two-character operator names whose second character is '@' are left out
						// of the list.
						for (int i = 0; i < nl.Count; i++)
							if ((nl[i].Length != 2) || (nl[i][1] != '@'))
								listBoxSymbols.Items.Add(nl[i]);
							else helpList.Delete(i);
						break;
				}
			}
			finally { // called anyway:
				listBoxSymbols.EndUpdate();
			}
		}

		private void listBoxSymbols_MouseMove(object sender, MouseEventArgs e)
		{
			ShowHelp(listBoxSymbols, helpList, e);
		}

		private void textBoxExpressions_TextChanged(object sender, EventArgs e)
		{
			context.Expression = textBoxExpressions.Text;
		}

		private void toolStripButtonDeleteVar_Click(object sender, EventArgs e)
		{
			int i;

			// After a delete, the selection stays at the same position, or moves to the new last
			// row. Example: with 3 rows, deleting index 2 leaves 2 rows, so i becomes 1. An
			// emptied list gives -1, which clears the selection.
			i = listBoxVariables.SelectedIndex; 
			if (i != -1) {
				DeleteVariable(i);
				
				// restore index if necesary:
				if (i == listBoxVariables.Items.Count)
					i--;
				listBoxVariables.SelectedIndex = i;
			}
		}

		private void toolStripButtonAddVar_Click(object sender, EventArgs e)
		{
			string varname;
			int i;
			
			varname = Zalveria.Math.Editors.InputBox.ShowInputBox("New variable", "Enter variable name", "");
			// An empty name does nothing. A name that already exists selects that variable and
			// opens its editor instead of adding a duplicate.
			if (varname != "") {
				if (!VariablExists(varname, out i)) {
					TNamedVariable tvar = context.Variables.Add(varname);
					i = listBoxVariables.Items.Add(tvar.VarName + " : " + tvar.Value.AsString);
				}
				listBoxVariables.SelectedIndex = i;
				
				InvokeVariableEditor(i);
			}
		}

		private void toolStripButtonEditVar_Click(object sender, EventArgs e)
		{
			EditVariable();
		}

		/// <summary>
		/// Only OK copies the edits back into the caller's object, and only when it is a different
		/// object from the working copy; Cancel leaves the caller's object untouched.
		/// </summary>
		private void ExprContextEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// we need to return the actual expression values:
			if (originalcontext != null)
			if ((DialogResult == DialogResult.OK) && (originalcontext != context))
				originalcontext.Assign(context);
			
				e.Cancel = false;			
		}

		private void ExprContextEditor_Load(object sender, EventArgs e)
		{
			// Opens the dialog with the Functions category shown in the symbol list.
			toolStripComboBoxSymbols.SelectedIndex = 1;
			toolStripComboBoxSymbols_SelectedIndexChanged(toolStripComboBoxSymbols, new EventArgs());
		}

		private void toolStripButtonCopySymbol_Click(object sender, EventArgs e)
		{
			InsertSymbolText();
		}

		private void listBoxSymbols_DoubleClick(object sender, EventArgs e)
		{
			InsertSymbolText();
		}

		private void listBoxVariables_DoubleClick(object sender, EventArgs e)
		{
			EditVariable();
		}
	}
}
