using System;

namespace Zalveria.Math.Single.Units
{
    /// <summary>
    /// Probability distributions: density (PDF), distribution (CDF) and inverse distribution (CDFInv)
    /// functions. Single precision arguments and results, computed in double precision. Out-of-domain
    /// arguments give NaN. Vector forms size Result like X and fill it element by element.
    /// </summary>
    public static partial class Probabilities
    {
        private const double Eps = 1e-15;
        private const double Sqrt2Pi = 2.50662827463100050242;

        // ---- special functions (double precision) ----

        private static double XLogY(double c, double lny) { return c == 0 ? 0 : c * lny; }

        /// <summary>exp(x) - 1 without the cancellation for small x.</summary>
        private static double Expm1(double x)
        {
            return System.Math.Abs(x) < 1e-5 ? x * (1 + x * (0.5 + x / 6)) : System.Math.Exp(x) - 1;
        }

        /// <summary>Regularized incomplete gamma functions P(a, x) and Q(a, x) = 1 - P(a, x), a &gt; 0.</summary>
        internal static double GammaPQ(double a, double x, out double Q)
        {
            if (double.IsNaN(a) || double.IsNaN(x)) { Q = double.NaN; return double.NaN; }
            if (x <= 0) { Q = 1; return 0; }
            if (double.IsPositiveInfinity(x)) { Q = 0; return 1; }
            double lnPre = a * System.Math.Log(x) - x - Math387.LnGamma(a);
            if (x < a + 1)
            {
                // Series: P = x^a e^-x / Gamma(a+1) * sum x^n / ((a+1)...(a+n)).
                double ap = a, term = 1 / a, sum = term;
                for (int n = 0; n < 100000; n++)
                {
                    ap += 1;
                    term *= x / ap;
                    sum += term;
                    if (term < sum * Eps) break;
                }
                double P = sum * System.Math.Exp(lnPre);
                Q = 1 - P;
                return P;
            }
            // Continued fraction for Q (modified Lentz).
            double b = x + 1 - a, c = 1 / 1e-300, d = 1 / b, h = d;
            for (int i = 1; i < 100000; i++)
            {
                double an = -i * (i - a);
                b += 2;
                d = an * d + b;
                if (System.Math.Abs(d) < 1e-300) d = 1e-300;
                c = b + an / c;
                if (System.Math.Abs(c) < 1e-300) c = 1e-300;
                d = 1 / d;
                double del = d * c;
                h *= del;
                if (System.Math.Abs(del - 1) < Eps) break;
            }
            Q = System.Math.Exp(lnPre) * h;
            return 1 - Q;
        }

        private static double BetaCF(double a, double b, double x)
        {
            double qab = a + b, qap = a + 1, qam = a - 1, c = 1, d = 1 - qab * x / qap;
            if (System.Math.Abs(d) < 1e-300) d = 1e-300;
            d = 1 / d;
            double h = d;
            for (int m = 1; m < 100000; m++)
            {
                int m2 = 2 * m;
                double aa = m * (b - m) * x / ((qam + m2) * (a + m2));
                d = 1 + aa * d;
                if (System.Math.Abs(d) < 1e-300) d = 1e-300;
                c = 1 + aa / c;
                if (System.Math.Abs(c) < 1e-300) c = 1e-300;
                d = 1 / d;
                h *= d * c;
                aa = -(a + m) * (qab + m) * x / ((a + m2) * (qap + m2));
                d = 1 + aa * d;
                if (System.Math.Abs(d) < 1e-300) d = 1e-300;
                c = 1 + aa / c;
                if (System.Math.Abs(c) < 1e-300) c = 1e-300;
                d = 1 / d;
                double del = d * c;
                h *= del;
                if (System.Math.Abs(del - 1) < Eps) break;
            }
            return h;
        }

        private static double LnBeta(double a, double b) { return Math387.LnGamma(a) + Math387.LnGamma(b) - Math387.LnGamma(a + b); }

