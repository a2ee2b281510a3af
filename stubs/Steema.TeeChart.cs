// Stand-in for the charting library Steema.TeeChart (TeeChart for .NET), which is not to be had here.
// It holds the members that the project's chart code calls (001/002 Zalveria.Math.Tee, 006
// Zalveria.Stats.Tee; 005 Zalveria.Signal.Tee): the TChart control and its Chart model (series, axes,
// titles, legend, panel, walls, zoom, tools), series that keep their data in ValueLists, and a plain
// 2D Graphics3D that draws through System.Drawing. A paint of the control, or Chart.Draw/Bitmap, lays
// out the axes from the series' Min/Max values, gives the tools a BeforeDrawAxes chart event, runs for
// each series that has values its DoBeforeDrawChart, Draw (its DrawValue per visible point), marks
// (text from GetSeriesMark) and DoAfterDrawValues, draws the legend, and gives the tools an AfterDraw
// event. Mouse down/move/up on the control go to the active tools. Depth (z) is ignored. The
// registries of series and tool types (Utils) only record what is registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
    /// <summary>
    /// Draws each chart flat in a fixed layout: 60 pixels on the left, 44 below, 14 or 30 above,
    /// and 130 on the right when a legend is shown. TeeChart instead can project a 3D view and
    /// measures its titles and labels to size the plot area. Many properties here are only stored
    /// for callers to set, and nothing ever draws or reads them.
    /// </summary>
    public class Aspect { public bool View3D { get; set; } }

    /// <summary>Font, frame and fill of a text element.</summary>
    public class TextShape
    {
        public ChartFont Font { get; } = new ChartFont();
        public Shadow Shadow { get; } = new Shadow();
        public ChartPen Pen { get; } = new ChartPen(null);
        public ChartBrush Brush { get; } = new ChartBrush();
        public bool Visible { get; set; } = true;
    }

    public class Title : TextShape
    {
        public string[] Lines { get; set; } = new string[0];
        public string Text { get { return string.Join("\n", Lines); } set { Lines = (value ?? "").Split('\n'); } }
    }

    public class AxisTitle : Title
    {
        public string Caption { get { return Text; } set { Text = value; } }
        public int CustomSize { get; set; }
    }

    public enum AxisLabelStyle { Auto }

    public class AxisLabels : TextShape
    {
        public int Separation { get; set; } = 10;
        public AxisLabelStyle Style { get; set; }
        public string ValueFormat { get; set; } = "#,##0.###";
    }

    public class Legend : TextShape { public Title Title { get; } = new Title(); }

    public class Panel : TextShape
    {
        public Color Color { get { return Brush.Color; } set { Brush.Color = value; } }
    }

    public class Wall : TextShape { public bool AutoHide { get; set; } }

    public class Walls
    {
        public Wall Back { get; } = new Wall();
        public Wall Bottom { get; } = new Wall();
        public Wall Left { get; } = new Wall();
        public Wall Right { get; } = new Wall();
    }

    /// <summary>
    /// Zoomed is only a flag in this stub, and a mouse drag never zooms the chart, whereas TeeChart
    /// zooms on a drag by default.
    /// </summary>
    public class Zoom
    {
        public ChartBrush Brush { get; } = new ChartBrush();
        public bool Zoomed { get; set; }
    }

    public enum MouseEventKinds { Down, Move, Up }

    /// <summary>Registries of the series and tool types a chart editor offers (the editor forms are not kept).</summary>
    public static class Utils
    {
        public static readonly List<Type> SeriesTypesOf = new List<Type>();
        public static readonly List<Type> ToolTypesOf = new List<Type>();

        /// <summary>
        /// Keeps only the series type and ignores the editor type and the gallery page and count,
        /// which TeeChart uses to place the series in its gallery and link it to its editor.
        /// </summary>
        public static void RegisterSeries(Type seriesType, Type editorType, int galleryPage, int galleryCount) { SeriesTypesOf.Add(seriesType); }

        /// <summary>
        /// The editor type is ignored here as well; TeeChart ties the tool to that editor.
        /// </summary>
        public static void RegisterTool(Type tool, Type editor) { ToolTypesOf.Add(tool); }
    }

    public enum LegendTextStyles { Plain }

    /// <summary>Gallery texts.</summary>
    public static class Texts
    {
        public static readonly string Marks = "Marks";
        public static readonly string Dotted = "Dotted";
        public static readonly string None = "(none)";
    }

    public class Axes
    {
        public Axis Left { get; }
        public Axis Right { get; }
        public Axis Top { get; }
        public Axis Bottom { get; }
        public Axis Depth { get; }
        public Axis DepthTop { get; }

        internal Axes(Chart c)
        {
            Left = new Axis(c, false); Right = new Axis(c, false); Top = new Axis(c, true);
            Bottom = new Axis(c, true); Depth = new Axis(c, false); DepthTop = new Axis(c, false);
        }
    }

    /// <summary>
    /// Maps values to pixels between IStartPos and IEndPos (left to right, or bottom to top for a
    /// vertical axis) over Minimum..Maximum; an automatic end is taken from the axis' series.
    /// </summary>
    public class Axis
    {
        private readonly Chart chart;

        internal Axis(Chart c, bool horizontal) { chart = c; Horizontal = horizontal; }

        public bool Horizontal { get; }
        public bool Automatic
        {
            get { return AutomaticMinimum && AutomaticMaximum; }
            set { AutomaticMinimum = AutomaticMaximum = value; }
        }
        public bool AutomaticMinimum { get; set; } = true;
        public bool AutomaticMaximum { get; set; } = true;
        public bool AutoHide { get; set; }
        /// <summary>
        /// No grid lines are drawn from this pen in this stub, unlike TeeChart, which draws the
        /// axis grid.
        /// </summary>
        public ChartPen Grid { get; } = new ChartPen(null);
        public ChartPen MinorTicks { get; } = new ChartPen(null);
        /// <summary>
        /// Never read in this stub: labels always sit at the quarters of the range (see DrawAxis),
        /// whereas TeeChart spaces its labels by Increment when one is set.
        /// </summary>
        public double Increment { get; set; }
        public bool Inverted { get; set; }
        public bool Logarithmic { get; set; }
        public bool OtherSide { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public int IStartPos { get; set; }
        public int IEndPos { get; set; }
        public AxisLabels Labels { get; } = new AxisLabels();
        public Shadow Shadow { get; } = new Shadow();
        public AxisTitle Title { get; } = new AxisTitle();

        public void SetMinMax(double min, double max)
        {
            Automatic = false;
            Minimum = min;
            Maximum = max;
            chart.Invalidate();
        }

        private double Scaled(double v) { return Logarithmic ? System.Math.Log10(v) : v; }

        /// <summary>Pixel position of a value.</summary>
        public int CalcPosValue(double value)
        {
            double lo = Scaled(Minimum), hi = Scaled(Maximum);
            double f = hi == lo ? 0.5 : (Scaled(value) - lo) / (hi - lo);
            if (Horizontal == Inverted) f = 1 - f;
            double p = IStartPos + f * (IEndPos - IStartPos);
            return (int)System.Math.Round(System.Math.Max(-1e7, System.Math.Min(1e7, p)));
        }

        /// <summary>Value at a pixel position.</summary>
        public double CalcPosPoint(int position)
        {
            double f = IEndPos == IStartPos ? 0 : (position - IStartPos) / (double)(IEndPos - IStartPos);
            if (Horizontal == Inverted) f = 1 - f;
            double lo = Scaled(Minimum), hi = Scaled(Maximum), v = lo + f * (hi - lo);
            return Logarithmic ? System.Math.Pow(10, v) : v;
        }

        /// <summary>The range of the axis' series (min > max when none has values).</summary>
        public void CalcMinMax(ref double min, ref double max)
        {
            min = double.MaxValue; max = double.MinValue;
            foreach (Series s in chart.Series)
            {
                if (s.Count == 0 || (Horizontal ? s.GetHorizAxis : s.GetVertAxis) != this) continue;
                min = System.Math.Min(min, Horizontal ? s.MinXValue() : s.MinYValue());
                max = System.Math.Max(max, Horizontal ? s.MaxXValue() : s.MaxYValue());
            }
        }

        /// <summary>Takes the automatic ends from the series.</summary>
        public void AdjustMaxMin()
        {
            double min = 0, max = 0;
            CalcMinMax(ref min, ref max);
            if (min > max) return;
            if (min == max) { min -= 1; max += 1; }
            if (AutomaticMinimum) Minimum = min;
            if (AutomaticMaximum) Maximum = max;
        }

        internal void DrawAxis(Graphics3D g, Rectangle r)
        {
            g.Pen = new ChartPen(null);
            g.Font = Labels.Font;
            // Always five labels, at Minimum, Maximum and the quarters between them, not at the
            // round steps TeeChart picks, so a range of 0..10 is labelled 0, 2.5, 5, 7.5 and 10.
            for (int k = 0; k <= 4; k++)
            {
                double v = Minimum + k * (Maximum - Minimum) / 4;
                // Labels.ValueFormat is not used here, as it is in TeeChart; the general format
                // keeps four significant digits, so 0.123456 shows as 0.1235.
                string s = v.ToString("G4");
                int p = CalcPosValue(v);
                if (Horizontal) g.TextOut(p - g.TextWidth(s) / 2, r.Bottom + 4, s);
                else g.TextOut(r.Left - g.TextWidth(s) - 4, p - g.TextHeight(s) / 2, s);
            }
            g.Font = Title.Font;
            // The title of a vertical axis is written unrotated above the plot area, where
            // TeeChart turns it to run along the axis.
            if (Horizontal) { g.HorizontalLine(r.Left, r.Right, r.Bottom); g.TextOut((r.Left + r.Right - g.TextWidth(Title.Text)) / 2, r.Bottom + 20, Title.Text); }
            else { g.VerticalLine(r.Left, r.Top, r.Bottom); g.TextOut(2, r.Top - 16, Title.Text); }
        }
    }

    /// <summary>
    /// Gives Chart its member Chart, the chart itself (callers write series.Chart.Chart): C# lets a
    /// class inherit a member named like the class, not declare one.
    /// </summary>
    public abstract class ChartBase
    {
        public Chart Chart { get { return (Chart)this; } }
    }

    /// <summary>The chart model: its parts, series and the drawing of all of them.</summary>
    public class Chart : ChartBase
    {
        private static readonly Color[] palette = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Teal, Color.Fuchsia, Color.Gray, Color.Navy };
        private readonly Control parent;

        public Chart() : this(null) { }

        internal Chart(Control parent)
        {
            this.parent = parent;
            Axes = new Axes(this);
            Series = new SeriesCollection(this);
            Tools = new ToolsCollection(this);
            Graphics3D = new Graphics3D();
        }

        private bool drawing;

        public Aspect Aspect { get; } = new Aspect();
        public bool AutoRepaint { get; set; } = true;
        public Axes Axes { get; }
        public Rectangle ChartRect { get; private set; }
        public Graphics3D Graphics3D { get; }
        public Title Header { get; } = new Title();
        public Title Footer { get; } = new Title();
        public Title SubHeader { get; } = new Title();
        public Title SubFooter { get; } = new Title();
        public Legend Legend { get; } = new Legend();
        public Panel Panel { get; } = new Panel();
        public Walls Walls { get; } = new Walls();
        public Zoom Zoom { get; } = new Zoom();
        public SeriesCollection Series { get; }
        public ToolsCollection Tools { get; }
        public int Width { get; set; } = 400;
        public int Height { get; set; } = 250;

        internal Color NextColor() { return palette[(Series.Count - 1) % palette.Length]; }

        /// <summary>Repaints the control, unless the chart is being drawn (series filled while drawing).</summary>
        public void Invalidate()
        {
            if (AutoRepaint && !drawing) parent?.Invalidate();
        }

        private void ToolsEvent(EventArgs e)
        {
            foreach (Tool t in Tools.ToArray()) if (t.Active) t.DoChartEvent(e);
        }

        /// <summary>Passes a mouse event of the control to the active tools.</summary>
        internal void DoMouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
        {
            foreach (Tool t in Tools.ToArray()) if (t.Active) t.DoMouseEvent(kind, e, ref c);
        }

        /// <summary>Draws the chart into a new bitmap of the given size.</summary>
        public Bitmap Bitmap(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics gr = Graphics.FromImage(bmp)) Draw(gr, new Rectangle(0, 0, width, height));
            return bmp;
        }

        /// <summary>Lays out the axes from the series and draws panel, axes, series and legend into r.</summary>
        public void Draw(Graphics gr, Rectangle r)
        {
            drawing = true;
            try { DrawChart(gr, r); } finally { drawing = false; }
        }

        private void DrawChart(Graphics gr, Rectangle r)
        {
            Graphics3D g = Graphics3D;
            g.G = gr;
            foreach (Series s in Series) { s.CalcZOrder(); if (s.Count > 0) s.DoBeforeDrawChart(); }
            bool legend = Legend.Visible && Series.Count > 0;
            int top = r.Top + (Header.Text.Trim().Length > 0 ? 30 : 14);
            ChartRect = Rectangle.FromLTRB(r.Left + 60, top, r.Right - (legend ? 130 : 20), r.Bottom - 44);
            int left = 0, right = 0, up = 0, down = 0;
            foreach (Series s in Series)
            {
                int l = 0, rr = 0, t = 0, b = 0;
                s.CalcHorizMargins(ref l, ref rr);
                s.CalcVerticalMargins(ref t, ref b);
                left = System.Math.Max(left, l); right = System.Math.Max(right, rr); up = System.Math.Max(up, t); down = System.Math.Max(down, b);
            }
            foreach (Axis a in new[] { Axes.Bottom, Axes.Top })
            { a.AdjustMaxMin(); a.IStartPos = ChartRect.Left + left; a.IEndPos = ChartRect.Right - right; }
            foreach (Axis a in new[] { Axes.Left, Axes.Right })
            { a.AdjustMaxMin(); a.IStartPos = ChartRect.Top + up; a.IEndPos = ChartRect.Bottom - down; }
            ToolsEvent(new BeforeDrawAxesEventArgs());

            g.Brush = Panel.Brush;
            g.Pen = new ChartPen(null) { Visible = false };
            g.Rectangle(r);
            g.Font = Header.Font;
            g.TextOut((r.Left + r.Right - g.TextWidth(Header.Text)) / 2, r.Top + 6, Header.Text);
            // Only the bottom and left axes are drawn. Right and Top get their positions but are
            // never drawn, and Footer, SubHeader, SubFooter and Walls are not drawn at all, though
            // TeeChart draws each of them when visible.
            Axes.Bottom.DrawAxis(g, ChartRect);
            Axes.Left.DrawAxis(g, ChartRect);
            foreach (Series s in Series)
            {
                g.ClipRectangle(ChartRect);
                s.DrawSeries();
                g.UnClip();
            }
            if (legend) DrawLegend(g, Rectangle.FromLTRB(ChartRect.Right + 10, ChartRect.Top, r.Right - 4, ChartRect.Bottom));
            ToolsEvent(new AfterDrawEventArgs());
        }

        /// <summary>The values of a single series (with its legend hooks), else one line per series.</summary>
        private void DrawLegend(Graphics3D g, Rectangle r)
        {
            List<Series> shown = new List<Series>();
            foreach (Series s in Series) if (s.ShowInLegend) shown.Add(s);
            int y = r.Top, n = shown.Count == 1 ? shown[0].CountLegendItems() : shown.Count;
            g.Font = Legend.Font;
            for (int i = 0; i < n && y + 14 <= r.Bottom; i++, y += 14)
            {
                Series s = shown.Count == 1 ? shown[0] : shown[i];
                int index = shown.Count == 1 ? i : -1;
                string text = index < 0 ? (s.Title ?? "Series" + Series.IndexOf(s)) : s.LegendString(i, LegendTextStyles.Plain);
                s.DrawLegendShape(g, index, new Rectangle(r.Left, y + 2, 16, 9));
                g.TextOut(r.Left + 20, y, text);
            }
        }
    }

    /// <summary>The chart control: a paint draws its Chart into the client area.</summary>
    public class TChart : Control
    {
        public TChart()
        {
            Chart = new Chart(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public TChart(object instance) : this() { }

        public Chart Chart { get; }
        public Aspect Aspect { get { return Chart.Aspect; } }
        public Axes Axes { get { return Chart.Axes; } }
        public Title Header { get { return Chart.Header; } }
        public Title Footer { get { return Chart.Footer; } }
        public Title SubHeader { get { return Chart.SubHeader; } }
        public Title SubFooter { get { return Chart.SubFooter; } }
        public Legend Legend { get { return Chart.Legend; } }
        public Panel Panel { get { return Chart.Panel; } }
        public Walls Walls { get { return Chart.Walls; } }
        public Zoom Zoom { get { return Chart.Zoom; } }
        public SeriesCollection Series { get { return Chart.Series; } }
        public ToolsCollection Tools { get { return Chart.Tools; } }

        private void ToolsMouse(MouseEventKinds kind, MouseEventArgs e)
        {
            Cursor c = Cursor;
            Chart.DoMouseEvent(kind, e, ref c);
            Cursor = c;
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); ToolsMouse(MouseEventKinds.Down, e); }

        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); ToolsMouse(MouseEventKinds.Move, e); }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); ToolsMouse(MouseEventKinds.Up, e); }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Chart.Width = ClientSize.Width;
            Chart.Height = ClientSize.Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Chart.Draw(e.Graphics, ClientRectangle);
        }
    }
}

