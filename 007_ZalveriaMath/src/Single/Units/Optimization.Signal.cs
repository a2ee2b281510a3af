using System;

namespace Zalveria.Math.Single.Units
{
    public static partial class Optimization
    {
        /// <summary>
        /// Brent's minimization of a function of one parameter on the interval between Lo and Hi (golden section
        /// steps with parabolic interpolation). Fun gets the parameter as a vector of length 1. X receives the
        /// minimum; stops when the bracket around X is within Tol (relative, at least 4 float epsilons) or after
        /// MaxIter iterations; returns the number of iterations.
        /// </summary>
        public static int MinBrent(float Lo, float Hi, TRealFunction Fun, float[] Consts, object[] OConsts, out float X, int MaxIter, float Tol, TStrings Verbose = null)
        {
            Problem p = new Problem("MinBrent", Fun, new float[1], Consts, OConsts);
            float[] t = new float[1];
            Func<double, double> f = v => { t[0] = (float)v; return p.F(t); };
            const double golden = 0.38196601125010515; // (3 - Sqrt(5)) / 2
            double a = System.Math.Min(Lo, Hi), b = System.Math.Max(Lo, Hi);
            double rel = System.Math.Max(Tol, 4 * Eps), abs = rel * 1e-3 * (b - a) + 1e-30;
            double x = a + golden * (b - a), w = x, v = x, fx = f(x), fw = fx, fv = fx, d = 0, e = 0;
            int iter = 0;
            while (iter < MaxIter)
            {
                double m = 0.5 * (a + b), tol1 = rel * System.Math.Abs(x) + abs, tol2 = 2 * tol1;
                if (System.Math.Abs(x - m) <= tol2 - 0.5 * (b - a)) break;
                iter++;
                bool parabolic = false;
                if (System.Math.Abs(e) > tol1)
                {
                    // Parabola through (v, fv), (w, fw), (x, fx); its vertex is x + pq / q.
                    double r = (x - w) * (fx - fv), q = (x - v) * (fx - fw), pq = (x - v) * q - (x - w) * r;
                    q = 2 * (q - r);
                    if (q > 0) pq = -pq;
                    else q = -q;
                    double eOld = e;
                    e = d;
                    if (System.Math.Abs(pq) < System.Math.Abs(0.5 * q * eOld) && pq > q * (a - x) && pq < q * (b - x))
                    {
                        d = pq / q;
                        if (x + d - a < tol2 || b - (x + d) < tol2) d = x < m ? tol1 : -tol1;
                        parabolic = true;
                    }
                }
                if (!parabolic)
                {
                    e = (x >= m ? a : b) - x;
                    d = golden * e;
                }
                double u = System.Math.Abs(d) >= tol1 ? x + d : x + (d > 0 ? tol1 : -tol1);
                double fu = f(u);
                if (fu <= fx)
                {
                    if (u < x) b = x;
                    else a = x;
                    v = w; fv = fw;
                    w = x; fw = fx;
                    x = u; fx = fu;
                }
                else
                {
                    if (u < x) a = u;
                    else b = u;
                    if (fu <= fw || w == x)
                    {
                        v = w; fv = fw;
                        w = u; fw = fu;
                    }
                    else if (fu <= fv || v == x || v == w)
                    {
                        v = u; fv = fu;
                    }
                }
                Log(Verbose, iter, (float)fx);
            }
            X = (float)x;
            t[0] = X;
            p.At(t);
            return iter;
        }
    }
}
