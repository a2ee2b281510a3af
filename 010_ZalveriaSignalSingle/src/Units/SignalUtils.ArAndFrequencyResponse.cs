/*
 * Fits autoregressive models to sample vectors and turns model or filter coefficients into
 * frequency responses, chirp-z transforms and Savitzky-Golay smoothing filters. ArBurg and
 * ArCovariance each return Order+1 coefficients with a leading 1 and a prediction error. The
 * spectrum helpers feed those coefficients through a zero-padded FFT and invert the magnitude.
 * FrequencyResponse, FrequencyResponseS and the Czt overloads evaluate a numerator and optional
 * denominator, or a signal, at chosen points. The three-argument Czt overloads only work out a
 * step and offset and pass them to the five-argument one. SavGolayFilter takes the matrix built by
 * SavGolayImpulse and smooths data in place, including its edges.
 */
namespace Zalveria.Signal.Single.Units;

using System;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using static Zalveria.Math.Single.Units.Math387;
using static Zalveria.Math.Single.Units.MtxVec;
using static Zalveria.Math.Single.Units.Polynoms;

public sealed partial class SignalUtils
{
    /// <summary>
    /// Returns the AR coefficients of a row vector using Burg's method.
    /// </summary>
    /// <param name="Src">row vector of size [N], Nsample</param>
    /// <param name="Order">the order of AR model</param>
    /// <param name="A">AR-parameter vector A of size [n+1]</param>
    /// <param name="K">Burg reflection coefficients K of size [n]</param>
    /// <param name="E">the final prediction error</param>
    public static void ArBurg(TVec Src, int Order, TVec A, TVec K, out float E)
    {
        // Each reflection stage drops one sample from the error sequences, so at least two samples
        // per order are required; Order 5 needs Src.Length of 10 or more.
        if (Order << 1 > Src.Length)
        {
            throw new Exception("Burg: Order*2 > c.Length");
        }

        int i;
        TVec Ak;
        TVec Ac;
        TVec AkR;
        TVec en;
        TVec enplus;
        TVec eR;
        CreateIt(out en, out enplus, out eR);
        CreateIt(out Ak, out AkR, out Ac);
        try
        {
            // en holds the forward prediction errors and enplus the backward ones; both start as
            // the raw data, the stage-0 errors.
            en.Copy(Src);
            enplus.Copy(Src);
            A.Size(Order + 1, Src.Complex);
            // A is built up in place by the Levinson-style update below, starting from the order-0
            // polynomial [1, 0, ...].
            A.Values[0] = 1;
            A.Values[1] = 0;
            K.Size(Order, Src.Complex);
            // eR keeps the error power of every stage, from eR[0] up to eR[Order].
            eR.Size(A);
            var invLength = (float)(1.0 / Src.Length);
            if (!A.Complex)
            {
                // The stage-0 error power is the mean squared sample, e.g. data [1, -1, 1, -1]
                // gives 1.
                eR.Values[0] = (float)(en.DotProd(en) * invLength);
            }
            else
            {
                var c = en.DotProdc(en, true);
                eR.CValues[0] = Cplx((float)(c.Re * invLength), c.Im);
            }

            // Each pass shortens en and enplus by one sample and adds one reflection coefficient.
            for (i = 0; i < Order; i++)
            {
                // Ak is the forward error advanced by one sample and AkR the backward error
                // without its last sample, so the two line up in time.
                Ak.Size(en.Length - 1, en.Complex);
                Ak.Copy(en, 1, 0, en.Length - 1);
                AkR.Size(Ak);
                AkR.Copy(enplus, 0, 0, enplus.Length - 1);
                if (!A.Complex)
                {
                    // Burg's estimate minimises the sum of forward and backward error energies,
                    // which keeps |K| at most 1, since 2|<AkR,Ak>| cannot exceed |Ak|^2 + |AkR|^2.
                    K.Values[i] = (float)(-2.0 * AkR.DotProd(Ak)
                                          / (Ak.DotProd(Ak)
                                             + AkR.DotProd(AkR)));
                    AkR.Scale(K.Values[i]);
                    // New forward error en = Ak + K*AkR; AkR is then scaled by 1/K to undo the
                    // scaling before it is used for the backward update.
                    en.Add(Ak, AkR);
                    AkR.Scale((float)(1.0 / K.Values[i]));
                    Ak.Scale(K.Values[i]);
                    // New backward error enplus = AkR + K*Ak, built from the errors of the
                    // previous stage.
                    enplus.Add(AkR, Ak);
                    A.Values[i + 1] = 0.0f;
                    // Ac holds the previous coefficients reversed and shifted by one, scaled by K,
                    // so A[j] += K*A[i+1-j]; on the first pass A = [1, 0] becomes [1, K[0]].
                    Ac.Size(i + 2, false);
                    Ac.Reverse(A, 0, 1, i + 1);
                    Ac.Values[0] = 0.0f;
                    Ac.Scale(K.Values[i]);
                    A.Add(Ac, 0, 0, Ac.Length);
                    // The error power falls by the factor 1 - K^2 each stage, e.g. K = 0.5 turns
                    // 2.0 into 1.5.
                    eR.Values[i + 1] = (float)((1.0
                                                - ((double)K.Values[i]
                                                   * K.Values[i]))
                                               * eR
                                                   .Values[i]);
                }
                else
                {
                    // The complex path uses conjugating dot products and conj(K) for the backward
                    // update and the reversed coefficients, so K*conj(K) takes the place of K^2.
                    var c1 = Ak.DotProdc(AkR, true);
                    var c2 = Ak.DotProdc(Ak, true);
                    var c3 = AkR.DotProdc(AkR, true);
                    K.CValues[i] = CMul(Cplx(-2.0f, 0.0f),
                                        CDiv(c1, CAdd(c2, c3)));
                    AkR.Scale(K.CValues[i]);
                    en.Add(Ak, AkR);
                    AkR.Scale(CDiv(C_ONE, K.CValues[i]));
                    Ak.Scale(Conj(K.CValues[i]));
                    enplus.Add(AkR, Ak);
                    A.CValues[i + 1] = C_ZERO;
                    Ac.Size(i + 2, true);
                    Ac.Reverse(A, 0, 1, i + 1);
                    Ac.Conj();
                    Ac.CValues[0] = C_ZERO;
                    Ac.Scale(K.CValues[i]);
                    A.Add(Ac, 0, 0, Ac.Length);
                    eR.CValues[i + 1] = CMul(
                        CSub(C_ONE, CMul(K.CValues[i], Conj(K.CValues[i]))),
                        eR.CValues[i]);
                }
            }

            // E is the last-stage error power, taking only the real part when the data is complex.
            if (eR.Complex)
            {
                E = eR.CValues[Order].Re;
            }
            else
            {
                E = eR.Values[Order];
            }
        }
        finally
        {
            FreeIt(ref en, ref enplus, ref eR);
            FreeIt(ref Ak, ref AkR, ref Ac);
        }
    }