namespace Steema.TeeChart.Drawing
{
    public class Shadow { public bool Visible { get; set; } }

    public class ChartPen
    {
        public ChartPen(Chart c) { Chart = c; }

        public Chart Chart { get; set; }
        public Color Color { get; set; } = Color.Black;
        public int Width { get; set; } = 1;
        public DashStyle Style { get; set; } = DashStyle.Solid;
        public bool Visible { get; set; } = true;
        /// <summary>0 (opaque) to 100 (invisible).</summary>
        public int Transparency { get; set; }
        public double ZPosition { get; set; }

        /// <summary>A new System.Drawing pen with these settings.</summary>
        public Pen DrawingPen
        {
            get { return new Pen(Color.FromArgb(255 * (100 - Transparency) / 100, Color), Width) { DashStyle = Style }; }
        }
    }

    public class ChartBrush
    {
        public Color Color { get; set; } = Color.White;
        public bool Visible { get; set; } = true;
        public bool Solid { get; set; } = true;
    }

    public class ChartFont
    {
        public string Name { get; set; } = FontFamily.GenericSansSerif.Name;
        public int Size { get; set; } = 8;
        public bool Bold { get; set; }
        public Color Color { get; set; } = Color.Black;
        public Shadow Shadow { get; } = new Shadow();

