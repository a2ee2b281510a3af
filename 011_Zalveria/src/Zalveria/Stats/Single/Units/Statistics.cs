/*
 * Numerical routines behind the statistics layer: quantiles of sorted single-precision vectors,
 * rescaling of a covariance matrix into correlations, T² and Lilliefors significance, and negative
 * log-likelihoods for distribution fitting with finite-difference standard errors. It also holds a
 * least-squares line fit, histogram binning, and Anderson–Darling tests against the normal,
 * Weibull and exponential laws. IntPercentile fills a SortState and passes it to
 * InterpolatedQuantile. The *Like overloads that take Sigma call LikeCI, which calls
 * EvaluateDensity. ADNormal calls ADNormalPValue, which repeatedly calls AndersonDarlingCumulants.
 * Scratch vectors and matrices are obtained through MtxVec.CreateIt and handed back through
 * MtxVec.FreeIt in finally blocks, so they are returned even when a step throws.
 */
namespace Zalveria.Stats.Single.Units
{
    using Borland.Delphi.Units;
    using Zalveria.Math.Single;
    using Zalveria.Math.Single.Units;
    using System;
    using System.Runtime.InteropServices;

    public sealed partial class Statistics {
        /// <summary>
        /// Identification strings published as constants; none of the methods below read them.
        /// </summary>
        public const string hhStatVersion = "Stats Master v4.2 Trial";
        public const string StatAuthor = "(c) 1999-2013 by PriraTor";

        /// <summary>
        /// Returns the value at the 1-based fractional rank SortIndex + Delta of XSort,
        /// interpolating linearly between neighbours. Nothing here sorts XSort, so the caller must
        /// pass it in ascending order. IntPercentile fills the state and calls this for its two
        /// interpolating rules.
        /// </summary>
        static internal float InterpolatedQuantile([In] ref SortState state)
        {
            float result;
            // Ranks below 1 clamp to the smallest value. Ranks past n-1 clamp to the largest,
            // because interpolation reads both SortIndex-1 and SortIndex.
            if (state.SortIndex < 1)
            {
                result = ((TMtxVec)state.XSort).Values[0];
            }
            else
            {
                if (state.SortIndex > state.ItemCount - 1)
                {
                    result = ((TMtxVec)state.XSort).Values[state.ItemCount - 1];
                }
                else
                {
                    // Example: SortIndex 3 and Delta 0.25 give 0.75 × the 3rd value + 0.25 × the
                    // 4th (zero-based Values[2] and Values[3]).
                    result = (float)((1f - state.Delta) * ((TMtxVec)state.XSort).Values[state.SortIndex - 1] + state.Delta * ((TMtxVec)state.XSort).Values[state.SortIndex]);
                }
            }

            return result;
        }


