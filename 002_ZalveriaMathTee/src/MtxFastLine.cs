/*
 * Draws a chart series as a single polyline through the visible points, optionally thinning long
 * series to roughly one value per horizontal pixel first. Draw copies the visible X and Y values
 * into temporary vectors and reduces them with PixelDownSample when the axis has far fewer pixels
 * than points. It then converts them to pixel positions and draws them with the line pen. The
 * series color and line pen color are kept equal, and margins are widened to fit the pen width.
 */
namespace Zalveria.Math.Tee {


  using System;
  using System.Drawing;
  using System.ComponentModel;
  using Steema.TeeChart.Styles;
  using Steema.TeeChart.Drawing;
  using Zalveria.Math.Single;
  using Zalveria.Math.Single.Units;

  /// <summary>
  /// Fast line series with optional pixel down sampling.
  /// </summary>
  [Serializable]
  [ToolboxBitmap( typeof(MtxFastLine), "MtxFastLine.bmp" )]
  public class MtxFastLine : BaseLine {

    /// <summary>
    /// Creates a new Fast Line in Chart instance.
    /// </summary>
    /// <param name="c">The Chart that will own the series.</param>
    public MtxFastLine( Steema.TeeChart.Chart c ) : base(c) {

      // Single points are not drawn, and null points are not painted.
      this.AllowSinglePoint = false;
      this.DrawBetweenPoints = true;
      this.TreatNulls = TreatNullsStyle.DontPaint;
    }

    public MtxFastLine(): this( null ) {
    }

    protected override void SetSeriesColor( Color value ) {
      base.SetSeriesColor( value );
      // Keeps the line pen color equal to the series color.
      this.LinePen.Color = value;
    }

    protected override void ModifySeriesColors( Color color ) {
      base.ModifySeriesColors( color );
      this.LinePen.Color = color;
    }

    protected override void SetChart( Steema.TeeChart.Chart value ) {

      this.LinePen.Chart = value;
      base.SetChart( value );
    }

    protected override void Dispose( bool disposing ) {
      base.Dispose( disposing );
    }

    /// <summary>
    /// Determines if PixelDownSample is on or not.
    /// </summary>
    /// <remarks>
    /// If true, a pixel down sample algorithm will be applied, to increase drawing speed.
    /// </remarks>
    [DefaultValue(false)]
    [Description( "If True, a pixel down sample algorithm will be applied, to increase drawing speed." )]
    public bool PixelDownSample {
      get { return pixeldownsample; }
      set { base.SetBooleanProperty( ref pixeldownsample, value ); }
    }

    /// <summary>
    /// Determines the behaviour of the PixelDownSample algorithm.
    /// </summary>
    /// <remarks>
    /// X Values are equidistant or not.
    /// </remarks>
    [DefaultValue(TEquidistantSample.Unknown)]
    [Description( "X values are equidistant." )]
    public TEquidistantSample EquidistantSample {
      get { return this.equidistantSample; }
      // Unlike PixelDownSample, this setter invalidates on every assignment, even when the value
      // is unchanged.
      set { equidistantSample = value; this.Invalidate(); }
    }

    private bool pixeldownsample = false;
    private TEquidistantSample equidistantSample = TEquidistantSample.Unknown;

    protected override void DrawMark( int valueIndex, String st, SeriesMarks.Position aPosition ) {
      // Raises the label and arrow tip by callout length plus distance, and the arrow start by the
      // distance alone.
      int tmp = this.Marks.Callout.Length + this.Marks.Callout.Distance;

      aPosition.LeftTop.Y -= tmp;
      aPosition.ArrowTo.Y -= tmp;
      aPosition.ArrowFrom.Y -= Marks.Callout.Distance;
      base.DrawMark( valueIndex, st, aPosition );
    }

    protected override void CalcVerticalMargins( ref int topMargin, ref int bottomMargin ) {

      base.CalcVerticalMargins( ref topMargin, ref bottomMargin );

      if ( this.Chart.Graphics3D.Pen != null ) {
        // Pen margin is width minus (width - 2) / 2 with integer division: width 1 gives 1, width
        // 4 gives 3, width 10 gives 6.
        int adjust = this.Chart.Graphics3D.Pen.Width - ( this.Chart.Graphics3D.Pen.Width - 2 ) / 2;

        topMargin += adjust;
        bottomMargin += adjust;
      }
    }

    protected override void CalcHorizMargins( ref int leftMargin, ref int rightMargin ) {

      base.CalcHorizMargins( ref leftMargin, ref rightMargin );

      if ( this.Chart.Graphics3D.Pen != null ) {
        int adjust = this.Chart.Graphics3D.Pen.Width - ( this.Chart.Graphics3D.Pen.Width - 2 ) / 2;

        leftMargin += adjust;
        rightMargin += adjust;
      }

    }

