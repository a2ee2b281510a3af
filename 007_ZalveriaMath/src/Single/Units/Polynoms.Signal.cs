using System;
using Cx = System.Numerics.Complex;

namespace Zalveria.Math.Single.Units
{
    // Polynomial coefficients from roots or from a matrix, evaluation, and linear interpolation, as the
    // signal components (010) call them. Coefficients are stored highest power first.
    public static partial class Polynoms
    {
        private static Cx[] ToCx(TVec a)
        {
            Cx[] c = new Cx[a.Length];
            for (int i = 0; i < c.Length; i++) c[i] = a.Complex ? new Cx(a.CValues[i].Re, a.CValues[i].Im) : new Cx(a.Values[i], 0);
            return c;
        }

        private static void FromCx(Cx[] c, TVec Result, bool complex)
        {
            Result.Size(c.Length, complex);
            for (int i = 0; i < c.Length; i++)
                if (complex) Result.CValues[i] = new TCplx((float)c[i].Real, (float)c[i].Imaginary);
                else Result.Values[i] = (float)c[i].Real;
        }

        /// <summary>
        /// Coefficients of the monic polynomial whose roots are Roots: Result = [1, c1 .. cn] with
        /// prod(x - Roots[i]) = x^n + c1 x^(n-1) + ... + cn. Result is complex when Roots is.
        /// </summary>
        public static void PolyCoeff(TVec Roots, TVec Result)
        {
            Cx[] r = ToCx(Roots), c = new Cx[r.Length + 1];
            c[0] = Cx.One;
            for (int k = 0; k < r.Length; k++)
                for (int i = k + 1; i > 0; i--) c[i] -= r[k] * c[i - 1];
            FromCx(c, Result, Roots.Complex);
        }

        /// <summary>
        /// Coefficients of the characteristic polynomial det(x I - A) of the real square matrix A, highest power
        /// first (Result[0] = 1): A is reduced to upper Hessenberg form by Householder similarity transforms
        /// and the polynomial follows from La Budde's recurrence on the leading principal submatrices.
        /// </summary>
        public static void PolyCoeff(TMtx A, TVec Result)
        {
            A.CheckReal("PolyCoeff");
            int n = A.Rows;
            if (n != A.Cols) Math387.ERaise("PolyCoeff: the matrix must be square");
            double[,] h = new double[n, n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) h[i, j] = A.Values[i, j];
            Hessenberg(h, n);
            // p[i] = characteristic polynomial of the leading i x i block, ascending powers.
            double[][] p = new double[n + 1][];
            p[0] = new double[] { 1 };
            for (int i = 1; i <= n; i++)
            {
                double[] q = new double[i + 1];
                for (int k = 0; k < i; k++)
                {
                    q[k + 1] += p[i - 1][k];
                    q[k] -= h[i - 1, i - 1] * p[i - 1][k];
                }
                double prod = 1;
                for (int m = 1; m < i; m++)
                {
                    prod *= h[i - m, i - m - 1];
                    double f = h[i - m - 1, i - 1] * prod;
                    for (int k = 0; k < p[i - m - 1].Length; k++) q[k] -= f * p[i - m - 1][k];
                }
                p[i] = q;
            }
            Result.Size(n + 1, false);
            for (int k = 0; k <= n; k++) Result.Values[k] = (float)p[n][n - k];
        }

        /// <summary>Reduces h (n x n) in place to upper Hessenberg form by Householder reflections H = Q' H Q.</summary>
        private static void Hessenberg(double[,] h, int n)
        {
            double[] v = new double[n];
            for (int k = 0; k < n - 2; k++)
            {
                double norm = 0;
                for (int i = k + 1; i < n; i++) norm += h[i, k] * h[i, k];
                norm = System.Math.Sqrt(norm);
                if (norm == 0) continue;
                double alpha = h[k + 1, k] > 0 ? -norm : norm, vnorm = 0;
                for (int i = k + 1; i < n; i++) v[i] = h[i, k];
                v[k + 1] -= alpha;
                for (int i = k + 1; i < n; i++) vnorm += v[i] * v[i];
                if (vnorm == 0) continue;
                for (int j = 0; j < n; j++)
                {
                    double s = 0;
                    for (int i = k + 1; i < n; i++) s += v[i] * h[i, j];
                    s *= 2 / vnorm;
                    for (int i = k + 1; i < n; i++) h[i, j] -= s * v[i];
                }
                for (int i = 0; i < n; i++)
                {
                    double s = 0;
                    for (int j = k + 1; j < n; j++) s += h[i, j] * v[j];
                    s *= 2 / vnorm;
                    for (int j = k + 1; j < n; j++) h[i, j] -= s * v[j];
                }
            }
        }

        /// <summary>
        /// Result[i] = Coeffs[0] X[i]^n + ... + Coeffs[n] (Horner); Result is sized like X and is complex
        /// when X or Coeffs is.
        /// </summary>
        public static void PolyEval(TVec X, TVec Coeffs, TVec Result)
        {
            Cx[] x = ToCx(X), c = ToCx(Coeffs), y = new Cx[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                Cx s = Cx.Zero;
                for (int k = 0; k < c.Length; k++) s = s * x[i] + c[k];
                y[i] = s;
            }
            FromCx(y, Result, X.Complex || Coeffs.Complex);
        }

        /// <summary>Copies Src to Dst without its leading zero coefficients (one coefficient stays when all are zero).</summary>
        public static void StripLeadZeros(TVec Src, TVec Dst)
        {
            Cx[] c = ToCx(Src);
            int first = 0;
            while (first < c.Length - 1 && c[first] == Cx.Zero) first++;
            Cx[] d = new Cx[c.Length - first];
            Array.Copy(c, first, d, 0, d.Length);
            FromCx(d, Dst, Src.Complex);
        }

        /// <summary>
        /// Linear interpolation: YI[i] is the value at XI[i] of the broken line through (X[j], Y[j]); X must be
        /// in ascending order, and beyond its ends the first and last segments are extended.
        /// </summary>
        public static void Interpolate(TVec X, TVec Y, TVec XI, TVec YI)
        {
            TPiecePoly pp = new TPiecePoly();
            Linear1D(X, Y, pp);
            pp.Evaluate(XI, YI);
        }
    }
}
