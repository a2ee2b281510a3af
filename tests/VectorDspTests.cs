/*
 * Checks the float vector and matrix library's transforms, complex arithmetic, linear algebra,
 * block copies, sub-range views and statistics against fixed expected numbers. The helpers Vec,
 * Mtx and Near come from StatisticsTests through the static import, and Near compares the results
 * element by element within a tolerance. Each test reuses destination objects such as s, r and f
 * across calls, so state that a call leaves on an object carries into the next call. For example,
 * the odd-length flag set by one FFT is what a later IFFTToReal reads.
 */
using System;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using static StatisticsTests;

// The vector and matrix methods the signal components (010) call: Fourier and cosine transforms,
// spectra and complex parts, sub-ranges, matrix blocks and products. Reference values: numpy 1.24
// (numpy.fft, numpy.linalg), scipy 1.10 (scipy.fft.dct/idct with norm='ortho', scipy.signal.hilbert,
// scipy.stats), or worked by hand in the comments.
public class VectorDspTests
{
    /// <summary>
    /// Reads the floats as interleaved real and imaginary pairs, so four floats make a two-element
    /// complex vector.
    /// </summary>
    private static TVec Cplx(params float[] reIm)
    {
        TVec v = new TVec();
        v.SetIt(true, reIm);
        return v;
    }

    /// <summary>
    /// Asserts that the vector is complex and has one element per re/im pair, then checks each part
    /// separately within tol.
    /// </summary>
    private static void NearC(double[] reIm, TMtxVec actual, double tol = 1e-4)
    {
        Assert.True(actual.Complex);
        Assert.Equal(reIm.Length / 2, actual.Length);
        for (int i = 0; i < actual.Length; i++)
        {
            Near(reIm[2 * i], actual.CValues[i].Re, tol);
            Near(reIm[2 * i + 1], actual.CValues[i].Im, tol);
        }
    }

    [Fact]
    public void FFTOfRealDataIsTheCCSHalfSpectrumAndIFFTToRealRestoresIt()
    {
        // numpy.fft.rfft of 8 (radix 2), 6 and 5 (Bluestein) values.
        TVec x8 = Vec(0.5f, 1, -2, 3, 0, 1, 2, -1), x6 = Vec(1, 2, 0, -1, 3, 0.5f), x5 = Vec(2, -1, 0.5f, 4, 1);
        TVec s = new TVec();
        // With ConjugateExtend false, 8 real values give only n/2+1 = 5 bins, and the imaginary
        // parts of bins 0 and n/2 are zero.
        NearC(new[] { 4.5, 0, -2.3284271, 1.1715729, 0.5, 0, 3.3284271, -6.8284271, -3.5, 0 }, s.FFT(x8, false));
        Assert.False(s.FFTOddLength);
        NearC(new[] { 5.5, 0, 1.75, 1.2990381, -2.75, -3.8971143, 2.5, 0 }, s.FFT(x6, false));
        // Five values give 3 bins (n/2+1 rounded down), so the spectrum alone cannot tell n = 5
        // from n = 4; FFTOddLength holds that extra fact.
        NearC(new[] { 6.5, 0, -1.6405765, 3.9593614, 3.3905765, -2.1531273 }, s.FFT(x5, false));
        Assert.True(s.FFTOddLength);

        // The odd length travels with the spectrum, so the inverse gives 5 values again.
        TVec back = new TVec();
        // back reads the flag left on s by the 5-value transform, so it rebuilds 5 values rather
        // than 4.
        back.IFFTToReal(s, false);
        Near(new double[] { 2, -1, 0.5, 4, 1 }, back);
        // NoScale skips the 1/n factor, so each of the 8 values comes back multiplied by 8, for
        // example 0.5 becomes 4.
        back.IFFTToReal(s.FFT(x8), true);
        Near(new double[] { 4, 8, -16, 24, 0, 8, 16, -8 }, back);

        // ConjugateExtend gives all n values (numpy.fft.fft).
        NearC(new[] { 4.5, 0, -2.3284271, 1.1715729, 0.5, 0, 3.3284271, -6.8284271, -3.5, 0, 3.3284271, 6.8284271, 0.5, 0, -2.3284271, -1.1715729 }, s.FFT(x8, true));
    }

