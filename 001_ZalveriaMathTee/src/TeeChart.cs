// TeeChart.cs
// Teechart Lite helper classes and functions.

using System;
using System.Windows.Forms;
using System.Drawing;
using Zalveria.Math.Units;

namespace Zalveria.Math.Tee {
	public enum ComplexSignalPart : byte { cspReal, cspImaginary, cspMagnitude }
	public enum BaseColor { bcRed = 0, bcBlue = 2, bcGreen = 1 }
	public enum PaletteScale { ppsAuto, ppsPeakHold, ppsNone }
	public enum GridPaletteStyle { palRange, palRangeDiscrete, palCustom }
	public enum ColorScaleLegend { cslVertical, cslHorizontal }

	/// <summary>
	/// Static helpers that copy TVec and TMtx data into TeeChart series and show them in a modal
	/// ChartingForm; the DrawIt methods configure axes and series, then call the matching
	/// DrawValues overload, which in turn calls AddValues.
	/// </summary>
	public class TeeChart
	{
		/// <summary>
		/// Form shared by all DrawIt overloads. Each call replaces it with a new ChartingForm,
		/// shows it modally and disposes it before returning.
		/// </summary>
		private static ChartingForm axform;
		
		#region Constructor
		/// <summary>
		/// The constructor is private, so the class is used only through its static members.
		/// </summary>
		private TeeChart()
		{
		}
		#endregion

		#region Internal TeeChart Functions
		
		/// <summary>
		/// Replaces the series content with y, giving sample i the x value xoffset + i*xstep. NaN
		/// and Inf samples are dropped, but they still use up their x position: y = [1, NaN, 3]
		/// with xoffset 10 and xstep 2 gives points (10,1) and (14,3).
		/// </summary>
		internal static void AddValues(TVec y, Steema.TeeChart.Styles.Series series, double xoffset, double xstep)
		{
			int len = y.Length;
			Steema.TeeChart.Styles.ValueList  XValues = series.XValues;
			Steema.TeeChart.Styles.ValueList  YValues = series.YValues;

			// The scratch arrays are sized for every sample and trimmed to the kept count j
			// further down.
			double[] tmpX = new double[len];
			double[] tmpY = new double[len];
			double[] yy = null;
			y.CopyToArray(ref yy);

			// Repainting is switched off while the series is cleared and refilled. The finally
			// block switches it back on and forces one refresh, even if filling throws.
			if (series.Chart != null)
				series.Chart.AutoRepaint = false;

			try
			{
				series.Clear();

				int j = 0;

				for ( int i=0; i<len ; i++)
				{
					if (!Math387.IsNanInf(yy[i]))	// check for NaNs
					{
						// The x value is built from i rather than j, so a dropped sample leaves a
						// gap instead of shifting later points left.
						tmpX[j] = xoffset + i * xstep;
						tmpY[j] = yy[i];
						j++;
					}	
				}

				// Exact-length copies are needed because each value list takes a whole array, and
				// its Count is set to the number of kept points.
				double[] x1 = new double[j];
				double[] y1 = new double[j];
				for (int k=0; k<j; k++) {
					x1[k] = tmpX[k];
					y1[k] = tmpY[k];
				}

				YValues.Count = j;
				YValues.Value = y1;
			
				XValues.Count = j;
				XValues.Value = x1;
			}
			finally
			{
				if (series.Chart != null)
					series.Chart.AutoRepaint = true;
					
				series.RefreshSeries();
				series.Repaint();
			}
		}

		/// <summary>
		/// Replaces the series content with paired x and y values. A pair is dropped when either
		/// value is NaN or Inf, so x = [0, 1, 2] and y = [5, NaN, 7] keep (0,5) and (2,7). The loop
		/// length comes from y, so x must hold at least as many values.
		/// </summary>
		internal static void AddValues(TVec x, TVec y, Steema.TeeChart.Styles.Series series)
		{
			int len = y.Length;

			double[] tmpX = new double[len];
			double[] tmpY = new double[len];
			double[] xx = null;
			double[] yy = null;
			x.CopyToArray(ref xx);
			y.CopyToArray(ref yy);

			if (series.Chart != null)
				series.Chart.AutoRepaint = false;

			try
			{
				series.Clear();

				int j = 0;

				for ( int i=0; i<len ; i++)
				{
					if (!Math387.IsNanInf(yy[i]) && !Math387.IsNanInf(xx[i]))	// check for NaNs
					{
						tmpX[j] = xx[i];
						tmpY[j] = yy[i];
						j++;
					}	
				}

				double[] x1 = new double[j];
				double[] y1 = new double[j];
				for (int k=0; k<j; k++) {
					x1[k] = tmpX[k];
					y1[k] = tmpY[k];
				}

				series.XValues.Count = j;
				series.XValues.Value = x1;

				series.YValues.Count = j;
				series.YValues.Value = y1;
			}
			finally
			{
				if (series.Chart != null)
					series.Chart.AutoRepaint = true;
					
				series.RefreshSeries();
				series.Repaint();
			}
		}