        /// <summary>Regularized incomplete beta I_x(a, b) and its complement Upper = I_y(b, a); y = 1 - x is passed exactly.</summary>
        internal static double BetaPQ(double a, double b, double x, double y, out double Upper)
        {
            if (double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(a) || double.IsNaN(b)) { Upper = double.NaN; return double.NaN; }
            if (x <= 0) { Upper = 1; return 0; }
            if (y <= 0) { Upper = 0; return 1; }
            double front = System.Math.Exp(a * System.Math.Log(x) + b * System.Math.Log(y) - LnBeta(a, b));
            if (x < (a + 1) / (a + b + 2))
            {
                double lower = front * BetaCF(a, b, x) / a;
                Upper = 1 - lower;
                return lower;
            }
            Upper = front * BetaCF(b, a, y) / b;
            return 1 - Upper;
        }

        /// <summary>erf(x) in double precision.</summary>
        internal static double ErfD(double x)
        {
            double q, p = GammaPQ(0.5, x * x, out q);
            return x < 0 ? -p : p;
        }

        /// <summary>erfc(x) = 1 - erf(x) in double precision, accurate in the upper tail.</summary>
        internal static double ErfcD(double x)
        {
            double q, p = GammaPQ(0.5, x * x, out q);
            return x < 0 ? 1 + p : q;
        }

        private static double NormCDF(double z) { return 0.5 * ErfcD(-z / 1.41421356237309505); }

        private static readonly double[] acA = { -3.969683028665376e+01, 2.209460984245205e+02, -2.759285104469687e+02, 1.383577518672690e+02, -3.066479806614716e+01, 2.506628277459239e+00 };
        private static readonly double[] acB = { -5.447609879822406e+01, 1.615858368580409e+02, -1.556989798598866e+02, 6.680131188771972e+01, -1.328068155288572e+01 };
        private static readonly double[] acC = { -7.784894002430293e-03, -3.223964580411365e-01, -2.400758277161838e+00, -2.549732539343734e+00, 4.374664141464968e+00, 2.938163982698783e+00 };
        private static readonly double[] acD = { 7.784695709041462e-03, 3.224671290700398e-01, 2.445134137142996e+00, 3.754408661907416e+00 };

        /// <summary>Standard normal quantile for the lower tail probability p (Acklam's approximation and a Halley step).</summary>
        internal static double NormInvD(double p)
        {
            if (double.IsNaN(p) || p < 0 || p > 1) return double.NaN;
            if (p == 0) return double.NegativeInfinity;
            if (p == 1) return double.PositiveInfinity;
            if (p > 0.5) return -NormInvD(1 - p);
            double x;
            if (p < 0.02425)
            {
                double q = System.Math.Sqrt(-2 * System.Math.Log(p));
                x = (((((acC[0] * q + acC[1]) * q + acC[2]) * q + acC[3]) * q + acC[4]) * q + acC[5]) /
                    ((((acD[0] * q + acD[1]) * q + acD[2]) * q + acD[3]) * q + 1);
            }
            else
            {
                double q = p - 0.5, r = q * q;
                x = (((((acA[0] * r + acA[1]) * r + acA[2]) * r + acA[3]) * r + acA[4]) * r + acA[5]) * q /
                    (((((acB[0] * r + acB[1]) * r + acB[2]) * r + acB[3]) * r + acB[4]) * r + 1);
            }
            for (int i = 0; i < 2; i++)
            {
                double u = (NormCDF(x) - p) * Sqrt2Pi * System.Math.Exp(0.5 * x * x);
                x -= u / (1 + 0.5 * x * u);
            }
            return x;
        }

