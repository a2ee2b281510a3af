// Stand-in for the wavelet routines of the Intel Signal Processing Library (nsp.dll) that the Ndspl
// import unit declared and no DllImport of the project does: the periodic discrete wavelet
// transform with the orthogonal Haar, Daubechies ("Daublet") and least-asymmetric ("Symmlet")
// wavelets, whose filters are built here by spectral factorisation. The other NSP wavelet families
// (Coiflet, Vaidyanathan, the spline wavelets) are not available and are refused at init.
using System;
using System.Numerics;

namespace Zalveria.Signal.Single
{
    /// <summary>State of the wavelet transform: NSP type and orders, data length 2^DataOrder,
    /// number of levels and the analysis low-pass filter.</summary>
    public struct TNSPWtState
    {
        public int WtType, Par1, Par2, DataOrder, Level;
        public double[] Low;
    }
}

namespace Zalveria.Signal.Single.Units
{
    public static class Ndspl
    {
        const int NSP_Haar = 1, NSP_Daublet = 2, NSP_Symmlet = 3;

        /// <summary>Sets up the transform of 2^dataOrder samples over level levels. par1 is the order
        /// (vanishing moments, 1..10) of the Daublet and Symmlet wavelets; par2 is not used by them.</summary>
        public static void nspdWtInit(int par1, int par2, int dataOrder, int level, ref TNSPWtState state, int wtType)
        {
            if (dataOrder < 1 || level < 1 || level > dataOrder) throw new ArgumentException("nspdWtInit: level must lie in 1..dataOrder");
            if (wtType != NSP_Haar && (par1 < 1 || par1 > 10)) throw new ArgumentException("nspdWtInit: par1 must lie in 1..10");
            switch (wtType)
            {
                case NSP_Haar: state.Low = Daubechies(1, false); break;
                case NSP_Daublet: state.Low = Daubechies(par1, false); break;
                case NSP_Symmlet: state.Low = Daubechies(par1, true); break;
                default: throw new ArgumentException("nspdWtInit: wavelet type " + wtType + " is not available");
            }
            state.WtType = wtType; state.Par1 = par1; state.Par2 = par2;
            state.DataOrder = dataOrder; state.Level = level;
        }

        /// <summary>Decomposes src into dst: the approximation of the last level first, then the
        /// details from the last level down to the first (the first level's fill the second half).</summary>
        public static void nspdWtDecompose(ref TNSPWtState state, float[] src, float[] dst)
        {
            int n = 1 << state.DataOrder;
            double[] h = state.Low, work = new double[n];
            for (int i = 0; i < n; i++) work[i] = src[i];
            for (int m = n; m > n >> state.Level; m /= 2)
            {
                double[] a = new double[m / 2];
                for (int i = 0; i < m / 2; i++)
                {
                    double s = 0, d = 0;
                    for (int k = 0; k < h.Length; k++)
                    {
                        double x = work[(2 * i + k) % m];
                        s += h[k] * x;
                        d += High(h, k) * x;
                    }
                    a[i] = s;
                    dst[m / 2 + i] = (float)d;
                }
                Array.Copy(a, work, m / 2);
            }
            for (int i = 0; i < n >> state.Level; i++) dst[i] = (float)work[i];
        }

        /// <summary>Rebuilds dst from coefficients laid out as nspdWtDecompose writes them.</summary>
        public static void nspdWtReconstruct(ref TNSPWtState state, float[] src, float[] dst)
        {
            int n = 1 << state.DataOrder;
            double[] h = state.Low, work = new double[n];
            for (int i = 0; i < n >> state.Level; i++) work[i] = src[i];
            for (int m = 2 * (n >> state.Level); m <= n; m *= 2)
            {
                double[] x = new double[m];
                for (int i = 0; i < m / 2; i++)
                    for (int k = 0; k < h.Length; k++)
                        x[(2 * i + k) % m] += h[k] * work[i] + High(h, k) * src[m / 2 + i];
                Array.Copy(x, work, m);
            }
            for (int i = 0; i < n; i++) dst[i] = (float)work[i];
        }

        static double High(double[] h, int k) { return (k % 2 == 0 ? 1 : -1) * h[h.Length - 1 - k]; }