		/// <summary>
		/// Draws pts from index onward. A len of -1 means all remaining points: with 10 points,
		/// index 3 and len -1, points 3 to 9 are copied and drawn.
		/// </summary>
		internal static void PolyLineVec(Point[] pts, int index, int len, Steema.TeeChart.Drawing.Graphics3D gr)
		{	
			if (len == -1)
				len = pts.Length - index;

			// At index 0 the whole array is drawn as is and len is ignored.
			if (index == 0)
			{
				gr.Polyline(pts);
				return;
			}
	
			Point[] pts1 = new Point[len];
			Array.Copy(pts, index, pts1, 0, len);
			gr.Polyline(pts1);
		}

		#endregion

		#region DrawIt Functions for Charting MtxVec data

		// This func fills the data into series from XY values.
		public static void DrawValues(TVec X, TVec Y, 
			Steema.TeeChart.Styles.Series series, bool pixeldownsample)
		{
			// Only real vectors of equal length are accepted.
			if (Y.Complex || X.Complex)
				throw new ArithmeticException("(Y.Complex) or (X.Complex)");
			if (Y.Length != X.Length)
				throw new ArgumentOutOfRangeException();
			
			Steema.TeeChart.Chart chart = series.Chart;
			int chartwidth = (chart != null) ? chart.Chart.Width : 0;
			// Downsampling starts only when there are more than three samples per pixel of chart
			// width. For example, a width of 400 gives a threshold of 1200, so 5000 samples are
			// reduced with a target of 1200 before being stored.
			if (chart != null && pixeldownsample && X.Length > 3*chartwidth)
			{
				TVec Xpds, Ypds;
				MtxVec.CreateIt(out Xpds, out Ypds);
				try
				{
					// Y vec of length 'pixels' containing the min/max Y values per X.
					Ypds.PixelDownSample (chartwidth*3, Y, X, Xpds, TEquidistantSample.Auto);

					AddValues(Xpds, Ypds, series);
				}
				finally
				{
					// The temporary vectors are released whether or not downsampling or filling
					// throws.
					MtxVec.FreeIt(ref Xpds, ref Ypds);
				}
			}
			else
				AddValues(X, Y, series);
		}

		// Chart with index XValues
		public static void DrawValues(TVec Y, Steema.TeeChart.Styles.Series series, 
			double xoffset, double xstep, bool pixeldownsample)
		{
			// Plots Y against evenly spaced x values. Above three samples per pixel, the data goes
			// through the XY overload after downsampling; otherwise the samples are stored
			// directly with NaN and Inf filtering. Every failure is rethrown as a plain Exception
			// whose message starts with "DrawValues: ".
			if ( Y.Complex)
				throw new ArithmeticException("Y.Complex = true");

			try
			{
				Steema.TeeChart.Chart chart = series.Chart;
				int chartwidth = (chart != null) ? chart.Width : 0;
				if (chart != null )
				{
					if (pixeldownsample && Y.Length > 3*chartwidth)
					{
						TVec Xpds, Ypds, xvec;
						MtxVec.CreateIt(out Xpds, out Ypds, out xvec);
						try
						{
							// Create XValues vector
							xvec.Size(Y, false);
							xvec.Ramp(xoffset, xstep);
							Xpds.PixelDownSample (chartwidth*3, Y, xvec, 
								Ypds, TEquidistantSample.Step);
							
							// Ypds is passed as the X argument and Xpds as the Y argument of the
							// XY overload. pixeldownsample is false there, so no second reduction
							// happens. The return still runs the finally block that frees the
							// vectors.
							DrawValues(Ypds, Xpds, series, false);
							return;
						}
						finally
						{
							MtxVec.FreeIt(ref Xpds, ref Ypds, ref xvec);
						}
					}
				}
				AddValues(Y, series, xoffset, xstep);
			}
			catch (Exception e)
			{
				throw new Exception("DrawValues: "+e.Message);
			}
		}
		
