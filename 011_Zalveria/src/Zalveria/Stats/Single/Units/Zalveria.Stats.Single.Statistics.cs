using Borland.Delphi.Units;
using Zalveria.Math.Single;
using System;
using System.Runtime.InteropServices;
using MtxVec = Zalveria.Math.Single.Units.MtxVec;
using Validation = Zalveria.Math.Single.Units.Validation;
using Probab = Zalveria.Math.Single.Units.Probabilities;

namespace Zalveria.Stats.Single.Units
{
    using Math = Zalveria.Math.Single.Units.Math387;
    public sealed partial class Statistics
    {

        /// <summary>Replaces each element of vector <paramref name="Data" /> by its rank.(tied values will receive the average  rank)
        /// </summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input vector</param>
        /// <param name="rks"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [InOut] Vector of ranks</param>
        /// <param name="Adjustment">
        /// Single. [Out] Adjustment = &#8721;(t^3-t), where Tj=Number of Ties in group j
        /// </param>
        public static void TiedRanks(TVec Data, TVec rks, out float Adjustment)
        {
            // Holds the state shared with the tie helper bl: the sort permutation, the rank output
            // buffer, the current tie-group length and the running sum of positions in that group.
            RankState rankState = new RankState(); // nested function record

            int i;
            int lastIndex;
            float[] Dt = null;

            Adjustment = 0;
            if (Data.Length > 0)
            {
                TVec DataT;
                MtxVec.CreateIt(out DataT, out rankState.IndVec);
                try
                {
                    DataT.Copy(Data);
                    // Sorting fills IndVec with the original index of each sorted element, so a
                    // rank found at sorted position i is written back to
                    // SRanks[IndVec.IValues[i]], the element's original slot.
                    DataT.SortAscend(rankState.IndVec);
                    // rks takes the length of the permutation, so on return it has the same length
                    // as Data.
                    rks.Size(rankState.IndVec);
                    MtxVec.Enlist(DataT, ref Dt);
                    MtxVec.Enlist(rks, ref rankState.SRanks);
                    // RankIndex counts the elements in the current run of equal values and
                    // SumRanks adds up their 1-based positions. Both start at the first sorted
                    // element, which has position 1.
                    rankState.RankIndex = 1;
                    rankState.SumRanks = 1;
                    Adjustment = 0;
                    i = 0;
                    // The loop compares each element with its successor, so it stops at the second
                    // to last index. With a single element the loop never runs and only the
                    // closing branch after it assigns rank 1.
                    lastIndex = DataT.Length - 2;
                    if (lastIndex >= i) do
                    {
                        // Exact float equality decides ties. Values that differ only by rounding
                        // count as distinct and get separate ranks.
                        if (Dt[i] == Dt[i + 1])
                        {
                            rankState.RankIndex = rankState.RankIndex + 1;
                            // Element i+1 joins the group, and its 1-based position is i+2. For
                            // sorted data 4,7,7,7 the group 7,7,7 ends with RankIndex 3 and
                            // SumRanks 2+3+4 = 9, so each of the three gets the average rank 3.
                            rankState.SumRanks = rankState.SumRanks + (i + 2);
                        }
                        else { if (rankState.RankIndex > 1)
                            {
                                // A tie group just ended at sorted index i. It started at i -
                                // RankIndex + 1, and bl handles that whole index span, which
                                // covers giving the group its ranks and adding to Adjustment.
                                bl(ref Adjustment, ref rankState, i - rankState.RankIndex + 1, i);
                                rankState.RankIndex = 1;
                                // The next group starts at element i+1, whose 1-based position is
                                // i+2.
                                rankState.SumRanks = i + 2;
                            }
                            else
                            {
                                rankState.SumRanks = i + 2;
                                // A group of one takes its own 1-based position as its rank and
                                // adds nothing to Adjustment.
                                rankState.SRanks[rankState.IndVec.IValues[i]] = i + 1;
                            } }
                    } while (i++ != lastIndex);
                    // The last group never sees an unequal successor inside the loop, so it is
                    // closed here. Without this step the final element or tie group would keep no
                    // rank.
                    if (rankState.RankIndex > 1)
                    {
                        bl(ref Adjustment, ref rankState, Data.Length - rankState.RankIndex, Data.Length - 1);
                    } else rankState.SRanks[rankState.IndVec.IValues[(int)(DataT.Length - 1)]] = DataT.Length;
                }
                finally
                {
                    // The enlisted buffers must be released in every case, including when an
                    // exception occurs. Releasing rks's buffer through DismissIt(rks, ...) is what
                    // ties the ranks written into SRanks back to the rks vector.
                    MtxVec.DismissIt(ref Dt);
                    MtxVec.DismissIt(rks, ref rankState.SRanks);
                    MtxVec.FreeIt(ref DataT, ref rankState.IndVec);
                }
            }
        }

