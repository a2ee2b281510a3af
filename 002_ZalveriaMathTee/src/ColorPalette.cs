/*
 * Maps numeric Z values to display colors by building a list of threshold and color entries,
 * sorted by value, and looking values up in it. CheckPalette, CreateDefaultPalette and
 * CreatePeakHoldPalette pass a value range to CreateCustomRangePalette. That method calls
 * CalcColorRange to turn the bottom, mid and top colors (or the rainbow base colors) into integer
 * components, then fills the list with linear gradients, optionally split at a mid color. GetColor
 * reads the list by index, so it gives meaningful colors only after a palette has been built.
 * Property setters and the nested RainbowSettings raise UpdateColor through a shared delegate, so
 * owners can rebuild.
 */
namespace Zalveria.Math.Tee {

  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.ComponentModel;
  using System.Security.Permissions;
  using Zalveria.Math.Single.Units;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Hold the set of colors to display the Z values, its column and row labels.
  /// </summary>
  [Serializable]
  [TypeConverter( typeof(ExpandableObjectConverter) )]
  [ToolboxItem( false )]
  public class ColorPalette {
    /// <summary>
    /// Creates a new color palette.
    /// </summary>
    public ColorPalette() {
      rainbow = new RainbowSettings();
      // Rainbow changes are forwarded through DoUpdateColor, so toggling a rainbow flag raises
      // this palette's UpdateColor with the RainbowSettings instance as sender.
      rainbow.UpdateColor += this.DoUpdateColor;
    }

    /// <summary>
    /// Keeps the list sorted by ascending UpToValue. The new entry goes before the first entry with
    /// a larger threshold, after any entry with an equal one, or at the end when none is larger.
    /// Returns the position where it ended up. The builders add entries in ascending value order,
    /// so their entries normally land at the end.
    /// </summary>
    public int Add( double value, Color color ) {

      for ( int i = 0; i < palette.Count; i++ ) {

        if ( value < palette[ i ].UpToValue ) {
          palette.Insert( i, new GridPalette( value, color ) );
          return i;
        }
      }

      GridPalette tmpGrid = new GridPalette( value, color );
      palette.Add( tmpGrid );
      return palette.IndexOf( tmpGrid );
    }

    /// <summary>
    /// Clears the palette.
    /// </summary>
    public void Clear() {
      // Afterwards GetColor indexes an empty list and throws until a palette is built again.
      palette.Clear();
    }

    /// <summary>
    /// Returns the color of a given value.
    /// </summary>
    /// <param name="value">Insert here the desired value</param>
    /// <returns>Returns the palette color of the given value.</returns>
    public Color GetColor( double value ) {
      // Scales the value to a position in the palette and rounds to the nearest index, with halves
      // going to the even integer. Example: min 0, max 10 and 51 steps give IRangeInv 0.1, so
      // value 5 maps to 5 * 0.1 * 51 = 25.5, which rounds to 26. With a zero range IRangeInv is 0,
      // and every value maps to index 0.
      int v = Convert.ToInt32( (value - IMinValue) * IRangeInv * palettesteps );

      // Values outside the range are clamped to the first or last entry of the palette, which
      // holds fewer than palettesteps entries until it is built again.
      int c = Math387.EnsureRange( 0, v, palette.Count - 1 );

      return palette[ c ].Color;
    }

    /// <summary>
    /// Exchanges bottom and top colors without raising UpdateColor, so the change shows only after
    /// the next build.
    /// </summary>
    public void SwapToBottomColors() {
      Color tmpcolor = this.bottomcolor;
      this.bottomcolor = this.topcolor;
      this.topcolor = tmpcolor;
    }

    /// <summary>
    /// Sets min to +INF and max to -INF, so the next CreatePeakHoldPalette call adopts its incoming
    /// extremes outright instead of keeping older peaks.
    /// </summary>
    public void ResetPeakScale() {
      IMinValue = Math387.INF;
      IMaxValue = -Math387.INF;
      if ( d != null )
        d( this, new System.EventArgs() );
    }