		#region DrawValues overloaded functions for charting multiple series
		// This function fills the data into series from XValues and multiple series.
		public static void DrawValues(TVec[] vectors, Steema.TeeChart.Styles.Series series, 
			double xoffset, double xstep)
		{			
			int lo = vectors.GetLowerBound(0);
			int hi = vectors.GetUpperBound(0);
			int count = vectors.Length;

			if ( count != series.ValuesLists.Count-1)
				throw new ArgumentException("len != (series.ValuesLists.Count-1)");
			
			int itemlen = vectors[0].Length;
			try
			{
				try
				{
					int i;
					double[] yy = new double[itemlen];

					for (i=0; i< itemlen; i++)
					{
						yy[i] = xoffset +xstep*i;
					}

					series.ValuesLists[0].Count = itemlen;
					series.ValuesLists[0].Value = yy;

					// For a C# array lo is 0 and hi is Length-1, so i+1 runs over lists 1 to
					// count.
					for( i= lo; i<=hi; i++)
					{
						yy = new double[itemlen];
						vectors[i].CopyToArray(ref yy);
					
						series.ValuesLists[i+1].Count = itemlen;
						series.ValuesLists[i+1].Value = yy;
					}

				}
				finally
				{			
					series.RefreshSeries();
					series.Repaint();
				}
			}
			catch (Exception e)
			{
				throw new Exception("DrawValues: "+e.Message);
			}
		}

		// This function fills the data into series from multiple series.
		public static void DrawValues(TVec[] vectors, Steema.TeeChart.Styles.Series series)
		{
			int lo = vectors.GetLowerBound(0);
			int hi = vectors.GetUpperBound(0);
			int count = vectors.Length;

			if ( count != series.ValuesLists.Count)
				throw new ArgumentException("len!= series.ValuesLists.Count");
			
			int itemlen = vectors[0].Length;
			try
			{
				if (series.Chart != null)
					series.Chart.AutoRepaint = false;

				try
				{
					int i;
					double[] yy;

					for( i= lo; i<=hi; i++)
					{
						yy = new double[itemlen];
						vectors[i].CopyToArray(ref yy);
					
						series.ValuesLists[i].Count = itemlen;
						series.ValuesLists[i].Value = yy;
					}
				}
				finally
				{
					if (series.Chart != null)
						series.Chart.AutoRepaint = true;

					series.RefreshSeries();
					series.Repaint();
				}

			}
			catch (Exception e)
			{
				throw new Exception("DrawValues: "+e.Message);
			}
		}

		// For multiple series
		public static void DrawValues(TVec[] vectors,
			Steema.TeeChart.Styles.Series[] series, 
			double xoffset, double xstep, bool pixeldownsample)
		{
			// Each series is titled from its vector's Caption and filled through the single-vector
			// overload, so every series gets its own downsampling decision. Errors nested from
			// that overload carry the "DrawValues: " prefix twice.
			int lo = vectors.GetLowerBound(0);
			int hi = vectors.GetUpperBound(0);
			if ( vectors.Length != series.Length)
				throw new ArgumentOutOfRangeException();
			
			try
			{
				for(int i=lo ; i<= hi; i++)
				{
					series[i].Title = vectors[i].Caption;
					DrawValues(vectors[i], series[i], xoffset, xstep, pixeldownsample);
				}
			}
			catch (Exception e)
			{
				throw new Exception("DrawValues: "+e.Message);
			}
		}
		#endregion
	
		// This func fills the data into MtxGridSeries from an MtxVec of doubles.
		public static void DrawValues(TMtx matrix, MtxGridSeries series)
		{
			// The matrix is handed to the grid series as a whole; complex matrices are rejected
			// first.
			if ( matrix.Complex)
				throw new ArithmeticException("matrix.Complex = true");

			try
			{
				series.Matrix = matrix;
			}
			catch (Exception e)
			{
				throw new Exception("DrawValues: "+e.Message);
			}
		}

