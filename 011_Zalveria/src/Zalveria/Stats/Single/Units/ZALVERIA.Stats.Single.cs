using System;
using Zalveria.Math.Single;
using Borland.Delphi;
using static Zalveria.Math.Single.Units.Math387;
using static Zalveria.Math.Single.Units.MtxVec;
using static Zalveria.Math.Single.Units.Probabilities;

namespace Zalveria.Stats.Single.Units
{
    public sealed partial class Statistics
    {
        /// <summary>
        ///   <para>Condition: Alpha is in (0,1). Data.IsReal.</para>
        /// </summary>
        /// <remarks>
        ///   <para>Test the hypothesis that the means of the data populations Data1 and Data2 are equal.</para>
        ///   <para>Parameter Signif returns the significance level of the test--that is, the probability under the null hypothesis  
        /// of obtaining a more extreme value of the test statistic than the value actually observed.  Thus, small values of Signif  
        /// lead to the rejection of thenull hypothesis. If Paired is true, arrays Data1 and Data2 must have the same number of elements to perform a paired t-test.</para>
        /// </remarks>
        public static float tTest(TVec Data1, TVec Data2, out THypothesisResult hRes, out float Signif, out float[] ConfInt, bool Paired = false, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            int n = 0;
            int n1 = 0;
            float z = 0;
            float result = NAN;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            try
            {
                // ERaise inside the try is caught below and raised again with a "tTest : " prefix,
                // so callers see the message prefixed twice.
                if(Data1.Complex || Data2.Complex) ERaise("tTest: vectors must be real");
                if(Paired) {
                    if(Data1.Length != Data2.Length) ERaise("tTest: Data1.Length <> Data2.Length");
                }
                // An Alpha outside (0,1) returns NaN outputs instead of raising, unlike the paired
                // WilcoxonSign overload, which raises.
                if(Alpha <= 0.0f || Alpha >= 1.0f) {
                    hRes = THypothesisResult.hrNan;
                    Signif = NAN;
                    ConfInt[0] = NAN;
                    ConfInt[1] = NAN;
                    return result;
                }
                float s1 = 0;
                float s2 = 0;
                float a = 0;
                float t = 0;
                float tsig = 0;
                if(Paired){ 
                    TVec Data;
                    CreateIt(out Data);
                    try 
                    {
                        Data.Sub(Data1, Data2);
                        // The paired test reduces to a one-sample t-test of the differences
                        // against zero; that overload sets all outputs and the result.
                        result = tTest(Data, 0.0f, out hRes, out Signif, out ConfInt, hType, Alpha);
                    }
                    finally { FreeIt(ref Data); }
                }
             else {
                    n = Data1.Length;
                    n1 = Data2.Length;
                    a = (float)(Data1.Mean() - Data2.Mean() );
                    double sd1 = Data1.StdDev();
                    s1 = (float)((n - 1) * (sd1 * sd1));
                    double sd2 = Data2.StdDev();
                    s2 = (float)((n1 - 1) * (sd2 * sd2));
                    // Pooled standard error of the mean difference: (s1 + s2) are the two sums of
                    // squared deviations, divided by n + n1 - 2 degrees of freedom. Example: n =
                    // n1 = 5, both variances 4 gives s1 = s2 = 16, tsig = sqrt(32 * 0.4 / 8) =
                    // sqrt(1.6).
                    tsig = (float)System.Math.Sqrt((s1 + s2) * ((double)1.0 / (double)n + (double)1.0 / (double)n1) / (n + n1 - 2));
                    t = (float)(a / tsig);
                    // The return value in the unpaired case is the half-width of the confidence
                    // interval, not the t statistic; t is used only to compute Signif.
                    if (hType == THypothesisType.htTwoTailed) z = (float)(StudentCDFInv((float)(1.0 - 0.5 * Alpha), n + n1 - 2) * tsig);
                    else z = (float)(StudentCDFInv((float)(1.0 - Alpha), n + n1 - 2) * tsig);
                    result = z;
                    ConfInt[0] = (float)(a - z);
                    ConfInt[1] = (float)(a + z);
                    // Signif starts as the right-tail probability of t; the branches below turn it
                    // into the left-tail or two-tailed value.
                    Signif = (float)(1.0 - StudentCDF(t, n + n1 - 2));
                    if(hType == THypothesisType.htLeftTailed) {
                        Signif = (float)(1.0 - Signif);
                        ConfInt[0] = -INF;
                    }
                else if(hType == THypothesisType.htRightTailed) ConfInt[1] = INF;
                else Signif = (float)(2.0 * Min(Signif, (float)(1.0 - Signif)));
                    hRes = THypothesisResult.hrNotReject;
                    // A NaN or infinite statistic or significance gives hrNan rather than a reject
                    // decision, e.g. when both samples are constant and tsig is zero.
                    if(IsNanInf(Signif) || IsNanInf(result)) hRes = THypothesisResult.hrNan;
             else if(Signif <= Alpha) hRes = THypothesisResult.hrReject;
                }
            }
            catch (Exception E)
            {
                ERaise("tTest : " + E.Message);
            }
            return result;
        }