    [Fact]
    public void InPlaceFFTOfRealDataLeavesRoomForTheCCSValues()
    {
        // 8 values plus the two extra slots their CCS spectrum needs (as FrequencyResponse sizes it).
        TVec r = Vec(0.5f, 1, -2, 3, 0, 1, 2, -1, 0, 0);
        // In place, the 5 complex bins fill all 10 float slots, which is why the vector carries
        // two trailing zeros.
        r.FFT(false);
        NearC(new[] { 4.5, 0, -2.3284271, 1.1715729, 0.5, 0, 3.3284271, -6.8284271, -3.5, 0 }, r);
        r.IFFTToReal(false);
        Near(new double[] { 0.5, 1, -2, 3, 0, 1, 2, -1 }, r);

        // An odd count takes one extra slot.
        TVec o = Vec(2, -1, 0.5f, 4, 1, 0);
        // Set by hand so that the 6 slots read as 5 data values plus one spare, giving 3 bins (6
        // floats).
        o.FFTOddLength = true;
        NearC(new[] { 6.5, 0, -1.6405765, 3.9593614, 3.3905765, -2.1531273 }, o.FFT(false));
        Assert.Equal(5, o.IFFTToReal(false).Length);

        Assert.Throws<EMtxVecException>(() => Vec(1, 2).FFT(false));
        Assert.Throws<EMtxVecException>(() => new TVec().IFFTToReal(Vec(1, 2, 3), false));
    }

    [Fact]
    public void ComplexFFTAndIFFTOfAnyLength()
    {
        // The 14 floats make 7 complex elements, an odd prime length.
        TVec c7 = Cplx(1, 1, 2, -1, 0, 0, -1, 0.5f, 3, 0, 0.5f, -2, 0, 1);
        TVec f = new TVec();
        f.Copy(c7);
        // The forward transform is unscaled, so bin 0 is the plain sum: re 1+2+0-1+3+0.5+0 = 5.5
        // and im 1-1+0+0.5+0-2+1 = -0.5.
        f.FFT(false);
        NearC(new[] { 5.5, -0.5, 0.9369161, 1.6538934, -1.8570857, -2.180441, -2.8792012, 2.2827884, 1.0087318, -2.9992685, 4.5599923, 8.4078063, -0.2693533, 0.3352215 }, f);
        TVec i = new TVec();
        // The scaled inverse divides by n: bin 0 is 5.5/7 = 0.7857143 and -0.5/7 = -0.0714286.
        NearC(new[] { 0.7857143, -0.0714286, -0.038479, 0.0478888, 0.6514275, 1.2011152, 0.1441045, -0.4284669, -0.4113145, 0.3261126, -0.265298, -0.3114916, 0.1338452, 0.2362705 }, i.IFFT(c7, false));
        // NoScale leaves the factor n = 7; the inverse of the forward transform is the data.
        Near(7 * 0.7857143, i.IFFT(c7, true).CValues[0].Re);
        // f holds the forward transform of c7, so the scaled inverse gives c7 back.
        NearC(new[] { 1.0, 1, 2, -1, 0, 0, -1, 0.5, 3, 0, 0.5, -2, 0, 1 }, i.IFFT(f, false));

        // 97 is prime: a few bins of numpy.fft.fft of the float values sin(0.3 j) + j / 100.
        TVec x = new TVec();
        x.Size(97);
        for (int j = 0; j < 97; j++) x.Values[j] = (float)(Math.Sin(0.3 * j) + j / 100.0);
        // The real input with ConjugateExtend true gives all 97 complex bins, not the 49-bin half.
        f.FFT(x, true);
        Assert.Equal(97, f.Length);
        Near(52.4790437, f.CValues[0].Re);
        Near(5.7075591, f.CValues[1].Re);
        Near(15.5285021, f.CValues[1].Im);
        Near(-33.9568573, f.CValues[5].Re);
        Near(-12.9926648, f.CValues[5].Im);
        Assert.True(Math.Abs(-0.2443416 - f.CValues[48].Re) < 2e-4);
    }

