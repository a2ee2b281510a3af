/*
 * Defines the library's exception and the core float constants and scalar routines of Math387:
 * classification, tolerance comparison, clamping, powers, the gamma function, complex subtraction
 * and division, and random numbers. ERaise throws EMtxVecException for checks such as the
 * negative-length test in TVecInt.SetLength. Gamma goes through LnGamma, and both use the
 * reflection formula below 0.5. RandomGaussian draws from RandomUniform, which locks the one
 * shared generator.
 */
using System;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Error raised by the library's routines.</summary>
    public class EMtxVecException : Exception
    {
        public EMtxVecException(string Message) : base(Message) { }
    }

    /// <summary>Constants and scalar routines shared by the whole library.</summary>
    public static partial class Math387
    {
        public const float PI = (float)System.Math.PI;
        public const float SQRT2 = 1.41421356237309505f;
        public const float SQRT2PI = 2.50662827463100050f;
        public const float LN2 = 0.693147180559945309f;
        public const float NAN = float.NaN;
        public const float INF = float.PositiveInfinity;
        public static readonly TCplx C_ONE = new TCplx(1, 0);

        /// <summary>
        /// One generator for the process; RandomUniform reads it only under a lock.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>Raises the library's exception with Message.</summary>
        public static void ERaise(string Message)
        {
            throw new EMtxVecException(Message);
        }

        public static bool IsNan(float x) { return float.IsNaN(x); }

        public static bool IsInf(float x) { return float.IsInfinity(x); }

        public static bool IsNanInf(float x) { return float.IsNaN(x) || float.IsInfinity(x); }

        public static bool IsNanInf(double x) { return double.IsNaN(x) || double.IsInfinity(x); }

        /// <summary>True when a and b differ by no more than the float precision of the larger one.</summary>
        public static bool Equal(float a, float b)
        {
            // Relative test: the gap may be at most float epsilon times the larger magnitude, so
            // 100 and 100.00001 pass, while 100 and 100.001 fail. A zero is equal only to zero.
            // The a == b test lets equal infinities pass, where a - b would be NaN.
            return a == b || System.Math.Abs(a - b) <= 1.192093E-07f * System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
        }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Max(float a, float b) { return a > b ? a : b; }

        /// <summary>Value clamped to the range [AMin, AMax].</summary>
        public static float EnsureRange(float AMin, float Value, float AMax)
        {
            // NaN fails both comparisons and is returned unchanged.
            return Value < AMin ? AMin : (Value > AMax ? AMax : Value);
        }

        public static float Ceil(float x) { return (float)System.Math.Ceiling(x); }

        public static float Floor(float x) { return (float)System.Math.Floor(x); }

        /// <summary>Integer part of x; Frac receives the fractional part.</summary>
        public static int TruncAndFrac(float x, out float Frac)
        {
            // Truncates toward zero: -2.7 gives -2 with Frac about -0.7, so Frac takes the sign of
            // x.
            int t = (int)System.Math.Truncate(x);
            Frac = x - t;
            return t;
        }

        /// <summary>-1, 0 or 1 by the sign of x.</summary>
        public static float Sgn(float x) { return System.Math.Sign(x); }

        public static float Log10(float x) { return (float)System.Math.Log10(x); }

        public static float Exp2(float x) { return (float)System.Math.Pow(2, x); }

        public static float Power(float Base, float Exponent) { return (float)System.Math.Pow(Base, Exponent); }

        /// <summary>Base raised to an integer power by repeated squaring.</summary>
        public static double IntPower(double Base, int Exponent)
        {
            // Taking Abs as long keeps int.MinValue from overflowing. For 3^5, n = 101b: r = 3, b
            // = 9; then b = 81; then r = 243. A negative exponent inverts at the end, so 2^-3 =
            // 1/8.
            long n = System.Math.Abs((long)Exponent);
            double r = 1, b = Base;
            while (n > 0)
            {
                if ((n & 1) != 0) r *= b;
                b *= b;
                n >>= 1;
            }
            return Exponent < 0 ? 1 / r : r;
        }

        public static float Tanh(float x) { return (float)System.Math.Tanh(x); }

        public static double ArcTan2(float Y, float X) { return System.Math.Atan2(Y, X); }

        /// <summary>Gamma function (Lanczos approximation, reflection for x &lt; 0.5).</summary>
        public static double Gamma(double x)
        {
            // Reflection Γ(x) = π / (sin(πx) Γ(1 − x)) moves small and negative x to 1 − x ≥ 0.5.
            if (x < 0.5) return System.Math.PI / (System.Math.Sin(System.Math.PI * x) * Gamma(1 - x));
            return System.Math.Exp(LnGamma(x));
        }

        /// <summary>
        /// Nine Lanczos coefficients, summed in LnGamma as c0 + Σ ci / (x + i) with the shift 7.5.
        /// </summary>
        private static readonly double[] lanczos =
        {
            0.99999999999980993, 676.5203681218851, -1259.1392167224028, 771.32342877765313,
            -176.61503916999185, 12.507343278686905, -0.13857109526572012, 9.9843695780195716e-6,
            1.5056327351493116e-7,
        };

        /// <summary>Natural logarithm of the gamma function for x &gt; 0.</summary>
        internal static double LnGamma(double x)
        {
            // Log form of the reflection with |sin|, giving ln|Γ(x)|.
            if (x < 0.5) return System.Math.Log(System.Math.PI / System.Math.Abs(System.Math.Sin(System.Math.PI * x))) - LnGamma(1 - x);
            // The series yields Γ(z + 1), so z = x − 1 gives Γ(x).
            x -= 1;
            double a = lanczos[0], t = x + 7.5;
            for (int i = 1; i < 9; i++) a += lanczos[i] / (x + i);
            // ln(√(2π) · t^(z+0.5) · e^(−t) · A). For x = 1, the result is about 0, since Γ(1) =
            // 1.
            return 0.5 * System.Math.Log(2 * System.Math.PI) + (x + 0.5) * System.Math.Log(t) - t + System.Math.Log(a);
        }

        public static TCplx CSub(TCplx a, TCplx b) { return new TCplx(a.Re - b.Re, a.Im - b.Im); }

        public static TCplx CDiv(TCplx a, TCplx b)
        {
            // Computes (a · conj b) / |b|² in double. For (1+2i)/(3+4i): d = 25, re = 11/25 =
            // 0.44, im = 2/25 = 0.08. If b = 0, the parts become NaN or infinite.
            double d = (double)b.Re * b.Re + (double)b.Im * b.Im;
            return new TCplx((float)((a.Re * (double)b.Re + a.Im * (double)b.Im) / d), (float)((a.Im * (double)b.Re - a.Re * (double)b.Im) / d));
        }

        /// <summary>Uniform random number in [0, 1).</summary>
        internal static double RandomUniform()
        {
            // System.Random is not thread-safe, so calls are serialized.
            lock (random) return random.NextDouble();
        }

        /// <summary>Standard normal random number (Box-Muller).</summary>
        internal static double RandomGaussian()
        {
            // u1 = 1 − U lies in (0, 1], so Log never sees zero. Only the cosine branch of
            // Box-Muller is used, giving one normal value per call.
            double u1 = 1.0 - RandomUniform(), u2 = RandomUniform();
            return System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Cos(2 * System.Math.PI * u2);
        }
    }
}