    public override string Description {
      get { return "MtxFastLine"; }
    }

    private void PrepareCanvas( Graphics3D g ) {
      g.Pen = this.LinePen;
    }

    private void PrepareCanvas() {
      this.PrepareCanvas( Chart.Graphics3D );
    }

    protected override void DrawLegendShape( Graphics3D g, int valueIndex, Rectangle rect ) {

      this.PrepareCanvas( g );
      g.HorizontalLine( rect.X, rect.Right, ( rect.Y + rect.Bottom ) / 2 );
    }

    private void linePenColorChanged( object o, EventArgs e ) {
      this.Color = this.LinePen.Color;
    }

    public override void Draw() {

      this.PrepareCanvas( Chart.Graphics3D );

      int first = this.FirstVisibleIndex;
      int last = this.LastVisibleIndex;

      if ( this.GetHorizAxis != null ) {

        // c is the horizontal axis length in pixels, and n0 is the number of visible points.
        int c = Math.Max( Math.Abs( GetHorizAxis.IEndPos - GetHorizAxis.IStartPos ), 0 );
        int n0 = last - first + 1;

        int ifirst;
        int step;

        // Down sampling is used only with at least three points per pixel, on a non-logarithmic
        // axis with nonzero length. Example: 9000 visible points from index 1000 on a 600-pixel
        // axis give step 15 and ifirst 990, a multiple of step. Otherwise the point before the
        // first visible one is included, so the line enters from the left edge.
        if ( c < n0 / 3 && this.pixeldownsample && c > 0 && !GetHorizAxis.Logarithmic ) {
          step = n0 / c;
          ifirst = ( first / step ) * step;
        } else {
          step = 1;
          ifirst = Math.Max( first - 1, 0 );
        }

        // Reads up to three points beyond the visible range, trimmed so the copy never runs past
        // the end of the data.
        int n = n0 + 3;

        while ( XValues.Count < ifirst + n ) n--;

        if ( n < 0 )
          n = 0;

        TVec newx, newy, XSrc, YSrc;
        // These vectors are released by FreeIt in the finally block, even when drawing throws.
        MtxVec.CreateIt( out newx, out newy, out XSrc, out YSrc );

        try {
          XSrc.Size( n );
          YSrc.Size( n );

          XSrc.CopyFromArray( this.XValues.Value, ifirst, 0, n );
          YSrc.CopyFromArray( this.YValues.Value, ifirst, 0, n );

          if ( c < n / 3 && this.pixeldownsample && !GetHorizAxis.Logarithmic )
            newy.PixelDownSample( c, YSrc, XSrc, newx, this.equidistantSample );
          else {
            newx.SetSubRange( XSrc );
            newy.SetSubRange( YSrc );
          }

          // Down sampling changes the count, so the point array is sized from the result.
          n = newx.Length;

          Point[] points = new Point[ n ];

          for ( int i = 0; i < n; i++ ) {
            points[ i ].X = CalcXPosValue( newx.Values[ i ] );
            points[ i ].Y = CalcYPosValue( newy.Values[ i ] );

            // In 3D view each point is projected at this series' depth StartZ.
            if ( Chart.Aspect.View3D )
              points[ i ] = Chart.Graphics3D.Calculate3DPosition( points[ i ], StartZ );
          }

          if ( this.LinePen.Visible ) {
            TeeChart.PolyLineVec( points, 0, n, Chart.Graphics3D );
          }

        } finally {
          MtxVec.FreeIt( ref newx, ref newy, ref XSrc, ref YSrc );
        }

      }
    }

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [DefaultValue( 0 )]
    [Category( "Appearance" )]
    [Description( "Sets Transparency level from 0 to 100%." )]
    public int Transparency {
      get { return this.LinePen.Transparency; }
      set { this.LinePen.Transparency = value; }
    }

    protected override void CreateSubGallery( Steema.TeeChart.Styles.Series.SubGalleryEventHandler AddSubChart ) {

      base.CreateSubGallery( AddSubChart );
      AddSubChart( Steema.TeeChart.Texts.Marks );
      AddSubChart( Steema.TeeChart.Texts.Dotted );
    }

    public override void SetSubGallery( int index ) {

      // Index 1 shows marks, and index 2 draws the line dotted; other indexes change nothing.
      switch ( index ) {
        case 1: {
            Marks.Visible = true;
            break;
          }

        case 2: {
            LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            break;
          }
      }
    }

  }

}
