using System;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Stats.Single;
using Zalveria.Stats.Single.Units;
using static StatisticsTests;

// Reference values: numpy 1.24 / scipy 1.10 (cov, corrcoef, spearmanr, ttest_1samp/ind/rel, binomtest,
// wilcoxon, mannwhitneyu, kstest/ks_2samp, chisquare, shapiro), or computed in numpy from the formula a
// routine documents where it defines a result its own way (named at each check).
public class HypothesisTests
{
    private const THypothesisResult Reject = THypothesisResult.hrReject, Keep = THypothesisResult.hrNotReject;
    private const THypothesisType Two = THypothesisType.htTwoTailed, Left = THypothesisType.htLeftTailed, Right = THypothesisType.htRightTailed;
    private const double Inf = double.PositiveInfinity;

    // p-values are checked relative to their size.
    private static void P(double expected, float actual, double rel = 1e-3)
    {
        Assert.True(Math.Abs(expected - actual) <= rel * Math.Abs(expected) + 1e-7, "expected p " + expected + ", got " + actual);
    }

    private static void NearM(double[] expected, TMtx actual)
    {
        Assert.Equal(expected.Length, actual.Length);
        for (int i = 0; i < expected.Length; i++) Near(expected[i], actual.Values[i / actual.Cols, i % actual.Cols]);
    }

    private static void Ci(double lo, double hi, float[] ci, double tol = 1e-4)
    {
        if (double.IsInfinity(lo)) Assert.Equal(lo, ci[0]); else Near(lo, ci[0], tol);
        if (double.IsInfinity(hi)) Assert.Equal(hi, ci[1]); else Near(hi, ci[1], tol);
    }

    private static TVec X() { return Vec(2.1f, 3.4f, 1.9f, 5.6f, 4.4f, 3.3f, 2.8f, 3.9f, 4.1f, 3.3f); }
    private static TVec G12() { return Vec(2.24f, -2.36f, 0.62f, -0.37f, -0.25f, -0.02f, -1.82f, -0.03f, -0.67f, 3.52f, 0.43f, -0.15f); }
    private static TVec G25() { return Vec(-0.04f, -0.5f, -0.97f, -0.17f, 0.88f, 0.01f, 1.45f, 0.06f, 0.33f, 2.15f, 0.95f, -0.31f, 0.08f, 0.95f, 2.62f, -0.02f, 0.01f, 1.5f, -0.76f, -0.05f, 1.36f, 1.0f, 0.41f, 1.1f, -3.09f); }
    private static TVec G8() { return Vec(1.1f, 1.9f, 2.3f, 2.6f, 2.8f, 3.4f, 4.9f, 7.5f); }
    private static TMtx X1() { return Mtx(12, 3, 0.2f, 0.0f, 2.8f, 1.4f, 3.7f, 3.1f, 0.4f, 0.8f, 3.6f, 2.6f, 2.4f, 2.0f, 0.0f, 4.4f, 3.2f, -0.7f, 1.9f, 2.1f, 0.4f, 1.3f, 2.4f, 1.6f, 1.9f, 2.5f, 1.4f, 3.2f, 1.7f, 0.7f, 0.5f, 2.9f, -0.3f, 2.0f, 3.0f, 0.7f, 0.4f, 2.7f); }
    private static TMtx X2() { return Mtx(10, 3, 0.5f, 0.8f, 4.1f, 0.5f, 3.4f, 4.5f, -0.6f, 2.5f, 2.9f, 1.8f, 2.2f, 2.1f, 1.5f, 1.9f, 4.8f, 0.4f, 2.9f, 2.9f, 1.4f, 1.4f, 5.2f, 2.5f, 4.6f, 4.5f, 2.8f, 3.0f, 3.4f, 1.7f, 3.6f, 3.5f); }

