using System;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Special functions: complete elliptic integrals and the Jacobi elliptic functions (parameter m = k^2).</summary>
    public static class SpecialFuncs
    {
        /// <summary>Complete elliptic integral of the first kind K(m), m &lt;= 1 (K(1) is infinite).</summary>
        public static float EllipComplete(float m)
        {
            float E = 0;
            return EllipComplete(m, 1e-15f, ref E);
        }

        /// <summary>
        /// Complete elliptic integral of the first kind K(m) by the arithmetic-geometric mean, iterated until
        /// the two means agree to the relative tolerance Tol; E receives the integral of the second kind E(m).
        /// </summary>
        public static float EllipComplete(float m, float Tol, ref float E)
        {
            if (m == 1)
            {
                E = 1;
                return float.PositiveInfinity;
            }
            double a = 1, b = System.Math.Sqrt(1.0 - m), sum = 0.5 * m, pow2 = 0.5;
            for (int i = 0; i < 60 && System.Math.Abs(a - b) > Tol * a; i++)
            {
                double c = 0.5 * (a - b);
                double an = 0.5 * (a + b);
                b = System.Math.Sqrt(a * b);
                a = an;
                pow2 *= 2;
                sum += pow2 * c * c; // 2^(n-1) c_n^2
            }
            double K = System.Math.PI / (2 * a);
            E = (float)(K * (1 - sum));
            return (float)K;
        }

        /// <summary>
        /// Jacobi elliptic functions sn, cn and dn of u with parameter m (0 &lt;= m &lt;= 1), by the descending
        /// Landen (AGM) transformation carried until the correction falls below Tol.
        /// </summary>
        public static void EllipJacoby(float u, float m, float Tol, ref float sn, ref float cn, ref float dn)
        {
            if (m == 0)
            {
                sn = (float)System.Math.Sin(u); cn = (float)System.Math.Cos(u); dn = 1;
                return;
            }
            if (m == 1)
            {
                sn = (float)System.Math.Tanh(u); cn = dn = (float)(1 / System.Math.Cosh(u));
                return;
            }
            const int MaxLevels = 40;
            double[] a = new double[MaxLevels + 1], c = new double[MaxLevels + 1];
            a[0] = 1;
            c[0] = System.Math.Sqrt((double)m);
            double b = System.Math.Sqrt(1.0 - m), twon = 1;
            int i = 0;
            while (i < MaxLevels && System.Math.Abs(c[i] / a[i]) > Tol)
            {
                a[i + 1] = 0.5 * (a[i] + b);
                c[i + 1] = 0.5 * (a[i] - b);
                b = System.Math.Sqrt(a[i] * b);
                i++;
                twon *= 2;
            }
            double phi = twon * a[i] * u, prev = phi;
            for (; i > 0; i--)
            {
                prev = phi;
                phi = 0.5 * (System.Math.Asin(c[i] * System.Math.Sin(phi) / a[i]) + phi);
            }
            sn = (float)System.Math.Sin(phi);
            cn = (float)System.Math.Cos(phi);
            dn = (float)(System.Math.Cos(phi) / System.Math.Cos(prev - phi));
        }
    }
}