        /// <summary>Replaces each element of vector <paramref name="Data" /> by its rank.
        /// </summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input vector</param>
        /// <param name="rks"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [Out] Vector of ranks</param>
        public static void Ranks(TVec Data, TVec rks)
        {
            TVec I;
            MtxVec.CreateIt(out I);
            try
            {
                // SortAscend sorts Data itself, so the caller's vector comes back in ascending
                // order and is not left in its original order.
                Data.SortAscend(I);
                // Each element's rank is its 1-based position in the sorted order, written back
                // through the sort permutation. Tied values get distinct consecutive ranks in the
                // order the sort leaves them, not an average. TiedRanks is the version that
                // averages ties.
                rks.Size(I);
                for (int i = 0; i < I.Length; i++) rks.Values[I.IValues[i]] = i + 1;
            }
            finally
            {
                MtxVec.FreeIt(ref I);
            }
        }

        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Match(Data, TFloat.STAT_EPSILON) -&gt;(Data &gt; 0), CVec (Data)</param>
        /// <returns>Single. Geometric Mean</returns>
        public static float MeanG(TVec Data)
        {
            float Result = Math.NAN;
            if (Data.Complex) 
                Math.ERaise("MeanGData.Complex = true");
            try
            {
                TVec ltmp;
                MtxVec.CreateIt(out ltmp);
                try
                {
                    // The mean of the logarithms is exponentiated, which means exp(Σ ln x / n).
                    // For 2 and 8 this gives exp((ln 2 + ln 8)/2) = 4. Any value that is zero or
                    // negative makes the logarithm fail or go non-finite.
                    Result = (float)System.Math.Exp(ltmp.Ln(Data).Sum() / Data.Length);
                }
                finally
                {
                    MtxVec.FreeIt(ref ltmp);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                // Every failure is re-raised with a "MeanG : " prefix, so callers see one kind of
                // error whatever its source.
                Math.ERaise("MeanG : " + e.Message);
            }
            return Result;
        }

        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] CVec (Data)</param>
        /// <returns>Single. Harmonic Mean</returns>
        public static float MeanH(TVec Data)
        {
            float Result = Math.NAN;
            if (Data.Complex) 
                Math.ERaise("MeanHData.Complex = true");
            try
            {
                TVec ltmp;
                MtxVec.CreateIt(out ltmp);
                try
                {
                    ltmp.Inv(Data);
                    Result = ltmp.Mean();
                    // The harmonic mean is the reciprocal of the mean of the reciprocals. For 1, 2
                    // and 4 the reciprocals average 1.75/3 ≈ 0.583, which gives about 1.714. A
                    // zero element makes its reciprocal infinite.
                    Result = (float)(1 / Result);
                }
                finally
                {
                    MtxVec.FreeIt(ref ltmp);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("MeanH : " + e.Message);
            }
            return Result;

        }

        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input data</param>
        /// <param name="alpha">
        /// Single. [In] (Default to 0.05) 
        /// <para>
        /// alpha value used to define the trimmed mean confidence interval
        /// </para>
        /// <br />
        /// Valid range: 0.0 to 1.0
        /// </param>
        /// <returns>Single. Trimmed Mean</returns>
        public static float MeanT(TVec Data, [Optional, DefaultParameterValue(0.05f)] float alpha)
        {
            int j;
            int lastIndex;

            float P2, P97;
            float Result = Math.NAN;
            if (Data.Complex) 
                Math.ERaise("MeanTData.Complex = true");
            // Alpha must lie in [0, 1). An alpha of 0 keeps the full range from the 0th to the
            // 100th percentile, so nothing is trimmed.
            if (alpha >= 1 || alpha < 0) 
                Math.ERaise("MeanT(Percent >= 100) or (Percent < 0)");
            try
            {
                int i = Data.Length;
                // Half of alpha is cut from each tail. With alpha 0.05 the values kept lie between
                // the 2.5th and 97.5th percentiles, which is why the names P2 and P97 are used.
                P2 = Percentile(Data, (float)(0.5 * alpha));
                P97 = Percentile(Data, (float)(1 - alpha * 0.5));
                TVec Indx, V;
                MtxVec.CreateIt(out Indx, out V);
                // Indx is a 0/1 mask over Data. Its sum is the count of values kept and is used as
                // the divisor, so trimming is by value range and not by a fixed number of
                // elements.
                Indx.Size(i, false);
                try
                {
                    j = 0;
                    lastIndex = i - 1;
                    if (lastIndex >= j) do
                    {
                        // Both bounds are inclusive, so values equal to a cut-off percentile are
                        // kept. With many ties more than the nominal share may remain.
                        if (Data.Values[j] >= P2 && Data.Values[j] <= P97)

                            Indx.Values[j] = 1;
                        else Indx.Values[j] = 0;
                    } while (j++ != lastIndex);
                    V.Mul(Data, Indx);
                    // Masked-out values become 0 in V. Dividing by the kept count rather than
                    // Data.Length gives the mean of the values inside the range.
                    Result = (float)(V.Sum() / Indx.Sum());
                }
                finally
                {
                    MtxVec.FreeIt(ref Indx, ref V);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("MeanT : " + e.Message);
            }
            return Result;
        }

        /// <param name="Src"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Specifies input data</param>
        /// <returns>Single. Mode of a frequency distribution is the most frequently occurring number</returns>
        public static float Mode(TVec Src) 
        {
            float Result = Math.NAN;
            if (Src.Complex) 
            Math.ERaise("ModeComplex = true");
            try
            {
                // Len is the full length, so the mode is taken over the whole vector.
                Result = Mode(Src, 0, Src.Length);
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("Mode : " + e.Message);
            }
            return Result;
        }

        /// <summary>Calculates the Mode of a Frequency Distribution. The mode is the most frequently occurring number.
        /// </summary>
        /// <param name="Src"><see cref="Zalveria.Math.Single.TMtxVec">TMtxVec</see>. [In] Specifies input data</param>
        /// <param name="SrcIndex">Int32. [In] Specifies first element in source to compute on</param>
        /// <param name="Len">
        /// Int32. [In] Specifies number of elements to compute (-1 means to end of vector)
        /// </param>
        /// <returns>Single. Mode</returns>
        public static float Mode(TVec Src, int SrcIndex, int Len)
        {
            float Result = Math.NAN;
            if (Src.Complex) 
            Math.ERaise("ModeComplex = true");
            try
            {
                TVec vUnique, vCounts;
                MtxVec.CreateIt(out vUnique, out vCounts);
                float m2 = 0;
                int im2 = 0;
                try
                {
                    // The subrange changes Src itself until it is reset. Unique and the counts
                    // below see only elements SrcIndex to SrcIndex+Len-1.
                    Src.SetSubRange(SrcIndex, Len);
                    Unique(Src, vUnique, vCounts);
                    vCounts.Max(ref m2, ref im2);
                    // When every value occurs only once there is no mode and the result stays NaN.
                    // Ties for the highest count return the unique value at the index Max reports.
                    if (m2 != 1) 
                        Result = vUnique.Values[im2];
                    // Restore full range on the vector
                    Src.SetSubRange();
                }
                finally
                {
                    MtxVec.FreeIt(ref vUnique, ref vCounts);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("Mode : " + e.Message);
            }
            return Result;

        }

        /// <summary>Computes the average of the products of the deviations (of each data point from the mean) raised oraOrder(the deviation from the mean)
        /// </summary>
        /// <param name="X"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In]  Data expected to have a Gaussian or Normal distribution</param>
        /// <param name="AMean">
        /// Single. [In] Arithmetic average, the sum of the values divided by their count
        /// </param>
        /// <param name="AOrder">
        /// Int32. [In]  Order of the moment to return, input value should be &gt;1, if AOrder = 2 then return variance,AOrder = 3 then return skewnessAOrder = 4return kurtosis
        /// </param>
        /// <returns>
        /// Single.[Out] Is the average of the products of the deviations (of each data point from the mean) raised oraOrder(the deviation from the mean)
        /// </returns>
        public static float Moment(TVec X, float AMean, [In] int AOrder)
        {
            float Result = Math.NAN;
            if (X.Complex) 
            Math.ERaise("Moment : X.Complex = true");
            // Orders 0 and 1 return 0 without touching the data. The first central moment is
            // always zero.
            if (AOrder <= 1) 
                Result = 0;
            else
            try
            {
                TVec v;
                MtxVec.CreateIt(out v);
                try
                {
                    // Normalize with a divisor of 1 only subtracts AMean. The result is the mean
                    // of (x - AMean)^AOrder, a raw central moment that is not standardized, so
                    // order 3 or 4 is not divided by a power of the standard deviation.
                    v.Normalize(X, AMean, 1f);
                    v.IntPower(AOrder);
                    Result = v.Mean();
                }
                finally
                {
                    MtxVec.FreeIt(ref v);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("Moment : " + e.Message);
            }
            return Result;
        }

        /// <summary>Calculates the cumulative distribution frequency with the function Histogram
        /// </summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input vector</param>
        /// <param name="NumBins">
        /// Int32. [In] Number of bins in histogram.
        /// </param>
        /// <param name="CenterBins">
        /// Boolean. [In] Input Center Bins(Default to false)
        /// </param>
        public static void CumulativeHist(TVec Data, [In] int NumBins, TVec Results, TVec Bins, [Optional, DefaultParameterValue(false)] bool CenterBins)
        {
            Histogram(Data, NumBins, Results, Bins, CenterBins);
            float Sum = Results.Sum();
            Results.CumSum(0, -1);
            // Counts are cumulated and then scaled by the total, so the last bin reaches 1. For
            // counts 2,3,5 the result is 0.2, 0.5, 1.0. With an empty histogram Sum is 0 and the
            // scaling gives non-finite values.
            Results.Mul((float)(1 / Sum));
        }

        /// <summary>Calculates the cumulative distribution frequency withfunction Histogram() using the Bins vector as Input for the Histogram
        /// </summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input vector</param>
        /// <param name="Bins"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Input vector</param>
        /// <param name="Results">
        /// <see cref="Zalveria.Math.Single.TVec">TVec</see>. [InOut] Output vector. Split Bins endpoints evenly into bins
        /// </param>
        public static void CumulativeHist(TVec Data, TVec Bins, TVec Results)
        {
            Histogram(Data, Bins, Results);
            float Sum = Results.Sum();
            Results.CumSum(0, -1);
            Results.Mul((float)(1 / Sum));
        }

        /// <summary>Compute pctMethodN and pctMethodNPlus percentile
        /// </summary>
        /// <param name="X"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Data array</param>
        /// <param name="P">
        /// Single. [In] Percentile in the range[0.0 .. 1.0]
        /// </param>
        /// <param name="Method">
        /// <see cref="Zalveria.Stats.Single.TPercentileMethod">TPercentileMethod</see>. [In] (Default to pctMethodNPlus) 
        /// <para>
        /// Percentile method to use: - <see cref="Zalveria.Stats.Single.TPercentileMethod.pctMethodN">pctMethodN</see>: No Interpolation- <see cref="Zalveria.Stats.Single.TPercentileMethod.pctMethodNPlus">pctMethodNPlus</see>: Linear Interpolation
        /// </para>
        /// </param>
        /// <returns>Single. Value of the data below which randomly selected observation in the group falls</returns>
        public static float Percentile(TVec X, float P, [Optional, DefaultParameterValue(TPercentileMethod.pctMethodNPlus)] TPercentileMethod Method) 
        {
            TVec ltmp;
            float Result = 0;

            if (X.Complex) 
                Math.ERaise("Percentile: X.Complex");

            if (P < 0 || P > 1)
                Math.ERaise("Percentile:(p<0) or (p>1)");
            try
            {
                ltmp = new TVec();
                // A copy is sorted, so the caller's vector keeps its order. This differs from
                // Ranks, which sorts its input in place.
                ltmp.Copy(X);
                ltmp.SortAscend();
                try
                {
                    // IntPercentile expects data that is already sorted ascending. That is the
                    // reason for sorting here and in the array overload.
                    Result = IntPercentile(ltmp, P, Method);
                }
                finally
                {
                    Borland.Delphi.TObjectHelper.Free(ltmp);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("Percentile : " + e.Message);
            }
            return Result;
        }

        /// <param name="X"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Sample</param>
        /// <param name="P">
        /// Single[]. [In] A set of percentiles, in the range [0..1]
        /// </param>
        /// <param name="Percentiles">
        /// Single[]. [Out] An array of values below which randomly selected observation in the group falls
        /// </param>
        /// <param name="Method">
        /// <see cref="Zalveria.Stats.Single.TPercentileMethod">TPercentileMethod</see>. [In] (Default to pctMethodNPlus) 
        /// <para>Percentile method to use:</para>
        /// <br />
        /// - <see cref="Zalveria.Stats.Single.TPercentileMethod.pctMethodN">pctMethodN</see>: No Interpolation
        /// <br />
        /// - <see cref="Zalveria.Stats.Single.TPercentileMethod.pctMethodNPlus">pctMethodNPlus</see>: Linear Interpolation
        /// </param>
        public static void Percentile(TVec X, float[] P, out float[] Percentiles, [Optional, DefaultParameterValue(TPercentileMethod.pctMethodNPlus)] TPercentileMethod Method)
        {
            // The cloned P is read-only here, so the caller's array is not affected by anything
            // done with it.
            if (P != null)
                P = (float[])P.Clone();
            int i;
            int lastIndex;
            // This check is meant to reject a P array with fewer than two entries. It casts length
            // minus one to byte, which wraps modulo 256, so lengths such as 257 are also rejected.
            if ((byte)((P != null ? P.Length : 0) - 1 - 0) <= (uint)0) 
                Math.ERaise("Percentile: High(P)-Low(P)<=0");
            Percentiles = new float[P != null ? P.Length : 0];
            if (X.Complex) 
                Math.ERaise("Percentile: X.Complex");
            try
            {
                TVec P1;
                P1 = new TVec();
                P1.Copy(X);
                // The data is sorted once and shared by all requested percentiles, which avoids
                // one sort per entry of P.
                P1.SortAscend();
                try
                {
                    i = 0;
                    lastIndex = (P != null ? P.Length : 0) - 1;
                    if (lastIndex >= i) do
                    {
                        Percentiles[i] = IntPercentile(P1, P[i], Method);
                    } while (i++ != lastIndex);
                }
                finally
                {
                    Borland.Delphi.TObjectHelper.Free(P1);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("Percentile : " + e.Message);
            }
        }

        /// <summary>Compute a vector containing range for each row
        /// </summary>
        /// <param name="Src"><see cref="Zalveria.Math.Single.TMtx">TMtx</see>. [In] Source sample</param>
        /// <param name="Result"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [Out] A vector containing range for each row</param>
        public static void RangeRows(TMtx Src, TVec Result)
        {
            int i, complexStop, realStop;
            try
            {
                TVec vTmp;
                MtxVec.CreateIt(out vTmp);
                try
                {
                    // The result takes the source's complex flag. Complex rows give the complex
                    // difference of Maxc and Minc.
                    Result.Size(Src.Rows, Src.Complex);
                    if (Result.Complex)
                    {
                        i = 0;
                        complexStop = Src.Rows - 1;
                        if (complexStop >= i) do
                        {
                            vTmp.GetRow(Src, i);
                            Result.CValues[i] = Math.CSub(vTmp.Maxc(), vTmp.Minc());
                        } while (i++ != complexStop);
                    }

                    else
                    {
                        i = 0;
                        realStop = Src.Rows - 1;
                        if (realStop >= i) do
                        {
                            vTmp.GetRow(Src, i);
                            // The range of each row is its maximum minus its minimum, computed on
                            // a copy of that row.
                            Result.Values[i] = vTmp.Max() - vTmp.Min();
                        } while (i++ != realStop);
                    }
                }
                finally
                {
                    MtxVec.FreeIt(ref vTmp);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("RangeRows : " + e.Message);
            }
        }

        /// <summary>Compute a vector containing range for each column
        /// </summary>
        /// <param name="Src"><see cref="Zalveria.Math.Single.TMtx">TMtx</see>. [In] Source data</param>
        /// <param name="Result"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [Out] A vector containing range for each column</param>
        public static void RangeCols(TMtx Src, TVec Result)
        {
            int i,
               complexStop,
               realStop;
            try
            {
                {
                    TVec vTmp;
                    MtxVec.CreateIt(out vTmp);
                    try
                    {
                        // There is one result entry per column, and it is complex exactly when Src
                        // is complex.
                        Result.Size(Src.Cols, Src.Complex);
                        if (Result.Complex)
                        {
                            i = 0;
                            complexStop = Src.Cols - 1;
                            if (complexStop >= i) do
                            {
                                vTmp.GetCol(Src, i);
                                Result.CValues[i] = Math.CSub(vTmp.Maxc(), vTmp.Minc());
                            } while (i++ != complexStop);
                        }

                        else
                        {
                            i = 0;
                            realStop = Src.Cols - 1;
                            if (realStop >= i) do
                            {
                                vTmp.GetCol(Src, i);
                                Result.Values[i] = vTmp.Max() - vTmp.Min();
                            } while (i++ != realStop);
                        }
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref vTmp);
                    }
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("RangeCols : " + e.Message);
            }
        }

        /// <summary>Computes the coefficient of rank correlation (Spearman's rho) and performs a non-parametric hypothesis test for the significance of this correlation. 
        /// <para>
        /// Return values are: 
        /// </para>
        /// - Rs: Coefficient of rank correlation (Spearman's rho)
        /// <br />
        /// - hRes: Test result
        /// <br />
        /// - Signif: significance probability
        /// <br />
        /// - ConfInt: Confidence interval for Rs
        /// </summary>
        /// <param name="X"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In . Sample One</param>
        /// <param name="Y"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In . Sample Two</param>
        /// <param name="Rs">
        /// Single. [Out . Coefficient of rank correlation (Spearman's rho)
        /// </param>
        /// <param name="hRes"><see cref="Zalveria.Stats.Single.THypothesisResult">THypothesisResult</see>. [Out . Test Result</param>
        /// <param name="Signif">
        /// Single. [Out . Significance Probability
        /// </param>
        /// <param name="ConfInt">
        /// Single[]. [Out . Confidence Interval for Rs
        /// </param>
        /// <param name="hType">
        /// <see cref="Zalveria.Stats.Single.THypothesisType">THypothesisType</see>. [In] (Default to htTwoTailed) . Hypothesis Type
        /// </param>
        /// <param name="Alpha">
        /// Single. [In] (Default to 0.05) . Significance level for the confidence interval
        /// <br />
        /// Valid range: 0.0 to 1.0
        /// </param>
        public static void SpearmanRankCorr(TVec X, TVec Y, out float Rs, out THypothesisResult hRes, out float Signif, out float[] ConfInt, [Optional, DefaultParameterValue(THypothesisType.htTwoTailed)] THypothesisType hType, [Optional, DefaultParameterValue(0.05f)] float Alpha)
        {
            int N;
            float rxy, rx, ry;

            TVec TRX, TRY, D;
            // The temporaries are created before the argument checks. If a check raises here, the
            // finally block that frees them has not yet been entered.
            MtxVec.CreateIt(out TRX, out TRY, out D);
            if (X.Complex || Y.Complex) 
                Math.ERaise("SpearmanRankCorr: (X.Complex) or (Y.Complex)");
            if (X.Length != Y.Length)
                Math.ERaise("SpearmanRankCorr: X.Length <> Y.Length");
               try
                {
                N = X.Length;

                // Tied ranks give each vector an average-rank vector along with its tie sum
                // Σ(t³-t). That sum corrects the sums of squares below.
                TiedRanks(X, TRX, out float Adjustment);
                TiedRanks(Y, TRY, out float Adjustment2);

                D.Sub(TRX, TRY);
                float d2 = D.SumOfSquares();

                // NN = (N³-N)/3, which is twice the (N³-N)/6 term of the rank formula. For N = 5
                // this gives 40.
                float NN = (float)((Math.IntPower(N, 3) - N) / 3.0);

                rx = (float)((NN - (Adjustment + Adjustment2) / 3.0) / 2.0);
                // Here ry is the product of both tie-corrected rank spreads, divided by N-1, under
                // a square root. Line 611 multiplies it back by sqrt(N-1). With no ties and N = 5
                // the denominator becomes 20, and Rs = 1 - 6Σd²/(N³-N).
                ry = (float)(Borland.Delphi.Units.System.Sqrt((NN / 2.0 - Adjustment / 3.0) * (NN / 2.0 - Adjustment2 / 3.0) / (N - 1)));

                Rs = (float)((rx - d2) / (Borland.Delphi.Units.System.Sqrt(N - 1) * ry));

                // The statistic t = Rs·sqrt((N-2)/(1-Rs²)) follows Student t with N-2 degrees of
                // freedom. When |Rs| = 1 the divisor is zero and Signif turns non-finite, which
                // gives hrNan.
                double tmp = Borland.Delphi.Units.System.Sqrt((double)(N - 2) / (1.0 - (double)Rs * Rs));
                double Z = Rs * tmp;

                Signif = Probab.StudentCDF((float)Z, N - 2);
                if (hType == THypothesisType.htTwoTailed)
                    Signif = (float)(2 * Math.Min(Signif, 1 - Signif));
                else if (hType == THypothesisType.htRightTailed)
                    Signif = 1 - Signif;

                // This is the Fisher z transform, atanh(Rs). It is undefined at Rs = ±1.
                rxy = (float)(Borland.Delphi.Units.System.Ln((1 + Rs) / (1 - Rs)) / 2.0);
                // ry is reused here as the half-width in z space, z_{1-alpha/2}/sqrt(N-3), because
                // ErfInv(1-Alpha)·√2 is the normal quantile at 1-Alpha/2. N must be greater than 3.
                ry = (float)(Math.SQRT2 * Probab.ErfInv((float)(1 - Alpha)) / Borland.Delphi.Units.System.Sqrt(N - 3));

                ConfInt = new float[2];
                // Transforming back with tanh keeps both bounds inside (-1, 1).
                ConfInt[0] = Math.Tanh(rxy - ry);
                ConfInt[1] = Math.Tanh(rxy + ry);
                hRes = THypothesisResult.hrNotReject;

                if (Math.IsNanInf(Signif))

                    hRes = THypothesisResult.hrNan;
                else if (Signif <= Alpha)
                    hRes = THypothesisResult.hrReject;
            }
            finally
            {
                MtxVec.FreeIt(ref TRX, ref TRY, ref D);
            }
        }

        /// <summary>This function performs a one-sample Sign Test against Median. This tests the null hypothesis on a single set of paired observations, specifically if in the population represented by the sample, the probability of getting "+" difference equals that of getting a "-" difference. 
        /// <para>
        /// Return values are: 
        /// </para>
        /// - Avg(signs) the weighted "average" of differences
        /// <br />
        /// - hRes: Test result
        /// <br />
        /// - Signif: significance probability
        /// <br />
        /// - ConfInt the confidence interval for the true "average" of differences
        /// </summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In]  Sample</param>
        /// <param name="Median">
        /// Single. [In] A value given for comparison with sample median
        /// </param>
        /// <param name="hRes"><see cref="Zalveria.Stats.Single.THypothesisResult">THypothesisResult</see>. [Out]  Test result</param>
        /// <param name="Signif">
        /// Single. [Out]  Significance probability
        /// </param>
        /// <param name="ConfInt">
        /// Single[]. [Out] Confidence intervals
        /// </param>
        /// <param name="hType">
        /// <see cref="Zalveria.Stats.Single.THypothesisType">THypothesisType</see>. [In] (Default to htTwoTailed)  Hypothesis Type
        /// </param>
        /// <param name="Alpha">
        /// Single. [In] (Default to 0.05)  Significance level
        /// <br />
        /// Valid range: 0.0 to 1.0
        /// </param>
        /// <returns>
        /// Single. Avg - the weighted "average" of differences as defined above
        /// </returns>
        public static float SignTest(TVec Data,
                                     float Median,
                                     out THypothesisResult hRes,
                                     out float Signif,
                                     out float[] ConfInt,
                                     [Optional, DefaultParameterValue(THypothesisType.htTwoTailed)] THypothesisType hType,
                                     [Optional, DefaultParameterValue(0.05f)] float Alpha)
        {
            int lastIndex;
            int signTestSign;
            int signTestZeros;
            int i;
            int k;
            float zarg;
            float Avg = Math.NAN;
            hRes = THypothesisResult.hrNan;
            Signif = Math.NAN;
            ConfInt = new float[] { Math.NAN, Math.NAN };
            if (Data.Complex) 
                Math.ERaise("SignTest: Data.Complex := true");
            if (Alpha <= 0 || Alpha >= 1)
                Math.ERaise("SignTest :(alpha<=0) or (alpha>=1)");
            try
            {
                TVec I;
                float[] Da = null;
                MtxVec.CreateIt(out I);
                try
                {
                    k = Data.Length;
                    signTestSign = 0;
                    // Data minus Median gives each difference. Only its sign is used.
                    I.Normalize(Data, Median, 1f);
                    MtxVec.Enlist(I, ref Da);
                    try
                    {
                        i = 0;
                        lastIndex = Data.Length - 1;
                        if (lastIndex >= i) do
                        {
                            // Positive differences are counted. Zero differences lower the
                            // effective sample size k, so values equal to Median take no part in
                            // the test.
                            if (Da[i] > 0) signTestSign++;

                            else if (Da[i] == 0)
                                k--;
                        } while (i++ != lastIndex);
                    }
                    finally
                    {
                        MtxVec.DismissIt(ref Da);
                    }
                    // After zeros are removed, this is the count of negative differences, despite
                    // the name.
                    signTestZeros = k - signTestSign;
                    zarg = (float)Math.Min(signTestZeros, signTestSign);
                    // The returned Avg is the smaller of the negative and positive counts. It is
                    // not an average of the data.
                    Avg = zarg;
                    // Below 20 nonzero differences the exact binomial distribution is used. From
                    // 20 on the normal approximation takes over.
                    if (k < 20)
                    // M < 20 : subroutine in exact form and confidence interval does not exist
                    {
                        // The probability of at most signTestSign positives when k fair signs are
                        // drawn.
                        Signif = Probab.BinomCDF(signTestSign, k, 0.5f);
                        // The upper tail includes the observed count: P(S >= signTestSign).
                        if (hType == THypothesisType.htRightTailed)
                            Signif = 1 - Probab.BinomCDF(signTestSign - 1, k, 0.5f);

                        else if (hType == THypothesisType.htTwoTailed) Signif = 2 * Probab.BinomCDF((int)System.Math.Round((double)zarg), k, 0.5f);
                    }
                    else if (hType != THypothesisType.htTwoTailed)
                    {
                        // The normal approximation (2S - k)/sqrt(k) has no continuity correction
                        // here, only in the two-tailed branch.
                        zarg = (float)((2 * signTestSign - k) / Borland.Delphi.Units.System.Sqrt(k));
                        Signif = Probab.NormalCDF(zarg, 0f, 1f);
                        if (hType == THypothesisType.htRightTailed)
                            Signif = 1 - Signif;
                    }
                    else
                    //whith continuity correction
                    {
                        // The difference is shrunk by one unit toward zero as a continuity
                        // correction, and its magnitude is made negative so one tail can be
                        // doubled. For 15 positives and 5 negatives this gives -(10-1)/sqrt(20) ≈
                        // -2.01.
                        zarg = (float)(-System.Math.Abs(signTestSign - signTestZeros - Math.Sgn(signTestSign - signTestZeros)) / Borland.Delphi.Units.System.Sqrt(k));
                        Signif = 2 * Probab.NormalCDF(zarg, 0f, 1f);
                    }
                    // Doubling the tail can give a value over 1, and a probability cannot exceed
                    // 1.
                    if (Signif > 1) Signif = 1;
                    hRes = THypothesisResult.hrNotReject;
                    if (Math.IsNanInf(Signif) || Math.IsNanInf(Avg))
                        hRes = THypothesisResult.hrNan;

                    else if (Signif <= Alpha) 
                        hRes = THypothesisResult.hrReject;
                }
                finally
                {
                    MtxVec.FreeIt(ref I);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("SignTest : " + e.Message);
            }
            return Avg;
        }

        /// <summary>This function performs a two-sample Sign Test - This tests the null hypothesis on two paired observations, specifically if in the population represented by the sample, the probability of getting "+" difference equals that of getting a "-" difference, regardless of their sizes. 
        /// <para>
        /// Return values are: 
        /// </para>
        /// - Avg the weighted "average" of differences
        /// <br />
        /// - hRes: Test result
        /// <br />
        /// - Signif: significance probability
        /// <br />
        /// - ConfInt the confidence interval for the true "average" of differences
        /// </summary>
        /// <param name="Data1"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Sample1(real)</param>
        /// <param name="Data2"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In] Sample2(real)</param>
        /// <param name="hRes"><see cref="Zalveria.Stats.Single.THypothesisResult">THypothesisResult</see>. [Out] Test result</param>
        /// <param name="Signif">
        /// Single. [Out] Significance probability
        /// </param>
        /// <param name="ConfInt">
        /// Single[]. [Out] Confidence interval
        /// </param>
        /// <param name="hType">
        /// <see cref="Zalveria.Stats.Single.THypothesisType">THypothesisType</see>. [In] (Default to htTwoTailed) Hypothesis Type
        /// </param>
        /// <param name="Alpha">
        /// Single. [In] (Default to 0.05) Significance level
        /// <br />
        /// Valid range: 0.0 to 1.0
        /// </param>
        /// <returns>Avg the weighted "average" of differences as defined above</returns>
        public static float SignTest(TVec Data1, TVec Data2, out THypothesisResult hRes, out float Signif, out float[] ConfInt, [Optional, DefaultParameterValue(THypothesisType.htTwoTailed)] THypothesisType hType, [Optional, DefaultParameterValue(0.05f)] float Alpha)
        {
            float Avg = Math.NAN;
            hRes = THypothesisResult.hrNan;
            Signif = Math.NAN;
            ConfInt = null;
            if (Data1.Length != Data2.Length)
                Math.ERaise("SignTest: (Data1.Length <> Data2.Length)");
            if (Data1.Complex || Data2.Complex)
                Math.ERaise("SignTest: vectors must be real");
            if (Alpha <= 0 || Alpha >= 1)
                Math.ERaise("SignTest :(alpha<=0) or (alpha>=1)");
            try
            {
                TVec I;
                MtxVec.CreateIt(out I);
                try
                {
                    // Pairs are reduced to their differences and then tested against a median of
                    // zero, so equal pairs drop out as zeros.
                    I.Sub(Data1, Data2);
                    Avg = SignTest(I, 0, out hRes, out Signif, out ConfInt, hType, Alpha);
                }
                finally
                {
                    MtxVec.FreeIt(ref I);
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("SignTest : " + e.Message);
            }
            return Avg;
        }

        /// <summary>Tests the null hypothesis that the population mean is equal to 0, given the data set Data.</summary>
        /// <param name="Data"><see cref="Zalveria.Math.Single.TVec">TVec</see>. [In]  Sample</param>
        /// <param name="Mean">
        /// Single. [In]  Expected mean value of the individual paired data
        /// </param>
        /// <param name="hRes">THypothesisResult. </param>
        /// <param name="Signif">
        /// Single. [Out] Significance probability
        /// </param>
        /// <param name="ConfInt">
        /// Single[]. [Out] Confidence Interval
        /// </param>
        /// <param name="hType">THypothesisType. </param>
        /// <param name="Alpha">
        /// Single. [In] (Default to 0.05)  Significance level
        /// <br />
        /// Valid range: 0.0 to 1.0
        /// </param>
        /// <returns>
        /// Single. Confidence Interval determines the confidence intervals for the population mean
        /// </returns>
        public static float tTest(TVec Data, float Mean, out THypothesisResult hRes, out float Signif, out float[] ConfInt, [Optional, DefaultParameterValue(THypothesisType.htTwoTailed)] THypothesisType hType, [Optional, DefaultParameterValue(0.05f)] float Alpha)
        {
            float t;
            float Result = Math.NAN;
            float tmean;
            int n;
            hRes = THypothesisResult.hrNan;
            Signif = Math.NAN;
            ConfInt = new float[2];
            try
            {
                if (Data.Complex) 
                    Math.ERaise("tTest: Data.Complex = true");
                // An alpha outside (0, 1) does not raise. It returns NaN outputs with hRes set to
                // hrNan.
                if (Alpha <= 0 || Alpha >= 1)
                {
                    hRes = THypothesisResult.hrNan;
                    Signif = Math.NAN;
                    ConfInt[0] = Math.NAN;
                    ConfInt[1] = Math.NAN;
                }
                else
                {
                    n = Data.Length;
                    tmean = Data.Mean();
                    // Here t holds the standard error, StdDev/sqrt(n), and not the statistic. The
                    // statistic is stored in Result on the next line. n must be at least 2 for n-1
                    // degrees of freedom.
                    t = (float)(Data.StdDev(tmean) / Borland.Delphi.Units.System.Sqrt(n));
                    Result = (tmean - Mean) / t;
                    // For the left-tailed case Signif is the lower-tail probability. The branches
                    // below turn it into an upper tail or a doubled tail.
                    Signif = Probab.StudentCDF(Result, n - 1);

                    float cinv;
                    if (hType == THypothesisType.htTwoTailed)
                        cinv = (float)(Probab.StudentCDFInv((float)(1 - 0.5 * Alpha), n - 1) * t);
                    else
                        cinv = (float)(Probab.StudentCDFInv((float)(1 - Alpha), n - 1) * t);
                    // A left-tailed test gives an interval bounded on one side only, from -INF up
                    // to tmean + cinv, using the one-sided quantile at 1-Alpha.
                    if (hType == THypothesisType.htLeftTailed)
                    {
                        ConfInt[0] = -Math.INF;
                        ConfInt[1] = tmean + cinv;
                    }
                    else if (hType == THypothesisType.htRightTailed)
                    {
                        Signif = 1 - Signif;
                        ConfInt[0] = tmean - cinv;
                        ConfInt[1] = Math.INF;
                    }
                    else
                    {
                        // Twice the smaller tail. cinv is worked out again at the 1-Alpha/2
                        // quantile, which is the same value the earlier two-tailed branch already
                        // gives.
                        Signif = 2 * Math.Min(Signif, 1 - Signif);
                        cinv = (float)(Probab.StudentCDFInv((float)(1 - 0.5 * Alpha), n - 1) * t);
                        ConfInt[0] = tmean - cinv;
                        ConfInt[1] = tmean + cinv;
                    }
                    hRes = THypothesisResult.hrNotReject;
                    // A zero standard deviation makes Result infinite or NaN, and that is reported
                    // as hrNan instead of a decision.
                    if (Math.IsNanInf(Signif) || Math.IsNanInf(Result))

                        hRes = THypothesisResult.hrNan;
                    else if (Signif <= Alpha)
                        hRes = THypothesisResult.hrReject;
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                Math.ERaise("tTest : " + e.Message);
            }
            return Result;
        }
    }
    
}