    // np.var/np.cov (bias=True for NormN), np.corrcoef; t = r*sqrt((n-2)/(1-r^2)); scipy.stats.spearmanr.
    [Fact]
    public void CovarianceAndCorrelation()
    {
        TVec x = X(), y = Vec(1.8f, 3.9f, 2.0f, 5.1f, 4.9f, 2.9f, 3.0f, 3.5f, 4.6f, 3.1f);
        Statistics.Covariance(x, out float v);
        Near(1.0836, v);
        Statistics.Covariance(x, out v, false);
        Near(1.204, v);

        TMtx r = new TMtx();
        Statistics.Covariance(x, y, r);
        NearM(new double[] { 1.0836, 1.0566, 1.0566, 1.1796 }, r);
        Statistics.Covariance(x, y, r, false);
        NearM(new double[] { 1.204, 1.174, 1.174, 1.3106667 }, r);
        float t = 0;
        Statistics.CorrCoef(x, y, r, ref t);
        NearM(new double[] { 1, 0.9345633082, 0.9345633082, 1 }, r);
        Near(7.42936300592, t);

        TMtx m = Mtx(5, 3, 1, 2, 3, 4, 6, 5, 7, 9, 8, 2, 1, 4, 3, 5, 2);
        Statistics.Covariance(m, r);
        NearM(new double[] { 4.24, 5.56, 3.64, 5.56, 8.24, 4.16, 3.64, 4.16, 4.24 }, r);
        Statistics.Covariance(m, r, false);
        NearM(new double[] { 5.3, 6.95, 4.55, 6.95, 10.3, 5.2, 4.55, 5.2, 5.3 }, r);
        Statistics.CorrCoef(m, r);
        NearM(new double[] { 1, 0.94065043, 0.85849057, 0.94065043, 1, 0.703796, 0.85849057, 0.703796, 1 }, r);

        // The interval is the Fisher one, tanh(atanh(rs) -/+ z_(1-Alpha/2)/sqrt(n-3)); right: alternative='greater'.
        Statistics.SpearmanRankCorr(x, y, out float rs, out THypothesisResult h, out float p, out float[] ci);
        Near(0.9544117036, rs);
        P(1.78826747e-05, p);
        Assert.Equal(Reject, h);
        Ci(0.8138408557, 0.9894531411, ci);
        Statistics.SpearmanRankCorr(x, y, out rs, out h, out p, out ci, Right);
        P(8.9413373765e-06, p, 1e-2);
    }

    // Two-tailed. ttest_1samp(x, 3), ttest_ind(x, b), ttest_rel(x, y2); z = (mean-3)/(1.2/sqrt(n));
    // variance test (n-1)s^2/0.8^2 ~ chi2(9) with the interval for sigma; F = var(b)/var(x) ~ F(7, 9) with
    // the interval [a/F(0.975; 7, 9), a/F(0.025; 7, 9)] for var(b)/var(x).
    [Fact]
    public void ParametricTests()
    {
        TVec x = X(), b = Vec(4.2f, 5.1f, 3.9f, 6.0f, 4.8f, 5.5f, 4.4f, 3.7f), y2 = Vec(1.6f, 3.1f, 2.0f, 5.0f, 4.1f, 2.9f, 2.5f, 3.4f, 4.0f, 3.2f);
        Near(1.3833370025, Statistics.tTest(x, 3f, out THypothesisResult h, out float p, out float[] ci));
        P(0.19990874078, p);
        Assert.Equal(Keep, h);
        Ci(2.6950608014, 4.2649391986, ci);

        // Unpaired: the documented return value is the half-width of the interval for mean(x) - mean(b).
        Near(0.98383078302, Statistics.tTest(x, b, out h, out p, out ci));
        P(0.0182409092, p);
        Assert.Equal(Reject, h);
        Ci(-2.20383078302, -0.23616921698, ci);

        Near(4.3915503283, Statistics.tTest(x, y2, out h, out p, out ci, true));
        P(0.00174162423, p);
        Ci(0.14546524619, 0.45453475381, ci);

        Near(1.2649110641, Statistics.ZTest(x, 3f, 1.2f, out h, out p, out ci));
        P(0.20590321073, p);
        Ci(2.7362459554, 4.2237540388, ci);

        Statistics.ChiSquareTest(x, 0.8f, out h, out p, out ci);
        P(0.09960708453, p);
        Assert.Equal(Keep, h);
        Ci(0.75474048193, 2.0031860763, ci);

        Near(0.53156146179, Statistics.FTest(x, b, out h, out p, out ci));
        P(0.41689925779, p);
        Ci(0.12665131169, 2.5638363241, ci);
    }