        /// <summary>
        /// Computes the P-quantile of an ascending vector by one of five rank rules; P is a
        /// fraction, since the rank is P times a count. Each rule turns P into a 1-based rank and
        /// clamps it to the first or last element, so P outside 0..1 gives an end value rather than
        /// an error. A Method not listed leaves the result at 0.
        /// </summary>
        static internal float IntPercentile(TVec XSort, float P, TPercentileMethod Method)
        {
            SortState state = default(SortState);
            state.XSort = (TVec)XSort;
            float result;
            result = 0;
            state.ItemCount = ((TMtxVecBase)state.XSort).Length;
            switch (Method)
            {
                case TPercentileMethod.pctMethodNPlus:
                    // Rank P(n+1), split into the whole SortIndex and the fraction Delta. Example:
                    // n = 9 and P = 0.5 give rank 5.0, so the 5th value exactly.
                    state.SortIndex = (int)Math387.TruncAndFrac((float)(P * (state.ItemCount + 1)), out state.Delta);
                    result = InterpolatedQuantile(ref state);
                    break;

                case TPercentileMethod.pctMethodNMinus:
                    // Rank P(n-1)+1 maps P = 0 to the first value and P = 1 to the last. Example:
                    // n = 10 and P = 0.25 give 3.25, so 0.75 × the 3rd + 0.25 × the 4th value.
                    state.SortIndex = (int)Math387.TruncAndFrac((float)(P * (state.ItemCount - 1.0) + 1.0), out state.Delta);
                    result = InterpolatedQuantile(ref state);
                    break;

                case TPercentileMethod.pctMethodClosestN:
                    // Nearest whole rank to P·n, with no interpolation. Math.Round rounds halves
                    // to even, so n = 10 and P = 0.25 give 2.5 → rank 2, while P = 0.34 gives rank
                    // 3 (Values[2]).
                    state.SortIndex = (int)global::System.Math.Round((double)P * state.ItemCount);
                    if (state.SortIndex < 1)
                    {
                        result = ((TMtxVec)state.XSort).Values[0];
                    }
                    else
                    {
                        // Unlike the interpolating rules, a rank equal to n is still in range
                        // here, because only Values[SortIndex-1] is read.
                        if (state.SortIndex > state.ItemCount)
                        {
                            result = ((TMtxVec)state.XSort).Values[state.ItemCount - 1];
                        }
                        else
                        {
                            result = ((TMtxVec)state.XSort).Values[state.SortIndex - 1];
                        }
                    }

                    break;

                case TPercentileMethod.pctMethodEDF:
                    // Empirical-distribution rule: a whole rank n·P is used as it stands and a
                    // fractional one is rounded up. Example: n = 10 and P = 0.25 give 2.5, so rank
                    // 3 and Values[2]; P = 0.5 gives rank 5 and Values[4].
                    state.Delta = (float)(state.ItemCount * P);
                    bool isWhole;
                    // A zero fractional part of n·P marks a whole rank.
                    isWhole = System.Frac(state.Delta) == 0.0f;
                    if (isWhole)
                    {
                        state.SortIndex = (int)global::System.Math.Round(state.Delta);
                    }
                    else
                    {
                        // Adding 1 and truncating rounds a positive fractional rank up, matching
                        // the Ceil used by the averaging rule below.
                        state.SortIndex = (int)(state.Delta + 1.0);
                    }

                    if (state.SortIndex < 1)
                    {
                        result = ((TMtxVec)state.XSort).Values[0];
                    }
                    else
                    {
                        if (state.SortIndex > state.ItemCount)
                        {
                            result = ((TMtxVec)state.XSort).Values[state.ItemCount - 1];
                        }
                        else
                        {
                            result = ((TMtxVec)state.XSort).Values[state.SortIndex - 1];
                        }
                    }

                    break;

                // Like the EDF method, but an exact whole rank averages the values at that rank
                // and the next one up, while a fractional rank takes the upper rank alone.
                case TPercentileMethod.pctMethodEDFAve:
                    state.Delta = (float)(state.ItemCount * P);
                    isWhole = System.Frac(state.Delta) == 0.0f;
                    if (isWhole)
                    {
                        state.SortIndex = (int)global::System.Math.Round(state.Delta);
                    }
                    else
                    {
                        state.SortIndex = (int)Math387.Ceil(state.Delta);
                    }

                    if (state.SortIndex < 1)
                    {
                        result = ((TMtxVec)state.XSort).Values[0];
                    }
                    else
                    {
                        // A whole rank reads SortIndex and SortIndex+1, so it must stop one
                        // element earlier than a fractional rank to stay in bounds.
                        if (((!isWhole && state.SortIndex > state.ItemCount)) || ((isWhole && state.SortIndex > state.ItemCount - 1)))
                        {
                            result = ((TMtxVec)state.XSort).Values[state.ItemCount - 1];
                        }
                        else
                        {
                            if (!isWhole)
                            {
                                result = ((TMtxVec)state.XSort).Values[state.SortIndex - 1];
                            }
                            else
                            {
                                // Averages the values at 1-based ranks SortIndex and SortIndex+1.
                                // Example: n = 10, P = 0.5 gives rank 5, the mean of the 5th and
                                // 6th values.
                                result = (float)(0.5 * (((TMtxVec)state.XSort).Values[state.SortIndex - 1] + ((TMtxVec)state.XSort).Values[state.SortIndex]));
                            }
                        }
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Turns the square matrix in Result into correlations in place by multiplying each entry
        /// by 1/√(d_i·d_j), where d are its diagonal elements. Example: diagonal 4 and 9 with
        /// off-diagonal 3 gives 3/√36 = 0.5, and ones on the diagonal.
        /// </summary>
        static internal void IntPearsonCorr(TMtx Result)
        {
            TVec invDiag, conjDiag;
            MtxVec.CreateIt(out invDiag, out conjDiag);
            TMtx scale;
            MtxVec.CreateIt(out scale);
            try {
                // invDiag takes the main diagonal and is then inverted to 1/d. conjDiag is its
                // conjugate, which only matters for complex data.
                invDiag.Diag(Result, 0);
                ((TMtxVec)invDiag).Inv();
                ((TMtxVec)conjDiag).Conj((TMtxVec)invDiag);
                // The outer product of 1/d with conj(1/d) puts 1/(d_i·d_j) in each cell, and the
                // square root turns that into the scale.
                scale.TensorProd(invDiag, conjDiag);
                ((TMtxVec)scale).Sqrt();
                Result.MulElem(scale);
            } finally {
                MtxVec.FreeIt(ref scale);
                MtxVec.FreeIt(ref invDiag, ref conjDiag);
            }

        }

        /// <summary>
        /// Turns a T² value from n observations in df dimensions into a test statistic (Crit) and
        /// an upper-tail p (Signif). For n &lt; 50 it uses the scaled F form (n-df)/((n-1)·df)·T²
        /// with df and n-df degrees of freedom; example: n = 20, df = 2, T² = 10 gives 18/38·10 ≈
        /// 4.74. From n = 50 on, T² is compared directly with chi-square on df degrees of freedom.
        /// </summary>
        static internal void T2Stat(int n, int df, float T2Val, out float Crit, out float Signif)
        {
            if (n < 50)
            {
                Crit = (float)((n - df) / ((float)((n - 1) * df)) * T2Val);
                Signif = (float)(1.0f - Probabilities.FCDF(Crit, df, n - df));
            }
            else
            {
                Crit = T2Val;
                Signif = (float)(1.0f - Probabilities.ChiSquareCDF(Crit, df));
            }

        }
        /// <summary>
        /// Estimates by simulation the distribution of the largest gap between an empirical CDF and
        /// a normal CDF fitted with the sample's own mean and standard deviation. It runs batches
        /// of simulated samples of size n. It keeps run-weighted averages of each batch's (1-Alpha)
        /// quantile of the simulated statistics (Crit) and of the share exceeding KSStat (Signif).
        /// It stops once the variance bound on Signif falls below Tol2.
        /// </summary>
        static internal void LillieStatMonteCarlo(float KSStat, int n, out float Crit, out float Signif, float Alpha, float Tol2)
        {
            Crit = 0;
            Signif = 0;
            float Mean;
            TVec Z;
            int i;
            float StdDev, OldRuns, NumLeft, NewRuns, OldP, NewP, MonteVar;
            TVec Observ, Theory, CStats;
            MtxVec.CreateIt(out CStats, out Z, out Observ, out Theory);
            try {
                OldRuns = 0;
                MonteVar = 1;
                NumLeft = 1000;
                // MonteVar starts at 1, so at least one batch runs whenever Tol2 < 1.
                while (MonteVar > Tol2)
                {
                    NewRuns = OldRuns;
                    // NumLeft holds the total number of runs wanted, and subtracting the runs
                    // already done gives this batch's size. The first batch is 1000 runs.
                    NumLeft = (float)Math387.Ceil((NumLeft - NewRuns));
                    CStats.Size((int)Math387.Ceil((NumLeft)));
                    Observ.Size(n + 1);
                    // Observ holds the empirical CDF steps 0, 1/n, …, 1 (n+1 entries), so each
                    // sorted point has a step below it and a step above it.
                    Observ.Ramp(0, (float)(1.0f / n));
                    for (i = 0; i <= ((TMtxVecBase)CStats).Length - 1; i++)
                    {
                        Z.Size(n);
                        // Each run draws n standard normal values and then refits the mean and
                        // standard deviation from that draw, so the fitted CDF is estimated the
                        // same way as for real data.
                        StatRandom.RandomNormal(0, 1, Z, -1);
                        Mean = ((TDenseMtxVec)Z).Mean();
                        StdDev = ((TMtxVec)Z).StdDev(Mean);
                        Z.SortAscend();
                        Probabilities.NormalCDF(Z, Mean, StdDev, Theory);
                        // Z is reused as a 2n buffer. The two Sub calls fill its halves with
                        // Observ minus Theory, with Observ offset by 0 and by 1, covering both
                        // sides of each step. The largest absolute entry is the run's statistic.
                        Z.Size(2 * n);
                        ((TDenseMtxVec)Z).Sub((TMtxVec)Observ, (TMtxVec)Theory, 0, 0, 0, n);
                        ((TDenseMtxVec)Z).Sub((TMtxVec)Observ, (TMtxVec)Theory, 1, 0, n, n);
                        ((TMtxVec)Z).Abs();
                        ((TMtxVec)CStats).Values[i] = (float)((TDenseMtxVec)Z).Max();
                    }

                    // The n+1 percentile rule applied to this batch's statistics estimates the
                    // critical value at level Alpha.
                    OldP = Percentile(CStats, (float)(1.0f * (1f - Alpha)), TPercentileMethod.pctMethodNPlus);
                    // Z is reused to gather the simulated statistics above the observed one. Their
                    // count divided by NumLeft is this batch's p-value.
                    Z.FindAndGather(CStats, ">", KSStat, null);
                    NewP = (float)(((TMtxVec)Z).Length / NumLeft);
                    OldRuns = (float)(NumLeft + NewRuns);
                    // Earlier batches carry NewRuns runs and this one carries NumLeft, so OldRuns
                    // becomes the total and both averages are weighted by run counts.
                    Crit = (float)((Crit * NewRuns + OldP * NumLeft) / OldRuns);
                    Signif = (float)((Signif * NewRuns + NewP * NumLeft) / OldRuns);
                    // The variance of the p estimate is p(1-p)/N, floored at 1/N² so that a p of 0
                    // or 1 does not give zero. Example: p = 0.05 after 1000 runs gives 4.75e-5.
                    MonteVar = Math387.Max((float)(Signif * (1.0f - Signif) / OldRuns), (float)(1.0f / (OldRuns * OldRuns)));
                    if (MonteVar < Tol2)
                    {
                        break;
                    }

                    // Sets the new total so that p(1-p)/N would land at Tol2/1.2. Example:
                    // variance 4.75e-5 after 1000 runs with Tol2 = 1e-5 gives 5700, so the next
                    // batch is 4700 runs.
                    NumLeft = (float)(1.2f * (OldRuns * MonteVar) / Tol2);
                }

            } finally {
                MtxVec.FreeIt(ref CStats, ref Z, ref Observ, ref Theory);
            }

        }

        /// <summary>
        /// Writes the probability density at each x into rVM for the distribution in state.dist,
        /// taking the parameters from pVec in order; only dist is read from state. The F and
        /// Student degrees of freedom are rounded to integers. A distribution not listed leaves rVM
        /// as it was.
        /// </summary>
        static internal void EvaluateDensity([In] ref DistributionState state, TVec x, TVec pVec, TDenseMtxVec rVM)
        {
            switch (state.dist)
            {
                case TDistribution.dsBeta:
                    Probabilities.BetaPDF((TDenseMtxVec)x, ((TMtxVec)pVec).get_DefaultArray(0), ((TMtxVec)pVec).get_DefaultArray(1), rVM);
                    break;

                case TDistribution.dsCauchy:
                    Probabilities.CauchyPDF((TDenseMtxVec)x, ((TMtxVec)pVec).get_DefaultArray(0), ((TMtxVec)pVec).get_DefaultArray(1), rVM);
                    break;

                case TDistribution.dsF:
                    Probabilities.FPDF(x, (int)global::System.Math.Round(((TMtxVec)pVec).get_DefaultArray(0)), (int)global::System.Math.Round(((TMtxVec)pVec).get_DefaultArray(1)), rVM);
                    break;

                case TDistribution.dsGamma:
                    Probabilities.GammaPDF((TDenseMtxVec)x, ((TMtxVec)pVec).get_DefaultArray(0), ((TMtxVec)pVec).get_DefaultArray(1), rVM);
                    break;

                case TDistribution.dsStudent:
                    Probabilities.StudentPDF(x, (int)global::System.Math.Round(((TMtxVec)pVec).get_DefaultArray(0)), rVM);
                    break;

                case TDistribution.dsTriangular:
                    Probabilities.TriangularPDF((TDenseMtxVec)x, ((TMtxVec)pVec).get_DefaultArray(0), ((TMtxVec)pVec).get_DefaultArray(1), ((TMtxVec)pVec).get_DefaultArray(2), rVM);
                    break;

                case TDistribution.dsWeibull:
                    Probabilities.WeibullPDF((TDenseMtxVec)x, ((TMtxVec)pVec).get_DefaultArray(0), ((TMtxVec)pVec).get_DefaultArray(1), (TDenseMtxVec)rVM);
                    break;
            }
        }

        /// <summary>
        /// Estimates standard errors for the first two fitted parameters from per-observation
        /// slopes of the log density. PConst[0] is the data. Each parameter gets a row of c entries
        /// in GradPlus and in GradMinus, holding the densities with that parameter shifted up by
        /// the step and at its current value.
        /// </summary>
        static internal void LikeCI(TVec Pars, [In] float[] Con, [In] object[] PConst, TDistribution dist, out float[] Sigma)
        {
            DistributionState state = default(DistributionState);
            state.dist = dist;
            Sigma = new float[2];
            int i, c;
            TMtx GradMinus, GradPlus;
            TVec x = (TVec)PConst[0];
            c = ((TMtxVecBase)x).Length;
            int rParSize = ((TMtxVecBase)Pars).Length;
            MtxVec.CreateIt(out GradPlus, out GradMinus);
            TMtx Hessian, Work, U;
            MtxVec.CreateIt(out Hessian, out Work, out U);
            try {
                GradPlus.Size(rParSize, c);
                ((TMtxVec)GradMinus).Size((TMtxVecBase)GradPlus);
                for (i = 0; i <= ((TMtxVecBase)Pars).Length - 1; i++)
                {
                    // SetSubRange makes the matrix act as the c-entry slice for row i, so
                    // EvaluateDensity writes only that row.
                    GradPlus.SetSubRange(i * c, c);
                    float ParTmp = ((TMtxVec)Pars).Values[i];
                    ((TMtxVec)Pars).Values[i] = (float)(((TMtxVec)Pars).Values[i] + 0.0003452670062);
                    EvaluateDensity(ref state, x, Pars, GradPlus);
                    GradMinus.SetSubRange(i * c, c);
                    ((TMtxVec)Pars).Values[i] = ((Single)ParTmp);
                    EvaluateDensity(ref state, x, Pars, GradMinus);
                }

                // The full range must be restored before the whole-matrix operations below, or
                // they would act only on the last row.
                GradPlus.SetFullRange();
                GradMinus.SetFullRange();
                ((TMtxVec)GradPlus).Ln();
                ((TMtxVec)GradMinus).Ln();
                ((TDenseMtxVec)GradPlus).Sub((TMtxVec)GradMinus);
                ((TMtxVec)GradPlus).Scale(-2896.309f);
                // After transposing, rows are observations and columns are parameters. If U holds
                // the triangular factor R of this gradient matrix G, then U⁻¹U⁻ᵀ below equals
                // (GᵀG)⁻¹, the outer-product estimate of the parameter covariance.
                GradPlus.Transp();
                GradPlus.LQR(Hessian, Work, U, true);
                U.Inv();
                Work.Mul(U, U, TMtxOperation.opNone, TMtxOperation.opTran);
                // Sigma takes the square roots of entries 0 and 3 of Work, which are the diagonal
                // when Work is 2×2 stored row by row.
                Sigma[0] = (float)System.Sqrt((double)((TMtxVec)Work).Values1D[0]);
                Sigma[1] = (float)System.Sqrt((double)((TMtxVec)Work).Values1D[3]);
            } finally {
                MtxVec.FreeIt(ref GradPlus, ref GradMinus);
                MtxVec.FreeIt(ref Hessian, ref Work, ref U);
            }

        }
        /// <summary>
        /// Negative log-likelihood of the data in OConst[0] under a beta distribution with
        /// parameters Pars[0] and Pars[1]. OConst[1] is a caller-owned buffer, overwritten first
        /// with the densities and then with their logs. Example: densities 0.5 and 2 give −(ln 0.5
        /// + ln 2) = 0.
        /// </summary>
        static public float BetaLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.BetaPDF((TDenseMtxVec)X, ((TMtxVec)Pars).get_DefaultArray(0), ((TMtxVec)Pars).get_DefaultArray(1), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Returns the same value as the overload above, plus Sigma from LikeCI. PConst is passed
        /// on as the params array itself, so it must hold the data first and the buffer second.
        /// </summary>
        static public float BetaLike(TVec Pars, [In] float[] Con, [In] object[] PConst, ref float[] Sigma)
        {
            float Result = BetaLike(Pars, Con, PConst);
            LikeCI(Pars, Con, PConst, TDistribution.dsBeta, out Sigma);
            return Result;
        }
        /// <summary>
        /// Cauchy counterpart of BetaLike: minus the summed log density, with OConst[0] as the data
        /// and OConst[1] as the scratch buffer.
        /// </summary>
        static internal float CauchyLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.CauchyPDF((TDenseMtxVec)X, ((TMtxVec)Pars).get_DefaultArray(0), ((TMtxVec)Pars).get_DefaultArray(1), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Cauchy likelihood plus the two LikeCI standard errors.
        /// </summary>
        static internal float CauchyLike(TVec Pars, [In] float[] Con, [In] object[] PConst, ref float[] Sigma)
        {
            float Result = CauchyLike(Pars, Con, PConst);
            LikeCI(Pars, Con, PConst, TDistribution.dsCauchy, out Sigma);
            return Result;
        }
        /// <summary>
        /// F-distribution negative log-likelihood. Both degrees of freedom in Pars are rounded to
        /// integers, so small parameter changes may leave the result unchanged.
        /// </summary>
        static internal float FLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.FPDF(X, (int)global::System.Math.Round(((TMtxVec)Pars).get_DefaultArray(0)), (int)global::System.Math.Round(((TMtxVec)Pars).get_DefaultArray(1)), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Gamma counterpart of BetaLike, using Pars[0] and Pars[1].
        /// </summary>
        static internal float GammaLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.GammaPDF((TDenseMtxVec)X, ((TMtxVec)Pars).get_DefaultArray(0), ((TMtxVec)Pars).get_DefaultArray(1), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Gamma likelihood plus the two LikeCI standard errors.
        /// </summary>
        static internal float GammaLike(TVec Pars, [In] float[] Con, [In] object[] PConst, ref float[] Sigma)
        {
            float Result = GammaLike(Pars, Con, PConst);
            LikeCI(Pars, Con, PConst, TDistribution.dsGamma, out Sigma);
            return Result;
        }
        /// <summary>
        /// Student t negative log-likelihood, with Pars[0] rounded to whole degrees of freedom.
        /// </summary>
        static internal float StudentLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.StudentPDF(X, (int)global::System.Math.Round(((TMtxVec)Pars).get_DefaultArray(0)), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Triangular negative log-likelihood, using three parameters, Pars[0] to Pars[2].
        /// </summary>
        static internal float TriangularLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.TriangularPDF((TDenseMtxVec)X, ((TMtxVec)Pars).get_DefaultArray(0), ((TMtxVec)Pars).get_DefaultArray(1), ((TMtxVec)Pars).get_DefaultArray(2), (TDenseMtxVec)Tmp);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Weibull negative log-likelihood. A small constant is added to every density before the
        /// log, so a zero density gives a large finite value instead of ln 0.
        /// </summary>
        static internal float WeibullLike(TVec Pars, [In] float[] Con, [In] params object[] OConst)
        {
            TVec Tmp;
            TVec X = (TVec)OConst[0];
            Tmp = (TVec)OConst[1];
            Probabilities.WeibullPDF((TDenseMtxVec)X, ((TMtxVec)Pars).get_DefaultArray(0), ((TMtxVec)Pars).get_DefaultArray(1), (TDenseMtxVec)Tmp);
            ((TDenseMtxVec)Tmp).Add(1.192093E-07f);
            ((TMtxVec)Tmp).Ln();
            float Result = (float)(-((TMtxVec)Tmp).Sum());
            return Result;
        }
        /// <summary>
        /// Weibull likelihood plus the two LikeCI standard errors.
        /// </summary>
        static internal float WeibullLike(TVec Pars, [In] float[] Con, [In] object[] PConst, ref float[] Sigma)
        {
            float Result = WeibullLike(Pars, Con, PConst);
            LikeCI(Pars, Con, PConst, TDistribution.dsWeibull, out Sigma);
            return Result;
        }
        /// <summary>
        /// Least-squares fit of YVals on a two-column Vandermonde matrix built from XVals. It
        /// returns the two coefficients in that matrix's column order, so XVals and YVals must have
        /// the same length.
        /// </summary>
        static internal float[] FitLine(TVec XVals, TVec YVals)
        {
            float[] Result = new float[2];
            TMtx Work;
            MtxVec.CreateIt(out Work);
            TVec B;
            MtxVec.CreateIt(out B);
            try {
                B.Size(2, false);
                Work.VanderMonde(2, XVals);
                Work.LQRSolve(YVals, B, null, TMtxOperation.opNone);
                Result[0] = ((TMtxVec)B).Values[0];
                Result[1] = ((TMtxVec)B).Values[1];
            } finally {
                MtxVec.FreeIt(ref B);
                MtxVec.FreeIt(ref Work);
            }

            return Result;
        }
        /// <summary>
        /// Index of the bin whose lower edge is at or below x, found by a linear guess and then
        /// bisection. Edges must ascend. x outside the edges gives -1, except that x equal to the
        /// last edge maps to the last bin. NumBins here is the count of edges.
        /// </summary>
        static internal int FindBin(float x, [In] float[] Edges, int NumBins)
        {
            int Result = -1;
            int iMin = 0;
            int iMax = NumBins - 1;
            if (x >= Edges[0] && x < Edges[NumBins - 1])
            {
                if (Edges[0] > -Math387.INF && Edges[NumBins - 1] < Math387.INF)
                {
                    // With finite outer edges the guess assumes evenly spaced edges. Example:
                    // edges 0, 1, 2, 3, 4 (NumBins 5) and x = 2.5 give 2.5·4/4 = 2.5, truncated to
                    // 2.
                    Result = (int)((double)(x - Edges[0]) * (NumBins - 1) / (Edges[NumBins - 1] - Edges[0]));
                }
                else
                {
                    // An infinite outer edge makes the linear guess meaningless, so the search
                    // starts from the middle index.
                    Result = (iMin + iMax) / 2;
                }

                // Bisection step: the lower bound moves up to the guess when x is at or past its
                // edge, the upper bound moves down when x is below it, and the next guess is their
                // midpoint. A guess that equals a bound which cannot move ends the search.
                while (Edges[iMin] != Result && iMin < iMax - 1)
                {
                    if (iMin != Result && x >= Edges[Result])
                    {
                        iMin = Result;
                    }
                    else
                    {
                        if (iMax != Result && x < Edges[Result])
                        {
                            iMax = Result;
                        }
                        else
                        {
                            break;
                        }
                    }

                    Result = (iMin + iMax) / 2;
                }

            }

            if (x == Edges[NumBins - 1])
            {
                Result = NumBins - 1;
            }

            int Result2 = Result;
            return Result2;
        }
        /// <summary>
        /// Counts each value of X into NN at the index FindBin returns. NN is only added to and
        /// never cleared, so counts build up across calls. NN must have an entry for every index
        /// returned, including the index of the last edge.
        /// </summary>
        static internal void IntHist([In] float[] X, [In] float[] Edges, ref float[] NN)
        {
            int dx, i;
            int NumBins = (Edges != null ? Edges.Length : 0);
            for (i = 0; i <= ((X != null ? X.Length : 0) - 1); i++)
            {
                dx = FindBin(X[i], Edges, NumBins);
                NN[dx] = (float)(NN[dx] + 1);
            }

        }
        /// <summary>
        /// The j-th weight 1/(j(j+1)): 0.5, 1/6, 1/12, and so on; these weights sum to 1.
        /// </summary>
        static internal float SeriesTerm(int j)
        {
            float Result = (float)(1.0f / ((float)(j * (j + 1))));
            return Result;
        }
        /// <summary>
        /// For the weighted sum Σ λ_j χ²₁ with λ_j = SeriesTerm(j), K is its cumulant generating
        /// function at t, −½Σ ln(1 − 2λ_j t). K1 is the first derivative, Σ λ_j/(1 − 2λ_j t), and
        /// K2 the second, 2Σ(λ_j/(1 − 2λ_j t))². The logs need 1 − 2λ_j t &gt; 0, so t must stay
        /// below 1. A NaN t gives NaN for all three.
        /// </summary>
        static internal void AndersonDarlingCumulants(float t, out float K, out float K1, out float K2)
        {
            if (Math387.IsNan(t))
            {
                K = Math387.NAN;
                K1 = Math387.NAN;
                K2 = Math387.NAN;
            }
            else
            {
                K = 0;
                K1 = 0;
                K2 = 0;
                int j = 1;
                do
                {
                    float KOld = K;
                    float K1Old = K1;
                    float K2Old = K2;
                    K = (float)(K + System.Ln((1 - 2 * (SeriesTerm(j) * t))));
                    K1 = (float)(K1 + SeriesTerm(j) / (1 - 2 * (SeriesTerm(j) * t)));
                    double Term = SeriesTerm(j) / (1.0 - 2.0 * SeriesTerm(j) * t);
                    K2 = (float)(K2 + Term * Term);
                    j++;
                    // Stops when all three sums change by less than 1e-5 relative, or after 50
                    // terms.
                    if (global::System.Math.Abs((KOld - K) / ((float)K)) < 0.00001f && global::System.Math.Abs((K1Old - K1) / ((float)K1)) < 0.00001f && global::System.Math.Abs((K2Old - K2) / ((float)K2)) < 0.00001f)
                    {
                        break;
                    }

                } while (!(j > 50));
                K = (float)(-0.5f * K);
                K2 = (float)(2.0f * K2);
            }

        }
        /// <summary>
        /// Turns an Anderson–Darling value AD into a lower-tail probability of the limiting
        /// distribution by a saddlepoint approximation. Newton steps solve K1(t) = AD using K2 as
        /// the slope. The tail formula Φ(w) − φ(w)(1/v − 1/w) is then applied. AD = 0 gives 0, and
        /// a NaN or infinite AD gives NaN.
        /// </summary>
        static internal void ADNormalPValue(double AD, out float P)
        {
            if (Math387.IsNanInf(AD))
            {
                P = Math387.NAN;
            }
            else
            {
                float tZero, Z, Z1, Z2, Zt, Zt1;
                int Iter = 0;
                if (AD != 0.0f)
                {
                    // Start value: AD = 0.5 gives t = 0 and AD = 2 gives 0.75. Larger AD moves t
                    // toward 1, where K is singular.
                    tZero = (float)(1.0f - (0.5f / ((float)AD)));
                }
                else
                {
                    P = 0;
                    return;
                }

                do
                {
                    Zt1 = tZero;
                    AndersonDarlingCumulants(tZero, out Z, out Z1, out Z2);
                    tZero = (float)(tZero - (Z1 - AD) / Z2);
                    Iter++;
                } while (!(global::System.Math.Abs((tZero - Zt1) / ((float)tZero)) < 0.00001f) && !(Iter > 100) );
                // v = t√K2 and w = sgn(t)√(2(t·AD − K)) are the saddlepoint quantities. pZ is
                // Φ(w), computed through erf, and fZ is φ(w).
                float V = (float)(tZero * System.Sqrt(Z2));
                Zt = (float)(Math387.Sgn(tZero) * System.Sqrt(2 * (tZero * AD - Z)));
                float fZ = (float)(System.Exp(-0.5f * ((float)(Zt * Zt))) / Math387.SQRT2PI);
                float pZ;
                float X = (float)(Zt / Math387.SQRT2);
                pZ = (float)(0.5f + 0.5f * Probabilities.Erf(X));
                P = (float)(pZ - fZ * (1.0f / V - 1.0f / Zt));
            }
        }
        /// <summary>
        /// Anderson–Darling normality test with the mean and standard deviation estimated from
        /// Data. Values are standardised and passed through the standard normal CDF. The sum pairs
        /// Values[i-1] with Values[n-i], which needs ascending order, and that holds only if Data
        /// is sorted. Returns the modified statistic, and Signif is its upper-tail p capped at 1.
        /// </summary>
        static internal float ADNormal(TVec Data, out float Signif, float Alpha)
        {
            int i;
            double A2 = 0;
            int n;
            float Result;
            TVec Z, F;
            MtxVec.CreateIt(out Z, out F);
            double UnmodA2;
            try {
                F.ZScore(Data);
                Probabilities.NormalCDF(F, 0, 1, (TDenseMtxVec)Z);
                n = ((TMtxVecBase)Z).Length;
                for (i = 1; i <= n; i++)
                {
                    A2 = A2 + ((1 - 2 * i)) * (System.Ln(((TMtxVec)Z).Values[i - 1]) + System.Ln(1.0f - ((TMtxVec)Z).Values[n - i]));
                }

                A2 = A2 / n - n;
                // Small-sample correction 1 + 0.75/n + 2.25/n²; example: n = 20 gives 1.043125.
                UnmodA2 = A2 * (1f + 0.75f / n + 2.25f / (n * n));
                ADNormalPValue(UnmodA2, out Signif);
                // ADNormalPValue gives the lower tail, so one minus it is the upper-tail p.
                Signif = Math387.Min(1, (float)(1.0f - Signif));
            } finally {
                MtxVec.FreeIt(ref Z, ref F);
            }

            Result = (float)UnmodA2;
            return Result;
        }
        /// <summary>
        /// Anderson–Darling statistic against Weibull with scale a and shape b, modified by (1 +
        /// 0.2/√n). Data must be sorted ascending. Signif is the upper-tail p of Stephens' table for
        /// the extreme-value (Weibull) case with both parameters estimated, through the logistic
        /// approximation 1/(1 + exp(-0.1 + 1.24 ln A + 4.48 A)) of the modified statistic A.
        /// </summary>
        static internal float ADWeibull(TVec Data, float a, float b, out float Signif, float Alpha)
        {
            float Z2 = 0;
            int j;
            int n = ((TMtxVecBase)Data).Length;
            float Result;
            TVec Z;
            MtxVec.CreateIt(out Z);
            float SZt;
            try {
                ((TMtxVec)Z).Copy((TMtxVec)Data);
                ((TMtxVec)Z).Mul((float)(1.0f / a));
                ((TMtxVec)Z).Power(b);
                for (j = 1; j <= n; j++)
                {
                    // With Z = (x/a)^b the Weibull CDF is 1 − exp(−Z). So the first log is ln F of
                    // the j-th point, and −Z of the (n+1−j)-th point is ln(1 − F). The loop sums
                    // −(2j−1)[ln F_j + ln(1 − F_{n+1−j})].
                    Z2 = (float)(Z2 + ((1 - 2 * j)) * (System.Ln((1 - System.Exp(-((TMtxVec)Z).Values[j - 1]))) - ((TMtxVec)Z).Values[n - j]));
                }

                Z2 = (float)(Z2 / n - n);
                SZt = (float)((1.0f + 0.2f / System.Sqrt(n)) * Z2);
                Signif = (float)(1.0 / (1.0 + System.Exp(-0.1 + 1.24 * System.Ln(SZt) + 4.48 * SZt)));
            } finally {
                MtxVec.FreeIt(ref Z);
            }

            Result = SZt;
            return Result;
        }
        /// <summary>
        /// Upper-tail p of the exponential Anderson–Darling test (scale estimated by the mean) for AD,
        /// the statistic ADWeibull returns with shape 1. Stephens' exponential table is for A2 (1 +
        /// 0.6/n); its piecewise approximation in A is used, held at A = 10, where the last quadratic
        /// turns back up.
        /// </summary>
        static internal float ADExpPValue(float AD, int n)
        {
            // Undoes the Weibull modification and applies the exponential one. Example: n = 25 and
            // AD = 1 give 1/1.04 × 1.024 ≈ 0.985. That takes the last branch: exp(0.731 − 2.963 +
            // 0.145) ≈ 0.124.
            double A = global::System.Math.Min(10, AD / (1 + 0.2 / System.Sqrt(n)) * (1 + 0.6 / n));
            if (A < 0.26) return (float)(1 - System.Exp(-12.2204 + 67.459 * A - 110.3 * A * A));
            if (A < 0.51) return (float)(1 - System.Exp(-6.1327 + 20.218 * A - 18.663 * A * A));
            if (A < 0.95) return (float)System.Exp(0.9209 - 3.353 * A + 0.3 * A * A);
            return (float)System.Exp(0.731 - 3.009 * A + 0.15 * A * A);
        }
    }
}
