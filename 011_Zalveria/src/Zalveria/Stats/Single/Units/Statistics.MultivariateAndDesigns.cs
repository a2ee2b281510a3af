/*
 * Multivariate statistics and experiment designs on TMtx and TVec: residuals after a reduced PCA,
 * two- and multi-level full factorial designs, one- and two-sample Hotelling T², Box's M test, the
 * Mann-Whitney test, multidimensional scaling helpers, pairwise distances, Cronbach's alpha, row
 * and column removal, and Latin hypercube sampling. Most methods take temporaries from
 * MtxVec.CreateIt and return them with FreeIt in a finally block, so temporaries are released when
 * a step throws. Errors from inner calls are caught and raised again through Math387.ERaise with
 * the method's name as a prefix. The hypothesis tests share one decision rule: hrNan when the
 * statistic or p-value is NaN or infinite, hrReject when Signif <= Alpha, and hrNotReject
 * otherwise.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Stats.Single.Units
{
	public sealed partial class Statistics
	{
		public static void PCAResiduals(TMtx Data, [In]int NumPC, TMtx Residuals)
		{
			// Residuals ends up as Data minus its rebuild from the first NumPC components: scores
			// times loadings' plus column means, then negated and added to Data.
			int i, j;
			int NRows = Data.Rows;
			int NCols = Data.Cols;
			if (NumPC >= NCols)
				Math387.ERaise("PCAResiduals: NumPC >= Data.Cols");
			try
			{
				TMtx TransformMtx, ScoresMtx, MeanD;
				MtxVec.CreateIt(out TransformMtx, out ScoresMtx, out MeanD);
				TVec EigenValues, Means;
				MtxVec.CreateIt(out EigenValues, out Means);
				try
				{
					// Covariance mode: the scores are those of the centered data, so scores*loadings' plus the
					// column means rebuilds Data in its own units.
					PCA(Data, TransformMtx, ScoresMtx, EigenValues, (TVec)null, TPCAMode.PCACovMat);
					// Resize keeps only the first NumPC score columns and transform columns, so
					// their product has rank at most NumPC and size NRows x NCols.
					ScoresMtx.Resize(NRows, NumPC);
					TransformMtx.Resize(NCols, NumPC);
					Data.MeanCols(Means);
					MeanD.Size(Data);
					// Copies the column means into every row of MeanD, so the means are added back
					// row by row.
					i = 0;
					for (j = NRows - 1 + 1; j-- > 0; i++)
						MeanD.SetRow(Means, i);
					Residuals.Mul(ScoresMtx, TransformMtx, 
						TMtxOperation.opNone, 
						TMtxOperation.opHerm);
					Residuals.Add(MeanD);
					// Sign negates the reconstruction, and adding Data then leaves Data minus the
					// reconstruction.
					Residuals.Sign();
					Residuals.Add(Data);
				}
				finally
				{
					MtxVec.FreeIt(ref TransformMtx, ref ScoresMtx, ref MeanD);
					MtxVec.FreeIt(ref EigenValues, ref Means);
				}
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("PCAResiduals : " + E.Message);
			}
		}

		/// <summary>
		/// Builds the 2^n-row two-level design with entries 0 and 1, or 0 and MulVec[c] in column c
		/// when MulVec is given.
		/// </summary>
		public static void FullFactDesign(int n, TMtx Result, TVec MulVec = null)
		{
			int i, kk, j;
			try
			{
				// Rows = 2^n, for example 8 rows for n = 3; the length check on MulVec runs only
				// after Result has been sized.
				int Rows = (int)System.Math.Round((double)Math387.Exp2((float)n));
				Result.Size(Rows, n, false, false);
				Result.SetZero();
				TVec Col;
				MtxVec.CreateIt(out Col);
				if (MulVec != null && MulVec.Length != n)
					Math387.ERaise("FullFactDesign : MulVec.Length <> n");
				try
				{
					Col.Size(Rows, false);
					i = Rows;
					for (j = 0; j < n; j++)
					{
						// isize is the length of each run of equal values in this column, and it
						// doubles from one column to the next. For n=3 the runs are 1, 2 and 4.
						// Each column is written (and scaled by MulVec) at index n-j-1, so the last column alternates
						// fastest and the first column changes slowest.
						int isize = Rows / i;
						i = i / 2;
						// Pairs of runs are written from the bottom up: for n = 2 the j = 0 pass
						// gives 0,1,0,1 (column 1) and the j = 1 pass gives 0,0,1,1 (column 0).
						for (kk = i - 1; kk >= 0; kk--)
						{
							int irow = kk * 2;
							Col.SetVal(0.0f, irow * isize, isize);
							Col.SetVal(1.0f, (irow + 1) * isize, isize);
						}
						if (MulVec != null)
							Col.Mul(MulVec.Values[n - j - 1]);
						Result.SetCol(Col, n- j-1);
					}
				}
				finally
				{
					MtxVec.FreeIt(ref Col);
				}

			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("FullFactDesign : " + E.Message);
			}
		}

		/// <summary>
		/// Builds a full factorial design for columns with UniqueLevels[l] levels each, coded 1 to
		/// d; the row count is the product of the level counts.
		/// </summary>
		public static void FullFactDesign(TVec UniqueLevels, TMtx Result)
		{
			int i, k, j, l, m, n, d, ci;
			float f;
			try
			{
				UniqueLevels.Product(out f);
				int NRows = (int)System.Math.Round((double)f);
				n = UniqueLevels.Length;
				Result.Size(NRows, n, false, false);
				Result.SetZero();
				TVec Col;
				MtxVec.CreateIt(out Col);
				try
				{
					Col.Size(NRows, false);
					i = NRows;
					// i is the number of level cycles that remain and k the run length. For levels
					// {2,3} with 6 rows, column 0 gets d=2, i=3, k=1, giving 1,2,1,2,1,2; column 1
					// gets d=3, i=1, k=2, giving 1,1,2,2,3,3. Unlike the two-level overload, the
					// first column alternates fastest here.
					for (l = 0; l <= n - 1; l++)
					{
						d = (int)System.Math.Round((double)UniqueLevels.Values[l]);
						i = i / d;
						k = NRows / (i * d);
						for (j = 0; j <= i - 1; j++)
						{
							ci = d - 1;
							for (m = 0; m <= ci; m++)
							{
								Col.SetVal((float)(m + 1.0), (j * d + m) * k, k);
							}
						}
						Result.SetCol(Col, l);
					}
				}
				finally
				{
					MtxVec.FreeIt(ref Col);
				}

			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("FullFactDesign : " + E.Message);
			}
		}

		/// <summary>
		/// One-sample Hotelling T². With Means it tests the column means against Means; without it,
		/// it tests contrasts of neighbouring column means. It returns T² and fills Signif through
		/// T2Stat.
		/// </summary>
		public static float HotellingT2One(TMtx X, TVec Means, out float Signif, out THypothesisResult hRes,
			float Alpha = 0.05f)
		{
			int NRows, NCols;
			float v;
			NRows = X.Rows;
			NCols = X.Cols;
			v = Math387.NAN;
			Signif = Math387.NAN;
			hRes = THypothesisResult.hrNan;
			// More rows than columns are required for the covariance to have a chance of being
			// invertible.
			if (NRows <= NCols)
				Math387.ERaise("HotellingT2OneSample : X.Rows<=X.Cols");

			if (Means != null && Means.Length != X.Cols)
				Math387.ERaise("HotellingT2OneSample : Means.Length <> X.Cols");
			try
			{
				TVec Temp, Temp2;
				MtxVec.CreateIt(out Temp, out Temp2);
				TMtx Cov, C, Mtx2;
				MtxVec.CreateIt(out Cov, out C, out Mtx2);
				try
				{
					float V1;
					if (Means != null)
					{
						X.MeanCols(Temp);
						Covariance(X, Cov, false);
						Cov.Inv();
						Temp.Sub(Means);
						Temp2.TensorProd(Cov, Temp, TMtxType.mtGeneral, TMtxOperation.opNone);
						// T² = NRows * (xbar - mu)' S^-1 (xbar - mu), where S is the sample
						// covariance.
						v = (float)((double)NRows * Temp.DotProd(Temp2));
						T2Stat(NRows, NCols, v, out V1, out Signif);
					}
					else
					{
						// C is the identity with -1 on the first superdiagonal, so each row of
						// C*xbar except the last is mean[r] - mean[r+1].
						C.Eye(NCols, NCols, false);
						Temp.Size(NCols - 1, false);
						Temp.SetVal(-1.0f);
						C.Diag(Temp, 1);
						X.MeanCols(Temp);
						Temp2.TensorProd(C, Temp, TMtxType.mtGeneral, TMtxOperation.opNone);
						Covariance(X, Cov, false);
						// The contrast covariance C S C' is built in two products through Mtx2,
						// then inverted before forming the quadratic form; NCols - 1 is passed to
						// T2Stat as the dimension.
						Mtx2.Mul(Cov, C, TMtxOperation.opNone, TMtxOperation.opTran);
						Cov.Mul(C, Mtx2);
						Cov.Inv();
						Temp.TensorProd(Cov, Temp2, TMtxType.mtGeneral, TMtxOperation.opNone);
						v = (float)((double)NRows * Temp2.DotProd(Temp));
						T2Stat(NRows, NCols - 1, v, out V1, out Signif);
					}
					hRes = THypothesisResult.hrNotReject;
					if (Math387.IsNanInf((double)Signif) || Math387.IsNanInf((double)v))
						hRes = THypothesisResult.hrNan;
					else if (Signif <= Alpha)
						hRes = THypothesisResult.hrReject;
				}
				finally
				{
					MtxVec.FreeIt(ref Temp, ref Temp2);
					MtxVec.FreeIt(ref Cov, ref C, ref Mtx2);
				}
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("HotellingT2OneSample : " + E.Message);
			}
			return v;
		}

		/// <summary>
		/// Two-sample Hotelling T² on the difference of column means, minus Means when given. It
		/// returns T² and reports the degrees of freedom used in v.
		/// </summary>
		public static float HotellingT2Two(TMtx X1, TMtx X2, out float Signif,
			out THypothesisResult hRes, out float v, TVec Means = null,
			bool EqualCovariances = true, float Alpha = 0.05f)
		{
			int N_X1, N_X2;
			float T2;
			T2 = Math387.NAN;
			Signif = Math387.NAN;
			hRes = THypothesisResult.hrNan;
			v = Math387.NAN;
			if (X1.Cols != X2.Cols)
				Math387.ERaise("HotellingT2TwoSample : X1.Cols <> X2.Cols");
			try
			{
				int p;
				TMtx C1, C2, C, Mtx2;
				MtxVec.CreateIt(out C1, out C2, out C, out Mtx2);
				TVec Temp, Temp2;
				MtxVec.CreateIt(out Temp, out Temp2);
				try
				{
					N_X1 = X1.Rows;
					N_X2 = X2.Rows;
					p = X1.Cols;
					Covariance(X1, C1, false);
					Covariance(X2, C2, false);
					X1.MeanCols(Temp);
					X2.MeanCols(Temp2);
					Temp.Sub(Temp2);
					if (Means != null)
						Temp.Sub(Means);
					float V1;
					if (EqualCovariances)
					{
						// The pooled covariance is ((n1-1)S1 + (n2-1)S2)/(n1+n2-2). Scaling C1 and
						// C2 in place is only valid because they are not used again on this
						// branch.
						C1.Mul((float)(double)N_X1 - 1.0f);
						C2.Mul((float)(double)N_X2 - 1.0f);
						C.Add(C1, C2);
						C.Mul((float)(1.0 / (N_X1 + N_X2 - 2)));
						C.Inv();
						Temp2.TensorProd(C, Temp, TMtxType.mtGeneral, TMtxOperation.opNone);
						// T² = d' Sp^-1 d * n1*n2/(n1+n2); for example, n1 = n2 = 10 gives a
						// factor of 5.
						T2 = (float)((double)Temp.DotProd(Temp2) * (double)N_X1 * N_X2 / (N_X1 + N_X2));
						v = (float)(double)(N_X1 + N_X2 - 2);
						// T2Stat takes a one-sample size, whose covariance has one degree of freedom
						// less, so v + 1 gives F(p, v - p + 1).
						T2Stat((int)System.Math.Round((double)v) + 1, p, T2, out V1, out Signif);
					}
					else
					{
						// Unequal covariances use C = S1/n1 + S2/n2. The degrees of freedom are
						// (tr(C²)+tr(C)²) divided by the sum over samples of
						// (tr(Ci²)+tr(Ci)²)/(ni-1). V1 briefly holds the first sample's term.
						C1.Mul((float)(1.0 / (double)N_X1));
						C2.Mul((float)(1.0 / (double)N_X2));
						C.Add(C1, C2);
						Mtx2.Mul(C1, C1);
						float tempr = Mtx2.Trace().Re;
						double tempi = C1.Trace().Re;
						v = (float)((tempr + tempi * tempi) / (N_X1 - 1));
						Mtx2.Mul(C2, C2);
						V1 = v;
						tempr = Mtx2.Trace().Re;
						tempi = C2.Trace().Re;
						v = (float)(V1 + (tempr + tempi * tempi) / (N_X2 - 1));
						Mtx2.Mul(C, C);
						tempr = Mtx2.Trace().Re;
						tempi = C.Trace().Re;
						v = (float)((tempr + tempi * tempi) / v);
						C.Inv();
						Temp2.TensorProd(C, Temp, TMtxType.mtGeneral, TMtxOperation.opNone);
						T2 = Temp.DotProd(Temp2);
						T2Stat((int)System.Math.Round((double)v) + 1, p, T2, out V1, out Signif);
					}
					hRes = THypothesisResult.hrNotReject;
					if (Math387.IsNanInf((double)Signif) || Math387.IsNanInf((double)T2))
						hRes = THypothesisResult.hrNan;
					else if (Signif <= Alpha)
						hRes = THypothesisResult.hrReject;
				}
				finally
				{
					MtxVec.FreeIt(ref C1, ref C2, ref C, ref Mtx2);
					MtxVec.FreeIt(ref Temp, ref Temp2);
				}
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("HotellingT2TwoSample : " + E.Message);
			}
			return T2;
		}

		/// <summary>
		/// Box's M test for equal covariance matrices of two samples. It returns M and sets df1,
		/// plus df2 on the F branch.
		/// </summary>
		public static float MBoxTest(TMtx X1, TMtx X2, out float Signif, out THypothesisResult hRes,
			out int df1, out int df2, float Alpha = 0.05f)
		{
			int N_X1, N_X2, p;
			float v;
			v = Math387.NAN;
			Signif = Math387.NAN;
			hRes = THypothesisResult.hrNan;
			df1 = 0;
			df2 = 0;
			if (X1.Cols != X2.Cols)
				Math387.ERaise("MBoxTest : X1.Cols <> X2.Cols");
			try
			{
				TMtx C1, C2, Mtx;
				MtxVec.CreateIt(out C1, out C2, out Mtx);
				try
				{
					N_X1 = X1.Rows;
					N_X2 = X2.Rows;
					p = X1.Cols;
					Covariance(X1, C1, false);
					Covariance(X2, C2, false);
					float Ln1;
					// The log-determinants must be taken before C1 and C2 are scaled in place by
					// (ni - 1) below.
					Ln1 = (float)((double)(N_X1 - 1) * System.Math.Log((double)C1.Determinant(TMtxType.mtGeneral)) +
						(double)(N_X2 - 1) * System.Math.Log((double)C2.Determinant(TMtxType.mtGeneral)));
					C1.Mul((float)(double)N_X1 - 1.0f);
					C2.Mul((float)(double)N_X2 - 1.0f);
					Mtx.Add(C1, C2);
					Mtx.Mul((float)(1.0 / (N_X1 + N_X2 - 2)));
					// M = (N-2) ln|Spooled| - Σ(ni-1) ln|Si|, where N = N_X1 + N_X2.
					v = (float)((double)(N_X1 + N_X2 - 2) * System.Math.Log((double)Mtx.Determinant(TMtxType.mtGeneral)) - Ln1);
					float u;
					u = (float)(1.0 / (N_X1 - 1.0) + 1.0 / (N_X2 - 1.0));
					float b;
					b = (float)((1.0) / ((N_X1 - 1.0) * (N_X1 - 1.0)) + 1.0 / ((N_X2 - 1.0) * (N_X2 - 1.0)));
					float c;
					// c is the correction factor applied to M; u and b are the sums of 1/(ni-1)
					// and 1/(ni-1)², which c and a use.
					c = (float)((double)(2.0 * (p * p) + 3.0 * p - 1.0) / (6.0 * (double)(p + 1)) * (u - 1.0 / (N_X1 + N_X2 - 2)));
					float V1;
					// The chi-square approximation is chosen when either sample exceeds 20 rows,
					// with df1 = p(p+1)/2, for example 3 when p = 2.
					if (N_X1 > 20 || N_X2 > 20)
					{
						V1 = (float)((double)v * (1.0 - c));
						df1 = p * (p + 1) / 2;
						Signif = (float)(1 - Probabilities.ChiSquareCDF(V1, df1));
					}
					else
					{
						float a;
						a = (float)((p - 1.0) * (p + 2.0) / 6.0 * (b - 1.0 / ((N_X1 + N_X2 - 2.0) * (N_X1 + N_X2 - 2.0))));
						df1 = p * (p + 1) / 2;
						// The sign of a - c² selects between the two F approximations, each with
						// its own rounded df2.
						if ((double)a >= (double)c * c)
						{
							df2 = (int)System.Math.Round((double)((double)(df1 + 2) / ((double)a - (double)c * c)));
							V1 = (float)((double)v * ((1.0 - c - (double)df1 / df2) / df1));
							Signif = (float)(1.0 - Probabilities.FCDF(V1, df1, df2));
						} else {
							df2 = (int)System.Math.Round((double)((double)(df1 + 2) / ((double)c * c - (double)a)));
							V1 = (float)((double)df2 * v / (df1 * (df2 / (1.0 - c + 2.0 / df2) - v)));
							Signif = (float)(1.0 - Probabilities.FCDF(V1, df1, df2));
						}
					}
					hRes = THypothesisResult.hrNotReject;
					if (Math387.IsNanInf((double)Signif) || Math387.IsNanInf((double)v))
						hRes = THypothesisResult.hrNan;
					else if (Signif <= Alpha)
						hRes = THypothesisResult.hrReject;
				}
				finally
				{
					MtxVec.FreeIt(ref C1, ref C2, ref Mtx);
				}

			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("MBoxTest : " + E.Message);
			}
			return v;

		}

		/// <summary>
		/// Mann-Whitney U test on two real vectors. It returns the U value chosen by hType, and
		/// Signif comes from the normal approximation or an exact CDF.
		/// </summary>
		public static float MannWhitneyTest(TVec Data1, TVec Data2,
			out THypothesisResult hRes, out float Signif, out float[] ConfInt,
			THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f,
			bool NormalApprox = true)
		{
			int j, n;
			float v;
			v = Math387.NAN;
			hRes = THypothesisResult.hrNan;
			Signif = Math387.NAN;
			ConfInt = null;
			if(Data1.Complex || Data2.Complex)
				Math387.ERaise("MannWhitneyTest: vectors must be real");
			if (Alpha <= 0.0f || Alpha >= 1.0f)
				Math387.ERaise("MannWhitneyTest :(alpha<=0) or (alpha>=1)");
			int nx, ny;
			TVec Groups, Ranks, Indices;
			float TieAdj;
			float tempr, Mean, Sigma, S1, Z;
			try
			{
				nx = Data1.Length;
				ny = Data2.Length;
				n = nx + ny;

				MtxVec.CreateIt(out Groups, out Ranks, out Indices);
				try
				{
					// After the sort, Indices holds each value's original position in the
					// concatenation, so a position below nx marks a value from Data1, whose ranks
					// are summed into tempr.
					Groups.Concat(new TVec[] { Data1, Data2 });
					Groups.SortAscend(Indices);
					TiedRanks(Groups, Ranks, out TieAdj);
					tempr = 0;
					for (j = 0; j <= Groups.Length - 1; j++)
					{
						if (Indices.IValues[j] < nx)
							tempr = (float)(tempr + Ranks[j]);
					}
					// S1 is nx*ny + nx(nx+1)/2 minus Data1's rank sum. Taking the smaller of S1
					// and nx*ny-S1 makes v the lower-tail U statistic; a one-tailed test takes
					// Data1's U (left) or S1, Data2's U (right), whose lower tail is its p.
					S1 = (float)(nx * ny + 0.5 * (nx + 1) * nx - tempr);
					v = hType == THypothesisType.htLeftTailed ? (float)((double)(nx * ny) - (double)S1) : hType == THypothesisType.htRightTailed ? S1 : Math387.Min(S1, (float)((double)(nx * ny) - (double)S1));
				}
				finally
				{
					MtxVec.FreeIt(ref Groups, ref Ranks, ref Indices);
				}
				if (NormalApprox)
				{
					// Normal approximation with mean nx*ny/2 and sd sqrt(nx*ny*(n+1)/12). For
					// example, nx=3 and ny=4 give 6 and about 2.83, so U = 0 gives Z ≈ -2.12.
					// Signif is the lower-tail probability at Z.
					Mean = (float)(0.5 * nx * ny);
					Sigma = (float)System.Math.Sqrt(nx * ny * (n + 1) / 12.0);
					Z = (float)((v - Mean) / Sigma);
					Signif = Probabilities.NormalCDF(Z, 0.0f, 1.0f);
				}
				else
				{
					// The exact distribution is computed by MannWhitneyCdfMatrix only when both sample sizes
					// are 7 or less.
					if (nx > 7 || ny > 7)
						Signif = MannWhitneyCdfRecurrence(nx, ny, v);
					else
						Signif = MannWhitneyCdfMatrix(nx, ny, v);
				}
				switch (hType)
				{
					// Only the two-tailed case is doubled, because v was already chosen as the
					// lower tail for each hypothesis type.
					case THypothesisType.htTwoTailed:
						Signif = (float)(2.0 * Signif);
						break;
				}				
				hRes = THypothesisResult.hrNotReject;
				if (Math387.IsNanInf((double)Signif) || Math387.IsNanInf((double)v))
					hRes = THypothesisResult.hrNan;
				else if (Signif <= Alpha)
					hRes = THypothesisResult.hrReject;
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("MannWhitneyTest : " + E.Message);
			}
			return v;
		}

		/// <summary>
		/// Stress = sqrt(Σ(D - DHat)² / ΣD²): 0 when DHat equals D and larger as the fit worsens.
		/// </summary>
		public static float MDScaleStress(TMtx D, TMtx DHat)
		{
			float tempr;
			float v;
			TMtx Temp;
			MtxVec.CreateIt(out Temp);
			try
			{
				Temp.Sub(D, DHat);
				tempr = Temp.SumOfSquares();
				v = (float)System.Math.Sqrt((double)(tempr / D.SumOfSquares()));
			}
			finally
			{
				MtxVec.FreeIt(ref Temp);
			}
			return v;
		}

		/// <summary>
		/// Checks that D is square and real and that NumDim does not exceed its size, then leaves
		/// the scaling to MultDimScaleMetricInt, which fills Y and EigenValues.
		/// </summary>
		public static void MDScaleMetric(TMtx D, TMtx Y, TVec EigenValues, int NumDim)
		{
			if (!D.Quadratic)
				Math387.ERaise("MDScaleMetric: D not quadratic");
			if (D.Complex)
				Math387.ERaise("MDScaleMetric: D.Complex = true");
			if (NumDim > D.Cols)
				Math387.ERaise("MDScaleMetric: (NumDim>D.Cols)");
			try
			{
				MultDimScaleMetricInt(D, Y, EigenValues, NumDim);

			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("MDScaleMetric : " + E.Message);
			}
		}

		/// <summary>
		/// Fills the symmetric Rows x Rows matrix D with distances between the rows of X, using
		/// only the first p columns (p is capped at X.Cols).
		/// </summary>
		public static void PairwiseDistance(TMtx X, TMtx D, int p,
			TPWDistMethod Method = TPWDistMethod.pwdistEuclidian)
		{
			int k, j, p1;
			float num;
			int Rows = X.Rows;
			int L = X.Cols;
			p = Math387.Min(p, L);
			D.Size(Rows, Rows);
			switch (Method)
			{
				case TPWDistMethod.pwdistEuclidian:
					// Only the upper triangle is computed; each entry is mirrored into the lower
					// triangle, and the diagonal is zero.
					for (k = 0; k <= D.Rows - 1; k++)
					{
						D.Values[k, k] = 0.0f;
						for (j = k + 1; j <= D.Cols - 1; j++)
						{
							num = 0.0f;
							for (p1 = 0; p1 <= p - 1; p1++)
							{
								float tempr = num;
								float tempsingle2 = X.Values[k, p1] - X.Values[j, p1];
								num = (float)(tempr + tempsingle2 * tempsingle2);
							}
							D.Values[k, j] = (float)System.Math.Sqrt((double)num);
							D.Values[j, k] = D.Values[k, j];
						}
					}
					break;

				case TPWDistMethod.pwdistCityBlock:
				case TPWDistMethod.pwdistChebychev:
					{
						for (k = 0; k <= D.Rows - 1; k++)
						{
							D.Values[k, k] = 0.0f;
							for (j = k + 1; j <= D.Cols - 1; j++)
							{
								num = 0.0f;
								for (p1 = 0; p1 <= p - 1; p1++)
								{
									// Chebychev keeps the largest absolute difference and city
									// block sums them; for rows (0,0) and (3,4) these give 4 and
									// 7, and Euclidean gives 5.
									num = (float)(Method == TPWDistMethod.pwdistChebychev ? System.Math.Max(num, System.Math.Abs((double)(X.Values[k, p1] - X.Values[j, p1]))) : num + System.Math.Abs((double)(X.Values[k, p1] - X.Values[j, p1])));
								}
								D.Values[k, j] = num;
								D.Values[j, k] = D.Values[k, j];
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Alpha = L/(L-1) * (1 - Σ item variances / Σ all covariance entries). For example, with
		/// L=2, variances of 1 and covariance 0.5: 1 - 2/3 = 1/3, times 2 ≈ 0.667.
		/// </summary>
		public static float CronbachAlpha(TMtx Data)
		{
			int L;
			float v;
			TVec Diag;
			MtxVec.CreateIt(out Diag);
			TMtx Cov;
			MtxVec.CreateIt(out Cov);
			try
			{
				L = Data.Cols;
				Covariance(Data, Cov, true);
				// The diagonal of Cov holds the item variances; the sum over all of Cov counts
				// each covariance twice.
				Diag.Diag(Cov, 0);
				v = (float)((1.0 - ((Zalveria.Math.Single.TMtxVec)Diag).Sum() /((Zalveria.Math.Single.TMtxVec) Cov).Sum())*(double)L / (L - 1));
			}
			finally
			{
				MtxVec.FreeIt(ref Cov);
				MtxVec.FreeIt(ref Diag);
			}
			return v;
		}

		/// <summary>
		/// Dst gets Src without row Index, copied as two blocks. For 5 rows and Index 2, rows 0-1
		/// stay in place and rows 3-4 move to 2-3.
		/// </summary>
		public static void RemoveRow(TMtx Src, TMtx Dst, int Index)
		{
			if (Index > Src.Rows - 1)
				Math387.ERaise("RemoveRow: Index>Src.Rows-1");
			try
			{
				Dst.Size(Src.Rows - 1, Src.Cols, Src.Complex, false);
				Dst.Copy(Src, 0, 0, 0, 0, Index, Src.Cols, false);
				Dst.Copy(Src, Index + 1, 0, Index, 0, Src.Rows - Index - 1, Src.Cols, false);
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("RemoveRow : " + E.Message);
			}
		}

		/// <summary>
		/// Same two-block copy as RemoveRow, done by columns: the columns left of Index stay, and
		/// the columns right of it shift left by one.
		/// </summary>
		public static  void RemoveColumn(TMtx Src, TMtx Dst, int Index)
		{
			if (Index > Src.Cols - 1)
				Math387.ERaise("RemoveColumn: Index>Src.Cols-1");
			try
			{
				Dst.Size(Src.Rows, Src.Cols - 1, Src.Complex, false);
				Dst.Copy(Src, 0, 0, 0, 0, Src.Rows, Index, false);
				Dst.Copy(Src, 0, Index + 1, 0, Index, Src.Rows, Src.Cols - Index - 1, false);
			}
			catch (Exception ex)
			{
				System.Exception E = ex;
				Math387.ERaise("RemoveColumn : " + E.Message);
			}
		}

		/// <summary>
		/// Generates a Latin hypercube sample into X. With the min-distance criterion it draws
		/// MaxIter - 1 more candidates in Dst and keeps the one with the highest LHCScore; MaxIter
		/// = 4 gives four samples in all.
		/// </summary>
		public static void LatinHyperCubeDesign(TMtx X, int n, int p, bool smooth = true,
			TLHCImprove IterCriteria = TLHCImprove.lhcImproveMinDist, int MaxIter = 4)
		{
			float v, Best;
			int j;
			TMtx Dst;
			MtxVec.CreateIt(out Dst);
			try
			{
				LHCGenerateSample(X, n, p, smooth);
				Best = LHCScore(X, IterCriteria);

				if (IterCriteria == TLHCImprove.lhcImproveMinDist)
				{
					for (j = MaxIter - 1; j >= 1; j--)
					{
						LHCGenerateSample(Dst, n, p, smooth);
						v = LHCScore(Dst, IterCriteria);
						// The comparison is strict, so on equal scores the earlier sample stays in
						// X.
						if (Best < v)
						{
							Best = v;
							X.Copy(Dst);
						}
					}
				}

			}
			finally
			{
				MtxVec.FreeIt(ref Dst);
			}
		}
	}

}