        /// <summary>
        /// <para>Condition: Sigma, Alpha > 0. Data.IsReal.</para>
        /// </summary>
        /// <remarks>
        /// <para>Test the hypothesis that the mean of the data population Data is  equal to Mean when the standard deviation is known </para>
        /// <para>to be Sigma.  Sigma may be estimated from data if and only if length(Data) &gt; 30.</para>
        /// <para>Parameter Signif returns the significance level of the test--that is, the probability under the null hypothesis of  </para>
        /// <para>obtaining a more extreme value of the test statistic than the value actually observed.  Thus, small values of Signif </para>
        /// <para>lead to the rejection of the null hypothesis.</para>
        /// </remarks>
        public static float ZTest(TVec Data, float Mean, float Sigma, out THypothesisResult hRes, out float Signif, out float[] ConfInt, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            float result = NAN;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            try
            {
                if(Data.Complex)ERaise("ZTest: Data.Complex = true");
                // A zero Sigma would divide by zero in the standard error, so it yields NaN
                // outputs; a negative Sigma is not rejected here.
                if(Alpha <= 0.0f || Alpha >= 1.0f || Sigma == 0.0f) {
                    hRes = THypothesisResult.hrNan;
                    Signif = NAN;
                    ConfInt[0] = NAN;
                    ConfInt[1] = NAN;
                    return result;
                }
                float m = 0;
                int n = Data.Length;
                m = Data.Mean();
                // Standard error of the mean: Sigma / sqrt(n). With Sigma = 2 and n = 16 this is
                // 0.5.
                float sigma = (float)(Sigma / System.Math.Sqrt((double)n));
                result = (float)((m - Mean) / sigma);
                // Signif starts as the left-tail probability of the z statistic, so the
                // left-tailed branch keeps it as is and the right-tailed branch complements it.
                Signif = NormalCDF(result, 0.0f, 1.0f);
                float z;
                if (hType == THypothesisType.htTwoTailed) z = (float)(NormalCDFInv((float)(1.0 - 0.5 * Alpha), 0.0f, 1.0f) * sigma);
            else z = (float)(NormalCDFInv((float)(1.0 - Alpha), 0.0f, 1.0f) * sigma);
                if(hType == THypothesisType.htLeftTailed) {
                    ConfInt[0] = -INF;
                    ConfInt[1] = (float)(m + z);
                }
             else if(hType == THypothesisType.htRightTailed) {
                    Signif = (float)(1.0 - Signif);
                    ConfInt[0] = (float)(m - z);
                    ConfInt[1] = INF;
                }
             else {
                    Signif = (float)(2.0 * Min(Signif, (float)(1.0 - Signif)));
                    ConfInt[0] = (float)(m - z);
                    ConfInt[1] = (float)(m + z);
                }
                hRes = THypothesisResult.hrNotReject;
                if(IsNanInf(Signif) || IsNanInf(result)) hRes = THypothesisResult.hrNan;
         else if(Signif <= Alpha) hRes = THypothesisResult.hrReject;
            }
            catch (Exception E)
            {
                ERaise("ZTest : " + E.Message);
            }
            return result;
        }

