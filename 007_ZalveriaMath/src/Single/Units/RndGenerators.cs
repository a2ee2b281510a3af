using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>Basic uniform generators.</summary>
    public enum TBasicRandomGenerator : byte
    {
        brgMRG32K3A,
    }

    /// <summary>Methods for normal variates.</summary>
    public enum TGaussRandMethod : byte
    {
        grmBoxMuller,
    }

    /// <summary>Methods for Poisson variates (inversion for lambda &lt; 10, transformed rejection above).</summary>
    public enum TPoissonRandMethod : byte
    {
        prmPTPE,
    }

    /// <summary>How the streams of one generator are kept apart.</summary>
    public enum TRngStreamIndependence : byte
    {
        rsiSkipAhead,
    }

    /// <summary>
    /// Random number generator with StreamCount independent streams. Set StreamCount, then call Init;
    /// stream i starts i * 2^127 steps after stream 0 of the seeded MRG32k3a sequence.
    /// </summary>
    public class TRandomGenerator
    {
        private TRngStream[] streams = new TRngStream[0];
        private int streamCount = 1;

        /// <summary>Number of streams Init creates (at least 1).</summary>
        public int StreamCount
        {
            get { return streamCount; }
            set
            {
                if (value < 1) Math387.ERaise("TRandomGenerator: StreamCount < 1");
                streamCount = value;
            }
        }

        /// <summary>How streams are separated; skip-ahead is the only method.</summary>
        public TRngStreamIndependence StreamIndependence { get; set; }

        /// <summary>Creates StreamCount streams of the Generator seeded with Seed; equal seeds give equal sequences.</summary>
        public void Init(TBasicRandomGenerator Generator, int Seed)
        {
            streams = new TRngStream[streamCount];
            TRngStream s = new TRngStream(Seed);
            for (int i = 0; i < streamCount; i++)
            {
                streams[i] = s;
                if (i < streamCount - 1) s = s.SkipAhead();
            }
        }

        /// <summary>Stream i (0-based) created by the last Init.</summary>
        public TRngStream get_Stream(int i)
        {
            if (i < 0 || i >= streams.Length) Math387.ERaise("TRandomGenerator: stream " + i + " does not exist (StreamCount = " + streams.Length + ", or Init was not called)");
            return streams[i];
        }

        /// <summary>Releases the streams.</summary>
        public void Free()
        {
            streams = new TRngStream[0];
        }
    }

    /// <summary>
    /// One MRG32k3a stream (L'Ecuyer 1999) and the variates drawn from it. Methods fill every element of
    /// Results; a is the location (displacement) and beta the scale where they appear.
    /// </summary>
    public class TRngStream
    {
        private const long M1 = 4294967087, M2 = 4294944443;
        private readonly long[] s1 = new long[3], s2 = new long[3];
        private static readonly ulong[,] Jump1 = JumpMatrix(new ulong[,] { { 0, 1, 0 }, { 0, 0, 1 }, { M1 - 810728, 1403580, 0 } }, M1, 127);
        private static readonly ulong[,] Jump2 = JumpMatrix(new ulong[,] { { 0, 1, 0 }, { 0, 0, 1 }, { M2 - 1370589, 0, 527612 } }, M2, 127);

        private TRngStream() { }

        /// <summary>State from the seed through splitmix64, each component reduced modulo its modulus.</summary>
        internal TRngStream(int Seed)
        {
            unchecked
            {
                ulong z = (uint)Seed;
                for (int i = 0; i < 6; i++)
                {
                    z += 0x9E3779B97F4A7C15UL;
                    ulong x = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
                    x = (x ^ (x >> 27)) * 0x94D049BB133111EBUL;
                    x ^= x >> 31;
                    if (i < 3) s1[i] = (long)(x % M1);
                    else s2[i - 3] = (long)(x % M2);
                }
            }
            if (s1[0] == 0 && s1[1] == 0 && s1[2] == 0) s1[0] = 1;
            if (s2[0] == 0 && s2[1] == 0 && s2[2] == 0) s2[0] = 1;
        }

        /// <summary>A new stream whose state is this state advanced by 2^127 steps.</summary>
        internal TRngStream SkipAhead()
        {
            TRngStream r = new TRngStream();
            for (int i = 0; i < 3; i++)
            {
                ulong a = 0, b = 0;
                for (int k = 0; k < 3; k++)
                {
                    a = (a + Jump1[i, k] * (ulong)s1[k] % M1) % M1;
                    b = (b + Jump2[i, k] * (ulong)s2[k] % M2) % M2;
                }
                r.s1[i] = (long)a;
                r.s2[i] = (long)b;
            }
            return r;
        }

        /// <summary>A^(2^Log2Steps) modulo m.</summary>
        private static ulong[,] JumpMatrix(ulong[,] A, ulong m, int Log2Steps)
        {
            for (int s = 0; s < Log2Steps; s++)
            {
                ulong[,] c = new ulong[3, 3];
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        for (int k = 0; k < 3; k++) c[i, j] = (c[i, j] + A[i, k] * A[k, j] % m) % m;
                A = c;
            }
            return A;
        }

        /// <summary>Next uniform value in the open interval (0, 1).</summary>
        internal double NextUniform()
        {
            long p1 = (1403580 * s1[1] - 810728 * s1[0]) % M1;
            if (p1 < 0) p1 += M1;
            s1[0] = s1[1]; s1[1] = s1[2]; s1[2] = p1;
            long p2 = (527612 * s2[2] - 1370589 * s2[0]) % M2;
            if (p2 < 0) p2 += M2;
            s2[0] = s2[1]; s2[1] = s2[2]; s2[2] = p2;
            return (p1 > p2 ? p1 - p2 : p1 - p2 + M1) * 2.328306549295727688e-10;
        }

        private static void Check(bool ok, string message)
        {
            if (!ok) Math387.ERaise(message);
        }

        private void Fill(TDenseMtxVec Results, Func<double> f, string name)
        {
            Results.CheckReal(name);
            float[] d = Results.SData;
            for (int i = 0; i < Results.Length; i++) d[Results.SDataIndex(i)] = (float)f();
        }

        private static void Fill(TVecInt Results, Func<int> f)
        {
            int[] d = Results.IData;
            for (int i = 0; i < Results.Length; i++) d[Results.DataIndex(i)] = f();
        }

        private double Normal()
        {
            return System.Math.Sqrt(-2 * System.Math.Log(NextUniform())) * System.Math.Cos(2 * System.Math.PI * NextUniform());
        }

        /// <summary>Logarithm of a Gamma(shape, 1) variate (Marsaglia-Tsang; shape &lt; 1 boosted by U^(1/shape)).</summary>
        private double LnGammaVariate(double shape)
        {
            double boost = 0;
            if (shape < 1)
            {
                boost = System.Math.Log(NextUniform()) / shape;
                shape += 1;
            }
            double d = shape - 1.0 / 3, c = 1 / System.Math.Sqrt(9 * d);
            while (true)
            {
                double x, v;
                do
                {
                    x = Normal();
                    v = 1 + c * x;
                } while (v <= 0);
                v = v * v * v;
                double u = NextUniform();
                if (u < 1 - 0.0331 * x * x * x * x || System.Math.Log(u) < 0.5 * x * x + d * (1 - v + System.Math.Log(v)))
                    return System.Math.Log(d * v) + boost;
            }
        }

        private static double LnChoose(double n, double k)
        {
            return Math387.LnGamma(n + 1) - Math387.LnGamma(k + 1) - Math387.LnGamma(n - k + 1);
        }

        /// <summary>
        /// Exact inversion of a discrete distribution on [lo, hi] by chop-down search outward from its mode m:
        /// pm = P(m), up(k) = P(k+1)/P(k), down(k) = P(k-1)/P(k).
        /// </summary>
        private int ChopDown(int m, double pm, int lo, int hi, Func<int, double> up, Func<int, double> down)
        {
            while (true)
            {
                double u = NextUniform() - pm;
                if (u <= 0) return m;
                int l = m, h = m;
                double pl = pm, ph = pm;
                while ((h < hi && ph > 0) || (l > lo && pl > 0))
                {
                    if (h < hi && ph > 0)
                    {
                        ph *= up(h++);
                        if ((u -= ph) <= 0) return h;
                    }
                    if (l > lo && pl > 0)
                    {
                        pl *= down(l--);
                        if ((u -= pl) <= 0) return l;
                    }
                }
                // Only rounding leaves u above zero here; a new uniform is drawn.
            }
        }

        /// <summary>Poisson variate: inversion for lambda &lt; 10, else transformed rejection with squeeze (Hormann's PTRS).</summary>
        private int Poisson(double lambda)
        {
            if (lambda <= 0) return 0;
            double ll = System.Math.Log(lambda);
            if (lambda < 10)
            {
                int m = (int)lambda;
                return ChopDown(m, System.Math.Exp(-lambda + m * ll - Math387.LnGamma(m + 1)), 0, int.MaxValue, k => lambda / (k + 1), k => k / lambda);
            }
            double b = 0.931 + 2.53 * System.Math.Sqrt(lambda), a = -0.059 + 0.02483 * b;
            double invAlpha = 1.1239 + 1.1328 / (b - 3.4), vr = 0.9277 - 3.6224 / (b - 2);
            while (true)
            {
                double u = NextUniform() - 0.5, v = NextUniform(), us = 0.5 - System.Math.Abs(u);
                double k = System.Math.Floor((2 * a / us + b) * u + lambda + 0.43);
                if (us >= 0.07 && v <= vr) return (int)k;
                if (k < 0 || k > int.MaxValue || (us < 0.013 && v > us)) continue;
                if (System.Math.Log(v) + System.Math.Log(invAlpha) - System.Math.Log(a / (us * us) + b) <= -lambda + k * ll - Math387.LnGamma(k + 1))
                    return (int)k;
            }
        }

        /// <summary>Binomial variate: Knuth's beta splitting (exact) down to n &lt;= 1000, then chop-down inversion.</summary>
        private int Binomial(int n, double p)
        {
            int k = 0;
            while (n > 1000 && p > 0 && p < 1)
            {
                // x is the i-th smallest of n uniforms; the count below p continues on one side of it.
                int i = 1 + n / 2;
                double x = 1 / (1 + System.Math.Exp(LnGammaVariate(n + 1 - i) - LnGammaVariate(i)));
                if (x >= p)
                {
                    n = i - 1;
                    p /= x;
                }
                else
                {
                    k += i;
                    n -= i;
                    p = (p - x) / (1 - x);
                }
            }
            if (p <= 0 || n == 0) return k;
            if (p >= 1) return k + n;
            double q = 1 - p, r = p / q;
            int m = System.Math.Min((int)((n + 1.0) * p), n);
            double pm = System.Math.Exp(LnChoose(n, m) + m * System.Math.Log(p) + (n - m) * System.Math.Log(q));
            return k + ChopDown(m, pm, 0, n, j => (n - j) / (j + 1.0) * r, j => j / ((n - j + 1.0) * r));
        }

        /// <summary>Beta(p, q) variates on [a, a + beta], from two gamma variates.</summary>
        public void RandomBeta(TDenseMtxVec Results, float p, float q, float a, float beta)
        {
            Check(p > 0 && q > 0 && beta >= 0, "RandomBeta: p <= 0, q <= 0 or beta < 0");
            Fill(Results, () => a + beta / (1 + System.Math.Exp(LnGammaVariate(q) - LnGammaVariate(p))), "RandomBeta");
        }

        /// <summary>Number of successes in ntrial trials with success probability p.</summary>
        public void RandomBinomial(TVecInt Results, int ntrial, float p)
        {
            Check(ntrial >= 0 && p >= 0 && p <= 1, "RandomBinomial: ntrial < 0 or p outside [0, 1]");
            Fill(Results, () => Binomial(ntrial, p));
        }

        /// <summary>Cauchy variates with location a and scale beta.</summary>
        public void RandomCauchy(TDenseMtxVec Results, float a, float beta)
        {
            Check(beta >= 0, "RandomCauchy: beta < 0");
            Fill(Results, () => a + beta * System.Math.Tan(System.Math.PI * (NextUniform() - 0.5)), "RandomCauchy");
        }

        /// <summary>Exponential variates a + X, X with mean beta.</summary>
        public void RandomExponential(TDenseMtxVec Results, float a, float beta)
        {
            Check(beta >= 0, "RandomExponential: beta < 0");
            Fill(Results, () => a - beta * System.Math.Log(NextUniform()), "RandomExponential");
        }

        /// <summary>Gamma variates with shape alpha, displacement a and scale beta.</summary>
        public void RandomGamma(TDenseMtxVec Results, float alpha, float a, float beta)
        {
            Check(alpha > 0 && beta >= 0, "RandomGamma: alpha <= 0 or beta < 0");
            Fill(Results, () => a + beta * System.Math.Exp(LnGammaVariate(alpha)), "RandomGamma");
        }

        /// <summary>Normal variates with mean a and standard deviation sigma (Box-Muller, both values of each pair used).</summary>
        public void RandomGaussian(TDenseMtxVec Results, float a, float sigma, TGaussRandMethod Method)
        {
            Check(sigma >= 0, "RandomGaussian: sigma < 0");
            Results.CheckReal("RandomGaussian");
            float[] d = Results.SData;
            for (int i = 0; i < Results.Length; i += 2)
            {
                double r = sigma * System.Math.Sqrt(-2 * System.Math.Log(NextUniform())), t = 2 * System.Math.PI * NextUniform();
                d[Results.SDataIndex(i)] = (float)(a + r * System.Math.Cos(t));
                if (i + 1 < Results.Length) d[Results.SDataIndex(i + 1)] = (float)(a + r * System.Math.Sin(t));
            }
        }

        /// <summary>Gumbel (largest extreme value) variates, CDF exp(-exp(-(x - a)/beta)).</summary>
        public void RandomGumbel(TDenseMtxVec Results, float a, float beta)
        {
            Check(beta >= 0, "RandomGumbel: beta < 0");
            Fill(Results, () => a - beta * System.Math.Log(-System.Math.Log(NextUniform())), "RandomGumbel");
        }

        /// <summary>Number of the M marked items among N drawn without replacement from M marked and K other items.</summary>
        public void RandomHypergeometric(TVecInt Results, int M, int K, int N)
        {
            Check(M >= 0 && K >= 0 && N >= 0 && N <= (long)M + K, "RandomHypergeometric: M, K or N < 0, or N > M + K");
            int lo = System.Math.Max(0, N - K), hi = System.Math.Min(N, M);
            int m = (int)((N + 1.0) * (M + 1.0) / (M + K + 2.0));
            m = System.Math.Min(System.Math.Max(m, lo), hi);
            double pm = System.Math.Exp(LnChoose(M, m) + LnChoose(K, N - m) - LnChoose((double)M + K, N));
            Func<int, double> up = k => (M - k) * (double)(N - k) / ((k + 1.0) * (K - N + k + 1.0));
            Func<int, double> down = k => k * (K - N + (double)k) / ((M - k + 1.0) * (N - k + 1.0));
            Fill(Results, () => ChopDown(m, pm, lo, hi, up, down));
        }

        /// <summary>Laplace variates with location a and scale beta (density exp(-|x - a|/beta)/(2 beta)).</summary>
        public void RandomLaplace(TDenseMtxVec Results, float a, float beta)
        {
            Check(beta >= 0, "RandomLaplace: beta < 0");
            Fill(Results, () =>
            {
                double u = NextUniform();
                return u < 0.5 ? a + beta * System.Math.Log(2 * u) : a - beta * System.Math.Log(2 * (1 - u));
            }, "RandomLaplace");
        }

        /// <summary>Number of failures before the a-th success, success probability p (a may be fractional).</summary>
        public void RandomNegbinomial(TVecInt Results, float a, float p)
        {
            Check(a > 0 && p > 0 && p <= 1, "RandomNegbinomial: a <= 0 or p outside (0, 1]");
            double f = (1.0 - p) / p;
            // A Poisson count whose mean is Gamma(a) distributed with scale (1 - p)/p.
            Fill(Results, () => Poisson(f * System.Math.Exp(LnGammaVariate(a))));
        }

        /// <summary>Poisson variates with mean lambda.</summary>
        public void RandomPoisson(TVecInt Results, float lambda, TPoissonRandMethod Method)
        {
            Check(lambda >= 0, "RandomPoisson: lambda < 0");
            Fill(Results, () => Poisson(lambda));
        }

        /// <summary>Rayleigh variates a + beta * sqrt(-ln U), CDF 1 - exp(-((x - a)/beta)^2).</summary>
        public void RandomRayleigh(TDenseMtxVec Results, float a, float beta)
        {
            Check(beta >= 0, "RandomRayleigh: beta < 0");
            Fill(Results, () => a + beta * System.Math.Sqrt(-System.Math.Log(NextUniform())), "RandomRayleigh");
        }

        /// <summary>Uniform variates on the interval (a, b).</summary>
        public void RandomUniform(TDenseMtxVec Results, float a, float b)
        {
            Check(a <= b, "RandomUniform: a > b");
            Fill(Results, () => a + ((double)b - a) * NextUniform(), "RandomUniform");
        }

        /// <summary>Weibull variates with shape alpha, location a and scale beta, CDF 1 - exp(-((x - a)/beta)^alpha).</summary>
        public void RandomWeibull(TDenseMtxVec Results, float alpha, float a, float beta)
        {
            Check(alpha > 0 && beta >= 0, "RandomWeibull: alpha <= 0 or beta < 0");
            Fill(Results, () => a + beta * System.Math.Pow(-System.Math.Log(NextUniform()), 1.0 / alpha), "RandomWeibull");
        }
    }
}

namespace Zalveria.Math.Single.Units
{
    /// <summary>Unit of the random generators; StatRandom forces its class constructor.</summary>
    public static class RndGenerators
    {
    }
}
