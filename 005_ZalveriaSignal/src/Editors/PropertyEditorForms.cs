using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Zalveria.Signal.Editors
{
    /// <summary>
    /// Lays out the plain editor forms that the charts register for their tools and series: the
    /// edited object's properties in a grid (changes apply at once) with OK and Cancel; Cancel puts
    /// back the values the properties had when the form was made.
    /// </summary>
    internal static class PropertyEditorForm
    {
        internal static void Build(Form form, object edited, string caption)
        {
            List<KeyValuePair<PropertyDescriptor, object>> saved = new List<KeyValuePair<PropertyDescriptor, object>>();
            if (edited != null)
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(edited))
                    if (p.IsBrowsable && !p.IsReadOnly) saved.Add(new KeyValuePair<PropertyDescriptor, object>(p, p.GetValue(edited)));
            form.Text = caption;
            form.StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK" }, cancel = new Button { Text = "Cancel" };
            ok.Click += (s, e) => { form.DialogResult = DialogResult.OK; form.Close(); };
            cancel.Click += (s, e) => { form.DialogResult = DialogResult.Cancel; form.Close(); };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = edited });
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.FormClosed += (s, e) =>
            {
                if (form.DialogResult != DialogResult.Cancel) return;
                foreach (KeyValuePair<PropertyDescriptor, object> p in saved)
                    if (!Equals(p.Key.GetValue(edited), p.Value)) p.Key.SetValue(edited, p.Value);
            };
        }
    }

    /// <summary>Editor of a SignalMarkTool.</summary>
    public class SignalMarkToolEditorForm : Form
    {
        public SignalMarkToolEditorForm(Tool tool) { PropertyEditorForm.Build(this, tool, "Signal mark"); }
    }

    /// <summary>Editor of an AxisScaleTool.</summary>
    public class AxisScaleToolEditForm : Form
    {
        public AxisScaleToolEditForm(Tool tool) { PropertyEditorForm.Build(this, tool, "Axis scale"); }
    }

    /// <summary>Editor of a SignalDiscreteSeries.</summary>
    public class SignalDiscreteSeriesEditorForm : Form
    {
        public SignalDiscreteSeriesEditorForm(Series series) { PropertyEditorForm.Build(this, series, "Discrete signal"); }
    }
}

namespace Zalveria.Math.Single.Editors
{
    using Zalveria.Signal.Editors;

    /// <summary>Editor of an MtxFastLine series.</summary>
    public class MtxFastLineSeries : Form
    {
        public MtxFastLineSeries(Series series) { PropertyEditorForm.Build(this, series, "MtxFastLine"); }
    }

    /// <summary>Editor of an MtxGridSeries.</summary>
    public class MtxGridSeriesEditor : Form
    {
        public MtxGridSeriesEditor(Series series) { PropertyEditorForm.Build(this, series, "MtxGridSeries"); }
    }
}
