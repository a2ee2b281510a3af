using System.Drawing;
using System.Windows.Forms;

namespace Zalveria.Signal
{
    /// <summary>Delphi-style input box: asks for one line of text.</summary>
    public static class InputQuery
    {
        /// <summary>Shows Prompt with Value to edit; on OK stores the text in Value and returns true, on Cancel leaves Value and returns false.</summary>
        public static bool Show(string Caption, string Prompt, ref string Value)
        {
            using (Form f = new Form())
            {
                f.Text = Caption;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.MinimizeBox = f.MaximizeBox = false;
                f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(300, 95);
                TextBox t = new TextBox { Text = Value, Location = new Point(8, 30), Width = 284 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(136, 62) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(217, 62) };
                f.Controls.AddRange(new Control[] { new Label { Text = Prompt, Location = new Point(8, 8), AutoSize = true }, t, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                if (f.ShowDialog() != DialogResult.OK) return false;
                Value = t.Text;
                return true;
            }
        }
    }
}