    // One-sided p-values as scipy's alternative='less' (left) and 'greater' (right), with its intervals:
    // left (-INF, upper bound], right [lower bound, +INF), one-sided quantile (t(0.95; 9), t(0.95; 16),
    // z(0.95)); for sigma sqrt(9 s^2/chi2(0.05 | 0.95; 9)) and for var(b)/var(x) a/F(0.05 | 0.95; 7, 9).
    [Theory]
    [InlineData(Left, 0.90004562961, -Inf, 4.1160664149, 0.0091204546, -Inf, -0.40974960583, 0.89704839, -Inf, 4.1041780655, 0, 1.8052248662, 0, 1.9543784829)]
    [InlineData(Right, 0.09995437039, 2.8439335852, Inf, 0.9908795454, -2.0302503942, Inf, 0.10295160537, 2.8558219345, Inf, 0.8002900982, Inf, 0.1614340924, Inf)]
    public void OneSidedTails(THypothesisType tail, double p1, double lo1, double hi1, double p2, double lo2, double hi2, double pz, double loz, double hiz, double loc, double hic, double lof, double hif)
    {
        TVec x = X(), b = Vec(4.2f, 5.1f, 3.9f, 6.0f, 4.8f, 5.5f, 4.4f, 3.7f);
        Statistics.tTest(x, 3f, out THypothesisResult h, out float p, out float[] ci, tail);
        P(p1, p);
        Ci(lo1, hi1, ci);
        Near(0.81025039417, Statistics.tTest(x, b, out h, out p, out ci, false, tail));
        P(p2, p);
        Ci(lo2, hi2, ci);
        Statistics.ZTest(x, 3f, 1.2f, out h, out p, out ci, tail);
        P(pz, p);
        Ci(loz, hiz, ci);
        Statistics.ChiSquareTest(x, 0.8f, out h, out p, out ci, tail);
        Ci(loc, hic, ci);
        Statistics.FTest(x, b, out h, out p, out ci, tail);
        Ci(lof, hif, ci);
    }

    // An Alpha outside (0,1) gives NaN outputs in tTest; FTest raises for a sample of one.
    [Fact]
    public void ParametricErrorPaths()
    {
        Assert.True(float.IsNaN(Statistics.tTest(X(), 3f, out THypothesisResult h, out float p, out float[] ci, Two, 1.5f)));
        Assert.Equal(THypothesisResult.hrNan, h);
        Assert.True(float.IsNaN(p) && float.IsNaN(ci[0]));
        Assert.Throws<EMtxVecException>(() => Statistics.FTest(Vec(1f), X(), out h, out p, out ci));
        Assert.Throws<EMtxVecException>(() => Statistics.tTest(X(), Vec(1f, 2f), out h, out p, out ci, true));
    }

    // binomtest(7, 10) and (9, 10); wilcoxon(w - 1.2, method='exact'); the paired sample has tied
    // |differences| (exact law by enumerating the 2^9 sign patterns of the tied ranks); mannwhitneyu
    // (method='exact' / 'asymptotic', use_continuity=False). Wilcoxon's interval is documented as
    // round(n(n+1)/4 -/+ 0.5 + z*sqrt(n(n+1)(2n+1)/24)).
    [Fact]
    public void NonParametricTests()
    {
        TVec x = X();
        Near(3, Statistics.SignTest(x, 3f, out THypothesisResult h, out float p, out float[] ci));
        P(0.34375, p);
        Statistics.SignTest(x, 3f, out h, out p, out ci, Right);
        P(0.171875, p);
        Statistics.SignTest(x, 3f, out h, out p, out ci, Left);
        P(0.9453125, p);
        Near(1, Statistics.SignTest(x, Vec(1.6f, 3.1f, 2.0f, 5.0f, 4.1f, 2.9f, 2.5f, 3.4f, 4.0f, 3.2f), out h, out p, out ci));
        P(0.021484375, p);
        Assert.Equal(Reject, h);

        TVec w = Vec(1.83f, 0.50f, 1.62f, 2.48f, 1.68f, 1.88f, 1.55f, 3.06f, 1.30f, 0.93f, 2.17f);
        Near(10, Statistics.WilcoxonSign(w, 1.2f, out h, out p, out ci));
        P(0.0419921875, p);
        Assert.Equal(Reject, h);
        Ci(10, 56, ci);
        TVec a = Vec(5.0f, 6.5f, 4.25f, 7.0f, 5.5f, 6.0f, 8.0f, 4.5f, 6.75f, 5.25f), c = Vec(4.5f, 6.0f, 4.5f, 6.0f, 5.0f, 6.0f, 7.25f, 4.75f, 6.0f, 4.25f);
        Near(3, Statistics.WilcoxonSign(a, c, out h, out p, out ci));
        P(0.015625, p);
        Ci(5, 40, ci);

        TVec s = Vec(1.2f, 3.4f, 2.2f, 5.1f, 4.0f, 2.9f), t = Vec(3.8f, 6.1f, 4.4f, 5.6f, 7.2f);
        Near(3, Statistics.MannWhitneyTest(s, t, out h, out p, out ci));
        P(0.028459736916, p);
        Statistics.MannWhitneyTest(s, t, out h, out p, out ci, Left);
        P(0.014229868458, p);
        Statistics.MannWhitneyTest(s, t, out h, out p, out ci, Two, 0.05f, false);
        P(0.030303030303, p);
        Assert.Equal(Reject, h);

        // One-tailed, with and against the data's direction: wilcoxon(w - 1.2 | a - c, alternative='less' |
        // 'greater') exact (the tied pair by enumeration); mannwhitneyu(s, t, alternative='greater') exact, asymptotic.
        Statistics.WilcoxonSign(w, 1.2f, out h, out p, out ci, Left);
        P(0.98388671875, p);
        Assert.Equal(Keep, h);
        Statistics.WilcoxonSign(w, 1.2f, out h, out p, out ci, Right);
        P(0.02099609375, p);
        Statistics.WilcoxonSign(a, c, out h, out p, out ci, Left);
        P(0.994140625, p);
        Statistics.WilcoxonSign(a, c, out h, out p, out ci, Right);
        P(0.0078125, p);
        Statistics.MannWhitneyTest(s, t, out h, out p, out ci, Right, 0.05f, false);
        P(0.99134199134, p);
        Assert.Equal(Keep, h);
        Statistics.MannWhitneyTest(s, t, out h, out p, out ci, Right);
        P(0.98577013154, p);
    }