        /// <summary>A new System.Drawing font with these settings.</summary>
        public Font DrawingFont { get { return new Font(Name, Size, Bold ? FontStyle.Bold : FontStyle.Regular); } }
    }

    /// <summary>Drawing surface of a chart: Pen, Brush and Font are the current tools (by reference).</summary>
    public class Graphics3D
    {
        internal Graphics G;
        private Point current;

        public ChartPen Pen { get; set; } = new ChartPen(null);
        public ChartBrush Brush { get; set; } = new ChartBrush();
        public ChartFont Font { get; set; } = new ChartFont();

        public SmoothingMode SmoothingMode
        {
            get { return G.SmoothingMode; }
            set { G.SmoothingMode = value; }
        }

        private void DrawLine(Point a, Point b)
        {
            if (Pen.Visible) using (Pen p = Pen.DrawingPen) G.DrawLine(p, a, b);
        }

        public void Polyline(Point[] points)
        {
            if (Pen.Visible && points.Length > 1) using (Pen p = Pen.DrawingPen) G.DrawLines(p, points);
        }

        public void Line(Point p0, Point p1) { DrawLine(p0, p1); }

        public void Line(Point p0, Point p1, int z) { DrawLine(p0, p1); }

        public void HorizontalLine(int left, int right, int y) { DrawLine(new Point(left, y), new Point(right, y)); }

