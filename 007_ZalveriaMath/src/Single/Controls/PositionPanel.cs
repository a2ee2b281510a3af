using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Controls {
  #region TPositionPanel
  /// <summary>
  /// PositionPanel is a panel that displays a slider which can be positioned with the mouse.
  /// </summary>
  [ToolboxBitmap(typeof(PositionPanel), "Images.PositionPanel.bmp"), ToolboxItem(true) ]
  public class PositionPanel : Panel {
    #region Fields
    private bool cancelmouse = false;
    private double sliderRange = 100;
    private double sliderMax = 100;
    private double sliderSpan = 100;
    private int sliderSpanMin = 5;
    private double savedMousePosition;
    private double savedSliderPosition;
    private Color sliderColor = Color.Navy;
    private double sliderMin;
    private double sliderPosition;
    #endregion

    #region Constructor
    /// <summary>
    /// Create an instance of TPositionPanel.
    /// </summary>
    public PositionPanel() : base() {
    }
    #endregion

    #region Rendering
    private void DoRect(Graphics gr, Rectangle r, Pen pen, Color topColor, Color bottomColor) {
      pen.Color = topColor;
      gr.DrawLines(pen,
                   new Point[]{new Point(r.Left, r.Bottom),
                              new Point(r.Left, r.Top),
                              new Point(r.Right, r.Top)});

      pen.Color = bottomColor;
      gr.DrawLines(pen,
                   new Point[]{new Point(r.Left + 1, r.Bottom),
                              new Point(r.Right, r.Bottom),
                              new Point(r.Right, r.Top)});
    }

    private void Frame3D(Graphics gr, Pen pen, ref Rectangle r, Color topColor, Color bottomColor, int width) {
      pen.Width = 1;
      r.Inflate(-1, -1);
      while(width > 0) {
        width--;
        DoRect(gr, r, pen, topColor, bottomColor);
        r.Inflate(-1, -1);
      }
      r.Inflate(1, 1);
    }

    /// <summary>
    /// Re-draws the TPositionPanel.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      Rectangle r         = this.ClientRectangle, r0 = r;
      Color ts0           = SystemColors.ButtonHighlight, bs0 = SystemColors.ButtonShadow;
      Pen p0              = new Pen(this.ForeColor);
      SolidBrush b0       = new SolidBrush(this.BackColor);

      //  Frame the box
      if(BorderStyle != BorderStyle.None) Frame3D(e.Graphics, p0, ref r, ts0, bs0, 1);

      Frame3D(e.Graphics, p0, ref r, this.BackColor, this.BackColor, 1);
      e.Graphics.FillRectangle(b0, r);

      int T = r0.Top, L, R, B = r0.Bottom;
      // The position is mapped from value units to pixels: width 200, range 100, min 0, position
      // 25 gives L = 50. A zero range draws the slider at the left edge.
      L = sliderRange == 0 ? 0 : Convert.ToInt32(r0.Right * (sliderPosition - sliderMin) / sliderRange);
      // Span 10 gives a width of 20 pixels, so R = 70.
      R = L + (sliderRange == 0 ? 0 : Convert.ToInt32(r0.Right * sliderSpan / sliderRange));
      // A slider narrower than SliderSpanMin pixels is widened so it stays visible and clickable.
      if(R - L < sliderSpanMin) R = L + sliderSpanMin;
      // If it runs past the right edge it is pinned there at the minimum width.
      if(R > r0.Right) {
        L = r0.Right - sliderSpanMin;
        R = r0.Right;
      }
      r = new Rectangle(L, T, R - L, B - T);

      if(BorderStyle != BorderStyle.None) Frame3D(e.Graphics, p0, ref r, ts0, bs0, 1);

      Frame3D(e.Graphics, p0, ref r, this.BackColor, this.BackColor, 1);
      b0.Color = SliderColor;
      e.Graphics.FillRectangle(b0, r);

      if(Text != "") {
        b0.Color = ForeColor;
        SizeF SZ = e.Graphics.MeasureString(Text, Font);
        // The text is centred in the whole panel, not in the slider.
        PointF PT = new PointF((r0.Width - SZ.Width) / 2f, (r0.Height - SZ.Height) / 2f);
        e.Graphics.DrawString(Text, Font, b0, PT);
      }
    }
    #endregion

    #region Movement events
    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      // Dragging only happens while Shift is held alone; any other modifier combination does
      // nothing.
      if(!cancelmouse) if(ModifierKeys == Keys.Shift) {
          // e.X is mapped to value units from the left end; only the distance moved counts.
          double Position = sliderRange * e.X / ClientRectangle.Right;
          // A negative saved position marks a press outside the slider, set in OnMouseDown, so the
          // move does nothing.
          if(savedMousePosition >= 0) SliderPosition = savedSliderPosition + Position - savedMousePosition;
        }
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      if(!cancelmouse) if(fSetPosition != null) fSetPosition(this, new EventArgs());
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      if(!cancelmouse) {
        savedMousePosition = -1;
        double Position = sliderMin + sliderRange * e.X / ClientRectangle.Right;
        // One pixel in value units, scaled up to SliderSpanMin pixels so the hit test matches the
        // widened slider drawn in OnPaint.
        double PixelPosition = sliderRange / ClientRectangle.Right;
        PixelPosition *= sliderSpanMin;
        // A click outside the slider jumps it there; a click inside saves both positions so the
        // drag offset is kept.
        if(!Math387.CheckRange((float) sliderPosition, (float) Position, (float) (sliderPosition + System.Math.Max(sliderSpan, PixelPosition)))) SliderPosition = Position;
        else {
          savedMousePosition = Position - sliderMin;
          savedSliderPosition = sliderPosition;
        }
      }
    }

    /// <summary>
    /// If false, it is possible to drag the slider with the mouse.
    /// </summary>
    [DefaultValue(false), Description("If false, it is possible to drag the slider with the mouse.")]
    public bool CancelMouse {
      get { return cancelmouse; }
      set { cancelmouse = value; }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Defines the color of the slider.
    /// </summary>
    [DefaultValue(typeof(Color), "Color.Navy"), Category("Appearance")]
    public Color SliderColor {
      get { return sliderColor; }
      set {
        sliderColor = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Defines the position of the left most edge of the slider.
    /// </summary>
    [Category("Slider"), Description("Defines the position of the left most edge of the slider.")]
    public double SliderPosition {
      get { return sliderPosition; }
      set {
        // Positions are clamped through float, so double precision is lost on every assignment.
        sliderPosition = Math387.EnsureRange((float) sliderMin, (float) value, (float) sliderMax);
        // The span is shrunk so the slider never extends past SliderMax.
        sliderSpan = Math387.EnsureRange(0f, (float) sliderSpan, (float) (sliderMax - sliderPosition));
        if(fChangePosition != null) fChangePosition(this, new EventArgs());
        Invalidate();
      }
    }

    /// <summary>
    /// Slider range, defined as SliderMax - SliderMin.
    /// </summary>
    [DefaultValue(100), Category("Slider"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Description("Slider range, defined as SliderMax - SliderMin.")]
    public double SliderRange {
      get { return sliderRange; }
      set {
        sliderRange = value;
        // Only the max moves here; position and span are not re-clamped against the new range.
        sliderMax = sliderMin + sliderRange;
        Invalidate();
      }
    }

    /// <summary>
    /// Defines the span of the slider.
    /// </summary>
    [DefaultValue(5), Category("Slider"), Description("Specifies the span of the slider.")]
    public double SliderSpan {
      get { return sliderSpan; }
      set {
        // The span is limited to 0 up to the room left between the position and SliderMax.
        sliderSpan = System.Math.Min(System.Math.Max(sliderMax - sliderPosition, 0), System.Math.Max(0, value));
        Invalidate();
      }
    }

    /// <summary>
    /// Minimum slider pixel size.
    /// </summary>
    [DefaultValue(5), Category("Slider"), Description("Minimum slider pixel size.")]
    public int SliderSpanMin {
      get { return sliderSpanMin; }
      set {
        sliderSpanMin = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Defines the maximum range of the slider.
    /// </summary>
    [DefaultValue(100), Category("Slider"), Description("Defines the maximum for definition range within which the slider can move.")]
    public double SliderMax {
      get { return sliderMax; }
      set {
        // Max is kept at 0 or above and min is pulled down to it, so min never exceeds max.
        sliderMax = System.Math.Max(value, 0);
        sliderMin = System.Math.Min(sliderMax, sliderMin);
        sliderRange = sliderMax - sliderMin;
        sliderPosition = Math387.EnsureRange((float) sliderMin, (float) sliderPosition, (float) sliderMax);
        sliderSpan = Math387.EnsureRange(0f, (float) sliderSpan, (float) (sliderMax - sliderPosition));
        Invalidate();
      }
    }

    /// <summary>
    /// Defines the minimum range of the slider.
    /// </summary>
    [DefaultValue(0), Category("Slider"), Description("Defines the minimum for definition range within which the slider can move.")]
    public double SliderMin {
      get { return sliderMin; }
      set {
        sliderMin = value;
        // Max is pushed up to min, so a min above max yields a zero range.
        sliderMax = System.Math.Max(sliderMax, sliderMin);
        sliderRange = sliderMax - sliderMin;
        sliderPosition = Math387.EnsureRange((float) sliderMin, (float) sliderPosition, (float) sliderMax);
        sliderSpan = Math387.EnsureRange(0f, (float) sliderSpan, (float) (sliderMax - sliderPosition));
        Invalidate();
      }
    }

    /// <summary>
    /// Sets the range, position and span of the slider to zero.
    /// </summary>
    public void SliderReset() {
      // The fields are set directly, so no Invalidate and no ChangePosition are raised; with the
      // zero range OnPaint draws the slider at its minimum width at the left edge.
      sliderMin = 0;
      sliderMax = 0;
      sliderRange = 0;
      sliderPosition = 0;
      sliderSpan = 0;
    }
    #endregion

    #region Events

    /// <summary>
    /// Occurs after the SliderPosition property changes.
    /// </summary>
    [Category("Slider"), Description("Occurs after the SliderPosition property changes.")]
    public event EventHandler ChangePosition {
      add { fChangePosition = (EventHandler)(fChangePosition + value); }
      remove { fChangePosition = (EventHandler)(fChangePosition - value); }
    }

    /// <summary>
    /// Occurs after the slider dragging.
    /// </summary>
    [Category("Mouse"), Description("Occurs after the slider dragging.")]
    public event EventHandler SetPosition {
      add { fSetPosition = (EventHandler)(fSetPosition + value); }
      remove { fSetPosition = (EventHandler)(fSetPosition - value); }
    }

    private EventHandler fChangePosition;
    private EventHandler fSetPosition;
    #endregion

  }
  #endregion

}