    // Exact Mann-Whitney above 7 values per sample uses the recurrence; scipy mannwhitneyu exact and
    // asymptotic (use_continuity=False) on the same samples.
    [Theory]
    [InlineData(false, 0.01554001554)]
    [InlineData(true, 0.01643933307)]
    public void MannWhitneyLargerSamples(bool normalApprox, double expected)
    {
        TVec x = Vec(2.1f, 3.4f, 1.9f, 5.6f, 4.4f, 3.35f, 2.8f, 3.9f, 4.1f, 3.3f), b = Vec(4.2f, 5.1f, 3.95f, 6.0f, 4.8f, 5.5f, 4.45f, 3.7f);
        Near(13, Statistics.MannWhitneyTest(x, b, out THypothesisResult h, out float p, out float[] ci, Two, 0.05f, normalApprox));
        P(expected, p);
    }

    // From 20 nonzero differences the sign test is normal: two-tailed with continuity correction,
    // 2*Phi(-(|S+ - S-| - 1)/sqrt(k)); one-tailed without, Phi((2S+ - k)/sqrt(k)). From 15 the Wilcoxon
    // test is normal with the tie-corrected variance (scipy wilcoxon(correction=False, method='approx')
    // two-sided); its one-tailed forms use W+ (Phi of its z-score for left).
    [Fact]
    public void LargeSampleNormalApproximations()
    {
        TVec d = Vec(0.75f, 2.0f, 1.75f, 0.0f, 0.25f, 0.0f, 1.25f, 0.5f, 1.25f, -1.25f, 2.25f, 0.5f, 1.25f, 0.5f, 0.25f, 1.0f, 1.5f, 0.5f, 0.5f, 1.25f, -0.25f, -1.0f, 1.0f, -0.0f);
        Statistics.SignTest(d, 0f, out THypothesisResult h, out float p, out float[] ci);
        P(0.0022502265681, p);
        Statistics.SignTest(d, 0f, out h, out p, out ci, Right);
        P(0.00053155745858, p);

        TVec e = Vec(-1.5f, -0.5f, 0.0f, -0.5f, -1.0f, 0.5f, 1.5f, 0.5f, -0.0f, 1.0f, 1.0f, 0.0f, 1.0f, 1.5f, 0.5f, -0.5f, 1.0f, 0.5f, 1.5f, -1.0f);
        Near(48.5, Statistics.WilcoxonSign(e, 0f, out h, out p, out ci));
        P(0.17874667260, p);
        Ci(35, 118, ci);
        Statistics.WilcoxonSign(e, 0f, out h, out p, out ci, Left);
        P(0.91062666370, p);
        Statistics.WilcoxonSign(e, 0f, out h, out p, out ci, Right);
        P(0.08937333630, p);
    }