    [Fact]
    public void DCTIsOrthonormalTypeTwoAndIDCTItsInverse()
    {
        TVec x = Vec(1, 2, 0, -1, 3, 0.5f), y = new TVec(), z = new TVec();
        // The orthonormal type II scales bin 0 by 1/sqrt(n): 5.5/sqrt(6) = 2.2453656.
        Near(new[] { 2.2453656, 0.0200197, 1.25, 0.2041241, -2.7424138, 1.0406404 }, y.DCT(x));
        // Applied to x directly, IDCT gives the type III transform of the raw data.
        Near(new[] { 2.0560951, -0.3031818, 2.2602192, 0.2883281, -2.3444232, 0.4924523 }, z.IDCT(x));
        Near(new double[] { 1, 2, 0, -1, 3, 0.5 }, z.IDCT(y));
    }

    [Fact]
    public void HilbertGivesTheImaginaryPartOfTheAnalyticSignal()
    {
        TVec h = new TVec();
        // The result is real, and both the even length (6) and the odd length (5) are covered.
        Near(new[] { -0.8660254, 0.5773503, 1.7320508, -1.7320508, -0.8660254, 1.1547005 }, h.Hilbert(Vec(1, 2, 0, -1, 3, 0.5f)));
        Near(new[] { 0.7224936, 1.3592306, -3.222992, 0.1281572, 1.0131107 }, h.Hilbert(Vec(2, -1, 0.5f, 4, 1)));
    }

    [Fact]
    public void PolarFormsSpectraAndComplexParts()
    {
        TVec a = Cplx(1, 2, -0.5f, 1, 3, -1, 0, 0.25f), b = Cplx(2, -1, 1, 1, -1, 0.5f, 4, 0);
        TVec amp = new TVec(), ph = new TVec(), r = new TVec();
        // amp is |z| and ph is atan2(im, re): 1+2i gives sqrt(5) = 2.236068 and 1.1071487.
        a.CartToPolar(amp, ph);
        Near(new[] { 2.236068, 1.118034, 3.1622777, 0.25 }, amp);
        Near(new[] { 1.1071487, 2.0344439, -0.3217506, 1.5707963 }, ph);
        NearC(new[] { 1.0, 2, -0.5, 1, 3, -1, 0, 0.25 }, r.PolarToCart(amp, ph));
        // The power spectrum is |z| squared: 5, 1.25, 10 and 0.0625.
        Near(new[] { 5, 1.25, 10, 0.0625 }, r.PowerSpectrum(a));
        Near(new[] { 1.1071487, 2.0344439, -0.3217506, 1.5707963 }, r.PhaseSpectrum(a));

        TVec re = new TVec(), im = new TVec();
        // Splits the complex vector into two real vectors of the same length.
        a.CplxToReal(re, im);
        Near(new double[] { 1, -0.5f, 3, 0 }, re);
        NearC(new[] { 1.0, 2, -0.5, 1, 3, -1, 0, 0.25 }, r.RealToCplx(re, im));

        // a * conj(b), whole and by index ranges (element 1 and 2 only).
        NearC(new[] { 0.0, 5, 0.5, 1.5, -3.5, -0.5, 0, 1 }, r.ConjMul(a, b));
        r.Copy(a);
        // Only elements 1 and 2 change, for example (-0.5+i)(1-i) = 0.5+1.5i; elements 0 and 3
        // keep the values of a.
        r.ConjMul(b, 1, 1, 2);
        NearC(new[] { 1.0, 2, 0.5, 1.5, -3.5, -0.5, 0, 0.25 }, r);

        // e^{ix} = cos x + i sin x, so 0.5 gives cos 0.5 = 0.8775826 and sin 0.5 = 0.4794255.
        NearC(new[] { 0.8775826, 0.4794255, 0.5403023, -0.841471, -0.4161468, 0.9092974, -0.9899925, 0.14112 }, r.Expj(Vec(0.5f, -1, 2, 3)));
        NearC(new[] { 0.0, 0.5, 0, -1, 0, 2, 0, 3 }, r.MulI(Vec(0.5f, -1, 2, 3)));
        // As checked here, each real value is copied into both the real and imaginary part.
        NearC(new[] { 0.5, 0.5, -1, -1, 2, 2 }, r.ExtendToComplex(Vec(0.5f, -1, 2), false));
    }

