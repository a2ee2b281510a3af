/*
 * Plots sampled signals as a TeeChart high-low series and thins the visible data to about the
 * pixel width of the horizontal axis. Data enters through AddLineValues, AddHighLowValues or
 * AddHighValues, or the static DrawHighLowValues wrappers. These take the chosen part of complex
 * input, set SeriesDataType and SeriesMode, and pass the vectors to TeeChart.DrawValues. Draw then
 * compares the visible point count with the pixel count to choose a filled high-low band or a
 * single line, and renders through PolygonArea and PolyLineVec. Temporary vectors come from
 * CreateIt and are returned with FreeIt in finally blocks.
 */
using System.Drawing;
using System.Runtime;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Zalveria.Math.Tee;

namespace	Zalveria.Signal.Tee
{
	using Math = Zalveria.Math.Single;
	public class SignalSeriesTee
	{
		/// <summary>
		/// Fills the band between two point rows with one quadrilateral per neighbouring pair:
		/// High[I], High[I+1], Low[I+1], Low[I]. For example, Index 0 and Len 4 give I = 0..2,
		/// which is three quads. The fill comes from the canvas brush the caller has set.
		/// </summary>
		internal static void PolygonArea(ref Point[] PointsHigh,ref Point[] PointsLow,int Index,int Len,Graphics3D Canvas,Pen pen)
		{
			// One four-point buffer is reused, and Canvas.Polygon is called once for each quad.
			Point[] PVec = new Point[4];
			
			// A Len of -1 means "to the end of PointsHigh". A null PointsHigh counts as length 0,
			// so with Index 0 the loop bound is -2 and nothing is drawn.
			if (Len == -1)
				Len = (PointsHigh!=null ? PointsHigh.Length : 0) - Index;
			
			for (int I = Index; I <= Index + Len - 2; I++)
			{
				PVec[0] = PointsHigh[I];
				PVec[1] = PointsHigh[I + 1];
				PVec[2] = PointsLow[I + 1];
				PVec[3] = PointsLow[I];
				Canvas.Polygon(PVec);
			}
		}

		/// <summary>
		/// Draws a connected line by chaining Canvas.Line calls, each one starting at the previous
		/// end point.
		/// </summary>
		internal static void PolyLineVec(ref Point[] Points,int Index,int Len,Graphics3D Canvas,Pen pen)
		{
			int I;
			Point StartPt = new Point();
			Point EndPt = new Point();
			// A Len of -1 means "from Index to the end of the array".
			if (Len == -1) 
				Len = Points.Length - Index;
			if (Len + Index > Points.Length) 
				throw new System.Exception("(Len+Index) > Length(Points)");
			StartPt.X = (int)Points[Index].X;
			StartPt.Y = (int)Points[Index].Y;
			// With Index 0, as at every call in this file, Len points give Len-1 segments; for
			// example, Len 3 draws 0-1 and 1-2.
			for (I = Index+1; I < Len; I++)
			{
				EndPt.X = Points[I].X;
				EndPt.Y = Points[I].Y;
				Canvas.Line(StartPt,EndPt);
				StartPt.X = EndPt.X; 
				StartPt.Y = EndPt.Y;
			}
		}

		/// <summary>
		/// Forwards to AddHighLowValues, which turns consecutive sample pairs into high and low
		/// values.
		/// </summary>
		public static void DrawHighLowValues(Math.TVec Src, SignalHighLowSeries Series, double DtOffset, double Dt)
		{
			Series.AddHighLowValues(Src, DtOffset, Dt);
		}

		/// <summary>
		/// Forwards to AddHighValues, which pairs each high value with the one constant Low.
		/// </summary>
		public static void DrawHighLowValues(Math.TVec High, double Low, SignalHighLowSeries Series, double DtOffset, double Dt)
		{
			Series.AddHighValues(High, Low, DtOffset, Dt);
		}
	}
	
	public class SignalHighLowSeries: Steema.TeeChart.Styles.HighLow
	{
		/// <summary>
		/// Starts as TEquidistantSample.self and is passed to PixelDownSample in Draw.
		/// </summary>
		Math.TEquidistantSample FEquidistantXSample = Math.TEquidistantSample.self;

		/// <summary>
		/// ssmAuto lets Draw choose between band and line. ssmLine also makes MaxYValue and
		/// MinYValue use HighValues.
		/// </summary>
		SignalSeriesMode FSeriesMode;
		/// <summary>
		/// ssdHighLow makes Draw render a band regardless of SeriesMode. ssdLine lets SeriesMode
		/// and the point density decide.
		/// </summary>
		SignalSeriesDataType FSeriesDataType;
		/// <summary>
		/// When false, Draw plots every visible point rather than calling the pixel down-sampling
		/// routines.
		/// </summary>
		bool FPixelDownSample;