    /// <summary>
    /// Modified Covariance Method.
    /// </summary>
    /// <param name="Data">the data</param>
    /// <param name="Result">the Result</param>
    /// <param name="AROrder">AR order</param>
    /// <param name="ZeroPadding">zero padding factor</param>
    public static void ArMCovarianceSpectrum(TVec Data,
                                             TVec Result,
                                             int AROrder = 40,
                                             int ZeroPadding = 8)
    {
        TVec d;
        CreateIt(out d);
        try
        {
            float e;
            // The order is capped at half the data length to meet ArMCovariance's size
            // requirement; with 30 samples and the default 40, order 15 is used.
            ArMCovariance(Data, Min(Data.Length / 2, AROrder), Result, out e);
            // Zero-padding the coefficient vector before the FFT samples the model polynomial on a
            // denser frequency grid.
            Result.Resize(LargestExp2(Result.Length * ZeroPadding), true);
            d.FFT(Result, false);
            Result.Abs(d);
            // The model spectrum is 1/|A(f)|, the magnitude of the inverse of the AR polynomial's
            // transform, left unscaled by the prediction error.
            Result.Inv();
        }
        finally
        {
            FreeIt(ref d);
        }
    }

    /// <summary>
    /// Covariance Method.
    /// </summary>
    /// <param name="Data">the Data</param>
    /// <param name="Result">the Result</param>
    /// <param name="AROrder">AR order</param>
    /// <param name="ZeroPadding">Zero padding factor</param>
    public static void ArCovarianceSpectrum(TVec Data,
                                            TVec Result,
                                            int AROrder = 40,
                                            int ZeroPadding = 8)
    {
        TVec d;
        CreateIt(out d);
        try
        {
            float e;
            // Same steps as ArMCovarianceSpectrum, but the coefficients come from the plain
            // covariance method.
            ArCovariance(Data, Min(Data.Length / 2, AROrder), Result, out e);
            Result.Resize(LargestExp2(Result.Length * ZeroPadding), true);
            d.FFT(Result, false);
            Result.Abs(d);
            Result.Inv();
        }
        finally
        {
            FreeIt(ref d);
        }
    }

