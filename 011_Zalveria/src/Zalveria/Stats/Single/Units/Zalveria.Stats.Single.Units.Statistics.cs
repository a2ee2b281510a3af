/*
 * Fits triangular, discrete uniform, continuous uniform and Weibull distributions to sample
 * vectors, computes variance, covariance and Pearson correlation, builds histograms, and gives the
 * interquartile range and a tie adjustment for ranking. Most methods reject complex input, create
 * work vectors with MtxVec.CreateIt and release them with MtxVec.FreeIt in a finally block, and
 * pass any failure to Math387.ERaise with the method name in front. The interactive fit overloads
 * first call their plain counterparts, then derive confidence intervals from the fitted values.
 * The histogram overloads without Min and Max take the range from the data and forward to the full
 * overloads, and CorrCoef builds on Covariance.
 */
namespace Zalveria.Stats.Single.Units
{
	using Borland.Delphi;
	using global::Zalveria.Math.Single;
	using global::Zalveria.Math.Single.Units;
	using global::MtxVecInterop;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>Provides descriptive statistics and curve fits of up to four dimensions</summary>
	public sealed partial class Statistics
	{
		/// <summary>Finds the best coefficients of triagular PDF defined by the minimum, maximum and mode in the default parameters A, B, and C using a downhill simplex (Nelder-Mead) search method</summary>
		public static void TriangularFit(TVec X, out float a, out float b, out float c, [Optional, DefaultParameterValue(500)] int MaxIter, [Optional, DefaultParameterValue(1e-08f)] float Tolerance)
		{
			Exception E;
			float Final = 0f;
			float[] Best = new float[(3 - 1) + 1];
			a = 0f;
			b = 0f;
			c = 0f;
			if (X.Complex)
			{
				Math387.ERaise("TriangularFit: X.Complex=True");
			}
			TOptStopReason WhyStopped = default(TOptStopReason);
			try
			{
				TVec Residuals;
				MtxVec.CreateIt(out Residuals);
				try
				{
					a = X.Min();
					b = X.Max();
					// The triangular mean is (a + b + c) / 3, so the mode seed is 3 * mean - min -
					// max; for a sample with min 0, max 6 and mean 3 the seed is c = 3.
					c = System.Convert.ToSingle(3.0 * X.Mean() - a - b);
					Best[0] = a;
					Best[1] = b;
					Best[2] = c;
					// The lower bounds {a,a,a} and upper bounds {b,b,b} keep all three
					// coefficients inside the sample range while TriangularLike is minimised;
					// Residuals travels with X as a work vector for the objective, and the
					// optimised values are read back from Best.
					Optimization.Simplex(TriangularLike, ref Best, new float[] {  }, new object[] { X, Residuals }, new float[] { a, a, a }, new float[] { b, b, b }, ref Final, ref WhyStopped, MaxIter, Tolerance, null);
					a = Best[0];
					b = Best[1];
					c = Best[2];
				}
				finally
				{
					MtxVec.FreeIt(ref Residuals);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("TriangularFit : " + E.Message);
			}
		}

		/// <summary>Noninteractive UniformDFit returns upper bound N</summary>
		public static void UniformDFit(TVec X, out int N)
		{
			N = 0;
			if (X.Complex)
			{
				Math387.ERaise("UniformDFit: X.Complex=True");
			}
			try
			{
				// The bound is the sample maximum rounded up, so a maximum of 7.2 gives N = 8.
				N = System.Convert.ToInt32(Math387.Ceil(X.Max()));
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("UniformDFit : " + E.Message);
			}
		}

		/// <summary>Interactive UniformDFit returns upper bound N, with 95% confidence interval NConfInt[0-1]</summary>
		public static void UniformDFit(TVec X, out int N, out float[] NConfInt, [Optional, DefaultParameterValue(0.05f)] float Alpha)
		{
			// N comes from the plain overload, so the interval's lower end is always that maximum.
			UniformDFit(X, out N);
			NConfInt = new float[2];
			try
			{
				// The bound is at least the sample maximum N, and n values all stay at or below N
				// with probability (N / bound)^n, so [N, N / alpha^(1/n)] holds the bound with
				// confidence 1 - alpha. Example: N = 100, n = 10, alpha = 0.05 gives [100, 134.93].
				float R = System.Convert.ToSingle(N / System.Math.Pow(Alpha, 1.0 / X.Length));
				NConfInt[1] = R;
				NConfInt[0] = N;
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("UniformDFit : " + E.Message);
			}
		}

		/// <summary>Noninteractive UniformFit returns a threshold low and a boundery high</summary>
		public static void UniformFit(TVec X, out float low, out float high)
		{
			if (X.Complex)
			{
				Math387.ERaise("UniformFit: X.Complex=True");
			}
			// The plain estimates are the sample extremes; the interactive overload widens them
			// into intervals.
			low = X.Min();
			high = X.Max();
		}

		/// <summary>Interactive UniformFit returns a threshold low and a boundery high as well as a 95% confidence interval for the maximum (PCIHigh) and minimum (PCILow)</summary>
		public static void UniformFit(TVec X, out float low, out float high, out float[] PCILow, out float[] PCIHigh, [Optional, DefaultParameterValue(0.05f)] float alpha)
		{
			UniformFit(X, out low, out high);
			PCILow = new float[2];
			PCIHigh = new float[2];
			try
			{
				// Given the minimum, the other n - 1 values are uniform up to the high bound, so
				// that bound lies within z = range / alpha^(1/(n-1)) of the minimum with
				// probability 1 - alpha; the low bound likewise within z of the maximum. Example:
				// low 0, high 10, n 10, alpha 0.05 gives [-3.95, 0] and [10, 13.95].
				float z = System.Convert.ToSingle((high - low) / System.Math.Pow(alpha, 1.0 / (X.Length - 1)));
				PCILow[1] = low;
				PCILow[0] = System.Convert.ToSingle(high - z);
				PCIHigh[1] = System.Convert.ToSingle(low + z);
				PCIHigh[0] = high;
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("UniformFit : " + E.Message);
			}
		}

		/// <summary>
		/// Returns the coefficients of a Weibull fit A,B to X using the linear method as seeds to a non-linear downhill simplex optimisation with convergence criterium
		/// It defines the failure distribution W(x)=1-[e^-(x/A)^B], A the scale and B the shape
		/// </summary>
		public static void WeibullFit(TVec X, out float A, out float B, [Optional, DefaultParameterValue(500)] int MaxIter, [Optional, DefaultParameterValue(1e-08f)] float Tolerance)
		{
			int N;
			Exception E;
			TVec p, q;
			float[] T = new float[(2 - 1) + 1];
			float Final;
			float[] Best = new float[(2 - 1) + 1];
			A = 0f;
			B = 0f;
			try
			{
				N = X.Length;
				MtxVec.CreateIt(out p, out q);
				try
				{
					// The ramp gives plotting positions (i + 0.5) / N, and the negate, add 1,
					// invert and two logarithms turn each p into ln(ln(1 / (1 - p))); for N = 4
					// the positions are 0.125, 0.375, 0.625 and 0.875.
					p.Size(N);
					p.Ramp(System.Convert.ToSingle(0.5 / N), System.Convert.ToSingle(1.0 / N));
					p.Sign();
					p.Add(1f);
					p.Inv();
					p.Ln();
					p.Ln();
					// Sorting the logs ascending pairs the smallest observation with the smallest
					// plotting position, which FitLine needs to see a line.
					q.Ln(X);
					q.SortAscend();
					Array.Copy(FitLine(q, p), T, 2);
					// The line is ln(-ln(1 - p)) = B ln x - B ln A, so the seed scale is
					// exp(-T[1] / T[0]) and the seed shape is the slope T[0].
					Best[0] = System.Convert.ToSingle(System.Math.Exp(-T[1] / T[0]));
					Best[1] = T[0];
					TOptStopReason StopReason;
					// The linear seeds start the simplex search on WeibullLike, with X and the
					// sorted logs passed as the objective's extra arguments; MaxIter and Tolerance
					// bound the search.
					Optimization.Simplex(WeibullLike, ref Best, new float[] {  }, new object[] { X, q }, out Final, out StopReason, MaxIter, Tolerance, null);
					A = Best[0];
					B = Best[1];
				}
				finally
				{
					MtxVec.FreeIt(ref p, ref q);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("WeibullFit : " + E.Message);
			}
		}

		/// <summary>
		/// Returns the coefficients of a Weibull fit A,B to X using the linear method as seeds to a non-linear downhill simplex optimisation with 95% confidence interval on A and B. There are two parameters, A and B.
		/// It defines the failure distribution W(x)=1-[e^-(x/A)^B], A the scale and B the shape
		/// </summary>
		public static void WeibullFit(TVec X, out float A, out float B, out float[] PCIA, out float[] PCIB, [Optional, DefaultParameterValue(500)] int MaxIter, [Optional, DefaultParameterValue(1e-08f)] float Tolerance, [Optional, DefaultParameterValue(0.05f)] float alpha)
		{
			Exception E;
			float[] D = new float[(2 - 1) + 1];
			A = 0f;
			B = 0f;
			PCIA = new float[2];
			PCIB = new float[2];
			if (X.Complex)
			{
				Math387.ERaise("WeibullFit: X.Complex=True");
			}
			try
			{
				TVec WV, Best;
				MtxVec.CreateIt(out WV, out Best);
				try
				{
					// A and B come from the plain overload, so the intervals are centred on the
					// optimised estimates.
					WeibullFit(X, out A, out B, MaxIter, Tolerance);
					Best.Size(2);
					Best.set_DefaultArray(0, A);
					Best.set_DefaultArray(1, B);
					// WeibullLike is evaluated once at the fitted point, and the two values it
					// writes into D serve as the standard deviations of A and B below.
					WeibullLike(Best, new float[] {  }, new object[] { X, WV }, ref D);
					// Each interval takes normal quantiles at alpha/2 and 1 - alpha/2 around the
					// estimate; with alpha 0.05 these are 0.025 and 0.975, about the estimate plus
					// or minus 1.96 * D.
					PCIA[0] = Probabilities.NormalCDFInv(System.Convert.ToSingle(0.5 * alpha), A, D[0]);
					PCIB[0] = Probabilities.NormalCDFInv(System.Convert.ToSingle(0.5 * alpha), B, D[1]);
					PCIA[1] = Probabilities.NormalCDFInv(System.Convert.ToSingle(1 - 0.5 * alpha), A, D[0]);
					PCIB[1] = Probabilities.NormalCDFInv(System.Convert.ToSingle(1 - 0.5 * alpha), B, D[1]);
				}
				finally
				{
					MtxVec.FreeIt(ref WV, ref Best);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("WeibullFit : " + E.Message);
			}
		}

		/// <summary>Returns (biased) variance estimator</summary>
		public static void Covariance(TVec X, out float Result, [Optional, DefaultParameterValue(true)] bool NormN)
		{
			Result = 0f;
			if (X.Complex)
			{
				Math387.ERaise("Covariance: X.Complex");
			}
			Exception E;
			try
			{
				TVec Residuals;
				MtxVec.CreateIt(out Residuals);
				try
				{
					// Residuals holds X minus its mean, so the squared L2 norm is the sum of
					// squared deviations; for X = {1, 2, 3} that sum is 2, giving 0.667 with NormN
					// and 1 without.
					Residuals.Add(X, System.Convert.ToSingle(X.Mean() * -1.0));
					double NL = Residuals.NormL2();
					Result = System.Convert.ToSingle(NL * NL);
					if (NormN)
					{
						Result = System.Convert.ToSingle(Result / X.Length);
					}
					else
					{
						Result = System.Convert.ToSingle(Result / (X.Length - 1));
					}
				}
				finally
				{
					MtxVec.FreeIt(ref Residuals);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("Covariance : " + E.Message);
			}
		}

		/// <summary>Returns (biased) covariance estimator</summary>
		public static void Covariance(TDenseMtxVec X, TDenseMtxVec Y, TMtx Result, [Optional, DefaultParameterValue(true)] bool NormN)
		{
			float Num;
			Exception E;
			if (X.Length != Y.Length)
			{
				Math387.ERaise("Covariance: X.Length <> Y.Length");
			}
			if (X.Complex || Y.Complex)
			{
				Math387.ERaise("Covariance: X.Complex or Y.Complex");
			}
			// X and Y must be of the same runtime class, so the Num chosen below fits both.
			if (!object.Equals(TObjectHelper.ClassType(X), TObjectHelper.ClassType(Y)))
			{
				Math387.ERaise("Covariance: X.Complex or Y.Complex");
			}
			try
			{
				TMtx Residuals;
				MtxVec.CreateIt(out Residuals);
				try
				{
					// For a matrix the divisor is the row count; otherwise it is the element
					// count.
					if (X is TMtx)
					{
						Num = ((TMtx)X).Rows;
					}
					else
					{
						Num = X.Length;
					}
					// Residuals is a 2 by Length matrix; the first sub-range is row 0 and receives
					// centred X, the second is row 1 and receives centred Y, and SetFullRange
					// restores the whole matrix between and after the two writes.
					Residuals.Size(2, X.Length);
					Residuals.SetSubRange(0, X.Length);
					Residuals.Add(X, System.Convert.ToSingle(X.Mean() * -1.0));
					Residuals.SetFullRange();
					Residuals.SetSubRange(X.Length, Y.Length);
					Residuals.Add(Y, System.Convert.ToSingle(Y.Mean() * -1.0));
					Residuals.SetFullRange();
					// Multiplying the residual rows by their transpose gives a 2 by 2 result: sums
					// of squares of X and Y on the diagonal and their cross-product off it, before
					// scaling.
					Result.Mul(Residuals, Residuals, TMtxOperation.opNone, TMtxOperation.opTran);
					if (NormN)
					{
						Result.Mul(System.Convert.ToSingle(1 / Num));
					}
					else
					{
						Result.Mul(System.Convert.ToSingle(1 / (Num - 1)));
					}
				}
				finally
				{
					MtxVec.FreeIt(ref Residuals);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("Covariance : " + E.Message);
			}
		}

		/// <summary>Returns (biased) variance-covariance estimator</summary>
		public static void Covariance(TMtx X, TMtx Result, [Optional, DefaultParameterValue(true)] bool NormN)
		{
			int N;
			int I;
			Exception E;
			if (X.Complex)
			{
				Math387.ERaise("Covariance: X.Complex");
			}
			try
			{
				N = X.Rows;
				TMtx Residuals;
				MtxVec.CreateIt(out Residuals);
				TVec vMean;
				MtxVec.CreateIt(out vMean);
				try
				{
					// Each column is one variable; its mean is subtracted from every row so that
					// Residuals is column-centred.
					X.MeanCols(vMean);
					Residuals.Copy(X);
					for (I = 0; I <= Residuals.Rows - 1; I++)
					{
						// Each call subtracts vMean from the row that starts at offset I * Cols.
						Residuals.AddScaled(vMean, -1f, 0, I * Residuals.Cols, Residuals.Cols);
					}
					// Transposed residuals times residuals gives a Cols by Cols matrix, scaled by
					// 1/N or 1/(N - 1), where N is the number of rows.
					Result.Mul(Residuals, Residuals, TMtxOperation.opTran, TMtxOperation.opNone);
					if (NormN)
					{
						Result.Mul(System.Convert.ToSingle(1.0 / N));
					}
					else
					{
						Result.Mul(System.Convert.ToSingle(1.0 / (N - 1)));
					}
				}
				finally
				{
					MtxVec.FreeIt(ref Residuals);
					MtxVec.FreeIt(ref vMean);
				}
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("Covariance : " + E.Message);
			}
		}

		/// <summary>Pearson's Linear Correlation Matrix</summary>
		public static void CorrCoef(TDenseMtxVec X, TDenseMtxVec Y, TMtx Result)
		{
			Exception E;
			try
			{
				// Covariance fills Result, and IntPearsonCorr then rescales that matrix into
				// correlations in place.
				Covariance(X, Y, Result, false);
				IntPearsonCorr(Result);
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("CorrCoef : " + E.Message);
			}
		}

		/// <summary>Pearson's Linear Correlation Matrix</summary>
		public static void CorrCoef(TDenseMtxVec X, TDenseMtxVec Y, TMtx Result, ref float tValue)
		{
			Exception E;
			try
			{
				// The covariance is scaled into correlations, so element (0,1) is r.
				Covariance(X, Y, Result, true);
				IntPearsonCorr(Result);
				double v = Result.get_DefArray(0, 1);
				// The t statistic is r * sqrt((n - 2) / (1 - r^2)); for r = 0.5 and n = 10 it is
				// 0.5 * sqrt(8 / 0.75), about 1.633.
				tValue = System.Convert.ToSingle(v * System.Math.Sqrt((X.Length - 2) / (1 - v * v)));
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("CorrCoef : " + E.Message);
			}
		}

		/// <summary>Pearson's Linear Correlation Matrix</summary>
		public static void CorrCoef(TMtx X, TMtx Result)
		{
			Exception E;
			try
			{
				Covariance(X, Result, false);
				IntPearsonCorr(Result);
			}
			catch (Exception ex)
			{
				E = ex;
				Math387.ERaise("CorrCoef : " + E.Message);
			}
		}

		/// <summary>vHistogram</summary>
		public static void Histogram(TVec Data, [In] int NumBins, TVec Results, TVec Bins, bool CenterBins, float Max, float Min)
		{
			int idx, Over = default, Under = default;
			float Range, InvBin, BinSize;
			if (Data.Complex)
			{
				Math387.ERaise("Histogram : Data.Complex = true");
			}
			if (NumBins <= 0)
			{
				Math387.ERaise("Histogram : NumBins <= 0");
			}
			try
			{
				// A zero range would divide by zero, so it is widened around the single value;
				// with NumBins 10 and all data at 5, Min becomes -0.5 and Max 10.5.
				if (Min == Max)
				{
					Min -= System.Convert.ToSingle(Math387.Floor(System.Convert.ToSingle(0.5 * NumBins)) + 0.5);
					Max += System.Convert.ToSingle(Math387.Ceil(System.Convert.ToSingle(0.5 * NumBins)) + 0.5);
				}
				Range = Max - Min;
				BinSize = System.Convert.ToSingle(Range / System.Convert.ToDouble(NumBins));
				// Multiplying by InvBin maps a value to its bin position, so only one division is
				// done per call.
				InvBin = System.Convert.ToSingle(System.Convert.ToDouble(NumBins) / Range);
				Results.Size(NumBins);
				Over = 0;
				Under = 0;
				// Centred bins give NumBins centres starting half a bin above Min; otherwise Bins
				// holds NumBins + 1 edges running from Min to Max.
				if (CenterBins)
				{
					Bins.Size(NumBins);
					Bins.Ramp(System.Convert.ToSingle(Min + 0.5 * BinSize), BinSize);
				}
				else
				{
					Bins.Size(NumBins + 1);
					Bins.Ramp(Min, BinSize);
				}
				Results.SetZero();
				for (int I = 0; I <= Data.Length - 1; I++)
				{
					// Truncation moves toward zero, so values less than one bin below Min give idx
					// 0 and land in the first bin directly; with Min 0, Max 10 and 5 bins, 3.9
					// maps to 1.95 and bin 1, while 10 maps to 5 and counts as Over.
					idx = System.Convert.ToInt32(System.Math.Truncate((double)((Data.Values.get_Items(I) - Min) * InvBin)));
					if (idx < 0)
					{
						Under++;
					}
					else if (idx >= NumBins)
					{
						Over++;
					}
					else
					{
						Results.Values.set_Items(idx, System.Convert.ToSingle(Results.Values.get_Items(idx) + 1));
					}
				}
				// Values past either end are folded into the outer bins, so the data maximum,
				// which always maps to NumBins, is counted in the last bin and the total count
				// equals Data.Length.
				Results.Values.set_Items(NumBins - 1, System.Convert.ToSingle(Results.Values.get_Items(NumBins - 1) + Over));
				Results.Values.set_Items(0, System.Convert.ToSingle(Results.Values.get_Items(0) + Under));
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("Histogram : " + E.Message);
			}
		}

		/// <summary>vHistogram</summary>
		public static void Histogram(TVec Data, [In] int NumBins, TVec Results, TVec Bins, [Optional, DefaultParameterValue(false)] bool CenterBins)
		{
			float Max, Min;
			// Range is taken from the data itself, so nothing is counted as under or over except
			// the maximum at the top edge.
			Data.MaxMin(out Max, out Min);
			Histogram(Data, NumBins, Results, Bins, CenterBins, Max, Min);
		}

		/// <summary>vHistogram</summary>
		public static void Histogram(TVec Data, [In] int NumBins, TVecInt Results, TVec Bins, [Optional, DefaultParameterValue(false)] bool CenterBins)
		{
			float Max, Min;
			Data.MaxMin(out Max, out Min);
			Histogram(Data, NumBins, Results, Bins, CenterBins, Max, Min);
		}

		/// <summary>vHistogram</summary>
		public static void Histogram(TVec Data, [In] int NumBins, TVecInt Results, TVec Bins, bool CenterBins, float Max, float Min)
		{
			float Range, InvBin, BinSize;
			if (Data.Complex)
			{
				Math387.ERaise("Histogram : Data.Complex = true");
			}
			if (NumBins <= 0)
			{
				Math387.ERaise("Histogram : NumBins <= 0");
			}
			try
			{
				if (Min == Max)
				{
					Min -= System.Convert.ToSingle(Math387.Floor(System.Convert.ToSingle(0.5 * NumBins)) + 0.5);
					Max += System.Convert.ToSingle(Math387.Ceil(System.Convert.ToSingle(0.5 * NumBins)) + 0.5);
				}
				Range = Max - Min;
				BinSize = System.Convert.ToSingle(Range / System.Convert.ToDouble(NumBins));
				InvBin = System.Convert.ToSingle(System.Convert.ToDouble(NumBins) / Range);
				Results.Size(NumBins, TIntPrecision.prInt32);
				if (CenterBins)
				{
					Bins.Size(NumBins);
					Bins.Ramp(System.Convert.ToSingle(Min + 0.5 * BinSize), BinSize);
				}
				else
				{
					Bins.Size(NumBins + 1);
					Bins.Ramp(Min, BinSize);
				}
				Results.SetZero();
				// Counting is done by HistogramNative.HistogramCount_Idx on the raw data and
				// result buffers, starting at each vector's offset, with InvBin and Min giving the
				// bin mapping.
				HistogramNative.HistogramCount_Idx(Data.SData, Data.SDataIndex(0), InvBin, Min, Results.IData, Results.DataIndex(0), Results.Length, System.Convert.ToUInt32(Data.Length));
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("Histogram : " + E.Message);
			}
		}

		/// <summary>vHistogram</summary>
		public static void Histogram(TVec Data, TVec Bins, TVec Results)
		{
			int I, BinCount;
			float Max, Min;
			float[] X = null, Y = null, Z = null;
			TVec scBins, Temp;
			// In this overload Bins holds bin centres supplied by the caller, and the edges
			// between them are derived below.
			BinCount = Bins.Length;
			if (Data.Complex)
			{
				Math387.ERaise("Histogram : Data.Complex = true");
			}
			if (BinCount < 1)
			{
				Math387.ERaise("Histogram : Bins.Length < 1");
			}
			try
			{
				Results.Size(Bins);
				Max = Data.Max();
				Min = Data.Min();
				if (Max == Min)
				{
					Min -= System.Convert.ToSingle(Math387.Floor(System.Convert.ToSingle(0.5 * BinCount)) + 0.5);
					Max += System.Convert.ToSingle(Math387.Ceil(System.Convert.ToSingle(0.5 * BinCount)) + 0.5);
				}
				MtxVec.CreateIt(out scBins, out Temp);
				try
				{
					// scBins holds BinCount + 2 edges: minus infinity, a lower edge, the midpoints
					// between neighbouring centres, and an upper edge.
					scBins.Size(BinCount + 2);
					Temp.Size(scBins);
					// Temp gets half the gaps between neighbouring centres, and its last slot is
					// zeroed so the final edge starts at the last centre.
					Temp.Difference(Bins, 0, 0, BinCount);
					Temp.Mul(0.5f);
					Temp.Values.set_Items(BinCount - 1, 0f);
					scBins.Values.set_Items(1, System.Convert.ToSingle(Bins.Values.get_Items(0) - Temp.Values.get_Items(0)));
					// Edges 2 to BinCount + 1 are centre plus half gap; for centres 1, 2, 4 the
					// edges from index 1 are 0.5, 1.5, 3 and 4.
					scBins.Add(Bins, Temp, 0, 0, 2, BinCount);
					// The outer edges are pushed out to the data minimum and maximum if the data
					// reach beyond them.
					scBins.Values.set_Items(1, Math387.Min(scBins.Values.get_Items(1), Min));
					scBins.Values.set_Items(BinCount + 1, Math387.Max(scBins.Values.get_Items(BinCount + 1), Max));
					scBins.Values.set_Items(0, System.Convert.ToSingle(-Math387.INF));
					// Each finite edge is raised by a relative amount of 1.192093e-07 times its
					// size, with that value as the smallest step, so a value lying exactly on an
					// edge falls on the lower side.
					for (I = 1; I <= scBins.Length - 1; I++)
					{
						scBins.Values.set_Items(I, System.Convert.ToSingle(scBins.Values.get_Items(I) + Math387.Max(1.192093e-07f, System.Convert.ToSingle(1.192093e-07 * System.Math.Abs(scBins.Values.get_Items(I))))));
					}
					Temp.SetZero();
					MtxVec.Enlist(Data, scBins, Temp, ref X, ref Y, ref Z);
					try
					{
						IntHist(X, Y, ref Z);
					}
					finally
					{
						// Z has BinCount + 2 slots; slots 1 to BinCount become the results and the
						// two outer slots are added to the first and last bins, and this runs in
						// the finally block so the temporary arrays are always dismissed.
						Results.Length = BinCount;
						Results.CopyFromArray(Z, 1, 0, BinCount);
						Results.Values.set_Items(0, System.Convert.ToSingle(Results.Values.get_Items(0) + Z[0]));
						Results.Values.set_Items(BinCount - 1, System.Convert.ToSingle(Results.Values.get_Items(BinCount - 1) + Z[BinCount + 1]));
						MtxVec.DismissIt(ref X, ref Y, ref Z);
					}
				}
				finally
				{
					MtxVec.FreeIt(ref scBins, ref Temp);
				}
			}
			catch (Exception ex)
			{
				Exception E = ex;
				Math387.ERaise("Histogram : " + E.Message);
			}
		}

		/// <summary>
		/// Returns the interquartile range of the values in X
		/// </summary>
		public static float InterQuartile(TVec X, [Optional, DefaultParameterValue(TPercentileMethod.pctMethodNPlus)] TPercentileMethod Method)
		{
			float Result;
			try
			{
				// The range is the 75th minus the 25th percentile, both computed with the same
				// Method.
				float Centile = Percentile(X, 0.75f, Method);
				float Z = Percentile(X, 0.25f, Method);
				Result = System.Convert.ToSingle(Centile - Z);
			}
			catch (Exception)
			{
				// Any exception yields 0 instead of being raised.
				Result = 0f;
			}
			return Result;
		}

		/// <summary>Utility routine to adjust for ties in ranking</summary>
		internal static void bl([In] ref float Adjustment, [In] ref RankState A, int AStart, int AEnd)
		{
			// SumRanks is turned into the average rank over the AEnd - AStart + 1 tied entries;
			// ranks 3 and 4 sum to 7 and average 3.5.
			A.SumRanks = System.Convert.ToSingle(A.SumRanks / System.Convert.ToDouble((AEnd - AStart) + 1));
			for (int I = AStart; I <= AEnd; I++)
			{
				// IndVec maps each sorted position back to the element's original slot in SRanks,
				// so every tied element gets the same average.
				A.SRanks[A.IndVec.IValues.get_Items(I)] = A.SumRanks;
			}
			// The adjustment adds RankIndex * (RankIndex^2 - 1) / 2, which is 3 for a RankIndex of
			// 2.
			Adjustment += A.RankIndex * (A.RankIndex * A.RankIndex - 1.0f) / 2.0f;
		}
	}

}