        /// <summary>
        /// Solves F(x) = t for an increasing F with derivative dF, starting from x, with the root inside
        /// (lo, hi). Newton steps, bisection when a step leaves the bracket or converges too slowly.
        /// </summary>
        private static double SolveIncreasing(Func<double, double> F, Func<double, double> dF, double t, double x, double lo, double hi)
        {
            double dxOld = double.PositiveInfinity, dx = double.PositiveInfinity;
            if (!(x > lo && x < hi)) x = Bisect(lo, hi);
            for (int it = 0; it < 500; it++)
            {
                double f = F(x) - t;
                if (f == 0) return x;
                if (f < 0) lo = x; else hi = x;
                double d = dF(x), xn = x - f / d;
                if (!(xn > lo && xn < hi) || System.Math.Abs(2 * f) > System.Math.Abs(dxOld * d)) xn = Bisect(lo, hi);
                else if (double.IsPositiveInfinity(hi)) xn = System.Math.Min(xn, Bisect(lo, hi));
                dxOld = dx;
                dx = xn - x;
                if (System.Math.Abs(dx) <= 1e-14 * System.Math.Abs(xn) || (hi < double.PositiveInfinity && hi - lo <= 1e-15 * hi)) return xn;
                x = xn;
            }
            return x;
        }

        private static double Bisect(double lo, double hi)
        {
            if (double.IsPositiveInfinity(hi)) return lo > 0 ? 4 * lo : lo + 1;
            if (lo > 0 && hi > 16 * lo) return System.Math.Sqrt(lo) * System.Math.Sqrt(hi);
            return 0.5 * (lo + hi);
        }

        /// <summary>x with P(a, x) = p; q = 1 - p is passed exactly.</summary>
        internal static double GammaPInv(double a, double p, double q)
        {
            if (double.IsNaN(p) || double.IsNaN(a) || a <= 0 || p < 0 || p > 1) return double.NaN;
            if (p == 0) return 0;
            if (q == 0) return double.PositiveInfinity;
            double lga = Math387.LnGamma(a), x;
            // Small-x guess from P ~ x^a / Gamma(a+1), else Wilson-Hilferty.
            double xs = System.Math.Exp((System.Math.Log(p) + lga + System.Math.Log(a)) / a);
            double z = NormInvD(p), w = 1 / (9 * a), c = 1 - w + z * System.Math.Sqrt(w);
            x = a * c * c * c;
            if (!(x > 0) || (xs < 1 && xs < x)) x = xs;
            if (!(x > 0) || double.IsInfinity(x)) x = a;
            Func<double, double> pdf = v => System.Math.Exp(XLogY(a - 1, System.Math.Log(v)) - v - lga);
            double qq;
            if (p <= 0.5) return SolveIncreasing(v => GammaPQ(a, v, out qq), pdf, p, x, 0, double.PositiveInfinity);
            return SolveIncreasing(v => { GammaPQ(a, v, out qq); return -qq; }, pdf, -q, x, 0, double.PositiveInfinity);
        }

        /// <summary>x with I_x(a, b) = p; q = 1 - p is passed exactly; y receives 1 - x without cancellation.</summary>
        internal static double BetaPInv(double a, double b, double p, double q, out double y)
        {
            y = double.NaN;
            if (double.IsNaN(p) || !(a > 0) || !(b > 0) || p < 0 || p > 1) return double.NaN;
            if (p == 0) { y = 1; return 0; }
            if (q == 0) { y = 0; return 1; }
            if (p > 0.5)
            {
                double x2;
                y = BetaPInv(b, a, q, p, out x2);
                return x2;
            }
            double x, up;
            if (a >= 1 && b >= 1)
            {
                // Normal approximation (Abramowitz and Stegun 26.5.22).
                double z = -NormInvD(p), al = (z * z - 3) / 6, h = 2 / (1 / (2 * a - 1) + 1 / (2 * b - 1));
                double w = z * System.Math.Sqrt(al + h) / h - (1 / (2 * b - 1) - 1 / (2 * a - 1)) * (al + 5.0 / 6 - 2 / (3 * h));
                x = a / (a + b * System.Math.Exp(2 * w));
            }
            else
            {
                double lna = System.Math.Log(a / (a + b)), lnb = System.Math.Log(b / (a + b));
                double t = System.Math.Exp(a * lna) / a, u = System.Math.Exp(b * lnb) / b, w = t + u;
                x = p < t / w ? System.Math.Pow(a * w * p, 1 / a) : 1 - System.Math.Pow(b * w * q, 1 / b);
            }
            double lnB = LnBeta(a, b);
            x = SolveIncreasing(v => BetaPQ(a, b, v, 1 - v, out up),
                v => System.Math.Exp(XLogY(a - 1, System.Math.Log(v)) + XLogY(b - 1, System.Math.Log(1 - v)) - lnB), p, x, 0, 1);
            y = 1 - x;
            return x;
        }

