using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zalveria.Math;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Editors
{
	public class VariableEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonComplex;
		private System.Windows.Forms.RadioButton radioButtonVector;
		private System.Windows.Forms.RadioButton radioButtonDouble;
		private System.Windows.Forms.RadioButton radioButtonUndefined;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditDouble;
		private System.Windows.Forms.Panel panelComplex;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditRe;
		private System.Windows.Forms.Label label2;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditIm;
		private System.Windows.Forms.Label label1;
		public bool Execute(TValueRec value) 
		{
			this.ValueRecord = value;
			return (this.ShowDialog() == DialogResult.OK);
		}

		public VariableEditor()
		{
			InitializeComponent();
			this.panelComplex.Dock = DockStyle.Fill;
			this.panelDouble.Dock = DockStyle.Fill;
			this.panelVector.Dock = DockStyle.Fill;
			this.panelMatrix.Dock = DockStyle.Fill;

			// prepare work variables
			this.wrkvec = new Zalveria.Math.Single.TVec();
			this.wrkmtx = new Zalveria.Math.Single.TMtx();

			this.workVR = new TValueRec();

			this.mtxGridView1.DataObject = this.wrkvec;
			this.mtxGridView2.DataObject = this.wrkmtx;
		}

		public Zalveria.Math.Single.TValueRec ValueRecord 
		{
			get 
			{
				return GetVR();
			}
			set 
			{
				this.originalVR = value;
				this.SetVR(value);
			}
		}

		private double GetDoubleValue()
		{
			try
			{
				return Math387.StrToSample(this.floatEditDouble.Value);
			}
			catch
			{
				if (this.floatEditDouble.CanFocus) this.floatEditDouble.Focus();
				return Math387.NAN;
			}
		}

		private void SetDoubleValue(double value)
		{
			this.floatEditDouble.Value = Math387.SampleToStr((float)value, 0, 15);
		}

		private Zalveria.Math.Single.TCplx GetComplexValue()
		{
			Zalveria.Math.Single.TCplx cplxVal;
			try
			{
				cplxVal.Re = Math387.StrToSample(this.floatEditRe.Value);
			}
			catch
			{
				if (this.floatEditRe.CanFocus) this.floatEditRe.Focus();
				cplxVal.Re = Math387.NAN;
			}
			try
			{
				cplxVal.Im = Math387.StrToSample(this.floatEditIm.Value);
			}
			catch
			{
				if (this.floatEditIm.CanFocus) this.floatEditIm.Focus();
				cplxVal.Im = Math387.NAN;
			}
			return cplxVal;
		}

		private void SetComplexValue(Zalveria.Math.Single.TCplx value)
		{
			this.floatEditRe.Value = Math387.SampleToStr(value.Re, 0, 15);
			this.floatEditIm.Value = Math387.SampleToStr(value.Im, 0, 15);
		}

		private void SetVectorValue(Zalveria.Math.Single.TVec v)
		{
			if (v != null)
			{
				this.checkBoxVecComplex.Checked = v.Complex;
				this.floatEditVecLen.IntPosition = v.Length;
				this.wrkvec.Assign(v);
				this.mtxGridView1.UpdateGrid();
			}
		}

		private void GetVectorValue(Zalveria.Math.Single.TVec v)
		{
			v.Assign(this.wrkvec);
		}

		private void GetMatrixValue(Zalveria.Math.Single.TMtx m)
		{
			m.Assign(this.wrkmtx);
		}

		private void SetMatrixValue(Zalveria.Math.Single.TMtx m)
		{
			if (m != null)
			{
				this.checkBoxMtxComplex.Checked = m.Complex;
				this.floatEditMtxRows.IntPosition = m.Rows;
				this.floatEditMtxCols.IntPosition = m.Cols;
				this.wrkmtx.Assign(m);
				this.mtxGridView2.UpdateGrid();
			}
		}

		private void SetVR(Zalveria.Math.Single.TValueRec value)
		{
			if (!Object.ReferenceEquals(this.workVR,value) && value != null) 
				this.workVR.Assign(value);

			this.radioButtonUndefined.Checked = (this.workVR.ValueType == Zalveria.Math.Single.TValueType.VT_UNDEFINED);
			this.radioButtonDouble.Checked = (this.workVR.ValueType == Zalveria.Math.Single.TValueType.VT_DOUBLE);
			this.radioButtonComplex.Checked = (this.workVR.ValueType == Zalveria.Math.Single.TValueType.VT_COMPLEX);
			this.radioButtonVector.Checked = (this.workVR.ValueType == Zalveria.Math.Single.TValueType.VT_VECTOR);
			this.radioButtonMatrix.Checked = (this.workVR.ValueType == Zalveria.Math.Single.TValueType.VT_MATRIX);

			this.SetDoubleValue(this.workVR.DoubleValue);
			this.SetComplexValue(this.workVR.ComplexValue);
			this.SetVectorValue(this.workVR.VectorValue);
			this.SetMatrixValue(this.workVR.MatrixValue);
			this.UpdateGUI();
		}

		private Zalveria.Math.Single.TValueRec GetVR()
		{
			if (this.radioButtonDouble.Checked)
				this.workVR.DefineDouble();
			else if (this.radioButtonComplex.Checked)
				this.workVR.DefineComplex();
			else if (this.radioButtonVector.Checked)
				this.workVR.DefineVector();
			else if (this.radioButtonMatrix.Checked)
				this.workVR.DefineMatrix();
			else
				this.workVR.Undefine();

			switch (this.workVR.ValueType) 
			{
				case Zalveria.Math.Single.TValueType.VT_DOUBLE: 
					this.workVR.DoubleValue = this.GetDoubleValue(); 
					break;
				case Zalveria.Math.Single.TValueType.VT_COMPLEX:
					this.workVR.ComplexValue = this.GetComplexValue(); 
					break;
				case Zalveria.Math.Single.TValueType.VT_VECTOR: 
					this.GetVectorValue(this.workVR.VectorValue); 
					break;
				case Zalveria.Math.Single.TValueType.VT_MATRIX: 
					this.GetMatrixValue(this.workVR.MatrixValue); 
					break;
				default: 
					this.workVR.Undefine();
					break;
			}
			return this.workVR;
		}

		private void UpdateGUI()
		{
			this.panelDouble.Visible = this.radioButtonDouble.Checked;
			this.panelComplex.Visible = this.radioButtonComplex.Checked;
			this.panelVector.Visible = this.radioButtonVector.Checked;
			this.panelMatrix.Visible = this.radioButtonMatrix.Checked;
		}

		private void radioButtonUndefined_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UpdateGUI();
		}

		private void buttonLoadVector_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog1.Filter = "Vec files (*.vec)|*.VEC";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				Zalveria.Math.Single.TVec v;
				MtxVec.CreateIt(out v);
				try
				{
					v.LoadFromFile(this.openFileDialog1.FileName);
					this.SetVectorValue(v);
				}
				finally 
				{
					MtxVec.FreeIt(ref v);
				}
			}
		}

		private void buttonSaveVector_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.Filter = "Vec files (*.vec)|*.VEC";
			if (this.saveFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				this.wrkvec.SaveToFile(this.saveFileDialog1.FileName, false);
			}
		}

		private void buttonMtxSave_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.Filter = "Mtx files (*.mtx)|*.MTX";
			if (this.saveFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				this.wrkmtx.SaveToFile(this.saveFileDialog1.FileName, false);
			}
		}

		private void buttonMtxLoad_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog1.Filter = "Mtx files (*.mtx)|*.MTX";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK) 
			{
				Zalveria.Math.Single.TMtx m;
				MtxVec.CreateIt(out m);
				try
				{
					m.LoadFromFile(this.openFileDialog1.FileName);
					this.SetMatrixValue(m);
				}
				finally 
				{
					MtxVec.FreeIt(ref m);
				}
			}
		}

		private void VariableEditor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (this.originalVR != null)
			{
				if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
				this.originalVR.Assign(this.GetVR());
			}

			e.Cancel = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariableEditor));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonMatrix = new System.Windows.Forms.RadioButton();
			this.radioButtonComplex = new System.Windows.Forms.RadioButton();
			this.radioButtonVector = new System.Windows.Forms.RadioButton();
			this.radioButtonDouble = new System.Windows.Forms.RadioButton();
			this.radioButtonUndefined = new System.Windows.Forms.RadioButton();
			this.panelDouble = new System.Windows.Forms.Panel();
			this.floatEditDouble = new Zalveria.Math.Single.Controls.FloatEdit();
			this.panelComplex = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.floatEditIm = new Zalveria.Math.Single.Controls.FloatEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.floatEditRe = new Zalveria.Math.Single.Controls.FloatEdit();
			this.panelVector = new System.Windows.Forms.Panel();
			this.mtxGridView1 = new Zalveria.Math.Single.Controls.MtxGridView();
			this.floatEditVecLen = new Zalveria.Math.Single.Controls.FloatEdit();
			this.buttonSaveVector = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buttonLoadVector = new System.Windows.Forms.Button();
			this.labelLength = new System.Windows.Forms.Label();
			this.checkBoxVecComplex = new System.Windows.Forms.CheckBox();
			this.panelMatrix = new System.Windows.Forms.Panel();
			this.mtxGridView2 = new Zalveria.Math.Single.Controls.MtxGridView();
			this.floatEditMtxCols = new Zalveria.Math.Single.Controls.FloatEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.floatEditMtxRows = new Zalveria.Math.Single.Controls.FloatEdit();
			this.buttonMtxSave = new System.Windows.Forms.Button();
			this.buttonMtxLoad = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxMtxComplex = new System.Windows.Forms.CheckBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panelDouble.SuspendLayout();
			this.panelComplex.SuspendLayout();
			this.panelVector.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mtxGridView1)).BeginInit();
			this.panelMatrix.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mtxGridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonCancel);
			this.panel1.Controls.Add(this.buttonOK);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(97, 244);
			this.panel1.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(9, 218);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Padding = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Size = new System.Drawing.Size(78, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(9, 190);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Padding = new System.Windows.Forms.Padding(2);
			this.buttonOK.Size = new System.Drawing.Size(78, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "&OK";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonMatrix);
			this.groupBox1.Controls.Add(this.radioButtonComplex);
			this.groupBox1.Controls.Add(this.radioButtonVector);
			this.groupBox1.Controls.Add(this.radioButtonDouble);
			this.groupBox1.Controls.Add(this.radioButtonUndefined);
			this.groupBox1.Location = new System.Drawing.Point(3, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(87, 137);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Type";
			// 
			// radioButtonMatrix
			// 
			this.radioButtonMatrix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonMatrix.Location = new System.Drawing.Point(6, 111);
			this.radioButtonMatrix.Name = "radioButtonMatrix";
			this.radioButtonMatrix.Size = new System.Drawing.Size(59, 18);
			this.radioButtonMatrix.TabIndex = 4;
			this.radioButtonMatrix.Text = "Matrix";
			this.radioButtonMatrix.CheckedChanged += new System.EventHandler(this.radioButtonUndefined_CheckedChanged);
			// 
			// radioButtonComplex
			// 
			this.radioButtonComplex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonComplex.Location = new System.Drawing.Point(6, 65);
			this.radioButtonComplex.Name = "radioButtonComplex";
			this.radioButtonComplex.Size = new System.Drawing.Size(71, 18);
			this.radioButtonComplex.TabIndex = 3;
			this.radioButtonComplex.Text = "Complex";
			this.radioButtonComplex.CheckedChanged += new System.EventHandler(this.radioButtonUndefined_CheckedChanged);
			// 
			// radioButtonVector
			// 
			this.radioButtonVector.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonVector.Location = new System.Drawing.Point(6, 88);
			this.radioButtonVector.Name = "radioButtonVector";
			this.radioButtonVector.Size = new System.Drawing.Size(62, 18);
			this.radioButtonVector.TabIndex = 2;
			this.radioButtonVector.Text = "Vector";
			this.radioButtonVector.CheckedChanged += new System.EventHandler(this.radioButtonUndefined_CheckedChanged);
			// 
			// radioButtonDouble
			// 
			this.radioButtonDouble.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonDouble.Location = new System.Drawing.Point(6, 42);
			this.radioButtonDouble.Name = "radioButtonDouble";
			this.radioButtonDouble.Size = new System.Drawing.Size(65, 18);
			this.radioButtonDouble.TabIndex = 1;
			this.radioButtonDouble.Text = "Double";
			this.radioButtonDouble.CheckedChanged += new System.EventHandler(this.radioButtonUndefined_CheckedChanged);
			// 
			// radioButtonUndefined
			// 
			this.radioButtonUndefined.Checked = true;
			this.radioButtonUndefined.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonUndefined.Location = new System.Drawing.Point(6, 19);
			this.radioButtonUndefined.Name = "radioButtonUndefined";
			this.radioButtonUndefined.Size = new System.Drawing.Size(80, 18);
			this.radioButtonUndefined.TabIndex = 0;
			this.radioButtonUndefined.TabStop = true;
			this.radioButtonUndefined.Text = "Undefined";
			this.radioButtonUndefined.CheckedChanged += new System.EventHandler(this.radioButtonUndefined_CheckedChanged);
			// 
			// panelDouble
			// 
			this.panelDouble.Controls.Add(this.floatEditDouble);
			this.panelDouble.Location = new System.Drawing.Point(337, 13);
			this.panelDouble.Name = "panelDouble";
			this.panelDouble.Size = new System.Drawing.Size(228, 100);
			this.panelDouble.TabIndex = 1;
			// 
			// floatEditDouble
			// 
			this.floatEditDouble.EditorEnabled = false;
			this.floatEditDouble.Increment = "0,1";
			this.floatEditDouble.Location = new System.Drawing.Point(13, 63);
			this.floatEditDouble.Name = "floatEditDouble";
			this.floatEditDouble.ReFormat = "0.00#;-0.00#";
			this.floatEditDouble.Size = new System.Drawing.Size(79, 20);
			this.floatEditDouble.StoreInRegistry = false;
			this.floatEditDouble.TabIndex = 0;
			this.floatEditDouble.Text = "0";
			// 
			// panelComplex
			// 
			this.panelComplex.Controls.Add(this.label2);
			this.panelComplex.Controls.Add(this.floatEditIm);
			this.panelComplex.Controls.Add(this.label1);
			this.panelComplex.Controls.Add(this.floatEditRe);
			this.panelComplex.Location = new System.Drawing.Point(103, 12);
			this.panelComplex.Name = "panelComplex";
			this.panelComplex.Size = new System.Drawing.Size(228, 100);
			this.panelComplex.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label2.Location = new System.Drawing.Point(206, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "i";
			// 
			// floatEditIm
			// 
			this.floatEditIm.EditorEnabled = false;
			this.floatEditIm.Increment = "0,1";
			this.floatEditIm.Location = new System.Drawing.Point(121, 61);
			this.floatEditIm.Name = "floatEditIm";
			this.floatEditIm.ReFormat = "0.00#;-0.00#";
			this.floatEditIm.Size = new System.Drawing.Size(79, 20);
			this.floatEditIm.StoreInRegistry = false;
			this.floatEditIm.TabIndex = 2;
			this.floatEditIm.Text = "0";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(99, 61);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(19, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "+";
			// 
			// floatEditRe
			// 
			this.floatEditRe.EditorEnabled = false;
			this.floatEditRe.Increment = "0,1";
			this.floatEditRe.Location = new System.Drawing.Point(14, 61);
			this.floatEditRe.Name = "floatEditRe";
			this.floatEditRe.ReFormat = "0.00#;-0.00#";
			this.floatEditRe.Size = new System.Drawing.Size(79, 20);
			this.floatEditRe.StoreInRegistry = false;
			this.floatEditRe.TabIndex = 0;
			this.floatEditRe.Text = "0";
			// 
			// panelVector
			// 
			this.panelVector.Controls.Add(this.mtxGridView1);
			this.panelVector.Controls.Add(this.floatEditVecLen);
			this.panelVector.Controls.Add(this.buttonSaveVector);
			this.panelVector.Controls.Add(this.buttonLoadVector);
			this.panelVector.Controls.Add(this.labelLength);
			this.panelVector.Controls.Add(this.checkBoxVecComplex);
			this.panelVector.Location = new System.Drawing.Point(112, 118);
			this.panelVector.Name = "panelVector";
			this.panelVector.Size = new System.Drawing.Size(240, 138);
			this.panelVector.TabIndex = 3;
			// 
			// mtxGridView1
			// 
			this.mtxGridView1.AllowUserToAddRows = false;
			this.mtxGridView1.AllowUserToDeleteRows = false;
			this.mtxGridView1.AllowUserToResizeColumns = false;
			this.mtxGridView1.AllowUserToResizeRows = false;
			this.mtxGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mtxGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.mtxGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.Format = "0.0000";
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mtxGridView1.DefaultCellStyle = dataGridViewCellStyle1;
			this.mtxGridView1.Location = new System.Drawing.Point(8, 58);
			this.mtxGridView1.MultiSelect = false;
			this.mtxGridView1.Name = "mtxGridView1";
			this.mtxGridView1.ObjectInfoText = "";
			this.mtxGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.mtxGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.mtxGridView1.Size = new System.Drawing.Size(224, 70);
			this.mtxGridView1.TabIndex = 6;
			// 
			// floatEditVecLen
			// 
			this.floatEditVecLen.EditorEnabled = false;
			this.floatEditVecLen.Increment = "1";
			this.floatEditVecLen.IntegerIncrement = true;
			this.floatEditVecLen.Location = new System.Drawing.Point(51, 6);
			this.floatEditVecLen.Name = "floatEditVecLen";
			this.floatEditVecLen.ReFormat = "0.00#;-0.00#";
			this.floatEditVecLen.Size = new System.Drawing.Size(75, 20);
			this.floatEditVecLen.StoreInRegistry = false;
			this.floatEditVecLen.TabIndex = 5;
			this.floatEditVecLen.Text = "0";
			this.floatEditVecLen.TextChanged += new System.EventHandler(this.floatEditVecLen_TextChanged);
			// 
			// buttonSaveVector
			// 
			this.buttonSaveVector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveVector.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSaveVector.ImageIndex = 1;
			this.buttonSaveVector.ImageList = this.imageList1;
			this.buttonSaveVector.Location = new System.Drawing.Point(210, 31);
			this.buttonSaveVector.Name = "buttonSaveVector";
			this.buttonSaveVector.Size = new System.Drawing.Size(22, 23);
			this.buttonSaveVector.TabIndex = 3;
			this.buttonSaveVector.Click += new System.EventHandler(this.buttonSaveVector_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// buttonLoadVector
			// 
			this.buttonLoadVector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonLoadVector.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonLoadVector.ImageIndex = 0;
			this.buttonLoadVector.ImageList = this.imageList1;
			this.buttonLoadVector.Location = new System.Drawing.Point(178, 31);
			this.buttonLoadVector.Name = "buttonLoadVector";
			this.buttonLoadVector.Size = new System.Drawing.Size(26, 23);
			this.buttonLoadVector.TabIndex = 2;
			this.buttonLoadVector.Click += new System.EventHandler(this.buttonLoadVector_Click);
			// 
			// labelLength
			// 
			this.labelLength.AutoSize = true;
			this.labelLength.Location = new System.Drawing.Point(5, 8);
			this.labelLength.Name = "labelLength";
			this.labelLength.Size = new System.Drawing.Size(40, 13);
			this.labelLength.TabIndex = 1;
			this.labelLength.Text = "Length";
			// 
			// checkBoxVecComplex
			// 
			this.checkBoxVecComplex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxVecComplex.Location = new System.Drawing.Point(8, 34);
			this.checkBoxVecComplex.Name = "checkBoxVecComplex";
			this.checkBoxVecComplex.Size = new System.Drawing.Size(72, 18);
			this.checkBoxVecComplex.TabIndex = 0;
			this.checkBoxVecComplex.Text = "Complex";
			this.checkBoxVecComplex.CheckedChanged += new System.EventHandler(this.checkBoxVecComplex_CheckedChanged);
			// 
			// panelMatrix
			// 
			this.panelMatrix.Controls.Add(this.mtxGridView2);
			this.panelMatrix.Controls.Add(this.floatEditMtxCols);
			this.panelMatrix.Controls.Add(this.label4);
			this.panelMatrix.Controls.Add(this.floatEditMtxRows);
			this.panelMatrix.Controls.Add(this.buttonMtxSave);
			this.panelMatrix.Controls.Add(this.buttonMtxLoad);
			this.panelMatrix.Controls.Add(this.label3);
			this.panelMatrix.Controls.Add(this.checkBoxMtxComplex);
			this.panelMatrix.Location = new System.Drawing.Point(96, 81);
			this.panelMatrix.Name = "panelMatrix";
			this.panelMatrix.Size = new System.Drawing.Size(263, 138);
			this.panelMatrix.TabIndex = 4;
			// 
			// mtxGridView2
			// 
			this.mtxGridView2.AllowUserToAddRows = false;
			this.mtxGridView2.AllowUserToDeleteRows = false;
			this.mtxGridView2.AllowUserToResizeColumns = false;
			this.mtxGridView2.AllowUserToResizeRows = false;
			this.mtxGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mtxGridView2.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.mtxGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.Format = "0.0000";
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.mtxGridView2.DefaultCellStyle = dataGridViewCellStyle2;
			this.mtxGridView2.Location = new System.Drawing.Point(8, 58);
			this.mtxGridView2.MultiSelect = false;
			this.mtxGridView2.Name = "mtxGridView2";
			this.mtxGridView2.ObjectInfoText = "";
			this.mtxGridView2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.mtxGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.mtxGridView2.Size = new System.Drawing.Size(247, 74);
			this.mtxGridView2.TabIndex = 8;
			// 
			// floatEditMtxCols
			// 
			this.floatEditMtxCols.EditorEnabled = false;
			this.floatEditMtxCols.Increment = "1";
			this.floatEditMtxCols.IntegerIncrement = true;
			this.floatEditMtxCols.Location = new System.Drawing.Point(152, 5);
			this.floatEditMtxCols.Name = "floatEditMtxCols";
			this.floatEditMtxCols.ReFormat = "0.00#;-0.00#";
			this.floatEditMtxCols.Size = new System.Drawing.Size(65, 20);
			this.floatEditMtxCols.StoreInRegistry = false;
			this.floatEditMtxCols.TabIndex = 7;
			this.floatEditMtxCols.Text = "0";
			this.floatEditMtxCols.TextChanged += new System.EventHandler(this.floatEditMtxRows_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(115, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(27, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Cols";
			// 
			// floatEditMtxRows
			// 
			this.floatEditMtxRows.EditorEnabled = false;
			this.floatEditMtxRows.Increment = "1";
			this.floatEditMtxRows.IntegerIncrement = true;
			this.floatEditMtxRows.Location = new System.Drawing.Point(45, 6);
			this.floatEditMtxRows.Name = "floatEditMtxRows";
			this.floatEditMtxRows.ReFormat = "0.00#;-0.00#";
			this.floatEditMtxRows.Size = new System.Drawing.Size(65, 20);
			this.floatEditMtxRows.StoreInRegistry = false;
			this.floatEditMtxRows.TabIndex = 5;
			this.floatEditMtxRows.Text = "0";
			this.floatEditMtxRows.TextChanged += new System.EventHandler(this.floatEditMtxRows_TextChanged);
			// 
			// buttonMtxSave
			// 
			this.buttonMtxSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMtxSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMtxSave.ImageIndex = 1;
			this.buttonMtxSave.ImageList = this.imageList1;
			this.buttonMtxSave.Location = new System.Drawing.Point(233, 31);
			this.buttonMtxSave.Name = "buttonMtxSave";
			this.buttonMtxSave.Size = new System.Drawing.Size(22, 23);
			this.buttonMtxSave.TabIndex = 3;
			this.buttonMtxSave.Click += new System.EventHandler(this.buttonMtxSave_Click);
			// 
			// buttonMtxLoad
			// 
			this.buttonMtxLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMtxLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMtxLoad.ImageIndex = 0;
			this.buttonMtxLoad.ImageList = this.imageList1;
			this.buttonMtxLoad.Location = new System.Drawing.Point(201, 31);
			this.buttonMtxLoad.Name = "buttonMtxLoad";
			this.buttonMtxLoad.Size = new System.Drawing.Size(26, 23);
			this.buttonMtxLoad.TabIndex = 2;
			this.buttonMtxLoad.Click += new System.EventHandler(this.buttonMtxLoad_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(34, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "Rows";
			// 
			// checkBoxMtxComplex
			// 
			this.checkBoxMtxComplex.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxMtxComplex.Location = new System.Drawing.Point(8, 34);
			this.checkBoxMtxComplex.Name = "checkBoxMtxComplex";
			this.checkBoxMtxComplex.Size = new System.Drawing.Size(72, 18);
			this.checkBoxMtxComplex.TabIndex = 0;
			this.checkBoxMtxComplex.Text = "Complex";
			this.checkBoxMtxComplex.CheckedChanged += new System.EventHandler(this.checkBoxMtxComplex_CheckedChanged);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// VariableEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 244);
			this.ControlBox = false;
			this.Controls.Add(this.panelVector);
			this.Controls.Add(this.panelDouble);
			this.Controls.Add(this.panelMatrix);
			this.Controls.Add(this.panelComplex);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "VariableEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "VariableEditor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VariableEditor_FormClosing);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panelDouble.ResumeLayout(false);
			this.panelComplex.ResumeLayout(false);
			this.panelComplex.PerformLayout();
			this.panelVector.ResumeLayout(false);
			this.panelVector.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mtxGridView1)).EndInit();
			this.panelMatrix.ResumeLayout(false);
			this.panelMatrix.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mtxGridView2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel panelVector;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.CheckBox checkBoxVecComplex;
		private System.Windows.Forms.Label labelLength;
		private System.Windows.Forms.Button buttonSaveVector;
		private System.Windows.Forms.Button buttonLoadVector;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditVecLen;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Panel panelMatrix;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditMtxCols;
		private System.Windows.Forms.Label label4;
		private Zalveria.Math.Single.Controls.FloatEdit floatEditMtxRows;
		private System.Windows.Forms.Button buttonMtxSave;
		private System.Windows.Forms.Button buttonMtxLoad;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxMtxComplex;
		private Zalveria.Math.Single.Controls.MtxGridView mtxGridView1;
		private Zalveria.Math.Single.Controls.MtxGridView mtxGridView2;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.RadioButton radioButtonMatrix;
		private Zalveria.Math.Single.TValueRec workVR;
		private Zalveria.Math.Single.TValueRec originalVR;
		private Zalveria.Math.Single.TVec wrkvec;
		private Zalveria.Math.Single.TMtx wrkmtx;
		private System.Windows.Forms.Panel panelDouble;
		private System.ComponentModel.IContainer components;

		private void floatEditMtxRows_TextChanged(object sender, System.EventArgs e)
		{
			if (this.floatEditMtxRows.IntPosition > 0 && this.floatEditMtxCols.IntPosition > 0)
			{
				this.wrkmtx.Resize(this.floatEditMtxRows.IntPosition,this.floatEditMtxCols.IntPosition);
				this.mtxGridView2.UpdateGrid();
			}
		}

		private void checkBoxMtxComplex_CheckedChanged(object sender, System.EventArgs e)
		{
			this.wrkmtx.Size(this.floatEditMtxRows.IntPosition,
				this.floatEditMtxCols.IntPosition,
				this.checkBoxMtxComplex.Checked,
				false);
			this.mtxGridView2.UpdateGrid();
		}

		private void floatEditVecLen_TextChanged(object sender, System.EventArgs e)
		{
			this.wrkvec.Resize(this.floatEditVecLen.IntPosition, true);
			this.mtxGridView1.UpdateGrid();
		}

		private void checkBoxVecComplex_CheckedChanged(object sender, System.EventArgs e)
		{
			this.wrkvec.Size(this.floatEditVecLen.IntPosition,
				this.checkBoxVecComplex.Checked);
			this.mtxGridView1.UpdateGrid();
		}
	}
}
