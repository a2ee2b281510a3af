/*
 * Edits the display settings of one FloatEdit control in a fixed-size dialog. The constructor
 * builds the widgets and then copies the control's real and imaginary formats, scientific and
 * auto-select flags and increment into them. Changes reach the control only through ApplyChanges,
 * which only the OK handler calls. Cancel, Escape or closing the window leaves the control as it
 * was.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Zalveria.Math.Single.Controls;

namespace Zalveria.Math.Single.Editors
{
	internal sealed class FloatEditEditor : Form
	{
		/// <summary>
		/// The control being edited. SyncEdits reads from it and ApplyChanges writes to it, and it
		/// is not replaced after construction.
		/// </summary>
		private FloatEdit fEditControl;

		private Button fOkButton;
		private Button fCancelButton;

		private TextBox fReFormatBox;
		private TextBox fImFormatBox;
		private CheckBox fScientificCheckBox;
		private CheckBox fAutoSelectCheckBox;
		/// <summary>
		/// A nested FloatEdit used to enter the increment, so the step value is typed and shown as
		/// a number rather than as free text.
		/// </summary>
		private FloatEdit fIncrementBox;

		public FloatEditEditor(FloatEdit editcontrol)
		{
			fEditControl = editcontrol;
			InitializeForm();
			// SyncEdits has to come after InitializeForm, because it writes into the widgets that
			// InitializeForm creates.
			SyncEdits();
		}

		private void InitializeForm()
		{
			this.Text = "Edit number properties";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Size = new Size(280, 235);
	
			// Format settings
			GroupBox formatgrp = new GroupBox();
			formatgrp.Text = "Number Formatting";
			formatgrp.Location=new Point(6, 6);
			formatgrp.Size	=new Size(259, 109);

			Label relabel= new Label();
			relabel.Text = "Real part:";
			relabel.AutoSize=true;
			relabel.Location = new Point(6,23);
			formatgrp.Controls.Add(relabel);

			fReFormatBox = new TextBox();
			fReFormatBox.Location = new Point(90,21);
			fReFormatBox.Size = new Size(140, 21);
			formatgrp.Controls.Add(fReFormatBox);


			Label imlabel= new Label();
			imlabel.Text = "Imaginary part:";
			imlabel.AutoSize=true;
			imlabel.Location = new Point(6,50);
			formatgrp.Controls.Add(imlabel);

			fImFormatBox = new TextBox();
			fImFormatBox.Location=new Point(90, 48);
			fImFormatBox.Size=new Size(140, 21);
			formatgrp.Controls.Add(fImFormatBox);

			fScientificCheckBox = new CheckBox();
			fScientificCheckBox.Text = "Scientific";
			fScientificCheckBox.Location = new Point(6, 75);
			fScientificCheckBox.FlatStyle = FlatStyle.System;
			fScientificCheckBox.CheckedChanged += new EventHandler(ScientificChanged); 
			formatgrp.Controls.Add(fScientificCheckBox);

			fAutoSelectCheckBox = new CheckBox();
			fAutoSelectCheckBox.Text = "Auto select";
			fAutoSelectCheckBox.Location = new Point(140, 75);
			fAutoSelectCheckBox.FlatStyle = FlatStyle.System;
			formatgrp.Controls.Add(fAutoSelectCheckBox);

			Controls.Add(formatgrp);

			// Step size settings
			GroupBox incrgrp = new GroupBox();
			incrgrp.Location = new Point(6, 121);
			incrgrp.Size = new Size(259, 52);
			incrgrp.Text = "Up/Down step size";

			Label incrlabel = new Label();
			incrlabel.Text = "Increment:";
			incrlabel.AutoSize = true;
			incrlabel.Location = new Point(6, 23);
			incrgrp.Controls.Add(incrlabel);

			fIncrementBox = new FloatEdit();
			fIncrementBox.Scientific = true;
			fIncrementBox.Location = new Point(90, 21);
			fIncrementBox.Size = new Size(140, 21);
			// Turned off for the increment box, which is itself a FloatEdit nested inside this
			// editor.
			fIncrementBox.EditorEnabled = false;
			incrgrp.Controls.Add(fIncrementBox);

			Controls.Add(incrgrp);

			// OK + Cancel
			fOkButton = new Button();
			fOkButton.Location = new Point(107, 179);
			fOkButton.FlatStyle = FlatStyle.System;
			fOkButton.Text = "OK";
			fOkButton.Click += new EventHandler(OnOk);
			this.Controls.Add(fOkButton);
	
			fCancelButton = new Button();
			// Cancel sits 6 pixels to the right of OK, so it follows OK's width. With the default
			// 75-pixel button this gives x = 107 + 75 + 6 = 188.
			fCancelButton.Location = new Point(fOkButton.Location.X + fOkButton.Size.Width+6, 179);
			fCancelButton.FlatStyle = FlatStyle.System;
			fCancelButton.Text = "Cancel";
			fCancelButton.Click += new EventHandler(OnCancel);
			this.Controls.Add(fCancelButton);

			// resize container to fit buttons
			this.Height+= (fCancelButton.Size.Height- 21);

			// Just above, the height grew by the button height beyond 21 pixels. Enter now
			// triggers OK and Escape triggers Cancel.
			this.AcceptButton = fOkButton;
			this.CancelButton = fCancelButton;
		}

		private void SyncEdits()
		{
			fImFormatBox.Text = fEditControl.ImFormat;
			fReFormatBox.Text = fEditControl.ReFormat;
			// If this changes the check state, it raises ScientificChanged, so the format boxes
			// start out disabled whenever the control is already scientific.
			fScientificCheckBox.Checked = fEditControl.Scientific;
			fAutoSelectCheckBox.Checked = fEditControl.AutoSelect;
			fIncrementBox.Value = fEditControl.Increment;
		}

		private void ApplyChanges()
		{
			fEditControl.ImFormat = fImFormatBox.Text;
			fEditControl.ReFormat = fReFormatBox.Text;
			fEditControl.Scientific = fScientificCheckBox.Checked;
			fEditControl.AutoSelect = fAutoSelectCheckBox.Checked;
			fEditControl.Increment = fIncrementBox.Value;
		}
		private void OnCancel(object sender, EventArgs e)
		{
			// Closes without calling ApplyChanges, so the control keeps its old settings.
			this.Close();
		}

		private void OnOk(object sender, EventArgs e)
		{
			// Settings are written back before the form closes.
			ApplyChanges();
			this.Close();
		}

		private void ScientificChanged(object sender, EventArgs e)
		{
			// The format boxes are disabled while Scientific is checked, but their text is kept
			// and ApplyChanges still writes it back.
			fImFormatBox.Enabled = ! fScientificCheckBox.Checked;
			fReFormatBox.Enabled = ! fScientificCheckBox.Checked;
		}
	}
}
