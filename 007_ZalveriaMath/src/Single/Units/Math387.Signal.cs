using System;
using System.Globalization;
using Cx = System.Numerics.Complex;

namespace Zalveria.Math.Single.Units
{
    // Scalar and complex routines, constants and number formatting that the signal components (010) call.
    public static partial class Math387
    {
        public const float TWOPI = (float)(2 * System.Math.PI);
        public const float SQRT2DIV2 = 0.707106781186547524f;
        /// <summary>Smallest positive normalized single value.</summary>
        public const float MINNUM = 1.175494351e-38f;
        public static readonly TCplx C_ZERO = new TCplx(0, 0);

        public static long EnsureRange(long AMin, long Value, long AMax)
        {
            return Value < AMin ? AMin : (Value > AMax ? AMax : Value);
        }

        public static long Max(long a, long b) { return a > b ? a : b; }

        /// <summary>True when AMin &lt;= x &lt;= AMax.</summary>
        public static bool CheckRange(int AMin, int x, int AMax) { return x >= AMin && x <= AMax; }

        public static bool CheckRange(float AMin, float x, float AMax) { return x >= AMin && x <= AMax; }

        /// <summary>Clamps x to [AMin, AMax] in place.</summary>
        public static void LimitRange(int AMin, ref int x, int AMax) { x = EnsureRange(AMin, x, AMax); }

        public static void LimitRange(float AMin, ref float x, float AMax) { x = EnsureRange(AMin, x, AMax); }

        /// <summary>True when a and b differ by no more than Tol.</summary>
        public static bool Equal(float a, float b, float Tol) { return System.Math.Abs((double)a - b) <= Tol; }

        /// <summary>True when a exceeds b by more than Tol.</summary>
        public static bool Bigger(float a, float b, float Tol) { return (double)a - b > Tol; }

        /// <summary>True when a is below b by more than Tol.</summary>
        public static bool Smaller(float a, float b, float Tol) { return (double)b - a > Tol; }

        public static void Swap(ref float a, ref float b) { float t = a; a = b; b = t; }

        /// <summary>Does nothing: managed floating point keeps no pending FPU exception flags to clear.</summary>
        public static void ClearFPU() { }

        /// <summary>
        /// Base raised to an integer power. The result stays double like that of IntPower(double, int), so
        /// that single and integer bases (which would otherwise be ambiguous with the complex overload)
        /// give the same values as before.
        /// </summary>
        public static double IntPower(float Base, int Exponent) { return IntPower((double)Base, Exponent); }

        public static float Exp10(float x) { return (float)System.Math.Pow(10, x); }

        /// <summary>Logarithm of X to the given Base.</summary>
        public static float LogN(float Base, float X) { return (float)(System.Math.Log(X) / System.Math.Log(Base)); }

        public static float Tan(float x) { return (float)System.Math.Tan(x); }

        public static float Cot(float x) { return (float)(1 / System.Math.Tan(x)); }

        public static float Sinh(float x) { return (float)System.Math.Sinh(x); }

        public static float Cosh(float x) { return (float)System.Math.Cosh(x); }

        public static float ArcSinh(float x) { return (float)System.Math.Log(x + System.Math.Sqrt((double)x * x + 1)); }

        /// <summary>Inverse hyperbolic cosine, x &gt;= 1.</summary>
        public static float ArcCosh(float x) { return (float)System.Math.Log(x + System.Math.Sqrt((double)x * x - 1)); }

        public static float DegToRad(float x) { return (float)(x * System.Math.PI / 180); }

        public static float RadToDeg(float x) { return (float)(x * 180 / System.Math.PI); }

        /// <summary>The angle x reduced by whole turns to [-pi, pi].</summary>
        public static float FixAngle(float x)
        {
            return (float)(x - 2 * System.Math.PI * System.Math.Round(x / (2 * System.Math.PI)));
        }

        /// <summary>Remainder of x / y with the sign of x (x - Trunc(x / y) * y).</summary>
        public static float Rem(float x, float y) { return (float)((double)x % y); }

        /// <summary>Trunc(x / n).</summary>
        public static int TruncDiv(float x, int n) { return (int)System.Math.Truncate((double)x / n); }

        /// <summary>
        /// The power of two at or above n (1 for n &lt;= 1): the FFT length that holds n samples
        /// (the spectrum analyzer copies n samples into LargestExp2(n) * ZeroPadding points).
        /// </summary>
        public static int LargestExp2(int n) { return 1 << LargestLog2(n); }

        /// <summary>Base-2 logarithm of LargestExp2(n).</summary>
        public static int LargestLog2(int n)
        {
            int k = 0;
            while ((1L << k) < n) k++;
            return k;
        }