        /// <summary>
        /// <para>Condition: Alpha is in (0,1). Data.IsReal.</para>
        /// </summary>
        /// <remarks>
        /// <para>Test the hypothesis that the data Data come from a continuous population with a specified Median. Values of Data equal to </para>
        /// <para>median are ignored. Parameter Signif returns the significance level of the test--that is, the probability under the null</para>
        /// <para>hypothesis of obtaining a more extreme value of the test statistic than the value actually observed. Thus, small values of</para>
        /// <para>Signif lead to the rejection of the null hypothesis.</para>
        /// </remarks>
        public static float WilcoxonSign(TVec Data, float Median, out THypothesisResult hRes, out float Signif, out float[] ConfInt, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            int n = 0;
            int n1 = 0;
            int n2 = 0;
            float result = NAN;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            try
            {
                if(Data.Complex)ERaise("WilcoxonSign: Data.Complex = true");
                // An invalid Alpha returns with ConfInt left at its initial zeros, unlike the
                // other tests, which set it to NaN.
                if(Alpha <= 0.0f || Alpha >= 1.0f) {
                    hRes = THypothesisResult.hrNan;
                    Signif = NAN;
                    return result;
                }
                TVec X = null;
                TVec xa = null;
                TVec r = null;
                CreateIt(out X, out xa, out r);
                try 
                {
                    float z;
                    float w, w1;
                    // r becomes Data - Median (offset Median, scale 1), so the signs of r say
                    // which side of the median each value lies on.
                    r.Normalize(Data, Median, 1.0f);
                    X.Size(r);
                    // Values exactly equal to the median are dropped and the rest are packed to
                    // the front of X; n counts the kept values.
                    for(n2=0; n2 < r.Length; n2++) {
                        if(r.Values[n2] != 0.0f) {
                            X.Values[n] = r.Values[n2];
                            n = n + 1;
                        }
                    }
                    X.Resize(n, false);
                    n1 = X.Length;
                    xa.Abs(X);
                    // Ranks of the absolute differences go into r, reusing that vector; z receives
                    // the tie correction term used to reduce the variance below.
                    TiedRanks(xa, r, out z);
                    w = 0.0f;
                    w1 = 0.0f;
                    for(n2=0; n2 < xa.Length; n2++) {
                        if(X.Values[n2] > 0.0f) w = w + r.Values[n2];
              else if (X.Values[n2] < 0.0f) w1 = w1 + r.Values[n2];
                    }
                    // The statistic is the smaller of the positive-rank sum w and the
                    // negative-rank sum w1.
                    result = Min(w, w1);
                    // Fewer than 15 nonzero differences use the exact distribution, passing
                    // whether ties were present; larger samples use the normal approximation.
                    if(n1 < 15) {
                        Signif = WilcoxonSignCDF(r, result, !(z == 0.0f));
                        // A one-tailed test whose own sum (w left, w1 right) is the larger one gets
                        // 1 - P(W < result), the step below result being 1, or 0.5 with ties.
                        if(hType != THypothesisType.htTwoTailed && (hType == THypothesisType.htLeftTailed ? w : w1) > result) Signif = (float)(1.0 - (result > 0.0f ? WilcoxonSignCDF(r, result - (z == 0.0f ? 1.0f : 0.5f), !(z == 0.0f)) : 0.0f));
              else if (hType == THypothesisType.htTwoTailed) Signif = (float)(2.0 * Signif);
                    }
                 else if (hType != THypothesisType.htTwoTailed) {
                        // One-tailed normal approximation uses w, not the minimum, so its
                        // direction is meaningful: z-score = (w - n(n+1)/4) / sqrt((n(n+1)(2n+1) -
                        // z)/24).
                        float x = (float)((w - n1 * (n1 + 1.0) / 4.0) * System.Math.Sqrt(24.0) / System.Math.Sqrt(n1 * (n1 + 1.0) * (2.0 * n1 + 1.0) - z));
                        Signif = NormalCDF(x, 0.0f, 1.0f);
                        if(hType == THypothesisType.htRightTailed) Signif = (float)(1.0 - Signif);
                    }
                 else {
                        // Two-tailed uses the minimum sum, which lies at or below the mean, so
                        // doubling the lower tail gives the two-sided probability.
                        float x = (float)((result - n1 * (n1 + 1.0) / 4.0) * System.Math.Sqrt(24.0) / System.Math.Sqrt(n1 * (n1 + 1.0) * (2.0 * n1 + 1.0) - z));
                        Signif = (float)(2.0 * NormalCDF(x, 0.0f, 1.0f));
                    }
                    // Doubling a tail can exceed 1 when the sums are near their mean, so the
                    // significance is capped.
                    if(Signif > 1.0) Signif = 1.0f;
                    float mu, sig;
                    // The interval is for the rank-sum statistic under the null: mean n(n+1)/4 and
                    // standard deviation sqrt(n(n+1)(2n+1)/24), widened by 0.5 on each side and
                    // rounded. Example: n = 10 gives mu = 27.5 and sig = sqrt(96.25).
                    mu = (float)(n1 * (n1 + 1.0) / 4.0);
                    sig = (float)System.Math.Sqrt(n1 *(n1 + 1.0) * (2.0 * n1 + 1.0) / 24.0);
                    ConfInt[0] = (float)System.Math.Round(mu - 0.5 + sig * NormalCDFInv((float)(Alpha * 0.5), 0.0f, 1.0f));
                    ConfInt[1] = (float)System.Math.Round(mu + 0.5 + sig * NormalCDFInv((float)(1.0 - Alpha * 0.5), 0.0f, 1.0f));
                    hRes = THypothesisResult.hrNotReject;
                    if(IsNanInf(Signif) || IsNanInf(result)) hRes = THypothesisResult.hrNan;
           else if(Signif <= Alpha) hRes = THypothesisResult.hrReject;
                }
                finally { FreeIt(ref X, ref xa, ref r); }
            }
            catch (Exception E)
            {
                ERaise("WilcoxonSign : " + E.Message);
            }
            return result;
        }