    /// <summary>
    /// Returns the AR coefficients of a row vector using Covariance method.
    /// </summary>
    /// <param name="Src">row vector of size [N], Nsample</param>
    /// <param name="Order">the order of AR model</param>
    /// <param name="a">output row vector containing (Order+1) the AR coefficients</param>
    /// <param name="E">final prediction error</param>
    public static void ArCovariance(TVec Src, int Order, TVec a, out float E)
    {
        // The least-squares system has Src.Length - Order equations in Order unknowns.
        if (Src.Length < (2 * Order))
        {
            throw new Exception("x.Length < 2*Order");
        }

        int o;
        int i;
        var Src1 = Src.Length;
        int n;
        int m;
        TMtx M;
        CreateIt(out M);
        TVec x0;
        TVec b;
        TVec Res;
        CreateIt(out x0, out b, out Res);
        try
        {
            // Each row of M holds the Order samples before one target sample, newest first.
            M.Size(Src.Length - Order, Order, Src.Complex, false);
            n = M.Rows;
            m = M.Cols;
            if (!Src.Complex)
            {
                for (o = 0; o < n; o++)
                {
                    for (i = 0; i < m; i++)
                    {
                        // With Order 3, row 0 is [Src[2], Src[1], Src[0]] and predicts Src[3]; row
                        // o shifts this window by o samples.
                        M.Values[o, i] =
                            Src.Values[Order - i + o - 1];
                    }
                }
            }
            else
            {
                for (o = 0; o < n; o++)
                {
                    for (i = 0; i < m; i++)
                    {
                        M.CValues[o, i] =
                            Src.CValues[Order - i + o - 1];
                    }
                }
            }

            Res.Size(Src.Length - Order);
            // Res holds the target samples Src[Order..N-1], one per row of M.
            Res.Copy(Src, Order, 0, Src.Length - Order);
            // x0 receives the least-squares solution of M*x0 = Res.
            M.LQRSolve(Res, x0, null, TMtxOperation.opNone);
            x0.Sign();
            a.Size(x0.Length + 1, x0.Complex);
            a.Values[0] = 1.0f;
            a.Values[1] = 0.0f;
            // a = [1, x0...]; the Copy overwrites the a.Values[1] that was zeroed just before.
            a.Copy(x0, 0, 1, x0.Length);
            // b is Res projected onto the columns of M, one value per coefficient.
            b.TensorProd(Res, M, TMtxType.mtGeneral, TMtxOperation.opNone);
            if (!Src.Complex)
            {
                // The error combines Res energy with b·x0 and is averaged over the N - Order
                // equations.
                E = (float)(1.0 / (Src1 - Order)
                          * (Res.DotProd(Res) + b.DotProd(x0)));
            }
            else
            {
                var c = Res.DotProdc(Res);
                var p1 = b.DotProdc(x0);
                c = CAdd(c, p1);
                E = (float)(1.0 / (Src1 - Order) * c.Re);
            }
        }
        finally
        {
            FreeIt(ref M);
            FreeIt(ref x0, ref b, ref Res);
        }
    }

