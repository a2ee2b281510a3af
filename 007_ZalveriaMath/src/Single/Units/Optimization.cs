using System;
using System.Globalization;

namespace Zalveria.Math.Single.Units
{
    /// <summary>
    /// Minimization of a function of several parameters: Nelder-Mead simplex (optionally bounded),
    /// Levenberg-Marquardt, quasi-Newton (BFGS or DFP) and nonlinear conjugate gradients. Each routine
    /// returns the number of iterations and leaves the minimum in Pars and its value in FMin. The
    /// objective is always evaluated last at the returned Pars, so whatever it keeps in OConsts (fitted
    /// values, residuals) belongs to the result, and a gradient routine is only called right after the
    /// objective was evaluated at the same parameters. Stopping: orTolerance when in one iteration the
    /// relative change of the function and of every parameter is at most Tol (the simplex: its spread),
    /// or when no lower point can be found; orSmallGradient when the 2-norm of the gradient is at most
    /// GradTol; orTooManyIterations after MaxIter iterations. Tol is at least 4 float epsilons.
    /// </summary>
    public static partial class Optimization
    {
        private const double Eps = 1.192093E-07;

        /// <summary>The objective with its data, and the point it was last evaluated at.</summary>
        private sealed class Problem
        {
            private readonly TRealFunction fun;
            private readonly float[] consts;
            private readonly object[] oconsts;
            private readonly TVec p = new TVec(), g = new TVec();
            private readonly TMtx h = new TMtx();
            private readonly float[] last;
            private float lastF;
            private bool evaluated;
            public readonly int N;

            public Problem(string name, TRealFunction Fun, float[] Pars, float[] Consts, object[] OConsts)
            {
                if (Fun == null) Math387.ERaise(name + ": the objective function is not assigned");
                if (Pars == null || Pars.Length == 0) Math387.ERaise(name + ": Pars is empty");
                fun = Fun;
                consts = Consts;
                oconsts = OConsts;
                N = Pars.Length;
                last = new float[N];
            }

            /// <summary>The objective at x; NaN counts as +INF, so it never looks like an improvement.</summary>
            public float F(float[] x)
            {
                p.SetIt(false, x);
                float f = fun(p, consts, oconsts);
                Array.Copy(x, last, N);
                evaluated = true;
                return lastF = float.IsNaN(f) ? float.PositiveInfinity : f;
            }

            /// <summary>The objective at x, evaluated again only when the last evaluation was elsewhere.</summary>
            public float At(float[] x)
            {
                if (evaluated)
                {
                    int i = 0;
                    while (i < N && x[i] == last[i]) i++;
                    if (i == N) return lastF;
                }
                return F(x);
            }

            /// <summary>Gradient at x from GradFun, or by central differences when GradFun is null.</summary>
            public void Gradient(TGrad GradFun, float[] x, double[] grad)
            {
                if (GradFun == null)
                {
                    NumGrad(x, grad);
                    return;
                }
                At(x);
                g.Size(N, false);
                GradFun(fun, p, consts, oconsts, g);
                for (int i = 0; i < N; i++) grad[i] = g.Values[i];
            }

            /// <summary>Gradient and Hessian at x from GradHess, or by central differences when it is null.</summary>
            public void GradHess(TGradHess GradHessFun, float[] x, double[] grad, double[,] hess)
            {
                if (GradHessFun == null)
                {
                    NumGrad(x, grad);
                    NumHess(x, hess);
                    return;
                }
                At(x);
                g.Size(N, false);
                h.Size(N, N, false);
                GradHessFun(fun, p, consts, oconsts, g, h);
                for (int i = 0; i < N; i++)
                {
                    grad[i] = g.Values[i];
                    for (int j = 0; j < N; j++) hess[i, j] = h.Values[i, j];
                }
            }

            /// <summary>Difference step of x[i]: Rel * Max(|x[i]|, 1) rounded to a power of 2, so that x[i] +- k * step are exact in float.</summary>
            private static double Step(float[] x, int i, double Rel)
            {
                return System.Math.Pow(2, System.Math.Round(System.Math.Log(Rel * System.Math.Max(System.Math.Abs(x[i]), 1.0), 2)));
            }