        public void HorizontalLine(int left, int right, int y, int z) { HorizontalLine(left, right, y); }

        public void VerticalLine(int x, int top, int bottom) { DrawLine(new Point(x, top), new Point(x, bottom)); }

        public void VerticalLine(int x, int top, int bottom, int z) { VerticalLine(x, top, bottom); }

        public void MoveTo(Point p, int z) { current = p; }

        public void LineTo(Point p, int z) { DrawLine(current, p); current = p; }

        /// <summary>Fills r with the Brush and frames it with the Pen.</summary>
        public void Rectangle(Rectangle r)
        {
            if (Brush.Visible) using (SolidBrush b = new SolidBrush(Brush.Color)) G.FillRectangle(b, r);
            if (Pen.Visible) using (Pen p = Pen.DrawingPen) G.DrawRectangle(p, r);
        }

        /// <summary>Fills the polygon with the Brush and frames it with the Pen.</summary>
        public void Polygon(Point[] p)
        {
            if (Brush.Visible) using (SolidBrush b = new SolidBrush(Brush.Color)) G.FillPolygon(b, p);
            if (Pen.Visible) using (Pen pen = Pen.DrawingPen) G.DrawPolygon(pen, p);
        }

        /// <summary>A line from p0 to p1 with a head at p1, headWidth across and headHeight long.</summary>
        public void Arrow(bool filled, Point p0, Point p1, int headWidth, int headHeight, int z)
        {
            DrawLine(p0, p1);
            double dx = p1.X - p0.X, dy = p1.Y - p0.Y, len = System.Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) return;
            dx /= len; dy /= len;
            double bx = p1.X - dx * headHeight, by = p1.Y - dy * headHeight, w = headWidth / 2.0;
            Point[] head = { p1, new Point((int)(bx - dy * w), (int)(by + dx * w)), new Point((int)(bx + dy * w), (int)(by - dx * w)) };
            if (filled && Brush.Visible) using (SolidBrush b = new SolidBrush(Brush.Color)) G.FillPolygon(b, head);
            if (Pen.Visible) using (Pen p = Pen.DrawingPen) G.DrawPolygon(p, head);
        }

        public void TextOut(int x, int y, string text)
        {
            using (Font f = Font.DrawingFont)
            using (SolidBrush b = new SolidBrush(Font.Color)) G.DrawString(text, f, b, x, y);
        }

