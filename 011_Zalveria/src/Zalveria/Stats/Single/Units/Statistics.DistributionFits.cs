/*
 * Estimates the parameters of common probability distributions from a real sample vector X. Every
 * fitter rejects complex input through Math387.ERaise, then derives its estimates from the sample
 * mean, standard deviation, median or mean square. FFit, GammaFit and StudentFit refine a
 * moment-based starting guess with Optimization.Simplex, using FLike, GammaLike or StudentLike as
 * the objective and X plus a scratch vector as extra objects. Overloads taking alpha first call
 * the plain fit, then turn inverse CDFs into two-sided bounds at probabilities alpha/2 and 1 -
 * alpha/2. Scratch vectors come from MtxVec.CreateIt and are released with FreeIt in finally
 * blocks, and caught errors are re-raised with the method name prefixed.
 */
using System;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Borland.Delphi.Units;

namespace Zalveria.Stats.Single.Units
{
	public sealed partial class Statistics
	{
		/// <summary>
		/// Gets m and b from the CauchyFit overload that takes MaxIter and Tolerance. It then calls
		/// CauchyLike once with the fitted pair, and the two values it writes into PCIMu serve as
		/// the spreads of normal-approximation bounds around m and b.
		/// </summary>
		public static void CauchyFit(TVec X,
									 out float m,
									 out float b,
									 out float[] mCI,
									 out float[] bCI,
									 [System.Runtime.InteropServices.DefaultParameterValue(500)] int MaxIter,
									 [System.Runtime.InteropServices.DefaultParameterValue((float)(1e-08))] float Tolerance,
									 [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			// Written by CauchyLike through ref: index 0 is the spread used for m and index 1 the
			// spread used for b.
			float[] PCIMu = new float[2];

			// Out parameters are assigned before anything can raise, because C# requires them to
			// be definitely assigned on every normal exit.
			m = 0;
			b = 0;
			mCI = new float[2];
			bCI = new float[2];

			// This check sits outside the try, so its message does not get the "CauchyFit : "
			// prefix added by the catch below.
			if (X.Complex)
				Math387.ERaise("CauchyFit: X.Complex=True");

			try
			{
				TVec m1 = null, Mu = null;
				MtxVec.CreateIt(out m1, out Mu);
				try
				{
					CauchyFit(X, out m, out b, MaxIter, Tolerance);

					// The order here (m at 0, b at 1) must match how PCIMu is indexed when the
					// bounds are built.
					Mu.Size(2);
						((TMtxVec)Mu)[(int) (0)] = m;
						((TMtxVec)Mu)[(int) (1)] = b;
					TVec gparam0 = Mu;
					;
					// CauchyLike gets an empty float array and the extra objects X and the scratch
					// vector m1, the same shape of arguments that the simplex fits pass to their
					// objective.
					float[] gparam1 = (float[])(new float[] {
						}
						);; object[] gparam2 = (object[])(new object[] {
						X, m1}
						);
					CauchyLike(gparam0, gparam1, gparam2, ref PCIMu);
					;
					// With alpha = 0.05, the lower bounds use the 0.025 quantile and the upper
					// bounds use the 0.975 quantile of a normal centred on the estimate.
					mCI[0] = Probabilities.NormalCDFInv(
								(float)(0.5 * alpha), m, PCIMu[0]);
					bCI[0] = Probabilities.NormalCDFInv(
								(float)(0.5 * alpha), b, PCIMu[1]);
					mCI[1] = Probabilities.NormalCDFInv(
								(float)(1 - 0.5 * alpha), m, PCIMu[0]);
					bCI[1] = Probabilities.NormalCDFInv(
								(float)(1 - 0.5 * alpha), b, PCIMu[1]);
				}
				finally
				{
					// Both scratch vectors are released even when the fit or CauchyLike throws.
					// The exception then reaches the outer catch.
					MtxVec.FreeIt(ref m1, ref Mu);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("CauchyFit : " + E1.Message);
			}
		}

		public static void ChiSquareFit(TVec X, out int nu)
		{
			if (X.Complex)
				Math387.ERaise("ChiSquareFit: X.Complex=True");

			// The estimate is the rounded sample mean. System.Math.Round rounds midpoints to even,
			// so a mean of 4.6 gives 5 and a mean of 4.5 gives 4.
			nu = (int) System.Math.Round(((TDenseMtxVec) X).Mean());
		}

		public static void ErlangFit(TVec X,
									 out int k,
									 out float lambda)
		{
			float mean, StDev;

			if (X.Complex)
				Math387.ERaise("ErlangFit: X.Complex=True");

			// Method of moments: lambda = mean / variance and k = round(mean * lambda). For
			// example, mean 6 and standard deviation 2 give lambda = 6/4 = 1.5 and k = round(9) =
			// 9.
			mean = ((TDenseMtxVec) X).Mean();
			StDev = ((TMtxVec) X).StdDev(mean);
			lambda = (float)(mean / (StDev * StDev));
			k = (int)System.Math.Round((double)(mean * lambda));
		}

		public static void ExponentFit(TVec X,
									   out float mu)
		{
			if (X.Complex)
				Math387.ERaise("ExponentFit: X.Complex=True");

			// The exponential parameter is estimated as the plain sample mean.
			mu = ((TDenseMtxVec) X).Mean();
		}

		public static void ExponentFit(TVec X,
									   out float mu,
									   out float[] PCIMu,
									   [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			int N;

			PCIMu = new float[2];

			if (X.Complex)
				Math387.ERaise("ExponentFit: A.Complex=True");

			// N is the sample size and becomes the shape-like argument of the gamma quantiles
			// below.
			N = X.Length;
			ExponentFit(X, out mu);

			try
			{
				// Bounds are gamma quantiles with parameters N and mu/N. For example, N = 10 and
				// mu = 2 give GammaCDFInv(p, 10, 0.2) at p = 0.025 and p = 0.975 when alpha is
				// 0.05.
				PCIMu[0] = Probabilities.GammaCDFInv((float)(0.5 * alpha), N, (float)(mu / N));
				PCIMu[1] = Probabilities.GammaCDFInv((float)(1 - 0.5 * alpha), N, (float)(mu / N));
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("ExponentFit : " + E1.Message);
			}
		}

		public static void FFit(TVec X,
								out int Nu1,
								out int Nu2,
								[System.Runtime.InteropServices.DefaultParameterValue(500)] int MaxIter,
								[System.Runtime.InteropServices.DefaultParameterValue((float)(1e-08))] float Tolerance)
		{
			float a, c, S;
			float[] Nu = new float[2];

			Nu1 = 0;
			Nu2 = 0;

			if (X.Complex)
				Math387.ERaise("FFit: X.Complex=True");

			TOptStopReason Reason = default(TOptStopReason);

			try
			{
				TVec TempVec = null;
				MtxVec.CreateIt(out TempVec);
				try
				{
					// The starting guess for the second degree of freedom comes from the mean: Nu2
					// = 2a/(a - 1), kept at least 2. A mean of 1.25 gives 2.5/0.25 = 10, and any
					// mean below 1 gives a negative value that the Max lifts to 2.
					a = ((TDenseMtxVec) X).Mean();
					Nu[1] = (float)(2 * a / (a - 1));
					Nu[1] = Math387.Max(Nu[1], 2);
					Nu2 = (int)System.Math.Round(Nu[1]);

					S = ((TMtxVec) X).StdDev(a);
					c = (float)(S * S);
					// The first degree of freedom is solved from the sample variance c, given the
					// rounded Nu2, and is kept at least 4. For example, Nu2 = 10 and c = 1 give
					// 6*8*8*0.5/100 = 1.92, so Nu[0] = 8/0.92 ≈ 8.7 and Nu1 = 9. If Nu2 = 4, the
					// product inside the denominator is zero, Nu[0] becomes -2, and the clamp
					// returns 4.
					Nu[0] = (float)((Nu2 - 2) / (c * (Nu2 - 4) * (Nu2 - 2) * (Nu2 - 2) * 0.5 / (Nu2 * Nu2) - 1));
					Nu[0] = Math387.Max(Nu[0], 4);
					Nu1 = (int)System.Math.Round(Nu[0]);

					TRealFunction gparam0 = FLike;;
					float[] gparam2 = (float[])(new float[] {
											 }
					);;
					object[] gparam3 = (object[])(new object[] {
												  X, TempVec}
					);;
					// These two arrays are built from the rounded starting guess. Nu1 = 9 and Nu2
					// = 10 give {1, 1} and {11, 12}.
					float[] gparam4 = (float[])(new float[] {
											 1, 1}
					);;
					float[] gparam5 = (float[])(new float[] {
												1 + Nu1 + 1, 1 + Nu2 + 1}
					);
					// Simplex updates Nu in place and writes into S and Reason. S no longer holds
					// the standard deviation afterwards, which is fine because c already captured
					// it.
					Optimization.Simplex(gparam0, ref Nu, gparam2, gparam3, gparam4,
										 gparam5, ref S, ref Reason,
										 MaxIter, Tolerance, null);

					// Nu1 and Nu2 are taken from the simplex result unless it stopped on too many
					// iterations.
					if (Reason != TOptStopReason.orTooManyIterations)
					{
						Nu1 = (int) System.Math.Round(Nu[0]);
						Nu2 = (int) System.Math.Round(Nu[1]);
					}
				}
				finally
				{
					// The scratch vector passed to FLike is freed whatever Simplex does.
					MtxVec.FreeIt(ref TempVec);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("FFit : " + E1.Message);
			}
		}

		public static void GammaFit(TVec X,
									out float A,
									out float B,
									[System.Runtime.InteropServices.DefaultParameterValue(500)] int MaxIter,
									[System.Runtime.InteropServices.DefaultParameterValue((float)(1e-08))] float Tolerance)
		{
			float Mean, Var, S;
			float[] Temp = new float[2];

			A = 0;
			B = 0;

			if (X.Complex)
				Math387.ERaise("GammaFit: X.Complex=True");

			try
			{
				TOptStopReason Reason;

				TVec TempVec = null;
				MtxVec.CreateIt(out TempVec);
				try
				{
					// Moment starting guess: B = variance / mean and A = mean / B = mean² /
					// variance. For example, mean 4 and variance 8 give B = 2 and A = 2.
					Mean = ((TDenseMtxVec) X).Mean();
					Var = (float)System.Math.Pow(((TMtxVec) X).StdDev(Mean), 2);
					B = (float)(Var / Mean);
					A = (float)(Mean / B);
					Temp[0] = A;
					Temp[1] = B;

					TRealFunction gparam0 = GammaLike;
					;
					float[] gparam2 = (float[])(new float[] {
											 }
					);
					;
					object[] gparam3 = (object[])(new object[] {
												  X, TempVec}
					);;
					// This Simplex overload takes no extra arrays and returns S and Reason as out
					// values. Reason is not examined, so A and B are always taken from Temp when
					// the call returns.
					Optimization.Simplex(gparam0, ref Temp, gparam2, gparam3,
										 out S, out Reason,
										 MaxIter, Tolerance, null);

				}
				finally
				{
					MtxVec.FreeIt(ref TempVec);
				}
				// These lines run only if the try block completed. If Simplex throws, the catch
				// re-raises and A and B keep their zero initial values.
				A = Temp[0];
				B = Temp[1];
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("GammaFit : " + E1.Message);
			}
		}

		/// <summary>
		/// ML confidence intervals for A and B.
		/// </summary>
		public static void GammaFit(TVec X,
									out float A,
									out float B,
									out float[] PCIA,
									out float[] PCIB,
									[System.Runtime.InteropServices.DefaultParameterValue(500)] int MaxIter,
									[System.Runtime.InteropServices.DefaultParameterValue((float)(1e-08))] float Tolerance,
									[System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			// Receives the two spreads that GammaLike writes for the fitted A and B. They are used
			// exactly as in the Cauchy interval overload.
			float[] PCIMu = new float[2];

			A = 0;
			B = 0;
			PCIA = new float[2];
			PCIB = new float[2];

			if (X.Complex)
				Math387.ERaise("GammaFit: X.Complex=True");

			try
			{
				TVec m1 = null, Mu = null;
				MtxVec.CreateIt(out m1, out Mu);
				try
				{
					// The point estimates come from the simplex overload above, using the same
					// MaxIter and Tolerance.
					GammaFit(X, out A, out B, MaxIter, Tolerance);

					Mu.Size(2);
						((TMtxVec)Mu)[(int) (0)] = A;
						((TMtxVec)Mu)[(int) (1)] = B;
					TVec gparam0 = Mu;
					;
					float[] gparam1 = (float[])(new float[] {
						}
						);
					;
					object[] gparam2 = (object[])(new object[] {
												  X, m1}
					);;
					// GammaLike is called once directly, outside any optimizer, with Mu holding A
					// at index 0 and B at index 1.
					GammaLike(gparam0, gparam1, gparam2, ref PCIMu);
					;
					PCIA[0] = Probabilities.NormalCDFInv(
										 (float)(0.5 * alpha), A, PCIMu[0]);
					PCIB[0] = Probabilities.NormalCDFInv(
										 (float)(0.5 * alpha), B, PCIMu[1]);
					PCIA[1] = Probabilities.NormalCDFInv(
										 (float)(1 - 0.5 * alpha), A, PCIMu[0]);
					PCIB[1] = Probabilities.NormalCDFInv(
										 (float)(1 - 0.5 * alpha), B, PCIMu[1]);
				}
				finally
				{
					MtxVec.FreeIt(ref m1, ref Mu);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("GammaFit : " + E1.Message);
			}
		}

		public static void GeometricFit(TVec X,
										out float P)
		{
			P = 0;

			if (X.Complex)
				Math387.ERaise("GeometricFit: X.Complex=True");

			try
			{
				// P = 1 / (1 + mean). For example, a mean of 3 gives P = 0.25.
				P = (float)(1 / (1 + ((TDenseMtxVec) X).Mean()));
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("GeometricFit : " + E1.Message);
			}
		}

		public static void GeometricFit(TVec X,
										out float P,
										out float[] PCI,
										[System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			P = 0;
			PCI = new float[2];

			if (X.Complex)
				Math387.ERaise("GeometricFit: X.Complex=True");

			try
			{
				int N = X.Length;
				// V is 1/N and rescales each negative binomial quantile. With N = 20, each bound
				// is the NegBinomCDFInv quantile at N and P divided by 20.
				float V = (float)(1.0 / N);

				GeometricFit(X, out P);
				PCI[0] = (float)(Probabilities.NegBinomCDFInv(
					  (float)(0.5 * alpha), N, P) * V);
				PCI[1] = (float)(Probabilities.NegBinomCDFInv(
					  (float)(1 - 0.5 * alpha), N, P) * V);
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("GeometricFit : " + E1.Message);
			}
		}

		public static void LaplaceFit(TVec X,
									  out float mu,
									  out float b)
		{
			mu = 0;
			b = 0;

			if (X.Complex)
				Math387.ERaise("LaplaceFit: X.Complex=True");

			try
			{
				TVec TmpVec = null;
				MtxVec.CreateIt(out TmpVec);
				try
				{
					// mu is the sample median. TmpVec takes X normalized with mu and factor 1,
					// then its absolute values, and b is the mean of that vector.
					mu = ((TDenseMtxVec) X).Median();
					((TMtxVec) TmpVec).Normalize((TMtxVec) X, mu, 1);
					((TMtxVec) TmpVec).Abs();
					b = ((TDenseMtxVec) TmpVec).Mean();
				}
				finally
				{
					MtxVec.FreeIt(ref TmpVec);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("LaplaceFit : " + E1.Message);
			}
		}

		public static void LogisticFit(TVec X,
									   out float m,
									   out float b)
		{
			m = 0;
			b = 0;

			if (X.Complex)
				Math387.ERaise("LogisticFit: X.Complex=True");

			try
			{
				m = ((TDenseMtxVec) X).Mean();
				// b = standard deviation * sqrt(3) / pi. A standard deviation of pi/sqrt(3) ≈
				// 1.814 gives b = 1.
				b = (float)(((TMtxVec) X).StdDev(m) * System.Math.Sqrt(3.0) / Math387.PI);
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("LogisticFit : " + E1.Message);
			}
		}

		public static void LogNormalFit(TVec X,
										out float mu,
										out float sigma)
		{
			TVec TempVec = null;

			if (X.Complex)
				Math387.ERaise("LogNormalFit: X.Complex=True");

			// The fit works on the natural logs of X, so mu and sigma are the mean and standard
			// deviation of ln(X). This overload has no catch, so its errors pass through without a
			// prefix.
			MtxVec.CreateIt(out TempVec);
			try
			{
				((TMtxVec) TempVec).Ln((TMtxVec) X);
				mu = ((TDenseMtxVec) TempVec).Mean();
				sigma = ((TMtxVec) TempVec).StdDev(mu);
			}
			finally
			{
				MtxVec.FreeIt(ref TempVec);
			}
		}

		public static void LogNormalFit(TVec X,
										out float mu,
										out float sigma,
										out float[] PCIMu,
										out float[] PCISigma,
										[System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha
										)
		{
			int j, N;
			float temp1;
			float[] VT = new float[2];

			PCIMu = new float[2];
			PCISigma = new float[2];

			if (X.Complex)
				Math387.ERaise("LogNormalFit: X.Complex=True");

			N = X.Length;

			// The call is outside the try, so errors from the point fit are not prefixed with
			// "LogNormalFit : ".
			LogNormalFit(X, out mu, out sigma);

			try
			{
				// The mu bounds are mu + t * sigma / sqrt(N) with N - 1 degrees of freedom. For
				// example, N = 25 and sigma = 0.5 give mu + t * 0.1, where t is negative for the
				// lower quantile.
				VT[0] = Probabilities.StudentCDFInv((float)(0.5 * alpha), N - 1);
				VT[1] = Probabilities.StudentCDFInv((float)(1 - 0.5 * alpha), N - 1);
				j = 0;
				do
				{
					temp1 = (float)(VT[j] * sigma);
					temp1 = (float)(temp1 / System.Math.Sqrt(N));
					PCIMu[j] = (float)(mu + temp1);

					++(j);
				}
				while (!(j == 2));

				VT[0] = Probabilities.ChiSquareCDFInv((float)(0.5 * alpha), N - 1);
				VT[1] = Probabilities.ChiSquareCDFInv((float)(1 - 0.5 * alpha), N - 1);
				j = 0;
				do
				{
					// The index VT[1 - j] pairs the lower sigma bound with the upper chi-square
					// quantile, since sqrt((N - 1) / chi²) shrinks as chi² grows. This keeps
					// PCISigma[0] ≤ PCISigma[1].
					temp1 = (float)System.Math.Sqrt((N - 1) / VT[1 - j]);
					PCISigma[j] = (float)(temp1 * sigma);

					++(j);
				}
				while (!(j == 2));
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("LogNormalFit : " + E1.Message);
			}
		}

		/// <summary>
		/// Estimator for r and p.
		/// </summary>
		public static void NegBinomFit(TVec X, out float r, out float p)
		{
			float a, S;

			if (X.Complex)
				Math387.ERaise("NegBinomFit: X.Complex=True");

			a = ((TDenseMtxVec) X).Mean();
			S = ((TMtxVec) X).StdDev(a);

			// Method of moments: p = mean / variance and r = p * mean / (1 - p). For example, mean
			// 4 and variance 8 give p = 0.5 and r = 2 / 0.5 = 4.
			p = (float)(a / (S * S));
			r = (float)(p * a / (1 - p));
		}

		/// <summary>
		/// Simple Maximum Likelihood parameter estimator.
		/// </summary>
		public static void NormalFit(TVec X, out float mu, out float sigma)
		{
			if (X.Complex)
				Math387.ERaise("NormalFit: X.Complex=True");

			// mu is the sample mean and sigma is the standard deviation computed about that mean.
			mu = ((TDenseMtxVec) X).Mean();
			sigma = ((TMtxVec) X).StdDev(mu);
		}

		/// <summary>
		/// Maximum Likelihood parameter estimator with confidence intervals for mu and sigma
		/// </summary>
		public static void NormalFit(TVec X,
									 out float mu,
									 out float sigma,
									 out float[] PCIMu,
									 out float[] PCISigma,
									 [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha
									)
		{
			int j, N;
			float temp1;
			float[] VT = new float[2];

			PCIMu = new float[2];
			PCISigma = new float[2];

			if (X.Complex)
				Math387.ERaise("NormalFit: X.Complex=True");

			N = X.Length;

			// The intervals follow the same t and chi-square construction as the log-normal
			// overload, but on X itself instead of ln(X).
			NormalFit(X, out mu, out sigma);

			try
			{
				VT[0] = Probabilities.StudentCDFInv((float)(0.5 * alpha), N - 1);
				VT[1] = Probabilities.StudentCDFInv((float)(1 - 0.5 * alpha), N - 1);
				j = 0;
				do
				{
					temp1 = (float)(VT[j] * sigma);
					temp1 = (float)(temp1 / System.Math.Sqrt(N));
					PCIMu[j] = (float)(mu + temp1);

					++(j);
				}
				while (!(j == 2));

				VT[0] = Probabilities.ChiSquareCDFInv((float)(0.5 * alpha), N - 1);
				VT[1] = Probabilities.ChiSquareCDFInv((float)(1 - 0.5 * alpha), N - 1);
				j = 0;
				do
				{
					// The reversed index again puts the smaller sigma bound at position 0.
					temp1 = (float)System.Math.Sqrt((N - 1) / VT[1 - j]);
					PCISigma[j] = (float)(temp1 * sigma);

					++(j);
				}
				while (!(j == 2));
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("NormalFit : " + E1.Message);
			}
		}

		/// <summary>
		/// Maximum Likelihood parameter estimator.
		/// </summary>
		public static void PoissonFit(TVec X, out float lambda)
		{
			if (X.Complex)
				Math387.ERaise("PoissonFit: X.Complex=True");

			// lambda is the sample mean.
			lambda = ((TDenseMtxVec) X).Mean();
		}

		/// <summary>
		/// Maximum Likelihood parameter estimator with a confidence interval for lambda
		/// </summary>
		public static void PoissonFit(TVec X,
									  out float lambda,
									  out float[] lambdaConfInt,
									  [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			float Temp;
			int N;

			lambdaConfInt = new float[2];

			if (X.Complex)
				Math387.ERaise("PoissonFit: X.Complex=True");

			N = X.Length;
			PoissonFit(X, out lambda);

			try
			{
				// Temp is the estimated total count N * lambda. Below 100, exact Poisson quantiles
				// are used. At 100 or more, a normal with mean Temp and standard deviation
				// sqrt(Temp) is used. Both kinds are divided by N to return to the per-sample
				// scale. For example, N = 10 and lambda = 3 give Temp = 30 and the Poisson branch,
				// while N = 50 and lambda = 3 give Temp = 150 and a normal spread of about 12.25.
				Temp = (float)(N * lambda);
				if (Temp < 100)
				{
					lambdaConfInt[0] = (float)((double)Probabilities.PoissonCDFInv(
									 (float)(0.5 * alpha), Temp) / N);
					lambdaConfInt[1] = (float)((double)Probabilities.PoissonCDFInv(
									 (float)(1 - 0.5 * alpha), Temp) / N);
				}
				else
				{
					lambdaConfInt[0] = (float)(Probabilities.NormalCDFInv(
									 (float)(0.5 * alpha), Temp, (float)System.Math.Sqrt(Temp)) / N);
					lambdaConfInt[1] = (float)(Probabilities.NormalCDFInv(
									 (float)(1 - 0.5 * alpha), Temp, (float)System.Math.Sqrt(Temp)) / N);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("PoissonFit : " + E1.Message);
			}
		}


		public static void InverseGaussianFit(TVec X,
											  out float mu,
											  out float lambda)
		{
			int N;

			if (X.Complex)
				Math387.ERaise("InverseGaussianFit: X.Complex=True");

			// mu is the sample mean and lambda = N / Σ(1/x - 1/mu). For X = {1, 2, 4}: mu = 7/3,
			// Σ1/x = 1.75, minus 3 * 3/7 ≈ 1.286 gives ≈ 0.464, so lambda ≈ 6.46.
			mu = ((TDenseMtxVec) X).Mean();
			N = X.Length;
			TVec TempVec = null;
			MtxVec.CreateIt(out TempVec);
			try
			{
				((TMtxVec) TempVec).Inv((TMtxVec) X);
				((TDenseMtxVec) TempVec).Sub((float)(1 / mu));
				lambda = (float)(N / ((TMtxVec) TempVec).Sum());
			}
			finally
			{
				MtxVec.FreeIt(ref TempVec);
			}
		}

		public static void InverseGaussianFit(TVec X,
											  out float mu,
											  out float lambda,
											  out float[] muConfInt,
											  out float[] lambdaConfInt,
											  [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float alpha)
		{
			mu = 0;
			lambda = 0;
			muConfInt = new float[2];
			lambdaConfInt = new float[2];

			if (X.Complex)
				Math387.ERaise("InverseGaussianFit: X.Complex=True");

			try
			{
				// The point fit runs inside the try so that its errors are re-raised with the
				// "InverseGaussianFit : " prefix.
				InverseGaussianFit(X, out mu, out lambda);
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("InverseGaussianFit : " + E1.Message);
			}
		}

		public static void MaxwellFit(TVec X, out float a)
		{
			if (X.Complex)
				Math387.ERaise("MaxwellFit: X.Complex=True");

			TVec Squared = null;
			MtxVec.CreateIt(out Squared);
			try
			{
				((TMtxVec) Squared).Sqr((TMtxVec) X);
				// a = sqrt(mean(x²) / 3). A sample with every value 3 gives mean square 9 and a =
				// sqrt(3) ≈ 1.732.
				a = (float)System.Math.Sqrt(((TDenseMtxVec) Squared).Mean() / (double)3);
			}
			finally
			{
				MtxVec.FreeIt(ref Squared);
			}
		}

		public static void RayleighFit(TVec X, out float b,
									   out float[] PCIb,
									   [System.Runtime.InteropServices.DefaultParameterValue((float)(0.05))] float Alpha
									  )
		{
			b = 0;
			PCIb = new float[2];

			if (X.Complex)
				Math387.ERaise("RayleighFit: X.Complex=True");

			try
			{
				// Calls the two-argument RayleighFit below. The bounds are b * sqrt(2N / chi²)
				// with 2N degrees of freedom. The lower bound uses the 1 - alpha/2 quantile and
				// the upper bound uses the alpha/2 quantile, so N = 10 uses 20 degrees of freedom.
				RayleighFit(X, out b);
				int N = X.Length;
				PCIb[0] = (float)(b * System.Math.Sqrt(2 * N
					/ Probabilities.ChiSquareCDFInv((float)(1 - Alpha * 0.5), 2 * N)));
				PCIb[1] = (float)(b * System.Math.Sqrt(2 * N
					/ Probabilities.ChiSquareCDFInv((float)(Alpha * 0.5), 2 * N)));
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("RayleighFit : " + E1.Message);
			}
		}

		public static void RayleighFit(TVec X, out float b)
		{
			if (X.Complex)
				Math387.ERaise("RayleighFit: X.Complex=True");

			TVec Squared = null;
			MtxVec.CreateIt(out Squared);
			try
			{
				((TMtxVec) Squared).Sqr((TMtxVec) X);
				// b = sqrt(mean(x²) / 2). For X = {1, 3}, the mean square is 5 and b = sqrt(2.5) ≈
				// 1.58.
				b = (float)(System.Math.Sqrt(0.5 * ((TDenseMtxVec) Squared).Mean()));
			}
			finally
			{
				MtxVec.FreeIt(ref Squared);
			}
		}

		/// <summary>
		/// Estimate Student t distribution
		/// </summary>
		public static void StudentFit(TVec X,
									  out int Nu,
									  [System.Runtime.InteropServices.DefaultParameterValue(500)] int MaxIter,
									  [System.Runtime.InteropServices.DefaultParameterValue((float)(1e-08))] float Tolerance)
		{
			float a, S;
			float[] Nu1 = new float[1];

			Nu = 0;

			if (X.Complex)
				Math387.ERaise("StudentFit: X.Complex=True");

			TOptStopReason Reason = default(TOptStopReason);

			try
			{
				TVec TempVec = null;
				MtxVec.CreateIt(out TempVec);
				try
				{
					// The starting guess uses the variance a, with Nu = 2a/(a - 1) truncated by
					// the int cast rather than rounded, and kept at least 2. A variance of 1.5
					// gives 6, and any variance below 1 gives a negative value that becomes 2.
					S = ((TMtxVec) X).StdDev();
					a = (float)System.Math.Pow(S, 2);
					Nu = (int)(2.0 * a / (a - 1));
					Nu = Math387.Max(Nu, 2);
					Nu1[0] = Nu;

					TRealFunction gparam0 = StudentLike;
					;
					float[] gparam2 = (float[])(new float[] {
											 }
					);
					;
					object[] gparam3 = (object[])(new object[] {
												  X, TempVec}
					);;
					// A one-element pair of arrays built from the start value: Nu = 6 gives {1}
					// and {12}.
					float[] gparam4 = (float[])(new float[] {
											 1}
					);
					;
					float[] gparam5 = (float[])(new float[] {
												2 * Nu}
					);;
					// Nu1 is updated in place. S, which held the standard deviation, is
					// overwritten by the call.
					Optimization.Simplex(gparam0, ref Nu1, gparam2, gparam3, gparam4,
										 gparam5, ref S, ref Reason,
										 MaxIter, Tolerance, null);
					// Nu is replaced by the rounded simplex value unless it stopped on too many
					// iterations.
					if (Reason != TOptStopReason.orTooManyIterations)
						Nu = (int) System.Math.Round(Nu1[0]);
				}
				finally
				{
					MtxVec.FreeIt(ref TempVec);
				}
			}
			catch (System.Exception E)
			{
				System.Exception E1;
				E1 = E;
				Math387.ERaise("StudentFit : " + E1.Message);
			}
		}
	}
}