            /// <summary>Central differences over +-h and +-2h (error of order h^4).</summary>
            private void NumGrad(float[] x, double[] grad)
            {
                float[] t = (float[])x.Clone();
                for (int i = 0; i < N; i++)
                {
                    double s = Step(x, i, MtxIntDiff.GradStepSize), d = 0;
                    for (int k = -2; k <= 2; k++)
                    {
                        if (k == 0) continue;
                        t[i] = (float)(x[i] + k * s);
                        d += (k == 1 || k == -1 ? 8 : -1) * System.Math.Sign(k) * (double)F(t);
                    }
                    t[i] = x[i];
                    grad[i] = d / (12 * s);
                }
            }

            /// <summary>Hessian by second differences with the relative step Sqrt(GradStepSize).</summary>
            private void NumHess(float[] x, double[,] hess)
            {
                float[] t = (float[])x.Clone();
                double[] s = new double[N];
                double f0 = F(x), rel = System.Math.Sqrt(MtxIntDiff.GradStepSize);
                for (int i = 0; i < N; i++)
                {
                    s[i] = Step(x, i, rel);
                    t[i] = (float)(x[i] + s[i]);
                    double fp = F(t);
                    t[i] = (float)(x[i] - s[i]);
                    double fm = F(t);
                    t[i] = x[i];
                    hess[i, i] = (fp - 2 * f0 + fm) / (s[i] * s[i]);
                }
                for (int i = 0; i < N; i++)
                    for (int j = i + 1; j < N; j++)
                    {
                        double sum = 0;
                        for (int k = 0; k < 4; k++)
                        {
                            int si = (k & 1) == 0 ? 1 : -1, sj = (k & 2) == 0 ? 1 : -1;
                            t[i] = (float)(x[i] + si * s[i]);
                            t[j] = (float)(x[j] + sj * s[j]);
                            sum += si * sj * (double)F(t);
                        }
                        t[i] = x[i];
                        t[j] = x[j];
                        hess[i, j] = hess[j, i] = sum / (4 * s[i] * s[j]);
                    }
            }
        }

        /// <summary>Nelder-Mead simplex minimization of ObjFun starting at Pars; returns the number of iterations.</summary>
        public static int Simplex(TRealFunction ObjFun, ref float[] Pars, float[] Consts, object[] OConsts, out float FMin, out TOptStopReason StopReason, int MaxIter, float Tol, TStrings Verbose = null)
        {
            FMin = 0;
            StopReason = TOptStopReason.orNone;
            Problem p = new Problem("Simplex", ObjFun, Pars, Consts, OConsts);
            return NelderMead(p, Pars, null, null, ref FMin, ref StopReason, MaxIter, Tol, Verbose);
        }

        /// <summary>Nelder-Mead simplex minimization keeping each parameter in [Lower[i], Upper[i]] (trial points are clamped).</summary>
        public static int Simplex(TRealFunction ObjFun, ref float[] Pars, float[] Consts, object[] OConsts, float[] Lower, float[] Upper, ref float FMin, ref TOptStopReason StopReason, int MaxIter, float Tol, TStrings Verbose = null)
        {
            Problem p = new Problem("Simplex", ObjFun, Pars, Consts, OConsts);
            if (Lower == null || Upper == null || Lower.Length != p.N || Upper.Length != p.N)
                Math387.ERaise("Simplex: Lower and Upper need one bound for every parameter");
            for (int i = 0; i < p.N; i++)
                if (!(Lower[i] <= Upper[i])) Math387.ERaise("Simplex: Lower[" + i + "] > Upper[" + i + "]");
            return NelderMead(p, Pars, Lower, Upper, ref FMin, ref StopReason, MaxIter, Tol, Verbose);
        }