    // kstest(g, 'norm') statistics (alternative 'less' = left, 'greater' = right); ks_2samp. The
    // p-values are the documented asymptotic form with A = (sqrt(n) + 0.11/sqrt(n) + 0.12) D, two-tailed
    // 2*sum_(i=1..51) (-1)^(i-1) exp(-2 i^2 A^2), one-tailed exp(-2 A^2); n is n1*n2/(n1+n2) for two samples.
    [Fact]
    public void KolmogorovSmirnov()
    {
        TVec g12 = G12(), g25 = G25();
        Near(0.17464498, Statistics.GOFKolmogorov(g12, out THypothesisResult h, out float p));
        P(0.82004878582, p);
        Assert.Equal(Keep, h);
        Near(0.15412121, Statistics.GOFKolmogorov(g12, out h, out p, null, null, Left));
        P(0.53734112489, p);
        Near(0.17464498, Statistics.GOFKolmogorov(g12, out h, out p, null, null, Right));
        P(0.45042577978, p);

        // A tabulated model CDF: the normal CDF with mean 0.2 and sigma 1.3 given at the sample points
        // (kstest against that CDF).
        TVec cdfY = Vec(0.941703f, 0.024463f, 0.626682f, 0.330526f, 0.364614f, 0.432808f, 0.060111f, 0.429784f, 0.251674f, 0.994673f, 0.570216f, 0.393876f);
        Near(0.23385867, Statistics.GOFKolmogorov(g12, out h, out p, G12(), cdfY));
        P(0.47202912753, p);
        // The logistic CDF (scale 0.7) tabulated on a 241-point grid over -6..6:
        // kstest(g12, lambda t: np.interp(t, gx, gy)).
        float[] gx = new float[241], gy = new float[241];
        for (int i = 0; i < 241; i++) { gx[i] = -6 + 0.05f * i; gy[i] = (float)(1 / (1 + Math.Exp(-gx[i] / 0.7))); }
        Near(0.17380649, Statistics.GOFKolmogorov(g12, out h, out p, Vec(gx), Vec(gy)));
        P(0.82451092389, p);

        Near(0.30666667, Statistics.GOFKolmogorov(g12, g25, out h, out p));
        P(0.36324819241, p);
        Assert.Equal(Keep, h);
        Near(0.30666667, Statistics.GOFKolmogorov(g12, g25, out h, out p, Left));
        Near(0.12666667, Statistics.GOFKolmogorov(g12, g25, out h, out p, Right));
        // Fifty thousand values each (n1 n2 beyond Int32): 0, 2, 4, ... and the same plus 771.
        TVec a = new TVec(), b = new TVec();
        a.Size(50000); a.Ramp(0, 2);
        b.Size(50000); b.Ramp(771, 2);
        Near(0.00772, Statistics.GOFKolmogorov(a, b, out h, out p));
        P(0.10111939991, p);
    }

    // The decision: up to 20 values the tabled critical value (n = 12, two-tailed 0.05: 0.37543), above 20
    // the documented closed form (n = 25: 0.26407 two-tailed, 0.23774 one-tailed, matching
    // scipy.stats.ksone.ppf to 1e-4); outside the 0.005..0.1 grid, Signif against Alpha.
    [Theory]
    [InlineData(Two, 0.05f, 0.24006119, 0.09494854056, THypothesisResult.hrNotReject)]
    [InlineData(Left, 0.05f, 0.24006119, 0.04747935210, THypothesisResult.hrReject)]
    [InlineData(Right, 0.05f, 0.03899922, 0.92272156646, THypothesisResult.hrNotReject)]
    [InlineData(Two, 0.25f, 0.24006119, 0.09494854056, THypothesisResult.hrReject)]
    public void KolmogorovDecision(THypothesisType tail, float alpha, double d, double expected, THypothesisResult result)
    {
        Near(d, Statistics.GOFKolmogorov(G25(), out THypothesisResult h, out float p, null, null, tail, alpha));
        P(expected, p);
        Assert.Equal(result, h);
    }

    // chisquare([18,25,22,15,20], 20) (right tail; two-tailed doubles the smaller tail as documented).
    // Against a fitted normal (mean, sample sigma): np.histogram(g25, 5) counts against 25 times the
    // normal CDF differences over the bin edges, the outer cells reaching -inf and +inf (CDF 0 and 1):
    // chisquare(counts, expected, ddof=2), i.e. 5 - 2 - 1 degrees of freedom.
    [Fact]
    public void ChiSquareGoodnessOfFit()
    {
        TVec o = Vec(18, 25, 22, 15, 20), e = Vec(20, 20, 20, 20, 20);
        Statistics.GOFChi2Test(o, e, 100, 4, out THypothesisResult h, out float p, Right);
        P(0.57469720583, p);
        Statistics.GOFChi2Test(o, e, 100, 4, out h, out p);
        P(0.85060558834, p);
        Statistics.GOFChi2Test(G25(), TDistribution.dsNormal, 5, out h, out p, Right);
        P(0.15046168242, p);
        Assert.Equal(Keep, h);
    }

    // Lilliefors: the statistic by hand; its p-value from 100000 simulated standard normal samples in
    // numpy (0.185 for g12, 0.439 for g25). The routine simulates without a fixed seed (its standard error
    // is about 0.01 at the default MCTol2), so only a band.
    [Fact]
    public void Lilliefors()
    {
        Near(0.20308755, Statistics.GOFLillieTest(G12(), out THypothesisResult h, out float p));
        Assert.InRange(p, 0.13, 0.24);
        Assert.Equal(Keep, h);
        Near(0.12113721, Statistics.GOFLillieTest(G25(), out h, out p));
        Assert.InRange(p, 0.38, 0.50);
    }