        public void TextOut(int x, int y, int z, string text) { TextOut(x, y, text); }

        public int TextWidth(string text)
        {
            using (Font f = Font.DrawingFont) return (int)System.Math.Ceiling(G.MeasureString(text, f).Width);
        }

        public int TextHeight(string text)
        {
            using (Font f = Font.DrawingFont) return (int)System.Math.Ceiling(G.MeasureString(text, f).Height);
        }

        public void ClipRectangle(Rectangle r) { G.SetClip(r); }

        public void UnClip() { G.ResetClip(); }

        /// <summary>
        /// Returns the point unchanged for any z, while TeeChart offsets it by depth when the chart
        /// is viewed in 3D; the other overloads that take z drop it the same way.
        /// </summary>
        public Point Calculate3DPosition(Point p, int z) { return p; }

        public Point Calculate3DPosition(int x, int y, int z) { return new Point(x, y); }

        /// <summary>Images are drawn cell by cell, without smoothing between pixels.</summary>
        public void PrepareDrawImage()
        {
            G.InterpolationMode = InterpolationMode.NearestNeighbor;
            G.PixelOffsetMode = PixelOffsetMode.Half;
        }

        /// <summary>
        /// The transparent flag is ignored and the image is drawn as it is, while TeeChart uses the
        /// flag to draw the image with transparency.
        /// </summary>
        public void Draw(Rectangle r, Image image, bool transparent) { G.DrawImage(image, r); }

        public void Draw(int x, int y, Image image) { G.DrawImageUnscaled(image, x, y); }
    }
}

namespace Steema.TeeChart.Styles
{
    public enum ValueListOrder { None, Ascending }

    public enum TreatNullsStyle { DontPaint }

    public enum PointerStyles { Rectangle }

    /// <summary>One list of values of a series: Value holds at least Count items.</summary>
    public class ValueList
    {
        private double[] value = new double[0];

        public ValueList(string name) { Name = name; }

        public string Name { get; set; }
        public int Count { get; set; }
        public ValueListOrder Order { get; set; }
        public double[] Value { get { return value; } set { this.value = value; } }
        public double this[int index] { get { return value[index]; } set { this.value[index] = value; } }

        public double Minimum
        {
            get { double m = Count > 0 ? value[0] : 0; for (int i = 1; i < Count; i++) m = System.Math.Min(m, value[i]); return m; }
        }

        public double Maximum
        {
            get { double m = Count > 0 ? value[0] : 0; for (int i = 1; i < Count; i++) m = System.Math.Max(m, value[i]); return m; }
        }

        internal void Add(double v)
        {
            if (Count >= value.Length) Array.Resize(ref value, System.Math.Max(16, 2 * Count));
            value[Count++] = v;
        }

        public void Clear() { Count = 0; }
    }

    /// <summary>Colours of single values; Color.Empty where none was given.</summary>
    public class ColorList
    {
        private readonly List<Color> colors = new List<Color>();

        public Color this[int index]
        {
            get { return index < colors.Count ? colors[index] : Color.Empty; }
            set { while (colors.Count <= index) colors.Add(Color.Empty); colors[index] = value; }
        }

        public void Clear() { colors.Clear(); }
    }

    public class SeriesCollection : IEnumerable<Series>
    {
        private readonly List<Series> list = new List<Series>();
        private readonly Chart chart;

        internal SeriesCollection(Chart c) { chart = c; }

        public int Count { get { return list.Count; } }
        public Series this[int index] { get { return list[index]; } }
        public int IndexOf(Series s) { return list.IndexOf(s); }

        /// <summary>Adds the series once and gives it the chart and, if it has none, a colour.</summary>
        public Series Add(Series s)
        {
            if (!list.Contains(s))
            {
                list.Add(s);
                if (s.Color.IsEmpty) s.Color = chart.NextColor();
            }
            if (s.Chart != chart) s.Chart = chart;
            chart.Invalidate();
            return s;
        }