        /// <summary>Smallest integer k &gt;= 0 with cdf(k) &gt;= p.</summary>
        private static double DiscreteInv(Func<double, double> cdf, double p, double guess)
        {
            if (double.IsNaN(p) || p < 0 || p > 1) return double.NaN;
            if (p == 0) return 0;
            if (p == 1) return double.PositiveInfinity;
            double lo = -1, hi = System.Math.Max(0, System.Math.Floor(guess));
            if (double.IsNaN(hi) || hi > 1e15) hi = 0;
            while (cdf(hi) < p)
            {
                lo = hi;
                hi = 2 * hi + 1;
                if (hi > 1e15) return double.PositiveInfinity;
            }
            while (hi - lo > 1)
            {
                double mid = System.Math.Floor(0.5 * (lo + hi));
                if (cdf(mid) >= p) hi = mid; else lo = mid;
            }
            return hi;
        }

        // ---- distributions (double precision cores) ----

        private static double NormalCDFD(double x, double mu, double sigma)
        {
            if (!(sigma > 0)) return double.NaN;
            return NormCDF((x - mu) / sigma);
        }

        private static double NormalInvD(double p, double mu, double sigma)
        {
            if (!(sigma > 0)) return double.NaN;
            return mu + sigma * NormInvD(p);
        }

        private static double ChiSquareCDFD(double x, double df)
        {
            if (!(df > 0) || double.IsNaN(x)) return double.NaN;
            double q;
            return GammaPQ(0.5 * df, 0.5 * x, out q);
        }

        private static double GammaCDFD(double x, double a, double b)
        {
            if (!(a > 0) || !(b > 0) || double.IsNaN(x)) return double.NaN;
            double q;
            return GammaPQ(a, x / b, out q);
        }

        private static double GammaPDFD(double x, double a, double b)
        {
            if (!(a > 0) || !(b > 0) || double.IsNaN(x)) return double.NaN;
            if (x < 0) return 0;
            x /= b;
            return System.Math.Exp(XLogY(a - 1, System.Math.Log(x)) - x - Math387.LnGamma(a)) / b;
        }

        private static double BetaCDFD(double x, double a, double b)
        {
            if (!(a > 0) || !(b > 0) || double.IsNaN(x)) return double.NaN;
            double up;
            return BetaPQ(a, b, x, 1 - x, out up);
        }

        private static double BetaPDFD(double x, double a, double b)
        {
            if (!(a > 0) || !(b > 0) || double.IsNaN(x)) return double.NaN;
            if (x < 0 || x > 1) return 0;
            return System.Math.Exp(XLogY(a - 1, System.Math.Log(x)) + XLogY(b - 1, System.Math.Log(1 - x)) - LnBeta(a, b));
        }

        private static double StudentCDFD(double t, double df)
        {
            if (!(df > 0) || double.IsNaN(t)) return double.NaN;
            if (double.IsInfinity(t)) return t > 0 ? 1 : 0;
            double t2 = t * t, up, tail = 0.5 * BetaPQ(0.5 * df, 0.5, df / (df + t2), t2 / (df + t2), out up);
            return t < 0 ? tail : 1 - tail;
        }

        private static double StudentPDFD(double t, double df)
        {
            if (!(df > 0) || double.IsNaN(t)) return double.NaN;
            return System.Math.Exp(-0.5 * (df + 1) * System.Math.Log(1 + t * t / df) - 0.5 * System.Math.Log(df) - LnBeta(0.5 * df, 0.5));
        }

