using System.ComponentModel;
using System.Drawing;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Zalveria.Math.Single;
using Zalveria.Stats.Single.Units;

namespace Zalveria.Stats.Tee
{
    /// <summary>
    /// Box-and-whisker plot of the series' values at Position: a box from the lower to the upper
    /// quartile (Statistics.Percentile) with a line at the median, whiskers to the furthest values
    /// inside the inner fences (1.5 interquartile ranges beyond the box), and a pointer at each value
    /// outside them, twice as large beyond the outer fences. The outer fences lie 3 interquartile
    /// ranges beyond the box, unless UseCustomValues is set: then OuterFence1 and OuterFence3 keep the
    /// values given. Vertical, unless a subclass calls SetHorizontal and clears ivertical.
    /// </summary>
    public class CustomBoxPlot : Points
    {
        internal bool ivertical = true;
        private double position;
        private bool usecustomvalues;
        private double outerfence1;
        private double outerfence3;

        public CustomBoxPlot(Chart c) : base(c)
        {
        } // constructor

        [DefaultValue(0.0), Description("Specifies the position of the box plot.")]
        public double Position
        {
            get { return this.position; }
            set { this.SetDoubleProperty(ref this.position, value); }
        } // Position

        [DefaultValue(false), Description("If true, OuterFence1 and OuterFence3 keep the values given.")]
        public bool UseCustomValues
        {
            get { return this.usecustomvalues; }
            set { this.SetBooleanProperty(ref this.usecustomvalues, value); }
        } // UseCustomValues

        [Description("Lower outer fence.")]
        public double OuterFence1
        {
            get
            {
                if (this.usecustomvalues) return this.outerfence1;
                double q1, median, q3;
                this.Quartiles(out q1, out median, out q3);
                return q1 - 3 * (q3 - q1);
            }
            set { this.SetDoubleProperty(ref this.outerfence1, value); }
        } // OuterFence1

        [Description("Upper outer fence.")]
        public double OuterFence3
        {
            get
            {
                if (this.usecustomvalues) return this.outerfence3;
                double q1, median, q3;
                this.Quartiles(out q1, out median, out q3);
                return q3 + 3 * (q3 - q1);
            }
            set { this.SetDoubleProperty(ref this.outerfence3, value); }
        } // OuterFence3

        private void Quartiles(out double q1, out double median, out double q3)
        {
            TVec data = new TVec();
            data.Size(this.Count);
            data.CopyFromArray(this.mandatory.Value, 0, 0, this.Count);
            float[] p;
            Statistics.Percentile(data, new float[] { 0.25f, 0.5f, 0.75f }, out p);
            q1 = p[0];
            median = p[1];
            q3 = p[2];
        } // Quartiles

        /// <summary>Pixel of a value along the value axis.</summary>
        private int ValuePos(double value)
        {
            return this.ivertical ? this.CalcYPosValue(value) : this.CalcXPosValue(value);
        } // ValuePos

        /// <summary>Line between two values at the position.</summary>
        private void ValueLine(Graphics3D g, double from, double to)
        {
            int p = this.ivertical ? this.CalcXPosValue(this.position) : this.CalcYPosValue(this.position);
            if (this.ivertical) g.VerticalLine(p, this.ValuePos(from), this.ValuePos(to));
            else g.HorizontalLine(this.ValuePos(from), this.ValuePos(to), p);
        } // ValueLine

        /// <summary>Line across the box (half width w) at a value.</summary>
        private void CrossLine(Graphics3D g, double value, int w)
        {
            int p = this.ivertical ? this.CalcXPosValue(this.position) : this.CalcYPosValue(this.position);
            if (this.ivertical) g.HorizontalLine(p - w, p + w, this.ValuePos(value));
            else g.VerticalLine(this.ValuePos(value), p - w, p + w);
        } // CrossLine

        public override void Draw()
        {
            double q1, median, q3;
            this.Quartiles(out q1, out median, out q3);
            double iqr = q3 - q1, inner1 = q1 - 1.5 * iqr, inner3 = q3 + 1.5 * iqr;
            double outer1 = this.OuterFence1, outer3 = this.OuterFence3;
            // The whiskers end at the furthest values that lie inside the inner fences.
            double low = q1, high = q3;
            for (int i = 0; i < this.Count; i++)
            {
                double v = this.mandatory[i];
                if (v >= inner1 && v < low) low = v;
                if (v <= inner3 && v > high) high = v;
            }

            Graphics3D g = this.Chart.Graphics3D;
            const int w = 15;
            int p = this.ivertical ? this.CalcXPosValue(this.position) : this.CalcYPosValue(this.position);
            int a = this.ValuePos(q1), b = this.ValuePos(q3);
            g.Pen = this.LinePen;
            g.Brush = this.Pointer.Brush;
            g.Rectangle(this.ivertical
                ? Rectangle.FromLTRB(p - w, System.Math.Min(a, b), p + w, System.Math.Max(a, b))
                : Rectangle.FromLTRB(System.Math.Min(a, b), p - w, System.Math.Max(a, b), p + w));
            this.CrossLine(g, median, w);
            this.ValueLine(g, q3, high);
            this.ValueLine(g, q1, low);
            this.CrossLine(g, high, w / 2);
            this.CrossLine(g, low, w / 2);

            for (int i = 0; i < this.Count; i++)
            {
                double v = this.mandatory[i];
                if (v >= low && v <= high) continue;
                int size = (v < outer1 || v > outer3) ? 2 : 1;
                int x = this.ivertical ? p : this.ValuePos(v), y = this.ivertical ? this.ValuePos(v) : p;
                this.Pointer.Draw(g, false, x, y, size * this.Pointer.HorizSize, size * this.Pointer.VertSize, this.ValueColor(i), this.Pointer.Style);
            }
        } // Draw
    } // class
} // namespace
