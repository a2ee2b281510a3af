/*
 * Designs linear-phase FIR filters with the Parks–McClellan (Remez exchange) method in single
 * precision. A typical design starts at the RemezImpulse overload that takes Ripple.
 * RemezFirLength estimates a tap count through RemezLength and LowPassLength, that count is stored
 * in H, and the other RemezImpulse overload turns the band-edge array W into band, gain and weight
 * arrays for remez. remez normalizes the edges by FS, sizes a dense grid from GridDensity and the
 * length already on H, fills it with CreateDenseGrid, reshapes targets and weights for derivative
 * and integral types, and passes everything to remezf. remezf weights the grid by symmetry, runs
 * the native exchange routine and unfolds its coefficients into symmetric or antisymmetric taps in
 * H, so H.Length must be set before remez runs.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single.Units
{
    /// <summary>
    /// Holds only static members; GridDensity and MaxIterations are shared settings read by remez
    /// and RemezImpulse.
    /// </summary>
    public sealed class OptimalFir
    {
        /// <summary>Remez/Parks McClellan FIR filter design</summary>
        /// <remarks>
        /// <para> LowPass FIR filter can be constructed by specifing pass- and stop band with 2 band-edges</para>
        /// <para> HighPass FIR filter can be constructed by specifing pass- and stop band with 2 band-edges</para>
        /// <para> BandPass FIR filter can be constructed by specifing pass- and 2 Stop band margins</para>
        /// <para> BandStop FIR filter can be constructed by specifing 2 pass- and stop band margins</para>
        /// <para> For all Differentiator,Hilbert,Integrator filters 'W' means the edge of the slope regions and not</para>
        /// <para> the frequency of the second stopband edge (at fs/2)</para>
        /// </remarks>
        public static bool RemezImpulse(TVec H, [In]float[] W, TFilterType FilterType, [DefaultParameterValue(1f)] float Gain, [DefaultParameterValue(2f)] float FS)
        {
            int I = 0;
            bool Result = false;
            float[] Bands = default, Gains = default, Weights = default;
            float error;
            // W must hold 2 edges (one transition, or one slope region for the derivative and
            // integral types) or 4 edges (two transitions); any other length is passed to ERaise.
            int WLength = (W != null ? W.Length : 0);
            switch (WLength)
            {
                case 2:
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            // Low-pass example with FS = 2 and W = [0.2, 0.3]: Bands becomes [0,
                            // 0.2, 0.3, 1], a pass band 0–0.2 with gain Gain and a stop band 0.3–1
                            // with gain 0, both weighted 1.
                            Bands = new float[((W != null ? W.Length : 0) + 2)];
                            Bands[0] = 0f;
                            Bands[1] = W[0];
                            Bands[2] = W[1];
                            Bands[3] = (float)(FS / 2);
                            Weights = new float[2];
                            I = 0;
                            do
                            {
                                Weights[I] = 1f;
                                ++I;
                            } while (I != 2);
                            Gains = new float[2];
                            Gains[0] = Gain;
                            Gains[1] = 0f;
                            break;
                        // Same band layout as the low pass, with the gains swapped so the upper
                        // band passes.
                        case TFilterType.ftHighPass:
                            Bands = new float[((W != null ? W.Length : 0) + 2)];
                            Bands[0] = 0f;
                            Bands[1] = W[0];
                            Bands[2] = W[1];
                            Bands[3] = (float)(FS / 2);
                            Weights = new float[2];
                            I = 0;
                            do
                            {
                                Weights[I] = 1f;
                                ++I;
                            } while (I != 2);
                            Gains = new float[2];
                            Gains[0] = 0f;
                            Gains[1] = Gain;
                            break;
                        // These types design over a single band from W[0] to W[1] with one desired
                        // value Gain; remez later scales that value by frequency for the
                        // derivative and integral types.
                        case TFilterType.ftHilbertIII:
                        case TFilterType.ftHilbertIV:
                        case TFilterType.ftDifferentiatorIII:
                        case TFilterType.ftDoubleDifferentiatorIII:
                        case TFilterType.ftIntegratorIII:
                        case TFilterType.ftDoubleIntegratorIII:
                            Bands = new float[(W != null ? W.Length : 0)];
                            Bands[0] = W[0];
                            Bands[1] = W[1];
                            Weights = new float[1];
                            Weights[0] = 1f;
                            Gains = new float[1];
                            Gains[0] = Gain;
                            break;
                        // Type IV variants run their single band from W[0] up to FS/2, so W[1] is
                        // not read.
                        case TFilterType.ftDifferentiatorIV:
                        case TFilterType.ftDoubleDifferentiatorIV:
                        case TFilterType.ftIntegratorIV:
                        case TFilterType.ftDoubleIntegratorIV:
                            Bands = new float[(W != null ? W.Length : 0)];
                            Bands[0] = W[0];
                            Bands[1] = (float)(FS / 2);
                            Weights = new float[1];
                            Weights[0] = 1f;
                            Gains = new float[1];
                            Gains[0] = Gain;
                            break;
                    }


                    // Picks the remez response type; low and high pass share rmtBandPass, the only
                    // type remez designs with symmetric taps.
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                        case TFilterType.ftHighPass:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtBandPass, out error, FS, false);
                            break;
                        case TFilterType.ftDifferentiatorIII:
                        case TFilterType.ftDifferentiatorIV:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtDifferentiator, out error, FS, false);
                            break;
                        case TFilterType.ftDoubleDifferentiatorIII:
                        case TFilterType.ftDoubleDifferentiatorIV:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtDoubleDifferentiator, out error, FS, false);
                            break;
                        case TFilterType.ftHilbertIII:
                        case TFilterType.ftHilbertIV:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtHilbert, out error, FS, false);
                            break;
                        case TFilterType.ftIntegratorIII:
                        case TFilterType.ftIntegratorIV:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtIntegrator, out error, FS, false);
                            break;
                        case TFilterType.ftDoubleIntegratorIII:
                        case TFilterType.ftDoubleIntegratorIV:
                            I = remez(H, Bands, Gains, Weights, TRemezType.rmtDoubleIntegrator, out error, FS, false);
                            break;
                    }
                    break;
                // Four edges become three bands: [0, W0], [W1, W2] and [W3, FS/2]. Example with FS
                // = 2 and W = [0.2, 0.3, 0.6, 0.7]: Bands = [0, 0.2, 0.3, 0.6, 0.7, 1].
                case 4:
                    Bands = new float[((W != null ? W.Length : 0) + 2)];
                    Bands[0] = 0f;
                    I = 0;
                    do
                    {
                        Bands[I + 1] = W[I];
                        ++I;
                    } while (I != 4);
                    Bands[5] = (float)(FS / 2);
                    Weights = new float[3];
                    I = 0;
                    do
                    {
                        Weights[I] = 1f;
                        ++I;
                    } while (I != 3);
                    Gains = new float[3];
                    // Band pass gives only the middle band the gain Gain; band stop gives it to
                    // the outer two bands.
                    switch (FilterType)
                    {
                        case TFilterType.ftBandPass:
                            Gains[0] = 0f;
                            Gains[1] = Gain;
                            Gains[2] = 0f;
                            break;
                        case TFilterType.ftBandStop:
                            Gains[0] = Gain;
                            Gains[1] = 0f;
                            Gains[2] = Gain;
                            break;
                    }
                    I = remez(H, Bands, Gains, Weights, TRemezType.rmtBandPass, out error, FS, false);
                    break;
                default:
                    Math387.ERaise("(Length(W) <> 4) and (Length(W) <> 2)");
                    break;
            }

            // MaxIterations is only compared here; it is not passed to remez or to the native
            // routine.
            Result = (I < MaxIterations);
            return Result;
        }

        /// <summary>
        /// Grid points per half filter length. remez sets its step to 0.5 / (GridDensity *
        /// (h.Length / 2)) in cycles per sample, so a larger value gives a denser grid and larger
        /// work arrays.
        /// </summary>
        public static int GridDensity = 16;
        /// <summary>
        /// Limit that RemezImpulse compares against the value remez returns to decide success.
        /// </summary>
        internal static int MaxIterations = 50;

        /// <summary>
        /// Estimates the tap count for the same W, FilterType and FS that RemezImpulse takes, with
        /// Ripple as the allowed deviation. Each filter type is mapped onto an equivalent band
        /// specification, RemezLength estimates a length from its transitions, and the result is
        /// clamped and given the parity its filter type requires.
        /// </summary>
        public static int RemezFirLength([In]float[] W, float Ripple, TFilterType FilterType, [DefaultParameterValue(2f)] float FS)
        {
            float[] Grid = default, Des = default, Weight = default;
            int I, Result;
            TVec w;
            // w is created to receive RemezLength's weight output and is released in the finally
            // block even when a step fails.
            MtxVec.CreateIt(out w);
            try
            {
                int WLength = (W != null ? W.Length : 0);
                switch (WLength)
                {
                    /// <remarks>
                    /// lowpass,highpass
                    /// </remarks>
                    case 2:
                        switch (FilterType)
                        {
                            case TFilterType.ftLowPass:
                            case TFilterType.ftHighPass:
                                // Two bands with equal ripple; the desired levels are 1 and 0
                                // whatever Gain is later used for the design, so Gain does not
                                // affect the estimate.
                                w.Length = 2;
                                Weight = new float[2];
                                I = 0;
                                do
                                {
                                    w[I] = 1;
                                    Weight[I] = Ripple;
                                    ++I;
                                } while (I != 2);
                                Des = new float[2];
                                Grid = new float[((W != null ? W.Length : 0) + 2)];
                                Grid[0] = 0f;
                                Grid[1] = W[0];
                                Grid[2] = W[1];
                                Grid[3] = (float)(FS / 2);
                                switch (FilterType)
                                {
                                    case TFilterType.ftLowPass:
                                        Des[0] = 1;
                                        Des[1] = 0;
                                        break;
                                    case TFilterType.ftHighPass:
                                        Des[0] = 0;
                                        Des[1] = 1;
                                        break;
                                }
                                break;
                            // Differentiators are estimated as a low pass whose transition is
                            // twice the distance from W[1] to FS/2. Example with FS = 2 and W[1] =
                            // 0.9: Grid = [0, 0.8, 1, 1], a transition 0.2 wide, with half of
                            // Ripple on each side.
                            case TFilterType.ftDifferentiatorIII:
                            case TFilterType.ftDifferentiatorIV:
                            case TFilterType.ftDoubleDifferentiatorIII:
                            case TFilterType.ftDoubleDifferentiatorIV:
                                w.Length = 2;
                                Weight = new float[2];
                                I = 0;
                                do
                                {
                                    w[I] = 1;
                                    Weight[I] = (float)(Ripple / 2);
                                    ++I;
                                } while (I != 2);
                                Des = new float[2];
                                Grid = new float[4];
                                Des[0] = 1;
                                Des[1] = 0;
                                Grid[0] = 0;
                                Grid[1] = (float)((FS / 2 - ((FS / 2 - W[1]) * 2)));
                                Grid[2] = (float)(FS / 2);
                                Grid[3] = (float)(FS / 2);
                                break;
                            // These types are estimated from the lower edge only, as a transition
                            // from 0 to 2 * W[0]. Example with W[0] = 0.05 and FS = 2: Grid = [0,
                            // 0, 0.1, 1].
                            case TFilterType.ftHilbertIV:
                            case TFilterType.ftIntegratorIV:
                            case TFilterType.ftDoubleIntegratorIV:
                                w.Length = 2;
                                Weight = new float[2];
                                I = 0;
                                do
                                {
                                    w[I] = 1;
                                    Weight[I] = (float)(Ripple / 2);
                                    ++I;
                                } while (I != 2);
                                Des = new float[2];
                                Grid = new float[4];
                                Des[0] = 1;
                                Des[1] = 0;
                                Grid[0] = 0;
                                Grid[1] = 0;
                                Grid[2] = (float)(2 * W[0]);
                                Grid[3] = (float)(FS / 2);
                                break;
                            // The type III estimate uses both edges as three bands, with
                            // transitions from 0 to 2 * W[0] and from W[1] over twice its distance
                            // to FS/2. Example with FS = 2 and W = [0.05, 0.9]: Grid = [0, 0, 0.1,
                            // 0.8, 1, 1] and Des = [0, 1, 0].
                            case TFilterType.ftHilbertIII:
                            case TFilterType.ftIntegratorIII:
                            case TFilterType.ftDoubleIntegratorIII:
                                w.Length = 3;
                                Weight = new float[3];
                                I = 0;
                                do
                                {
                                    w[I] = 1;
                                    Weight[I] = (float)(Ripple / 2);
                                    ++I;
                                } while (I != 3);
                                Des = new float[3];
                                Grid = new float[6];
                                Des[0] = 0;
                                Des[1] = 1;
                                Des[2] = 0;
                                Grid[0] = 0;
                                Grid[1] = 0;
                                Grid[2] = (float)(W[0] * 2);
                                Grid[3] = (float)((FS / 2 - ((FS / 2 - W[1]) * 2)));
                                Grid[4] = (float)(FS / 2);
                                Grid[5] = (float)(FS / 2);
                                break;
                        }
                        break;
                    /// <remarks>
                    /// bandpass,bandstop
                    /// </remarks>
                    case 4:
                        // Same layout as the band-pass and band-stop design in RemezImpulse, with
                        // every band allowed the full Ripple.
                        Grid = new float[(((W != null ? W.Length : 0) + 2))];
                        Grid[0] = 0f;
                        I = 0;
                        do
                        {
                            Grid[I + 1] = W[I];
                            ++I;
                        } while (I != 4);
                        Grid[5] = (float)(FS / 2);
                        w.Length = 3;
                        I = 0;
                        do
                        {
                            w[I] = 1;
                            ++I;
                        } while (I != 3);
                        Des = new float[3];
                        switch (FilterType)
                        {
                            case TFilterType.ftBandPass:
                                Des[0] = 0f;
                                Des[1] = 1;
                                Des[2] = 0f;
                                break;
                            case TFilterType.ftBandStop:
                                Des[0] = 1;
                                Des[1] = 0;
                                Des[2] = 1;
                                break;
                        }
                        Weight = new float[3];
                        I = 0;
                        do
                        {
                            Weight[I] = Ripple;
                            ++I;
                        } while (I != 3);
                        break;
                    default:
                        Math387.ERaise("(Length(W) <> 4) and (Length(W) <> 2)");
                        break;
                }


                // Grid, Des and Weight are passed as RemezLength's bands, gains and ripple, and
                // its weight output lands in w. The estimate is kept between 4 and 10000 taps;
                // 10000 is also remezf's upper limit.
                Result = Math387.EnsureRange(4, RemezLength(Grid, Des, Weight, w, FS), 10000);
                // Type III filters get an odd length and type IV filters an even one, so the count
                // moves up by one when the parity is wrong. For example, 24 becomes 25 for a type
                // III and 25 becomes 26 for a type IV.
                switch (FilterType)
                {
                    case TFilterType.ftHilbertIII:
                    case TFilterType.ftDifferentiatorIII:
                    case TFilterType.ftDoubleDifferentiatorIII:
                    case TFilterType.ftIntegratorIII:
                    case TFilterType.ftDoubleIntegratorIII:
                        if ((Result & 1) == 0)
                        {
                            ++Result;
                        }
                        break;
                    case TFilterType.ftHilbertIV:
                    case TFilterType.ftDifferentiatorIV:
                    case TFilterType.ftDoubleDifferentiatorIV:
                    case TFilterType.ftIntegratorIV:
                    case TFilterType.ftDoubleIntegratorIV:
                        if ((Result & 1) != 0)
                        {
                            ++Result;
                        }
                        break;
                }

            }
            finally
            {
                MtxVec.FreeIt(ref w);
            }

            return Result;
        }

        // optimal FIR filter design
        /// <param name="FS">
        ///  signal sample rate in incoming signal units.
        /// </param>
        public static bool RemezImpulse(TVec H, [In]float[] W, float Ripple, TFilterType FilterType, [DefaultParameterValue(1f)] float Gain, [DefaultParameterValue(2f)] float FS, [DefaultParameterValue(true)] bool EnsureOdd)
        {
            // Sets H's length from the estimate before designing, because the other overload and
            // remez take the filter length from H. With EnsureOdd, an even length is raised by one
            // for every type except the type IV ones, whose even length RemezFirLength has already
            // set. For example, an estimate of 38 taps for a low pass becomes 39.
            H.Length = RemezFirLength(W, Ripple, FilterType, FS);
            if (EnsureOdd && ((H.Length & 1) == 0))
            {
                switch (FilterType)
                {
                    case TFilterType.ftHilbertIV:
                    case TFilterType.ftDifferentiatorIV:
                    case TFilterType.ftDoubleDifferentiatorIV:
                    case TFilterType.ftIntegratorIV:
                    case TFilterType.ftDoubleIntegratorIV:
                        break;
                    default:
                        H.Length = (H.Length + 1);
                        break;
                }
            }
            // H holds the designed taps afterwards; the return value is the success flag from the
            // design overload.
            bool Result = RemezImpulse(H, W, FilterType, Gain, FS);
            return Result;
        }

        /// <summary>
        /// Runs the exchange on a prepared dense grid. nfilt is the tap count, and neg selects
        /// symmetric taps when 0 or below and antisymmetric taps when above 0. des, grid and wt
        /// hold ngrid points with grid in cycles per sample, and des and wt are changed in place.
        /// err receives the native routine's p value, and the method returns its jchnge value.
        /// </summary>
        internal static int remezf(int nfilt, int neg, int ngrid, ref double[] des, ref double[] grid, ref double[] wt, TVec h, ref float err)
        {
            int Result = 0;
            // Upper limit on the tap count; the work arrays are sized for half of it.
            const int nz = 10000;
            int i, j, k, nm1, np1, jchnge = 0;
            double dev = 0d, p = 0d, change;
            int iext, jext;
            int nfcns, y;
            if (nfilt == 0)
            {
                Math387.ERaise("");
            }
            // Lengths below 3 or above nz are passed to ERaise; zero is already caught by the
            // check just above.
            if ((nfilt > nz) || (nfilt < 3))
            {
                Math387.ERaise("Too long/short filter specified!");
            }
            // Each work array has nz / 2 + 3 = 5003 entries, enough for nfcns + 1 extremal points
            // at the largest allowed length, where nfcns is 5000.
            int nm1lim_div2 = (nz / 2) + 2;
            double[] alpha = default, d = default, dtemp = default, p_ = default, pink_ = default, ptemp = default, x = default;
            double[] ext = default;
            ext = new double[(nm1lim_div2 + 1)];
            alpha = new double[(nm1lim_div2 + 1)];
            d = new double[(nm1lim_div2 + 1)];
            ptemp = new double[(nm1lim_div2 + 1)];
            p_ = new double[(nm1lim_div2 + 1)];
            pink_ = new double[(nm1lim_div2 + 1)];
            dtemp = new double[(nm1lim_div2 + 1)];
            x = new double[(nm1lim_div2 + 1)];
            // nfcns is the number of series terms and k is the length parity. Example: a symmetric
            // nfilt = 25 gives k = 1 and nfcns = 13, and nfilt = 24 gives k = 0 and nfcns = 12. An
            // antisymmetric nfilt = 25 keeps nfcns = 12 because its centre tap is zero.
            nfcns = nfilt / 2;
            k = nfilt - (2 * nfcns);
            nfcns = nfilt / 2;
            if ((k == 1) && (neg == 0))
            {
                ++nfcns;
            }
            // Symmetric even-length filters carry a cos(pi f) factor. The target is divided by
            // that factor and the weight multiplied by it, which leaves a plain cosine
            // approximation for the native routine. Symmetric odd lengths need no change.
            if (neg <= 0)
            {
                if (k != 1)
                {
                    i = 0;
                    y = ngrid - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            change = System.Math.Abs(System.Math.Cos(System.Math.PI * grid[i]));
                            des[i] = des[i] / change;
                            wt[i] = wt[i] * change;
                            ++i;
                        } while (i != y);
                    }
                }
            }
            else
            {
                // Antisymmetric filters carry sin(pi f) for even length and, in the else branch,
                // sin(2 pi f) for odd length. Both are zero at f = 0, so remez raises the first
                // grid point to at least one step for these types.
                if (k != 1)
                {
                    i = 0;
                    y = ngrid - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            change = System.Math.Abs(System.Math.Sin(System.Math.PI * grid[i]));
                            wt[i] = wt[i] * change;
                            des[i] = des[i] / change;
                            ++i;
                        } while (i != y);
                    }
                }
                else
                {
                    i = 0;
                    y = ngrid - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            change = System.Math.Abs(System.Math.Sin((2 * System.Math.PI) * grid[i]));
                            wt[i] = wt[i] * change;
                            des[i] = des[i] / change;
                            ++i;
                        } while (i != y);
                    }
                }
            }
            // Initial extremal guesses are spread evenly over the grid as 1-based indices, with
            // the last pinned to ngrid. Example: ngrid = 401 and nfcns = 13 give a spacing of 400
            // / 13, about 30.77, so ext starts 1, 31.77, 62.54 and ext[13] = 401.
            change = (double)(ngrid - 1) / (double)nfcns;
            i = 0;
            y = nfcns - 1;
            if (y >= i)
            {
                ++y;
                do
                {
                    ext[i] = (i * change) + 1;
                    ++i;
                } while (i != y);
            }
            ext[nfcns] = ngrid;
            nm1 = nfcns - 1;
            np1 = nfcns + 1;
            // The native routine receives the arrays and the counts by reference. ptemp is read
            // below as the coefficient series, p is copied to err, and jchnge becomes the return
            // value.
            Native.NativeProxies.Remez(alpha, 0, ref dev, d, 0, dtemp, 0, grid, 0, des, 0, wt, 0, ptemp, 0, ext, 0, ref nfcns, ref ngrid, p_, 0, pink_, 0, x, 0, ref p, ref jchnge);
            err = (float)p;
            i = 0;
            // Clears every tap of h so that any position not written below stays zero.
            j = ((h != null ? h.Length : 0) - 1);
            if (j >= i)
            {
                ++j;
                do
                {
                    h[i] = 0f;
                    ++i;
                } while (i != j);
            }
            if (neg <= 0)
            {
                // Symmetric odd length: the outer taps are half the series terms in reverse order,
                // and the centre tap h[nfcns - 1] is the constant term. Example with nfcns = 13:
                // h[0] = 0.5 * ptemp[12] down to h[11] = 0.5 * ptemp[1], and h[12] = ptemp[0].
                if (k != 0)
                {
                    i = 0;
                    y = nm1 - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            iext = ((np1 - i) - 2);
                            h[i] = (float)(0.5d * ptemp[iext]);
                            ++i;
                        } while (i != y);
                    }
                    h[nfcns - 1] = (float)ptemp[0];
                }
                else
                {
                    // Symmetric even length: each inner tap averages two neighbouring terms with
                    // weight 0.25, h[i] = 0.25 * (ptemp[nfcns - 1 - i] + ptemp[nfcns - i]), and
                    // the two end taps are handled separately.
                    h[0] = (float)(0.25d * ptemp[nfcns - 1]);
                    i = 1;
                    y = nm1 - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            iext = ((np1 - i) - 2);
                            jext = (((nfcns + 2) - i) - 2);
                            h[i] = (float)(0.25d * (ptemp[iext] + ptemp[jext]));
                            ++i;
                        } while (i != y);
                    }
                    h[nfcns - 1] = (float)((ptemp[0] * 0.5d) + (ptemp[1] * 0.25d));
                }
            }
            else
            {
                // Antisymmetric odd length: taps are differences of terms two apart, h[i] = 0.25 *
                // (ptemp[nfcns - 1 - i] - ptemp[nfcns + 1 - i]). The first two taps have no second
                // term, and the centre tap h[nfcns] is set to zero.
                if (k != 0)
                {
                    h[0] = (float)(ptemp[nfcns - 1] * 0.25d);
                    h[1] = (float)(ptemp[nm1 - 1] * 0.25d);
                    i = 2;
                    y = nm1 - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            iext = ((np1 - i) - 2);
                            jext = (((nfcns + 3) - i) - 2);
                            h[i] = (float)((ptemp[iext] - ptemp[jext]) * 0.25d);
                            ++i;
                        } while (i != y);
                    }
                    h[nfcns - 1] = (float)((ptemp[0] * 0.5d) - (ptemp[2] * 0.25d));
                    h[np1 - 1] = 0f;
                }
                else
                {
                    // Antisymmetric even length: taps are differences of adjacent terms, h[i] =
                    // 0.25 * (ptemp[nfcns - 1 - i] - ptemp[nfcns - i]).
                    h[0] = (float)(ptemp[nfcns - 1] * 0.25d);
                    i = 1;
                    y = nm1 - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            iext = ((np1 - i) - 2);
                            jext = (((nfcns + 2) - i) - 2);
                            h[i] = (float)((ptemp[iext] - ptemp[jext]) * 0.25d);
                            ++i;
                        } while (i != y);
                    }
                    h[nfcns - 1] = (float)((ptemp[0] * 0.5d) - (ptemp[1] * 0.25d));
                }
            }
            // nfcns is reset to nfilt / 2, which undoes the increment for symmetric odd lengths,
            // so it now counts the taps on one side of the centre. Odd lengths skip the centre
            // when mirroring; for nfilt = 25, h[13..24] copy h[11..0]. Even lengths mirror
            // straight across; for nfilt = 24, h[12..23] copy h[11..0].
            if (neg <= 0)
            {
                nfcns = nfilt / 2;
                if (k == 1)
                {
                    i = 0;
                    y = nfcns - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            h[(nfcns + i) + 1] = h[(nfcns - i) - 1];
                            ++i;
                        } while (i != y);
                    }
                }
                else
                {
                    i = 0;
                    y = nfcns - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            h[nfcns + i] = h[(nfcns - i) - 1];
                            ++i;
                        } while (i != y);
                    }
                }
            }
            else
            {
                // Antisymmetric filters mirror with a sign change, so that h[nfilt - 1 - i] =
                // -h[i].
                nfcns = nfilt / 2;
                if (k == 1)
                {
                    i = 0;
                    y = nfcns - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            h[(nfcns + i) + 1] = -h[(nfcns - i) - 1];
                            ++i;
                        } while (i != y);
                    }
                }
                else
                {
                    i = 0;
                    y = nfcns - 1;
                    if (y >= i)
                    {
                        ++y;
                        do
                        {
                            h[nfcns + i] = -h[(nfcns - i) - 1];
                            ++i;
                        } while (i != y);
                    }
                }
            }
            // Passed back unchanged from the native call; remez returns it and RemezImpulse
            // compares it with MaxIterations.
            Result = jchnge;
            return Result;
        }

        /// <summary>
        /// Fills Grid, D and W with evenly spaced points for each of numband bands, the bands being
        /// pairs of edges in cycles per sample. Each band gets round((right - left) / df) points
        /// spaced so that both edges are included, all carrying that band's gain and ripple. l
        /// keeps counting across bands, so the bands are packed back to back. The arrays must hold
        /// the total, which remez computes with the same rounding.
        /// </summary>
        internal static void CreateDenseGrid(int numband, float df, [In]float[] bands, [In]float[] gains, [In]float[] ripple, ref double[] Grid, ref double[] D, ref double[] W)
        {
            int l = 0;
            int j = 0;
            int k, i, Grid_Length;
            float left, right, Df_Length;
            int lastBand = (numband - 1);
            k = j;
            if (lastBand >= k)
            {
                ++lastBand;
                do
                {
                    left = bands[2 * k];
                    right = bands[(2 * k) + 1];
                    // Example: a band from 0 to 0.1 with df = 0.5 / 192, about 0.0026, gives
                    // round(38.4) = 38 points spaced 0.1 / 37 apart, the last one landing on 0.1.
                    Grid_Length = (int)(System.Math.Round((double)((right - left) / df)));
                    Df_Length = (float)((right - left) / (double)(Grid_Length - 1));
                    int lastPoint = (int)(Grid_Length - 1);
                    i = 0;
                    if (lastPoint >= i)
                    {
                        ++lastPoint;
                        do
                        {
                            D[l] = gains[k];
                            W[l] = ripple[k];
                            Grid[l] = left + ((double)i * Df_Length);
                            ++l;
                            ++i;
                        } while (i != lastPoint);
                    }
                    ++k;
                } while (k != lastBand);
            }
        }
        /// <summary>Optimal FIR filter design</summary>
        /// <remarks>
        /// <para> Parks McClellian, also known as the Remez Exchange Algorithm, uses the Remez algorithm in an</para>
        /// <para> iterative scheme to determine the the smallest peak filter ripple for a given FIR filter ripple band edges </para>
        /// <para> Bands = [w_1 ,w_2 ,w_3 ,w_4 ,..., w_2n-1 , w_2n ]</para>
        /// <para>Bands= Band edges in Hz, arranged in pairs</para>
        /// <para> Gains = desired gain for each band </para>
        /// <para> Weights== [ Ripple_Factor_w_1 ,..., Ripple_Factor_w_K ] </para>
        /// <para>Remez Exchange Algorithm-McClellan, Parks and Rabiner </para>
        /// <para>A Computer Program for Designing Optimum FIR Linear Phase Digital Filters</para>
        /// </remarks>
        public static int remez(TVec h, [In]float[] bands, [In]float[] gains, [In]float[] weights, TRemezType FilterType, out float err, [DefaultParameterValue(2f)] float FS, [DefaultParameterValue(false)] bool ConstantRipple)
        {
            // Designs h in place at the length already set on h and returns remezf's result. err
            // receives the value remezf reports.
            int Result;
            TFilterSymmetry Symmetry;
            // Only rmtBandPass produces symmetric taps; Hilbert, differentiator and integrator
            // types all use antisymmetric taps.
            switch (FilterType)
            {
                case TRemezType.rmtBandPass:
                    Symmetry = TFilterSymmetry.fsmPositive;
                    break;
                default:
                    Symmetry = TFilterSymmetry.fsmNegative;
                    break;
            }


            // Each band needs exactly one weight.
            if ((weights != null ? weights.Length : 0) != (gains != null ? gains.Length : 0))
            {
                Math387.ERaise("Length(weights) <> Length(gains)");
            }
            float[] Grid;
            int i, dok, j, Bands_div2, Bands_Length, h_Length_div2;
            float stepSize;
            // Edges are divided by FS, so they lie in cycles per sample and FS / 2 maps to 0.5.
            // Example with FS = 2: [0, 0.2, 0.3, 1] becomes [0, 0.1, 0.15, 0.5].
            Grid = new float[(bands != null ? bands.Length : 0)];
            for (i = 0; i <= (Grid != null ? Grid.Length : 0) - 1; ++i)
            {
                Grid[i] = (float)(bands[i] / FS);
            }
            // Edges must be non-decreasing; equal neighbours pass this check.
            for (i = 0; i <= (Grid != null ? Grid.Length : 0) - 2; ++i)
            {
                if ((Grid[i] > Grid[i + 1]))
                {
                    Math387.ERaise("Remez: Overlapping bands!");
                }
            }
            Bands_div2 = ((Grid != null ? Grid.Length : 0) / 2);
            // Bands_Length is the filter length taken from h, not a band count. Example: 25 taps
            // and GridDensity 16 give stepSize = 0.5 / (16 * 12), about 0.0026.
            Bands_Length = h.Length;
            h_Length_div2 = (Bands_Length / 2);
            stepSize = (float)(0.5d / (GridDensity * h_Length_div2));

            // For antisymmetric taps the first edge is raised to at least one step. For odd
            // lengths the last edge is also lowered to at most 0.5 - stepSize. This keeps the grid
            // away from the zeros of the sine factors that remezf divides the target by.
            if (Symmetry == TFilterSymmetry.fsmNegative)
            {
                i = (Grid != null ? Grid.Length : 0);
                if ((stepSize > Grid[0]))
                {
                    Grid[0] = stepSize;
                }
                if (((Grid[i - 1] > (0.5d - stepSize)) && ((Bands_Length & 1) != 0)))
                {
                    Grid[i - 1] = (float)(0.5d - stepSize);
                }
            }
            // Counts the dense grid points per band with the same rounding that CreateDenseGrid
            // uses, so the three arrays below are filled exactly.
            i = 0;
            int bandLimit = (int)(Bands_div2 - 1);
            j = 0;
            if (bandLimit >= j)
            {
                ++bandLimit;
                do
                {
                    i += (int)(System.Math.Round((double)((Grid[(2 * j) + 1] - Grid[2 * j]) / stepSize)));
                    ++j;
                } while (j != bandLimit);
            }
            double[] Grid_;
            Grid_ = new double[i];
            double[] D, W;
            D = new double[i];
            W = new double[i];
            CreateDenseGrid((int)Bands_div2, stepSize, Grid, gains, weights, ref Grid_, ref D, ref W);
            // Derivative and integral types scale the flat gain by the angular frequency 2 * pi *
            // FS * f, raised to the first or second power, where f * FS is the frequency in FS
            // units. Unless ConstantRipple is set, the weight is divided or multiplied by f to the
            // same power, which makes the error relative to the target's size. Points with f at or
            // below 1e-6 keep their weight.
            switch (FilterType)
            {
                case TRemezType.rmtDifferentiator:
                    dok = (int)(i - 1);
                    j = 0;
                    if (dok >= j)
                    {
                        ++dok;
                        do
                        {
                            // Example: gain 1, FS = 2 and f = 0.25 give a target of pi * 2 * 0.25
                            // * 2 = pi, the slope of an ideal differentiator at frequency 0.5 in
                            // FS units.
                            D[j] = D[j] * System.Math.PI * FS * Grid_[j] * 2;
                            if (!ConstantRipple)
                            {
                                if ((Grid_[j] > 1E-06))
                                {
                                    W[j] = W[j] / Grid_[j];
                                }
                            }
                            ++j;
                        } while (j != dok);
                    }
                    break;
                case TRemezType.rmtDoubleDifferentiator:
                    dok = (int)(i - 1);
                    j = 0;
                    if (dok >= j)
                    {
                        ++dok;
                        do
                        {
                            D[j] = D[j] * (Grid_[j] * 2 * System.Math.PI * FS * (Grid_[j] * 2 * System.Math.PI * FS));
                            if (!ConstantRipple)
                            {
                                if ((Grid_[j] > 1E-06))
                                {
                                    W[j] = W[j] / (Grid_[j] * Grid_[j]);
                                }
                            }
                            ++j;
                        } while (j != dok);
                    }
                    break;
                // The division by f stays finite for non-negative edges because the first edge was
                // raised to at least stepSize above for these antisymmetric types.
                case TRemezType.rmtIntegrator:
                    dok = (int)(i - 1);
                    j = 0;
                    if (dok >= j)
                    {
                        ++dok;
                        do
                        {
                            D[j] = D[j] / (2 * Grid_[j] * System.Math.PI * FS);
                            if (!ConstantRipple)
                            {
                                if ((Grid_[j] > 1E-06))
                                {
                                    W[j] = W[j] * Grid_[j];
                                }
                            }
                            ++j;
                        } while (j != dok);
                    }
                    break;
                case TRemezType.rmtDoubleIntegrator:
                    dok = (int)(i - 1);
                    j = 0;
                    if (dok >= j)
                    {
                        ++dok;
                        do
                        {
                            D[j] = D[j] / (2 * Grid_[j] * System.Math.PI * FS * (2 * Grid_[j] * System.Math.PI * FS));
                            if (!ConstantRipple)
                            {
                                if ((Grid_[j] > 1E-06))
                                {
                                    W[j] = W[j] * (Grid_[j] * Grid_[j]);
                                }
                            }
                            ++j;
                        } while (j != dok);
                    }
                    break;
            }
            // err is cleared before the call, and Symmetry's integer value becomes the neg flag
            // that remezf compares with 0.
            err = 0f;
            Result = remezf((int)Bands_Length, (int)Symmetry, (int)i, ref D, ref Grid_, ref W, h, ref err);
            // Hilbert and integrator designs have every tap negated afterwards, which reverses
            // their sign relative to the other types.
            switch (FilterType)
            {
                case TRemezType.rmtHilbert:
                case TRemezType.rmtIntegrator:
                case TRemezType.rmtDoubleIntegrator:
                    dok = (int)((h != null ? h.Length : 0) - 1);
                    j = 0;
                    if (dok >= j)
                    {
                        ++dok;
                        do
                        {
                            h[j] = (float)(-h[j]);
                            ++j;
                        } while (j != dok);
                    }
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Empirical length estimate for one transition between the normalized edges F1 and F2,
        /// with ripples r1 and r2. Both ripples are converted to base-10 logarithms, l and d are
        /// polynomial fits in them, and the result is l / |F1 - F2| - d * |F1 - F2| + 1. Example
        /// with r1 = r2 = 0.01 and edges 0.1 and 0.15: l is about 1.944 and d = 11.01217, giving
        /// about 38.88 - 0.55 + 1 = 39.33. The formula is not symmetric in r1 and r2.
        /// </summary>
        internal static float LowPassLength(float F1, float F2, float r1, float r2)
        {
            float Result;
            r1 = Math387.Log10(r1);
            r2 = Math387.Log10(r2);
            float A, l, d, df;
            l = (float)((((-0.4278d - (0.5941d * r1)) - (0.00266d * (r1 * r1))) + (r2 * ((-0.4761d + (0.07114d * r1)) + (0.005309d * (r1 * r1))))));
            d = (float)((11.01217d + (0.51244d * (r1 - r2))));
            A = (float)System.Math.Abs((double)(F1 - F2));
            df = (float)(((l / A) - (d * A)) + 1);
            Result = df;
            return Result;
        }
        /// <summary>McClellian Fir lowpass filter order</summary>
        public static int RemezLength([In]float[] bands, [In]float[] gains, [In]float[] ripple, TVec Weights, [DefaultParameterValue(2f)] float FS)
        {
            // Estimates a tap count for bands given as edge pairs, each with one gain and one
            // ripple, and writes per-band weights into Weights. bands must have twice as many
            // entries as gains, and ripple must match gains in length; mismatches are passed to
            // ERaise.
            int Result;
            int i, k;
            float lowpass_nu;
            k = (gains != null ? gains.Length : 0);
            if ((gains != null ? gains.Length : 0) != (ripple != null ? ripple.Length : 0))
            {
                Math387.ERaise("Length(gains) <> Length(weigth)");
            }
            if ((bands != null ? bands.Length : 0) != (2 * k))
            {
                Math387.ERaise("Length(bands) <> 2*Length(gains)");
            }
            float Nu1, Nu2;
            float[] w = default(float[]);
            float[] Rmax = default(float[]);
            w = new float[(bands != null ? bands.Length : 0)];
            Rmax = new float[(ripple != null ? ripple.Length : 0)];
            for (i = 0; i <= (w != null ? w.Length : 0) - 1; ++i)
            {
                w[i] = (float)(bands[i] / FS);
            }
            Weights.Size((ripple != null ? ripple.Length : 0), false);
            for (i = 0; i <= (Weights != null ? Weights.Length : 0) - 1; ++i)
            {
                Weights.Values[i] = ripple[i];
            }
            // Ripple is made relative for bands with gain above 1. Example: ripple 0.05 at gain 10
            // is treated as 0.005, while bands with gain 1 or less keep their ripple.
            for (i = 0; i <= (ripple != null ? ripple.Length : 0) - 1; ++i)
            {
                if (gains[i] > 1)
                {
                    Rmax[i] = (float)(ripple[i] / gains[i]);
                }
                else
                {
                    Rmax[i] = ripple[i];
                }
            }
            // Each transition runs from the end of band i, w[2i + 1], to the start of band i + 1,
            // w[2i + 2]. Both ripple orders are tried because LowPassLength is not symmetric in
            // them, and the longest estimate over all transitions wins. With a single band the
            // loop does not run.
            lowpass_nu = 0;
            int lastIndex = (int)((gains != null ? gains.Length : 0) - 2);
            i = 0;
            if (lastIndex >= i)
            {
                ++lastIndex;
                do
                {
                    Nu1 = LowPassLength(w[(2 * i) + 1], w[(2 * i) + 2], Rmax[i], Rmax[i + 1]);
                    Nu2 = LowPassLength(w[(2 * i) + 1], w[(2 * i) + 2], Rmax[i + 1], Rmax[i]);
                    lowpass_nu = Math387.Max(lowpass_nu, Nu1);
                    lowpass_nu = Math387.Max(lowpass_nu, Nu2);
                    ++i;
                } while (i != lastIndex);
            }
            // Rounds the estimate up and keeps it at 3 or more, the minimum length remezf accepts.
            Result = (int)Math387.Max(Math387.Ceil(lowpass_nu), 3L);
            // Each weight becomes the largest ripple divided by that band's ripple, so the loosest
            // band gets weight 1. Example with ripples [0.01, 0.001]: scaling gives [1, 0.1] and
            // inverting gives [1, 10].
            Weights.Scale((float)(1d / Weights.Max()));
            Weights.Inv();
            // An even symmetric length carries the cos(pi f) factor, which is zero at 0.5, so the
            // length is made odd when the last band has nonzero gain. For example, 38 becomes 39.
            if (((gains != null ? gains.Length : 0) > 0) && (gains[k - 1] != 0) && ((Result & 1) == 0))
            {
                ++Result;
            }
            return Result;
        }

        /// <summary>
        /// Calls InitializeUnits, whose body is empty.
        /// </summary>
        static OptimalFir()
        {
            InitializeUnits();
        }

        public static void InitializeUnits()
        {
        }

    }
}