		#region Interactive Charting functions
		// New ChartingForm with first series as line
		public static void DrawIt(TVec a, string caption, bool pixeldownsample)
		{
			// The form is created with saved window properties turned on, so it reopens with the
			// bounds stored at the last close.
			axform = new ChartingForm(true);

			// Set window title
			if (caption != "")
				axform.Text = caption;
			else
				axform.Text = "Vector values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible = false;
			// The chart header is set only when the vector has a Caption.
			if (a.Caption != null)
				chart.Header.Text = a.Caption;

			Steema.TeeChart.Axis axis = chart.Axes.Bottom;
			axis.Automatic = false;
			// The bottom axis is fixed to the sample index range: 0 to Length-1 in steps of 1.
			axis.SetMinMax(0, a.Length-1);
			axis.Increment = 1;
			axis.OtherSide = false;
			axis.Title.Text = "Index";

			axis = axform.tChart.Axes.Left;
			axis.Automatic = true;
			if (a.Complex)
				axis.Title.Text = "Magnitude";
			else
				axis.Title.Text = "Value";

			// The new form's chart has no series of its own, so this FastLine becomes Series[0].
			chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));

			// Draw values
			if (a.Complex)
			{
				TVec amag;
				MtxVec.CreateIt(out amag);
				try
				{
					// Complex data is plotted as the magnitude of each element, held in a
					// temporary vector.
					amag.Mag(a);
					DrawValues(amag, chart.Series[0], 0, 1, pixeldownsample);
				}
				finally
				{
					MtxVec.FreeIt(ref amag);
				}
			}
			else
				DrawValues(a, chart.Series[0], 0, 1, pixeldownsample);

			// ShowDialog blocks until the user closes the form. Dispose then saves the window
			// bounds, because registry use is on.
			if (!axform.Visible)
				axform.ShowDialog();