    [Fact]
    public void ElementWiseArithmeticWorksOnComplexData()
    {
        TVec a = Cplx(1, 2, -0.5f, 1, 3, -1, 0, 0.25f), b = Cplx(2, -1, 1, 1, -1, 0.5f, 4, 0), r = new TVec();
        // (1+2i)/(2-i) = (1+2i)(2+i)/5 = 5i/5 = i, the first expected pair 0, 1.
        NearC(new[] { 0.0, 1, 0.25, 0.75, -2.8, -0.4, 0, 0.0625 }, r.Divide(a, b));
        NearC(new[] { 1.0, -0.5, -1, -1, -2, 1, 12, 0 }, r.Mul(Vec(0.5f, -1, 2, 3), b));
        r.Copy(a);
        // 1/(1+2i) = (1-2i)/5 = 0.2-0.4i.
        NearC(new[] { 0.2, -0.4, -0.4, -0.8, 0.3, 0.1, 0, -4 }, r.Inv());
        r.Copy(a);
        NearC(new[] { -1.1312044, 2.4717267, 0.3277099, 0.510378, 10.8522619, -16.9013965, 0.9689124, 0.247404 }, r.Exp());
        r.Copy(a);
        r.Scale(2);
        // The scale comes first, then the offset: 2(1+2i) + (1-i) = 3+3i.
        r.Offset(new TCplx(1, -1));
        NearC(new[] { 3.0, 3, 0, 1, 7, -3, 1, -0.5 }, r);
        TCplx p;
        // The product multiplies all elements: (1+i)(2i) = -2+2i.
        Cplx(1, 1, 0, 2).Product(out p);
        Near(-2, p.Re);
        Near(2, p.Im);
        // The mean of the real parts is (1-0.5+3+0)/4 = 0.875, and of the imaginary parts
        // (2+1-1+0.25)/4 = 0.5625.
        Near(0.875, a.Meanc().Re);
        Near(0.5625, a.Meanc().Im);
        // Conjugating one operand makes the dot product the sum of |a| squared: 5+1.25+10+0.0625 =
        // 16.3125, with no imaginary part.
        TCplx d = a.DotProdc(a, true);
        Near(16.3125, d.Re);
        Near(0, d.Im);
        // Where the divisor is zero the quotient takes the given value.
        Near(new double[] { 2, -1, 3 }, (TVec)Vec(4, 5, 6).Divide(Vec(2, 0, 2), -1));
    }

    [Fact]
    public void GeneralEigenvaluesAndLeastSquaresWithSeveralColumns()
    {
        TMtx a = Mtx(4, 4, 1, 2, 0.5f, -1, 0, -1, 3, 2, 2, 1, 0, 1, -1, 0.5f, 1, 2);
        TVec ev = new TVec();
        // A general real matrix gives complex eigenvalues: one conjugate pair and two real values.
        a.Eig(ev, TMtxType.mtGeneral);
        NearC(new[] { -1.7882396, -1.0684411, -1.7882396, 1.0684411, 2.3765539, 0, 3.1999253, 0 }, ev);

        TMtx m = Mtx(5, 2, 1, 2, 3, 1, 0, 1, 1, -1, 2, 2), b = Mtx(5, 2, 1, 0, 2, 1, 0, 3, 1, 1, 4, -2), x = new TMtx();
        // Two right-hand columns give a 2x2 solution, one least-squares fit per column of b.
        m.LQRSolve(b, x, null, TMtxOperation.opNone);
        Assert.Equal(2, x.Rows);
        Assert.Equal(2, x.Cols);
        Near(new[] { 0.8712871, 0.0792079, 0.3663366, -0.1485149 }, new TVec().Copy(x));
        // The Frobenius norm is sqrt of the sum of squares of all ten entries, sqrt(27).
        Near(Math.Sqrt(1 + 4 + 9 + 1 + 0 + 1 + 1 + 1 + 4 + 4), m.NormFro());
    }