        private static void Clamp(float[] x, float[] lo, float[] hi)
        {
            if (lo == null) return;
            for (int i = 0; i < x.Length; i++) x[i] = Math387.EnsureRange(lo[i], x[i], hi[i]);
        }

        /// <summary>r = c + a * (c - w), clamped to the bounds.</summary>
        private static void Move(double[] c, float[] w, double a, float[] r, float[] lo, float[] hi)
        {
            for (int i = 0; i < r.Length; i++) r[i] = (float)(c[i] + a * (c[i] - w[i]));
            Clamp(r, lo, hi);
        }

        private static int NelderMead(Problem p, float[] x, float[] lo, float[] hi, ref float FMin, ref TOptStopReason StopReason, int MaxIter, float Tol, TStrings Verbose)
        {
            int n = p.N, iter = 0;
            float[][] v = new float[n + 1][];
            float[] f = new float[n + 1], xr = new float[n], xt = new float[n], step = new float[n];
            double[] c = new double[n];
            Clamp(x, lo, hi);
            for (int j = 0; j < n; j++) step[j] = StartStep(x[j]);
            Build(p, v, f, x, step, lo, hi);
            double tol = System.Math.Max(Tol, 4 * Eps), fScale = float.IsInfinity(f[0]) ? 1 : System.Math.Abs(f[0]), fRestart = double.PositiveInfinity;
            StopReason = TOptStopReason.orNone;
            while (true)
            {
                Array.Sort(f, v);
                if (iter > 0) Log(Verbose, iter, f[0]);
                if (SimplexConverged(v, f, tol, fScale))
                {
                    // Clamping can flatten the simplex onto a bound: then it is built anew there (the flat
                    // parameters get 5 % of Max(|x|, 1), the others 10 times their spread) while that still lowers F.
                    bool flat = false;
                    for (int j = 0; j < n && lo != null && f[0] < fRestart; j++)
                    {
                        double s = 0;
                        for (int i = 1; i <= n; i++) s = System.Math.Max(s, System.Math.Abs((double)v[i][j] - v[0][j]));
                        bool atBound = s == 0 && (v[0][j] == lo[j] || v[0][j] == hi[j]);
                        flat |= atBound;
                        step[j] = s > 0 ? (float)(10 * s) : atBound ? 0.05f * System.Math.Max(System.Math.Abs(v[0][j]), 1) : StartStep(v[0][j]);
                    }
                    if (!flat)
                    {
                        StopReason = TOptStopReason.orTolerance;
                        break;
                    }
                    fRestart = f[0];
                    Build(p, v, f, (float[])v[0].Clone(), step, lo, hi);
                    continue;
                }
                if (iter >= MaxIter)
                {
                    StopReason = TOptStopReason.orTooManyIterations;
                    break;
                }
                iter++;
                for (int j = 0; j < n; j++)
                {
                    double s = 0;
                    for (int i = 0; i < n; i++) s += v[i][j];
                    c[j] = s / n;
                }
                Move(c, v[n], 1, xr, lo, hi);
                float fr = p.F(xr), ft;
                if (fr < f[0])
                {
                    Move(c, v[n], 2, xt, lo, hi);
                    ft = p.F(xt);
                    if (ft < fr) Replace(v, f, xt, ft);
                    else Replace(v, f, xr, fr);
                }
                else if (fr < f[n - 1]) Replace(v, f, xr, fr);
                else
                {
                    // Contraction outside (reflected point better than the worst) or inside, else shrink to the best.
                    bool outside = fr < f[n];
                    Move(c, v[n], outside ? 0.5 : -0.5, xt, lo, hi);
                    ft = p.F(xt);
                    if (outside ? ft <= fr : ft < f[n]) Replace(v, f, xt, ft);
                    else
                        for (int i = 1; i <= n; i++)
                        {
                            for (int j = 0; j < n; j++) v[i][j] = (float)(v[0][j] + 0.5 * ((double)v[i][j] - v[0][j]));
                            f[i] = p.F(v[i]);
                        }
                }
            }
            Array.Copy(v[0], x, n);
            FMin = p.At(x);
            return iter;
        }

