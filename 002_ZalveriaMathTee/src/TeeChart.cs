/*
 * Copies TVec and TMtx data into TeeChart series and opens modal ChartingForm windows that plot a
 * vector, an x-y pair, several vectors or a matrix. DrawIt methods set up the form's axes and
 * series, then call the DrawValues overloads. These reject complex data or mismatched lengths and
 * can thin long signals with PixelDownSample to three points per pixel. They hand the result to
 * the AddValues helpers, which drop NaN and Inf points and fill the series value lists directly.
 * Complex inputs are drawn as magnitude, using temporaries made with MtxVec.CreateIt and released
 * with FreeIt in finally blocks.
 */
using System;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Tee
{
	/// <summary>
	/// Good for plotting
	/// </summary>
	public class TeeChart
	{
		private TeeChart() { }
		/// <summary>
		/// Shared by all DrawIt calls; each call replaces it with a new form and disposes that form
		/// after the dialog closes.
		/// </summary>
		private static ChartingForm axform = null;


		/// <summary>
		/// Each finite sample keeps its original index in the x value xoffset + index*xstep, so
		/// dropped NaN or Inf samples leave gaps instead of shifting later points. Example: y=[1,
		/// NaN, 3], xoffset 10, xstep 2 gives points (10,1) and (14,3) with Count 2.
		/// </summary>
		internal static void AddValues(TVec y,Steema.TeeChart.Styles.Series series, double xoffset, double xstep)  
		{
			int len=	y.Length;

			Steema.TeeChart.Styles.ValueList xcol=series.XValues;
			Steema.TeeChart.Styles.ValueList ycol=series.YValues;

			double[] x=new double[len];
			double[] ya=new double[len];

			double[] src=null;
			y.CopyToArray(ref src);

			// Repainting is off while the value lists are replaced; the finally block turns it
			// back on and refreshes the series even if filling fails.
			if (series.Chart!=null) series.Chart.AutoRepaint=false;
			try 
			{
				series.Clear();

				int i=0;
				for (int index=0;  index<len;  index++) 
				{
					if (Math387.IsNanInf(src[index])==false) 
					{
						x[i] = (double)(xoffset + index * xstep);
						ya[i] = src[index]; 
						i++;
					}
				}
				// The i kept values are copied into arrays of exactly that length, which become
				// the value arrays with Count set to match.
				double[] dx=new double[i];
				double[] dy=new double[i];
				for (int index=0;  index<i;  index++) 
				{
					dx[index] = x[index];
					dy[index] = ya[index]; 
				}
				ycol.Count     = i;
				ycol.Value     = dy;

				xcol.Count    = i;
				xcol.Value    = dx;
			}
			finally 
			{
				if (series.Chart!=null) series.Chart.AutoRepaint=true;
				series.RefreshSeries();
				series.Repaint();
			}
		}

		/// <summary>
		/// A point is kept only when both its x and y are finite. The loop runs over y.Length and
		/// does not compare it with x.Length; the public X-Y DrawValues checks that the lengths are
		/// equal before calling this.
		/// </summary>
		internal static void AddValues(TVec x,TVec y, Steema.TeeChart.Styles.Series series)  
		{
			int len=y.Length;

			double[] dsx=new double[len];
			double[] dsy=new double[len];

			double[] ssx=null;
			double[] ssy=null;
			x.CopyToArray(ref ssx);
			y.CopyToArray(ref ssy);

			if (series.Chart!=null) series.Chart.AutoRepaint=false;
			try 
			{
				series.Clear();

				int cnt=0;
				for (int index=0;  index<len;  index++) 
				{
					if (Math387.IsNanInf(ssy[index])==false && Math387.IsNanInf(ssx[index])==false ) 
					{
						dsx[cnt] = ssx[index];
						dsy[cnt] = ssy[index]; 
						cnt++;
					}
				}


				double[] dx=new double[cnt];
				double[] dy=new double[cnt];
				for (int index=0;  index<cnt;  index++) 
				{
					dx[index] = dsx[index];
					dy[index] = dsy[index]; 
				}
				series.XValues.Count    = cnt;
				series.XValues.Value    = dx;

				series.YValues.Count    = cnt;
				series.YValues.Value    = dy;

			}
			finally 
			{
				if (series.Chart!=null) series.Chart.AutoRepaint=true;
				series.RefreshSeries();
				series.Repaint();
			}
		}


		/// <summary>
		/// A len of -1 means "to the end of pts". For example, 10 points with index 3 give len 7,
		/// so points 3..9 are drawn. When index is 0 the whole array is drawn and len is not used.
		/// </summary>
		internal static void PolyLineVec(System.Drawing.Point[] pts, int index, int len, Steema.TeeChart.Drawing.Graphics3D gr)
		{
			if (len==-1) len=pts.Length-index;

			if (index==0) 
			{
				gr.Polyline(pts);
			} 
			else 
			{
				System.Drawing.Point[] src=new System.Drawing.Point[len];
				Array.Copy(pts,index,src,0,len);
				gr.Polyline(src);
			}
		}


		#region Draw only X, Y values
		/// <summary>
		/// Draw values for X, Y
		/// </summary>
		public static void DrawValues(TVec X, TVec Y, Steema.TeeChart.Styles.Series series, bool pixeldownsample) 
		{
			// Only real data can be plotted; DrawIt callers turn complex vectors into magnitudes
			// before reaching here.
			if (Y.Complex || X.Complex) throw new ArithmeticException("(Y.Complex) or (X.Complex)");
			if (Y.Length!=X.Length) throw new ArgumentOutOfRangeException();
			Steema.TeeChart.Chart chart=series.Chart;
			int width=(chart!=null) ? chart.Chart.Width : 0;
			// Thinning happens only when there are more than three points per pixel of chart
			// width; the signal is reduced to three points per pixel, so a 500 pixel chart keeps
			// at most 1500 points.
			if (chart!=null && pixeldownsample==true && X.Length>(3*width)) 
			{
				TVec ty, tx;
				MtxVec.CreateIt(out ty, out tx);
				try 
				{
					// After this call tx holds the thinned Y values and ty the matching X values,
					// which is why AddValues receives (ty, tx).
					tx.PixelDownSample(width*3, Y, X, ty, TEquidistantSample.own);
					AddValues(ty, tx, series);
				}
				finally 
				{
					MtxVec.FreeIt(ref ty, ref tx);
				}
			} 
			else
				AddValues(X, Y, series);
		}
		#endregion

		#region Draw only Y values

		
		/// <summary>
		/// Plots Y against an implied x ramp xoffset, xoffset+xstep and so on. Here width comes
		/// from chart.Width. For example, 2000 samples on a 500 pixel chart exceed 1500, so an
		/// explicit ramp is built and thinned together with Y to 1500 points. Otherwise AddValues
		/// computes x itself.
		/// </summary>
		public static void DrawValues(TVec Y, Steema.TeeChart.Styles.Series series, double xoffset, double xstep, bool pixeldownsample) 
		{
			if (Y.Complex) throw new ArithmeticException("Y.Complex = true");
			try 
			{
				Steema.TeeChart.Chart chart=series.Chart;
				int width=(chart!=null) ? chart.Width : 0;
				if (chart!=null && pixeldownsample==true && Y.Length>(3*width)) 
				{
					TVec sx, x, ty;
					MtxVec.CreateIt(out sx, out x, out ty);
					try 
					{
						x.Size(Y, false);
						x.Ramp(xoffset, xstep);
						sx.PixelDownSample(width*3, Y, x, ty, TEquidistantSample.self);
						// ty carries x and sx carries y, following the same order as the X-Y
						// overload. Downsampling is off because the data are already thinned.
						DrawValues(ty, sx, series, false);
					}
					finally 
					{
						MtxVec.FreeIt(ref sx, ref x, ref ty);
					}
				} 
				else AddValues(Y, series, xoffset, xstep);
			}
			catch (Exception ex) 
			{
				// Every failure is rethrown as a plain System.Exception with a "DrawValues: "
				// prefix, so callers get only the original message, not its type.
				throw new System.Exception("DrawValues: "+ex.Message);
			}
		}
		#endregion

		#region Draw multiple vectors on an X-Y chart

		/// <summary>
		/// Draw multiple vectors on an X-Y chart using an equidistant x-axis, when the length of vectors is equal!.
		/// </summary>
		public static void DrawValues(TVec[] vectors, Steema.TeeChart.Styles.Series series, double xoffset, double xstep) 
		{
			int LB = vectors.GetLowerBound(0), UB = vectors.GetUpperBound(0);
			int len= vectors.Length;
			if (len!=series.ValuesLists.Count-1)
				throw new System.ArgumentException("len != (series.ValuesLists.Count-1)");

			int length=vectors[0].Length;
			try 
			{
				try 
				{
					double[] _X=new double[length];

					for (int index=0;  index<length;  index++) 
					{
						_X[index] = (double)(xoffset + xstep * index);
					}
					series.ValuesLists[0].Count     = length;
					series.ValuesLists[0].Value     = _X; 


					for (int seriesindex=LB; seriesindex<=UB; seriesindex++) 
					{
						_X=new double[length];
						vectors[seriesindex].CopyToArray(ref _X);
						series.ValuesLists[seriesindex+1].Count     = length;
						series.ValuesLists[seriesindex+1].Value     = _X; 
					}
				}
				finally 
				{
					series.RefreshSeries();
					series.Repaint();
				}
			}
			catch (Exception ex) 
			{
				throw new System.Exception("DrawValues: "+ex.Message);
			}
		}
		/// <summary>
		/// Draw multiple vectors into the value lists of a series, when the length of vectors is equal!.
		/// </summary>
		public static void DrawValues(TVec[] vectors, Steema.TeeChart.Styles.Series series) 
		{
			int LB=vectors.GetLowerBound(0), UB=vectors.GetUpperBound(0);
			int len=	vectors.Length;
			if (len!=series.ValuesLists.Count)
				throw new System.ArgumentException("len!= series.ValuesLists.Count");
					
			int length=vectors[0].Length;
			try 
			{
				if (series.Chart!=null) series.Chart.AutoRepaint=false;
				try 
				{
					double[] _X=new double[length];
					for (int seriesindex=LB; seriesindex<=UB; seriesindex++) 
					{
						_X=new double[length];
						vectors[seriesindex].CopyToArray(ref _X);
						series.ValuesLists[seriesindex].Count     = length;
						series.ValuesLists[seriesindex].Value     = _X; 
					}
				}
				finally 
				{
					if (series.Chart!=null) series.Chart.AutoRepaint=true;
					series.RefreshSeries();
					series.Repaint();
				}
			}
			catch (Exception ex) 
			{
				throw new System.Exception("DrawValues: "+ex.Message);
			}

		}
		/// <summary>
		/// Draw multiple vectors each on another series on an X-Y chart using an equidistant x-axis, when the length of vectors is equal!.
		/// </summary>
		public static void DrawValues(TVec[] vectors, Steema.TeeChart.Styles.Series[] series, double xoffset, double xstep, bool pixeldownsample) 
		{
			int LB=vectors.GetLowerBound(0), UB=vectors.GetUpperBound(0);
			if (vectors.Length!=series.Length) throw new ArgumentOutOfRangeException();

			try 
			{
				for (int index=LB; index<=UB; index++) 
				{
					series[index].Title=vectors[index].Caption;
					DrawValues(vectors[index], series[index], xoffset, xstep, pixeldownsample);
				}
			} 
			catch (Exception ex) 
			{
				throw new System.Exception("DrawValues: "+ex.Message);
			}
		}
		#endregion

		#region Matrix draw

		/// <summary>
		/// Plot a matrix (number of x values = number of cols, number of y values = number of rows, same for color)
		/// </summary>
		public static void DrawValues(TMtx matrix, MtxGridSeries series) 
		{
			// The grid series takes the matrix through its Matrix property: columns map to x and
			// rows to y.
			if (matrix.Complex) throw new ArithmeticException("matrix.Complex = true");
			try 
			{
				series.Matrix=matrix;
			} 
			catch (Exception ex) 
			{
				throw new System.Exception("DrawValues: "+ex.Message);
			}
		}
		#endregion
	
		#region DrawIt methods




		/// <summary>
		/// display a vector
		/// </summary>
		public static void DrawIt(TVec a, string caption, bool pixeldownsample) 
		{
			// Built with true, so this form loads and saves its placement in the registry.
			axform=new ChartingForm(true);
			if (caption!="") axform.Text  =caption; else axform.Text        ="Vector values";

			Steema.TeeChart.TChart chart  = axform.tChart;
			chart.Legend.Visible=false;
			if (a.Caption!=null) chart.Header.Text=a.Caption;

			Steema.TeeChart.Axis    xaxis  = chart.Axes.Bottom;
			xaxis.Automatic      = false;
			// The x axis is fixed to the index range with one tick per index; for example, 50
			// samples give 0..49.
			xaxis.SetMinMax(0, a.Length-1);
			xaxis.Increment      = 1;
			xaxis.OtherSide      = false;
			xaxis.Title.Text     = "Index";

			Steema.TeeChart.Axis    yaxis  = axform.tChart.Axes.Left;
			yaxis.Automatic=true;
			if (a.Complex) yaxis.Title.Text="Magnitude"; else yaxis.Title.Text="Value";

			// The form starts with no series, so this FastLine is Series[0], which the calls below
			// use.
			chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));

			if (a.Complex) 
			{
				TVec vmag;
				MtxVec.CreateIt(out vmag);
				try 
				{
					vmag.Mag(a);
					DrawValues(vmag, chart.Series[0], 0, 1, pixeldownsample);
				}
				finally 
				{
					MtxVec.FreeIt(ref vmag);
				}
			} 
			else
				DrawValues(a, chart.Series[0],0,1, pixeldownsample);
			// ShowDialog blocks until the window is closed; Dispose then stores the placement.
			if (!axform.Visible) axform.ShowDialog();
			if (axform!=null) axform.Dispose();
		}
		/// <summary>
		/// display a vector
		/// </summary>
		public static void DrawIt(TVec a, int width, int height) 
		{
			// Built without registry use; instead the client area is set to width by height. The
			// vector is thinned to width points, and x advances by floor(Length/width), at least
			// 1. Example: 10000 samples at width 400 give step 25 (0, 25, 50, ...); 300 samples at
			// width 400 give floor(0.75)=0, raised to 1.
			axform=new ChartingForm(false);
			if (a.Caption!=null) axform.Text  =a.Caption; else axform.Text        ="Vector values";
			axform.ClientSize=new System.Drawing.Size(width, height);

			
			TVec x, y;
			MtxVec.CreateIt(out x, out y);
			try 
			{

				Steema.TeeChart.TChart chart  = axform.tChart;
				chart.Legend.Visible=false;

				Steema.TeeChart.Axis    xaxis  = chart.Axes.Bottom;
				xaxis.Automatic      = false;
				xaxis.SetMinMax(0, a.Length-1);
				xaxis.Increment      = 1;
				xaxis.OtherSide      = false;
				xaxis.Title.Text     = "Index";

				Steema.TeeChart.Axis    yaxis  = axform.tChart.Axes.Left;
				yaxis.Automatic=true;
				if (a.Complex) yaxis.Title.Text="Magnitude"; else yaxis.Title.Text="Value";

				chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));


				if (a.Complex) 
				{
					TVec vmag;
					MtxVec.CreateIt(out vmag);
					try 
					{
						vmag.Mag(a);
						y.PixelDownSample(width, vmag, null, null, TEquidistantSample.self);
					}
					finally 
					{
						MtxVec.FreeIt(ref vmag);
					}
				} 
				else
					y.PixelDownSample(width, a, null, null, TEquidistantSample.self);

					
				x.Size(y);

				double factor=Math387.Floor((double)(a.Length/(double)width));
				factor=System.Math.Max(1, factor);
				x.Ramp(0, factor);    
				// Downsampling is off here because y is already reduced to the form width.
				DrawValues(x, y, chart.Series[0], false);
				if (!axform.Visible) axform.ShowDialog();
				if (axform!=null) axform.Dispose();
			}
			finally 
			{
				// Frees x and y even if drawing or the dialog throws.
				MtxVec.FreeIt(ref x, ref y);
			}

		}

		/// <summary>
		/// draw a xy-diagram, x and y vector must be in same size
		/// </summary>
		public static void DrawIt(TVec x, TVec y, string caption, bool pixeldownsample) 
		{
			// The x axis is automatic because x values can be arbitrary. Only y is turned into
			// magnitude when complex; a complex x or a length mismatch makes DrawValues throw.
			axform				  = new ChartingForm(true);
			if (caption!="") axform.Text  =caption; else axform.Text        ="Vector values";

			Steema.TeeChart.TChart chart  = axform.tChart;
			chart.Legend.Visible =false;

			Steema.TeeChart.Axis    xaxis  = chart.Axes.Bottom;
			xaxis.Automatic      = true;
			xaxis.OtherSide      = false;
			xaxis.Title.Text     = "Index";

			Steema.TeeChart.Axis    yaxis  = axform.tChart.Axes.Left;
			yaxis.Automatic=true;
			if (y.Complex) yaxis.Title.Text="Magnitude"; else yaxis.Title.Text="Value";

			chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));

			if (y.Complex) 
			{
				TVec vmag;
				MtxVec.CreateIt(out vmag);
				try 
				{
					vmag.Mag(y);
					DrawValues(x, vmag, chart.Series[0], pixeldownsample);
				}
				finally 
				{
					MtxVec.FreeIt(ref vmag);
				}
			} 
			else
				DrawValues(x, y, chart.Series[0], pixeldownsample);
			if (!axform.Visible) axform.ShowDialog();
			if (axform!=null) axform.Dispose();
		}


		/// <summary>
		/// draw a array of vector in a xy-diagram
		/// </summary>
		public static void DrawIt(TVec[] a, string[] seriescaptions, string caption, bool pixeldownsample) 
		{
			// The legend is shown with one FastLine per vector. Each title is the non-empty
			// seriescaptions entry, otherwise the vector's Caption, otherwise "Series n". Example:
			// captions {"a",""} with three uncaptioned vectors give "a", "Series 1", "Series 2".
			axform             = new ChartingForm(true);
			if (caption!="") axform.Text  = caption; else axform.Text        = "Matrix values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible=true;

			Steema.TeeChart.Axis   xaxis = chart.Axes.Bottom;
			xaxis.OtherSide      = false;
			xaxis.Increment      = 1;
			xaxis.Title.Text     = "Index";

			Steema.TeeChart.Axis    yaxis  = axform.tChart.Axes.Left;
			yaxis.Automatic      = true;
			yaxis.Title.Text     = "Value";

			// Adding one series per pass keeps chart.Series[index] pointing at the series just
			// added, which the title and draw steps rely on.
			for (int index=0;  index<a.Length;  index++) 
			{
				chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));
				if (seriescaptions.Length>index) 
				{
					if (seriescaptions[index]!="") 
						chart.Series[index].Title=seriescaptions[index];
					else
						chart.Series[index].Title=(a[index].Caption!=null ? a[index].Caption : "Series "+index.ToString());
				} 
				else
					chart.Series[index].Title=(a[index].Caption!=null ? a[index].Caption : "Series "+index.ToString());

				if (a[index].Complex) 
				{
					TVec vmag;
					MtxVec.CreateIt(out vmag);
					try 
					{
						vmag.Mag(a[index]);
						DrawValues(vmag, chart.Series[index],0, 1, pixeldownsample);
					}
					finally 
					{
						MtxVec.FreeIt(ref vmag);
					}
				} 
				else
					DrawValues(a[index], chart.Series[index], 0, 1, pixeldownsample);
			}

			if (!axform.Visible) axform.ShowDialog();
			if (axform!=null) axform.Dispose();
		}





		/// <summary>
		/// Both axes span index-0.5 to count-0.5, so each cell is centred on its integer row or
		/// column; for example, 3 columns give -0.5..2.5. The header says whether values or
		/// magnitudes are shown.
		/// </summary>
		public static void DrawIt(TMtx a, string caption) 
		{
			axform             = new ChartingForm(true);
			if (caption!="") axform.Text  = caption; else axform.Text        = "Matrix values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible=false;

			Steema.TeeChart.Axis   xaxis = chart.Axes.Bottom;
			xaxis.OtherSide      = true;
			xaxis.Increment      = 1;
			xaxis.Title.Text     = "Index";
			xaxis.Automatic      = false;
			xaxis.SetMinMax(-0.5, a.Cols-0.5);

			Steema.TeeChart.Axis    yaxis  = axform.tChart.Axes.Left;
			yaxis.Title.Text     = "Index";
			yaxis.Increment      = 1;
			yaxis.Automatic      = false;
			yaxis.SetMinMax(-0.5, a.Rows-0.5);

			chart.Series.Add(new MtxGridSeries(chart.Chart));
			if (a.Complex) 
			{
				chart.Header.Text="Magnitude";
				TMtx mag;
				MtxVec.CreateIt(out mag);
				try 
				{
					mag.Mag(a);
					DrawValues(mag, chart.Series[0] as MtxGridSeries);
				}
				finally 
				{
					MtxVec.FreeIt(ref mag);
				}
			} 
			else 
			{
				chart.Header.Text="Value";
				DrawValues(a, chart.Series[0] as MtxGridSeries);
			}

			if (!axform.Visible) axform.ShowDialog();
			if (axform!=null) axform.Dispose();
		}

		#endregion
	}
}
