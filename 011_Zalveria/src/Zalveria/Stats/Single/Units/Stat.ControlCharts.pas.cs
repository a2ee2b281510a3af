/*
 * Computes centre lines, control limits and plotted series for statistical process control charts,
 * plus process capability indices. Measurement charts treat each matrix row as one subgroup and
 * each column as one observation in it; attribute charts take vectors of counts with either one
 * fixed sample size or one size per point. Every chart turns Confidence into a two-sided standard
 * normal quantile Z and sets the limits at the centre line plus or minus Z times an estimated
 * spread. When sample sizes vary, the limits are returned as per-point vectors rather than
 * scalars. The Westgard routine encodes rule violations as bit flags per point, and the
 * cumulative-sum routine accumulates deviations of the subgroup means from a target.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using Borland.Delphi;

using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Stats.Single.Units
{
    /// <summary>
    /// All members are static and no fields are declared, so calls share no state; the caller owns
    /// every vector passed in, and output vectors are resized here.
    /// </summary>
    public sealed class StatControlCharts
    {
        /// <summary>
        /// X-bar chart: DrawVec ends up holding the row means, and the limits come from the mean
        /// within-row standard deviation.
        /// </summary>
        public static  void  QCXChart(TMtx Data, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float TempStat, TempUCL;
            // Two-sided quantile: Confidence 0.997 gives NormalCDFInv(0.9985), about 2.97, so the
            // limits sit near three standard errors from CL.
            float Z = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            TempStat = (float)Data.Cols;
            // Expected is the c4 bias factor of a normal sample standard deviation for n = Cols;
            // for n = 5 it is sqrt(0.5) * Gamma(2.5) / Gamma(2), about 0.940. Cols must exceed 1,
            // or the division by Cols - 1 fails.
            float Expected =(float)(System.Math.Sqrt(2 / (TempStat - 1)) * Math387.Gamma(TempStat * 0.5) / Math387.Gamma((TempStat - 1) * 0.5));
            // DrawVec is used first as scratch for the row standard deviations, then overwritten
            // by the row means. That order leaves the means as the plotted series.
            Data.StdDevRows(DrawVec);
            // The mean standard deviation divided by c4 estimates sigma, and dividing by sqrt(n)
            // gives the standard error of a subgroup mean.
            TempUCL = (float)(Z * ((TDenseMtxVec)DrawVec).Mean() / (System.Math.Sqrt(TempStat) * Expected));
            Data.MeanRows(DrawVec);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            UCL = (float)(CL + TempUCL);
            LCL = (float)(CL - TempUCL);
        }

        /// <summary>
        /// S chart: DrawVec keeps the row standard deviations, and CL is their mean.
        /// </summary>
        public static  void  QCSChart(TMtx Data, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float Expected, TempUCL, TempStat;

            float Z = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            TempStat = (float)Data.Cols;
            Expected =(float)( System.Math.Sqrt(2 / (TempStat - 1)) * Math387.Gamma(Data.Cols * 0.5) / Math387.Gamma((TempStat - 1) * 0.5));
            Data.StdDevRows(DrawVec);
            // The spread of s is estimated as sbar * sqrt(1 - c4^2) / c4. With n = 5, sbar = 1 and
            // Z = 3 this gives about 3 * 0.341 / 0.940, roughly 1.09.
            TempUCL = (float)(Z * System.Math.Sqrt(1 - Expected * Expected) * ((TDenseMtxVec)DrawVec).Mean() / Expected);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            UCL = (float)(CL + TempUCL);
            LCL = (float)(CL - TempUCL);
            // A standard deviation cannot be negative, so a negative lower limit is clamped to
            // zero.
            if (LCL < 0)
                LCL = 0;
        }

        /// <summary>
        /// R chart: DrawVec holds the range of each row, and CL is the mean range.
        /// </summary>
        public static  void  QCRChart(TMtx Data, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float TempStat, TempUCL, Z;

            Z = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            TempStat = (float)Data.Cols;
            Statistics.RangeRows(Data, DrawVec);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            // The half-width grows with Z and with CL through a factor that depends only on the
            // subgroup size n = Cols; at n = 2 the factor is sqrt(2 * LN2 / LN2) = sqrt(2).
            TempUCL = (float)(0.5 * Z * CL * System.Math.Sqrt(TempStat * Math387.LN2 / ((TempStat - 1) * System.Math.Log(TempStat))));
            UCL = (float)(CL + TempUCL);
            LCL = (float)(CL - TempUCL);
        }

        /// <summary>
        /// Capability: p is the normal-model proportion outside [LB, UB]; CP and CPK with their
        /// intervals are produced only when both bounds are finite.
        /// </summary>
        public static  void  QCCapIndexes(TVec Data, float LB, float UB, out float p, out float CP, out float CPK, out float[] CPConfInt, out float[] CPKConfInt, [DefaultParameterValue(0.05f)] float Alpha)
        {
            System.Single Sigma;
            System.Single Temp;
            System.Int32 N;

            CPConfInt = new float[2];
            CPKConfInt = new float[2];
            N = Data.Length;

            // Sigma holds the sample mean and Temp the standard deviation taken about that mean;
            // both feed the normal CDF below.
            Sigma = ((TDenseMtxVec)Data).Mean();
            Temp = Data.StdDev(Sigma);
            // NaN stays in CP and CPK whenever one bound is infinite, so callers can tell
            // one-sided specifications apart.
            CP = Math387.NAN;
            CPK = Math387.NAN;
            // With an infinite lower bound only the upper tail counts; with an infinite upper
            // bound only the lower tail counts.
            if (Math387.IsInf(LB))
            {
                p = 1 - Zalveria.Math.Single.Units.Probabilities.NormalCDF(UB, Sigma, Temp);

            }
            else if (Math387.IsInf(UB))
            {
                p = Zalveria.Math.Single.Units.Probabilities.NormalCDF(LB, Sigma, Temp);
            }
            else
            {
                p = 1 - Zalveria.Math.Single.Units.Probabilities.NormalCDF(UB, Sigma, Temp) + Zalveria.Math.Single.Units.Probabilities.NormalCDF(LB, Sigma, Temp);
                // CPK uses the nearer specification limit. Mean 10, sd 1, LB 7, UB 14 gives min(3,
                // 4) / 3 = 1, while CP = 7 / 6, about 1.17.
                CPK = Math387.Min(Sigma - LB, UB - Sigma);
                CPK = CPK /(float)( 3 * Temp);
                CP = (UB - LB) / (6 * Temp);
                // The CP interval scales CP by the square root of chi-square quantiles with N - 1
                // degrees of freedom at Alpha/2 and 1 - Alpha/2.
                CPConfInt[0] = CP * (float)System.Math.Sqrt(Zalveria.Math.Single.Units.Probabilities.ChiSquareCDFInv(0.5f * Alpha, N - 1) / (N - 1));
                CPConfInt[1] = CP * (float)System.Math.Sqrt(Zalveria.Math.Single.Units.Probabilities.ChiSquareCDFInv(1 - 0.5f * Alpha, N - 1) / (N - 1));
                // This first holds only the CPK half-width. The expression divides by N - 3 and 2N
                // - 6, so it is finite only when N exceeds 3.
                CPKConfInt[0] = (float)(Zalveria.Math.Single.Units.Probabilities.NormalCDFInv(1 - Alpha * 0.5f, 0, 1) * System.Math.Sqrt((N - 1.0) / (9.0 * N * (N - 3)) + (CPK * CPK) / (2 * N - 6) * (1 + 6.0f / (N - 1))));
                // UCL is written before the lower end, because the lower end overwrites the
                // half-width stored in slot 0.
                CPKConfInt[1] = CPK + CPKConfInt[0];
                CPKConfInt[0] = CPK - CPKConfInt[0];
            }
        }

        /// <summary>
        /// p chart with a fixed sample size: the counts are normalized by SampleSize (offset 0)
        /// into proportions in DrawVec.
        /// </summary>
        public static  void  QCPChart(TVec Data, int SampleSize, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float TempZ, TempUCL;

            TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);
            DrawVec.Normalize(Data, 0, SampleSize);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            // Binomial standard error of a proportion. CL = 0.1, SampleSize = 100 and Z = 3 give
            // 0.03 * 3 = 0.09, so the limits are 0.01 and 0.19. LCL is not clamped and can go
            // negative.
            TempUCL = (float)(TempZ * System.Math.Sqrt(CL * (1 - CL) / SampleSize));
            LCL = (float)(CL - TempUCL);
            UCL = (float)(CL + TempUCL);
        }

        /// <summary>
        /// p chart with varying sample sizes: DrawVec gets Data[i] / SampleSize[i], and UCL and LCL
        /// become vectors of the same length.
        /// </summary>
        public static  void  QCPChart(TVec Data, TVec SampleSize, TVec DrawVec, out float CL, TVec UCL, TVec LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            // Assigned first so the out parameter has a value on every path, including the checks
            // before the try.
            CL = 0;
            if (Data.Complex || SampleSize.Complex)
                Math387.ERaise("QCPChart: (Data.Complex) or (SampleSize.Complex)");
            if (Data.Length != SampleSize.Length)
                Math387.ERaise("QCPChart: Data.Length <> SampleSize.Length");
            try
            {
                float TempZ;
                TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

                ((TDenseMtxVec)DrawVec).Divide(Data, SampleSize);
                UCL.Size(DrawVec);
                LCL.Size(DrawVec);
                // The centre line is the pooled proportion, total defects over total inspected,
                // rather than the mean of the per-point ratios.
                CL = (float)(Data.Sum()/SampleSize.Sum());
                LCL.SetVal(CL);
                // Each point's half-width is built in place as sqrt(CL(1 - CL) Z^2 / n_i). LCL
                // must be reduced before UCL has CL added, since both steps read the half-width
                // stored in UCL.
                UCL.SetVal((float)(CL * (1 - CL) * TempZ * TempZ));
                ((TDenseMtxVec)UCL).Divide(SampleSize);
                UCL.Sqrt();
                ((TDenseMtxVec)LCL).Sub(UCL);
                ((TDenseMtxVec)UCL).Add((float)(CL));
            }
            catch (Exception E)
            {
                // Any failure inside the computation is reported again through ERaise, with this
                // method's name prefixed to the message.
                Math387.ERaise("QCPChart : " + E.Message);
            }
        }

        /// <summary>
        /// np chart with a fixed sample size: the counts are plotted unchanged, and p is recovered
        /// as CL / SampleSize.
        /// </summary>
        public static  void  QCNPChart(TVec Data, int SampleSize, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float TempZ, TempStat, TempUCL;
            TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            DrawVec.Copy(Data);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            TempStat = (float)(CL / SampleSize);
            // The binomial count spread is sqrt(n p (1 - p)). CL = 10 and n = 100 give p = 0.1 and
            // sd = 3, so Z = 3 yields limits of 1 and 19.
            TempUCL = TempZ *(float)( System.Math.Sqrt(TempStat * (1 - TempStat) * SampleSize));
            LCL = (float)(CL - TempUCL);
            UCL = (float)(CL + TempUCL);
        }

        /// <summary>
        /// np chart with varying sample sizes: CL, UCL and LCL are all vectors, and CL[i] = n_i
        /// times the pooled proportion.
        /// </summary>
        public static  void  QCNPChart(TVec Data, TVec SampleSize, TVec DrawVec, TVec CL, TVec UCL, TVec LCL, float Confidence)
        {
            if (Data.Complex || SampleSize.Complex)
                Math387.ERaise("QCPChart: (Data.Complex) or (SampleSize.Complex)");
            if (Data.Length != SampleSize.Length)
                Math387.ERaise("QCPChart: Data.Length <> SampleSize.Length");
            try
            {
                float TempZ, TempStat;

                TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

                DrawVec.Copy(Data);
                TempStat = (float)(Data.Sum() / SampleSize.Sum());
                CL.Copy(SampleSize);
                CL.Mul(TempStat);
                // LCL takes a copy of CL before UCL is formed, because UCL is rebuilt from
                // sqrt(n_i) and later has CL added to it.
                LCL.Copy(CL);
                UCL.Sqrt(SampleSize);
                UCL.Mul(TempZ *(float)(System.Math.Sqrt(TempStat * (1 - TempStat))));
                ((TDenseMtxVec)LCL).Sub(UCL);
                ((TDenseMtxVec)UCL).Add(CL);
            }
            catch (Exception E)
            {
                Math387.ERaise("QCPChart : " + E.Message);
            }
        }

        /// <summary>
        /// u chart with a fixed sample size: the counts are normalized to defects per unit, and the
        /// Poisson spread of a rate is sqrt(CL / n).
        /// </summary>
        public static  void  QCUChart(TVec Data, int SampleSize, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            float sp, TempZ;
            TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            DrawVec.Normalize(Data, 0, SampleSize);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            sp = TempZ *(float)( System.Math.Sqrt(CL / SampleSize));
            LCL = (float)(CL - sp);
            UCL = (float)(CL + sp);
        }

        /// <summary>
        /// u chart with varying sample sizes, following the same layout as the varying p chart but
        /// without the (1 - CL) factor.
        /// </summary>
        public static  void  QCUChart(TVec Data, TVec SampleSize, TVec DrawVec, out float CL, TVec UCL, TVec LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            CL = 0;
            if (Data.Complex || SampleSize.Complex)
                Math387.ERaise("QCPChart: (Data.Complex) or (SampleSize.Complex)");
            if (Data.Length != SampleSize.Length)
                Math387.ERaise("QCPChart: Data.Length <> SampleSize.Length");
            try
            {
                float TempZ;

                TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

                ((TDenseMtxVec)DrawVec).Divide(Data, SampleSize);
                UCL.Size(DrawVec);
                LCL.Size(DrawVec);
                CL = (float)(Data.Sum() / SampleSize.Sum());
                LCL.SetVal(CL);
                // After division by n_i and the square root, each entry becomes Z * sqrt(CL /
                // n_i).
                UCL.SetVal((float)(CL * TempZ * TempZ));
                ((TDenseMtxVec)UCL).Divide(SampleSize);
                UCL.Sqrt();
                ((TDenseMtxVec)LCL).Sub(UCL);
                ((TDenseMtxVec)UCL).Add((float)(CL));
            }
            catch (Exception E)
            {
                Math387.ERaise("QCPChart : " + E.Message);
            }
        }

        /// <summary>
        /// c chart: the counts are plotted as given, and the Poisson spread equals sqrt(CL); a mean
        /// of 9 with Z = 3 gives limits of 0 and 18.
        /// </summary>
        public static  void  QCCChart(TVec Data, TVec DrawVec, out float CL, out float UCL, out float LCL, float Confidence )
        {
            float TempZ, UCLC;
            TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);

            DrawVec.Copy(Data);
            CL = ((TDenseMtxVec)DrawVec).Mean();
            UCLC = (float)(TempZ * System.Math.Sqrt(CL));
            LCL = (float)(CL - UCLC);
            UCL = (float)(CL + UCLC);
        }

        /// <summary>
        /// EWMA chart with constant asymptotic limits: DrawVec gets the exponentially weighted row
        /// means, and r is the weight of the newest mean.
        /// </summary>
        public static  void  EWMAChart(TMtx Data, TVec DrawVec, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.3f)] float r, [DefaultParameterValue(0.997f)] float Confidence)
        {
            if (Data.Complex)
                Math387.ERaise("EWMAChart: (Data.Complex)");

            int I, L, Cols;
            float UCLE, Z, Expected;
            TVec TempVec;
            int Rows = Data.Rows;
            Cols = Data.Cols;
            float[] XX = null, XXX = null;
            CL = 0;
            UCL = 0;
            LCL = 0;
            try
            {
               // TempVec is created here and released in the outer finally, so it is freed even if
               // a later step throws.
               MtxVec.CreateIt(out TempVec);
               try
                {
                   Data.MeanRows(TempVec);
                   CL = ((TDenseMtxVec)TempVec).Mean();
                   DrawVec.Size(Rows, false);
                   // Enlist exposes the raw arrays of DrawVec and TempVec for the loop. The
                   // matching DismissIt calls in the finally must run before either vector is used
                   // through its methods again.
                   MtxVec.Enlist(DrawVec, ref XX);
                   MtxVec.Enlist(TempVec, ref XXX);
                   try {
                    // The recursion starts from the grand mean, so z0 = r * xbar0 + (1 - r) * CL.
                    // Each later z_i uses the previous smoothed value.
                    XX[0] = (float)(r * XXX[0] + (1 - r) * CL);
                    L = DrawVec.Length - 1;
                    for (I = 1; I <= L; I++)
                        XX[I] =(float)(r * XXX[I] + (1 - r) * XX[I - 1]);
                    }
                   finally
                    {
                    MtxVec.DismissIt(ref XXX);
                    MtxVec.DismissIt(DrawVec, ref XX);
                    }
                    // With a single column there is no within-row spread to estimate sigma, so the
                    // limits are set to plus and minus infinity.
                    if (Cols > 1)
                    {
                       Data.StdDevRows(TempVec);
                       Z = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);
                       Expected = (float)(System.Math.Sqrt(2.0 / (Cols - 1)) * Math387.Gamma(0.5 * Cols) / Math387.Gamma((Cols - 1) * 0.5));
                       // The steady-state EWMA spread is sigma / sqrt(Cols) times sqrt(r / (2 -
                       // r)). For r = 0.3 that factor is sqrt(0.3 / 1.7), about 0.42.
                       UCLE = (float)(Z * ((TDenseMtxVec)TempVec).Mean() / Expected * System.Math.Sqrt(r / ((2 - r) * Cols)));
                       UCL = CL + UCLE;
                       LCL = CL - UCLE;
                    }
                    else
                    {
                       UCL = Math387.INF;
                       LCL = - Math387.INF;
                    }
                }
                finally
                {
                    MtxVec.FreeIt(ref TempVec);
                }
            }
            catch (Exception E)
            {
                Math387.ERaise("EWMAChart : " + E.Message);
            }
        }

        /// <summary>
        /// EWMA chart with exact time-varying limits: UCL and LCL are vectors sized to the row
        /// count and widen toward the steady-state value.
        /// </summary>
        public static  void  EWMAChart(TMtx Data, TVec DrawVec, out float CL, TVec UCL, TVec LCL, [DefaultParameterValue(0.3f)] float r, [DefaultParameterValue(0.997f)] float Confidence)
        {
            if (Data.Complex)
                Math387.ERaise("EWMAChart: (Data.Complex)");

            int I, L, Cols, Rows;
            float UCLE, Z, Expected;
            TVec TempVec;
            Rows = Data.Rows;
            Cols = Data.Cols;
            float[] XX = null, XXX = null;
            CL = 0;
            try
            {
                MtxVec.CreateIt(out TempVec);
                try
                {
                    Data.MeanRows(TempVec);
                    CL = ((TDenseMtxVec)TempVec).Mean();
                    DrawVec.Size(Rows, false);
                    UCL.Size(Rows, false);
                    LCL.Size(Rows, false);
                    MtxVec.Enlist(DrawVec, ref XX);
                    MtxVec.Enlist(TempVec, ref XXX);
                    try
                    {
                        XX[0] = (float)(r * XXX[0] + (1 - r) * CL);
                        L = DrawVec.Length - 1;
                        for (I = 1; I <= L; I++)
                            XX[I] =(float)(r * XXX[I] + (1 - r) * XX[I - 1]);
                    }
                    finally
                    {
                        MtxVec.DismissIt(ref XXX);
                        MtxVec.DismissIt(DrawVec, ref XX);
                    }
                    if (Cols > 1)
                    {
                       Z = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);
                       Expected = (float)(System.Math.Sqrt(2.0 / (Cols - 1)) * Math387.Gamma(0.5 * Cols) / Math387.Gamma((Cols - 1) * 0.5));
                       Data.StdDevRows(TempVec);
                       UCLE =(float)(Z * ((TDenseMtxVec)TempVec).Mean() * System.Math.Sqrt(1.0 / Cols) / Expected);
                       // XX and XXX are reused here for UCL and LCL, which is possible only
                       // because the earlier DismissIt calls released them from DrawVec and
                       // TempVec.
                       MtxVec.Enlist(UCL, LCL, ref XX, ref XXX);
                       try
                        {
                           L = Rows;
                           for (I = 1; I <= L; I++)
                           {
                              XX[I-1]=(float)(CL + UCLE * (float)System.Math.Sqrt(r / (2 - r) * (1 -Math387.Power((1 - r), (float)(2 * I)))));
                              XXX[I-1] = (float)(CL - UCLE * System.Math.Sqrt(r / (2 - r) * (1 - Math387.Power((1 - r), (float)(2 * I)))));
                           }
                        }
                        finally
                        {
                        MtxVec.DismissIt(UCL, LCL, ref XX, ref XXX);
                        }
                     }
                     else
                     {
                        UCL.SetVal(Math387.INF);
                        LCL.SetVal(- Math387.INF);
                     }
                }
                finally
                {
                     MtxVec.FreeIt(ref TempVec);
                }
            }
            catch (Exception E)
            {
                Math387.ERaise("EWMAChart : " + E.Message);
            }
        }

        /// <summary>
        /// Westgard rules: each OutControl entry is a sum of bit flags for the rules that point
        /// triggers, and 0 means no rule fired.
        /// </summary>
        public static  void  QCWestgardRules(TVec Data, TVec OutControl, float mean, float sigma)
        {
            if (Data.Complex)
                Math387.ERaise("QCLeveyJenningsChart: (Data.Complex)");
            try
            {
                OutControl.Size(Data);
                OutControl.SetZero();
                int I, J;
                byte valor;
                bool valid;
                for (I = 0; I <= Data.Length - 1; I++)
                {
                    valor = 0;
                    // Bit 1 marks a point beyond 3 sigma and bit 2 a point beyond 2 sigma, so a
                    // point beyond 3 sigma scores both. A point at mean + 3.5 sigma whose
                    // predecessor sits at mean + 2.5 sigma scores 1 + 2 + 4 = 7.
                    if (System.Math.Abs(Data.Values[I] - mean) > 3 * sigma)
                        valor += 1;
                    if (System.Math.Abs(Data.Values[I] - mean) > 2 * sigma)
                        valor += 2;
                    // Bit 4 requires this point and the previous one to lie beyond 2 sigma on the
                    // same side. The negative side is checked only when the positive side failed,
                    // so the bit is added at most once.
                    if (I > 0)
                    {
                        valid = true;
                        for (J = 0; J <= 1; J++)
                            valid = valid && (Data.Values[I - J] - mean > 2 * sigma);
                        if (valid)
                            valor += 4;
                        if (!valid)
                        {
                            valid = true;
                            for (J = 0; J <= 1; J++)
                                valid = valid && (mean - Data.Values[I - J] > 2 * sigma);
                            if (valid)
                                valor += 4;
                        }
                        // Bit 8 (R_4s) differs from bit 4: the two points lie beyond 2 sigma on
                        // opposite sides of the mean.
                        if ((Data.Values[I] - mean > 2 * sigma && mean - Data.Values[I - 1] > 2 * sigma) || (mean - Data.Values[I] > 2 * sigma && Data.Values[I - 1] - mean > 2 * sigma))
                            valor += 8;
                    }

                    // Bit 16 requires four consecutive points beyond 1 sigma on the same side, so
                    // it can first fire at index 3.
                    if (I > 2)
                    {
                        valid = true;
                        for (J = 0; J <= 3; J++)
                            valid = valid && (Data.Values[I - J] - mean > sigma);
                        if (valid)
                            valor += 16;
                        if (!valid)
                        {
                            valid = true;
                            for (J = 0; J <= 3; J++)
                                valid = valid && (mean - Data.Values[I - J] > sigma);
                            if (valid)
                                valor += 16;
                        }
                    }

                    // Bit 32 requires ten consecutive points strictly on one side of the mean, so
                    // it can first fire at index 9; a point equal to the mean breaks the run.
                    if (I > 8)
                    {
                        valid = true;
                        for (J = 0; J <= 9; J++)
                            valid = valid && (Data.Values[I - J] > mean);
                        if (valid)
                            valor += 32;
                        if (!valid)
                        {
                            valid = true;
                            for (J = 0; J <= 9; J++)
                                valid = valid && (Data.Values[I - J] < mean);
                            if (valid)
                                valor += 32;
                        }
                    }
                    OutControl.Values[I] = valor;
                }
            }
            catch (Exception E)
            {
                Math387.ERaise("QCLeveyJenningsChart : " + E.Message);
            }
        }

        /// <summary>
        /// Moving-range individuals chart: the mean absolute difference between neighbouring values
        /// estimates the spread, and CL is the plain mean of Data.
        /// </summary>
        public static  void  QCMRChart(TVec Data, out float CL, out float UCL, out float LCL, [DefaultParameterValue(0.997f)] float Confidence)
        {
            if (Data.Complex)
                Math387.ERaise("QCMRChart: (Data.Complex)");

            float TempD3,TempZ, TempStat;
            CL = 0;
            UCL = 0;
            LCL = 0;
            try
            {
                TVec TempVec;
                MtxVec.CreateIt(out TempVec);
                try
                {                   
                    TempZ = Zalveria.Math.Single.Units.Probabilities.NormalCDFInv((float)(0.5 + 0.5 * Confidence), 0, 1);
                    TempD3 = 1.128f;
                    // Difference with lag 1 forms successive differences, and Abs turns them into
                    // moving ranges before they are averaged.
                    TempVec.Difference(Data, 1);
                    TempVec.Abs();
                    TempStat = ((TDenseMtxVec)TempVec).Mean();
                    CL = ((TDenseMtxVec)Data).Mean();
                    // The mean moving range is divided by the constant TempD3, then scaled by Z to
                    // set symmetric limits around CL.
                    UCL = (float)(CL + TempZ * TempStat / TempD3);
                    LCL = (float)(CL - TempZ * TempStat / TempD3);
                }
                finally
                {
                    MtxVec.FreeIt(ref TempVec);
                }
            }
            catch (Exception E)
            {
                Math387.ERaise("QCMRChart : " + E.Message);
            }
        }

        /// <summary>
        /// CUSUM: DrawVec gets the running sum of row-mean deviations from mean, scaled by 1 /
        /// sigma. The one-sided tabular sums are filled only when both SHigh and SLow are given.
        /// </summary>
        public static  void  QCCumSumChart(TMtx Data, TVec DrawVec, float k, float h, float mean, [DefaultParameterValue(1f)] float sigma, [DefaultParameterValue(null)] TVec SHigh, [DefaultParameterValue(null)] TVec SLow, [DefaultParameterValue(0.997f)] float Confidence)
        {
            if (Data.Complex)
                Math387.ERaise("QCCumSumChart: (Data.Complex)");
            int I, L;
            try
            {
                TVec TempVec;
                MtxVec.CreateIt(out TempVec);
                try
                {
                    Data.MeanRows(TempVec);
                    ((TDenseMtxVec)TempVec).Add((float)(- mean));
                    DrawVec.CumSum(TempVec);
                    DrawVec.Mul((float)(1 / sigma));
                    if (SHigh != null && SLow != null)
                    {
                       SHigh.Size(TempVec);
                       SLow.Size(TempVec);
                       // Each tabular sum is reset to zero whenever it would go negative, with k
                       // subtracted as the allowance per step. These sums use the unscaled
                       // deviations, not the sigma-scaled DrawVec.
                       SHigh.Values[0] = Math387.Max(0, ((TempVec.Values[0]) - k));
                       SLow.Values[0] = Math387.Max(0, (- k - (TempVec.Values[0])));
                       L = SHigh.Length - 1;
                       for (I = 1; I <= L; I++)
                       {
                          SHigh.Values[I]= Math387.Max(0,SHigh.Values[I - 1] + TempVec.Values[I] - k);
                          SLow.Values[I] =Math387.Max(0,SLow.Values[I - 1] - k - (TempVec.Values[I]));
                       }
                    }
                }
                finally
                {
                   MtxVec.FreeIt(ref TempVec);
                }
            }
            catch (Exception E)
            {
                Math387.ERaise("QCCumSumChart : " + E.Message);
            }
        }
    }
}
