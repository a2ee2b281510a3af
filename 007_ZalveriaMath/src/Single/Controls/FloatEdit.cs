using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Controls
{
    /// <summary>
    /// Text box for a real or complex number. Value is the number as text, shown with ReFormat (and
    /// ImFormat for the imaginary part) or in scientific notation but given back in full while the
    /// shown text is not edited; Position is its real part (the last number read while the text is none), kept
    /// within MinValue..MaxValue. The Up and Down keys step it by Increment (to whole numbers with
    /// IntegerIncrement). With EditorEnabled the context menu opens FloatEditEditor on the formats and
    /// the step; with StoreInRegistry these settings are kept under HKCU\RegistryPath\Name.
    /// Increment may be written with a comma as the decimal separator, as some designer files have it.
    /// </summary>
    [ToolboxItem(true)]
    public class FloatEdit : TextBox
    {
        private const string SciReFormat = "0.######E+00", SciImFormat = "+0.######E+00i;-0.######E+00i";
        private string reFormat = "0.00#;-0.00#", imFormat = "+0.00#i;-0.00#i";
        private bool scientific;
        private string exact = "0", shown = "0";
        private float last;

        public FloatEdit()
        {
            Text = "0";
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("Edit...", null, (s, e) => ShowEditor());
            ContextMenuStrip.Opening += (s, e) => e.Cancel = !EditorEnabled;
        }

        [DefaultValue("1")]
        public string Increment { get; set; } = "1";

        /// <summary>Steps (and the stepped value) are rounded to whole numbers.</summary>
        [DefaultValue(false)]
        public bool IntegerIncrement { get; set; }

        [DefaultValue("3.4e+38")]
        public string MaxValue { get; set; } = "3.4e+38";

        [DefaultValue("-3.4e+38")]
        public string MinValue { get; set; } = "-3.4e+38";

        /// <summary>The context menu opens the number format editor.</summary>
        [DefaultValue(true)]
        public bool EditorEnabled { get; set; } = true;

        /// <summary>Entering the box selects all of its text.</summary>
        [DefaultValue(true)]
        public bool AutoSelect { get; set; } = true;

        [DefaultValue(true)]
        public bool StoreInRegistry { get; set; } = true;

        [DefaultValue("")]
        public string RegistryPath { get; set; } = "";

        [DefaultValue("0.00#;-0.00#")]
        public string ReFormat
        {
            get { return reFormat; }
            set { reFormat = value; Value = Value; }
        }

        [DefaultValue("+0.00#i;-0.00#i")]
        public string ImFormat
        {
            get { return imFormat; }
            set { imFormat = value; Value = Value; }
        }

        [DefaultValue(false)]
        public bool Scientific
        {
            get { return scientific; }
            set { scientific = value; Value = Value; }
        }

        /// <summary>The number as text. Text that is not a number is kept as it is.</summary>
        public string Value
        {
            get { return Text == shown ? exact : Text; }
            set
            {
                TCplx c;
                try { c = Math387.StrToCplx(value); }
                catch (Exception e) when (e is FormatException || e is OverflowException) { Text = value; return; }
                float r = c.Re;
                c.Re = Math387.EnsureRange(Math387.StrToSample(MinValue), c.Re, Math387.StrToSample(MaxValue));
                string re = scientific ? SciReFormat : reFormat, im = scientific ? SciImFormat : imFormat;
                shown = c.Im == 0 ? Math387.FormatSample(re, c.Re) : Math387.FormatCplx(c, re, im);
                exact = c.Re == r ? value : c.Im == 0 ? Math387.FormatSample("", c.Re) : Math387.FormatCplx(c, "", "");
                last = c.Re;
                Text = shown;
            }
        }

        /// <summary>The real part of the number.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float Position
        {
            get { try { return last = Math387.StrToCplx(Value).Re; } catch (Exception e) when (e is FormatException || e is OverflowException) { return last; } }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        /// <summary>Position rounded to an integer.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntPosition
        {
            get { return (int)System.Math.Round(Position); }
            set { Position = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                float step = Math387.StrToSample(Increment.Replace(',', '.')), p = Position + (e.KeyCode == Keys.Up ? step : -step);
                Position = IntegerIncrement ? (float)System.Math.Round(p) : p;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            if (AutoSelect) SelectAll();
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Value = Value;
            base.OnLeave(e);
        }

        /// <summary>An edit of the shown text ends its stand for the full number.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (Text != shown) shown = null;
            base.OnTextChanged(e);
        }

        private RegistryKey Key(bool write)
        {
            if (!StoreInRegistry || string.IsNullOrEmpty(RegistryPath)) return null;
            string path = RegistryPath + (string.IsNullOrEmpty(Name) ? "" : "\\" + Name);
            return write ? Registry.CurrentUser.CreateSubKey(path) : Registry.CurrentUser.OpenSubKey(path);
        }

        /// <summary>Reads the formats and the step stored under HKCU\RegistryPath\Name (with StoreInRegistry).</summary>
        public void LoadFromRegistry()
        {
            using (RegistryKey k = Key(false))
            {
                if (k == null) return;
                object v;
                if ((v = k.GetValue("ReFormat")) != null) reFormat = v.ToString();
                if ((v = k.GetValue("ImFormat")) != null) imFormat = v.ToString();
                if ((v = k.GetValue("Increment")) != null) Increment = v.ToString();
                if ((v = k.GetValue("Scientific")) != null) Scientific = Convert.ToBoolean(v);
                else Value = Text;
            }
        }

        /// <summary>Stores the formats and the step under HKCU\RegistryPath\Name (with StoreInRegistry).</summary>
        public void SaveToRegistry()
        {
            using (RegistryKey k = Key(true))
            {
                if (k == null) return;
                k.SetValue("ReFormat", reFormat);
                k.SetValue("ImFormat", imFormat);
                k.SetValue("Increment", Increment);
                k.SetValue("Scientific", scientific ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>Opens FloatEditEditor on this control; its changes are stored with StoreInRegistry.</summary>
        private void ShowEditor()
        {
            using (Editors.FloatEditEditor f = new Editors.FloatEditEditor(this)) f.ShowDialog();
            SaveToRegistry();
        }
    }
}