    // scipy.stats.shapiro (W and p as the right tail) for sorted samples of 8 (small-sample branch) and 25. Shapiro-Francia by Royston (1993): W' = (m'x)^2/(m'm Sxx) with Blom scores,
    // ln(1-W') ~ N(-1.2725 + 1.0521(ln ln n - ln n), 1.0308 - 0.26758(ln ln n + 2/ln n)).
    [Theory]
    [InlineData(8, 0.87839592, 0.18178275228, 0.86642074, 0.12056620322)]
    [InlineData(25, 0.93386370, 0.10675505549, 0.91642164, 0.04301553847)]
    public void ShapiroWilkAndFrancia(int n, double w, double pw, double wf, double pf)
    {
        TVec g = n == 8 ? G8() : G25();
        g.SortAscend();
        Near(w, Statistics.ShapiroWilks(g, out THypothesisResult h, out float p, Right));
        P(pw, p, 2e-3);
        Near(wf, Statistics.ShapiroFrancia(g, out h, out p, Right));
        P(pf, p, 2e-3);
        Assert.Equal(pf <= 0.05 ? Reject : Keep, h);
    }

    // The default two-tailed tests take the same upper tail: shapiro(d).pvalue, and Royston's
    // Shapiro-Francia as above (the smaller tail was 0.30 and 0.094).
    [Fact]
    public void ShapiroWilkAndFranciaTwoTailedIsTheUpperTail()
    {
        TVec d = Vec(4.9f, 5.1f, 5.2f, 5.4f, 5.6f, 5.8f, 5.9f, 6.0f);
        Statistics.ShapiroWilks(d, out THypothesisResult h, out float p);
        P(0.70099312, p, 2e-3);
        Statistics.ShapiroFrancia(d, out h, out p);
        P(0.90629270, p, 2e-3);
        Assert.Equal(Keep, h);
    }

    // Royston's small samples (AS R94) as scipy.stats.shapiro: n = 3 (a = sqrt(1/2), exact p) and n = 5
    // (one corrected coefficient at each end).
    [Fact]
    public void ShapiroWilkSmallSamples()
    {
        Near(0.94462663, Statistics.ShapiroWilks(Vec(2.1f, 3.0f, 5.2f), out THypothesisResult h, out float p));
        P(0.54632509, p, 1e-4);
        Near(0.91648048, Statistics.ShapiroWilks(Vec(1.2f, 1.9f, 2.3f, 3.8f, 4.1f), out h, out p), 1e-5);
        P(0.50749451, p, 1e-4);
    }

    // Bera-Jarque: scipy.stats.jarque_bera (population moments; chi2(2) upper tail).
    // Anderson-Darling by hand: A2 (1 + 0.75/n + 2.25/n^2) for the normal and lognormal (ln data),
    // A2 (1 + 0.2/sqrt(n)) for the exponential fitted by the mean; the normal p-value is the documented
    // Lugannani-Rice saddlepoint of the asymptotic law sum chi2_1/(j(j+1)), upper tail.
    // Grubbs by hand: G = max|z|, critical (n-1)/sqrt(n) sqrt(t^2/(n-2+t^2)) with t(1-Alpha/(2n); n-2),
    // Signif 2n (one-tailed n) * t.sf at the back-transformed G, and mean -/+ the critical value * s.
    [Fact]
    public void NormalityAndOutliers()
    {
        TVec g12 = G12(), g8 = G8();
        Near(0.95590472, Statistics.GOFBeraJarqueTest(g12, out THypothesisResult h, out float p));
        P(0.62005173584, p);

        g12.SortAscend();
        Near(0.57098368, Statistics.AndersonDarling(g12, TDistribution.dsNormal, out h, out p));
        P(0.64264781839, p, 2e-3);
        Assert.Equal(Keep, h);
        Near(0.18941975, Statistics.AndersonDarling(g8, TDistribution.dsLogNormal, out h, out p));
        P(0.98740235197, p, 2e-3);
        Near(0.97721897, Statistics.AndersonDarling(g8, TDistribution.dsExp, out h, out p));
        // Weibull with scipy's fit of g8 (shape 1.88423, scale 3.75779), the same small-sample factor.
        Near(0.31998, Statistics.AndersonDarling(g8, TDistribution.dsWeibull, out h, out p), 2e-3);

        Near(2.06630467, Statistics.GrubbsTest(g8, out h, out p, out float[] ci));
        P(0.07921085592, p);
        Assert.Equal(Keep, h);
        Ci(-0.99728380, 7.62228380, ci);
        Statistics.GrubbsTest(g8, out h, out p, out ci, Right);
        P(0.03960542796, p);
        Assert.Equal(Reject, h);
        Ci(-0.80477417, 7.42977417, ci);
    }