        /// <summary>
        ///   <para>Condition: (data1.Length==data2.Length). Alpha is in (0,1). data1.is_Real. data2.is_Real.</para>
        /// </summary>
        /// <remarks>
        ///   <para>Hypothesis test for the location of the population underlying Data1 minus that underlying Data2. </para>
        /// </remarks>
        public static float WilcoxonSign(TVec Data1, TVec Data2, out THypothesisResult hRes, out float Signif, out float[] ConfInt, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            float result = NAN;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            // Unlike the other tests, these checks raise before the try block, so their messages
            // carry no extra prefix.
            if (Data1.Length != Data2.Length)
            {
                ERaise("WilcoxonSign: (Data1.Length <> Data2.Length)");
            }
            if (Data1.Complex || Data2.Complex)
            {
                ERaise("WilcoxonSign: vectors must be real");
            }
            if (Alpha <= 0.0f || Alpha >= 1.0f)
            {
                ERaise("WilcoxonSign :(alpha<=0) or (alpha>=1)");
            }
            try
            {
                TVec X;
                CreateIt(out X);
                try 
                {
                    X.Sub(Data1, Data2);
                    result = WilcoxonSign(X, 0.0f, out hRes, out Signif, out ConfInt, hType, Alpha);
                }
                finally { FreeIt(ref X); }
            }
            catch (Exception E)
            {
                ERaise("WilcoxonSign : " + E.Message);
            }
            return result;
        }

        /// <summary>
        /// <para>Condition: Sigma, Alpha > 0. Data.IsReal.</para>
        /// </summary>
        /// <remarks>
        /// <para>Test hypothesis that the variance of the data population Data is Sigma times Sigma. Parameter Signif returns the significance level of   </para>
        /// <para>the test--that is, the probability under the null hypothesis of obtaining a more extreme value of the test statistic than the value actually  </para>
        /// <para>observed.  Thus, small values of Signif lead to the rejection of the null hypothesis.</para>
        /// </remarks>
        public static void ChiSquareTest(TVec Data, float Sigma, out THypothesisResult hRes, out float Signif, out float[] ConfInt, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            int n = 0;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            try
            {
                if(Data.Complex)ERaise("Chi2Test: Data.Complex = true");
                if(Alpha <= 0.0f || Alpha >= 1.0f) {
                    hRes = THypothesisResult.hrNan;
                    Signif = NAN;
                    ConfInt[0] = NAN;
                    ConfInt[1] = NAN;
                }
             else {
                    double s = Data.StdDev();
                    float s2 = (float)(s * s);
                    float c2;
                    n = Data.Length;
                    // Statistic (n - 1) s² / Sigma², chi-square with n - 1 degrees of freedom.
                    // Example: n = 11, s² = 8, Sigma = 2 gives 20.
                    c2 = (float)((n - 1) * (double)s2 / ((double)Sigma * Sigma));
                    Signif = ChiSquareCDF(c2, n - 1);
                    if(hType == THypothesisType.htRightTailed) {
                        Signif = (float)(1.0 - Signif);
                        ConfInt[1] = INF;
                        // The interval is for the standard deviation, not the variance, hence the
                        // square root of (n - 1) s² divided by the chi-square quantile.
                        ConfInt[0] = (float)System.Math.Sqrt((n - 1) * (double)s2 / ChiSquareCDFInv((float)(1.0 - Alpha), n - 1));
                    }
                 else if(hType == THypothesisType.htLeftTailed) {
                        ConfInt[1] = (float)System.Math.Sqrt((n - 1) * (double)s2 / ChiSquareCDFInv(Alpha, n - 1));
                        ConfInt[0] = 0.0f;
                    }
                 else {
                        Signif = (float)(2.0 * Min(Signif, (float)(1.0 - Signif)));
                        // The upper quantile gives the lower bound and the lower quantile the
                        // upper bound, because the quantile is in the denominator.
                        ConfInt[0] = (float)System.Math.Sqrt((n - 1) * (double)s2 / ChiSquareCDFInv((float)(1.0 - 0.5 * Alpha), n - 1));
                        ConfInt[1] = (float)System.Math.Sqrt((n - 1) * (double)s2 / ChiSquareCDFInv((float)(0.5 * Alpha), n - 1));
                    }
                    hRes = THypothesisResult.hrNotReject;
                    if(IsNanInf(Signif))hRes = THypothesisResult.hrNan;
           else if(Signif <= Alpha) hRes = THypothesisResult.hrReject;
                }
            }
            catch (Exception E)
            {
                ERaise("Chi2Test : " + E.Message);
            }
        }