    /// <summary>
    /// LogRamp.
    /// </summary>
    /// <param name="RampVec">RampVec</param>
    /// <param name="StartPower">StartPower</param>
    /// <param name="StopPower">StopPower</param>
    public static void LogRamp(TVec RampVec, float StartPower, float StopPower)
    {
        TVec r;
        CreateIt(out r);
        try
        {
            r.Size(RampVec.Length, false);
            // The exponent runs linearly from StartPower to StopPower and is then raised to base
            // 10; three points from 0 to 2 give 1, 10 and 100.
            r.Ramp(StartPower,
                   (float)((StopPower - StartPower)
                         / (double)(r.Length - 1)));
            RampVec.Exp10(r);
        }
        finally
        {
            FreeIt(ref r);
        }
    }

    /// <summary>
    /// Evaluates the Num/Den rational function on the s-plane at s = alpha + j*w for each entry w
    /// of Frequencies and writes the complex ratio to Response.
    /// </summary>
    public static void FrequencyResponseS(TVec Num,
                                          TVec Den,
                                          TVec Frequencies,
                                          TVec Response,
                                          float alpha = 0f)
    {
        if (Frequencies.Complex)
        {
            ERaise("Frequencies.Complex = True!");
        }

        if (Frequencies.Length == 0)
        {
            // An empty frequency list gives an empty response without evaluating the polynomials.
            Response.Length = 0;
        }
        else
        {
            TVec NumEval;
            TVec DenEval;
            TVec auxVec;
            CreateIt(out NumEval, out DenEval, out auxVec);
            try
            {
                // auxVec becomes j*w; a non-zero alpha shifts every point off the imaginary axis
                // by the same real amount.
                auxVec.MulI(Frequencies);
                if (alpha != 0f)
                {
                    auxVec.Add(alpha);
                }

                PolyEval(auxVec, Num, NumEval);
                PolyEval(auxVec, Den, DenEval);
                Response.Divide(NumEval, DenEval);
            }
            finally
            {
                FreeIt(ref NumEval, ref DenEval, ref auxVec);
            }
        }
    }

