/*
 * Draws a numeric matrix as a colored bitmap inside a TeeChart series, one colored cell per matrix
 * element, with column j placed at x = j*XStep+XOffset and row i at y = i*YStep+YOffset. Assigning
 * Matrix copies the data into mtx, and FillIndexes then leaves one placeholder point so the chart
 * treats the series as non-empty. Before each chart draw, DoBeforeDrawChart clamps mtx into
 * tempmtx according to ColorBalance and fits the palette to the clamped range. Draw then works out
 * which matrix cells the axes show, optionally resamples them into bmpmtx, and has FillBitmap turn
 * each row into B,G,R triples in the bitmap matrix. DrawBitmap copies those triples into a
 * System.Drawing bitmap and paints it over the screen rectangle from DrawingRegion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Drawing;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;


namespace Zalveria.Math.Tee{


	/// <summary>
	/// Series for plotting matrices.
	/// Similar to Surface or BMSeries but faster and more optimized.
	/// </summary>

	[Serializable()]
	public class MtxGridSeries : Series{
	  /// <summary>
	  /// mtx holds the user's data, tempmtx its ColorBalance-clamped copy that drawing reads, and
	  /// bmpmtx the screen-sized resample used when PixelResample is on. bitmap stores three
	  /// doubles per pixel in blue, green, red order, so its column count is three times the pixel
	  /// width.
	  /// </summary>
	  private TMtx mtx,
		       bmpmtx,
		       tempmtx,
		       bitmap;
	  private bool			pixelresample=false;
	  private TPixelDownSample	pixelmethod=TPixelDownSample.Bilinear;
	  private PixelFormat		pixelformat=PixelFormat.Format24bppRgb;
	  private double		xoffset=0;
	  private double		yoffset=0;
	  private double		xstep=1;
	  private double		ystep=1;
	  private int			legenditemscount=10;
	  private ColorPalette		colorpalette=null;
	  private Rectangle		mtxBoundsStored=new Rectangle();
	  private Rectangle		bmpBoundsStored=new Rectangle();
	  private bool			sampleValues=false;
	  /// <summary>
	  /// Static, so every instance in sample mode shares one random matrix, built on first use.
	  /// </summary>
	  private static TMtx		sampleMtx=null;
	  #region Constructor.
	  /// <summary>
	  /// Initialization of a MtxGridSeries.
	  /// </summary>
	  /// <param name="c">Chart object.</param>

	  public MtxGridSeries(Chart c): base(c){
	    // With no ordering, the placeholder points added by FillIndexes and AddSampleValues are
	    // kept as added rather than sorted.
	    XValues.Order=ValueListOrder.None;
	    colorpalette= new ColorPalette();
	    // A palette change raises UpdateColor, which reaches UpdateColor below and repaints the
	    // series.
	    colorpalette.UpdateColor+=new EventHandler(this.DoUpdateColor);
	    colorpalette.CalcColorRange(colorpalette.BottomColor,colorpalette.TopColor,colorpalette.MidColor);
	    mtx=new TMtx();
	    bmpmtx=new TMtx();
	    tempmtx=new TMtx();
	    bitmap=new TMtx();
	  }

	  /// <summary>
	  /// Initialization of a MtxGridSeries with no chart object.
	  /// </summary>

	  public MtxGridSeries(): this(null){}

	  #endregion

	  #region Destructor.
	  /// <summary>
	  /// Disposes and finalizes the Series object.
	  /// </summary>

	  protected override void Dispose(bool disposing){
	    base.Dispose(disposing);
	  }
	  #endregion

	  private void SwapInteger(ref int a, ref int b){
	    int c=a;
	    a=b;
	    b=c;
	  }

	  private void SwapDouble(ref double a, ref double b){
	    double c=a;
	    a=b;
	    b=c;
	  }

	  private void UpdateColor(){
	    base.Repaint();
	  }

	  private void DoUpdateColor(object sender, EventArgs e){
	    UpdateColor();
	  }

	  /// <summary>
	  /// dst is resized to srclen because the section arrays from GatherPercent are allocated at
	  /// full percent length, and only their first srclen entries are filled.
	  /// </summary>
	  private static void CopyFromArray(double[] src, int srclen, TVec dst){
	    dst.Size(srclen);
	    ((TMtxVec)dst).CopyFromArray(src,0,0,srclen);
	  }

	  /// <summary>
	  /// Clears all series points and adds one placeholder point; the picture comes from the
	  /// matrix, not from point values. Update and the Matrix setter go through here.
	  /// </summary>
	  private void FillIndexes(){
	    mtxBoundsStored.X=0;
	    mtxBoundsStored.Y=0;
	    mtxBoundsStored.Width=0;
	    mtxBoundsStored.Height=0;
	    bmpBoundsStored.X=0;
	    bmpBoundsStored.Y=0;
	    bmpBoundsStored.Width=0;
	    bmpBoundsStored.Height=0;
	    Clear();
	    if (mtx!=null) Add(0);
	  }

	  /// <summary>
	  /// Two-band rainbow for a row of 0..1 fractions. The split point s maps ColorBalanceMid to
	  /// 0..1, e.g. ColorBalanceMid 0.2 gives s = 0.6. Fractions at or below s are scaled by 1/s
	  /// (0.3 becomes 0.5) and colored from the bottom values. Fractions above s are normalized
	  /// over the span s..1, flipped with SubFrom(1), and colored with bottom and top swapped. Each
	  /// band is scattered back to its own pixel positions in the given bitmap row.
	  /// </summary>
	  private void ApplyColor2Rainbow(TVec percent, TVec rv, TVec gv, TVec bv, int bitmaprow, TMtx bitmap){
	    double s = 0.5 * colorpalette.ColorBalanceMid + 0.5;
	    TVec rgbP, tmpvec;
	    MtxVec.CreateIt(out rgbP,out tmpvec);
	    try{
	      int[]   sec1index,
		      sec2index;
	      double[]sec1values,
		      sec2values;
	      int     sec1len,
		      sec2len;
	      GatherPercent(percent,out sec1index,out sec2index,out sec1values,out sec2values,out sec1len,out sec2len,s);
	      // Compute Bottom->Mid (Red, Green and Blue)
	      CopyFromArray(sec1values,sec1len,rgbP);
	      ((TMtxVec)rgbP).Scale(1/s);
	      // Here the top color values are passed as the range argument of ApplyColorRange, so each
	      // channel is percent*ITop + IBottom.
	      ApplyColorRange(colorpalette.IBottomRed,colorpalette.ITopRed,colorpalette.IBottomGreen,colorpalette.ITopGreen,colorpalette.IBottomBlue,colorpalette.ITopBlue,rgbP,rv,gv,bv);
	      // rv, gv and bv now hold sec1len entries, one for each index in sec1index.
	      ScatterToBitmap(rv,gv,bv,sec1index,bitmaprow,bitmap);
	      // Compute Mid->Top (Red, Green and Blue)
	      CopyFromArray(sec2values,sec2len,tmpvec);
	      ((TMtxVec)rgbP).Normalize(tmpvec,s,1-s);
	      ((TDenseMtxVec)rgbP).SubFrom(1);
	      // The bottom and top arguments are swapped relative to the first band, and the band's
	      // percent was flipped just above.
	      ApplyColorRange(colorpalette.ITopRed,colorpalette.IBottomRed,colorpalette.ITopGreen,colorpalette.IBottomGreen,colorpalette.ITopBlue,colorpalette.IBottomBlue,rgbP,rv,gv,bv);
	      ScatterToBitmap(rv,gv,bv,sec2index,bitmaprow,bitmap);
	    }finally{
	      MtxVec.FreeIt(ref rgbP, ref tmpvec);
	    }
	  }

	  /// <summary>
	  /// Like ApplyColor2Rainbow, but with a mid color. s1 and s2 are the midpoints of the two
	  /// halves, e.g. s = 0.5 gives s1 = 0.25 and s2 = 0.75. Each half is split in two only when
	  /// its Rainbow flag (BottomToMid, MidToTop) is set; otherwise the whole half is colored with
	  /// one linear range.
	  /// </summary>
	  private void ApplyColor3Rainbow(TVec percent, TVec red, TVec green, TVec blue, int bitmaprow, TMtx bitmap){
	    double s = 0.5 * colorpalette.ColorBalanceMid + 0.5;
	    double s1 = 0.5 * s;
	    double s2 = 0.5 * (1-s) + s;
	    TVec tmp, tmp2;
	    MtxVec.CreateIt(out tmp,out tmp2);
	    try{
	      int[]   sec1index,
		      sec2index,
		      sec3index,
		      sec4index;
	      double[]sec1values,
		      sec2values,
		      sec3values,
		      sec4values;
	      int     sec1len,
		      sec2len,
		      sec3len,
		      sec4len;
	      GatherPercent(percent,out sec1index,out sec2index,out sec3index,out sec4index,out sec1values,out sec2values,out sec3values,out sec4values,out sec1len,out sec2len,out sec3len,out sec4len,s,s1,s2);
	      // Compute Bottom->Mid (Red, Green and Blue)
	      if (colorpalette.Rainbow.BottomToMid){
		// sec1 holds fractions up to s1, scaled by 1/s1 and colored bottom to mid; sec2 holds (s1,
		// s] and is normalized over s1..s, flipped and colored mid back toward bottom.
		CopyFromArray(sec1values,sec1len,tmp);
		((TMtxVec)tmp).Scale(1/s1);
		ApplyColorRange(colorpalette.IBottomRed,colorpalette.IMidRed,colorpalette.IBottomGreen,colorpalette.IMidGreen,colorpalette.IBottomBlue,colorpalette.IMidBlue,tmp,red,green,blue);
		ScatterToBitmap(red, green, blue, sec1index, bitmaprow, bitmap);
		CopyFromArray(sec2values,sec2len,tmp2);
		((TMtxVec)tmp).Normalize(tmp2,s1,s-s1);
		((TDenseMtxVec)tmp).SubFrom(1);
		ApplyColorRange(colorpalette.IMidRed,colorpalette.IBottomRed,colorpalette.IMidGreen,colorpalette.IBottomGreen,colorpalette.IMidBlue,colorpalette.IBottomBlue,tmp,red,green,blue);
		ScatterToBitmap(red,green,blue,sec2index,bitmaprow,bitmap);
	      }else{
		// With BottomToMid off, GatherPercent has put every fraction up to s into sec1.
		// SharpConstrast leaves them unscaled, so they reach only part of the color range.
		CopyFromArray(sec1values,sec1len,tmp);
		if (!colorpalette.SharpConstrast){
		  ((TMtxVec)tmp).Scale(1/s);
		}
		ApplyColorRange(colorpalette.IBottomRed,colorpalette.IRangeRed,colorpalette.IBottomGreen,colorpalette.IRangeGreen,colorpalette.IBottomBlue,colorpalette.IRangeBlue,tmp,red,green,blue);
		ScatterToBitmap(red, green, blue, sec1index, bitmaprow, bitmap);
	      }
	      // Compute Mid->Top (Red, Green and Blue)
	      if (colorpalette.Rainbow.MidToTop){
		// sec3 holds (s, s2] normalized over s..s2 and colored mid to top; sec4 holds fractions
		// above s2, normalized over s2..1, flipped and colored top back toward mid.
		CopyFromArray(sec3values,sec3len,tmp2);
		((TMtxVec)tmp).Normalize(tmp2,s,s2-s);
		ApplyColorRange(colorpalette.IMidRed,colorpalette.ITopRed,colorpalette.IMidGreen,colorpalette.ITopGreen,colorpalette.IMidBlue,colorpalette.ITopBlue,tmp,red,green,blue);
		ScatterToBitmap(red, green, blue, sec3index, bitmaprow, bitmap);
		CopyFromArray(sec4values,sec4len,tmp2);
		((TMtxVec)tmp).Normalize(tmp2,s2,1-s2);
		((TDenseMtxVec)tmp).SubFrom(1);
		ApplyColorRange(colorpalette.ITopRed,colorpalette.IMidRed,colorpalette.ITopGreen,colorpalette.IMidGreen,colorpalette.ITopBlue,colorpalette.IMidBlue,tmp,red,green,blue);
		ScatterToBitmap(red, green, blue, sec4index, bitmaprow, bitmap);
	      }else{
		if (!colorpalette.SharpConstrast){
		  // With MidToTop off, sec3 holds every fraction above s. Without SharpConstrast it is
		  // normalized over s..1; with it the raw fractions are used directly.
		  CopyFromArray(sec3values,sec3len,tmp2);
		  ((TMtxVec)tmp).Normalize(tmp2,s,1-s);
		}else CopyFromArray(sec3values,sec3len,tmp);
		ApplyColorRange(colorpalette.IMidRed,colorpalette.IRangeMidRed,colorpalette.IMidGreen,colorpalette.IRangeMidGreen,colorpalette.IMidBlue,colorpalette.IRangeMidBlue,tmp,red,green,blue);
		ScatterToBitmap(red, green, blue, sec3index, bitmaprow, bitmap);
	      }
	    }finally{
	      MtxVec.FreeIt(ref tmp, ref tmp2);
	    }
	  }

	  /// <summary>
	  /// Splits fractions into four index/value lists in one pass. Example with s = 0.5, slow =
	  /// 0.25, shigh = 0.75 and both flags on: 0.8 goes to sec4, 0.6 to sec3, 0.3 to sec2, and 0.1
	  /// and 0.5 go to sec1. A fraction exactly at s counts as lower. With a flag off, its half
	  /// collapses into sec1 or sec3.
	  /// </summary>
	  private void GatherPercent(TVec percent, out int[] sec1index, out int[] sec2index, out int[] sec3index, out int[] sec4index, out double[] sec1values, out double[] sec2values, out double[] sec3values, out double[] sec4values, out int sec1len, out int sec2len, out int sec3len, out int sec4len, double s, double slow, double shigh){
	    // Sort in 4 sections
	    bool midToTop=colorpalette.Rainbow.MidToTop;
	    bool bottomToMid=colorpalette.Rainbow.BottomToMid;
	    sec1len=0;
	    sec2len=0;
	    sec3len=0;
	    sec4len=0;
	    // Each list is allocated at full length because any one section may receive every
	    // fraction; the len counters record how much is filled.
	    sec1index=new int[percent.Length];
	    sec2index=new int[percent.Length];
	    sec3index=new int[percent.Length];
	    sec4index=new int[percent.Length];
	    sec1values=new double[percent.Length];
	    sec2values=new double[percent.Length];
	    sec3values=new double[percent.Length];
	    sec4values=new double[percent.Length];
	    double[] tmp=new double[percent.Length];
	    // tmp is read below as the plain values of percent and is handed back through DismissIt in
	    // finally.
	    MtxVec.Enlist(percent,ref tmp);
	    try{
	      double v;
	      for (int i=0; i<percent.Length; i++){
		v=tmp[i];
		if (v>s){
		  if (v>shigh && midToTop){
		    sec4index[sec4len]=i;
		    sec4values[sec4len]=v;
		   sec4len++;
		  }else{
		    sec3index[sec3len]=i;
		    sec3values[sec3len]=v;
		    sec3len++;
		  }
		}else{
		  if (v>slow && bottomToMid){
		    sec2index[sec2len]=i;
		    sec2values[sec2len]=v;
		    sec2len++;
		  }else{
		    sec1index[sec1len]=i;
		    sec1values[sec1len]=v;
		    sec1len++;
		  }
		}
	      }
	    }finally{
	      MtxVec.DismissIt(ref tmp);
	    }
	  }

	  /// <summary>
	  /// Two-section form for ApplyColor2Rainbow: a fraction above s goes to sec2, one equal to or
	  /// below s goes to sec1, and the original indexes are kept for scattering.
	  /// </summary>
	  private void GatherPercent(TVec percent, out int[] sec1index, out int[] sec2index, out double[] sec1values, out double[] sec2values, out int sec1len, out int sec2len, double s){
	    // Sort in 2 sections
	    sec1len=0;
	    sec2len=0;
	    sec1index=new int[percent.Length];
	    sec2index=new int[percent.Length];
	    sec1values=new double[percent.Length];
	    sec2values=new double[percent.Length];
	    double[] tmp=new double[percent.Length];
	    MtxVec.Enlist(percent,ref tmp);
	    try{
	      for (int i=0; i<percent.Length; i++){
		if (tmp[i]>s){
		  sec2index[sec2len]=i;
		  sec2values[sec2len]=tmp[i];
		  sec2len++;
		}else{
		  sec1index[sec1len]=i;
		  sec1values[sec1len]=tmp[i];
		  sec1len++;
		}
	      }
	    }finally{
	      MtxVec.DismissIt(ref tmp);
	    }
	  }

	  /// <summary>
	  /// Writes colors for scattered pixels. Pixel index p of the row becomes element 3p, and three
	  /// sub-ranges starting at the row's blue, green and red positions let one index vector place
	  /// all three channels. Example: 30 columns, row 2, pixel 4 gives blue at 72, green at 73 and
	  /// red at 74. An empty band writes nothing.
	  /// </summary>
	  private void ScatterToBitmap(TVec rv, TVec gv, TVec bv, int[] scatterarr, int bitmaprow, TMtx bitmap){
	    TVec indices;
	    int cols=bitmap.Cols;
	    int offset=(bitmap.Cols)*bitmaprow;
	    int[] scatterintarr=new int[rv.Length];
	    if (rv.Length>0){
	      for (int i=0; i<rv.Length; i++) scatterintarr[i]=scatterarr[i]*3;
	      MtxVec.CreateIt(out indices);
	      try{
		indices.IsInteger=true;
		((TMtxVec)indices).CopyBinaryFromArray(scatterintarr);
		// The shortened lengths cols-1 and cols-2 keep each shifted sub-range inside the row.
		bitmap.SetSubRange(offset,cols);
		((TMtxVec)bitmap).ScatterByIndexes(bv,indices);
		bitmap.SetSubRange(offset+1,cols-1);
		((TMtxVec)bitmap).ScatterByIndexes(gv,indices);
		bitmap.SetSubRange(offset+2,cols-2);
		((TMtxVec)bitmap).ScatterByIndexes(rv,indices);
		// Restores the full view so later whole-matrix calls are not limited to this row.
		bitmap.SetFullRange();
	      }finally{
		MtxVec.FreeIt(ref indices);
	      }
	    }
	  }

	  /// <summary>
	  /// Used when every pixel of the row has just been colored in order, so a stride-3 copy fills
	  /// blue, green and red directly without index lists.
	  /// </summary>
	  private void CopyToBitmap(TVec rv, TVec gv, TVec bv, int bitmaprow, TMtx bitmap){
	    int offset=bitmaprow*bitmap.Cols;
	    ((TMtxVec)bitmap).ScatterByIncr(bv,3,offset);
	    ((TMtxVec)bitmap).ScatterByIncr(gv,3,offset+1);
	    ((TMtxVec)bitmap).ScatterByIncr(rv,3,offset+2);
	  }

	  /// <summary>
	  /// Colors one data row between startcol and stopcol, both inclusive, into bitmap row k. k
	  /// counts from startrow and is mirrored when flipvertical is set, so data row startrow lands
	  /// on the last bitmap row.
	  /// </summary>
	  private void ComputeRangePalette(int row, int startcol, int stopcol, int startrow, TMtx data, bool flipvertical, TMtx bitmap){
	    TVec percent;
	    MtxVec.CreateIt(out percent);
	    try{
	      int offset=data.Cols*row;
	      int k=row-startrow;
	      int renglon=stopcol-startcol+1;
	      percent.Size(renglon);
	      if (flipvertical) k=bitmap.Rows-k-1;
	      if (colorpalette.PaletteStyle==GridPaletteStyle.palRange){
		((TMtxVec)percent).Normalize(data,colorpalette.IMinValue,1/colorpalette.IRangeInv,offset+startcol,0,renglon);
		// Map percent to real colors
		MapToColors(percent,k,bitmap);
	      }
	      // The span passed for the discrete style is the range divided by palette.Count-1, so the
	      // normalized values count palette steps rather than fractions, and MapToPaletteColors
	      // truncates them to entry indices.
	      if (colorpalette.PaletteStyle==GridPaletteStyle.palRangeDiscrete){
		((TMtxVec)percent).Normalize(data,colorpalette.IMinValue,1/(colorpalette.IRangeInv*(colorpalette.palette.Count-1)),offset+startcol,0,renglon);
		MapToPaletteColors(percent,k,bitmap);
	      }
	    }finally{
	      MtxVec.FreeIt(ref percent);
	    }
	  }

	  /// <summary>
	  /// Each channel becomes percent*range + bottom and takes the length of percent. Example:
	  /// percent 0.5, bottom 10, range 100 gives 60. The values stay doubles until DrawBitmap
	  /// truncates them to bytes.
	  /// </summary>
	  private void ApplyColorRange(int rbottom, int rrange, int gbottom, int grange, int bbottom, int brange, TVec percent, TVec r, TVec g, TVec b){
	    ((TMtxVec)r).Mul(percent,rrange);
	    ((TDenseMtxVec)r).Add(rbottom);
	    ((TMtxVec)g).Mul(percent,grange);
	    ((TDenseMtxVec)g).Add(gbottom);
	    ((TMtxVec)b).Mul(percent,brange);
	    ((TDenseMtxVec)b).Add(bbottom);
	  }

	  /// <summary>
	  /// Truncation turns each palette-step value into an entry index, e.g. 2.8 selects entry 2.
	  /// The colors are written as contiguous B,G,R triples from the start of the bitmap row.
	  /// </summary>
	  private void MapToPaletteColors(TVec pct, int bitmaprow, TMtx bitmap){
	    int[] ipct=null;
	    ((TMtxVec)pct).Trunc(ref ipct);
	    double[] data=new double[pct.Length*3];
	    Color c;
	    int offset;
	    for (int i=0; i<pct.Length; i++){
	      c=colorpalette.palette[ipct[i]].Color;
	      offset=3*i;
	      data[offset]=(double)c.B;
	      data[offset+1]=(double)c.G;
	      data[offset+2]=(double)c.R;
	    }
	    ((TMtxVec)bitmap).CopyFromArray(data,0,bitmaprow*bitmap.Cols,pct.Length*3);
	  }

	  /// <summary>
	  /// Picks the coloring rule in priority order: UseMidColor selects the three-color rainbow,
	  /// otherwise Rainbow.BottomToTop selects the two-color rainbow, and otherwise one linear
	  /// bottom-to-top range is applied to the whole row.
	  /// </summary>
	  private void MapToColors(TVec pct, int bitmaprow, TMtx bitmap){
	    TVec r,g,b;
	    MtxVec.CreateIt(out r,out g,out b);
	    try{
	      if (colorpalette.UseMidColor) ApplyColor3Rainbow(pct,r,g,b,bitmaprow,bitmap);
	      else
		if (colorpalette.Rainbow.BottomToTop)  ApplyColor2Rainbow(pct,r,g,b,bitmaprow,bitmap);
	      else{
		ApplyColorRange(colorpalette.IBottomRed,colorpalette.IRangeRed,colorpalette.IBottomGreen,colorpalette.IRangeGreen,colorpalette.IBottomBlue,colorpalette.IRangeBlue, pct, r, g, b);
		CopyToBitmap(r,g,b,bitmaprow,bitmap);
	      }
	    }finally{
	      MtxVec.FreeIt(ref r,ref g,ref b);
	    }
	  }

	  /// <summary>
	  /// ColorBalance 0 copies unchanged. A positive balance raises the lower limit by that share
	  /// of the span, and a negative one lowers the upper limit. Example with max 10 and min 0:
	  /// balance 0.2 gives lm = 2, and balance -0.3 gives um = 7. The limits are passed both as
	  /// thresholds and as replacement values, so out-of-range values are clamped to them.
	  /// </summary>
	  private void DoClipping(TMtx src, TMtx dst){
	    if (colorpalette.ColorBalance==0) dst.Copy(src);
	    else{
	      double um,lm;
	      src.MaxMin(out um, out lm);
	      if (colorpalette.ColorBalance>0) lm+=(um-lm)*colorpalette.ColorBalance;
	      else um+=(um-lm)*colorpalette.ColorBalance;
	      dst.ThresholdGT_LT(src,um,um,lm,lm);
	    }
	  }

	  /// <summary>
	  /// Fills the bitmap matrix from the data rows aBounds.Top through aBounds.Bottom, both
	  /// inclusive. Callers build rectangles whose Width and Height are the last index minus the
	  /// first, so Right and Bottom are the last cell, not one past it.
	  /// </summary>
	  private void FillBitmap(Rectangle aBounds, bool flipvertical, TMtx data, TMtx bitmap){
	    int i,indx;
	    Color colorpixel;
	    double[] piso=null;
	    double[] pixelsvertical=new double[bitmap.Cols];
	    int xBounds=aBounds.X;
	    int	yBounds=aBounds.Y;
	    int wBounds=aBounds.Width;
	    int	hBounds=aBounds.Height;
	    Rectangle hret=new Rectangle(xBounds,yBounds,wBounds,hBounds);

	    for (int h=hret.Top; h<=hret.Bottom; h++){
	      switch(colorpalette.PaletteStyle){
		case GridPaletteStyle.palRange:
		  ComputeRangePalette(h,
				      hret.Left,
				      hret.Right,
				      hret.Top,
				      data,
				      flipvertical,
				      bitmap);
		  break;
		case GridPaletteStyle.palRangeDiscrete:
		  ComputeRangePalette(h,
				      hret.Left,
				      hret.Right,
				      hret.Top,
				      data,
				      flipvertical,
				      bitmap);
		  break;
		case GridPaletteStyle.palCustom:
		  // Get this entire row
		  int bmprow=flipvertical?(bitmap.Rows-1-(h-hret.Top)):h-hret.Top;
		  // The view is narrowed to row h so CopyToArray yields just that row, then reset so data
		  // is whole again.
		  data.SetSubRange(data.Cols*h,data.Cols);
		  data.CopyToArray(ref piso);
		  data.SetSubRange();
		  int PalCount=colorpalette.palette.Count;
		  colorpixel=Color.Empty;
		  // Each value takes the first palette entry whose UpToValue is at least the value, and
		  // the last entry when none is. Example with limits 1, 5, 10: the value 3 gets the second
		  // entry and 12 gets the last. An empty palette leaves Color.Empty, whose channels are 0.
		  for (indx=hret.Left; indx<=hret.Right; indx++){
		    if (PalCount>0){
		      // Check default color
		      colorpixel=colorpalette.palette[PalCount-1].Color;
		      for (i=0; i<PalCount; i++){
			if (colorpalette.palette[i].UpToValue>=piso[indx]){
			  colorpixel=colorpalette.palette[i].Color;
			  break;
			}
		      }
		    }
		    // Pixel position is measured from hret.Left so the row starts at bitmap column 0.
		    i=3*(indx-hret.Left);
		    pixelsvertical[i]=(double)colorpixel.B;
		    pixelsvertical[i+1]=(double)colorpixel.G;
		    pixelsvertical[i+2]=(double)colorpixel.R;
		  }
		  ((TMtxVec)bitmap).CopyFromArray(pixelsvertical,0,bmprow*bitmap.Cols,bitmap.Cols);

		  break;
	      }
	    }
	  }

	  /// <summary>
	  /// Converts a rectangle of matrix indexes to screen pixels. Each cell is centered on its
	  /// sample, so the edges are widened by half a step and then limited to the series extents.
	  /// Example: Left 0 with step 1 and offset 0 gives -0.5, the same as MinXValue.
	  /// </summary>
	  private Rectangle DrawingRegion(Rectangle mr){
	    double maxxsample=System.Math.Max(MinXValue(), (mr.Left-0.5)*xstep+xoffset);
	    double minxsample=System.Math.Min(MaxXValue(), (mr.Right+0.5) *xstep+xoffset);
	    double maxysample=System.Math.Max(MinYValue(), (mr.Top-0.5)*ystep+yoffset);
	    double minysample=System.Math.Min(MaxYValue(), (mr.Bottom+0.5) *ystep+yoffset);
	    int maxx=GetHorizAxis.CalcPosValue(maxxsample);
	    int minx=GetHorizAxis.CalcPosValue(minxsample);
	    int maxy=GetVertAxis.CalcPosValue(maxysample);
	    int miny=GetVertAxis.CalcPosValue(minysample);
	    // Check min a max are in correct order as axis may be inverted ...
	    if (maxx>minx) SwapInteger(ref maxx,ref minx);
	    if (maxy>miny) SwapInteger(ref maxy,ref miny);
	    // Form the new rectangle. Use Graphics3D DrawImage.
	    Rectangle newr=new Rectangle(maxx,maxy,minx-maxx,miny-maxy);
	    return newr;
	  }

	  /// <summary>
	  /// Bitmap width is Cols/3 because each pixel takes three values. Rows are copied one at a
	  /// time at Scan0+Stride*row because Stride can be larger than the row's byte count.
	  /// Format24bppRgb stores bytes as blue, green, red, which is why every writer here uses that
	  /// order.
	  /// </summary>
	  private void DrawBitmap(Rectangle r, TMtx bitmap){
	    if (bitmap.Rows>0 && bitmap.Cols>0){
	      Bitmap tmpbmp=new Bitmap(bitmap.Cols/3,bitmap.Rows,pixelformat);
	      BitmapData bmpData=tmpbmp.LockBits(new Rectangle(0,0,tmpbmp.Width,tmpbmp.Height),ImageLockMode.WriteOnly,tmpbmp.PixelFormat);
	      byte[] pRow=new byte[bitmap.Cols];
	      for (int row=0; row<bitmap.Rows; row++){
		((TMtxVec)bitmap).CopyToArray(ref pRow,TRounding.rnTrunc,0,row*bitmap.Cols,bitmap.Cols);
		// Marshal bitmap data
		System.Runtime.InteropServices.Marshal.Copy(pRow,0,(IntPtr)((long)bmpData.Scan0+bmpData.Stride*row),bitmap.Cols);
	      }
	      tmpbmp.UnlockBits(bmpData);
					// Prepare to draw the image
	      Chart.Graphics3D.PrepareDrawImage();
	      Chart.Graphics3D.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.None;
	      // Without resampling, the bitmap has one pixel per cell and is drawn into the rectangle
	      // r. Resampled bitmaps already match that size and are drawn at r's top-left corner.
	      if (!pixelresample) Chart.Graphics3D.Draw(r,tmpbmp,false);
	      else Chart.Graphics3D.Draw(r.Left,r.Top,tmpbmp);
	      tmpbmp.Dispose();
	    }
	  }

	  /// <summary>
	  /// Draws MtxGrid.
	  /// </summary>

	  public override void Draw() {
	    if (mtx!=null && mtx.Length>0){
	      // Turns the axis ends into cell indexes by inverting x = j*xstep+xoffset. Example:
	      // xoffset 10, xstep 2 and an axis from 10 to 50 give samples 0 to 20.
	      int minsample=(int)System.Math.Round((GetHorizAxis.CalcPosPoint(GetHorizAxis.IStartPos)-xoffset)/xstep);
	      int maxsample=(int)System.Math.Round((GetHorizAxis.CalcPosPoint(GetHorizAxis.IEndPos)-xoffset)/xstep);
	      int minvsample=(int)System.Math.Round((GetVertAxis.CalcPosPoint(GetVertAxis.IStartPos)-yoffset)/ystep);
	      int maxvsample=(int)System.Math.Round((GetVertAxis.CalcPosPoint(GetVertAxis.IEndPos)-yoffset)/ystep);
	      // Check this samples a range are in correct order as axis may be inverted
	      if (maxsample<minsample) SwapInteger(ref maxsample,ref minsample);
	      if (minvsample>maxvsample) SwapInteger(ref maxvsample,ref minvsample);
	      // Check if out of range
	      minsample=System.Math.Max(minsample,0);
	      minvsample=System.Math.Max(minvsample,0);
	      maxsample=System.Math.Min(maxsample,mtx.Cols-1);
	      maxvsample=System.Math.Min(maxvsample,mtx.Rows-1);
	      Rectangle mr=new Rectangle(minsample,minvsample,maxsample-minsample,maxvsample-minvsample);
	      // Recompute new screen bounds to draw
	      Rectangle orgBounds=DrawingRegion(mr);
	      // Resampling sizes bmpmtx to the screen area, (width+1) by (height+1) pixels, and has
	      // PixelResample reduce the visible window of tempmtx into it. FillBitmap then reads all
	      // of bmpmtx. Without it there is one bitmap pixel per visible cell.
	      if (pixelresample){
		int	tcol=orgBounds.Width+1;
		int	trow=orgBounds.Height+1;
		if (tcol>0 && trow>0){
		  bitmap.Size(trow,tcol*3);		  
		  bmpmtx.Size(trow,tcol);
		  tempmtx.PixelResample(bmpmtx,mr,pixelmethod);
		  // flipvertical is true because screen y grows downward, so matrix row 0 must end up on
		  // the image's bottom row.
		  FillBitmap(new Rectangle(0,0,tcol-1,trow-1),true,bmpmtx,bitmap);
		  DrawBitmap(orgBounds,bitmap);
		}
	      }else{
		int	tcol=mr.Width+1;
		int	trow=mr.Height+1;
		if (tcol>0 && trow>0){
		  bitmap.Size(trow,tcol*3);
		  FillBitmap(mr,true,tempmtx,bitmap);
		  DrawBitmap(orgBounds,bitmap);
		}
	      }
	    }
	  }

	  /// <summary>
	  /// Draws MtxGridSeries. Prepares palette.
	  /// </summary>

	  protected override void DoBeforeDrawChart(){
 	    // Order matters: sample data is loaded first, then clamped into tempmtx, which Draw reads,
 	    // and the palette is fitted to tempmtx's clamped maximum and minimum.
 	    base.DoBeforeDrawChart();
	    if (sampleValues){
	      mtx.Assign(getSampleMatrix(30));
	      FillIndexes();
	    }
	    DoClipping(mtx,tempmtx);
	    if (pixelresample) base.ShowInLegend=false;
	    double a,b;
	    ((TDenseMtxVec)tempmtx).MaxMin(out a,out b);
	    colorpalette.CheckPalette(a,b);
	  }

	  /// <summary>
	  /// Returns the number of reals to use for the legend graphic. 
	  /// </summary>
	  /// <returns>Number of real samples to display in the Legend.</returns>

	  protected override int CountLegendItems() {
	    int r=0;
	    switch(colorpalette.PaletteStyle){
	      // The legend shows one more item than there are palette entries, capped by
	      // LegendItemsCount (1 to 200); a custom palette shows one item an entry, not capped.
	      case GridPaletteStyle.palRange:		r=System.Math.Min(colorpalette.palette.Count+1, legenditemscount); break;
	      case GridPaletteStyle.palCustom:		r=colorpalette.palette.Count;break;
	      default:	r=System.Math.Min(colorpalette.palette.Count+1, legenditemscount); break;
	    }
	    return r;
	  }

	  /// <summary>
	  /// Assigns a new color to the Legend Item.
	  /// </summary>
	  /// <param name="index">Index of the Legend item to assign the color.</param>

	  protected override Color LegendItemColor(int index) {
	    Color legcolor=Color.Empty;
	    int legcount=CountLegendItems();
	    if (colorpalette.palette.Count!=0){
	      // The legend lists palette entries from last to first, and idx spreads legcount items
	      // across them. Example: 21 entries and 10 items give idx = 20/9; item 3 takes entry
	      // 21-7-1 = 13, and the final item always takes entry 0.
	      double idx=((double)colorpalette.palette.Count-1)/((double)legcount-1);
	      if (colorpalette.PaletteStyle==GridPaletteStyle.palCustom){
		legcolor=colorpalette.palette[colorpalette.palette.Count-index-1].Color;
	      }else{
		if (index<legcount-1){
		  int palindex=(int)System.Math.Round(index*idx);
		  legcolor=colorpalette.palette[colorpalette.palette.Count-palindex-1].Color;
		}else legcolor=colorpalette.palette[0].Color;
	      }
	    }
	    return legcolor;
	  }

	  /// <summary>
	  /// numValues matters only on the first call: 30 gives a 10 by 30 matrix of Gaussian random
	  /// values, kept for all later calls.
	  /// </summary>
	  private TMtx getSampleMatrix(int numValues){
	    if (sampleMtx==null){
	      sampleMtx=new TMtx();
	      sampleMtx.Size(numValues/3,numValues);
	      ((TMtxVec)sampleMtx).RandGauss();
	    }
	    return sampleMtx;
	  }

	override protected void DoAfterDrawValues(){
	  // In sample mode the matrix is emptied after drawing. sampleValues stays true, so the next
	  // DoBeforeDrawChart loads the sample again.
	  base.DoAfterDrawValues();
	  if (sampleValues){
	    mtx.Size(0,0);
	    FillIndexes();
	  }
	}

	/// <summary>
	/// Adds one placeholder point. Sample mode is switched on only when the matrix is empty, so
	/// a series holding data keeps it, and sampling is not already on.
	/// </summary>
	override protected void AddSampleValues(int numValues){
	  if (this.Matrix!=null && this.Matrix.Rows==0 && this.Matrix.Cols==0 && !sampleValues){
	    base.Add(0,0);
	    sampleValues=true;
	  }else{
	    base.Add(0,0);
	  }
	}

	/// <summary>
	/// Prepares the series for the chart gallery.
	/// </summary>

	public override void PrepareForGallery(bool IsEnabled){
	  base.FillSampleValues(30);
	}

	/// <summary>
	/// Updates the MtxGridSeries.
	/// </summary>

	public void Update(){
	  FillIndexes();
	}

	/// <summary>
	/// Converts MtxGridSeries to Legend item.
	/// </summary>
	/// <param name="series">MtxGridSeries to take the value range and palette from.</param>
	/// <param name="direction">Orientation of the color scale.</param>

	public void SeriesToLegend(MtxGridSeries series, ColorScaleLegend direction){
	  // Makes this series a color scale for another one. Its own matrix becomes a 2000-cell column
	  // or row; axisData is set over Matrix so Ramp fills the matrix. Offset and step are set so
	  // the 2000 cells span the source's value range, e.g. min 0 and max 10 give a step of 0.005.
	  // The palette settings are then copied from the source.
	  if (series.Matrix.Length>0){
	    TVec axisData=new TVec();
	    switch (direction){
	      case ColorScaleLegend.cslVertical:
		// The size is set on mtx directly rather than through the Matrix setter, so sampleValues
		// is not reset here; Update then rebuilds the placeholder point.
		Matrix.Size(2000,1);
		axisData.SetSubRange(Matrix);
		axisData.Ramp();
		yoffset=series.MinValue();
		ystep=(series.MaxValue()-series.MinValue())/axisData.Length;
		break;
	      case ColorScaleLegend.cslHorizontal:
		Matrix.Size(1,2000);
		axisData.SetSubRange(Matrix);
		axisData.Ramp();
		xoffset=series.MinValue();
		xstep=(series.MaxValue()-series.MinValue())/axisData.Length;
		break;
	    }
	    colorpalette.PaletteStyle=series.ColorPalette.PaletteStyle;
	    colorpalette.PaletteSteps=series.ColorPalette.PaletteSteps;
	    colorpalette.TopColor=series.ColorPalette.TopColor;
	    colorpalette.BottomColor=series.ColorPalette.BottomColor;
	    colorpalette.MidColor=series.ColorPalette.MidColor;
	    colorpalette.ColorBalance=series.ColorPalette.ColorBalance;
	    colorpalette.SharpConstrast=series.ColorPalette.SharpConstrast;
	    colorpalette.Rainbow.MiddleColor=series.ColorPalette.Rainbow.MiddleColor;
	    colorpalette.Rainbow.TopColor=series.ColorPalette.Rainbow.TopColor;
	    colorpalette.Rainbow.BottomColor=series.ColorPalette.Rainbow.BottomColor;
	    colorpalette.Rainbow.MidToTop=series.ColorPalette.Rainbow.MidToTop;
	    colorpalette.Rainbow.BottomToTop=series.ColorPalette.Rainbow.BottomToTop;
	    colorpalette.Rainbow.BottomToMid=series.ColorPalette.Rainbow.BottomToMid;
	    Update();
	  }
	}

	/// <summary>
	/// Returns minimum z value to plot.
	/// </summary>

	public double MinValue(){
	  return colorpalette.IMinValue;
	}

	/// <summary>
	/// Returns maximum z value to plot.
	/// </summary>

	public double MaxValue(){
	  return colorpalette.IMaxValue;
	}

	/// <summary>
	/// Returns index of the value clicked.
	/// </summary>
	/// <param name="x">x Axis value.</param>
	/// <param name="y">y Axis value.</param>

	public override int Clicked(int x, int y){
	  int result=-1;
	  if (mtx != null && mtx.Length > 0) {
	    // Inverts the same mapping Draw uses. The index is row-major, so 30 columns with indx 4
	    // and indy 2 give 64. Clicks outside the matrix give -1.
	    int indx=(int)System.Math.Round((GetHorizAxis.CalcPosPoint(x)-xoffset)/xstep);
	    int indy=(int)System.Math.Round((GetVertAxis.CalcPosPoint(y)-yoffset)/ystep);
	    if (indx>=0 && indx<mtx.Cols && indy>=0 && indy<mtx.Rows) result=indx+indy*mtx.Cols;
	  }
	  return result;
	}

	/// <summary>
	/// Returns the text for the legend item when the legendStyle is lsValues.
	/// </summary>
	/// <param name="legendIndex">Index of the legend item.</param>
	/// <param name="legendTextStyle">Legend text style.</param>

	public override string LegendString(int legendIndex, LegendTextStyles  legendTextStyle){
	  double legvalue=0;
	  int legcount=CountLegendItems();
	  if (colorpalette.palette.Count>0){
	    // Mirrors LegendItemColor, so each legend text is the UpToValue of the entry whose color
	    // that item shows.
	    double idx=(colorpalette.palette.Count-1)/(legcount-1.0);
	    if (colorpalette.PaletteStyle==GridPaletteStyle.palCustom){
	      legvalue=colorpalette.palette[colorpalette.palette.Count-legendIndex-1].UpToValue;
	    }else{
	      if (legendIndex<legcount-1){
		int palindex=(int)System.Math.Round(legendIndex*idx);
		legvalue=colorpalette.palette[colorpalette.palette.Count-palindex-1].UpToValue;
	      }else legvalue=colorpalette.palette[0].UpToValue;
	    }
	  }
	  return Math387.FormatSample(ValueFormat, legvalue);
	}

	/// <summary>
	/// Maximum X value of the series.
	/// </summary>

	public override double MaxXValue(){
	  // The extents reach half a step past the first and last cell centers. Example: 30 columns,
	  // step 1, offset 0 give -0.5 to 29.5. An empty matrix gives just the offset.
	  if (mtx!=null && mtx.Cols>0) return (mtx.Cols-0.5)*xstep+xoffset;
	  else return xoffset;
	}

	/// <summary>
	/// Minimum X value of the series.
	/// </summary>

	public override double MinXValue(){
	  if (mtx!=null && mtx.Cols>0) return -0.5*xstep+xoffset;
	  else return xoffset;
	}

	/// <summary>
	/// Minimum y value of the series.
	/// </summary>

	public override double MinYValue(){
	  if (mtx!=null && mtx.Rows>0) return -0.5*ystep+yoffset;
	  else return yoffset;
	}

	/// <summary>
	/// Maximum y value of the series.
	/// </summary>

	public override double MaxYValue(){
	  if (mtx!=null && mtx.Rows>0) return (mtx.Rows-0.5)*ystep+yoffset;
	  else return yoffset;
	}

	/// <summary>
	/// Series description.
	/// </summary>

	public override string Description{
	  get{  return "MtxGridSeries";}
	}

	/// <summary>
	/// Palette definition.
	/// </summary>

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public ColorPalette ColorPalette{	  
	  get{return colorpalette;}
	}

	/// <summary>
	/// Defines horizontal (columns) axis offset.
	/// </summary>

	[DefaultValue(0.0),DescriptionAttribute("Defines horizontal (columns) axis offset")]
	public double XOffset{
	  get{ return xoffset;}
	  set{ 
	    // Each placement setter calls Invalidate so the chart redraws with the new cell positions.
	    xoffset=value;
	    Invalidate();
	  }
	}

	/// <summary>
	/// Defines horizontal (columns) axis step.
	/// </summary>
	
	[DefaultValue(1.0),DescriptionAttribute("Defines horizontal (columns) axis step.")]
	public double XStep{
	  get{ return xstep;}
	  set{ 
	    xstep=value;
	    Invalidate();
	  }
	}

	/// <summary>
	/// Defines vertical (rows) axis offset.
	/// </summary>

	[DefaultValue(0.0),DescriptionAttribute("Defines vertical (rows) axis offset.")]
	public double YOffset{
	  get{ return yoffset;}
	  set{
	    yoffset=value;
	    Invalidate();
	  }
	}

	/// <summary>
	/// Defines vertical (rows) axis step.
	/// </summary>
	
	[DefaultValue(1.0),DescriptionAttribute("Defines vertical (rows) axis step.")]
	public double YStep{
	  get{ return ystep;}
	  set{
	    ystep=value;
	    Invalidate();
	  }
	}

	/// <summary>
	/// If true, reduce the bitmap before drawing.
	/// </summary>

	[DefaultValue(false),DescriptionAttribute("If true, reduce the bitmap before drawing.")]
	public bool PixelResample{
	  get{ return pixelresample;}
	  set{
	    pixelresample=value;
	    Invalidate();
	  }
	}

	/// <summary>
	/// Specifies the method used for size reduction.
	/// </summary>

	[DefaultValue(TPixelDownSample.Bilinear),DescriptionAttribute("Specifies the method used for size reduction.")]
	public TPixelDownSample PixelResampleMethod{
	  get{ return pixelmethod;}
	  set{ 
	    pixelmethod=value;
	    Invalidate();
	  }
	}
	
	/// <summary>
	/// Defines the maximum number of items to display in the legend.
	/// </summary>

	[DefaultValue(10),DescriptionAttribute("Defines the maximum number of items to display in the legend.")]
	public int LegendItemsCount{
	  get{ return legenditemscount;}
	  set{
	    // Values outside 1 to 200 are brought into that range before they cap CountLegendItems.
	    int aux=Math387.EnsureRange(1,value,200);
	    legenditemscount=aux;
	    Invalidate();
	  }
	}
	  /// <summary>
	  /// Matrix of GridSeries.
	  /// </summary>

	  public TMtx Matrix{
	    get{
	      return mtx;
	    }
	    set{
	      // Setting real data turns sample mode off, so DoBeforeDrawChart stops overwriting it.
	      // Complex matrices are rejected with an exception and the current data is left as it
	      // was.
	      sampleValues=false;
	      if (!(value.Complex)){
	        mtx.Assign(value);
		FillIndexes();
	      }else throw new EMtxVecException("Matrix.Complex");
	    }
	  }
	}
}
