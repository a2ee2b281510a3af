/*
 * Provides a TeeChart line series that draws large data sets quickly, plus a value-to-color
 * palette with rainbow options. MtxFastLine copies the visible slice of its X and Y values into
 * temporary MtxVec vectors. When there are far more points than horizontal pixels it can pass them
 * through PixelDownSample. It then converts them to screen points and draws a single polyline.
 * ColorPalette keeps a list of GridPalette entries sorted by value; CreateCustomRangePalette
 * rebuilds the list from bottom, optional mid and top colors, and GetColor reads it back using the
 * range fields set by InternalRangeSet. RainbowSettings changes and most palette setters raise
 * ColorPalette.UpdateColor, telling listeners the list may be stale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Zalveria.Math.Units;

namespace Zalveria.Math.Tee
{
	 /// <summary>
	 /// A line series that paints with its pen only, widens the chart margins by the canvas pen
	 /// width, and lifts its marks above their points.
	 /// </summary>
	 [global::System.Serializable()]
	 [ToolboxBitmap(typeof(Zalveria.Math.Tee.MtxFastLine), "MtxFastLine.bmp")]
	 public class MtxFastLine : Steema.TeeChart.Styles.BaseLine
	 {
			/// <summary>
			/// When set, Draw thins the data with PixelDownSample if the axis has fewer pixels than
			/// a third of the visible points.
			/// </summary>
			bool pixeldownsample;
			/// <summary>
			/// Passed to PixelDownSample; the setter invalidates the series so the next Draw uses
			/// the new mode.
			/// </summary>
			TEquidistantSample equidistantSample = TEquidistantSample.esTolerant;

			public MtxFastLine(Steema.TeeChart.Chart c)
				 : base(c)
			{
				 AllowSinglePoint = false;
				 DrawBetweenPoints = true;
			}

			/// <summary>
			/// Parameterless form for the designer; a chart can be attached later, which goes
			/// through SetChart.
			/// </summary>
			public MtxFastLine()
				 : this(null)
			{
			}

			/// <summary>
			/// Keeps the pen in step with the series color, since Draw and the legend paint only
			/// with LinePen.
			/// </summary>
			protected override void SetSeriesColor(Color value)
			{
				 base.SetSeriesColor(value);
				 LinePen.Color = value;
			}

			/// <summary>
			/// LinePen follows the series to whichever chart it is attached to.
			/// </summary>
			protected override void SetChart(Steema.TeeChart.Chart value)
			{
				 LinePen.Chart = value;
				 base.SetChart(value);
			}

			protected override void Dispose(bool disposing)
			{
				 base.Dispose(disposing);
			}

			[System.ComponentModel.DefaultValue(false)]
			[Description("If True, a pixel down sample algorithm will be applied, to increase drawing speed.")]
			public bool PixelDownSample
			{
				 get
				 {
						return pixeldownsample;
				 }

				 set
				 {
						SetBooleanProperty(ref pixeldownsample, value);
				 }
			}

			[Description("X values are equidistant.")]
			[DefaultValue(TEquidistantSample.esTolerant)]
			public TEquidistantSample EquidistantSample
			{
				 get
				 {
						return equidistantSample;
				 }

				 set
				 {
						equidistantSample = value;
						Invalidate();
				 }
			}

			/// <summary>
			/// Raises the mark box and the arrow tip by the callout length plus distance, but the
			/// arrow base only by the distance, so the arrow starts a gap above the point and the
			/// label sits above the arrow.
			/// </summary>
			protected override void DrawMark(int valueIndex, string st, Steema.TeeChart.Styles.SeriesMarks.Position aPosition)
			{
				 var a = Marks.Callout.Length + Marks.Callout.Distance;
				 aPosition.LeftTop.Y -= a;
				 aPosition.ArrowTo.Y -= a;
				 aPosition.ArrowFrom.Y -= Marks.Callout.Distance;
				 base.DrawMark(valueIndex, st, aPosition);
			}

			/// <summary>
			/// Pads for a thick canvas pen so the line is not clipped at the plot edges: extra = w
			/// - (w - 2) / 2 in integer math, e.g. w = 4 gives 4 - 1 = 3, and w = 1 gives 1 - 0 =
			/// 1.
			/// </summary>
			protected override void CalcVerticalMargins(ref int topMargin, ref int bottomMargin)
			{
				 base.CalcVerticalMargins(ref topMargin, ref bottomMargin);
				 if (Chart.Graphics3D.Pen != null)
				 {
						var a = Chart.Graphics3D.Pen.Width - ((Chart.Graphics3D.Pen.Width - 2) / 2);
						topMargin += a;
						bottomMargin += a;
				 }
			}

			/// <summary>
			/// Same pen-width padding as CalcVerticalMargins, applied left and right.
			/// </summary>
			protected override void CalcHorizMargins(ref int leftMargin, ref int rightMargin)
			{
				 base.CalcHorizMargins(ref leftMargin, ref rightMargin);
				 if (Chart.Graphics3D.Pen != null)
				 {
						var a = Chart.Graphics3D.Pen.Width - ((Chart.Graphics3D.Pen.Width - 2) / 2);
						leftMargin += a;
						rightMargin += a;
				 }
			}

			public override string Description
			{
				 get
				 {
						return "MtxFastLine";
				 }
			}

			/// <summary>
			/// Sets up the given canvas for line drawing, with no fill and the pen copied from
			/// LinePen; does nothing while the series has no chart.
			/// </summary>
			void PrepareCanvas(Graphics3D g)
			{
				 if (Chart != null)
				 {
						g.Brush.Visible = false;
						g.Pen.Assign(LinePen);
				 }
			}

			/// <summary>
			/// Same setup, applied directly to the chart's own canvas.
			/// </summary>
			void PrepareCanvas()
			{
				 if (Chart != null)
				 {
						var a = Chart.Graphics3D;
						a.Brush.Visible = false;
						a.Pen.Assign(LinePen);
				 }
			}


			/// <summary>
			/// The legend swatch is a horizontal stroke through the vertical middle of rect, drawn
			/// with the series pen.
			/// </summary>
			protected override void DrawLegendShape(Graphics3D g, int valueIndex, Rectangle rect)
			{
				 PrepareCanvas(g);
				 g.HorizontalLine(rect.X, rect.Right, (rect.Y + rect.Bottom) / 2);
			}

			/// <summary>
			/// Copies a pen color change back to the series color.
			/// </summary>
			void linePenColorChanged(object o, EventArgs e)
			{
				 Color = LinePen.Color;
			}

			/// <summary>
			/// Draws the visible range, padded by a point or so on each side, as one polyline;
			/// nothing is drawn when there is no horizontal axis.
			/// </summary>
			protected override void Draw()
			{

				 PrepareCanvas(Chart.Graphics3D);

				 var a = FirstVisibleIndex;
				 var b = LastVisibleIndex;


				 if (GetHorizAxis != null)
				 {
						// c is the axis length in pixels, non-negative even when the axis runs
						// backwards.
						var c = System.Math.Max(System.Math.Abs(GetHorizAxis.IEndPos - GetHorizAxis.IStartPos), 0);

						int e = b - a + 1;
						int g;
						// Down-samples only on a linear axis with more than three points per
						// pixel. h is points per pixel, and g is the first visible index rounded
						// down to a multiple of h. For example, a = 1005, b = 10004 and c = 1000
						// give e = 9000, h = 9 and g = 999. Otherwise g starts one point before
						// the first visible one, clamped at 0, so the segment leading into the
						// view is drawn.
						if (c < e / 3 && pixeldownsample && !GetHorizAxis.Logarithmic && c > 0)
						{
							 var h = e / c;

							 g = (a / h) * h;
						}
						else
							 g = System.Math.Max(a - 1, 0);

						// Extends the count by three points past the last visible one, then
						// shrinks it until g + e fits inside XValues. For example, 100 values with
						// g = 89 and e = 12 + 3 shrinks e to 11.
						e += 3;
						while (XValues.Count < (g + e))
							 e--;
						// e goes negative only when g already lies beyond the data; zero gives
						// empty vectors and no line.
						if (e < 0)
							 e = 0;
						TVec i;
						TVec j;
						TVec k;
						TVec l;
						// k and l hold the raw X and Y slice, and i and j receive what is drawn;
						// the finally block releases all four vectors even if drawing throws.
						MtxVec.CreateIt(out i, out j, out k, out l);
						try
						{
							 k.Size(e);
							 l.Size(e);

							 k.CopyFromArray(XValues.Value, g, 0, e);
							 l.CopyFromArray(YValues.Value, g, 0, e);
							 // Repeats the width test against the padded count. When it passes,
							 // PixelDownSample is called on j with the Y and X slices and i;
							 // otherwise i and j are set to cover k and l.
							 if (c < e / 3 && pixeldownsample && !GetHorizAxis.Logarithmic)
							 {
									j.PixelDownSample(c, l, k, i, equidistantSample);
							 }
							 else
							 {
									i.SetSubRange(k);
									j.SetSubRange(l);
							 }

							 // e becomes the number of points actually drawn, which down-sampling
							 // may have reduced.
							 e = i.Length;
							 System.Drawing.Point[] pts = new System.Drawing.Point[e];
							 for (var m = 0; m < e; m++)
							 {
									pts[m].X = CalcXPosValue(i[m]);
									pts[m].Y = CalcYPosValue(j[m]);
									// In 3D view each point is shifted to the series depth StartZ.
									if (Chart.Aspect.View3D)
										 pts[m] = Chart.Graphics3D.Calculate3DPosition(pts[m], StartZ);
							 }
							 if (LinePen.Visible)
									TeeChart.PolyLineVec(pts, 0, e, Chart.Graphics3D);
						}
						finally
						{
							 MtxVec.FreeIt(ref i, ref j, ref k, ref l);
						}
				 }
			}

			/// <summary>
			/// Stored on LinePen and hidden from designer serialization, so the pen carries the
			/// value.
			/// </summary>
			[Description("Sets Transparency level from 0 to 100%.")]
			[DefaultValue(0)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Category("Appearance")]
			public int Transparency
			{
				 get
				 {
						return LinePen.Transparency;
				 }

				 set
				 {
						LinePen.Transparency = value;
				 }
			}

			/// <summary>
			/// Adds the Marks and Dotted variants after the base gallery entries.
			/// </summary>
			protected override void CreateSubGallery(Steema.TeeChart.Styles.Series.SubGalleryEventHandler AddSubChart)
			{
				 base.CreateSubGallery(AddSubChart);
				 AddSubChart(Steema.TeeChart.Texts.Marks);
				 AddSubChart(Steema.TeeChart.Texts.Dotted);
			}
	 }

	 /// <summary>
	 /// One palette entry: UpToValue is the value the color belongs to and the key Add sorts by;
	 /// GetColor returns Color for the entry's index.
	 /// </summary>
	 public struct GridPalette
	 {
			public double UpToValue;
			public System.Drawing.Color Color;

			public GridPalette(double aValue, System.Drawing.Color aColor)
			{
				 UpToValue = aValue;
				 Color = aColor;
			}
	 }


	 /// <summary>
	 /// Maps numbers to colors through a sorted entry list built for a min/max range, with an
	 /// optional mid color and rainbow end colors. Setters only raise UpdateColor; the list is
	 /// rebuilt only when CheckPalette or a Create method is called.
	 /// </summary>
	 [global::System.Serializable()]
	 [TypeConverter(typeof(ExpandableObjectConverter)), ToolboxItem(false)]
	 public class ColorPalette
	 {
			Color midcolor = Color.Transparent;
			Color topcolor = Color.White;
			Color bottomcolor = Color.Navy;
			GridPaletteStyle palettestyle;
			PaletteScale palettescale;
			/// <summary>
			/// Number of entries a build creates; GetColor also scales values by it.
			/// </summary>
			int palettesteps = 51;
			/// <summary>
			/// Ranges over -1..1, clamped to ±0.99999 by its setter; it moves the split point in
			/// DoClipping and in the BottomToTop rainbow.
			/// </summary>
			double colorbalance = -0.5f;
			/// <summary>
			/// Same range as ColorBalance; sets where the mid color falls, with 0 putting it
			/// halfway through the range.
			/// </summary>
			double colorbalancemid;
			Color topclipoffcolor = Color.Transparent;
			Color bottomclipoffcolor = Color.Transparent;
			bool sharpcontrast = false;
			/// <summary>
			/// Bounds start inverted (+INF min, -INF max), so the first CreatePeakHoldPalette takes
			/// its arguments as the bounds.
			/// </summary>
			internal double IMinValue = Math387.INF;
			internal double IMaxValue = -Math387.INF;
			RainbowSettings rainbow;
			internal List<GridPalette> palette = new List<GridPalette>();
			/// <summary>
			/// Channel values cached by CalcColorRange. IBottom*, IMid* and ITop* hold the end
			/// channels, IRange* holds bottom-to-top or bottom-to-mid differences, and IRangeMid*
			/// holds mid-to-top differences.
			/// </summary>
			internal int IRangeRed;
			internal int IBottomRed;
			internal int IRangeGreen;
			internal int IBottomGreen;
			internal int IRangeBlue;
			internal int IBottomBlue;
			internal int IMidRed;
			internal int IMidGreen;
			internal int IMidBlue;
			internal int IRangeMidRed;
			internal int IRangeMidGreen;
			internal int IRangeMidBlue;
			internal int ITopRed;
			internal int ITopGreen;
			internal int ITopBlue;
			/// <summary>
			/// Set together by InternalRangeSet; IRangeInv is 0 when the range is 0.
			/// </summary>
			internal double IRangeInv;
			internal double IRange;

			/// <summary>
			/// Forwards rainbow changes to this palette's UpdateColor listeners.
			/// </summary>
			void DoUpdateColor(object sender, EventArgs e)
			{
				 if (UpdateColor != null)
						UpdateColor(sender, e);
			}

			/// <summary>
			/// For example, a range of 2..12 gives IRange 10 and IRangeInv 0.1. A zero range leaves
			/// IRangeInv at 0, so GetColor then maps every value to entry 0 instead of dividing by
			/// zero.
			/// </summary>
			void InternalRangeSet(double amin, double amax)
			{
				 IMinValue = amin;
				 IMaxValue = amax;
				 IRange = IMaxValue - IMinValue;
				 IRangeInv = IRange;
				 if (IRange != 0)
						IRangeInv = 1 / IRange;
			}


			/// <summary>
			/// Two-part palette for BottomToTop, split by ColorBalance. aBalance maps -1..1 to
			/// 0..1, and the first round(steps * aBalance) entries cover that share of the range.
			/// The default of -0.5 with 51 steps gives aBalance 0.25 and 13 entries, the last at
			/// min + range/4. Colors use the raw bottom and top channels, not their difference.
			/// </summary>
			void CreateCustomRainbow2Palette()
			{
				 var aBalance = colorbalance * 0.5 + 0.5;
				 double aOffsetDelta = 0;
				 double iIndexDelta = 0;
				 palette.Clear();
				 palette.Capacity = palettesteps;
				 var intOffset = (int)System.Math.Round(palettesteps * (aBalance));
				 if (intOffset > 1)
				 {
						aOffsetDelta = 1 / (double)(intOffset - 1);
						iIndexDelta = (IRange * (aBalance) * aOffsetDelta);
				 }
				 // Rising part: each channel is the bottom channel plus val times the top channel,
				 // with val going from 0 to 1.
				 for (var i = 0; i < intOffset; i++)
				 {
						var val = i * aOffsetDelta;
						var col = Color.FromArgb(IBottomRed + (int)System.Math.Round(val * ITopRed), IBottomGreen + (int)System.Math.Round(val * ITopGreen), IBottomBlue + (int)System.Math.Round(val * ITopBlue));
						Add(IMinValue + iIndexDelta * i, col);
				 }
				 // Deltas are recomputed only when at least two entries remain; with a single
				 // remaining entry, val is 0 anyway.
				 if ((intOffset + 1) < palettesteps)
				 {
						aOffsetDelta = 1 / (double)(palettesteps - intOffset - 1);
						iIndexDelta = (IRange * (1 - aBalance) * aOffsetDelta);
				 }
				 var iMinIndex = IMinValue + IRange * aBalance;
				 // Falling part: each channel is the top channel plus a share of the bottom
				 // channel that shrinks to 0 at the last entry.
				 for (var i = intOffset; i < palettesteps; i++)
				 {
						var val = (palettesteps - i - 1) * aOffsetDelta;
						var col = Color.FromArgb(ITopRed + (int)System.Math.Round(val * IBottomRed), ITopGreen + (int)System.Math.Round(val * IBottomGreen), ITopBlue + (int)System.Math.Round(val * IBottomBlue));
						Add(iMinIndex + iIndexDelta * (i - intOffset), col);
				 }
			}

			/// <summary>
			/// Same two-part build as CreateCustomRainbow2Palette, but for a given start, span and
			/// entry count, with the split fixed at the middle (aBalance 0.5).
			/// CreateCustomRangePalette calls it for one or both halves around the mid color,
			/// adding entries to the same list.
			/// </summary>
			void CreateCustomRainbow3Palette(double minvalue, double range, int apaletteoffset, int apalettesteps, int abottomred, int abottomgreen, int abottomblue, int atopred, int atopgreen, int atopblue)
			{
				 double aAOffsetDelta = 0;
				 double iIndexDelta = 0;
				 double aBalance = 0 * 0.5 + 0.5;
				 var intOffset = (int)System.Math.Round(apalettesteps * (aBalance));
				 if (intOffset > 1)
				 {
						aAOffsetDelta = 1 / (double)(intOffset - 1);
						iIndexDelta = (range * (aBalance) * aAOffsetDelta);
				 }
				 for (var i = 0; i < intOffset; i++)
				 {
						var val = i * aAOffsetDelta;
						var col = Color.FromArgb(abottomred + (int)System.Math.Round(val * atopred), abottomgreen + (int)System.Math.Round(val * atopgreen), abottomblue + (int)System.Math.Round(val * atopblue));
						Add(minvalue + iIndexDelta * i, col);
				 }
				 if ((intOffset + 1) < apalettesteps)
				 {
						aAOffsetDelta = 1 / (double)(apalettesteps - intOffset - 1);
						iIndexDelta = range * (1 - aBalance) * aAOffsetDelta;
				 }
				 var iMinIndex = minvalue + range * aBalance;
				 for (var i = intOffset; i < apalettesteps; i++)
				 {
						var val = (apalettesteps - i - 1) * aAOffsetDelta;
						var col = Color.FromArgb(atopred + (int)System.Math.Round(val * abottomred), atopgreen + (int)System.Math.Round(val * abottomgreen), atopblue + (int)System.Math.Round(val * abottomblue));
						Add(iMinIndex + iIndexDelta * (i - intOffset), col);
				 }
			}


			/// <summary>
			/// Rebuild hook that acts only on range styles. ppsNone keeps the current list, ppsAuto
			/// refits it to the given range, and ppsPeakHold only ever widens the stored range.
			/// Arguments come max first, then min.
			/// </summary>
			internal void CheckPalette(double amax, double amin)
			{

				 if ((palettestyle == GridPaletteStyle.palRange) || (palettestyle == GridPaletteStyle.palRangeDiscrete))
				 {
						switch (palettescale)
						{
							 case PaletteScale.ppsNone:
									break;

							 case PaletteScale.ppsAuto:
									CreateDefaultPalette(amax, amin);
									break;

							 case PaletteScale.ppsPeakHold:
									CreatePeakHoldPalette(amax, amin);
									break;
						}
				 }
			}

			/// <summary>
			/// Narrows a data range by ColorBalance: a positive value raises the minimum and a
			/// negative one lowers the maximum, each by that fraction of the span. For example,
			/// 0..10 with -0.5 becomes 0..5, and with 0.2 it becomes 2..10.
			/// </summary>
			internal void DoClipping(ref double amax, ref double amin)
			{

				 var iMaxValue = amax;

				 var iMinValue = amin;
				 if(colorbalance != 0)
				 {
						if (colorbalance > 0)
							 iMinValue = iMinValue + (iMaxValue - iMinValue) * colorbalance;
						else
							 iMaxValue = iMaxValue + (iMaxValue - iMinValue) * colorbalance;
				 }
				 amax = iMaxValue;
				 amin = iMinValue;
			}

			/// <summary>
			/// Resolves the end colors and caches their channels. Rainbow flags replace the given
			/// colors with pure red, green or blue, and the blocks run in order, so BottomToTop
			/// overrides any bottom and top set earlier. Only these parameter copies change, not
			/// the palette's color properties.
			/// </summary>
			internal void CalcColorRange(Color bottom, Color top, Color mid)
			{
				 
				 if (rainbow.BottomToMid)
				 {
						var bot = rainbow.BottomColor;
						switch (bot)
						{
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
						var bot2 = rainbow.MiddleColor;
						switch (bot2)
						{
							 case BaseColor.bcRed:
									mid = Color.Red;
									break;
							 case BaseColor.bcGreen:
									// The middle green is full intensity (0,255,0), whereas
									// Color.Green used for the ends is (0,128,0).
									mid = Color.FromArgb(0, 255, 0);
									break;
							 case BaseColor.bcBlue:
									mid = Color.Blue;
									break;
						}
				 }
				 if (rainbow.MidToTop)
				 {
						var bot = rainbow.MiddleColor;
						switch (bot)
						{
							 case BaseColor.bcRed:
									mid = Color.Red;
									break;
							 case BaseColor.bcGreen:
									mid = Color.FromArgb(0, 255, 0);
									break;
							 case BaseColor.bcBlue:
									mid = Color.Blue;
									break;
						}
						var bot2 = rainbow.TopColor;
						switch (bot2)
						{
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


				 if (rainbow.BottomToTop)
				 {

						var bot = rainbow.BottomColor;
						switch (bot)
						{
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
						switch (rainbow.TopColor)
						{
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
				 IBottomRed = bottom.R;
				 IBottomGreen = bottom.G;
				 IBottomBlue = bottom.B;
				 ITopRed = top.R;
				 ITopGreen = top.G;
				 ITopBlue = top.B;
				 // With a mid color, IRange* spans bottom to mid and IRangeMid* spans mid to top;
				 // without it, IRange* spans bottom to top and the mid fields keep their old
				 // values.
				 if (useMidColor)
				 {
						IMidRed = mid.R;
						IMidGreen = mid.G;
						IMidBlue = mid.B;
					 	IRangeMidRed = top.R - IMidRed;
						IRangeMidGreen = top.G - IMidGreen;
					 	IRangeMidBlue = top.B - IMidBlue;
					    IRangeRed = IMidRed - IBottomRed;
					 	IRangeGreen = IMidGreen - IBottomGreen;
					 	IRangeBlue = IMidBlue - IBottomBlue;
				 }
				 else
				 {
						IRangeRed = ITopRed - IBottomRed;
						IRangeGreen = ITopGreen - IBottomGreen;
						IRangeBlue = ITopBlue - IBottomBlue;
				 }
				 
			}

			/// <summary>
			/// Inserts before the first entry with a larger UpToValue, keeping the list ascending;
			/// an equal value goes after existing equal entries.
			/// </summary>
			public int Add(double value, Color color)
			{
				 int i;
				 for (i = 0; i < palette.Count; i++)
				 {
						if (value < palette[i].UpToValue)
						{
							 palette.Insert(i, new GridPalette(value, color));
							 return i;
						}
				 }
				 var gp = new GridPalette(value, color);
				 palette.Add(gp);
				 return palette.IndexOf(gp);
			}

			/// <summary>
			/// Signals that the list may no longer match the settings; this class does not rebuild
			/// on its own.
			/// </summary>
			public event EventHandler UpdateColor;

			public void Clear()
			{
				 palette.Clear();
			}

			/// <summary>
			/// Maps value linearly onto 0..PaletteSteps and clamps the result to a valid index, so
			/// values outside the range get the end colors. Convert.ToInt32 rounds half to even:
			/// with range 0..10 and 51 steps, value 5 gives 25.5, which becomes 26. The list must
			/// hold at least PaletteSteps entries.
			/// </summary>
			public Color GetColor(double value)
			{
				 var aIndex = Convert.ToInt32(((value - IMinValue) * IRangeInv) * palettesteps);
				 var aIndex2 = Math387.EnsureRange(0, aIndex, palettesteps - 1);
				 return palette[aIndex2].Color;
			}
			
			/// <summary>
			/// Swaps the bottom and top colors without raising UpdateColor.
			/// </summary>
			public void SwapToBottomColors()
			{
				 var iTopColor = bottomcolor;
				 bottomcolor = topcolor;
				 topcolor = iTopColor;
			}
			
			/// <summary>
			/// Inverts the stored bounds so the next peak-hold build starts from fresh data, then
			/// notifies listeners.
			/// </summary>
			public void ResetPeakScale()
			{
				 IMinValue = Math387.INF;
				 IMaxValue = -Math387.INF;
				 if (UpdateColor != null)
						UpdateColor(this, new EventArgs());
			}

			/// <summary>
			/// Subscribes to the rainbow settings so their changes surface as this palette's
			/// UpdateColor.
			/// </summary>
			public ColorPalette()
			{
				 rainbow = new RainbowSettings();
				 rainbow.UpdateColor += new EventHandler(DoUpdateColor);
			}

			/// <summary>
			/// Rebuilds the list from the given colors and range. NaN or infinite bounds leave
			/// everything unchanged. A range of zero or less still stores the bounds and channels
			/// but keeps the old list and step count.
			/// </summary>
			public void CreateCustomRangePalette(Color bc, Color tc, Color mc, double amin, double amax, int steps)
			{
				 if (Math387.IsNanInf(amin))
						return;
				 if (Math387.IsNanInf(amax))
						return;
				 InternalRangeSet(amin, amax);
				 CalcColorRange(bc, tc, mc);
				
				 double aIndexDelta = 0;
				 double aColorDelta = 0;

				 if (IRange > 0)
				{
					 palettesteps = steps;
						 palette.Clear();
						 palette.Capacity = steps;

				 if (!useMidColor)
				 {
						
						// Without a mid color, BottomToTop uses the balance-split rainbow.
						// Otherwise entries are evenly spaced in value and color over steps - 1
						// gaps. For example, 0..10 with 51 steps from Navy to White puts entry 25
						// at 5.0 with color (128,128,192).
						if (rainbow.BottomToTop)
						{
							 CreateCustomRainbow2Palette();
						}
						else
						{
								aColorDelta = 1d / (palettesteps - 1);
								aIndexDelta = IRange * aColorDelta;
								for (var i = 0; i < palettesteps; i++)
								{
									 var val = i * aColorDelta;
									 var col = Color.FromArgb(IBottomRed + (int)System.Math.Round(val * IRangeRed), IBottomGreen + (int)System.Math.Round(val * IRangeGreen), IBottomBlue + (int)System.Math.Round(val * IRangeBlue));
									 Add(IMinValue + i * aIndexDelta, col);
								}
						 }
						return;
				 }
				 else
				 {
						// Mid color split: aBalance = ColorBalanceMid * 0.5 + 0.5, and the first
						// round(steps * aBalance) entries run from bottom to mid over that share
						// of the range. The default of 0 with 51 steps gives 0.5 and round(25.5) =
						// 26 entries.
						var aBalance = colorbalancemid * 0.5 + 0.5;
						var intOffset = (int)System.Math.Round(palettesteps * (aBalance));
						if (rainbow.BottomToMid)
						{
							 CreateCustomRainbow3Palette(IMinValue, aBalance * IRange, 0, intOffset, IBottomRed, IBottomGreen, IBottomBlue, IMidRed, IMidGreen, IMidBlue);
						}
						else
						{
							 // standard color
							 if (intOffset > 1)
							 {
									aColorDelta = 1 / (double)(intOffset - 1);
									aIndexDelta = (IRange * (aBalance) * aColorDelta);
							 }
							 for (int i = 0; i < intOffset; i++)
							 {
									var val = i * aColorDelta;
									var col = Color.FromArgb(IBottomRed + (int)System.Math.Round(val * IRangeRed), IBottomGreen + (int)System.Math.Round(val * IRangeGreen), IBottomBlue + (int)System.Math.Round(val * IRangeBlue));
									Add(IMinValue + aIndexDelta * i, col);
							 }
						}
						// Upper entries start at the split value and run from mid to top, evenly
						// spaced so the last one lands on the maximum.
						var iMinIndex = IMinValue + IRange * aBalance;
						if (rainbow.MidToTop)
						{
							 CreateCustomRainbow3Palette(iMinIndex, (1 - aBalance) * IRange, intOffset, palettesteps - intOffset, IMidRed, IMidGreen, IMidBlue, ITopRed, ITopGreen, ITopBlue);
						}
						else
						{
							 if ((intOffset + 1) < palettesteps)
							 {
									aColorDelta = 1d / (palettesteps - intOffset - 1);
									aIndexDelta = (IRange * (1 - aBalance) * aColorDelta);
							 }
							 for (int i = intOffset; i < palettesteps; i++)
							 {
									var val = (i - intOffset) * aColorDelta;
									var col = Color.FromArgb(IMidRed + (int)System.Math.Round(val * IRangeMidRed), IMidGreen + (int)System.Math.Round(val * IRangeMidGreen), IMidBlue + (int)System.Math.Round(val * IRangeMidBlue));
									Add(iMinIndex + aIndexDelta * (i - intOffset), col);
							 }
						}
				 }
						
				}

			}

			/// <summary>
			/// Refits to exactly the given range, using the current colors and step count.
			/// </summary>
			public void CreateDefaultPalette(double aMax, double aMin)
			{
				 IMaxValue = aMax;
				 IMinValue = aMin;
				 CreateCustomRangePalette(bottomcolor, topcolor, midcolor, IMinValue, IMaxValue, palettesteps);
			}

			/// <summary>
			/// Widens the stored range to include the new bounds but never shrinks it;
			/// ResetPeakScale starts it over.
			/// </summary>
			public void CreatePeakHoldPalette(double aMax, double aMin)
			{
				 if (aMax > IMaxValue)
						IMaxValue = aMax;
				 if (aMin < IMinValue)
						IMinValue = aMin;
				 CreateCustomRangePalette(bottomcolor, topcolor, midcolor, IMinValue, IMaxValue, palettesteps);
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
			public RainbowSettings Rainbow
			{
				 get
				 {
						return rainbow;
				 }
			}
			
			public bool SharpConstrast
			{
				 get
				 {
						return sharpcontrast;
				 }

				 set
				 {
						if (sharpcontrast != value)
						{
							 sharpcontrast = value;
							 DoUpdateColor(this, new EventArgs());
						}
				 }
			}


		/// <summary>
		/// Turning this off also clears MidColor and the two mid rainbow flags. The MidColor setter
		/// calls back into this setter, but the field is already updated by then, so the recursion
		/// stops after one round.
		/// </summary>
		private bool useMidColor;
      [DefaultValue(false)]
      public bool UseMidColor 
      { 
				get 
				{
					return useMidColor;
				}
				
				set
				{
					 if (useMidColor != value)
					 {
							useMidColor = value;
							if(!useMidColor)
							{
								 MidColor = Color.Transparent;
								 Rainbow.MidToTop = false;
								 Rainbow.BottomToMid = false;
							}
							DoUpdateColor(null,EventArgs.Empty);
					 }
				}
			}

	 
	 	  [DefaultValue(typeof(Color), "Transparent")]
	     public Color MidColor 
	     { 
				get 
				{
					return midcolor;
				}
				
				set
				{
					 if (midcolor != value)
					 {
							midcolor = value;
							DoUpdateColor(this, new EventArgs());
					 }
					  // Any color other than Transparent switches UseMidColor on, and Transparent
					  // switches it off.
					  UseMidColor = value != Color.Transparent;
					  
				}
			}

 	  [DefaultValue(typeof(Color), "Navy")]
      public Color BottomColor {
				get {
						return bottomcolor;
				}
				set {
						 if (bottomcolor != value)
						 {
								bottomcolor = value;
								DoUpdateColor(this, new EventArgs());
						 }
				}
		  }

 	  [DefaultValue(typeof(Color), "White")]
      public Color TopColor {
				get {
						return topcolor;
				}
				set {
						 if (topcolor != value)
						 {
								topcolor = value;
								DoUpdateColor(this, new EventArgs());
						 }
				}
		  }


      [DefaultValue(51)]
      [Description("Number of palette steps.")]
      public int PaletteSteps {
				get {
						return palettesteps;
				}
				set {
						if (palettesteps != value)
						{
							 palettesteps = value;
							 DoUpdateColor(this, new EventArgs());
						}
				}
	   }

      [DefaultValue(GridPaletteStyle.palRange)]
      public GridPaletteStyle PaletteStyle {
				get {
						return palettestyle;
				}
				set {
						if (palettestyle != value)
						{
							 palettestyle = value;
							 DoUpdateColor(this, new EventArgs());
						}
				}
		  	}

		  public PaletteScale PaletteScale {
				get {
						return palettescale;
				}
				set {
						 if (palettescale != value)
						 {
								palettescale = value;
								DoUpdateColor(this, new EventArgs());
						 }
				}
		  	}


		  	[DefaultValue(-0.5f)]
			public double ColorBalance
			{
				 get
				 {
						return colorbalance;
				 }

				 set
				 {
						if (value != colorbalance)
						{
							 // Clamped to just inside -1..1, while the change test above compares
							 // the unclamped value.
							 colorbalance = Math387.EnsureRange(-0.99999, value, 0.99999);
							 DoUpdateColor(this, new EventArgs());
						}
				 }
			}



      public double ColorBalanceMid
      {
				get
				{
					 return colorbalancemid;
				}

				set
				{
					 if (value != colorbalancemid)
					 {
							colorbalancemid = Math387.EnsureRange(-0.99999, value, 0.99999);
							DoUpdateColor(this, new EventArgs());
					 }
				}
		  	}
	 }

	 /// <summary>
	 /// Chooses pure red, green or blue end colors and which segments use them; CalcColorRange
	 /// reads these settings. BottomToMid and MidToTop notify only on a change, while the other
	 /// setters notify on every assignment.
	 /// </summary>
	 [global::System.Serializable()]
	 [TypeConverter(typeof(ExpandableObjectConverter)), ToolboxItem(false)]
	 public class RainbowSettings
	 {
			BaseColor topcolor;
			BaseColor middlecolor = BaseColor.bcGreen;
			BaseColor bottomcolor = BaseColor.bcBlue;
			bool bottomtomid;
			bool midtotop;
			bool bottomtotop;

			internal event EventHandler UpdateColor;
			
			/// <summary>
			/// Restores blue, green and red with all segments off, and notifies listeners once.
			/// </summary>
			public void Reset()
			{
			   bottomcolor = BaseColor.bcBlue;
			   middlecolor = BaseColor.bcGreen;
			   topcolor = BaseColor.bcRed;
			   bottomtomid = false;
			   bottomtotop = false;
			   midtotop = false;
			   if (UpdateColor != null)
					UpdateColor(this, new EventArgs());
			}



        [DefaultValue(false)]
			[Description("Enables rainbow effect between bottom and mid color.")]
        public bool BottomToMid
        {
            get
            {
                return bottomtomid;
            }
            set
            {
                if (bottomtomid != value)
                {
                    bottomtomid = value;
                    if (UpdateColor != null)
                        UpdateColor(this, new EventArgs());
                }
            }
        }

        [Description("Enables rainbow effect between middle and top color.")]
        [DefaultValue(false)]
        public bool MidToTop
        {
            get
            {
                return midtotop;
            }
            set
            {
                if (midtotop != value)
                {
                    midtotop = value;
                    if (UpdateColor != null)
                        UpdateColor(this, new EventArgs());
                }
            }
        }

			[DefaultValue(false)]
			[Description("Enables rainbow effect between bottom and top color.")]
        public bool BottomToTop
        {
            get
            {
                return bottomtotop;
            }
            set
            {
                bottomtotop = value;
                if (UpdateColor != null)
                    UpdateColor(this, new EventArgs());
            }
        }

		  [DefaultValue(BaseColor.bcRed)]
		  [Description("Defines the top base Color.")]
        public BaseColor TopColor {
            get {
                return topcolor;
            }
            set
            {
                topcolor = value;
                if (UpdateColor != null)
                    UpdateColor(this, new EventArgs());
            }
	     }

	     [Description("Defines the mid base Color.")]
	     [DefaultValue(BaseColor.bcGreen)]
        public BaseColor MiddleColor
        {
            get
            {
                return middlecolor;
            }
            set
            {
                middlecolor = value;
                if (UpdateColor != null)
                    UpdateColor(this, new EventArgs());
            }
        }

        [DefaultValue(BaseColor.bcBlue)]
        [Description("Defines the bottom base Color.")]
        public BaseColor BottomColor
        {
            get
            {
                return bottomcolor;
            }
            set
            {
                bottomcolor = value;
                if (UpdateColor != null)
                    UpdateColor(this, new EventArgs());
            }
        }
    }
}