    /// <summary>
    /// Computes the frequency response of Num, or of Num/Den, by a windowed zero-padded FFT into
    /// Response, and returns the ratio of the FFT length to Num.Length.
    /// </summary>
    public static float FrequencyResponse(TVec Num,
                                          TVec Den,
                                          TVec Response,
                                          int ZeroPadding = 2,
                                          bool Normalize = false,
                                          TSignalWindowType WindowType =
                                              TSignalWindowType.wtRectangular,
                                          float WindowParam = 40)
    {
        // The real FFT result is stored packed in fsfCCS format, which needs the extra elements
        // allocated below.
        Response.FFTStorageFormat = TFFTStorageFormat.fsfCCS;
        int i1;
        int i2;
        float g;
        if (Den == null)
        {
            i1 = LargestExp2(Num.Length * ZeroPadding);
            if (Num.Complex)
            {
                i2 = i1;
            }
            else if ((i1 & 1) != 0)
            {
                Response.FFTOddLength = true;
                i2 = i1 + 1;
            }
            else
            {
                Response.FFTOddLength = false;
                i2 = i1 + 2;
            }

            Response.Resize(Num, i2, true);
            // The window covers only the first Num.Length samples, the original coefficients, and
            // leaves the zero padding alone.
            SignalWindow(Response, WindowType, WindowParam,
                         TSignalWindowMode.wmPeriodic, false, 0, Num.Length);
            Response.FFT(false);
            // g is how much the FFT length exceeds Num.Length.
            g = (float)(i1 / (double)Num.Length);
            if (Normalize)
            {
                // g/i1 equals 1/Num.Length, so Normalize divides the response by the number of
                // coefficients; it only acts when Den is null.
                Response.Scale((float)((double)g / i1));
            }
        }
        else
        {
            TVec a;
            TVec d;
            CreateIt(out a, out d);
            try
            {
                // Both polynomials use one FFT length set by the longer one, so their bins line up
                // and can be divided bin by bin.
                i1 = LargestExp2(Max(Num.Length, Den.Length) * ZeroPadding);
                if (Num.Complex)
                {
                    i2 = i1;
                }
                else if ((i1 & 1) != 0)
                {
                    a.FFTOddLength = true;
                    d.FFTOddLength = true;
                    i2 = i1 + 1;
                }
                else
                {
                    a.FFTOddLength = false;
                    d.FFTOddLength = false;
                    i2 = i1 + 2;
                }

                a.Resize(Num, i2, true);
                SignalWindow(a, WindowType, WindowParam,
                             TSignalWindowMode.wmPeriodic, false, 0, Num.Length);
                d.Resize(Den, i2, true);
                SignalWindow(d, WindowType, WindowParam,
                             TSignalWindowMode.wmPeriodic, false, 0, Den.Length);
                a.FFT(false);
                d.FFT(false);
                // Response is the bin-by-bin ratio of the numerator and denominator spectra.
                Response.Divide(a, d);
                g = (float)(i1 / (double)Num.Length);
            }
            finally
            {
                FreeIt(ref a, ref d);
            }
        }

        // Response.FFTOddLength is cleared before returning, whichever branch ran.
        Response.FFTOddLength = false;
        return g;
    }

    /// <summary>
    /// Evaluates k chirp-z points running from frequency FStart toward FStop at sample rate FS,
    /// with radius moving from RStart toward RStop.
    /// </summary>
    public static void Czt(TVec Src,
                           int k,
                           float FStart,
                           float FStop,
                           TVec Result,
                           float FS = 2.0f,
                           float RStart = 1.0f,
                           float RStop = 1.0f)
    {
        // Step^-m has magnitude (RStop/RStart)^(m/k), so the radius grows geometrically from
        // RStart and would reach RStop at m = k.
        var radius = Power(RStop / RStart, (float)(-1.0 / k));
        var nstep = CMul(radius,
                         Expj((float)(-(FStop - FStart) * 2.0 * PI
                                      / ((double)k * FS))));
        // The offset is the first evaluation point: radius RStart at angle 2*pi*FStart/FS.
        var noffset = CMul(RStart, Expj((float)(2.0 * PI * FStart / FS)));
        Czt(Src, k, nstep, noffset, Result);
    }

    /// <summary>
    /// Evaluates k equally spaced points on a circle; with RStart = RStop = 1 this is a k-point DFT
    /// of Src.
    /// </summary>
    public static void Czt(TVec Src,
                           int k,
                           TVec Result,
                           float RStart = 1.0f,
                           float RStop = 1.0f)
    {
        var nstep = CMul(Power(RStop / RStart, (float)(-1.0 / k)),
                         Expj((float)(-2.0 * PI / k)));
        var noffset = Cplx(RStart, 0.0f);
        Czt(Src, k, nstep, noffset, Result);
    }