        /// <summary>Start step of a parameter: 5 % of it, or 0.00025 when it is zero.</summary>
        private static float StartStep(float x)
        {
            return x != 0 ? 0.05f * System.Math.Abs(x) : 0.00025f;
        }

        /// <summary>Simplex of x and, per parameter, x moved by its step (backwards at an upper bound).</summary>
        private static void Build(Problem p, float[][] v, float[] f, float[] x, float[] step, float[] lo, float[] hi)
        {
            int n = x.Length;
            for (int i = 0; i <= n; i++)
            {
                v[i] = (float[])x.Clone();
                if (i > 0)
                {
                    int j = i - 1;
                    v[i][j] = hi != null && x[j] + step[j] > hi[j] ? x[j] - step[j] : x[j] + step[j];
                    Clamp(v[i], lo, hi);
                }
                f[i] = p.F(v[i]);
            }
        }

        private static void Replace(float[][] v, float[] f, float[] x, float fx)
        {
            int n = f.Length - 1;
            Array.Copy(x, v[n], x.Length);
            f[n] = fx;
        }

        /// <summary>
        /// True when the simplex spread is small in every parameter (relative Tol, absolute Tol^2 near
        /// zero) and in the function (relative Tol, absolute Tol^2 times the start value), or when the
        /// vertices are a few float steps apart.
        /// </summary>
        private static bool SimplexConverged(float[][] v, float[] f, double tol, double fScale)
        {
            int n = f.Length - 1;
            bool xSmall = true, stalled = true;
            for (int j = 0; j < n; j++)
            {
                double s = 0, a = System.Math.Abs(v[0][j]);
                for (int i = 1; i <= n; i++) s = System.Math.Max(s, System.Math.Abs((double)v[i][j] - v[0][j]));
                if (s > tol * a + tol * tol) xSmall = false;
                if (s > 8 * Eps * a) stalled = false;
            }
            double df = (double)f[n] - f[0];
            bool fSmall = df <= tol * 0.5 * (System.Math.Abs((double)f[0]) + System.Math.Abs((double)f[n])) + tol * tol * fScale;
            return stalled || xSmall && fSmall;
        }