        private static double StudentInvD(double p, double df)
        {
            if (!(df > 0) || double.IsNaN(p) || p < 0 || p > 1) return double.NaN;
            if (p == 0) return double.NegativeInfinity;
            if (p == 1) return double.PositiveInfinity;
            if (p == 0.5) return 0;
            double pp = p < 0.5 ? 2 * p : 2 * (1 - p), y, x = BetaPInv(0.5 * df, 0.5, pp, 1 - pp, out y);
            double t = System.Math.Sqrt(df * y / x);
            return p < 0.5 ? -t : t;
        }

        private static double FCDFD(double x, double df1, double df2)
        {
            if (!(df1 > 0) || !(df2 > 0) || double.IsNaN(x)) return double.NaN;
            if (x <= 0) return 0;
            if (double.IsPositiveInfinity(x)) return 1;
            double s = df1 * x + df2, up;
            return BetaPQ(0.5 * df1, 0.5 * df2, df1 * x / s, df2 / s, out up);
        }

        private static double FPDFD(double x, double df1, double df2)
        {
            if (!(df1 > 0) || !(df2 > 0) || double.IsNaN(x)) return double.NaN;
            if (x < 0) return 0;
            if (x == 0) return df1 < 2 ? double.PositiveInfinity : df1 == 2 ? 1 : 0;
            double s = df1 * x + df2;
            return System.Math.Exp(XLogY(0.5 * df1, System.Math.Log(df1 * x / s)) + 0.5 * df2 * System.Math.Log(df2 / s)
                - System.Math.Log(x) - LnBeta(0.5 * df1, 0.5 * df2));
        }

        private static double FInvD(double p, double df1, double df2)
        {
            // df1 = 0 is the degenerate limit at 0 (Clopper-Pearson bound of a zero count).
            if (df1 == 0 && p >= 0 && p < 1) return 0;
            if (!(df1 > 0) || !(df2 > 0)) return double.NaN;
            double y, x = BetaPInv(0.5 * df1, 0.5 * df2, p, 1 - p, out y);
            if (double.IsNaN(x)) return double.NaN;
            return y == 0 ? double.PositiveInfinity : df2 * x / (df1 * y);
        }

        private static double MaxwellCDFD(double x, double a)
        {
            if (!(a > 0) || double.IsNaN(x)) return double.NaN;
            double q;
            return GammaPQ(1.5, 0.5 * (x / a) * (x / a), out q) * (x > 0 ? 1 : 0);
        }

        // ---- public scalar functions ----

        /// <summary>Normal distribution function with mean mu and standard deviation sigma.</summary>
        public static float NormalCDF(float x, float mu, float sigma) { return (float)NormalCDFD(x, mu, sigma); }

        /// <summary>Inverse of the normal distribution function with mean mu and standard deviation sigma.</summary>
        public static float NormalCDFInv(float p, float mu, float sigma) { return (float)NormalInvD(p, mu, sigma); }

        /// <summary>Error function 2/sqrt(pi) * integral of exp(-t^2) from 0 to x.</summary>
        public static float Erf(float x) { return (float)ErfD(x); }

        /// <summary>Inverse error function; y must lie in [-1, 1].</summary>
        public static float ErfInv(float y)
        {
            if (float.IsNaN(y) || y < -1 || y > 1) return Math387.NAN;
            if (y == 0) return 0;
            double ay = System.Math.Abs(y), x = -NormInvD(0.5 * (1 - ay)) / 1.41421356237309505;
            if (double.IsInfinity(x)) return y > 0 ? Math387.INF : -Math387.INF;
            for (int i = 0; i < 2; i++)
            {
                // Newton steps on erf, or on erfc when |y| is near 1.
                double f = ay < 0.5 ? ErfD(x) - ay : (1 - ay) - ErfcD(x);
                x -= f / (1.1283791670955126 * System.Math.Exp(-x * x));
            }
            return (float)(y > 0 ? x : -x);
        }