    [Fact]
    public void MatrixProductAddsBetaTimesTheOldValueOnce()
    {
        // x = x + K v (the Kalman update): Beta = 1 for one product, then back to 0.
        TMtx x = Mtx(2, 1, 1, 1), k = Mtx(2, 2, 1, 2, 3, 4), v = Mtx(2, 1, 1, -1);
        // K v = (1-2, 3-4) = (-1, -1), so with Beta = 1 the product gives x = (1,1) + (-1,-1) =
        // (0, 0).
        x.Beta.Re = 1;
        x.Mul(k, v);
        Near(new double[] { 0, 0 }, new TVec().Copy(x));
        // Beta went back to 0 after the first product, so this gives 2 K v = (-2, -2) with no old
        // value added.
        x.Alfa.Re = 2;
        x.Mul(k, v);
        Near(new double[] { -2, -2 }, new TVec().Copy(x));
        // The result (-1, -1) = K v shows that Alfa is also reset after one product.
        x.Mul(k, v);
        Near(new double[] { -1, -1 }, new TVec().Copy(x));
    }

    [Fact]
    public void MatrixBlocksFromAndToVectors()
    {
        TMtx a = new TMtx();
        a.Size(3, 4, false);
        // Every element starts at 9, so any cell the block calls below leave alone still reads 9.
        a.SetVal(9);
        TVec c = Vec(1, 2, 3, 4, 5);
        a.CopyVec(c, 1, 3, 0, 1);          // row 0, columns 1..3 get 2, 3, 4
        a.SetZero(1, 0, 2, 1);             // rows 1..2, columns 0..1 (both ends included)
        a.SetCol(c, 3, 1, 3, 2);           // column 3, rows 1..2 get 4, 5
        Near(new double[] { 9, 2, 3, 4, 0, 0, 9, 4, 0, 0, 9, 5 }, new TVec().Copy(a));
        // Storage is row by row, so element (2, 1) sits at 2·LeadingCols+1.
        Assert.Equal(a.SDataIndex(2, 1), 2 * a.LeadingCols + 1);
        // Row 3 is past the last of the 3 rows.
        Assert.Throws<EMtxVecException>(() => a.SetZero(2, 0, 3, 0));
        TMtx p = new TMtx();
        p.PowerSpectrum(a);
        // For real data the power spectrum is the square, 9 squared = 81.
        Assert.Equal(81, p.Values[0, 0]);
    }