			if ( axform != null )
				axform.Dispose();
		}

		// New form with first series as line
		public static void DrawIt(TVec a, int width, int height)
		{
			// No registry use here: the form takes the given client size, and the data is always
			// downsampled to width points.
			axform = new ChartingForm(false);

			// Set window title
			if (a.Caption != null)
				axform.Text = a.Caption;
			else
				axform.Text = "Vector values";
			axform.ClientSize = new System.Drawing.Size(width, height);
			
			TVec xValue, Ypds;
			MtxVec.CreateIt(out xValue, out Ypds);
			
			try
			{
				Steema.TeeChart.TChart chart = axform.tChart;
				chart.Legend.Visible = false;

				Steema.TeeChart.Axis axis = chart.Axes.Bottom;
				axis.Automatic = false;
				axis.SetMinMax(0, a.Length-1);
				axis.Increment = 1;
				axis.OtherSide = false;
				axis.Title.Text = "Index";

				axis = axform.tChart.Axes.Left;
				axis.Automatic = true;
				if (a.Complex)
					axis.Title.Text = "Magnitude";
				else
					axis.Title.Text = "Value";

				chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));
			
				// Draw values
				// format to fit width
				
				if (a.Complex)
				{
					TVec yValue;
					MtxVec.CreateIt(out yValue);
					try	
					{
						yValue.Mag(a);
						Ypds.PixelDownSample(width, yValue);
					}
					finally
					{
						MtxVec.FreeIt(ref yValue);
					}
				}
				else
					Ypds.PixelDownSample(width, a);

				xValue.Size(Ypds);
				// The x step is the whole number of samples per pixel, never less than 1. With
				// 1000 samples and width 300 the step is floor(3.33) = 3, giving x = 0, 3, 6, and
				// so on. With 100 samples and width 300 the floor is 0, which is raised to 1.
				double xstep  = Math387.Floor( (double)a.Length/(double)width );
				xstep = System.Math.Max(1,xstep);

				xValue.Ramp(0, xstep);

				// pixeldownsample is false because Ypds is already reduced.
				DrawValues(xValue, Ypds, chart.Series[0],  false);

				if (!axform.Visible)
					axform.ShowDialog();

				if ( axform != null )
					axform.Dispose();
			}
			finally
			{
				MtxVec.FreeIt(ref xValue, ref Ypds);
			}
		}

		// New ChartingForm with first series as line
		public static void DrawIt(TVec x, TVec y, string caption, bool pixeldownsample)
		{
			// The bottom axis stays automatic here because x values can be arbitrary.
			axform = new ChartingForm(true);

			// Set window title
			if (caption != "")
				axform.Text = caption;
			else
				axform.Text = "Vector values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible = false;

			Steema.TeeChart.Axis axis = chart.Axes.Bottom;
			axis.Automatic = true;
			axis.OtherSide = false;
			axis.Title.Text = "Index";

			axis = axform.tChart.Axes.Left;
			axis.Automatic = true;
			if (y.Complex)
				axis.Title.Text = "Magnitude";
			else
				axis.Title.Text = "Value";

			chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));

			// Draw values
			if (y.Complex)
			{
				TVec aMag;
				MtxVec.CreateIt(out aMag);
				try
				{
					aMag.Mag(y);
					DrawValues(x, aMag, chart.Series[0], pixeldownsample);
				}
				finally
				{
					MtxVec.FreeIt(ref aMag);
				}
			}
			else
				DrawValues(x, y, chart.Series[0], pixeldownsample);

			if (!axform.Visible)
				axform.ShowDialog();

			if ( axform != null )
				axform.Dispose();
		}

		// New ChartingForm with several series
		public static void DrawIt(TVec[] a, string[] seriescaptions, string caption, 
			bool pixeldownsample)
		{
			// Titles are chosen in this order: a non-empty seriescaptions[i], then the vector's
			// Caption, then "Series i". For example, captions ["A"] for three uncaptioned vectors
			// give "A", "Series 1" and "Series 2".
			int len = a.Length;

			axform = new ChartingForm(true);

			// Set window title
			if (caption != "")
				axform.Text = caption;
			else
				axform.Text = "Matrix values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible = true;

			Steema.TeeChart.Axis axis = chart.Axes.Bottom;
			axis.OtherSide = false;
			axis.Increment = 1;
			axis.Title.Text = "Index";

			axis = chart.Axes.Left;
			axis.Automatic = true;
			axis.Title.Text = "Value";

			// Draw values			
			for (int i = 0; i < len; i++) 
			{
				// Series are added in step with i, so chart.Series[i] is always the one just
				// created.
				chart.Series.Add(new Steema.TeeChart.Styles.FastLine(chart.Chart));
				if (seriescaptions.Length > i)
				{
					// Set series titles
					if(seriescaptions[i] != "")
						chart.Series[i].Title = seriescaptions[i];
					else
						chart.Series[i].Title = ( a[i].Caption != null )? a[i].Caption: "Series "+i.ToString();
				}
				else
					chart.Series[i].Title = ( a[i].Caption != null )? a[i].Caption: "Series "+i.ToString();
			
				if (a[i].Complex)
				{
					TVec aMag;
					MtxVec.CreateIt(out aMag);
					try
					{
						aMag.Mag(a[i]);
						DrawValues(aMag, chart.Series[i], 0, 1, pixeldownsample);
					}
					finally
					{
						MtxVec.FreeIt(ref aMag);
					}
				}
				else
					DrawValues(a[i], chart.Series[i], 0, 1, pixeldownsample);
			}

			if (!axform.Visible)
				axform.ShowDialog();

			if ( axform != null )
				axform.Dispose();
		}

		// New ChartingForm with MtxGrid series
		public static void DrawIt(TMtx a, string caption)
		{
			axform = new ChartingForm(true);

			// Set window title
			if (caption != "")
				axform.Text = caption;
			else
				axform.Text = "Matrix values";

			Steema.TeeChart.TChart chart = axform.tChart;
			chart.Legend.Visible = false;

			Steema.TeeChart.Axis axis = chart.Axes.Bottom;
			axis.OtherSide = true;
			axis.Increment = 1;
			axis.Title.Text = "Index";
			axis.Automatic = false;
			// The axis ranges run from -0.5 to count-0.5, so every cell is centred on its integer
			// index. For example, 4 columns give -0.5 to 3.5.
			axis.SetMinMax(-0.5, a.Cols-0.5);

			axis = chart.Axes.Left;
			axis.Title.Text = "Index";
			axis.Increment = 1;
			axis.Automatic = false;
			axis.SetMinMax(-0.5, a.Rows-0.5);

			chart.Series.Add(new MtxGridSeries(chart.Chart));

			// Draw values
			if (a.Complex)
			{
				chart.Header.Text = "Magnitude";
				TMtx aMag;
				MtxVec.CreateIt(out aMag);
				try
				{
					aMag.Mag(a);
					// The as cast succeeds because Series[0] is the MtxGridSeries added just
					// above.
					DrawValues(aMag, chart.Series[0] as MtxGridSeries);
				}
				finally
				{
					MtxVec.FreeIt(ref aMag);
				}
			}
			else
			{
				chart.Header.Text = "Value";
				DrawValues(a, chart.Series[0] as MtxGridSeries);
			}

			if (!axform.Visible)
				axform.ShowDialog();

			if ( axform != null )
				axform.Dispose();
		}
		#endregion Interactive charting functions
	}
	#endregion
	
	#region TeeChart utilities

	// This class is written to keep persistent windows properties
	// Two functions load and save these properties to/from the registry

	#region ChartingForm
	internal class ChartingForm : System.Windows.Forms.Form
	{
		#region Data
		/// <summary>
		/// The registry path under the current user; drawitreg names the subkey beneath it that
		/// holds the values.
		/// </summary>
		internal static string axformReg = @"Software\Zalveria Research\MtxVec";
		internal static string drawitreg = "DrawIt.NET";

		private System.ComponentModel.IContainer components;
		public Steema.TeeChart.TChart tChart;
		/// <summary>
		/// Set once by the constructor, before InitializeComponent wires the Load handler that
		/// reads it.
		/// </summary>
		bool usereg = true;
		#endregion

		#region Constructor
		public ChartingForm(bool savedproperties)
		{
			usereg = savedproperties;
			InitializeComponent();
		}
		#endregion

		#region Win32 message handling
		protected override void Dispose( bool disposing )
		{
			// Bounds are saved before base.Dispose, while the window properties are still
			// available.
			if (usereg)
				SaveChartingFormProperties();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartingForm));
			this.tChart = new Steema.TeeChart.TChart();
			this.SuspendLayout();
			// 
			// tChart
			// 
			this.tChart.Aspect.View3D = false;

			this.tChart.Axes.Bottom.Automatic = true;
			this.tChart.Axes.Bottom.Grid.ZPosition = 0;
			this.tChart.Axes.Bottom.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Labels.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Title.Shadow.Visible = false;
			this.tChart.Axes.Depth.Automatic = true;
			this.tChart.Axes.Depth.Grid.ZPosition = 0;
			this.tChart.Axes.Depth.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Depth.Labels.Shadow.Visible = false;
			this.tChart.Axes.Depth.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Depth.Title.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Automatic = true;
			this.tChart.Axes.DepthTop.Grid.ZPosition = 0;
			this.tChart.Axes.DepthTop.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Labels.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Title.Shadow.Visible = false;
			this.tChart.Axes.Left.Automatic = true;
			this.tChart.Axes.Left.Grid.ZPosition = 0;
			this.tChart.Axes.Left.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Left.Labels.Shadow.Visible = false;
			this.tChart.Axes.Left.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Left.Title.Shadow.Visible = false;
			this.tChart.Axes.Right.Automatic = true;
			this.tChart.Axes.Right.Grid.ZPosition = 0;
			this.tChart.Axes.Right.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Right.Labels.Shadow.Visible = false;
			this.tChart.Axes.Right.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Right.Title.Shadow.Visible = false;
			this.tChart.Axes.Top.Automatic = true;
			this.tChart.Axes.Top.Grid.ZPosition = 0;
			this.tChart.Axes.Top.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Top.Labels.Shadow.Visible = false;
			this.tChart.Axes.Top.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Top.Title.Shadow.Visible = false;
			this.tChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tChart.Footer.Font.Shadow.Visible = false;
			this.tChart.Footer.Shadow.Visible = false;
			this.tChart.Header.Font.Shadow.Visible = false;
			this.tChart.Header.Lines = new string[] {""};
			this.tChart.Header.Shadow.Visible = false;
			this.tChart.Legend.Font.Shadow.Visible = false;
			this.tChart.Legend.Title.Font.Bold = true;
			this.tChart.Legend.Title.Font.Shadow.Visible = false;
			this.tChart.Legend.Title.Pen.Visible = false;
			this.tChart.Legend.Title.Shadow.Visible = false;
			this.tChart.Location = new System.Drawing.Point(0, 0);
			this.tChart.Name = "tChart";
			this.tChart.Panel.Brush.Color = System.Drawing.Color.White;
			this.tChart.Panel.Shadow.Visible = false;
			this.tChart.Size = new System.Drawing.Size(373, 230);
			this.tChart.SubFooter.Font.Shadow.Visible = false;
			this.tChart.SubFooter.Shadow.Visible = false;
			this.tChart.SubHeader.Font.Shadow.Visible = false;
			this.tChart.SubHeader.Shadow.Visible = false;
			this.tChart.TabIndex = 0;
			this.tChart.Walls.Back.AutoHide = false;
			this.tChart.Walls.Back.Shadow.Visible = false;
			this.tChart.Walls.Bottom.AutoHide = false;
			this.tChart.Walls.Bottom.Shadow.Visible = false;
			this.tChart.Walls.Left.AutoHide = false;
			this.tChart.Walls.Left.Shadow.Visible = false;
			this.tChart.Walls.Right.AutoHide = false;
			this.tChart.Walls.Right.Shadow.Visible = false;
			this.tChart.Zoom.Brush.Color = System.Drawing.Color.Silver;
			// 
			// ChartingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(373, 230);
			this.Controls.Add(this.tChart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChartingForm";
			this.Text = "ChartingForm";
			this.Load += new System.EventHandler(this.ChartingForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Saving/loading Window properties
		private void SaveChartingFormProperties() 
		{
			Microsoft.Win32.RegistryKey regkey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(axformReg);
			if (regkey1 != null)
			{
				Microsoft.Win32.RegistryKey regkey = regkey1.CreateSubKey(drawitreg);
				// When the form is minimized or maximized, RestoreBounds is stored, so the next
				// open restores the normal-state size and position.
				Rectangle bounds = (WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
				regkey.SetValue("Left", bounds.Left);
				regkey.SetValue("Top", bounds.Top);
				regkey.SetValue("Width", bounds.Width);
				regkey.SetValue("Height", bounds.Height);
				// The state is stored as an int, and LoadChartingFormProperties unboxes it back to
				// FormWindowState.
				regkey.SetValue("WindowState", (int)WindowState);
			}
		}

		private void LoadChartingFormProperties() 
		{
			// CreateSubKey opens the key if it exists and creates it otherwise, so a first run
			// finds no values and uses the defaults below.
			Microsoft.Win32.RegistryKey regkey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(axformReg);
			if (regkey1 != null)
			{
				Microsoft.Win32.RegistryKey regkey = regkey1.CreateSubKey(drawitreg);
				if (regkey != null)
				{
					// Layout is suspended so location, size and state are applied together.
					// ResumeLayout is in finally so an exception cannot leave layout suspended.
					this.SuspendLayout();
					try
					{
						// These defaults apply to each value missing from the registry: position
						// 0,0, size 200 by 200, and the Normal state.
						Int32 i32Left = 0;
						Int32 i32Top = 0;
						Int32 i32Width = 200;
						Int32 i32Height = 200;
						FormWindowState state = FormWindowState.Normal;

						object obj;

						obj = regkey.GetValue("Left");
						if (obj != null)
							i32Left = Convert.ToInt16(obj);
	
						obj = regkey.GetValue("Top");
						if (obj != null)
							i32Top = Convert.ToInt16(obj);

						obj = regkey.GetValue("Width");
						if (obj != null)
							i32Width = Convert.ToInt16(obj);

						obj = regkey.GetValue("Height");
						if (obj != null)
							i32Height = Convert.ToInt16(obj);

						obj = regkey.GetValue("WindowState");
						if (obj != null)
							state = (FormWindowState)(obj);

						Location = new Point(i32Left,i32Top);
						Size = new Size(i32Width,i32Height);
						WindowState = state;
						// The chart is resized to the client area after the window state is
						// applied.
						tChart.Chart.Width = ClientSize.Width;
						tChart.Chart.Height = ClientSize.Height;
					}
					finally
					{
						this.ResumeLayout();
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Runs when the form loads, before it is first shown, so restored bounds take effect
		/// without a visible jump.
		/// </summary>
		private void ChartingForm_Load(object sender, System.EventArgs e)
		{
			if (usereg)
				LoadChartingFormProperties();
		}
	}
	#endregion
	#endregion	
}