        /// <summary>Chi-square distribution function with df degrees of freedom.</summary>
        public static float ChiSquareCDF(float x, int df) { return (float)ChiSquareCDFD(x, df); }

        /// <summary>Inverse of the chi-square distribution function with df degrees of freedom.</summary>
        public static float ChiSquareCDFInv(float p, int df)
        {
            if (df <= 0) return Math387.NAN;
            return (float)(2 * GammaPInv(0.5 * df, p, 1.0 - p));
        }

        /// <summary>Student t distribution function with df degrees of freedom.</summary>
        public static float StudentCDF(float x, int df) { return (float)StudentCDFD(x, df); }

        /// <summary>Inverse of the Student t distribution function with df degrees of freedom.</summary>
        public static float StudentCDFInv(float p, int df) { return (float)StudentInvD(p, df); }

        /// <summary>Student t probability density with df degrees of freedom.</summary>
        public static float StudentPDF(float x, int df) { return (float)StudentPDFD(x, df); }

        /// <summary>F distribution function with df1 (numerator) and df2 (denominator) degrees of freedom.</summary>
        public static float FCDF(float x, int df1, int df2) { return (float)FCDFD(x, df1, df2); }

        /// <summary>Inverse of the F distribution function with df1 and df2 degrees of freedom.</summary>
        public static float FCDFInv(float p, int df1, int df2) { return (float)FInvD(p, df1, df2); }

        /// <summary>Inverse of the gamma distribution function with shape a and scale b.</summary>
        public static float GammaCDFInv(float p, float a, float b)
        {
            if (!(b > 0)) return Math387.NAN;
            return (float)(b * GammaPInv(a, p, 1.0 - p));
        }

        /// <summary>Binomial distribution function: probability of at most x successes in n trials with success probability p.</summary>
        public static float BinomCDF(int x, int n, float p)
        {
            if (n < 0 || float.IsNaN(p) || p < 0 || p > 1) return Math387.NAN;
            if (x < 0) return 0;
            if (x >= n) return 1;
            double up;
            return (float)BetaPQ(n - x, x + 1, 1.0 - p, p, out up);
        }

        /// <summary>Poisson quantile: the smallest integer k with PoissonCDF(k, lambda) &gt;= p.</summary>
        public static float PoissonCDFInv(float p, float lambda)
        {
            if (!(lambda >= 0) || float.IsInfinity(lambda)) return Math387.NAN;
            double lam = lambda;
            // CDF(k) = Q(k + 1, lambda).
            Func<double, double> cdf = k => { double q; GammaPQ(k + 1, lam, out q); return q; };
            return (float)DiscreteInv(cdf, p, lam + NormInvD(p) * System.Math.Sqrt(lam));
        }

        /// <summary>Negative binomial quantile: the smallest number of failures k before the R-th success (success probability P) with CDF(k) &gt;= p.</summary>
        public static float NegBinomCDFInv(float p, float R, float P)
        {
            if (!(R > 0) || float.IsInfinity(R) || !(P > 0) || P > 1) return Math387.NAN;
            double mean = R * (1.0 - P) / P, sd = System.Math.Sqrt(mean / P);
            // CDF(k) = I_P(R, k + 1).
            Func<double, double> cdf = k => { double up; return BetaPQ(R, k + 1, P, 1.0 - P, out up); };
            return (float)DiscreteInv(cdf, p, mean + NormInvD(p) * sd);
        }

        // ---- public vector functions ----

        /// <summary>Sizes Result like X and sets Result[i] = f(X[i]).</summary>
        private static void Map(TDenseMtxVec X, TDenseMtxVec Result, Func<double, double> f, string name)
        {
            X.CheckReal(name);
            Result.Size(X);
            float[] x = X.Values1D, r = Result.Values1D;
            for (int i = 0; i < X.Length; i++) r[Result.SDataIndex(i)] = (float)f(x[X.SDataIndex(i)]);
        }