		[System.ComponentModel.Browsable(true)]
		public SignalSeriesMode SeriesMode
		{
			get
			{
				return FSeriesMode;
			}
			set
			{
				SetSeriesMode(value);
			}
		}

		[System.ComponentModel.Browsable(true)]
		public SignalSeriesDataType SeriesDataType
		{
			get
			{
				return FSeriesDataType;
			}
			set
			{
				FSeriesDataType = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		public Math.TEquidistantSample EquidistantXSample
		{
			get
			{
				return FEquidistantXSample;
			}
			set
			{
				FEquidistantXSample = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		public bool PixelDownSample
		{
			get
			{
				return FPixelDownSample;
			}
			set
			{
				FPixelDownSample = value;
			}
		}

		/// <summary>
		/// Chooses whether the real part, imaginary part or magnitude of complex input is plotted.
		/// </summary>
		ComplexSignalPart fComplexSignalPart;
		[System.ComponentModel.Browsable(true)]
		public ComplexSignalPart complexSignalPart
		{
			get
			{
				return fComplexSignalPart;
			}
			set
			{
				fComplexSignalPart = value;
			}
		}

		/// <summary>
		/// In a 3D view, places the high-low band at MiddleZ rather than StartZ. Line mode uses
		/// StartZ in every case.
		/// </summary>
		internal bool FZMiddleDepth;
		[System.ComponentModel.Browsable(true)]
		public bool ZMiddleDepth
		{
			get
			{
				return FZMiddleDepth;
			}
			set
			{
				SetZMiddleDepth(value);
			}
		}
	
		/// <summary>
		/// Defaults are a solid high brush, automatic mode, pixel down-sampling on and line data.
		/// </summary>
		public SignalHighLowSeries(Chart c)
			: base(c)
		{
			HighBrush.Solid = true;
			SeriesMode = SignalSeriesMode.ssmAuto;
			FPixelDownSample = true;
			SeriesDataType = SignalSeriesDataType.ssdLine;
		}

		public void AddLineValues(Math.TVec Src, double Offset, double Step)
		{
			// Resetting the data type and mode here makes the next Draw choose line or band again
			// for this data.
			SeriesDataType = SignalSeriesDataType.ssdLine;
			SeriesMode = SignalSeriesMode.ssmAuto;
			// Complex input is reduced to one real vector first. Real input is passed on directly.
			if (Src.Complex)
			{
				Math.TVec Vec;
				Math.Units.MtxVec.CreateIt(out Vec);
				try
				{
					switch (complexSignalPart)
					{
						case ComplexSignalPart.cspReal: 
							Vec.RealPart(Src);
							break;
						case ComplexSignalPart.cspImaginary: 
							Vec.ImagPart(Src);
							break;
						case ComplexSignalPart.cspMagnitude: 
							Vec.Mag(Src);
							break;
					}
					TeeChart.DrawValues(Vec, this, Offset, Step, false);
				}
				finally
				{
					Math.Units.MtxVec.FreeIt(ref Vec);
				}
			}
			else
			{
				TeeChart.DrawValues(Src, this, Offset, Step, false);
			}
		}

		public void AddHighLowValues(Math.TVec Src, double Offset, double Step)
		{
			Math.TVec DownSampleMax, DownSampleMin;
			Math.Units.MtxVec.CreateIt(out DownSampleMax, out DownSampleMin);
			try
			{
				Math.TVec HiVec, LoVec;
				// Rounds down to an even count so samples form whole pairs. For example, a length
				// of 7 gives 6, so each output vector holds 3 values and the last sample is not
				// used.
				int UsefulSize = (Src.Length / 2) * 2;
				// The vectors are sized with Src.Complex so that complex data stays complex until
				// a part is taken below.
				DownSampleMax.Size(UsefulSize / 2, Src.Complex);
				DownSampleMin.Size(UsefulSize / 2, Src.Complex);
				// The two DownSample calls differ only in their last argument: 0 for the high
				// vector and 1 for the low vector.
				DownSampleMax.DownSample(Src, 2, 0, 0, UsefulSize, 0);
				DownSampleMin.DownSample(Src, 2, 0, 0, UsefulSize, 1);
				
				this.SeriesDataType = SignalSeriesDataType.ssdHighLow;
				this.SeriesMode = SignalSeriesMode.ssmAuto;

				if (Src.Complex)
				{
					Math.Units.MtxVec.CreateIt(out HiVec, out LoVec);
					try
					{
						switch(complexSignalPart)
						{
							case ComplexSignalPart.cspReal:
								HiVec.RealPart(DownSampleMax);
								LoVec.RealPart(DownSampleMin);
								break;
							case ComplexSignalPart.cspImaginary:
								HiVec.ImagPart(DownSampleMax);
								LoVec.ImagPart(DownSampleMin);
								break;
							case ComplexSignalPart.cspMagnitude:
								HiVec.Mag(DownSampleMax);
								LoVec.Mag(DownSampleMin);
								break;
					}

					Math.TVec[] vec = new Math.TVec[] { HiVec, LoVec};
					TeeChart.DrawValues(vec, this, Offset, Step);
				}
				finally
				{
					Math.Units.MtxVec.FreeIt(ref HiVec, ref LoVec);
				}
				}
				else
				{
					Math.TVec[] vec = new Math.TVec[] { DownSampleMax, DownSampleMin };
					TeeChart.DrawValues(vec, this, Offset, Step);
				}
			}
			finally
			{
				Math.Units.MtxVec.FreeIt(ref DownSampleMax, ref DownSampleMin);
			}
		}

		public void AddHighValues(Math.TVec High, double Low, double Offset, double Step)
		{
			Math.TVec LowVec, DummyVec;

			Math.Units.MtxVec.CreateIt(out LowVec, out DummyVec);
			try
			{
				// Builds a vector of High's size with every element set to Low, so each high value
				// has a matching low value.
				DummyVec.Size(High);
				DummyVec.SetVal((float)Low);
				
				this.SeriesDataType = SignalSeriesDataType.ssdHighLow;
				this.SeriesMode = SignalSeriesMode.ssmAuto;
				
				if (High.Complex)
				{
					Math.TVec HiVec, LoVec;
					Math.Units.MtxVec.CreateIt(out HiVec, out LoVec);
					try
					{
						switch(complexSignalPart)
						{
							case ComplexSignalPart.cspReal:
								HiVec.RealPart(High);
								LoVec.RealPart(DummyVec);
								break;
							case ComplexSignalPart.cspImaginary:
								HiVec.ImagPart(High);
								LoVec.ImagPart(DummyVec);
								break;
							case ComplexSignalPart.cspMagnitude:
								HiVec.Mag(High);
								LoVec.Mag(DummyVec);
								break;
						}
						Math.TVec[] ChartData = new Math.TVec[] { HiVec, LoVec };
						TeeChart.DrawValues(ChartData, this, Offset, Step);
					}
					finally
					{
						Math.Units.MtxVec.FreeIt(ref HiVec, ref LoVec);
					}
				}
				else
				{
					Math.TVec[] ChartData = new Math.TVec[] { High, DummyVec };
					TeeChart.DrawValues(ChartData, this, Offset, Step);
				}
			}
			finally
			{
				Math.Units.MtxVec.FreeIt(ref LowVec, ref DummyVec);
			}
		}
		internal void SetSeriesMode( [System.Runtime.InteropServices.In]SignalSeriesMode Value)
		{
			FSeriesMode = Value;
		}

		internal void SetZMiddleDepth([System.Runtime.InteropServices.In]bool Value)
		{
			FZMiddleDepth = Value;
		}
	
		/// <summary>
		/// Works only on the visible index range. It picks a drawing mode from the pixel count,
		/// down-samples, converts the values to screen points and draws them.
		/// </summary>
		public override void  Draw()
		{
			int I, Z, N;
			Point[] PointsHigh;
			Point[] PointsLow;
			Point[] FinalCoords;
			Graphics3D Canvas;
			Steema.TeeChart.Styles.ValueList List;

			Canvas = base.Chart.Graphics3D;
			Canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

			//Series Data available in current axis range
			Z = base.FirstVisibleIndex;
			// This is the number of visible points. Z holds a start index here and is later reused
			// as a depth.
			N = base.LastVisibleIndex - base.FirstVisibleIndex + 1;

			// This is the axis length in pixels, clamped at zero. The next statement scales it by
			// the visible X span over the axis span. For example, 800 px with data covering 5 of
			// 10 axis units gives 400.
			int Times = Math.Units.Math387.Max(System.Math.Abs(GetHorizAxis.IEndPos-GetHorizAxis.IStartPos), 0); //Pixel size of Axis

			//Correct Times according to zoomed series range
			Times = (int)(Times*(XValues.Value[LastVisibleIndex] - XValues.Value[FirstVisibleIndex])/(GetHorizAxis.Maximum-GetHorizAxis.Minimum));

			SignalSeriesMode Mode = SignalSeriesMode.ssmAuto;

			if (SeriesDataType == SignalSeriesDataType.ssdLine)
			{
				if (SeriesMode == SignalSeriesMode.ssmAuto)
				{
					// Line data switches to a band when there are more than four points per pixel.
					// For example, Times 400 and N 2000 gives 400 < 500, so a band is drawn; N
					// 1600 gives a line.
					if (Times < N/4)
						Mode = SignalSeriesMode.ssmHighLow;
					else
						Mode = SignalSeriesMode.ssmLine;
				}
				else
					Mode = SeriesMode;
			}
			else
				Mode = SignalSeriesMode.ssmHighLow;

			switch(Mode)
			{
				case SignalSeriesMode.ssmHighLow:
					// At least two points are needed to form a quad.
					if (N < 2) return;

					//Check that LowData values are present
					if (base.LowValues.Count != base.HighValues.Count)
					{
						// LowValues is padded with zeros to HighValues' count so the low values
						// can be indexed alongside the highs.
						List = base.LowValues;
						List.Value = new double[base.HighValues.Count];
						for(int i=0; i<base.HighValues.Count; i++)
							base.LowValues[i] = 0;
						List.Count = base.HighValues.Count;
					}

					Math.TVec Data_X, Data_YHigh, Data_YLow, MaximaVec, MinimaVec, Dummy;
					Math.Units.MtxVec.CreateIt(out Data_X, out Data_YHigh, out Data_YLow, out Dummy);
					Math.Units.MtxVec.CreateIt(out MaximaVec, out MinimaVec);
					try
					{
						// Dummy holds the visible X values and MaximaVec the visible Y values.
						// Both start at index Z and hold N items.
						Dummy.Size(N);
						MaximaVec.Size(N);
						Dummy.SetIt(0, Z, N, base.XValues.Value);
						MaximaVec.SetIt(0, Z, N, base.YValues.Value);

						switch(this.SeriesDataType)
						{
							case SignalSeriesDataType.ssdLine:
								// Line data is pixel down-sampled and then split into pairs, in
								// the same way as AddHighLowValues.
								MinimaVec.PixelDownSample(Times, MaximaVec, null, null, FEquidistantXSample);

								Data_X.Size(MinimaVec.Length/2);
								// Spaces the X values evenly from the first visible X. For
								// example, a first X of 0, a last X of 10 and 5 points give a step
								// of 2.
								Data_X.Ramp(Dummy.First(), (Dummy.Last()-Dummy.First())/Data_X.Length);

								int UsefulSize = (MinimaVec.Length/2) * 2;
								Data_YHigh.Size(MinimaVec.Length/2);
								Data_YLow.Size(MinimaVec.Length/2);
								Data_YHigh.DownSample(MinimaVec, 2, 0, 0, UsefulSize, 0);
								Data_YLow.DownSample(MinimaVec, 2, 0, 0, UsefulSize, 1);
								break;

							case SignalSeriesDataType.ssdHighLow:
								MinimaVec.Size(N);
								MinimaVec.SetIt(0, Z, N, base.LowValues.Value);
								// High and low values are down-sampled separately only when there
								// are at least half as many points as pixels and down-sampling is
								// enabled. Otherwise the visible data is used as it is.
								if ((Times <= 2*N) && (this.PixelDownSample))
								{
									Data_YHigh.PixelDownSampleHigh(Times, MaximaVec, Dummy, Data_X);
									Data_YLow.PixelDownSampleLow(Times, MinimaVec, Dummy, Data_X);
								}
								else
								{
									Data_X.SetSubRange(Dummy);
									Data_YHigh.SetSubRange(MaximaVec);
									Data_YLow.SetSubRange(MinimaVec);
								}
								break;
						}

						// N now counts the reduced output, and the point arrays are sized to it.
						N = Data_X.Length;
						PointsHigh = new Point[N];
						PointsLow = new Point[N];

						if (FZMiddleDepth)
							Z = base.MiddleZ; 
						else
							Z = base.StartZ;

						for(I=0; I<N; I++)
						{
							PointsHigh[I].X = (int)base.CalcXPosValue(Data_X[I]);
							PointsHigh[I].Y = (int)base.CalcYPosValue(Data_YHigh[I]);
							// Low points share the high X, so each quad has vertical left and
							// right edges.
							PointsLow[I].X = PointsHigh[I].X;
							PointsLow[I].Y = (int)base.CalcYPosValue(Data_YLow[I]);
							if (base.Chart.Aspect.View3D)
							{
								PointsHigh[I] = Canvas.Calculate3DPosition(PointsHigh[I], Z);
								PointsLow[I] = Canvas.Calculate3DPosition(PointsLow[I], Z);
							}
						}
						Canvas.Brush = base.HighBrush;
						Color CurrentColour = Canvas.Brush.Color;
						// An empty colour falls back to ValueColor(FirstVisibleIndex + 1).
						if (CurrentColour.IsEmpty)
							Canvas.Brush.Color = this.ValueColor(base.FirstVisibleIndex + 1);
						// The band is filled with the pen hidden, so quad outlines are not drawn.
						// The high and low edges are then drawn with their own pens.
						Canvas.Pen.Visible = false;
						Canvas.Brush.Visible = true;
						SignalSeriesTee.PolygonArea(ref PointsHigh, ref PointsLow, 0, N, Canvas, Canvas.Pen.DrawingPen);
						Canvas.Pen.Visible = true;
						Canvas.Pen = base.HighPen;
						Color CurrentColour_2 = Canvas.Pen.Color;
						if (CurrentColour_2.IsEmpty)
							Canvas.Pen.Color = this.ValueColor(base.FirstVisibleIndex + 1);
						SignalSeriesTee.PolyLineVec(ref PointsHigh, 0, N, Canvas, this.HighPen.DrawingPen);
						Canvas.Pen = base.LowPen;
						if (Canvas.Pen.Color.IsEmpty)
							Canvas.Pen.Color = this.ValueColor(base.FirstVisibleIndex + 1);
						SignalSeriesTee.PolyLineVec(ref PointsLow, 0, N, Canvas, this.LowPen.DrawingPen);
					}
					finally
					{
						Math.Units.MtxVec.FreeIt(ref Data_X, ref Data_YHigh, ref Data_YLow, ref Dummy);
						Math.Units.MtxVec.FreeIt(ref MaximaVec, ref MinimaVec);
					}
					break;

				case SignalSeriesMode.ssmLine:
					//Series drawn as a Line
					Z = base.FirstVisibleIndex;
					N = base.LastVisibleIndex - base.FirstVisibleIndex + 1;

					Math.TVec DataX, DataY, Input_X, Input_Y;
					Math.Units.MtxVec.CreateIt(out DataX, out DataY, out Input_X, out Input_Y);
					Input_X.Size(N);
					Input_Y.Size(N);
					Input_X.SetIt(0, Z, N, base.XValues.Value);
					Input_Y.SetIt(0, Z, N, base.YValues.Value);

					try
					{
						// Thins the line only when each pixel has at least two points. For
						// example, Times 400 and N 1000 gives 400 <= 500.
						if ((Times <= N/2) && PixelDownSample)
							DataY.PixelDownSample(Times, Input_Y, Input_X, DataX, FEquidistantXSample);
						else
						{
							DataX.SetSubRange(Input_X);
							DataY.SetSubRange(Input_Y);
						}

						N = DataX.Length;
						FinalCoords = new Point[N];

						Z = base.StartZ;

						for(I=0; I<N; I++)
						{
							FinalCoords[I].X = (int)base.CalcXPosValue(DataX[I]);
							FinalCoords[I].Y = (int)base.CalcYPosValue(DataY[I]);
							if (base.Chart.Aspect.View3D)
								FinalCoords[I] = Canvas.Calculate3DPosition(FinalCoords[I].X, FinalCoords[I].Y, Z);
						}
						Canvas.Pen = base.Pen;
						SignalSeriesTee.PolyLineVec(ref FinalCoords, 0, N, Canvas, Pen.DrawingPen);
					}
					finally
					{
						Math.Units.MtxVec.FreeIt(ref DataX, ref DataY, ref Input_X, ref Input_Y);
					}
					break;
			}
		}

		public override double MaxYValue()
		{
			// This checks the stored SeriesMode rather than the mode Draw chose, so ssmAuto uses
			// the base range even when the series is drawn as a line.
			if (SeriesMode == SignalSeriesMode.ssmLine)
				return base.HighValues.Maximum;
			else
				return base.MaxYValue();
		}

		public override double MinYValue()
		{
			if (SeriesMode == SignalSeriesMode.ssmLine)
				return base.HighValues.Minimum;
			else
				return base.MinYValue();
		}

		protected override bool MoreSameZOrder()
		{
			return false;
		}
	}
}