        /// <summary>The power of two at or below n (1 for n &lt;= 1).</summary>
        public static int SmallestExp2(int n)
        {
            int p = LargestExp2(n);
            return p > n && p > 1 ? p >> 1 : p;
        }

        // Complex numbers

        public static TCplx Cplx(float Re, float Im) { return new TCplx(Re, Im); }

        public static float CAbs(TCplx a) { return (float)Hypot(a.Re, a.Im); }

        private static double Hypot(double x, double y)
        {
            x = System.Math.Abs(x);
            y = System.Math.Abs(y);
            if (x < y) { double t = x; x = y; y = t; }
            if (x == 0) return 0;
            y /= x;
            return x * System.Math.Sqrt(1 + y * y);
        }

        public static TCplx CAdd(TCplx a, TCplx b) { return new TCplx(a.Re + b.Re, a.Im + b.Im); }

        public static TCplx CMul(TCplx a, TCplx b)
        {
            return new TCplx((float)((double)a.Re * b.Re - (double)a.Im * b.Im), (float)((double)a.Re * b.Im + (double)a.Im * b.Re));
        }

        public static TCplx CMul(TCplx a, float b) { return new TCplx(a.Re * b, a.Im * b); }

        public static TCplx CMul(float a, TCplx b) { return new TCplx(a * b.Re, a * b.Im); }

        public static TCplx CSqr(TCplx a) { return CMul(a, a); }

        public static TCplx CInv(TCplx a) { return CDiv(C_ONE, a); }

        public static TCplx Neg(TCplx a) { return new TCplx(-a.Re, -a.Im); }

        public static TCplx Conj(TCplx a) { return new TCplx(a.Re, -a.Im); }

        /// <summary>exp(i*x) = cos(x) + i*sin(x).</summary>
        public static TCplx Expj(float x) { return new TCplx((float)System.Math.Cos(x), (float)System.Math.Sin(x)); }

        private static Cx ToCx(TCplx a) { return new Cx(a.Re, a.Im); }

        private static TCplx FromCx(Cx a) { return new TCplx((float)a.Real, (float)a.Imaginary); }

        /// <summary>Principal square root (non-negative real part).</summary>
        public static TCplx CSqrt(TCplx a) { return FromCx(Cx.Sqrt(ToCx(a))); }

        /// <summary>Principal natural logarithm: ln|a| + i*arg(a), arg in (-pi, pi].</summary>
        public static TCplx Ln(TCplx a) { return FromCx(Cx.Log(ToCx(a))); }

        /// <summary>Base raised to an integer power by repeated squaring (negative powers invert).</summary>
        public static TCplx IntPower(TCplx Base, int Exponent)
        {
            long n = System.Math.Abs((long)Exponent);
            Cx r = Cx.One, b = ToCx(Base);
            while (n > 0)
            {
                if ((n & 1) != 0) r *= b;
                b *= b;
                n >>= 1;
            }
            return FromCx(Exponent < 0 ? Cx.One / r : r);
        }

        /// <summary>True when the real and the imaginary parts are Equal.</summary>
        public static bool Equal(TCplx a, TCplx b) { return Equal(a.Re, b.Re) && Equal(a.Im, b.Im); }

        /// <summary>True when |a| &gt; |b|.</summary>
        public static bool Bigger(TCplx a, TCplx b) { return Hypot(a.Re, a.Im) > Hypot(b.Re, b.Im); }

        /// <summary>True when |a| &lt; |b|.</summary>
        public static bool Smaller(TCplx a, TCplx b) { return Hypot(a.Re, a.Im) < Hypot(b.Re, b.Im); }

        // Text

        public static string IntToStr(int x) { return x.ToString(CultureInfo.InvariantCulture); }

        /// <summary>X with 7 significant digits, the precision of a single.</summary>
        public static string SampleToStr(float X) { return SampleToStr(X, 0, 7); }

        /// <summary>
        /// X as text: with Precision &gt; 0 in fixed notation with Precision decimals, else in general
        /// notation with Digits significant digits. Digits beyond what a single holds (more than 8) give
        /// the shortest text that reads back as X.
        /// </summary>
        public static string SampleToStr(float X, int Precision, int Digits)
        {
            if (Precision > 0) return X.ToString("F" + Precision, CultureInfo.InvariantCulture);
            if (Digits <= 0 || Digits > 8) return X.ToString("R", CultureInfo.InvariantCulture);
            return X.ToString("G" + Digits, CultureInfo.InvariantCulture);
        }
    }
}