        /// <summary>
        ///   <para>Condition: Data1.Length,Data2.Length >= 2. Alpha is in (0,1). Data1.is_Real. Data2.is_Real.</para>
        /// </summary>
        /// <remarks>
        ///   <para>Test the hypothesis that two vectors of data come from distributions with equal variances. Result is a quotient of the variances.  </para>
        ///   <para>Parameter Signif returns the significance level of the test--that is, the probability under the null hypothesis of obtaining a more extreme   </para>
        ///   <para>result than the value actually observed. Thus, small values of Signif lead to the rejection of the null hypothesis.  </para>
        /// </remarks>
        public static float FTest(TVec Data1, TVec Data2, out THypothesisResult hRes, out float Signif, out float[] ConfInt, THypothesisType hType = THypothesisType.htTwoTailed, float Alpha = 0.05f)
        {
            float a;
            float result = NAN;
            hRes = THypothesisResult.hrNan;
            Signif = NAN;
            ConfInt = new float[2];
            try
            {
                if(Data1.Complex || Data2.Complex) ERaise("FTest: (Data1.Complex) or (Data2.Complex)");
                // Each sample needs at least two values, so that both variances and both degrees
                // of freedom are defined.
                if(Data1.Length < 2 || Data2.Length < 2) ERaise("FTest: (Data1.Length<2) or (Data2.Length<2)");
                if(Alpha <= 0.0f || Alpha >= 1.0f) {
                    hRes = THypothesisResult.hrNan;
                    Signif = NAN;
                    ConfInt[0] = NAN;
                    ConfInt[1] = NAN;
                }
             else {
                    int n = Data1.Length;
                    float s1, s2;
                    int n1 = Data2.Length;
                    double sd1 = Data1.StdDev();
                    s1 = (float)(sd1 * sd1);
                    double sd2 = Data2.StdDev();
                    s2 = (float)(sd2 * sd2);
                    // The statistic is Data2's variance over Data1's, so its degrees of freedom
                    // are ordered (n1 - 1, n - 1); the interval bounds a times a quantile of
                    // F(n - 1, n1 - 1). Example: variances 2 and 6 give a = 3.
                    a = (float)(s2 / s1);
                    result = a;
                    if(hType == THypothesisType.htLeftTailed) {
                        Signif = FCDF(a, n1 - 1, n - 1);
                        ConfInt[1] = (float)(a * FCDFInv((float)(1.0 - Alpha), n - 1, n1 - 1));
                        ConfInt[0] = 0.0f;
                    }
                 else if(hType == THypothesisType.htRightTailed) {
                        Signif = (float)(1.0 - FCDF(a, n1 - 1, n - 1));
                        ConfInt[1] = INF;
                        ConfInt[0] = (float)(a * FCDFInv(Alpha, n - 1, n1 - 1));
                    }
                 else {
                        // FCDF is evaluated twice with the same arguments; the two-tailed value is
                        // twice the smaller tail.
                        Signif = (float)(2.0 * Min(FCDF(a, n1 - 1, n - 1), (float)(1.0 - FCDF(a, n1 - 1, n - 1))));
                        ConfInt[0] = (float)(a * FCDFInv((float)(0.5 * Alpha), n - 1, n1 - 1));
                        ConfInt[1] = (float)(a * FCDFInv((float)(1.0 - 0.5 * Alpha), n - 1, n1 - 1));
                    }
                    hRes = THypothesisResult.hrNotReject;
                    if(IsNanInf(Signif) || IsNanInf(result)) hRes = THypothesisResult.hrNan;
           else if(Signif <= Alpha) hRes = THypothesisResult.hrReject;
                }
            }
            catch (Exception E)
            {
                ERaise("FTest : " + E.Message);
            }
            return result;
        }

    }
}
