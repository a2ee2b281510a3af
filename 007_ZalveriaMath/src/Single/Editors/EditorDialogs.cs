/*
 * Three small dialogs and controls, each built in code with no designer file. InputBox builds a
 * throwaway modal form and returns the typed line. TextDelEdit maps delimiter names to the
 * characters they stand for, through two parallel arrays. CalculatorPad turns each character of a
 * key string into a button that types into a bound text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalveria.Math.Editors
{
    /// <summary>Small modal dialog that asks for one line of text.</summary>
    public static class InputBox
    {
        /// <summary>Shows Prompt with a text box holding Default; returns the text on OK and Default on Cancel.</summary>
        public static string ShowInputBox(string Caption, string Prompt, string Default)
        {
            using (Form f = new Form())
            {
                f.Text = Caption;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.MinimizeBox = f.MaximizeBox = false;
                f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(300, 95);
                Label l = new Label { Text = Prompt, Location = new Point(8, 8), AutoSize = true };
                TextBox t = new TextBox { Text = Default, Location = new Point(8, 30), Width = 284 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(136, 62) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(217, 62) };
                f.Controls.AddRange(new Control[] { l, t, ok, cancel });
                // Enter and Esc press OK and Cancel; each button's DialogResult closes the modal
                // form with that result.
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                // Any close but OK, including Esc and the title bar close box, returns Default
                // unchanged; the text is read before the form is disposed.
                return f.ShowDialog() == DialogResult.OK ? t.Text : Default;
            }
        }
    }

    /// <summary>Dialog that edits the text delimiter of the values editor (Tab, Space, or any text).</summary>
    public class TextDelEdit : Form
    {
        /// <summary>
        /// Entry i of names is the caption for entry i of delimiters, so both arrays must grow
        /// together.
        /// </summary>
        private static readonly string[] names = { "Tab", "Space", "Comma", "Semicolon" };
        private static readonly string[] delimiters = { "\t", " ", ",", ";" };
        private readonly ComboBox box;

        public TextDelEdit()
        {
            Text = "Text delimiter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(250, 75);
            Label l = new Label { Text = "Delimiter:", Location = new Point(8, 11), AutoSize = true };
            // DropDown style lets the user type a delimiter that is not in the list.
            box = new ComboBox { Location = new Point(80, 8), Width = 160, DropDownStyle = ComboBoxStyle.DropDown };
            box.Items.AddRange(names);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(86, 42) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(167, 42) };
            Controls.AddRange(new Control[] { l, box, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The delimiter; Tab, Space, Comma and Semicolon are shown by name.</summary>
        public string Delimiter
        {
            get
            {
                // Example: "Comma" is found at index 2 and gives ","; a typed "|" is not found and
                // is returned as typed.
                int i = Array.IndexOf(names, box.Text);
                return i >= 0 ? delimiters[i] : box.Text;
            }
            set
            {
                // Example: "\t" is shown as "Tab"; "::" is not in the list and is shown as it is.
                int i = Array.IndexOf(delimiters, value);
                box.Text = i >= 0 ? names[i] : value;
            }
        }
    }

    /// <summary>Pad of digit, operator and bracket buttons that type into TextBox.</summary>
    public class CalculatorPad : UserControl
    {
        /// <summary>
        /// Each character becomes one button, added in order across the five-column rows; the 19
        /// keys leave the last of the 20 cells empty.
        /// </summary>
        private const string Keys = "789/(456*)123-^0.+,";

        public CalculatorPad()
        {
            TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 4 };
            for (int i = 0; i < 5; i++) grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            for (int i = 0; i < 4; i++) grid.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            foreach (char c in Keys)
            {
                // TabStop false keeps the pad buttons out of the tab order.
                Button b = new Button { Text = c.ToString(), Dock = DockStyle.Fill, Margin = new Padding(1), TabStop = false };
                // The handler reads the clicked button's own Text, so one lambda serves every key.
                b.Click += (s, e) => Type(((Button)s).Text);
                grid.Controls.Add(b);
            }
            Controls.Add(grid);
            Size = new Size(150, 100);
        }

        /// <summary>The text box the buttons type into.</summary>
        public TextBox TextBox { get; set; }

        private void Type(string s)
        {
            // Without a bound TextBox, clicks do nothing.
            if (TextBox == null) return;
            // SelectedText replaces the current selection, or inserts at the caret when nothing is
            // selected.
            TextBox.SelectedText = s;
            // Focus goes back to the text box, so keyboard typing continues there.
            if (TextBox.CanFocus) TextBox.Focus();
        }
    }
}
