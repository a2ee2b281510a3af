using System;
using Cx = System.Numerics.Complex;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Polynomial roots and piecewise polynomial interpolation.</summary>
    public static partial class Polynoms
    {
        /// <summary>
        /// Piecewise linear interpolant through (X[i], Y[i]) into PiecePoly. X must be in ascending order;
        /// outside [X[0], X[last]] the first and last segments are extended.
        /// </summary>
        public static void Linear1D(TVec X, TVec Y, TPiecePoly PiecePoly)
        {
            X.CheckReal("Linear1D");
            Y.CheckReal("Linear1D");
            int n = X.Length;
            if (n != Y.Length) Math387.ERaise("Linear1D: X.Length <> Y.Length");
            if (n < 2) Math387.ERaise("Linear1D: at least two points are needed");
            double[] b = new double[n];
            double[][] c = new double[n - 1][];
            for (int i = 0; i < n; i++)
            {
                b[i] = X.Values[i];
                if (i > 0 && !(b[i] >= b[i - 1])) Math387.ERaise("Linear1D: X is not in ascending order");
            }
            for (int i = 0; i < n - 1; i++)
            {
                double dx = b[i + 1] - b[i];
                c[i] = new double[] { Y.Values[i], dx > 0 ? (Y.Values[i + 1] - (double)Y.Values[i]) / dx : 0 };
            }
            PiecePoly.Breaks = b;
            PiecePoly.Coeffs = c;
        }

        /// <summary>
        /// Complex roots of the polynomial Coefficients[0]*x^n + ... + Coefficients[n] (real or complex
        /// coefficients). Leading zeros lower the degree; Roots gets one complex value per root.
        /// </summary>
        public static void PolyRoots(TVec Roots, TVec Coefficients)
        {
            int n = Coefficients.Length;
            Cx[] c = new Cx[n];
            for (int i = 0; i < n; i++)
                c[i] = Coefficients.Complex ? new Cx(Coefficients.CValues[i].Re, Coefficients.CValues[i].Im) : new Cx(Coefficients.Values[i], 0);
            int first = 0;
            while (first < n && c[first] == Cx.Zero) first++;
            if (first >= n - 1)
            {
                Roots.Size(0, true);
                return;
            }
            // Trailing zero coefficients are roots at 0.
            int last = n - 1;
            while (c[last] == Cx.Zero) last--;
            Cx[] a = new Cx[last - first + 1];
            Array.Copy(c, first, a, 0, a.Length);
            Cx[] z = Aberth(a);
            Roots.Size(n - 1 - first, true);
            for (int i = 0; i < Roots.Length; i++)
                Roots.CValues[i] = i < z.Length ? new TCplx((float)z[i].Real, (float)z[i].Imaginary) : new TCplx(0, 0);
        }

        /// <summary>Roots of a[0]*x^d + ... + a[d] (a[0], a[d] non-zero) by the Aberth-Ehrlich iteration.</summary>
        private static Cx[] Aberth(Cx[] a)
        {
            int d = a.Length - 1;
            Cx[] z = new Cx[d];
            bool[] done = new bool[d];
            if (d == 0) return z;
            // Start on a circle whose radius is the geometric mean of the root moduli.
            double r = System.Math.Pow(Cx.Abs(a[d]) / Cx.Abs(a[0]), 1.0 / d);
            for (int k = 0; k < d; k++) z[k] = Cx.FromPolarCoordinates(r, 2 * System.Math.PI * k / d + 0.4);
            for (int iter = 0; iter < 500; iter++)
            {
                bool all = true;
                for (int k = 0; k < d; k++)
                {
                    if (done[k]) continue;
                    Cx p = a[0], dp = Cx.Zero;
                    for (int i = 1; i <= d; i++)
                    {
                        dp = dp * z[k] + p;
                        p = p * z[k] + a[i];
                    }
                    if (p == Cx.Zero)
                    {
                        done[k] = true;
                        continue;
                    }
                    Cx s = Cx.Zero;
                    for (int j = 0; j < d; j++)
                        if (j != k) s += Cx.One / (z[k] - z[j]);
                    Cx ratio = p / dp, w = ratio / (Cx.One - ratio * s);
                    if (double.IsNaN(w.Real) || double.IsNaN(w.Imaginary) || double.IsInfinity(w.Real) || double.IsInfinity(w.Imaginary))
                        w = z[k] * 1e-3 + 1e-3; // a derivative or two estimates at zero distance: step aside
                    z[k] -= w;
                    if (Cx.Abs(w) <= 1e-12 * Cx.Abs(z[k])) done[k] = true;
                    else all = false;
                }
                if (all) break;
            }
            return z;
        }
    }
}