        /// <summary>Low-pass filter (2N taps, sum sqrt 2) of the orthogonal wavelet with N vanishing
        /// moments: H(z) = (1 + 1/z)^N Q(z) with |Q|^2 from the Daubechies polynomial
        /// P(y) = sum C(N-1+k, k) y^k, y = sin^2(w/2). Each root y of P gives a reciprocal pair of
        /// zeros z; the minimum-phase choice gives the Daubechies wavelet, the choice with the phase
        /// nearest to linear the symmlet.</summary>
        static double[] Daubechies(int N, bool leastAsymmetric)
        {
            Complex[] c = new Complex[N];
            double binom = 1;
            for (int k = 0; k < N; k++) { c[k] = binom; binom = binom * (N + k) / (k + 1); }
            Complex[] y = Roots(c);
            // one entry per real root or conjugate pair of roots of P (upper half plane kept)
            var zeros = new System.Collections.Generic.List<Complex>();
            foreach (Complex r in y)
            {
                if (r.Imaginary < -1e-9) continue;
                Complex b = 1 - 2 * (r.Imaginary > 1e-9 ? r : new Complex(r.Real, 0)), z = b + Complex.Sqrt(b * b - 1);
                zeros.Add(z.Magnitude < 1 ? z : 1 / z);
            }
            double[] best = null;
            double bestScore = double.MaxValue;
            int choices = leastAsymmetric ? 1 << zeros.Count : 1;
            for (int mask = 0; mask < choices; mask++)
            {
                Complex[] poly = { 1 };
                for (int k = 0; k < N; k++) poly = Mul(poly, 1);
                for (int j = 0; j < zeros.Count; j++)
                {
                    Complex z = (mask >> j & 1) != 0 ? 1 / zeros[j] : zeros[j];
                    poly = Mul(poly, -z);
                    if (System.Math.Abs(z.Imaginary) > 1e-9) poly = Mul(poly, -Complex.Conjugate(z));
                }
                double[] h = new double[poly.Length];
                double sum = 0;
                for (int k = 0; k < h.Length; k++) sum += h[k] = poly[k].Real;
                for (int k = 0; k < h.Length; k++) h[k] *= System.Math.Sqrt(2) / sum;
                double score = leastAsymmetric ? PhaseDeviation(h) : 0;
                if (score < bestScore) { bestScore = score; best = h; }
            }
            return best;
        }

        /// <summary>Multiplies the polynomial in 1/z by (1 + a/z).</summary>
        static Complex[] Mul(Complex[] p, Complex a)
        {
            Complex[] r = new Complex[p.Length + 1];
            for (int k = 0; k < p.Length; k++) { r[k] += p[k]; r[k + 1] += a * p[k]; }
            return r;
        }

        /// <summary>Squared distance of the filter's unwrapped phase from linear phase over (0, pi).</summary>
        static double PhaseDeviation(double[] h)
        {
            double score = 0, last = 0, turns = 0;
            for (int i = 1; i < 64; i++)
            {
                double w = System.Math.PI * i / 64;
                Complex H = 0;
                for (int k = 0; k < h.Length; k++) H += h[k] * Complex.Exp(new Complex(0, -w * k));
                double ph = H.Phase;
                if (ph - last > System.Math.PI) turns -= 2 * System.Math.PI;
                else if (ph - last < -System.Math.PI) turns += 2 * System.Math.PI;
                last = ph;
                double dev = ph + turns + w * (h.Length - 1) / 2;
                score += dev * dev;
            }
            return score;
        }

        /// <summary>Roots of sum c[k] x^k by the Durand-Kerner iteration.</summary>
        static Complex[] Roots(Complex[] c)
        {
            int n = c.Length - 1;
            Complex[] r = new Complex[n];
            for (int i = 0; i < n; i++) r[i] = Complex.Pow(new Complex(0.4, 0.9), i);
            for (int iter = 0; iter < 500; iter++)
            {
                double change = 0;
                for (int i = 0; i < n; i++)
                {
                    Complex num = c[n], den = c[n];
                    for (int k = n - 1; k >= 0; k--) num = num * r[i] + c[k];
                    for (int j = 0; j < n; j++) if (j != i) den *= r[i] - r[j];
                    Complex step = num / den;
                    r[i] -= step;
                    change = System.Math.Max(change, step.Magnitude);
                }
                if (change < 1e-14) break;
            }
            return r;
        }
    }
}