    /// <summary>
    /// Builds the palette for amin..amax with the given number of steps. Nothing happens when
    /// either bound is NaN or infinite. When amax is not above amin, the old entries stay in place
    /// even though the range and color components were already updated. Without a mid color, one
    /// bottom-to-top gradient (or the bottom/top rainbow) spans the range. With a mid color, the
    /// steps are split at a point set by ColorBalanceMid, and each half gets its own gradient or
    /// rainbow.
    /// </summary>
    public void CreateCustomRangePalette( Color bc,
      Color tc,
      Color mc,
      double amin,
      double amax,
      int steps ) {

      if ( !Math387.IsNanInf( amin ) && !Math387.IsNanInf( amax ) ) {
        this.InternalRangeSet( amin, amax );

        CalcColorRange( bc, tc, mc );

        double WallValue = 0;
        double range = 0;

        if ( this.IRange > 0 ) {

          palettesteps = steps;
          palette.Clear();
          palette.Capacity = steps;

          if ( UseMidColor == false ) {
            if ( rainbow.BottomToTop )
              this.CreateCustomRainbow2Palette();
            else {
              // Step fraction between neighbouring entries. With 51 steps it is 0.02: entry i gets
              // the bottom component plus round(0.02 * i * componentRange) and the threshold
              // IMinValue + i * IRange * 0.02. Entry 0 is therefore the bottom color at the
              // minimum, and entry 50 the top color at the maximum.
              WallValue = 1d / ( palettesteps - 1 );
              range = IRange * WallValue;

              for ( int i = 0; i < palettesteps; i++ ) {
                double aPercent = i * WallValue; // f(Index=0) = 0, f(Index=PaletteSteps=1) = 1

                Color actualcolor = Color.FromArgb( IBottomRed + (int) Math.Round( aPercent * IRangeRed ),
                  IBottomGreen + (int) Math.Round( aPercent * IRangeGreen ),
                  IBottomBlue + (int) Math.Round( aPercent * IRangeBlue ) );

                this.Add( this.IMinValue + i * range, actualcolor );
              }
            }
          } else {

            // Maps ColorBalanceMid from -1..1 to a split fraction of 0..1. At the default 0 the
            // fraction is 0.5, and with 51 steps c = Math.Round(25.5) = 26, so entries 0..25 form
            // the lower half and 26..50 the upper half.
            double midPercent = this.colorbalancemid * 0.5 + 0.5;
            int c = (int) Math.Round( palettesteps * midPercent );

            if ( rainbow.BottomToMid )
              this.CreateCustomRainbow3Palette( IMinValue,
                midPercent * IRange,
                0,
                c,
                IBottomRed,
                IBottomGreen,
                IBottomBlue,
                IMidRed,
                IMidGreen,
                IMidBlue );
            else {

              // With one entry or none in the lower half, WallValue and range stay 0, and that
              // entry takes the bottom color at IMinValue.
              if ( c > 1 ) {
                WallValue = 1d / ( c - 1 );
                range = IRange * midPercent * WallValue;
              }


              for ( int i = 0; i < c; i++ ) {
                double aPercent = i * WallValue; // f(Index=0) = 0, f(Index=PaletteSteps=1) = 1
                Color actualcolor = Color.FromArgb( IBottomRed + (int) Math.Round( aPercent * IRangeRed ),
                  IBottomGreen + (int) Math.Round( aPercent * IRangeGreen ),
                  IBottomBlue + (int) Math.Round( aPercent * IRangeBlue ) );

                this.Add( this.IMinValue + range * i, actualcolor );
              }
            }

            double minvalue = this.IMinValue + this.IRange * midPercent;

            if ( rainbow.MidToTop )
              this.CreateCustomRainbow3Palette( minvalue,
                ( 1d - midPercent ) * IRange,
                c,
                palettesteps - c,
                IMidRed,
                IMidGreen,
                IMidBlue,
                ITopRed,
                ITopGreen,
                ITopBlue );
            else {
              // The upper half restarts its fraction at 0 at index c and moves from the mid color
              // toward the top color using the IRangeMid components.
              if ( ( c + 1 ) < palettesteps ) {
                WallValue = 1d / ( palettesteps - c - 1 );
                range = IRange * ( 1d - midPercent ) * WallValue;
              }

              for ( int i = c; i < palettesteps; i++ ) {
                double aPercent = ( i - c ) * WallValue;
                Color actualcolor = Color.FromArgb( IMidRed + (int) Math.Round( aPercent * IRangeMidRed ),
                  IMidGreen + (int) Math.Round( aPercent * IRangeMidGreen ),
                  IMidBlue + (int) Math.Round( aPercent * IRangeMidBlue ) );

                this.Add( minvalue + range * ( i - c ), actualcolor );
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds the bottom/top rainbow in two parts, split by ColorBalance. At the default -0.5 the
    /// split fraction is 0.25, so with 51 steps the first round(12.75) = 13 entries cover the lower
    /// quarter of the range. In the first part a rising weight scales the top components added to
    /// the bottom color. In the second part the weight falls to 0, so the last entry is exactly the
    /// top color.
    /// </summary>
    private void CreateCustomRainbow2Palette() {
      double middlePercent = this.colorbalance * 0.5 + 0.5;

      double WallValue = 0;
      double range = 0;

      palette.Clear();
      // -- Allocate Size --
      palette.Capacity = this.palettesteps;

      // -- Calculate Bottom-To-Middle Range --

      int paletteMiddle = (int) Math.Round( this.palettesteps * middlePercent );

      if ( paletteMiddle > 1 ) {
        WallValue = 1d / ( paletteMiddle - 1 );
        range = this.IRange * middlePercent * WallValue;
      }

      for ( int i = 0; i < paletteMiddle; i++ ) {
        double aPercent = i * WallValue; // f(Index=0) = 0, f(Index=PaletteSteps=1) = 1
        Color actualcolor = Color.FromArgb( IBottomRed + (int) Math.Round( aPercent * ITopRed ),
          IBottomGreen + (int) Math.Round( aPercent * ITopGreen ),
          IBottomBlue + (int) Math.Round( aPercent * ITopBlue ) );

        this.Add( this.IMinValue + range * i, actualcolor );
      }

      if ( ( paletteMiddle + 1 ) < this.palettesteps ) {
        WallValue = 1d / ( this.palettesteps - paletteMiddle - 1 );
        range = this.IRange * (1d - middlePercent) * WallValue;
      }

      double minvalue = this.IMinValue + this.IRange * middlePercent;

      for ( int i = paletteMiddle; i < this.palettesteps; i++ ) {
        // Counts down, so the weight is 1 at the first entry of this part and 0 at the last.
        double aPercent = ( this.palettesteps - 1 - i ) * WallValue;
        Color actualcolor = Color.FromArgb( ITopRed + (int) Math.Round( aPercent * IBottomRed ),
          ITopGreen + (int) Math.Round( aPercent * IBottomGreen ),
          ITopBlue + (int) Math.Round( aPercent * IBottomBlue ) );

        this.Add( minvalue + range * ( i - paletteMiddle ), actualcolor );
      }

      if ( bottomclipoffcolor != Color.Empty && this.palettesteps > 0 ) {
        var grid = palette[ 0 ];
        grid.Color = bottomclipoffcolor;
      }

      if ( topclipoffcolor != Color.Empty && this.palettesteps > 0 ) {
        var grid = palette[ palettesteps - 1 ];
        grid.Color = topclipoffcolor;
      }
    }

    /// <summary>
    /// Appends apalettesteps entries spanning range, starting at minvalue. It is used for a half of
    /// a mid-color palette whose rainbow flag is set. The internal split is fixed at half, because
    /// middlePercent starts at 0 and becomes 0.5. For 25 steps the first Math.Round(12.5) = 12
    /// entries weight the top components up from the bottom color, and the rest fall toward the
    /// exact top color.
    /// </summary>
    private void CreateCustomRainbow3Palette( double minvalue,
      double range,
      int apaletteoffset,
      int apalettesteps,
      int abottomred,
      int abottomgreen,
      int abottomblue,
      int atopred,
      int atopgreen,
      int atopblue ) {

      double middlePercent = 0;

      middlePercent = middlePercent * 0.5 + 0.5;


      int paletteMiddle = (int) Math.Round( apalettesteps * middlePercent );

      double WallValue = 0;
      double actualrange = 0;

      if ( paletteMiddle > 1 ) {
        WallValue = 1d / ( paletteMiddle - 1 );
        actualrange = range * middlePercent * WallValue;
      }

      for ( int i = 0; i < paletteMiddle; i++ ) {
        double aPercent = i * WallValue; // f(Index=0) = 0, f(Index=PaletteSteps=1) = 1
        Color actualcolor = Color.FromArgb( abottomred + (int) Math.Round( aPercent * atopred ),
          abottomgreen + (int) Math.Round( aPercent * atopgreen ),
          abottomblue + (int) Math.Round( aPercent * atopblue ) );

        this.Add( minvalue + actualrange * i, actualcolor );
      }

      if ( ( paletteMiddle + 1 ) < apalettesteps ) {
        WallValue = 1d / ( apalettesteps - paletteMiddle - 1 );
        actualrange = range * ( 1d - middlePercent ) * WallValue;
      }

      minvalue = minvalue + range * middlePercent;

      for ( int i = paletteMiddle; i < apalettesteps; i++ ) {
        double aPercent = ( apalettesteps - 1 - i ) * WallValue;
        Color actualcolor = Color.FromArgb( atopred + (int) Math.Round( aPercent * abottomred ),
          atopgreen + (int) Math.Round( aPercent * abottomgreen ),
          atopblue + (int) Math.Round( aPercent * abottomblue ) );

        this.Add( minvalue + actualrange * ( i - paletteMiddle ), actualcolor );
      }
    }

    /// <summary>
    /// Receives the current data extremes. ppsAuto rebuilds for exactly those values, ppsPeakHold
    /// only widens the stored range, and ppsNone keeps the existing palette.
    /// </summary>
    internal void CheckPalette( double amax, double amin ) {
      // Only the palRange and palRangeDiscrete styles rebuild the palette. The other styles leave
      // it alone.
      if ( palettestyle == GridPaletteStyle.palRange || palettestyle == GridPaletteStyle.palRangeDiscrete )
        switch ( this.palettescale ) {
          case PaletteScale.ppsAuto:
            this.CreateDefaultPalette( amax, amin );
            break;
          case PaletteScale.ppsPeakHold:
            this.CreatePeakHoldPalette( amax, amin );
            break;
          case PaletteScale.ppsNone:
            break;
        }
    }

    /// <summary>
    /// Narrows a max/min pair by ColorBalance. A positive balance raises the minimum and a negative
    /// one lowers the maximum, each by that fraction of the span. Example: min 0 and max 10 with
    /// the default -0.5 give max 10 + 10 * -0.5 = 5; with 0.5 they give min 5. A balance of 0
    /// leaves both unchanged.
    /// </summary>
    internal void DoClipping( ref double amax, ref double amin ) {
      double tmpmax = amax;
      double tmpmin = amin;

      if ( this.colorbalance != 0d ) {
        if ( this.colorbalance > 0d )
          tmpmin = tmpmin + ( tmpmax - tmpmin ) * this.colorbalance;
        else
          tmpmax = tmpmax + ( tmpmax - tmpmin ) * this.colorbalance;
      }

      amax = tmpmax;
      amin = tmpmin;
    }


    private PaletteScale palettescale = PaletteScale.ppsAuto;
    private double colorbalancemid = 0;
    private bool sharpcontrast = false;
    /// <summary>
    /// Integer components of the bottom color, and per-component differences to the mid color (in
    /// mid mode) or to the top color. CalcColorRange fills them and the builders read them.
    /// </summary>
    internal int IRangeRed = 0;
    internal int IBottomRed = 0;

    internal int IRangeGreen = 0;
    internal int IBottomGreen = 0;

    internal int IRangeBlue = 0;
    internal int IBottomBlue = 0;

    internal int IMidRed = 0;
    internal int IMidGreen = 0;
    internal int IMidBlue = 0;

    /// <summary>
    /// Mid-to-top differences, used only for the upper half of a mid-color palette.
    /// </summary>
    internal int IRangeMidRed = 0;
    internal int IRangeMidGreen = 0;
    internal int IRangeMidBlue = 0;

    internal int ITopRed = 0;
    internal int ITopGreen = 0;
    internal int ITopBlue = 0;

    /// <summary>
    /// Reciprocal of the value span, read by GetColor. It stays 0 when the span is 0.
    /// </summary>
    internal double IRangeInv = 0;
    internal double IRange = 0;

    private System.EventHandler d;

    /// <summary>
    /// Raises UpdateColor. It is also the handler for the rainbow event, so it passes the original
    /// sender through.
    /// </summary>
    private void DoUpdateColor( object sender, System.EventArgs e ) {
      if ( d != null )
        d( sender, e );
    }

    private Color midcolor = Color.Transparent;
    private Color topcolor = Color.White;
    private Color bottomcolor = Color.Navy;
    private int palettesteps = 51;
    private GridPaletteStyle palettestyle = GridPaletteStyle.palRange;
    private double colorbalance = -0.5;
    private Color topclipoffcolor = Color.Transparent;
    private Color bottomclipoffcolor = Color.Transparent;
    private RainbowSettings rainbow = null;

    /// <summary>
    /// Starts as an inverted, empty range, so peak hold adopts the first values it receives.
    /// </summary>
    internal double IMinValue = Math387.INF;
    internal double IMaxValue = -Math387.INF;

    /// <summary>
    /// GetColor indexes this list directly, so an entry's position, not its threshold, decides
    /// which value gets its color.
    /// </summary>
    internal List<GridPalette> palette = new List<GridPalette>();


    /// <summary>
    /// A zero span leaves IRangeInv at 0 instead of dividing by zero.
    /// </summary>
    private void InternalRangeSet( double amin, double amax ) {
      this.IMinValue = amin;
      this.IMaxValue = amax;

      this.IRange = this.IMaxValue - this.IMinValue;
      this.IRangeInv = this.IRange;

      if ( this.IRange != 0d )
        this.IRangeInv = 1d / this.IRange;
    }

    [DefaultValue( false )]
    public bool UseMidColor {
      get { return useMidColor; }
      set {
        if ( this.useMidColor != value ) {
          useMidColor = value;

          // Turning mid mode off also resets MidColor and clears both mid-related rainbow flags.
          // Each of these raises UpdateColor on its own before the final notification.
          if ( !useMidColor ) {
            this.MidColor = Color.Transparent;
            this.Rainbow.MidToTop = false;
            this.Rainbow.BottomToMid = false;
          }

          this.DoUpdateColor( null, EventArgs.Empty );
        }
      }
    }

    private bool useMidColor = false;

    [DefaultValue( typeof(Color), "Transparent" )]
    public Color MidColor {
      get { return midcolor; }
      set {
        if ( this.midcolor != value ) {
          this.midcolor = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }

        // Runs even when the color is unchanged: any non-transparent color turns mid mode on, and
        // Transparent turns it off. The two setters call each other, but the second call finds its
        // value already set and stops.
        UseMidColor = value != Color.Transparent;
      }
    }

    [DefaultValue( typeof(Color), "Navy" )]
    public Color BottomColor {
      get { return bottomcolor; }
      set {
        if ( this.bottomcolor != value ) {
          this.bottomcolor = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    [DefaultValue( typeof(Color), "White" )]
    public Color TopColor {
      get { return topcolor; }
      set {
        if ( this.topcolor != value ) {
          this.topcolor = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    [Description( "Number of palette steps." )]
    [DefaultValue( 51 )]
    public int PaletteSteps {
      get { return palettesteps; }
      set {
        if ( this.palettesteps != value ) {
          palettesteps = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    [DefaultValue( GridPaletteStyle.palRange )]
    public GridPaletteStyle PaletteStyle {
      get { return palettestyle; }
      set {
        if ( this.palettestyle != value ) {
          palettestyle = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    public PaletteScale PaletteScale {
      get { return this.palettescale; }
      set {
        if ( palettescale != value ) {
          palettescale = value;
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    [DefaultValue( -0.5f )]
    public double ColorBalance {
      get { return this.colorbalance; }
      set {
        if ( value != this.colorbalance ) {
          // Clamped just inside -1..1, so the split fraction in CreateCustomRainbow2Palette stays
          // strictly between 0 and 1 and DoClipping never collapses a nonzero span. The change
          // test compares the unclamped value, so repeatedly assigning an out-of-range value
          // raises UpdateColor each time.
          this.colorbalance = Math387.EnsureRange( -0.99999, value, 0.99999 );
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    public double ColorBalanceMid {
      get { return this.colorbalancemid; }

      set {
        if ( value != this.colorbalancemid ) {
          // Clamped the same way. The split point of a mid-color palette is 0.5 + 0.5 * this
          // value.
          this.colorbalancemid = Math387.EnsureRange( -0.99999, value, 0.99999 );
          this.DoUpdateColor( this, new System.EventArgs() );
        }
      }
    }

    /// <summary>
    /// Replaces the stored range with the given extremes, so the palette spans exactly the current
    /// data.
    /// </summary>
    public void CreateDefaultPalette( double aMax, double aMin ) {
      this.IMaxValue = aMax;
      this.IMinValue = aMin;

      this.CreateCustomRangePalette( this.bottomcolor,
        this.topcolor,
        this.midcolor,
        this.IMinValue,
        this.IMaxValue,
        this.palettesteps );
    }

    /// <summary>
    /// Widens the stored range but never shrinks it; ResetPeakScale starts over. Example: stored
    /// 0..10 and new data 2..12 rebuild the palette for 0..12.
    /// </summary>
    public void CreatePeakHoldPalette( double aMax, double aMin ) {
      if ( aMax > this.IMaxValue )
        this.IMaxValue = aMax;

      if ( aMin < this.IMinValue )
        this.IMinValue = aMin;

      this.CreateCustomRangePalette( this.bottomcolor,
        this.topcolor,
        midcolor,
        this.IMinValue,
        this.IMaxValue,
        this.palettesteps );
    }

    public event System.EventHandler UpdateColor {
      // The accessors are synchronized on the instance, so concurrent subscribing and
      // unsubscribing cannot drop handlers.
      [MethodImpl( MethodImplOptions.Synchronized )]
      add { d += value; }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove { d -= value; }
    }

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    public RainbowSettings Rainbow {
      get { return this.rainbow; }
    }

    public bool SharpConstrast {
      get { return this.sharpcontrast; }
      set {

        if ( sharpcontrast != value ) {
          sharpcontrast = value;
          this.DoUpdateColor( this, new EventArgs() );
        }

      }
    }

    /// <summary>
    /// Converts the colors for the next build into integer components and differences. When a
    /// rainbow flag is set, the colors for that segment are replaced by pure base colors. Mid green
    /// is (0, 255, 0), while Color.Green, used for bottom and top, is (0, 128, 0). Example: bottom
    /// Navy (0, 0, 128) and top White without a mid color give ranges of 255, 255 and 127.
    /// </summary>
    internal void CalcColorRange( Color bottom, Color top, Color mid ) {
      if ( rainbow.BottomToMid ) {
        switch ( this.rainbow.BottomColor ) {
          case BaseColor.bcRed:
            bottom = Color.Red;
            break;

          case BaseColor.bcGreen:
            bottom = Color.Green;
            break;

          case BaseColor.bcBlue:
            bottom = Color.Blue;
            break;
        }

        switch ( rainbow.MiddleColor ) {
          case BaseColor.bcRed:
            mid = Color.Red;
            break;

          case BaseColor.bcGreen:
            mid = Color.FromArgb( 0, 255, 0 );
            break;

          case BaseColor.bcBlue:
            mid = Color.Blue;
            break;
        }
      }

      if ( rainbow.MidToTop ) {
        switch ( rainbow.MiddleColor ) {
          case BaseColor.bcRed:
            mid = Color.Red;
            break;

          case BaseColor.bcGreen:
            mid = Color.FromArgb( 0, 255, 0 );
            break;

          case BaseColor.bcBlue:
            mid = Color.Blue;
            break;
        }

        switch ( rainbow.TopColor ) {
          case BaseColor.bcRed:
            top = Color.Red;
            break;

          case BaseColor.bcGreen:
            top = Color.Green;
            break;

          case BaseColor.bcBlue:
            top = Color.Blue;
            break;
        }
      }

      if ( rainbow.BottomToTop ) {
        switch ( rainbow.BottomColor ) {
          case BaseColor.bcRed:
            bottom = Color.Red;
            break;

          case BaseColor.bcGreen:
            bottom = Color.Green;
            break;

          case BaseColor.bcBlue:
            bottom = Color.Blue;
            break;
        }

        switch ( rainbow.TopColor ) {
          case BaseColor.bcRed:
            top = Color.Red;
            break;

          case BaseColor.bcGreen:
            top = Color.Green;
            break;

          case BaseColor.bcBlue:
            top = Color.Blue;
            break;
        }
      }

      this.IBottomRed = bottom.R;
      this.IBottomGreen = bottom.G;
      this.IBottomBlue = bottom.B;

      this.ITopRed = top.R;
      this.ITopGreen = top.G;
      this.ITopBlue = top.B;

      // Without a mid color, the mid fields keep whatever values they had before.
      if ( this.UseMidColor ) {
        this.IMidRed = mid.R;
        this.IMidGreen = mid.G;
        this.IMidBlue = mid.B;

        this.IRangeMidRed = top.R - this.IMidRed; ;
        this.IRangeMidGreen = top.G - this.IMidGreen;
        this.IRangeMidBlue = top.B - this.IMidBlue;

        this.IRangeRed = this.IMidRed - this.IBottomRed;
        this.IRangeGreen = this.IMidGreen - this.IBottomGreen;
        this.IRangeBlue = this.IMidBlue - this.IBottomBlue;
      } else {
        this.IRangeRed = this.ITopRed - this.IBottomRed; ;
        this.IRangeGreen = this.ITopGreen - this.IBottomGreen;
        this.IRangeBlue = this.ITopBlue - this.IBottomBlue;
      }
    }

  }

  /// <summary>
  /// A palette entry pairing the threshold that orders the list with the color GetColor returns for
  /// it.
  /// </summary>
  public struct GridPalette {
    public double UpToValue;
    public Color Color;

    public GridPalette( double aValue, Color aColor ) {
      UpToValue = aValue;
      Color = aColor;
    }
  }

  /// <summary>
  /// Flags and base colors that switch palette segments to pure red, green or blue rainbows.
  /// BottomToMid and MidToTop notify only on a real change, while BottomToTop and the color setters
  /// notify on every assignment.
  /// </summary>
  [Serializable]
  [TypeConverter( typeof(ExpandableObjectConverter) )]
  [ToolboxItem( false )]
  public class RainbowSettings {

    private bool bottomtomid = false;
    private bool midtotop = false;
    private bool bottomtotop = false;
    private BaseColor topcolor = BaseColor.bcRed;
    private BaseColor middlecolor = BaseColor.bcGreen;
    private BaseColor bottomcolor = BaseColor.bcBlue;
    private System.EventHandler f;

    internal event System.EventHandler UpdateColor {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add { f += value; }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove { f -= value; }
    }

    /// <summary>
    /// Restores the blue, green and red base colors and clears all flags, sending a single
    /// notification instead of one per property.
    /// </summary>
    public void Reset() {
      bottomcolor = BaseColor.bcBlue;
      middlecolor = BaseColor.bcGreen;
      topcolor = BaseColor.bcRed;

      bottomtomid = false;
      bottomtotop = false;
      midtotop = false;

      if ( f != null )
        f( this, new System.EventArgs() );
    }

    [Description( "Enables rainbow effect between bottom and mid color." )]
    [DefaultValue( false )]
    public bool BottomToMid {
      get { return this.bottomtomid; }
      set {
        if ( bottomtomid != value ) {
          bottomtomid = value;

          if ( f != null )
            f( this, new System.EventArgs() );
        }
      }
    }

    [Description( "Enables rainbow effect between middle and top color." )]
    [DefaultValue( false )]
    public bool MidToTop {
      get { return this.midtotop; }
      set {
        if ( midtotop != value ) {
          midtotop = value;

          if ( f != null )
            f( this, new System.EventArgs() );
        }
      }
    }

    [Description( "Enables rainbow effect between bottom and top color." )]
    [DefaultValue( false )]
    public bool BottomToTop {
      get { return this.bottomtotop; }
      set {
        bottomtotop = value;

        if ( f != null )
          f( this, new System.EventArgs() );
      }
    }

    [Description( "Defines the top base Color." )]
    [DefaultValue( BaseColor.bcRed )]
    public BaseColor TopColor {
      set {
        this.topcolor = value;
        if ( f != null )
          f( this, new System.EventArgs() );
      }
      get {
        return this.topcolor;
      }
    }

    [Description( "Defines the mid base Color." )]
    [DefaultValue( BaseColor.bcGreen )]
    public BaseColor MiddleColor {
      set {
        this.middlecolor = value;
        if ( f != null )
          f( this, new System.EventArgs() );
      }
      get {
        return this.middlecolor;
      }
    }

    [Description( "Defines the bottom base Color." )]
    [DefaultValue( BaseColor.bcBlue )]
    public BaseColor BottomColor {
      set {
        this.bottomcolor = value;
        if ( f != null )
          f( this, new System.EventArgs() );
      }
      get {
        return this.bottomcolor;
      }
    }
  }
}