        public IEnumerator<Series> GetEnumerator() { return list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class SeriesMarks
    {
        public bool Visible { get; set; }
        public int ArrowLength { get; set; } = 8;
        public ChartFont Font { get; } = new ChartFont();
        public MarksCallout Callout { get; } = new MarksCallout();

        public class MarksCallout
        {
            public int Length { get; set; }
            public int Distance { get; set; }
        }

        /// <summary>Where a mark is drawn: its text's top-left corner and the arrow from the point.</summary>
        public class Position
        {
            public Point LeftTop, ArrowFrom, ArrowTo;
        }
    }

    /// <summary>The text of a series' mark at ValueIndex, which a GetSeriesMark handler may change.</summary>
    public class GetSeriesMarkEventArgs : EventArgs
    {
        public GetSeriesMarkEventArgs(int valueIndex, string markText) { ValueIndex = valueIndex; MarkText = markText; }

        public int ValueIndex { get; }
        public string MarkText { get; set; }
    }

    /// <summary>The marker drawn at each point of a series.</summary>
    public class SeriesPointer
    {
        private readonly Series series;

        public SeriesPointer(Chart c, Series s) { Chart = c; series = s; }

        public Chart Chart { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartPen Pen { get; } = new ChartPen(null);
        public int HorizSize { get; set; } = 4;
        public int VertSize { get; set; } = 4;
        public PointerStyles Style { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>Draws the marker at (x, y) in color, or in the series colour when color is Empty.</summary>
        public void Draw(int x, int y, Color color)
        {
            Draw(series.Chart.Graphics3D, false, x, y, HorizSize, VertSize, color.IsEmpty ? series.Color : color, Style);
        }

        public void Draw(Graphics3D g, bool is3D, int x, int y, int horizSize, int vertSize, Color color, PointerStyles style)
        {
            g.Pen = Pen;
            g.Brush = new ChartBrush { Color = color, Visible = Brush.Visible };
            g.Rectangle(System.Drawing.Rectangle.FromLTRB(x - horizSize, y - vertSize, x + horizSize, y + vertSize));
        }
    }

    /// <summary>
    /// A series: X and Y value lists (the mandatory one takes the values of Add(value) and is the
    /// one a horizontal series plots along X), colours, marks, and the hooks the chart calls.
    /// </summary>
    public class Series : Component
    {
        protected internal ValueList vxValues = new ValueList("X") { Order = ValueListOrder.Ascending };
        protected internal ValueList vyValues = new ValueList("Y");
        protected internal ValueList mandatory;
        protected bool calcVisiblePoints = true;
        private Chart chart;
        private Color color = Color.Empty;

        public delegate void SubGalleryEventHandler(string name);

        public delegate void GetSeriesMarkEventHandler(Series series, GetSeriesMarkEventArgs e);

        public event GetSeriesMarkEventHandler GetSeriesMark;

        public Series() : this(null) { }

        public Series(Chart c)
        {
            mandatory = vyValues;
            ValuesLists = new List<ValueList> { vxValues, vyValues };
            if (c != null) SetChart(c);
        }

        public Chart Chart { get { return chart; } set { SetChart(value); } }
        public ValueList XValues { get { return vxValues; } }
        public ValueList YValues { get { return vyValues; } }
        public List<ValueList> ValuesLists { get; }
        public ColorList Colors { get; } = new ColorList();
        public SeriesMarks Marks { get; } = new SeriesMarks();
        public string Title { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public string ValueFormat { get; set; } = "#,##0.###";
        public int StartZ { get; set; }
        public int MiddleZ { get; set; }
        public int ZOrder { get; set; }
        public int Count { get { return mandatory.Count; } }
        public Color Color { get { return color; } set { SetSeriesColor(value); } }
        public virtual string Description { get { return GetType().Name; } }
        public Axis GetHorizAxis { get { return chart?.Axes.Bottom; } }
        public Axis GetVertAxis { get { return chart?.Axes.Left; } }

        protected virtual void SetChart(Chart value)
        {
            chart = value;
            if (value != null) value.Series.Add(this);
        }

        protected virtual void SetSeriesColor(Color value) { color = value; Invalidate(); }

        protected virtual void ModifySeriesColors(Color color) { }

        /// <summary>Plots the values along X (mandatory X values, Y = index by default).</summary>
        public void SetHorizontal()
        {
            mandatory = vxValues;
            vxValues.Order = ValueListOrder.None;
        }

        public bool SameClass(Series s) { return s != null && s.GetType() == GetType(); }

        public int Add(double value) { return mandatory == vyValues ? Add(Count, value) : Add(value, Count); }

        public int Add(double x, double y) { return Add(x, y, null, Color.Empty); }

        public int Add(double x, double y, string text) { return Add(x, y, text, Color.Empty); }

        public int Add(double x, double y, string text, Color color)
        {
            int n = Count;
            vxValues.Add(x);
            vyValues.Add(y);
            foreach (ValueList l in ValuesLists) if (l != vxValues && l != vyValues) l.Add(0);
            if (!color.IsEmpty) Colors[n] = color;
            Invalidate();
            return n;
        }

        public void Clear()
        {
            foreach (ValueList l in ValuesLists) l.Clear();
            Colors.Clear();
            Invalidate();
        }

        public void FillSampleValues(int numValues)
        {
            Clear();
            AddSampleValues(numValues);
        }

        protected internal virtual void AddSampleValues(int numValues)
        {
            Random r = new Random();
            for (int i = 0; i < numValues; i++) Add(i, r.Next(100));
        }

        public virtual void PrepareForGallery(bool IsEnabled) { }

        protected virtual void CreateSubGallery(SubGalleryEventHandler AddSubChart) { }

        public virtual void SetSubGallery(int index) { }

        public void Invalidate() { chart?.Invalidate(); }

        public void Repaint() { chart?.Invalidate(); }

        /// <summary>
        /// Does nothing in this stub; in TeeChart it recalculates the series from its data source
        /// or function.
        /// </summary>
        public void RefreshSeries() { }

        protected void SetBooleanProperty(ref bool variable, bool value) { if (variable != value) { variable = value; Invalidate(); } }

        protected void SetIntegerProperty(ref int variable, int value) { if (variable != value) { variable = value; Invalidate(); } }

        protected void SetDoubleProperty(ref double variable, double value) { if (variable != value) { variable = value; Invalidate(); } }

        protected void SetStringProperty(ref string variable, string value) { if (variable != value) { variable = value; Invalidate(); } }

        public Color ValueColor(int index) { Color c = Colors[index]; return c.IsEmpty ? Color : c; }

        public virtual double MinXValue() { return vxValues.Minimum; }

        public virtual double MaxXValue() { return vxValues.Maximum; }

        public virtual double MinYValue() { return vyValues.Minimum; }

        public virtual double MaxYValue() { return vyValues.Maximum; }

        public int CalcXPosValue(double value) { return GetHorizAxis.CalcPosValue(value); }

        public int CalcYPosValue(double value) { return GetVertAxis.CalcPosValue(value); }

        public int CalcXPos(int index) { return CalcXPosValue(vxValues[index]); }

        public int CalcYPos(int index) { return CalcYPosValue(vyValues[index]); }

        public double XScreenToValue(int x) { return GetHorizAxis.CalcPosPoint(x); }

        public double YScreenToValue(int y) { return GetVertAxis.CalcPosPoint(y); }

        /// <summary>X values are searched for the axis range when they ascend (vertical series).</summary>
        private bool SearchVisible
        {
            get { return calcVisiblePoints && chart != null && mandatory == vyValues && vxValues.Order == ValueListOrder.Ascending; }
        }

        public int FirstVisibleIndex
        {
            get { int i = 0; if (SearchVisible) while (i < Count && vxValues[i] < GetHorizAxis.Minimum) i++; return i; }
        }

        public int LastVisibleIndex
        {
            get { int i = Count - 1; if (SearchVisible) while (i >= 0 && vxValues[i] > GetHorizAxis.Maximum) i--; return i; }
        }

        /// <summary>
        /// Always -1 in this stub, so no point is ever reported as hit, while TeeChart returns the
        /// index of the point under (x, y).
        /// </summary>
        public virtual int Clicked(int x, int y) { return -1; }

        /// <summary>The series' place in the chart's list (its depth slot).</summary>
        protected internal virtual void CalcZOrder() { ZOrder = chart.Series.IndexOf(this); }

        /// <summary>Whether other series share this one's depth slot: never in this 2D chart.</summary>
        protected virtual bool MoreSameZOrder() { return false; }

        protected internal virtual void CalcHorizMargins(ref int leftMargin, ref int rightMargin) { }

        protected internal virtual void CalcVerticalMargins(ref int topMargin, ref int bottomMargin) { }

        protected internal virtual void DoBeforeDrawChart() { }

        protected internal virtual void DoAfterDrawValues() { }

        /// <summary>Draws the visible values one by one.</summary>
        public virtual void Draw()
        {
            for (int i = FirstVisibleIndex; i <= LastVisibleIndex; i++) DrawValue(i);
        }

        public virtual void DrawValue(int valueIndex) { }

        internal void DrawSeries()
        {
            if (Count == 0) return;
            Draw();
            if (Marks.Visible)
                for (int i = FirstVisibleIndex; i <= LastVisibleIndex; i++)
                {
                    string st = mandatory[i].ToString(ValueFormat);
                    if (GetSeriesMark != null)
                    {
                        GetSeriesMarkEventArgs e = new GetSeriesMarkEventArgs(i, st);
                        GetSeriesMark(this, e);
                        st = e.MarkText;
                    }
                    SeriesMarks.Position p = new SeriesMarks.Position();
                    p.ArrowFrom = new Point(CalcXPos(i), CalcYPos(i));
                    p.ArrowTo = new Point(p.ArrowFrom.X, p.ArrowFrom.Y - Marks.ArrowLength);
                    chart.Graphics3D.Font = Marks.Font;
                    p.LeftTop = new Point(p.ArrowTo.X - chart.Graphics3D.TextWidth(st) / 2, p.ArrowTo.Y - chart.Graphics3D.TextHeight(st));
                    DrawMark(i, st, p);
                }
            DoAfterDrawValues();
        }

        /// <summary>
        /// Draws only the arrow line and the text; the frame and background that TeeChart gives its
        /// marks, and the Callout settings, are not drawn here.
        /// </summary>
        protected internal virtual void DrawMark(int valueIndex, string st, SeriesMarks.Position aPosition)
        {
            Graphics3D g = chart.Graphics3D;
            g.Pen = new ChartPen(chart);
            g.Line(aPosition.ArrowFrom, aPosition.ArrowTo);
            g.Font = Marks.Font;
            g.TextOut(aPosition.LeftTop.X, aPosition.LeftTop.Y, st);
        }

        protected internal virtual int CountLegendItems() { return Count; }

        protected internal virtual Color LegendItemColor(int index) { return ValueColor(index); }

        public virtual string LegendString(int legendIndex, LegendTextStyles legendTextStyle) { return mandatory[legendIndex].ToString(ValueFormat); }

        /// <summary>A box in the value's colour (the series colour for valueIndex -1).</summary>
        protected internal virtual void DrawLegendShape(Graphics3D g, int valueIndex, Rectangle rect)
        {
            g.Pen = new ChartPen(chart);
            g.Brush = new ChartBrush { Color = valueIndex < 0 ? Color : LegendItemColor(valueIndex) };
            g.Rectangle(rect);
        }
    }

    /// <summary>A series drawn with a line pen, which follows the series colour.</summary>
    public class BaseLine : Series
    {
        public BaseLine(Chart c) : base(c) { }

        public ChartPen LinePen { get; } = new ChartPen(null);
        public bool AllowSinglePoint { get; set; } = true;
        public bool DrawBetweenPoints { get; set; }
        public TreatNullsStyle TreatNulls { get; set; }

        protected override void SetSeriesColor(Color value)
        {
            base.SetSeriesColor(value);
            LinePen.Color = value;
        }
    }

    /// <summary>One polyline through the visible points (and one point beyond each end).</summary>
    public class FastLine : BaseLine
    {
        public FastLine(Chart c) : base(c) { }

        public override void Draw()
        {
            int first = System.Math.Max(FirstVisibleIndex - 1, 0), last = System.Math.Min(LastVisibleIndex + 1, Count - 1);
            Point[] p = new Point[System.Math.Max(last - first + 1, 0)];
            for (int i = first; i <= last; i++) p[i - first] = new Point(CalcXPos(i), CalcYPos(i));
            Chart.Graphics3D.Pen = LinePen;
            Chart.Graphics3D.Polyline(p);
        }
    }

    /// <summary>A series with a pointer drawn at each value.</summary>
    public class CustomPoint : BaseLine
    {
        public CustomPoint(Chart c) : base(c) { Pointer = new SeriesPointer(c, this); }

        public SeriesPointer Pointer { get; }

        public override void DrawValue(int valueIndex)
        {
            if (Pointer.Visible) DrawPointer(CalcXPos(valueIndex), CalcYPos(valueIndex), ValueColor(valueIndex), valueIndex);
        }

        public void DrawPointer(int x, int y, Color color, int valueIndex) { Pointer.Draw(x, y, color); }

        /// <summary>The pixel a value's bar or stem starts from: the bottom of the vertical axis.</summary>
        protected virtual int GetOriginPos(int valueIndex) { return GetVertAxis.IEndPos; }
    }

    public class Points : CustomPoint
    {
        public Points(Chart c) : base(c) { }
    }

    /// <summary>Points joined by lines in the line pen.</summary>
    public class Line : CustomPoint
    {
        public Line(Chart c) : base(c) { }

        /// <summary>
        /// Never read in this stub: every segment is drawn with LinePen, whereas TeeChart colours
        /// each segment with its point's colour when this is set.
        /// </summary>
        public bool ColorEachLine { get; set; }

        public override void DrawValue(int valueIndex)
        {
            if (valueIndex > 0)
            {
                Chart.Graphics3D.Pen = LinePen;
                Chart.Graphics3D.Line(new Point(CalcXPos(valueIndex - 1), CalcYPos(valueIndex - 1)), new Point(CalcXPos(valueIndex), CalcYPos(valueIndex)));
            }
            base.DrawValue(valueIndex);
        }
    }

    /// <summary>A vertical bar from the low to the high value at each X.</summary>
    public class HighLow : Series
    {
        public HighLow(Chart c) : base(c)
        {
            vyValues.Name = "High";
            ValuesLists.Add(LowValues);
        }

        public ValueList HighValues { get { return vyValues; } }
        public ValueList LowValues { get; } = new ValueList("Low");
        public ChartPen Pen { get; } = new ChartPen(null);
        public ChartPen HighPen { get; } = new ChartPen(null);
        public ChartPen LowPen { get; } = new ChartPen(null);
        /// <summary>Fill between the high and low values; Color.Empty until a colour is given.</summary>
        public ChartBrush HighBrush { get; } = new ChartBrush { Color = Color.Empty };

        protected override void SetSeriesColor(Color value)
        {
            base.SetSeriesColor(value);
            Pen.Color = HighPen.Color = LowPen.Color = value;
        }

        public override double MinYValue() { return System.Math.Min(HighValues.Minimum, LowValues.Minimum); }

        public override double MaxYValue() { return System.Math.Max(HighValues.Maximum, LowValues.Maximum); }

        public override void DrawValue(int valueIndex)
        {
            Chart.Graphics3D.Pen = Pen;
            Chart.Graphics3D.VerticalLine(CalcXPos(valueIndex), CalcYPosValue(HighValues[valueIndex]), CalcYPosValue(LowValues[valueIndex]));
        }
    }
}

namespace Steema.TeeChart.Tools
{
    /// <summary>
    /// Base of chart tools: made with a chart, a tool joins its Tools; while Active it gets the
    /// chart's drawing events (ChartEvent) and the control's mouse events (MouseEvent).
    /// </summary>
    public class Tool
    {
        private Chart chart;

        public Tool(Chart c) { Chart = c; }

        public Chart Chart
        {
            get { return chart; }
            set { chart = value; if (value != null && value.Tools.IndexOf(this) < 0) value.Tools.Add(this); }
        }

        public bool Active { get; set; } = true;
        public virtual string Description { get { return GetType().Name; } }
        public virtual string Summary { get { return ""; } }

        public void Invalidate() { chart?.Invalidate(); }

        protected virtual void ChartEvent(EventArgs e) { }

        protected virtual void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c) { }

        internal void DoChartEvent(EventArgs e) { ChartEvent(e); }

        internal void DoMouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c) { MouseEvent(kind, e, ref c); }
    }

    /// <summary>A tool working on one series, and on that series' axes.</summary>
    public class ToolSeries : Tool
    {
        protected Series iSeries;

        public ToolSeries(Chart c) : base(c) { }

        public Series Series { get { return iSeries; } set { iSeries = value; Invalidate(); } }
        public Axis GetHorizAxis { get { return iSeries != null ? iSeries.GetHorizAxis : Chart.Axes.Bottom; } }
        public Axis GetVertAxis { get { return iSeries != null ? iSeries.GetVertAxis : Chart.Axes.Left; } }
    }

    /// <summary>A tool working on one axis.</summary>
    public class ToolAxis : Tool
    {
        public ToolAxis(Chart c) : base(c) { }

        public Axis Axis { get; set; }
    }

    public class ToolsCollection
    {
        private readonly List<Tool> list = new List<Tool>();
        private readonly Chart chart;

        internal ToolsCollection(Chart c) { chart = c; }

        public int Count { get { return list.Count; } }
        public Tool this[int index] { get { return list[index]; } }
        internal int IndexOf(Tool t) { return list.IndexOf(t); }
        internal Tool[] ToArray() { return list.ToArray(); }

        /// <summary>Adds the tool and makes the chart its chart.</summary>
        public Tool Add(Tool t)
        {
            list.Add(t);
            if (t.Chart != chart) t.Chart = chart;
            return t;
        }
    }

    /// <summary>Chart event: the axes are laid out and about to be drawn.</summary>
    public class BeforeDrawAxesEventArgs : EventArgs { }

    /// <summary>Chart event: the chart is drawn.</summary>
    public class AfterDrawEventArgs : EventArgs { }
}

namespace Steema.TeeChart.Editors.Series
{
    /// <summary>Editor form of a HighLow series: the series' properties in a grid.</summary>
    public class HighLow : Form
    {
        public HighLow(Steema.TeeChart.Styles.Series s)
        {
            Text = "HighLow";
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = s });
        }
    }
}