        /// <summary>Normal distribution function of each element of X.</summary>
        public static void NormalCDF(TDenseMtxVec X, float mu, float sigma, TDenseMtxVec Result) { Map(X, Result, v => NormalCDFD(v, mu, sigma), "NormalCDF"); }

        /// <summary>Inverse normal distribution function of each probability in P.</summary>
        public static void NormalCDFInv(TDenseMtxVec P, float mu, float sigma, TDenseMtxVec Result) { Map(P, Result, v => NormalInvD(v, mu, sigma), "NormalCDFInv"); }

        /// <summary>Chi-square distribution function with df degrees of freedom.</summary>
        public static void ChiSquareCDF(TDenseMtxVec X, int df, TDenseMtxVec Result) { Map(X, Result, v => ChiSquareCDFD(v, df), "ChiSquareCDF"); }

        /// <summary>Student t probability density with df degrees of freedom.</summary>
        public static void StudentPDF(TDenseMtxVec X, int df, TDenseMtxVec Result) { Map(X, Result, v => StudentPDFD(v, df), "StudentPDF"); }

        /// <summary>F probability density with df1 and df2 degrees of freedom.</summary>
        public static void FPDF(TDenseMtxVec X, int df1, int df2, TDenseMtxVec Result) { Map(X, Result, v => FPDFD(v, df1, df2), "FPDF"); }

        /// <summary>Inverse F distribution function at p with degrees of freedom taken element-wise from Df1 and Df2.</summary>
        public static void FCDFInv(float p, TDenseMtxVec Df1, TDenseMtxVec Df2, TDenseMtxVec Result)
        {
            Df1.CheckReal("FCDFInv");
            Df2.CheckReal("FCDFInv");
            if (Df1.Length != Df2.Length) Math387.ERaise("FCDFInv: Df1.Length <> Df2.Length");
            Result.Size(Df1);
            for (int i = 0; i < Df1.Length; i++) Result.Values[i] = (float)FInvD(p, Df1.Values[i], Df2.Values[i]);
        }

        /// <summary>Beta distribution function with shape parameters a and b.</summary>
        public static void BetaCDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result) { Map(X, Result, v => BetaCDFD(v, a, b), "BetaCDF"); }