    /// <summary>
    /// Bluestein's algorithm: evaluates sum of Src[i]*Offset^-i*Step^(i*m) for m = 0..k-1 through
    /// one convolution, using i*m = (i^2 + m^2 - (m-i)^2)/2.
    /// </summary>
    public static void Czt(TVec Src,
                           int k,
                           TCplx Step,
                           TCplx Offset,
                           TVec Result)
    {
        int i;
        var n = Src.Length;
        TVec chirp;
        TVec y;
        TVec g;
        TVec invChirp;
        CreateIt(out chirp, out y, out g, out invChirp);
        try
        {
            // Lags run from -(n-1) to max(k,n)-1, so the chirp also covers the n input samples
            // when k < n.
            chirp.Size(n + Max(k, n) - 1, false);
            y.Size(n, true);
            chirp.Ramp(-n + 1, 1.0f);
            chirp.Sqr();
            // chirp[t] = Step^(t^2/2), computed as exp(t^2/2 * ln Step).
            chirp.Scale(CMul(Ln(Step), 0.5f));
            chirp.Exp();
            for (i = 0; i < y.Length; i++)
            {
                // y[i] = Offset^-i, the offset factor for input sample i.
                y.CValues[i] = IntPower(Offset, -i);
            }

            // Index n-1 of chirp is lag 0, so each y[i] picks up Step^(i^2/2).
            y.Mul(chirp, n - 1, 0, n);
            g.Mul(Src, y);
            // Only lags -(n-1)..k-1 are needed for the convolution; invChirp is Step^(-t^2/2).
            chirp.Resize(n + k - 1, false);
            invChirp.Inv(chirp);
            y.Convolve(g, invChirp);
            Result.Size(k, true);
            // Output m is taken at convolution index n-1+m, which is lag m, and multiplied by
            // Step^(m^2/2).
            Result.Mul(y, chirp, n - 1, n - 1, 0, k);
        }
        finally
        {
            FreeIt(ref chirp, ref y, ref g, ref invChirp);
        }
    }

    /// <summary>
    /// Returns the Kaiser window beta parameter for the given ripple.
    /// </summary>
    /// <param name="Ripple">Ripple</param>
    public static float KaiserBetaFir(float Ripple)
    {
        // A is the attenuation in dB that the ripple implies; ripple 0.001 gives 60.
        var A = (float)(-20.0 * Log10(Ripple));
        float KBeta;
        if (A > 50.0)
        {
            // For A = 60, beta = 0.1102 * 51.3 ≈ 5.65.
            KBeta = (float)(0.1102 * (A - 8.7));
        }
        else if (A >= 21.0)
        {
            // For ripple 0.01 (A = 40), beta ≈ 0.5842*19^0.4 + 0.07886*19 ≈ 3.40.
            KBeta = (float)(0.5842 * Power((float)(A - 21.0), 0.4f)
                          + 0.07886 * (A - 21.0));
        }
        else
        {
            // Below 21 dB (ripple above about 0.089), beta 0 gives a rectangular window.
            KBeta = 0.0f;
        }

        return KBeta;
    }

