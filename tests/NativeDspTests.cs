using System;
using System.Runtime.InteropServices;
using Xunit;

// The native signal routines of the stand-ins libMtxVec.Spls5.so and libMtxVec.lapack5s.so, called
// through their C entry points as the 010 NativeMethods declare them (010 is not in the build yet).
// Reference values from scipy.signal (lfilter, upfirdn, sosfilt, get_window, sawtooth, medfilt,
// remez) and numpy sums for the DFT, on the same float inputs.
public class NativeDspTests
{
    const string Spls = "MtxVec.Spls5.dll", Lapack = "MtxVec.lapack5s.dll";

    [DllImport(Spls)] static extern int ippsFIRInitAlloc_32f_Idx(ref IntPtr s, float[] taps, int ti, int len, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsFIRInitAlloc_32fc_Idx(ref IntPtr s, float[] taps, int ti, int len, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsFIRMRInitAlloc_32f_Idx(ref IntPtr s, float[] taps, int ti, int len, int up, int upPhase, int down, int downPhase, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsFIR_32f_Idx(float[] src, int si, float[] dst, int di, int numIters, IntPtr s);
    [DllImport(Spls)] static extern int ippsFIR_32fc_Idx(float[] src, int si, float[] dst, int di, int numIters, IntPtr s);
    [DllImport(Spls)] static extern int ippsFIROne_32f(float src, ref float dst, IntPtr s);
    [DllImport(Spls)] static extern int ippsFIRFree_32f_Idx(IntPtr s);
    [DllImport(Spls)] static extern int ippsIIRInitAlloc_32f_Idx(ref IntPtr s, float[] taps, int ti, int order, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsIIRInitAlloc_BiQuad_32f_Idx(ref IntPtr s, float[] taps, int ti, int numBq, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsIIRInitAlloc_BiQuad_32fc_Idx(ref IntPtr s, float[] taps, int ti, int numBq, float[] dly, int di);
    [DllImport(Spls)] static extern int ippsIIR_32f_Idx(float[] src, int si, float[] dst, int di, int len, IntPtr s);
    [DllImport(Spls)] static extern int ippsIIR_32fc_Idx(float[] src, int si, float[] dst, int di, int len, IntPtr s);
    [DllImport(Spls)] static extern int ippsIIROne_32f(float src, ref float dst, IntPtr s);
    [DllImport(Spls)] static extern int ippsIIRFree_32f_Idx(IntPtr s);
    [DllImport(Spls)] static extern int ippsTone_Direct_32f_Idx(float[] dst, int di, int len, float magn, float rFreq, ref float phase, int hint);
    [DllImport(Spls)] static extern int ippsTone_Direct_32fc_Idx(float[] dst, int di, int len, float magn, float rFreq, ref float phase, int hint);
    [DllImport(Spls)] static extern int ippsTriangle_Direct_32f_Idx(float[] dst, int di, int len, float magn, float rFreq, float asym, ref float phase);
    [DllImport(Spls)] static extern int ippsWinHamming_32f_I_Idx(float[] x, int i, int len);
    [DllImport(Spls)] static extern int ippsWinHann_32fc_I_Idx(float[] x, int i, int len);
    [DllImport(Spls)] static extern int ippsWinBartlett_32f_I_Idx(float[] x, int i, int len);
    [DllImport(Spls)] static extern int ippsWinBlackman_32f_I_Idx(float[] x, int i, int len, float alpha);
    [DllImport(Spls)] static extern int ippsWinBlackmanOpt_32f_I_Idx(float[] x, int i, int len);
    [DllImport(Spls)] static extern int ippsGoertz_32f_Idx(float[] src, int si, int len, float[] val, float freq);
    [DllImport(Spls)] static extern int ippsGoertzTwo_32fc_Idx(float[] src, int si, int len, float[] val, float[] freq);
    [DllImport(Spls)] static extern int ippsFilterMedian_32f_Idx(float[] src, int si, float[] dst, int di, int len, int mask);
    [DllImport(Spls)] static extern int ippsFilterMedian_32f_I_Idx(float[] x, int i, int len, int mask);
    [DllImport(Lapack)] static extern void REMEZ_Idx(double[] AD, int ADi, ref double DEV, double[] X, int Xi, double[] Y, int Yi,
        double[] GRID, int Gi, double[] DES, int Di, double[] WT, int Wi, double[] ALPHA, int Ai, double[] IEXT, int Ii,
        ref int NFCNS, ref int NGRID, double[] A, int Ai2, double[] P, int Pi, double[] Q, int Qi, ref double ERR, ref int IterCount);

    // x[n] = sin(0.3 n) + 0.5 cos(1.7 n) + 0.05 n; the complex signal is x[n] exp(0.4 j n), interleaved.
    static float[] X()
    {
        float[] x = new float[24];
        for (int n = 0; n < 24; n++) x[n] = (float)(Math.Sin(0.3 * n) + 0.5 * Math.Cos(1.7 * n) + 0.05 * n);
        return x;
    }

    static float[] Xc()
    {
        float[] x = X(), c = new float[48];
        for (int n = 0; n < 24; n++) { c[2 * n] = (float)(x[n] * Math.Cos(0.4 * n)); c[2 * n + 1] = (float)(x[n] * Math.Sin(0.4 * n)); }
        return c;
    }

    static readonly float[] H = { 0.1f, 0.25f, 0.3f, -0.2f, 0.05f };

    static void Near(double[] expected, float[] actual, int index = 0, int step = 1, double tol = 2e-5)
    {
        for (int i = 0; i < expected.Length; i++)
            Assert.True(Math.Abs(expected[i] - actual[index + step * i]) <= tol, "at " + i + ": expected " + expected[i] + ", got " + actual[index + step * i]);
    }

    [Fact]
    public void FirFilterKeepsItsDelayLineAcrossBlocks()
    {
        IntPtr s = IntPtr.Zero;
        Assert.Equal(0, ippsFIRInitAlloc_32f_Idx(ref s, H, 0, 5, null, 0));
        float[] x = X(), y = new float[24];
        ippsFIR_32f_Idx(x, 0, y, 0, 10, s);
        ippsFIR_32f_Idx(x, 10, y, 10, 13, s);
        ippsFIROne_32f(x[23], ref y[23], s);
        ippsFIRFree_32f_Idx(s);
        Near(new[] { 0.05, 0.1531098, 0.2383988, 0.1418718, 0.4604062, 0.8008343, 0.5829141, 0.4165181, 0.6987462, 0.7205251, 0.2789388, 0.1541254,
            0.3723781, 0.174648, -0.2409298, -0.139144, 0.1155928, -0.1009593, -0.2540981, 0.1435806, 0.4241631, 0.256863, 0.3728381, 0.8879331 }, y);

        // complex taps h[k] exp(j k) on the complex signal
        float[] hc = new float[10];
        for (int k = 0; k < 5; k++) { hc[2 * k] = (float)(H[k] * Math.Cos(k)); hc[2 * k + 1] = (float)(H[k] * Math.Sin(k)); }
        Assert.Equal(0, ippsFIRInitAlloc_32fc_Idx(ref s, hc, 0, 5, null, 0));
        float[] yc = new float[48];
        ippsFIR_32fc_Idx(Xc(), 0, yc, 0, 24, s);
        ippsFIRFree_32f_Idx(s);
        Near(new[] { 0.05, 0.09342862, -0.03785033, 0.06718855, -0.1829154, -0.6867865, -0.6125094, -0.4970796, -0.5279886, -0.2294581, -0.09647084, -0.08970835,
            0.2481801, 0.2055807, -0.175107, -0.1122255, -0.04518783, -0.08110023, 0.1359722, -0.001643253, -0.3406033, -0.2519194, -0.3825743, -0.7407092 }, yc, 0, 2);
        Near(new[] { 0, 0.1161303, 0.2186482, 0.1915795, 0.3971147, 0.277128, 0.07392801, 0.04214605, -0.3831033, -0.6601687, -0.3403035, -0.2225221,
            -0.203447, 0.01286285, -0.09511373, -0.133794, 0.1241547, -0.04845683, -0.2134048, 0.09105648, 0.1749608, 0.1558492, 0.1766719, -0.3162691 }, yc, 1, 2);
    }

    [Fact]
    public void MultirateFirUpAndDownSamplesLikeUpfirdn()
    {
        // up 3, down 2: an iteration takes 2 samples and gives 3; blocks of 5 and 7 iterations
        IntPtr s = IntPtr.Zero;
        Assert.Equal(0, ippsFIRMRInitAlloc_32f_Idx(ref s, H, 0, 5, 3, 0, 2, 0, null, 0));
        float[] x = X(), y = new float[36];
        ippsFIR_32f_Idx(x, 0, y, 0, 5, s);
        ippsFIR_32f_Idx(x, 10, y, 15, 7, s);
        ippsFIRFree_32f_Idx(s);
        Near(new[] { 0.05, 0.15, 0.09527449, -0.03809525, 0.05437301, 0.2896411, -0.06778936, 0.4700214, 0.3149592, -0.09762633, 0.2750144, 0.4473969,
            -0.1881174, 0.3993946, 0.1711694, -0.03332907, 0.1510615, 0.2468452, -0.1605691, 0.05029649, -0.125319, 0.1015945, -0.01610078, 0.0570984,
            -0.09125785, -0.1302971, -0.1419915, 0.1432035, 0.1409497, 0.202571, -0.1136336, 0.08888981, 0.2296011, 0.01710519, 0.5668022, 0.5477134 }, y);

        // decimation by 3 keeping the outputs at 1, 4, 7, ... (downPhase 1)
        Assert.Equal(0, ippsFIRMRInitAlloc_32f_Idx(ref s, H, 0, 5, 1, 0, 3, 1, null, 0));
        float[] d = new float[8];
        ippsFIR_32f_Idx(x, 0, d, 0, 8, s);
        ippsFIRFree_32f_Idx(s);
        Near(new[] { 0.1531098, 0.4604062, 0.4165181, 0.2789388, 0.174648, 0.1155928, 0.1435806, 0.3728381 }, d);
    }

    [Fact]
    public void IirDirectFormAndBiquadsMatchLfilterAndSosfilt()
    {
        // third-order Butterworth (cut-off 0.25), taps b0..b3 a0..a3 given times 2: a0 scales them back
        float[] taps = { 0.0316893421f, 0.0950680301f, 0.0950680301f, 0.0316893421f, 1f, -1.45902908f, 0.910368979f, -0.197825193f };
        for (int i = 0; i < taps.Length; i++) taps[i] *= 2;
        IntPtr s = IntPtr.Zero;
        Assert.Equal(0, ippsIIRInitAlloc_32f_Idx(ref s, taps, 0, 3, null, 0));
        float[] x = X(), y = new float[24];
        ippsIIR_32f_Idx(x, 0, y, 0, 20, s);
        for (int i = 20; i < 24; i++) ippsIIROne_32f(x[i], ref y[i], s);
        ippsIIRFree_32f_Idx(s);
        Near(new[] { 0.01584467, 0.07955966, 0.1816563, 0.2911116, 0.4575885, 0.7299322, 1.00955, 1.176659, 1.25415, 1.27994, 1.191704, 0.9795501,
            0.7482432, 0.5349476, 0.2845993, 0.03320571, -0.1178961, -0.1814459, -0.2153981, -0.1645473, 0.02702659, 0.285002, 0.5510879, 0.8780777 }, y);

        // fourth-order Chebyshev I band-pass 0.1..0.3 as four sections b0 b1 b2 a0 a1 a2
        float[] sos = { 0.00183555041f, 0.00367110083f, 0.00183555041f, 1f, -1.35078287f, 0.769512236f, 1f, 2f, 1f, 1f, -1.67309809f, 0.843775332f,
            1f, -2f, 1f, 1f, -1.11877847f, 0.888005495f, 1f, -2f, 1f, 1f, -1.85812032f, 0.955195308f };
        Assert.Equal(0, ippsIIRInitAlloc_BiQuad_32f_Idx(ref s, sos, 0, 4, null, 0));
        ippsIIR_32f_Idx(x, 0, y, 0, 12, s);
        ippsIIR_32f_Idx(x, 12, y, 12, 12, s);
        ippsIIRFree_32f_Idx(s);
        Near(new[] { 0.0009177752, 0.006023336, 0.01739034, 0.02936688, 0.03355784, 0.0299069, 0.01991661, -0.007114818, -0.06240458, -0.13412, -0.1898705, -0.1980375,
            -0.139903, -0.01793921, 0.1339947, 0.2627291, 0.3303171, 0.330224, 0.273687, 0.1779761, 0.06450652, -0.05112743, -0.1660135, -0.275198 }, y);

        // the same sections (as complex taps) on the complex signal
        float[] sosc = new float[48];
        for (int i = 0; i < 24; i++) sosc[2 * i] = sos[i];
        Assert.Equal(0, ippsIIRInitAlloc_BiQuad_32fc_Idx(ref s, sosc, 0, 4, null, 0));
        float[] yc = new float[48];
        ippsIIR_32fc_Idx(Xc(), 0, yc, 0, 24, s);
        ippsIIRFree_32f_Idx(s);
        Near(new[] { 0.0009177752, 0.005982606, 0.01704503, 0.02682822, 0.02040566, -0.01236961, -0.06689309, -0.1232226, -0.1534718, -0.1296555, -0.02863395, 0.1504954,
            0.3569067, 0.4864278, 0.4340257, 0.1714551, -0.2114425, -0.5464045, -0.6842663, -0.574752, -0.2822344, 0.0543234, 0.2904079, 0.3437435 }, yc, 0, 2);
        Near(new[] { 0, 0.000200928, 0.001444376, 0.006408725, 0.02184971, 0.05333228, 0.0854901, 0.07308166, -0.02595598, -0.1977971, -0.3560182, -0.3861616,
            -0.2242908, 0.09195777, 0.4388372, 0.6670726, 0.6681164, 0.425019, 0.0282985, -0.3588456, -0.5785489, -0.5637908, -0.3729958, -0.1426549 }, yc, 1, 2);
    }

    [Fact]
    public void ToneAndTriangleCarryTheirPhaseFromBlockToBlock()
    {
        float phase = 0.7f;
        float[] t = new float[24];
        ippsTone_Direct_32f_Idx(t, 0, 9, 1.5f, 0.07f, ref phase, 0);
        ippsTone_Direct_32f_Idx(t, 9, 15, 1.5f, 0.07f, ref phase, 0);
        // 1.5 cos(2 pi 0.07 n + 0.7)
        Near(new[] { 1.147263, 0.626633, -0.01327424, -0.6506548, -1.164186, -1.456119, -1.470886, -1.205676, -0.7109699, -0.08093403, 0.5645073, 1.102497,
            1.430631, 1.48645, 1.25933, 0.7925009, 0.1748229, -0.4761319, -1.036457, -1.399497, -1.496148, -1.308014, -0.8709042, -0.2680218 }, t);
        Assert.Equal(4.9725660, phase, 2e-6);

        // the complex tone is 1.5 exp(j (2 pi 0.07 n + 0.7))
        float[] tc = new float[48];
        phase = 0.7f;
        ippsTone_Direct_32fc_Idx(tc, 0, 24, 1.5f, 0.07f, ref phase, 0);
        for (int n = 0; n < 24; n++) Assert.Equal(1.5 * Math.Sin(2 * Math.PI * 0.07f * n + 0.7f), tc[2 * n + 1], 1e-6);

        // -1.5 sawtooth(2 pi 0.07 n + 0.7, width (pi + 0.5)/(2 pi)): 1.5 at phase 0, -1.5 at pi + asym
        phase = 0.7f;
        ippsTriangle_Direct_32f_Idx(t, 0, 11, 1.5f, 0.07f, 0.5f, ref phase);
        ippsTriangle_Direct_32f_Idx(t, 11, 13, 1.5f, 0.07f, 0.5f, ref phase);
        Near(new[] { 0.9233293, 0.5609963, 0.1986634, -0.1636695, -0.5260025, -0.8883354, -1.250668, -1.344221, -0.8447236, -0.3452261, 0.1542714, 0.6537689,
            1.153266, 1.389186, 1.026853, 0.66452, 0.3021871, -0.06014586, -0.4224788, -0.7848117, -1.147145, -1.486935, -0.9874371, -0.4879396 }, t);
    }

    [Fact]
    public void WindowsMatchScipyGetWindowSymmetric()
    {
        float[] w = Ones(9);
        ippsWinHamming_32f_I_Idx(w, 0, 9);
        Near(new[] { 0.08, 0.2147309, 0.54, 0.8652691, 1, 0.8652691, 0.54, 0.2147309, 0.08 }, w);
        w = Ones(9);
        ippsWinBartlett_32f_I_Idx(w, 0, 9);
        Near(new[] { 0, 0.25, 0.5, 0.75, 1, 0.75, 0.5, 0.25, 0 }, w);
        w = Ones(9);
        ippsWinBlackman_32f_I_Idx(w, 0, 9, -0.16f);
        Near(new[] { 0, 0.06644661, 0.34, 0.7735534, 1, 0.7735534, 0.34, 0.06644661, 0 }, w);
        // alpha = -0.5/(1 + cos(2 pi/8)) in the same family
        w = Ones(9);
        ippsWinBlackmanOpt_32f_I_Idx(w, 0, 9);
        Near(new[] { 0, 0, 0.2071068, 0.7071068, 1, 0.7071068, 0.2071068, 0, 0 }, w);

        // complex Hann on 9 values from element 1 of 11: both parts scaled, the others kept
        w = Ones(22);
        ippsWinHann_32fc_I_Idx(w, 1, 9);
        Near(new[] { 1, 0, 0.1464466, 0.5, 0.8535534, 1, 0.8535534, 0.5, 0.1464466, 0, 1 }, w, 0, 2);
        Near(new[] { 1, 0, 0.1464466, 0.5, 0.8535534, 1, 0.8535534, 0.5, 0.1464466, 0, 1 }, w, 1, 2);
    }

    static float[] Ones(int n)
    {
        float[] w = new float[n];
        for (int i = 0; i < n; i++) w[i] = 1;
        return w;
    }

    [Fact]
    public void GoertzelTurnedBackByTheLastSamplePhaseIsTheDft()
    {
        // The routines return exp(j 2 pi f N) DFT(f); SignalUtils.Goertz rotates back by exp(-j 2 pi f N).
        float[] v = new float[4];
        ippsGoertz_32f_Idx(X(), 0, 24, v, 0.13f);
        NearCplx(1.2229855031249626, 2.398121598733977, Rotate(v[0], v[1], 0.13f, 24));

        ippsGoertzTwo_32fc_Idx(Xc(), 0, 24, v, new[] { 0.13f, 0.77f });
        NearCplx(-0.8572878353003607, 2.36404666018262, Rotate(v[2], v[3], 0.77f, 24));
        float[] vr = new float[4];
        float[] xc = new float[48];
        float[] x = X();
        for (int n = 0; n < 24; n++) xc[2 * n] = x[n];
        ippsGoertzTwo_32fc_Idx(xc, 0, 24, vr, new[] { 0.13f, 0.31f });
        NearCplx(1.2229855031249626, 2.398121598733977, Rotate(vr[0], vr[1], 0.13f, 24));
        NearCplx(0.6691458591258392, -0.4485077956239589, Rotate(vr[2], vr[3], 0.31f, 24));
    }

    static double[] Rotate(float re, float im, float f, int n)
    {
        double a = -2 * Math.PI * f * n;
        return new[] { re * Math.Cos(a) - im * Math.Sin(a), re * Math.Sin(a) + im * Math.Cos(a) };
    }

    static void NearCplx(double re, double im, double[] actual)
    {
        Assert.Equal(re, actual[0], 1e-5);
        Assert.Equal(im, actual[1], 1e-5);
    }

    [Fact]
    public void MedianFilterMatchesMedfiltInAndOutOfPlace()
    {
        double[] expected = { 0.1812434, 0.2810979, 0.5, 0.946489, 0.946489, 1.122316, 1.331315, 0.946489, 0.9167148, 0.886673, 0.5035383, 0.4184145,
            0.167655, 0.167655, -0.05366926, -0.4343236, -0.05366926, 0.2391274, 0.2962994, 0.4698324, 0.7163176, 0.8591444, 0.8591444, 0.8591444 };
        float[] x = X(), y = new float[25];
        Assert.Equal(0, ippsFilterMedian_32f_Idx(x, 0, y, 1, 24, 5));
        Near(expected, y, 1);
        // an even mask of 6 is taken as 5; in place
        Assert.Equal(0, ippsFilterMedian_32f_I_Idx(x, 0, 24, 6));
        Near(expected, x);
    }

    [Fact]
    public void RemezExchangeGivesTheScipyEquirippleLowpass()
    {
        // 31 taps, pass band 0..0.1, stop band 0.15..0.5 (cycles per sample), the grid of the
        // McClellan-Parks-Rabiner program (density 16), cosine coefficients turned into taps.
        const int N = 31, size = 600;
        int nfcns = N / 2 + 1, ngrid = 0;
        double delf = 0.5 / (16 * nfcns);
        double[] grid = new double[size], des = new double[size], wt = new double[size], iext = new double[size], alpha = new double[size];
        foreach (var band in new[] { new[] { 0, 0.1, 1 }, new[] { 0.15, 0.5, 0 } })
        {
            for (double f = band[0]; f <= band[1]; f += delf) { grid[ngrid] = f; des[ngrid] = band[2]; wt[ngrid++] = 1; }
            grid[ngrid - 1] = band[1];
        }
        for (int j = 0; j < nfcns; j++) iext[j] = (int)(j * (double)(ngrid - 1) / nfcns) + 1;
        iext[nfcns] = ngrid;
        double dev = 0, err = 0;
        int iter = 0;
        REMEZ_Idx(new double[size], 0, ref dev, new double[size], 0, new double[size], 0, grid, 0, des, 0, wt, 0, alpha, 0, iext, 0,
            ref nfcns, ref ngrid, new double[size], 0, new double[size], 0, new double[size], 0, ref err, ref iter);
        double[] h = new double[16];
        for (int j = 0; j < 15; j++) h[j] = 0.5 * alpha[15 - j];
        h[15] = alpha[0];
        double[] expected = { -0.00281760538, -0.0191685781, -0.0076646507, -0.000157665362, 0.0131091424, 0.022018125, 0.0185745391, -5.83680707e-05,
            -0.0270300581, -0.0466846944, -0.0411733344, 6.76632085e-05, 0.0727459929, 0.156948199, 0.224255974, 0.249942046 };
        for (int j = 0; j < 16; j++) Assert.Equal(expected[j], h[j], 1e-9);
        Assert.Equal(0.0241286, err, 1e-6);
        Assert.InRange(iter, 1, 50);
    }

    [Fact]
    public void BadArgumentsAreRefusedWithAnErrorStatus()
    {
        IntPtr s = IntPtr.Zero;
        float[] y = new float[4];
        Assert.Equal(-6, ippsFIRMRInitAlloc_32f_Idx(ref s, H, 0, 5, 2, 2, 1, 0, null, 0)); // upPhase outside 0..up-1
        Assert.Equal(-6, ippsFIRMRInitAlloc_32f_Idx(ref s, H, 0, 5, 1, 0, 0, 0, null, 0)); // down factor 0
        Assert.Equal(-6, ippsIIRInitAlloc_32f_Idx(ref s, new float[] { 1, 1, 0, 1 }, 0, 1, null, 0)); // a0 = 0
        Assert.Equal(IntPtr.Zero, s);
        Assert.Equal(-8, ippsFIR_32f_Idx(X(), 0, y, 0, 4, IntPtr.Zero));
        Assert.Equal(-6, ippsFilterMedian_32f_I_Idx(y, 0, 4, 0));
        Assert.Equal(-6, ippsWinHamming_32f_I_Idx(y, 0, 2));

        // one sample at a time needs a single-rate state
        Assert.Equal(0, ippsFIRMRInitAlloc_32f_Idx(ref s, H, 0, 5, 2, 0, 1, 0, null, 0));
        Assert.Equal(-6, ippsFIROne_32f(1, ref y[0], s));
        ippsFIRFree_32f_Idx(s);
    }
}