    [Fact]
    public void ViewsSubRangesAndChannels()
    {
        // A view of row 1 of a matrix writes through to the matrix.
        TMtx m = Mtx(2, 3, 1, 2, 3, 4, 5, 6);
        TVec row = new TVec();
        // Index 3 with length 3 over the 2x3 data is exactly row 1.
        row.SetSubRange(m, 3, 3);
        row.Mul(10);
        row.SetFullRange();
        Near(new double[] { 1, 2, 3, 40, 50, 60 }, new TVec().Copy(m));

        // DisableSubrange keeps the range until EnableSubrange.
        TVec v = Vec(1, 2, 3, 4, 5);
        v.SetSubRange(0, 3);
        v.DisableSubrange();
        // While the sub-range is disabled, resetting it throws instead of dropping the range.
        Assert.Throws<EMtxVecException>(() => v.SetFullRange());
        v.EnableSubrange();
        v.SetFullRange();
        v.Shift(-2, 1, 3);                 // elements 1..3: 2 3 4 -> 4 0 0
        Near(new double[] { 1, 4, 0, 0, 5 }, v);

        // Two interleaved channels taken apart and put back.
        TVec mux = Vec(1, 10, 2, 20, 3, 30), ch = new TVec(), back = new TVec();
        // Every second value from offset 1 selects the second channel.
        Near(new double[] { 10, 20, 30 }, ch.DownSample(mux, 2, 1));
        back.Size(6);
        // Zeroed first so that the slots Scatter skips read 0.
        back.SetZero();
        // With step 2 and offset 1 this undoes the DownSample above.
        back.Scatter(ch, null, TIndexType.indIncrement, 2, 1);
        Near(new double[] { 0, 10, 0, 20, 0, 30 }, back);

        TVec d = new TVec();
        d.Size(5);
        d.SetZero();
        // The 3 reversed source values land at index 2 of d; indices 0 and 1 stay 0.
        Near(new double[] { 0, 0, 3, 2, 1 }, d.Reverse(Vec(1, 2, 3), 0, 2, 3));
        Near(new double[] { 1, 2, 3, 0 }, d.Resize(Vec(1, 2, 3), 4, true));
        TVec x = new TVec(), y = new TVec();
        // The two vectors are joined into 1, 2, 3, 4, 5.
        d.Copy(Vec(1, 2), Vec(3, 4, 5));
        d.Split(x, 2, y);
        Near(new double[] { 3, 4, 5 }, y);

        int sizes = 0;
        v.OnSetSize = s => sizes++;
        v.Size(8);
        v.Size(8);
        v.Resize(9);
        // The count of 2 after three calls matches the two length changes, 5 to 8 and 8 to 9.
        Assert.Equal(2, sizes);
    }

    [Fact]
    public void StatisticsCorrelationAndDownSampling()
    {
        TVec x = Vec(2.1f, 3.4f, 1.9f, 5.6f, 4.4f, 3.3f, 2.8f, 3.9f), r = new TVec();
        // numpy.correlate(x, x, 'full') at lags 0..3, and divided by n - lag.
        Near(new[] { 104.24, 83.56, 75.06, 65.83 }, r.AutoCorrNormal(x, 4));
        // The unbiased form divides by n - lag: 104.24/8 = 13.03 and 83.56/7 = 11.9371429.
        Near(new[] { 13.03, 11.9371429, 12.51, 13.166 }, r.AutoCorrUnBiased(x, 4));
        // scipy.stats.skew and kurtosis (biased, excess) with the population standard deviation.
        Near(0.4392041, x.Skewness(3.425f, 1.1399013f));
        Near(-0.6325621, x.Kurtosis(3.425f, 1.1399013f));
        float max;
        int at;
        x.Max(out max, out at, 4, 4);
        // The search covers indices 4..7 (4.4, 3.3, 2.8, 3.9), and the index it returns counts
        // from the start of the whole vector.
        Assert.Equal(4, at);
        Near(4.4, max);

        TVec s = Vec(3, 1, 4, 1, 5, 9, 2, 6, 5, 3, 5, 8), w = new TVec(), xi = new TVec();
        // The 12 values form 3 groups of 4; each group gives its maximum, and xi gets that
        // element's index (2, 5, 11).
        Near(new double[] { 4, 9, 8 }, w.PixelDownSampleHigh(3, s, null, xi));
        Near(new double[] { 2, 5, 11 }, xi);
        Near(new double[] { 1, 2, 3 }, w.PixelDownSampleLow(3, s, null, null));
        // Four groups of 3 each give their maximum and then their minimum, for example [3,1,4]
        // gives 4, 1.
        Near(new double[] { 4, 1, 9, 1, 6, 2, 8, 3 }, w.PixelDownSample(4, s, null, null, TEquidistantSample.csUseFirst));
    }
}