    // Anderson-Darling p for exponential and Weibull data. e, w: sorted numpy draws (exponential(2), 3 weibull(2))
    // with anderson(e, 'expon') and anderson(log(w), 'gumbel_l') statistics 0.33127, 0.25725; their largest
    // value set (scipy brentq) so that these equal, in turn, scipy's critical values for n = 20 (listed below
    // with their levels). The code returns A2 (1 + 0.2/sqrt n). Then a normal(5, 0.7) and a two-peaked draw.
    [Fact]
    public void AndersonDarlingExpWeibull()
    {
        TVec e = Vec(0.02f, 0.04f, 0.12f, 0.15f, 0.5f, 0.59f, 0.71f, 0.95f, 1.04f, 1.05f, 1.27f, 1.55f, 1.81f, 2.03f, 2.36f, 2.45f, 2.79f, 2.81f, 4.39f, 6.15f);
        TVec w = Vec(0.36f, 0.42f, 0.47f, 0.91f, 1.15f, 1.29f, 1.98f, 2.06f, 2.1f, 2.47f, 2.75f, 2.78f, 2.96f, 3.46f, 3.78f, 4.32f, 4.88f, 4.97f, 5.15f, 6.96f);
        Statistics.AndersonDarling(e, TDistribution.dsExp, out THypothesisResult h, out float p);
        Assert.Equal(Keep, h);
        Statistics.AndersonDarling(w, TDistribution.dsWeibull, out h, out p);
        Assert.Equal(Keep, h);
        double[] le = { 0.15, 0.1, 0.05, 0.025, 0.01 }, ce = { 0.895, 1.047, 1.302, 1.559, 1.9 }, ve = { 16.17, 17.72, 20.14, 22.43, 25.31 };
        double[] lw = { 0.25, 0.1, 0.05, 0.025, 0.01 }, cw = { 0.454, 0.61, 0.725, 0.839, 0.994 }, vw = { 16.1, 20.03, 23.21, 26.7, 32.18 };
        for (int i = 0; i < 5; i++)
        {
            e.Values[19] = (float)ve[i];
            Near(ce[i] * (1 + 0.2 / Math.Sqrt(20)), Statistics.AndersonDarling(e, TDistribution.dsExp, out h, out p), 1e-3);
            Assert.InRange(p, le[i] - 0.005, le[i] + 0.005);
            w.Values[19] = (float)vw[i];
            Near(cw[i] * (1 + 0.2 / Math.Sqrt(20)), Statistics.AndersonDarling(w, TDistribution.dsWeibull, out h, out p), 1e-3);
            Assert.InRange(p, lw[i] - 0.005, lw[i] + 0.005);
        }

        Statistics.AndersonDarling(Vec(3.21f, 3.59f, 4.26f, 4.39f, 4.53f, 4.6f, 4.68f, 4.75f, 4.8f, 4.84f, 4.85f, 5.16f, 5.29f, 6.43f, 7.33f), TDistribution.dsExp, out h, out p);
        Assert.Equal(Reject, h);
        Statistics.AndersonDarling(Vec(1.38f, 1.43f, 1.44f, 1.51f, 1.64f, 1.66f, 1.79f, 1.96f, 5.75f, 5.87f, 5.88f, 5.91f, 6.27f, 6.5f, 6.97f), TDistribution.dsWeibull, out h, out p);
        Assert.Equal(Reject, h);
        e.Size(20, true);
        Assert.Throws<EMtxVecException>(() => Statistics.AndersonDarling(e, TDistribution.dsExp, out h, out p));
    }

