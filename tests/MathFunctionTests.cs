/*
 * Checks the scalar, complex, polynomial, Toeplitz, optimizer, formatting and array routines
 * against fixed reference values, each fact building its inputs with the Vec and Mtx helpers and
 * comparing with the Near helpers imported from StatisticsTests. The two private helpers extend
 * that to complex data: CVec builds a complex vector from interleaved real and imaginary parts,
 * and NearC checks both parts of a TCplx. Facts share no state; an output vector is reused across
 * calls within one fact, and the assertions on its Complex flag show each call sets the output's
 * type from the input.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using static StatisticsTests;

// The scalar, complex and unit functions the signal components call. Reference values: scipy 1.10
// (special.ellipk/ellipe/ellipj, linalg.solve_toeplitz, stats.norm.pdf), numpy 1.24 (poly, polyval,
// sqrt, log, power, interp), or worked by hand.
public class MathFunctionTests
{
    /// <summary>
    /// Both parts are checked against the same tolerance, so a result that is off only in its
    /// imaginary part still fails.
    /// </summary>
    private static void NearC(double re, double im, TCplx actual, double tol = 1e-5)
    {
        Near(re, actual.Re, tol);
        Near(im, actual.Im, tol);
    }

    /// <summary>
    /// Pairs are read as re, im: CVec(3, 0, 1, 0.5f, 0.2f, -0.4f) holds 3, 1+0.5i and 0.2-0.4i.
    /// </summary>
    private static TVec CVec(params float[] reIm)
    {
        TVec v = new TVec();
        v.SetIt(true, reIm);
        return v;
    }

    [Fact]
    public void EllipticIntegralsAndJacobiFunctionsMatchScipy()
    {
        float E = 0;
        // The argument is the parameter m, as in scipy's ellipk, not the modulus k: K(m = 0.3) =
        // 1.71389.
        Near(1.713889448178791, SpecialFuncs.EllipComplete(0.3f), 1e-6);
        // This overload also returns the complete integral of the second kind, E(m), through the
        // ref argument.
        Near(2.5780921133481733, SpecialFuncs.EllipComplete(0.9f, 1.192093e-07f, ref E), 1e-6);
        Near(1.1047747327040733, E, 1e-6);
        Near(3.6956373629898747, SpecialFuncs.EllipComplete(0.99f, 1.192093e-07f, ref E), 1e-5);
        Near(1.015993545025224, E, 1e-6);
        // At m = 1 the first kind diverges to +infinity while E(1) is exactly 1.
        Assert.True(float.IsPositiveInfinity(SpecialFuncs.EllipComplete(1f, 1e-7f, ref E)));
        Assert.Equal(1f, E);

        float sn = 0, cn = 0, dn = 0;
        // The results obey sn^2 + cn^2 = 1: 0.62434^2 + 0.78115^2 = 0.38980 + 0.61020.
        SpecialFuncs.EllipJacoby(0.7f, 0.5f, 1.192093e-07f, ref sn, ref cn, ref dn);
        Near(0.6243400909662173, sn, 1e-6); Near(0.7811526424536344, cn, 1e-6); Near(0.8972734953213249, dn, 1e-6);
        SpecialFuncs.EllipJacoby(2.0f, 0.95f, 1.192093e-07f, ref sn, ref cn, ref dn);
        Near(0.9735667962273955, sn, 1e-6); Near(0.22840248090492563, cn, 1e-5); Near(0.3155302023885331, dn, 1e-5);
        // Near m = 1 cn and dn become small, so their tolerance is loosened to 1e-4.
        SpecialFuncs.EllipJacoby(3.0f, 0.999f, 1.192093e-07f, ref sn, ref cn, ref dn);
        Near(0.9952931283378843, sn, 1e-5); Near(0.0969102093867703, cn, 1e-4); Near(0.1018930669609286, dn, 1e-4);
        // The limits m = 0 and m = 1 are sin/cos/1 and tanh/sech/sech.
        SpecialFuncs.EllipJacoby(1.2f, 0f, 1e-7f, ref sn, ref cn, ref dn);
        Near(Math.Sin(1.2), sn, 1e-6); Near(Math.Cos(1.2), cn, 1e-6); Assert.Equal(1f, dn);
        SpecialFuncs.EllipJacoby(1.2f, 1f, 1e-7f, ref sn, ref cn, ref dn);
        Near(Math.Tanh(1.2), sn, 1e-6); Near(1 / Math.Cosh(1.2), cn, 1e-6); Near(1 / Math.Cosh(1.2), dn, 1e-6);
    }

    [Fact]
    public void LevinsonSolvesTheYuleWalkerToeplitzSystem()
    {
        TVec a = new TVec();
        // The coefficients a[1..3] solve the Toeplitz system built from R[0..2] against -R[1..3];
        // first row: 4(-0.70611) + 2.5(0.09157) + 1.2(0.07960) = -2.5.
        Toeplitz.Levinson(Vec(4, 2.5f, 1.2f, 0.3f), a);
        Assert.False(a.Complex);
        Near(new double[] { 1, -0.7061101549, 0.0915662651, 0.0796041308 }, a, 1e-5);

        // Hermitian: R[-k] = conj(R[k]) (scipy solve_toeplitz with column R and row conj(R)).
        Toeplitz.Levinson(CVec(3, 0, 1, 0.5f, 0.2f, -0.4f), a);
        Assert.True(a.Complex);
        NearC(1, 0, a.CValues[0]);
        NearC(-0.3870967742, -0.2580645161, a.CValues[1]);
        NearC(0.0193548387, 0.2838709677, a.CValues[2]);

        // A zero-lag value of 0 is rejected with EMtxVecException instead of dividing by zero.
        Assert.Throws<EMtxVecException>(() => Toeplitz.Levinson(Vec(0, 1), a));
    }

    [Fact]
    public void PolynomialsFromRootsAndMatricesAndTheirValues()
    {
        TVec c = new TVec();
        // Roots 1, -2, 3 give (x-1)(x+2)(x-3) = x^3 - 2x^2 - 5x + 6, highest power first.
        Polynoms.PolyCoeff(Vec(1, -2, 3), c);
        Assert.False(c.Complex);
        Near(new double[] { 1, -2, -5, 6 }, c);
        // A conjugate pair plus a real root gives real coefficients, (x^2 - 2x + 2)(x - 0.5), yet
        // the output stays complex because the input was.
        Polynoms.PolyCoeff(CVec(1, 1, 1, -1, 0.5f, 0), c);
        Assert.True(c.Complex);
        double[] expected = { 1, -2.5, 3, -1 };
        for (int i = 0; i < 4; i++) NearC(expected[i], 0, c.CValues[i]);

        // Characteristic polynomial det(xI - A).
        Polynoms.PolyCoeff(Mtx(4, 4, 2, 1, 0, 3, 1, -1, 4, 0, 0.5f, 2, 1, 1, 1, 0, -2, 3), c);
        // The x^3 coefficient is minus the trace: 2 - 1 + 1 + 3 = 5.
        Near(new double[] { 1, -5, -5, 48, -19 }, c, 1e-5);

        TVec y = new TVec();
        // The first argument holds the evaluation points, the second the coefficients of x^2 + 2x
        // + 3; at 0.5i: -0.25 + i + 3 = 2.75 + i.
        Polynoms.PolyEval(CVec(0, 0.5f, 1, 2), Vec(1, 2, 3), y);
        NearC(2.75, 1, y.CValues[0]);
        NearC(2, 8, y.CValues[1]);

        // Only leading zeros go; the inner zero of 2x^2 + 1 stays.
        Polynoms.StripLeadZeros(Vec(0, 0, 2, 0, 1), y);
        Near(new double[] { 2, 0, 1 }, y);
        // An all-zero polynomial keeps one zero rather than becoming empty.
        Polynoms.StripLeadZeros(Vec(0, 0), y);
        Near(new double[] { 0 }, y);

        // Piecewise linear: 2.5 lies on the segment from (1, 3) to (3, -1), slope -2, giving 3 - 3
        // = 0.
        Polynoms.Interpolate(Vec(0, 1, 3), Vec(1, 3, -1), Vec(0.5f, 2.5f, 3, 4), y);
        Near(new double[] { 2, 0, -1, -3 }, y); // beyond the last point the last segment goes on
    }

    [Fact]
    public void MinBrentFindsTheMinimumInEitherBracketOrder()
    {
        // The objective reads its variable from p.Values[0]; c carries the constants array passed
        // to MinBrent, and the returned count is the number of iterations used.
        TRealFunction cos = (p, c, o) => (float)Math.Cos(p.Values[0]);
        float x;
        int iter = Optimization.MinBrent(2, 5, cos, new float[0], new object[0], out x, 100, 1e-7f, null);
        Near(Math.PI, x, 1e-3);
        Assert.InRange(iter, 1, 99);

        TStrings log = new TStrings();
        TRealFunction shifted = (p, c, o) => (p.Values[0] - c[0]) * (p.Values[0] - c[0]) + 1;
        // The bracket is given reversed (4 before -3), the shift 0.75 comes in through the
        // constants, and a non-null TStrings collects log lines.
        Optimization.MinBrent(4, -3, shifted, new float[] { 0.75f }, new object[0], out x, 100, 1e-7f, log);
        Near(0.75, x, 1e-3);
        Assert.True(log.Count > 0);

        // A minimum at the bracket's edge is approached from inside.
        Optimization.MinBrent(0, 1, shifted, new float[] { 2 }, new object[0], out x, 100, 1e-7f, null);
        Near(1, x, 1e-3);
    }

    [Fact]
    public void ComplexArithmetic()
    {
        TCplx a = Math387.Cplx(3, -4);
        Assert.Equal(5f, Math387.CAbs(a));
        // The principal root: (2 - i)^2 = 4 - 4i - 1 = 3 - 4i.
        NearC(2, -1, Math387.CSqrt(a));
        // A negative real argument yields a complex root, 2i.
        NearC(0, 2, Math387.CSqrt(-4));
        NearC(0, Math.PI, Math387.Ln(-1));
        NearC(0.34657359027997264, 0.7853981633974483, Math387.Ln(Math387.Cplx(1, 1)));
        NearC(-11, -2, Math387.IntPower(Math387.Cplx(1, 2), 3));
        // A negative power inverts: (1+2i)^-2 = 1/(-3+4i) = (-3-4i)/25.
        NearC(-0.12, -0.16, Math387.IntPower(Math387.Cplx(1, 2), -2));
        NearC(1, 0, Math387.IntPower(a, 0));
        NearC(-7, -24, Math387.CSqr(a));
        NearC(0.12, 0.16, Math387.CInv(a));
        NearC(6, -8, Math387.CMul(2, a));
        NearC(6, -8, Math387.CMul(a, 2));
        NearC(11, 2, Math387.CMul(a, Math387.Cplx(1, 2)));
        NearC(4, -4, Math387.CAdd(1, a));
        NearC(-2, 4, Math387.CSub(1, a));
        NearC(-3, 4, Math387.Neg(a));
        NearC(3, 4, Math387.Conj(a));
        NearC(Math.Cos(0.3), Math.Sin(0.3), Math387.Expj(0.3f));
        Assert.True(Math387.Equal(Math387.C_ZERO, 0));
        // Complex values are ordered by magnitude here: 3-4i beats 4.9 only because 5 > 4.9, its
        // real part being smaller.
        Assert.True(Math387.Bigger(a, Math387.Cplx(4.9f, 0)));
        Assert.True(Math387.Smaller(Math387.Cplx(0, -4.9f), a));
        // Real bases keep the double result of the real IntPower.
        Assert.Equal(1e9, Math387.IntPower(1000, 3));
    }

    [Fact]
    public void ScalarRulesRangesAndPowersOfTwo()
    {
        // With tolerance 1e-4, values closer than that count as equal, and Bigger needs a lead
        // larger than it.
        Assert.True(Math387.Equal(1f, 1.00001f, 1e-4f));
        Assert.False(Math387.Bigger(1.00001f, 1f, 1e-4f));
        Assert.True(Math387.Bigger(1.001f, 1f, 1e-4f));
        Assert.True(Math387.Smaller(0.999f, 1f, 1e-4f));
        // The middle argument is the value tested, and the bounds are inclusive: 3 lies in [0, 3].
        Assert.True(Math387.CheckRange(0, 3, 3));
        Assert.False(Math387.CheckRange(0f, -0.1f, 1f));
        float f = 400; Math387.LimitRange(13f, ref f, 300f); Assert.Equal(300f, f);
        int i = -5; Math387.LimitRange(1, ref i, 10000); Assert.Equal(1, i);
        Assert.Equal(7L, Math387.EnsureRange(0L, 9L, 7L));
        Assert.Equal(5L, Math387.Max(0, 5L));

        Assert.Equal(8, Math387.LargestExp2(8));
        // LargestExp2 rounds up to a power of two (6 gives 8) and SmallestExp2 rounds down (5
        // gives 4); LargestLog2(1000) is 10 since 2^10 = 1024.
        Assert.Equal(8, Math387.LargestExp2(6));
        Assert.Equal(10, Math387.LargestLog2(1000));
        Assert.Equal(4, Math387.SmallestExp2(5));
        Assert.Equal(8, Math387.SmallestExp2(8));
        Assert.Equal(1, Math387.SmallestExp2(1));
        // 7.9 / 2 = 3.95 is truncated to 3.
        Assert.Equal(3, Math387.TruncDiv(7.9f, 2));

        Near(-0.3, Math387.Rem(-2.3f, 1), 1e-6);  // the sign of the dividend
        Near(0.7, Math387.Rem(2.7f, 1), 1e-6);
        // 3π + 0.5 is wrapped by subtracting 4π, giving -π + 0.5.
        Near(-Math.PI + 0.5, Math387.FixAngle((float)(3 * Math.PI + 0.5)), 1e-5);
        Near(3, Math387.LogN(2, 8), 1e-6);
        Near(100, Math387.Exp10(2), 1e-6);
        Near(0.5, Math387.ArcSinh(Math387.Sinh(0.5f)), 1e-6);
        Near(2, Math387.ArcCosh(Math387.Cosh(2)), 1e-6);
        Near(1 / Math.Tan(0.4), Math387.Cot(0.4f), 1e-6);
        Near(180, Math387.RadToDeg(Math387.DegToRad(180)), 1e-6);
    }

    [Fact]
    public void NumbersAndShortStringsRoundTrip()
    {
        // With 15 digits the text parses back to the identical float under the current culture.
        foreach (float x in new[] { 0.1f, 1f / 3, -12345.678f, 6.02e23f, 1.5e-30f })
            Assert.Equal(x, float.Parse(Math387.SampleToStr(x, 0, 15)));
        // The default keeps seven significant digits: 1234.5678 becomes 1234.568.
        Assert.Equal(1234.568f.ToString(), Math387.SampleToStr(1234.5678f));
        Assert.Equal(44100f.ToString(), Math387.SampleToStr(44100, 0, 7));
        Assert.Equal(2.5f.ToString("F3"), Math387.SampleToStr(2.5f, 3, 7));
        // A single is formatted as a single, without the digits of its double widening.
        Assert.Equal(0.1f.ToString("0.###"), Math387.FormatSample("0.###############", 0.1f));
        // Both argument orders of FormatSample give the same text.
        Assert.Equal(Math387.FormatSample("0.00", 1.005f), Math387.FormatSample(1.005f, "0.00"));
        Assert.Equal("-42", Math387.IntToStr(-42));

        MemoryStream s = new MemoryStream();
        MtxVecUtils.WriteShortString(s, "Kanal é1");
        MtxVecUtils.WriteShortString(s, new string('x', 300));
        s.Position = 0;
        Assert.Equal("Kanal é1", MtxVecUtils.ReadShortString(s));
        Assert.Equal(new string('x', 255), MtxVecUtils.ReadShortString(s)); // one length byte: at most 255
        Assert.Throws<EndOfStreamException>(() => MtxVecUtils.ReadShortString(s));

        byte[] b = null;
        // A null array has length 0 rather than throwing; ASetLength allocates through the ref
        // argument.
        Assert.Equal(0, MtxVecUtils.aGetLength(b));
        MtxVecUtils.ASetLength(ref b, 3);
        Assert.Equal(3, MtxVecUtils.aGetLength(b));
    }

    [Fact]
    public void ArrayKernelsAndMatrixRows()
    {
        float[] a = { 9, 1, 2, 3 }, d = { 0, 0, 0, 0 };
        RtlVclOptimized.CopyFloatArray(a, 1, d, 0, 2, 3);
        RtlVclOptimized.AddFloatArray(a, 1, d, 1, 3);
        Assert.Equal(new float[] { 2, 5, 8, 3 }, d);
        float r = 0;
        RtlVclOptimized.DotProductSingle(a, 1, d, 0, 3, ref r);
        Assert.Equal(1 * 2 + 2 * 5 + 3 * 8f, r);
        TDCplx dc = default(TDCplx);
        // Real {1, 2} from a[1] times {1+2i, -i}: (1+2i) + 2(-i) = 1 + 0i.
        RtlVclOptimized.DotProductSplitComplex(a, 1, new[] { new TCplx(1, 2), new TCplx(0, -1) }, 0, 2, ref dc);
        Assert.Equal(1.0, dc.Re);
        Assert.Equal(0.0, dc.Im);

        int n = 2, inc1 = 1, inc2 = 2;
        // The ref arguments give count and strides: a from index 1 with stride 1 is {1, 2}, a from
        // 0 with stride 2 is {9, 2}.
        Assert.Equal(1 * 9 + 2 * 2f, MtxVecInt.Intrinsic_vsDotProd_32f_p(ref n, a, 1, ref inc1, a, 0, ref inc2));
        TCplx sc = default(TCplx);
        TCplx[] z = { new TCplx(1, 1), new TCplx(2, 0), new TCplx(0, 3) };
        MtxVecInt.Intrinsic_vcDotProd_32fc_p(ref sc, ref n, z, 0, ref inc2, z, 1, ref inc1);
        NearC(-7, 2, sc); // z[0]*z[1] + z[2]*z[2] = (1+i)*2 + (3i)^2, no conjugation

        // Matrices as arrays of rows: the rows of EnlistIt go back into the matrix at DismissIt.
        TMtx m1 = Mtx(2, 2, 1, 2, 3, 4), m2 = Mtx(1, 3, 5, 6, 7);
        float[][] w = null, x = null, y = null, v = null;
        // Enlist exposes each matrix's rows as a jagged array, so w[1] is the second row of m1.
        MtxVec.Enlist(m1, m2, m1, m2, ref w, ref x, ref y, ref v);
        Assert.Equal(new float[] { 3, 4 }, w[1]);
        Assert.Equal(new float[] { 5, 6, 7 }, x[0]);
        MtxVec.EnlistIt(m1, m2, out w, out x);
        w[1][0] = 30;
        x[0][2] = 70;
        // DismissIt also sets the row references to null, so the arrays must not be used after it.
        MtxVec.DismissIt(m1, m2, ref w, ref x);
        Assert.Null(w);
        Assert.Equal(30f, m1.Values[1, 0]);
        Assert.Equal(70f, m2.Values[0, 2]);
    }

    [Fact]
    public void NormalDensityMatchesScipy()
    {
        TVec p = new TVec();
        // -1 and 2 lie symmetric about the mean 0.5, so their densities match; at the mean 1/(1.5
        // sqrt(2π)) = 0.26596.
        Probabilities.NormalPDF(Vec(-1, 0.5f, 2), 0.5f, 1.5f, p);
        Near(new double[] { 0.1613138163, 0.2659615203, 0.1613138163 }, p, 1e-6);
    }
}
