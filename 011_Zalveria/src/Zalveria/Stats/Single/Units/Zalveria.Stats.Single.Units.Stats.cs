/*
 * Runs goodness-of-fit tests on real-valued sample vectors and returns a test statistic, a
 * significance level and a reject or not-reject decision. The one-sample Kolmogorov test sorts the
 * data, builds the step CDF with EmpiricalCDF and compares it with a standard normal CDF or with a
 * user CDF interpolated linearly. The two-sample test compares the cumulative counts of both
 * samples on their merged sorted values. The chi-square test either takes observed and expected
 * counts directly, or fits a distribution, bins the data and passes the counts to the first form.
 * Scratch vectors come from CreateIt and are returned with FreeIt in finally blocks.
 */
using System;
namespace Zalveria.Stats.Single.Units
{
   using Zalveria.Math.Single;
   using Zalveria.Math.Single.Units;
   using Integer = System.Int32;
   using Single = System.Single;
   #region Interface Dependency
   //
   // GOFKolmogorov(Data, hRes, Signif, CDFx, CDFy, hType, Alpha): No-Update -> return float
   // GOFKolmogorov(Data1, Data2, hRes, Signif, hType, Alpha): No-Update -> return float
   // EmpiricalCDF(Data, xCDF, yCDF): Update on xCDF/Update on yCDF
   // GOFChi2Test(O, E, NumSamples, DegF, hRes, Signif, hType, Alpha): No-Update
   // GOFChi2Test(Data, Distribution, NumBins, hRes, Signif, hType, Alpha): No-Update
   #endregion
   public sealed partial class Statistics
   {
      #region GOFKolmogorov
      /// <summary>
      /// One-sample Kolmogorov test. It returns the largest gap D between the empirical CDF of Data
      /// and the model CDF. CDFx and CDFy must both be given to use a user CDF; otherwise a
      /// standard normal CDF is used. Data are not standardized here, so the default only fits data
      /// that are already on the standard normal scale.
      /// </summary>
      public static Single GOFKolmogorov(Zalveria.Math.Single.TVec Data, out THypothesisResult hRes, out Single Signif, Zalveria.Math.Single.TVec CDFx = null, Zalveria.Math.Single.TVec CDFy = null, THypothesisType hType = THypothesisType.htTwoTailed, Single Alpha = 0.05f)
      {
         Integer i;
         Integer N;
         Single x;
         // The outputs start as NaN and hrNan, so they are set even if a later step fails.
         Single KStat = Math387.NAN;
         hRes = THypothesisResult.hrNan;
         Signif = Math387.NAN;
         if (Data.Complex)
            Math387.ERaise("GOFKolmogorov: Data.Complex");
         if (Data.Length == 0)
            Math387.ERaise("GOFKolmogorov: Data.Length=0");
         TVec CDF, ModelCDF, EmpCDF, Vec3, EmpY;
         Single CritValue = 0.0f;
         try
         {
            // Each vector taken from the pool here is handed back by the FreeIt calls in the inner
            // finally.
            MtxVec.CreateIt(out CDF, out ModelCDF, out EmpCDF, out Vec3);
            MtxVec.CreateIt(out EmpY);
            try
            {
               N = Data.Length;
               Single InvN = (Single)(1.0 / N);
               Vec3.Copy(Data);
               Vec3.SortAscend();
               // Vec3 is sorted, which EmpiricalCDF needs. EmpCDF receives the distinct data
               // values and EmpY their step heights, with one extra leading 0.
               Statistics.EmpiricalCDF(Vec3, EmpCDF, EmpY);
               if (CDFx == null || CDFy == null)
               {
                  CDF.Copy(EmpCDF);
                  Zalveria.Math.Single.Units.Probabilities.NormalCDF(CDF, 0.0f, 1.0f, ModelCDF);
               }
               else
               {
                  if (CDFx.Length != CDFy.Length)
                     Math387.ERaise("GOFKolmogorov: CDFx.Length <> CDFy.Length");
                  // Vec3 receives the sort permutation of CDFx, and CDFy is gathered through it.
                  // Pairs may be passed in any order, but CDFx[i] must belong to CDFy[i].
                  CDF.Copy(CDFx);
                  CDF.SortAscend(Vec3);
                  ModelCDF.GatherByIndex(CDFy, Vec3);
                  TPiecePoly polyDesc = new TPiecePoly();
                  try
                  {
                     // Builds a linear interpolant of the user CDF. It is evaluated at the sorted
                     // data values to give the model values there.
                     Zalveria.Math.Single.Units.Polynoms.Linear1D(CDF, ModelCDF, polyDesc);
                     // EmpCDF holds ascending distinct values, which is what ValuesSorted declares
                     // for the evaluation points.
                     polyDesc.ValuesSorted = true;
                     polyDesc.Evaluate(EmpCDF, ModelCDF);
                  }
                  finally
                  {
                     polyDesc.Destroy();
                  }
               }
               // With k distinct values, ModelCDF has k entries and EmpY has k+1. For Data
               // [1,2,2,5], EmpY is [0,0.25,0.75,1]. The next line uses EmpY[0..2], the level just
               // before each step, and the line after uses EmpY[1..3], the level at each step.
               // Checking both sides of every jump finds the true supremum gap.
               EmpCDF.Size(ModelCDF);
               Vec3.Size(ModelCDF);
               EmpCDF.Sub(EmpY, ModelCDF, 0, 0, 0, ModelCDF.Length);
               Vec3.Sub(EmpY, ModelCDF, 1, 0, 0, ModelCDF.Length);
               if (hType == THypothesisType.htLeftTailed)
               {
                  EmpCDF.Sign();
                  Vec3.Sign();
               }
               // CDF is reused to hold both difference vectors, 2k entries, so a single Max covers
               // both sides of every step.
               CDF.Concat(new TVec[] { EmpCDF, Vec3 });
               if (hType == THypothesisType.htTwoTailed)
               {
                  // For two-tailed tests alpha is halved. x is used only for the critical-value
                  // lookup below, while Signif is still compared with the full Alpha.
                  x = (Single)(0.5 * Alpha);
                  CDF.Abs();
               }
               else
                  x = Alpha;
               Single KSProb = CDF.Max();
               KStat = KSProb;
               // The statistic is scaled by sqrt(N)+0.12+0.11/sqrt(N). For N=25 and D=0.2 this
               // gives 5.142*0.2 = 1.028, so Z is about 1.058.
               Single A = (Single)((System.Math.Sqrt(N) + 0.11 / System.Math.Sqrt(N) + 0.12) * KSProb);
               Single Z = (Single)System.Math.Pow(Math387.Max(0.0f, A), 2);
               if (hType == THypothesisType.htTwoTailed)
               {
                  Signif = 0.0f;
                  i = 1;
                  // Sums 51 terms of the alternating series 2*sum (-1)^(i-1)*exp(-2*Z*i^2). For
                  // Z=1.058 it gives about 0.241. For Z=0 the terms alternate 1,-1,… and sum to 1,
                  // so the result 2 is clamped to 1. The one-tailed branch keeps only exp(-2Z),
                  // about 0.121 in the example.
                  do
                  {
                     Signif = (Single)(Signif + System.Math.Exp(-2.0 * Z * (i * i)) * Math387.IntPower(-1.0f, i - 1));
                     i += 1;
                  }
                  while (i != (51 + 1));
                  Signif = (Single)(2.0 * Signif);
                  Signif = Math387.Min(Math387.Max(0.0f, Signif), 1.0f);
               }
               else
                  Signif = (Single)System.Math.Exp(-2.0 * Z);
               hRes = THypothesisResult.hrNan;
               // Critical values are computed only for x between 0.005 and 0.1. For a two-tailed
               // test this means Alpha between 0.01 and 0.2. Outside that range, the decision
               // falls back to comparing Signif with Alpha.
               if ((((x >= 0.005)) && ((x <= 0.1))))
               {
                  if (Data.Length > 20)
                  {
                     // Large-sample closed form for N > 20. It is built from sqrt(-0.5*ln(x)/N)
                     // with correction terms in 1/N, N^-1.5 and log10(x), and is then capped at
                     // 1-x.
                     double B1 = System.Math.Sqrt(-0.5 * System.Math.Log(x) * InvN) - 0.16693 * InvN;
                     double B2 = InvN * System.Math.Sqrt(InvN);
                     double B3 = -0.09037 * Math387.Log10(x) * System.Math.Sqrt(-(double)Math387.Log10(x));
                     double B4 = 0.01515;
                     double B5 = Math387.Log10(x);
                     CritValue = (Single)(B1 - B2 * (B3 + B4 * (B5 * B5) - 0.08467 * x - 0.11143));
                     CritValue = Math387.Min(CritValue, (Single)(1.0 - x));
                  }
                  else
                  {
                     // EmpCDF and Vec3 are no longer needed, so they are reused as scratch. XVec
                     // holds the five alpha knots, and YVec holds 20 rows of 5 critical values,
                     // one row for each N from 1 to 20.
                     TVec XVec = EmpCDF;
                     XVec.SetIt(false, new Single[] { 0.005f, 0.01f, 0.025f, 0.05f, 0.1f });
                     TVec YVec = Vec3;
                     YVec.SetIt(false, new Single[] { 0.995f, 0.99f, 0.975f, 0.95f, 0.9f, 0.92929f, 0.9f, 0.84189f, 0.77639f, 0.68377f, 0.829f, 0.78456f, 0.7076f, 0.63604f, 0.56481f, 0.73424f, 0.68887f, 0.62394f, 0.56522f, 0.49265f, 0.66853f, 0.62718f, 0.56328f, 0.50945f, 0.44698f, 0.61661f, 0.57741f, 0.51926f, 0.46799f, 0.41037f, 0.57581f, 0.53844f, 0.48342f, 0.43607f, 0.38148f, 0.54179f, 0.50654f, 0.45427f, 0.40962f, 0.35831f, 0.51332f, 0.4796f, 0.43001f, 0.38746f, 0.3391f, 0.48893f, 0.45662f, 0.40925f, 0.36866f, 0.3226f, 0.4677f, 0.4367f, 0.39122f, 0.35242f, 0.30829f, 0.44905f, 0.41918f, 0.37543f, 0.33815f, 0.29577f, 0.43247f, 0.40362f, 0.36143f, 0.32549f, 0.2847f, 0.41762f, 0.3897f, 0.3489f, 0.31417f, 0.27481f, 0.4042f, 0.37713f, 0.3376f, 0.30397f, 0.26588f, 0.39201f, 0.36571f, 0.32733f, 0.29472f, 0.25778f, 0.38086f, 0.35528f, 0.31796f, 0.28627f, 0.25039f, 0.37062f, 0.34569f, 0.30936f, 0.27851f, 0.2436f, 0.36117f, 0.33685f, 0.30143f, 0.27136f, 0.23735f, 0.35241f, 0.32866f, 0.29408f, 0.26473f, 0.23156f });
                     // Selects the row for this N. For N=5 that is entries 20 to 24, aligned with
                     // the five alpha knots.
                     Vec3.SetSubRange((N - 1) * EmpCDF.Length, EmpCDF.Length);
                     TPiecePoly polyDesc = new TPiecePoly();
                     try
                     {
                        // Linear interpolation across that row gives the critical value at x. An
                        // alpha equal to a knot returns that row entry exactly.
                        Zalveria.Math.Single.Units.Polynoms.Linear1D(EmpCDF, Vec3, polyDesc);
                        polyDesc.ValuesSorted = true;
                        polyDesc.Evaluate(x, ref CritValue);
                     }
                     finally
                     {
                        polyDesc.Destroy();
                     }
                  }
                  // The null is kept while D does not exceed the critical value.
                  if (CritValue >= KSProb)
                     hRes = THypothesisResult.hrNotReject;
                  else
                     hRes = THypothesisResult.hrReject;
               }
               else
               {
                  hRes = THypothesisResult.hrNotReject;
                  if (Signif <= Alpha)
                     hRes = THypothesisResult.hrReject;
               }
            }
            finally
            {
               MtxVec.FreeIt(ref EmpY);
               MtxVec.FreeIt(ref CDF, ref ModelCDF, ref EmpCDF, ref Vec3);
            }
         }
         catch (Exception E)
         {
            // Any failure inside is raised again with the method name in front of the message.
            Math387.ERaise("GOFKolmogorov : " + E.Message);
         }
         return KStat;
      }
      /// <summary>
      /// Two-sample Kolmogorov test. It returns the largest gap between the normalized cumulative
      /// counts of Data1 and Data2. hType selects |F1-F2|, F2-F1 (right-tailed) or F1-F2
      /// (left-tailed).
      /// </summary>
      public static Single GOFKolmogorov(Zalveria.Math.Single.TVec Data1, Zalveria.Math.Single.TVec Data2, out THypothesisResult hRes, out Single Signif, THypothesisType hType = THypothesisType.htTwoTailed, Single Alpha = 0.05f)
      {
         Integer i;
         Single KStat = Math387.NAN;
         hRes = THypothesisResult.hrNan;
         Signif = Math387.NAN;
         if ((Data1.Complex || Data2.Complex))
            Math387.ERaise("GOFKolmogorov: Data1.Complex or Data2.Complex");
         Single[] Val1 = null, Val2 = null, HistVal = null, HistVal1 = null, HistVal2 = null;
         try
         {
            TVec MergedVec, XVec, Idf1, YVec, YVec2;
            MtxVec.CreateIt(out MergedVec, out XVec, out Idf1);
            MtxVec.CreateIt(out YVec, out YVec2);
            try
            {
               // Slot 0 and the last slot receive -INF and +INF, so after sorting, the merged grid
               // brackets every value of both samples.
               MergedVec.Size(Data1.Length + Data2.Length + 2);
               MergedVec.Copy(Data1, 0, 1, Data1.Length);
               MergedVec.Copy(Data2, 0, Data1.Length + 1, Data2.Length);
               MergedVec.Values[0] = (Single)(-(double)Math387.INF);
               MergedVec.Values[MergedVec.Length - 1] = Math387.INF;
               MergedVec.SortAscend();
               XVec.Length = MergedVec.Length;
               XVec.SetZero();
               Idf1.Length = MergedVec.Length;
               Idf1.SetZero();
               // Enlist exposes raw arrays of the vectors. DismissIt in the finally releases them
               // before the vectors are used again below.
               MtxVec.Enlist(Data1, Data2, ref Val1, ref Val2);
               MtxVec.Enlist(MergedVec, XVec, Idf1, ref HistVal, ref HistVal1, ref HistVal2);
               try
               {
                  // IntHist counts each sample against the merged sorted values, writing into XVec
                  // and Idf1 through the enlisted arrays.
                  IntHist(Val1, HistVal, ref HistVal1);
                  IntHist(Val2, HistVal, ref HistVal2);
               }
               finally
               {
                  MtxVec.DismissIt(ref Val1, ref Val2);
                  MtxVec.DismissIt(MergedVec, XVec, Idf1, ref HistVal, ref HistVal1, ref HistVal2);
               }
               // Cumulative sums divided by the totals give each sample's CDF on the merged grid,
               // ending at 1.
               YVec.CumSum(XVec);
               YVec.Scale((Single)(1.0 / XVec.Sum()));
               YVec2.CumSum(Idf1);
               YVec2.Scale((Single)(1.0 / Idf1.Sum()));
               // Only the first Length-1 grid points are compared, so the final entry, where both
               // CDFs have reached 1, is dropped.
               MergedVec.Length = YVec.Length - 1;
               if (hType == THypothesisType.htTwoTailed)
               {
                  MergedVec.Sub(YVec, YVec2, 0, 0, 0, YVec.Length - 1);
                  MergedVec.Abs();
               }
               else if (hType == THypothesisType.htRightTailed)
               {
                  MergedVec.Sub(YVec2, YVec, 0, 0, 0, YVec2.Length - 1);
               }
               else
                  MergedVec.Sub(YVec, YVec2, 0, 0, 0, YVec.Length - 1);
               Single Probk = MergedVec.Max();
               KStat = Probk;
               // Effective sample size n1*n2/(n1+n2). For n1=10 and n2=15 it is 6, so the scale
               // factor is about 2.449+0.045+0.12 = 2.614.
               Single Y = (Single)((double)Data1.Length * Data2.Length / (double)(Data1.Length + Data2.Length));
               Single A = (Single)((System.Math.Sqrt(Y) + 0.11 / System.Math.Sqrt(Y) + 0.12) * Probk);
               Single Z = (Single)System.Math.Pow(Math387.Max(0.0f, A), 2);
               if (hType == THypothesisType.htTwoTailed)
               {
                  Signif = 0.0f;
                  i = 1;
                  do
                  {
                     Signif = (Single)(Signif + System.Math.Exp(-2.0 * Z * (i * i)) * Math387.IntPower(-1.0f, i - 1));
                     i += 1;
                  }
                  while (i != (51 + 1));
                  Signif = (Single)(2.0 * Signif);
                  Signif = Math387.Min(Math387.Max(0.0f, Signif), 1.0f);
               }
               else
                  Signif = (Single)System.Math.Exp(-2.0 * Z);
               // Unlike the one-sample test, there is no critical-value table. A NaN or infinite
               // Signif or statistic gives hrNan; otherwise the decision is Signif <= Alpha.
               hRes = THypothesisResult.hrNotReject;
               if ((Math387.IsNanInf((double)Signif) || Math387.IsNanInf((double)KStat)))
                  hRes = THypothesisResult.hrNan;
               else if (Signif <= Alpha)
                  hRes = THypothesisResult.hrReject;
            }
            finally
            {
               MtxVec.FreeIt(ref YVec, ref YVec2);
               MtxVec.FreeIt(ref MergedVec, ref XVec, ref Idf1);
            }
         }
         catch (Exception E)
         {
            Math387.ERaise("GOFKolmogorov : " + E.Message);
         }
         return KStat;
      }
      #endregion
      #region EmpiricalCDF
      /// <summary>
      /// Data must already be sorted ascending. xCDF receives the distinct values, and yCDF
      /// receives the fraction of Data at or below each one, with a leading 0, so yCDF is one
      /// longer than xCDF.
      /// </summary>
      public static void EmpiricalCDF(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec xCDF, Zalveria.Math.Single.TVec yCDF)
      {
         Integer N;
         TVec Vec, Vec2;
         MtxVec.CreateIt(out Vec, out Vec2);
         try
         {
            N = Data.Length;
            Vec.Copy(Data);
            // Differences of neighbours plus an appended 1 mark the last index of each run of
            // equal values, always including the final element. For [1,2,2,5] the differences are
            // [1,0,3,1], so indexes 0, 2 and 3 are kept and xCDF is [1,2,5].
            Vec.Difference(1);
            Vec.Resize(Vec.Length + 1, false);
            Vec.Values[Vec.Length - 1] = 1.0f;
            Vec2.FindIndexes(Vec, ">", 0.0f);
            xCDF.GatherByIndex(Data, Vec2);
            Vec.Size(N, false);
            // Ramp 1/N, 2/N, …, 1 gathered at those indexes gives [0.25,0.75,1] for the example,
            // since each kept index is the last of its run.
            Vec.Ramp((Single)(1.0 / N), (Single)(1.0 / N));
            yCDF.GatherByIndex(Vec, Vec2);
            // The appended 0 is rotated to the front, giving [0,0.25,0.75,1]. GOFKolmogorov relies
            // on this to read the level before each step.
            yCDF.Resize(yCDF.Length + 1, false);
            yCDF.Values[yCDF.Length - 1] = 0.0f;
            yCDF.Rotate(1);
         }
         finally
         {
            MtxVec.FreeIt(ref Vec, ref Vec2);
         }
      }
      #endregion
      #region GOFChi2Test
      /// <summary>
      /// Chi-square test on observed counts O and expected counts E, which must have the same
      /// length, with DegF degrees of freedom. Signif is turned into a left, right or two-tailed
      /// probability from the chi-square CDF.
      /// </summary>
      public static void GOFChi2Test(Zalveria.Math.Single.TVec O, Zalveria.Math.Single.TVec E, Integer NumSamples, Integer DegF, out THypothesisResult hRes, out Single Signif, THypothesisType hType = THypothesisType.htTwoTailed, Single Alpha = 0.05f)
      {
         hRes = THypothesisResult.hrNan;
         Signif = Math387.NAN;
         if (O.Length != E.Length)
            Math387.ERaise("GOFChi2Test: O.Length <> E.Length");
         if ((O.Complex || E.Complex))
            Math387.ERaise("GOFChi2Test: O.Complex or E.Complex");
         try
         {
            TVec Temp;
            MtxVec.CreateIt(out Temp);
            try
            {
               // Builds the terms (O-E)^2/E. A zero expected count with a nonzero observed count
               // gives an infinite term, and Replace sets such terms to 0 before summing.
               Temp.Sub(O, E);
               Temp.Sqr();
               Temp.Divide(E);
               Temp.Replace(Math387.INF, 0.0f, 0.0001f);
               // ChiSquareCDF gives the lower-tail probability, which the left-tailed case keeps
               // as is. For a statistic of 3.84 with DegF=1 it is about 0.95: right-tailed gives
               // 0.05 and two-tailed gives 2*min(0.95,0.05) = 0.1.
               Signif = Zalveria.Math.Single.Units.Probabilities.ChiSquareCDF(Temp.Sum(), DegF);
               if (hType == THypothesisType.htRightTailed)
                  Signif = (Single)(1.0 - Signif);
               else if (hType == THypothesisType.htTwoTailed)
                  Signif = (Single)(2.0 * Math387.Min(Signif, (Single)(1.0 - Signif)));
               hRes = THypothesisResult.hrNotReject;
               hRes = THypothesisResult.hrNotReject;
               // A NaN or infinite Signif gives hrNan; otherwise the null is rejected when Signif
               // <= Alpha.
               if (Math387.IsNanInf((double)Signif))
                  hRes = THypothesisResult.hrNan;
               else if (Signif <= Alpha)
                  hRes = THypothesisResult.hrReject;
            }
            finally
            {
               MtxVec.FreeIt(ref Temp);
            }
         }
         catch (Exception Err)
         {
            Math387.ERaise("GOFChi2Test : " + Err.Message);
         }
      }
      /// <summary>
      /// Fits the chosen distribution to Data, bins Data into observed counts, builds expected
      /// counts from the fitted CDF at the bin edges and runs the count-based test. The degrees of
      /// freedom are reduced by the number of fitted parameters.
      /// </summary>
      public static void GOFChi2Test(Zalveria.Math.Single.TVec Data, TDistribution Distribution, Integer NumBins, out THypothesisResult hRes, out Single Signif, THypothesisType hType = THypothesisType.htTwoTailed, Single Alpha = 0.05f)
      {
         Integer DF = default(Integer);
         Single[] DistParams = new Single[2];
         if (Data.Complex)
            Math387.ERaise("GOFChi2Test: Data.Complex");
         TVec Observed, NData, BinEdges;
         MtxVec.CreateIt(out Observed, out NData, out BinEdges);
         try
         {
            // Parameters go into DistParams[0] and [1]. The chi-square and Erlang fits write an
            // integer into DF instead of a first parameter.
            switch (Distribution)
            {
               case TDistribution.dsBeta:
                  BetaFit(Data, out DistParams[1 - 1], out DistParams[2 - 1], 500, 1e-08f);
                  break;
               case TDistribution.dsChi2:
                  ChiSquareFit(Data, out DF);
                  break;
               case TDistribution.dsErlang:
                  ErlangFit(Data, out DF, out DistParams[2 - 1]);
                  break;
               case TDistribution.dsExp:
                  ExponentFit(Data, out DistParams[1 - 1]);
                  break;
               case TDistribution.dsGamma:
                  GammaFit(Data, out DistParams[1 - 1], out DistParams[2 - 1], 500, 1e-08f);
                  break;
               case TDistribution.dsLaplace:
                  LaplaceFit(Data, out DistParams[1 - 1], out DistParams[2 - 1]);
                  break;
               case TDistribution.dsLogNormal:
                  LogNormalFit(Data, out DistParams[1 - 1], out DistParams[2 - 1]);
                  break;
               case TDistribution.dsMaxwell:
                  MaxwellFit(Data, out DistParams[1 - 1]);
                  break;
               case TDistribution.dsNormal:
                  NormalFit(Data, out DistParams[1 - 1], out DistParams[2 - 1]);
                  break;
               case TDistribution.dsRayleigh:
                  RayleighFit(Data, out DistParams[1 - 1]);
                  break;
               case TDistribution.dsUniform:
                  UniformFit(Data, out DistParams[1 - 1], out DistParams[2 - 1]);
                  break;
               case TDistribution.dsWeibull:
                  WeibullFit(Data, out DistParams[1 - 1], out DistParams[2 - 1], 500, 1e-08f);
                  break;
            }
            // Histogram fills the observed counts and the bin edges. The later length check in the
            // count-based test passes only if BinEdges has one more entry than Observed.
            Histogram(Data, NumBins, Observed, BinEdges, false);
            // NData only serves as storage for the CDF values at the bin edges.
            TVec CDF = NData;
            switch (Distribution)
            {
               case TDistribution.dsBeta:
                  Zalveria.Math.Single.Units.Probabilities.BetaCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsChi2:
                  Zalveria.Math.Single.Units.Probabilities.ChiSquareCDF(BinEdges, DF, CDF);
                  break;
               case TDistribution.dsErlang:
                  Zalveria.Math.Single.Units.Probabilities.ErlangCDF(BinEdges, DF, DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsExp:
                  Zalveria.Math.Single.Units.Probabilities.ExpCDF(BinEdges, DistParams[1 - 1], CDF);
                  break;
               case TDistribution.dsGamma:
                  Zalveria.Math.Single.Units.Probabilities.GammaCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsLaplace:
                  Zalveria.Math.Single.Units.Probabilities.LaplaceCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsLogNormal:
                  Zalveria.Math.Single.Units.Probabilities.LogNormalCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsMaxwell:
                  Zalveria.Math.Single.Units.Probabilities.MaxwellCDF(BinEdges, DistParams[1 - 1], CDF);
                  break;
               case TDistribution.dsNormal:
                  Zalveria.Math.Single.Units.Probabilities.NormalCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsWeibull:
                  Zalveria.Math.Single.Units.Probabilities.WeibullCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
               case TDistribution.dsRayleigh:
                  Zalveria.Math.Single.Units.Probabilities.RayleighCDF(BinEdges, DistParams[1 - 1], CDF);
                  break;
               case TDistribution.dsUniform:
                  Zalveria.Math.Single.Units.Probabilities.UniformCDF(BinEdges, DistParams[1 - 1], DistParams[2 - 1], CDF);
                  break;
            }
            // The first and last cells reach the ends of the support, so the expected counts sum to n.
            CDF.Values[0] = 0;
            CDF.Values[CDF.Length - 1] = 1;
            // Differencing the edge CDF gives each cell's probability, and multiplying by the
            // sample size gives the expected counts, one fewer entry than BinEdges.
            CDF.Difference(1);
            CDF.Mul((Single)Data.Length);
            Integer NumEstimates = 1;
            switch (Distribution)
            {
               case TDistribution.dsBeta:
               case TDistribution.dsErlang:
               case TDistribution.dsGamma:
               case TDistribution.dsLaplace:
               case TDistribution.dsLogNormal:
               case TDistribution.dsNormal:
               case TDistribution.dsUniform:
               case TDistribution.dsWeibull:
                  NumEstimates = 2;
                  break;
               case TDistribution.dsChi2:
               case TDistribution.dsExp:
               case TDistribution.dsMaxwell:
               case TDistribution.dsRayleigh:
                  NumEstimates = 1;
                  break;
            }
            // Degrees of freedom are cells - 1 - fitted parameters. For 10 cells and a normal fit
            // this is 10-1-2 = 7.
            NumEstimates = -NumEstimates + Observed.Length - 1;
            Statistics.GOFChi2Test(Observed, CDF, Data.Length, NumEstimates, out hRes, out Signif, hType, Alpha);
         }
         finally
         {
            MtxVec.FreeIt(ref Observed, ref NData, ref BinEdges);
         }
      }
      #endregion
   }
}