        /// <summary>Beta probability density with shape parameters a and b.</summary>
        public static void BetaPDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result) { Map(X, Result, v => BetaPDFD(v, a, b), "BetaPDF"); }

        /// <summary>Gamma distribution function with shape a and scale b.</summary>
        public static void GammaCDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result) { Map(X, Result, v => GammaCDFD(v, a, b), "GammaCDF"); }

        /// <summary>Gamma probability density with shape a and scale b.</summary>
        public static void GammaPDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result) { Map(X, Result, v => GammaPDFD(v, a, b), "GammaPDF"); }

        /// <summary>Erlang distribution function with shape k and rate lambda: 1 - sum_{n&lt;k} exp(-lambda x) (lambda x)^n / n!.</summary>
        public static void ErlangCDF(TDenseMtxVec X, int k, float lambda, TDenseMtxVec Result)
        {
            Map(X, Result, v => k > 0 && lambda > 0 ? GammaCDFD(v, k, 1.0 / lambda) : double.NaN, "ErlangCDF");
        }

        /// <summary>Exponential distribution function with mean mu: 1 - exp(-x/mu).</summary>
        public static void ExpCDF(TDenseMtxVec X, float mu, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(mu > 0) || double.IsNaN(v) ? double.NaN : v <= 0 ? 0 : -Expm1(-v / mu), "ExpCDF");
        }

        /// <summary>Laplace distribution function with location m and scale b.</summary>
        public static void LaplaceCDF(TDenseMtxVec X, float m, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(b > 0) || double.IsNaN(v) ? double.NaN
                : v < m ? 0.5 * System.Math.Exp((v - m) / b) : 1 - 0.5 * System.Math.Exp(-(v - m) / b), "LaplaceCDF");
        }

        /// <summary>Log-normal distribution function; ln(x) is normal with mean mu and standard deviation sigma.</summary>
        public static void LogNormalCDF(TDenseMtxVec X, float mu, float sigma, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(sigma > 0) || double.IsNaN(v) ? double.NaN : v <= 0 ? 0 : NormalCDFD(System.Math.Log(v), mu, sigma), "LogNormalCDF");
        }

        /// <summary>Inverse logistic distribution function with location m and scale b: m + b ln(p/(1-p)).</summary>
        public static void LogisticCDFInv(TDenseMtxVec P, float m, float b, TDenseMtxVec Result)
        {
            Map(P, Result, v => !(b > 0) || double.IsNaN(v) || v < 0 || v > 1 ? double.NaN : m + b * System.Math.Log(v / (1 - v)), "LogisticCDFInv");
        }

        /// <summary>Maxwell distribution function with scale a (mean square 3a^2).</summary>
        public static void MaxwellCDF(TDenseMtxVec X, float a, TDenseMtxVec Result) { Map(X, Result, v => MaxwellCDFD(v, a), "MaxwellCDF"); }

        /// <summary>Inverse Maxwell distribution function with scale a.</summary>
        public static void MaxwellCDFInv(TDenseMtxVec P, float a, TDenseMtxVec Result)
        {
            Map(P, Result, v => !(a > 0) ? double.NaN : a * System.Math.Sqrt(2 * GammaPInv(1.5, v, 1 - v)), "MaxwellCDFInv");
        }

        /// <summary>Rayleigh distribution function with scale b: 1 - exp(-x^2/(2b^2)).</summary>
        public static void RayleighCDF(TDenseMtxVec X, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(b > 0) || double.IsNaN(v) ? double.NaN : v <= 0 ? 0 : -Expm1(-0.5 * (v / b) * (v / b)), "RayleighCDF");
        }

        /// <summary>Uniform distribution function on [a, b].</summary>
        public static void UniformCDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(a < b) || double.IsNaN(v) ? double.NaN : v <= a ? 0 : v >= b ? 1 : (v - a) / ((double)b - a), "UniformCDF");
        }

        /// <summary>Weibull distribution function with scale a and shape b: 1 - exp(-(x/a)^b).</summary>
        public static void WeibullCDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v => !(a > 0) || !(b > 0) || double.IsNaN(v) ? double.NaN : v <= 0 ? 0 : -Expm1(-System.Math.Pow(v / a, b)), "WeibullCDF");
        }

        /// <summary>Weibull probability density with scale a and shape b: (b/a) (x/a)^(b-1) exp(-(x/a)^b).</summary>
        public static void WeibullPDF(TDenseMtxVec X, float a, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v =>
            {
                if (!(a > 0) || !(b > 0) || double.IsNaN(v)) return double.NaN;
                if (v < 0) return 0;
                double z = v / a;
                return b / a * System.Math.Exp(XLogY(b - 1, System.Math.Log(z)) - System.Math.Pow(z, b));
            }, "WeibullPDF");
        }

        /// <summary>Cauchy probability density with location m and scale b.</summary>
        public static void CauchyPDF(TDenseMtxVec X, float m, float b, TDenseMtxVec Result)
        {
            Map(X, Result, v =>
            {
                if (!(b > 0)) return double.NaN;
                double z = (v - m) / b;
                return 1 / (System.Math.PI * b * (1 + z * z));
            }, "CauchyPDF");
        }

        /// <summary>Triangular probability density with minimum a, maximum b and mode c.</summary>
        public static void TriangularPDF(TDenseMtxVec X, float a, float b, float c, TDenseMtxVec Result)
        {
            Map(X, Result, v =>
            {
                if (!(a < b) || !(c >= a) || !(c <= b) || double.IsNaN(v)) return double.NaN;
                if (v < a || v > b) return 0;
                double w = (double)b - a;
                if (v < c) return 2 * (v - a) / (w * (c - (double)a));
                if (v > c) return 2 * (b - v) / (w * (b - (double)c));
                return 2 / w;
            }, "TriangularPDF");
        }
    }
}