    // T7 by hand in numpy. One sample: T2 = n (xbar-mu)' S^-1 (xbar-mu), F = (n-p)/((n-1)p) T2 ~ F(p, n-p);
    // without Means the p-1 difference contrasts C (rows e_i - e_(i+1)): n (C xbar)'(C S C')^-1 (C xbar)
    // with F(p-1, n-p+1). Two samples, pooled S: F = (N-p-1)/((N-2)p) T2 ~ F(p, N-p-1); unequal: T2 with
    // S1/n1 + S2/n2 and the Nel-van der Merwe nu (rounded, as T2Stat takes an integer) in F(p, nu-p+1).
    // Box's M = (N-2) ln|Sp| - sum (n_i-1) ln|S_i| with Box's F approximation (c2 > c1^2 here).
    [Fact]
    public void MultivariateTests()
    {
        TMtx x1 = X1(), x2 = X2();
        Near(8.4827091, Statistics.HotellingT2One(x1, Vec(1, 2, 3), out float p, out THypothesisResult h));
        P(0.14446232528, p);
        Assert.Equal(Keep, h);
        Near(31.323320, Statistics.HotellingT2One(x1, null, out p, out h));
        P(0.00118594558, p);
        Assert.Equal(Reject, h);

        Near(15.424486, Statistics.HotellingT2Two(x1, x2, out p, out h, out float v));
        P(0.01438616853, p);
        Near(20, v);
        Near(13.993567, Statistics.HotellingT2Two(x1, x2, out p, out h, out v, null, false));
        Near(18.719649, v);
        P(0.02190162822, p);

        Near(5.8697566, Statistics.MBoxTest(x1, x2, out p, out h, out int df1, out int df2));
        P(0.55815711797, p);
        Assert.Equal(6, df1);
        Assert.Equal(2613, df2);
        // Two variables in equal samples of 4 (the first rows of both) give c2 < c1^2: F = df2 M / (df1 (b - M)),
        // b = df2 / (1 - c1 + 2/df2).
        Near(1.5730210, Statistics.MBoxTest(Mtx(4, 2, 0.2f, 0, 1.4f, 3.7f, 0.4f, 0.8f, 2.6f, 2.4f), Mtx(4, 2, 0.5f, 0.8f, 0.5f, 3.4f, -0.6f, 2.5f, 1.8f, 2.2f), out p, out h, out df1, out df2));
        Assert.Equal(6480, df2);
        P(0.79989044919, p, 1e-4);
    }

    // Bartlett in numpy from the eigenvalues l (descending) of np.cov, with the code's formula and its n-1
    // factor: test k = 14 (q ln mean(l[k:]) - sum ln l[k:]), q = 4-k, gives 50.03375, 20.46588, 1.385626;
    // p = chi2.sf(stat, (q-1)(q+2)/2). Data: 15 x 4, two strong components (l = 14.53, 3.94, 0.729, 0.386).
    [Fact]
    public void BarlettDimensions()
    {
        TVec signif = new TVec();
        Statistics.BarlettTest(Mtx(15, 4, -0.1f, 0.6f, -2.1f, -2.7f, 7.6f, 6.8f, 4f, 2.3f, 2.1f, 0.6f, 0.2f, 0.1f, 0.1f, 0.4f, 0.1f, 1.3f, 0.9f, 1.5f, -1.5f, 0.3f, 1.9f, 1.7f, 1.1f, 0.8f, -0.5f, -0.8f, -1.3f, -0.1f, -4.4f, -1.9f, -2.7f, -2.8f, 1.2f, 1.3f, -1.6f, -2.6f, 1.8f, 4.2f, -1.2f, -0.3f, 0.9f, 2.6f, 1f, 0.4f, -1.4f, -3.3f, 1.1f, 0.8f, 1.6f, -1.3f, 2.2f, 0.8f, 2.5f, 3.2f, 2.9f, 1.7f, 0f, -2.3f, 0.4f, 0.3f), out int numDim, signif);
        Assert.Equal(2, numDim);
        P(1.0616102e-07, signif.Values[0], 0.5);
        P(0.0010215288, signif.Values[1], 2e-3);
        P(0.50016715, signif.Values[2]);
        TMtx c = new TMtx();
        c.Size(3, 2, true);
        Assert.Throws<EMtxVecException>(() => Statistics.BarlettTest(c, out numDim, signif));
    }

    // Large samples: Box's M from more than 20 rows is M(1-c1) ~ chi2(p(p+1)/2); Hotelling from 50
    // observations on is T2 ~ chi2(p). Data x(i,j) = ((i(j+a) + b j + i^2) mod 7)/2, the second sample's
    // first column doubled.
    [Fact]
    public void MultivariateLargeSamples()
    {
        TMtx x1 = Gen(30, 3, 5, 1), x2 = Gen(25, 4, 2, 2);
        Near(14.728027, Statistics.MBoxTest(x1, x2, out float p, out THypothesisResult h, out int df1, out int df2));
        P(0.00274791726, p);
        Assert.Equal(Reject, h);
        Near(11.756978, Statistics.HotellingT2Two(x1, x2, out p, out h, out float v));
        P(0.00279901099, p);
    }

    private static TMtx Gen(int n, int a, int b, float scale0)
    {
        TMtx m = new TMtx();
        m.Size(n, 2);
        for (int i = 0; i < n; i++)
            for (int j = 0; j < 2; j++)
                m.Values[i, j] = ((i * (j + a) + b * j + i * i) % 7) * 0.5f * (j == 0 ? scale0 : 1);
        return m;
    }
}