    /// <summary>
    /// Returns the impulse response coefficients of the savgol filter.
    /// </summary>
    /// <param name="H">output impulse matrix FrameSize X FrameSize</param>
    /// <param name="Diff">output differentiation matrix (Order+1) X FrameSize</param>
    /// <param name="FrameSize">frame length</param>
    /// <param name="Order">polynomial order</param>
    /// <param name="Weights">vector of weights (optional; size FrameSize)</param>
    public static void SavGolayImpulse(TMtx H,
                                       TMtx Diff,
                                       int FrameSize,
                                       int Order,
                                       TVec Weights = null)
    {
        // The odd length gives the frame a centre sample and a symmetric offset grid around it.
        if ((FrameSize & 1) == 0)
        {
            ERaise("not Odd(FrameSize)!");
        }

        if (!CheckRange(0, Order, FrameSize - 1))
        {
            ERaise("not CheckRange(0,Order,FrameSize-1)");
        }

        if (FrameSize <= 0)
        {
            ERaise("FrameSize <= 0");
        }

        if (Diff == null)
        {
            ERaise("Diff = nil");
        }

        if (Weights != null)
        {
            if (Weights.Length != FrameSize)
            {
                ERaise("Weights.Length <> FrameSize!");
            }

            if (Weights.Complex)
            {
                ERaise("Weights = complex!");
            }

            if (Weights.Min() <= 0.0)
            {
                ERaise("Weights.Min <= 0");
            }
        }

        int i;
        TMtx t;
        TMtx A;
        CreateIt(out t, out A);
        TVec Column;
        TVec c;
        CreateIt(out Column, out c);
        try
        {
            t.Size(Order + 1, FrameSize);
            Column.Size(FrameSize);
            // Offsets run symmetrically around 0; FrameSize 5 gives -2..2.
            Column.Ramp(-FrameSize / 2, 1.0f);
            c.Copy(Column);
            for (i = 0; i < t.Cols; i++)
            {
                t.Values[0, i] = 1.0f;
            }

            // t is a Vandermonde matrix: row 0 is all ones and row i holds each offset raised to
            // the power i.
            for (i = 1; i < t.Rows; i++)
            {
                t.SetRow(c, i);
                c.Mul(Column);
            }

            // A = t*t' is the (Order+1)x(Order+1) normal matrix of the polynomial fit.
            A.Mul(t, t, TMtxOperation.opNone, TMtxOperation.opTran);
            if (Weights != null)
            {
                for (i = 0; i < A.Rows; i++)
                {
                    A.Scale(Weights.Values[i], A.LeadingCols * i, A.Cols);
                }
            }

            // Diff = inv(A)*t, so column j gives the least-squares polynomial coefficients
            // contributed by frame sample j.
            A.LQRSolve(t, Diff, null, TMtxOperation.opNone);
            if (Weights != null)
            {
                for (i = 0; i < t.Rows; i++)
                {
                    A.Scale(Weights.Values[i], t.LeadingCols * i, A.Cols);
                }
            }

            // H = Diff'*t maps a frame onto its fitted polynomial values; FrameSize 5 with Order 0
            // gives every entry 1/5, a moving average.
            H.Mul(Diff, t, TMtxOperation.opTran, TMtxOperation.opNone);
        }
        finally
        {
            FreeIt(ref t, ref A);
            FreeIt(ref Column, ref c);
        }
    }

    /// <summary>
    /// Smooths Data in place with the Savitzky-Golay matrix H: the centre row filters the interior
    /// and the other rows fit the first and last frames.
    /// </summary>
    public static void SavGolayFilter(TVec Data, TMtx H)
    {
        if (H.Length == 0)
        {
            ERaise("H.Length = 0");
        }

        int i;
        TVec z;
        TVec b;
        CreateIt(out b, out z);
        try
        {
            // The centre row of H is the smoothing kernel for a sample with a full frame on both
            // sides.
            b.GetRow(H, H.Rows / 2);
            // z keeps the unfiltered data because FirFilter overwrites Data before the edge
            // samples are recomputed.
            z.Copy(Data);
            FirFilter(Data, b, 1, 1);
            // The first H.Rows/2 outputs use row i applied to the first frame of z; FrameSize 5
            // rewrites Data[0] and Data[1].
            for (i = 0; i < H.Rows / 2; i++)
            {
                Data.Values[i] = H.DotProd(z, 0, H.LeadingCols * i, H.Rows);
            }

            // The last outputs use rows past the centre applied to the last frame; FrameSize 5
            // rewrites the final two samples.
            for (i = H.Rows / 2 + 1; i < H.Rows; i++)
            {
                Data.Values[Data.Length - H.Rows + i] = H.DotProd(z,
                    z.Length - H.Rows,
                    H.LeadingCols * i,
                    H.Rows);
            }
        }
        finally
        {
            FreeIt(ref b, ref z);
        }
    }

    /// <summary>
    /// Returns only the centre-sample smoothing kernel, row FrameSize/2 of the full impulse matrix;
    /// the differentiation matrix is discarded.
    /// </summary>
    public static void SavGolayImpulse(TVec H,
                                       int FrameSize,
                                       int Order,
                                       TVec Weights = null)
    {
        TMtx t;
        TMtx A;
        CreateIt(out t, out A);
        try
        {
            SavGolayImpulse(t, A, FrameSize, Order, Weights);
            H.GetRow(t, FrameSize / 2);
        }
        finally
        {
            FreeIt(ref t, ref A);
        }
    }
}