        /// <summary>
        /// Levenberg-Marquardt minimization: GradHess gives the gradient and (approximate) Hessian H, each
        /// step solves (H + Lambda * diag(H)) * d = -Grad, and Lambda shrinks 10 times after a step that
        /// lowers the function (or, where it is flat to float rounding, the gradient norm) and grows 10 times
        /// otherwise. Grad and H may share any factor of either sign (a log-likelihood's gradient and Hessian
        /// serve for minimizing -2 ln L). POpt (if not null) receives the inverse of H at the minimum, NaN
        /// when H is singular.
        /// </summary>
        public static int Marquardt(TRealFunction ObjFun, TGradHess GradHess, ref float[] Pars, float[] Consts, object[] OConsts, ref float FMin, TMtx POpt, ref TOptStopReason StopReason, int MaxIter, float Tol, float GradTol, float Lambda0, TStrings Verbose)
        {
            Problem p = new Problem("Marquardt", ObjFun, Pars, Consts, OConsts);
            int n = p.N, iter = 0;
            float[] x = Pars, xt = new float[n];
            double[] g = new double[n], gt = new double[n];
            double[,] H = new double[n, n], Ht = new double[n, n], A = new double[n, n];
            double tol = System.Math.Max(Tol, 4 * Eps), lambda = Lambda0;
            float f = p.F(x);
            p.GradHess(GradHess, x, g, H);
            StopReason = TOptStopReason.orNone;
            while (true)
            {
                if (Norm(g) <= GradTol)
                {
                    StopReason = TOptStopReason.orSmallGradient;
                    break;
                }
                if (iter >= MaxIter)
                {
                    StopReason = TOptStopReason.orTooManyIterations;
                    break;
                }
                iter++;
                // Damping scales the diagonal, so it works for a Hessian of either sign (for example of a log-likelihood).
                double trace = 0, dMax = 0;
                for (int i = 0; i < n; i++)
                {
                    trace += H[i, i];
                    dMax = System.Math.Max(dMax, System.Math.Abs(H[i, i]));
                }
                if (dMax == 0) dMax = 1;
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++) A[i, j] = H[i, j];
                    A[i, i] += lambda * (trace < 0 ? -1 : 1) * System.Math.Max(System.Math.Abs(H[i, i]), 1e-6 * dMax);
                }
                bool ok = Invert(A);
                float ft = float.PositiveInfinity;
                if (ok)
                {
                    for (int i = 0; i < n; i++)
                    {
                        double d = 0;
                        for (int j = 0; j < n; j++) d += A[i, j] * g[j];
                        xt[i] = (float)(x[i] - d);
                    }
                    ft = p.F(xt);
                }
                // A step is taken when it lowers F, or, where F is flat to float rounding, when it lowers the gradient norm.
                bool accept = ok && ft <= f + 4 * Eps * System.Math.Abs(f);
                if (accept)
                {
                    p.GradHess(GradHess, xt, gt, Ht);
                    accept = ft < f || Norm(gt) < Norm(g);
                }
                if (accept)
                {
                    bool small = Small(f, ft, x, xt, tol);
                    Array.Copy(xt, x, n);
                    Array.Copy(gt, g, n);
                    Array.Copy(Ht, H, n * n);
                    f = ft;
                    lambda *= 0.1;
                    Log(Verbose, iter, f);
                    if (small)
                    {
                        StopReason = TOptStopReason.orTolerance;
                        break;
                    }
                }
                else
                {
                    Log(Verbose, iter, f);
                    // A rejected step that is already negligible: no lower point can be found.
                    if (ok && XSmall(x, xt, tol) || lambda > 1e20)
                    {
                        StopReason = TOptStopReason.orTolerance;
                        break;
                    }
                    lambda = lambda > 0 ? lambda * 10 : 1e-3;
                }
            }
            FMin = p.At(x);
            if (POpt != null)
            {
                bool ok = Invert(H);
                POpt.Size(n, n, false);
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++) POpt.Values[i, j] = ok ? (float)H[i, j] : Math387.NAN;
            }
            return iter;
        }

        /// <summary>
        /// Quasi-Newton minimization with the BFGS update of the inverse Hessian, or the DFP update when DFP
        /// is true. The line search ends at the strong Wolfe conditions with c2 = 0.01 (nearly exact), or with
        /// SoftSearch c2 = 0.9 (0.1 for DFP, which needs a closer search). POpt (if not null) receives the
        /// final inverse Hessian approximation.
        /// </summary>
        public static int BFGS(TRealFunction ObjFun, TGrad GradFun, ref float[] Pars, float[] Consts, object[] OConsts, ref float FMin, TMtx POpt, ref TOptStopReason StopReason, bool DFP, bool SoftSearch, int MaxIter, float Tol, float GradTol, TStrings Verbose)
        {
            Problem p = new Problem("BFGS", ObjFun, Pars, Consts, OConsts);
            int n = p.N, iter = 0;
            float[] x = Pars, xn = new float[n];
            double[] g = new double[n], gn = new double[n], d = new double[n], s = new double[n], y = new double[n], hy = new double[n];
            double[,] B = new double[n, n];
            double tol = System.Math.Max(Tol, 4 * Eps);
            bool fresh = true;
            SetEye(B, 1);
            float f = p.F(x);
            p.Gradient(GradFun, x, g);
            StopReason = TOptStopReason.orNone;
            while (true)
            {
                if (Norm(g) <= GradTol)
                {
                    StopReason = TOptStopReason.orSmallGradient;
                    break;
                }
                if (iter >= MaxIter)
                {
                    StopReason = TOptStopReason.orTooManyIterations;
                    break;
                }
                iter++;
                MulVec(B, g, d, -1);
                double slope = Dot(g, d), a = 0;
                bool haveGrad = false;
                if (slope < 0) a = LineSearch(p, GradFun, x, d, xn, gn, f, slope, fresh ? FirstStep(x, d) : 1, SoftSearch ? (DFP ? 0.1 : 0.9) : 0.01, out haveGrad);
                if (a == 0 && !fresh)
                {
                    // The quasi-Newton direction failed: the steepest descent is tried, and on success B starts anew.
                    for (int i = 0; i < n; i++) d[i] = -g[i];
                    slope = Dot(g, d);
                    a = LineSearch(p, GradFun, x, d, xn, gn, f, slope, FirstStep(x, d), SoftSearch ? (DFP ? 0.1 : 0.9) : 0.01, out haveGrad);
                    if (a != 0)
                    {
                        SetEye(B, 1);
                        fresh = true;
                    }
                }
                if (a == 0)
                {
                    Log(Verbose, iter, f);
                    StopReason = TOptStopReason.orTolerance;
                    break;
                }
                float fn = p.At(xn);
                if (!haveGrad) p.Gradient(GradFun, xn, gn);
                for (int i = 0; i < n; i++)
                {
                    s[i] = (double)xn[i] - x[i];
                    y[i] = gn[i] - g[i];
                }
                double sy = Dot(s, y);
                if (sy > 1e-12 * Norm(s) * Norm(y))
                {
                    // The first update starts from the identity scaled by s'y / y'y.
                    if (fresh) SetEye(B, sy / Dot(y, y));
                    fresh = false;
                    MulVec(B, y, hy, 1);
                    double yhy = Dot(y, hy);
                    for (int i = 0; i < n; i++)
                        for (int j = 0; j < n; j++)
                            B[i, j] += DFP ? s[i] * s[j] / sy - hy[i] * hy[j] / yhy
                                           : (sy + yhy) * s[i] * s[j] / (sy * sy) - (hy[i] * s[j] + s[i] * hy[j]) / sy;
                }
                bool small = Small(f, fn, x, xn, tol);
                Array.Copy(xn, x, n);
                Array.Copy(gn, g, n);
                f = fn;
                Log(Verbose, iter, f);
                if (small)
                {
                    StopReason = TOptStopReason.orTolerance;
                    break;
                }
            }
            FMin = p.At(x);
            if (POpt != null)
            {
                POpt.Size(n, n, false);
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++) POpt.Values[i, j] = (float)B[i, j];
            }
            return iter;
        }

        /// <summary>
        /// Nonlinear conjugate gradient minimization: Fletcher-Reeves when FletcherReeves is true, else
        /// Polak-Ribiere (negative beta is reset to 0), restarted along the gradient every Pars.Length
        /// iterations. The line search ends at the strong Wolfe conditions with c2 = 0.01 (nearly exact), or
        /// with SoftSearch c2 = 0.1.
        /// </summary>
        public static int ConjGrad(TRealFunction ObjFun, TGrad GradFun, ref float[] Pars, float[] Consts, object[] OConsts, ref float FMin, ref TOptStopReason StopReason, bool FletcherReeves, bool SoftSearch, int MaxIter, float Tol, float GradTol, TStrings Verbose)
        {
            Problem p = new Problem("ConjGrad", ObjFun, Pars, Consts, OConsts);
            int n = p.N, iter = 0, sinceRestart = 0;
            float[] x = Pars, xn = new float[n];
            double[] g = new double[n], gn = new double[n], d = new double[n];
            double tol = System.Math.Max(Tol, 4 * Eps), aPrev = 0, slopePrev = 0;
            float f = p.F(x);
            p.Gradient(GradFun, x, g);
            for (int i = 0; i < n; i++) d[i] = -g[i];
            StopReason = TOptStopReason.orNone;
            while (true)
            {
                if (Norm(g) <= GradTol)
                {
                    StopReason = TOptStopReason.orSmallGradient;
                    break;
                }
                if (iter >= MaxIter)
                {
                    StopReason = TOptStopReason.orTooManyIterations;
                    break;
                }
                iter++;
                double slope = Dot(g, d), a = 0;
                bool steepest = sinceRestart == 0, haveGrad = false;
                // The first trial step repeats the previous step's first-order decrease.
                if (slope < 0) a = LineSearch(p, GradFun, x, d, xn, gn, f, slope, aPrev > 0 ? aPrev * slopePrev / slope : FirstStep(x, d), SoftSearch ? 0.1 : 0.01, out haveGrad);
                if (a == 0 && !steepest)
                {
                    for (int i = 0; i < n; i++) d[i] = -g[i];
                    slope = Dot(g, d);
                    sinceRestart = 0;
                    a = LineSearch(p, GradFun, x, d, xn, gn, f, slope, FirstStep(x, d), SoftSearch ? 0.1 : 0.01, out haveGrad);
                }
                if (a == 0)
                {
                    Log(Verbose, iter, f);
                    StopReason = TOptStopReason.orTolerance;
                    break;
                }
                float fn = p.At(xn);
                if (!haveGrad) p.Gradient(GradFun, xn, gn);
                double gg = Dot(g, g), gngn = Dot(gn, gn);
                double beta = FletcherReeves ? gngn / gg : System.Math.Max(0, (gngn - Dot(gn, g)) / gg);
                if (++sinceRestart >= n || double.IsNaN(beta) || double.IsInfinity(beta)) beta = 0;
                if (beta == 0) sinceRestart = 0;
                for (int i = 0; i < n; i++) d[i] = -gn[i] + beta * d[i];
                aPrev = a;
                slopePrev = slope;
                bool small = Small(f, fn, x, xn, tol);
                Array.Copy(xn, x, n);
                Array.Copy(gn, g, n);
                f = fn;
                Log(Verbose, iter, f);
                if (small)
                {
                    StopReason = TOptStopReason.orTolerance;
                    break;
                }
            }
            FMin = p.At(x);
            return iter;
        }

        /// <summary>
        /// Line search along d from x (value f0, directional derivative slope &lt; 0), first trying step a0 and
        /// doubling it until the minimum is bracketed, then narrowing the bracket by secant steps on the
        /// directional derivative. A step is taken when it satisfies the strong Wolfe conditions: F lowered by
        /// 1e-4 * step * slope (or not raised beyond float rounding, where F is too flat to tell) and |slope
        /// there| &lt;= c2 * |slope|. Returns the step, or 0 when none was found; xn receives x + step * d, and gn
        /// the gradient there when haveGrad is true.
        /// </summary>
        private static double LineSearch(Problem p, TGrad GradFun, float[] x, double[] d, float[] xn, double[] gn, float f0, double slope, double a0, double c2, out bool haveGrad)
        {
            int n = x.Length;
            bool moved = false, bracket = false;
            double eps = 4 * Eps * System.Math.Abs(f0), lo = 0, flo = f0, dlo = slope, hi = 0, fhi = 0, dhi = 0;
            double a = a0 > 0 && !double.IsInfinity(a0) ? a0 : 1;
            haveGrad = false;
            for (int k = 0; k < 40; k++)
            {
                if (bracket)
                {
                    double w = hi - lo, q = fhi - flo - dlo * w;
                    if (w <= 1e-7 * hi) break;
                    if (!double.IsNaN(dhi) && dhi > dlo) a = lo - dlo * w / (dhi - dlo);
                    else a = !double.IsInfinity(fhi) && q > 0 ? lo - dlo * w * w / (2 * q) : lo + 0.5 * w;
                    a = System.Math.Min(System.Math.Max(a, lo + 0.1 * w), hi - 0.1 * w);
                }
                moved = false;
                for (int i = 0; i < n; i++)
                {
                    xn[i] = (float)(x[i] + a * d[i]);
                    if (xn[i] != x[i]) moved = true;
                }
                if (!moved) break;
                double fa = p.F(xn), da = double.NaN;
                if ((fa <= f0 + 1e-4 * a * slope || fa <= f0 + eps) && fa <= flo + eps)
                {
                    p.Gradient(GradFun, xn, gn);
                    da = Dot(gn, d);
                    if (System.Math.Abs(da) <= -c2 * slope)
                    {
                        haveGrad = true;
                        return a;
                    }
                    if (da < 0)
                    {
                        lo = a;
                        flo = fa;
                        dlo = da;
                        if (!bracket) a *= 2;
                        continue;
                    }
                }
                hi = a;
                fhi = fa;
                dhi = da;
                bracket = true;
            }
            if (lo == 0) return 0;
            for (int i = 0; i < n; i++) xn[i] = (float)(x[i] + lo * d[i]);
            return lo;
        }

        /// <summary>First trial step along d: at most 1, and at most a step as long as Max(|x|, 1).</summary>
        private static double FirstStep(float[] x, double[] d)
        {
            double nx = 0;
            for (int i = 0; i < x.Length; i++) nx += (double)x[i] * x[i];
            return System.Math.Min(1, System.Math.Max(System.Math.Sqrt(nx), 1) / Norm(d));
        }

        /// <summary>True when the relative change of the function and of every parameter is at most tol.</summary>
        private static bool Small(float f0, float f1, float[] x0, float[] x1, double tol)
        {
            return 2 * System.Math.Abs((double)f0 - f1) <= tol * (System.Math.Abs((double)f0) + System.Math.Abs((double)f1)) && XSmall(x0, x1, tol);
        }

        private static bool XSmall(float[] x0, float[] x1, double tol)
        {
            for (int i = 0; i < x0.Length; i++)
                if (System.Math.Abs((double)x1[i] - x0[i]) > tol * System.Math.Max(System.Math.Abs(x0[i]), System.Math.Abs(x1[i])) + tol * tol) return false;
            return true;
        }

        private static double Dot(double[] a, double[] b)
        {
            double s = 0;
            for (int i = 0; i < a.Length; i++) s += a[i] * b[i];
            return s;
        }

        private static double Norm(double[] a) { return System.Math.Sqrt(Dot(a, a)); }

        private static void SetEye(double[,] a, double v)
        {
            int n = a.GetLength(0);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) a[i, j] = i == j ? v : 0;
        }

        /// <summary>r = s * A * v.</summary>
        private static void MulVec(double[,] a, double[] v, double[] r, double s)
        {
            for (int i = 0; i < r.Length; i++)
            {
                double t = 0;
                for (int j = 0; j < v.Length; j++) t += a[i, j] * v[j];
                r[i] = s * t;
            }
        }

        /// <summary>Inverts a in place (Gauss-Jordan with partial pivoting); false when a is singular.</summary>
        private static bool Invert(double[,] a)
        {
            int n = a.GetLength(0);
            double[,] m = new double[n, 2 * n];
            double big = 0;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    m[i, j] = a[i, j];
                    big = System.Math.Max(big, System.Math.Abs(a[i, j]));
                }
                m[i, n + i] = 1;
            }
            for (int c = 0; c < n; c++)
            {
                int r = c;
                for (int k = c + 1; k < n; k++)
                    if (System.Math.Abs(m[k, c]) > System.Math.Abs(m[r, c])) r = k;
                if (!(System.Math.Abs(m[r, c]) > 1e-13 * big)) return false;
                for (int j = 0; j < 2 * n; j++)
                {
                    double t = m[r, j];
                    m[r, j] = m[c, j];
                    m[c, j] = t;
                }
                double piv = m[c, c];
                for (int j = 0; j < 2 * n; j++) m[c, j] /= piv;
                for (int k = 0; k < n; k++)
                {
                    double q = m[k, c];
                    if (k == c || q == 0) continue;
                    for (int j = 0; j < 2 * n; j++) m[k, j] -= q * m[c, j];
                }
            }
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) a[i, j] = m[i, n + j];
            return true;
        }

        private static void Log(TStrings Verbose, int Iter, float F)
        {
            Verbose?.Add("Iteration " + Iter.ToString(CultureInfo.InvariantCulture) + ": F = " + F.ToString(CultureInfo.InvariantCulture));
        }
    }
}
