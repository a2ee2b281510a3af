using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Dense linear algebra of real matrices: determinant, inverse, Cholesky, symmetric eigenvalues,
    /// SVD, QR and the LU, QR and SVD solvers. The work is done in double precision and the results
    /// are stored as float. In the solvers this matrix is the system matrix A and is left unchanged.
    /// </summary>
    public partial class TMtx
    {
        // ---- double precision copies ----

        /// <summary>op(this) as rows of doubles; Tran transposes.</summary>
        private double[][] ToRows(bool Tran)
        {
            int m = Tran ? FCols : FRows, n = Tran ? FRows : FCols;
            double[][] a = new double[m][];
            for (int i = 0; i < m; i++)
            {
                a[i] = new double[n];
                for (int j = 0; j < n; j++) a[i][j] = Tran ? FSData[FOffset + j * FCols + i] : FSData[FOffset + i * FCols + j];
            }
            return a;
        }

        /// <summary>Stores the m x n doubles of a (rows, or columns when ByCols) in Dst.</summary>
        private static void Store(TMtx Dst, double[][] a, int m, int n, bool ByCols)
        {
            if (Dst == null) return;
            Dst.Size(m, n, false);
            for (int i = 0; i < m; i++)
                for (int j = 0; j < n; j++) Dst.FSData[Dst.FOffset + i * n + j] = (float)(ByCols ? a[j][i] : a[i][j]);
        }

        private static void Store(TVec Dst, double[] x)
        {
            Dst.Size(x.Length, false);
            for (int i = 0; i < x.Length; i++) Dst.Values[i] = (float)x[i];
        }

        private static double[] ToArray(TMtxVec v, int Index, int Step, int n)
        {
            double[] r = new double[n];
            for (int i = 0; i < n; i++) r[i] = v.Values[Index + i * Step];
            return r;
        }

        private static double[][] NewRows(int m, int n)
        {
            double[][] a = new double[m][];
            for (int i = 0; i < m; i++) a[i] = new double[n];
            return a;
        }

        private void CheckSquare(string Name)
        {
            CheckReal(Name);
            if (FRows != FCols) Math387.ERaise(Name + ": the matrix must be square, it is " + FRows + " x " + FCols);
        }

        // ---- factorizations ----

        /// <summary>LU with partial pivoting in place (unit lower L below the diagonal, U on and above it); false for a zero pivot.</summary>
        private static bool LUDecomp(double[][] a, int[] piv, out double Det)
        {
            int n = a.Length;
            Det = 1;
            for (int k = 0; k < n; k++)
            {
                int p = k;
                for (int i = k + 1; i < n; i++) if (System.Math.Abs(a[i][k]) > System.Math.Abs(a[p][k])) p = i;
                piv[k] = p;
                if (p != k) { double[] t = a[p]; a[p] = a[k]; a[k] = t; Det = -Det; }
                Det *= a[k][k];
                if (a[k][k] == 0) return false;
                for (int i = k + 1; i < n; i++)
                {
                    double f = a[i][k] /= a[k][k];
                    if (f != 0) for (int j = k + 1; j < n; j++) a[i][j] -= f * a[k][j];
                }
            }
            return true;
        }

        /// <summary>Cholesky A = L*L' in place from the lower triangle of a; false unless A is positive definite.</summary>
        private static bool CholDecomp(double[][] a)
        {
            int n = a.Length;
            for (int j = 0; j < n; j++)
            {
                double d = a[j][j];
                for (int k = 0; k < j; k++) d -= a[j][k] * a[j][k];
                if (!(d > 0)) return false;
                a[j][j] = System.Math.Sqrt(d);
                for (int i = j + 1; i < n; i++)
                {
                    double s = a[i][j];
                    for (int k = 0; k < j; k++) s -= a[i][k] * a[j][k];
                    a[i][j] = s / a[j][j];
                }
                for (int k = j + 1; k < n; k++) a[j][k] = 0;
            }
            return true;
        }

        /// <summary>Solves T*x = b (or T'*x = b) in place for triangular T (Lower or upper), using the first n rows of b.</summary>
        private static void TriSolve(double[][] t, bool Lower, bool Tran, double[] b, int n)
        {
            bool fwd = Lower != Tran;
            for (int s = 0; s < n; s++)
            {
                int i = fwd ? s : n - 1 - s;
                double v = b[i];
                if (fwd) for (int k = 0; k < i; k++) v -= (Tran ? t[k][i] : t[i][k]) * b[k];
                else for (int k = i + 1; k < n; k++) v -= (Tran ? t[k][i] : t[i][k]) * b[k];
                b[i] = v / t[i][i];
            }
        }

        /// <summary>
        /// Factors op(this) by type and returns its solver (null when singular), the matrix it solves
        /// (for refinement) and the determinant.
        /// </summary>
        private Func<double[], double[]> Factor(TMtxType AType, TMtxOperation Op, string Name, out double[][] Eff, out double Det)
        {
            CheckSquare(Name);
            int n = FRows;
            bool tr = Op != TMtxOperation.opNone;
            double[][] a = ToRows(tr);
            Eff = a;
            Det = 1;
            if (AType == TMtxType.mtTriangle)
            {
                // The triangle of op(this): transposing swaps lower and upper.
                bool lower = (TriangleForm == TTriangleForm.tfLower) != tr;
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++) if (lower ? j > i : j < i) a[i][j] = 0;
                    if (TriangleUnit) a[i][i] = 1;
                    Det *= a[i][i];
                }
                if (Det == 0) return null;
                return b => { TriSolve(a, lower, false, b, n); return b; };
            }
            double[][] f = NewRows(n, n);
            for (int i = 0; i < n; i++) Array.Copy(a[i], f[i], n);
            if (AType == TMtxType.mtSymmetric && CholDecomp(f))
            {
                for (int i = 0; i < n; i++) Det *= f[i][i] * f[i][i];
                return b => { TriSolve(f, true, false, b, n); TriSolve(f, true, true, b, n); return b; };
            }
            if (AType == TMtxType.mtSymmetric) for (int i = 0; i < n; i++) Array.Copy(a[i], f[i], n);
            int[] piv = new int[n];
            if (!LUDecomp(f, piv, out Det)) return null;
            return b =>
            {
                for (int k = 0; k < n; k++) if (piv[k] != k) { double t = b[k]; b[k] = b[piv[k]]; b[piv[k]] = t; }
                for (int i = 0; i < n; i++) for (int k = 0; k < i; k++) b[i] -= f[i][k] * b[k];
                TriSolve(f, false, false, b, n);
                return b;
            };
        }

        /// <summary>Solves with Solve; with RefineSolution one step of iterative refinement against Eff follows.</summary>
        private double[] SolveOne(Func<double[], double[]> Solve, double[][] Eff, double[] b)
        {
            double[] x = Solve((double[])b.Clone());
            if (!RefineSolution) return x;
            double[] r = new double[b.Length];
            for (int i = 0; i < r.Length; i++)
            {
                double s = b[i];
                for (int j = 0; j < x.Length; j++) s -= Eff[i][j] * x[j];
                r[i] = s;
            }
            Solve(r);
            for (int i = 0; i < x.Length; i++) x[i] += r[i];
            return x;
        }

        /// <summary>
        /// Householder QR of the m x n (m &gt;= n) rows a in place: R above the diagonal, the reflectors
        /// on and below it. Returns the diagonal of R.
        /// </summary>
        private static double[] QRDecomp(double[][] a, int m, int n)
        {
            double[] rd = new double[n];
            for (int k = 0; k < n; k++)
            {
                double nrm = 0;
                for (int i = k; i < m; i++) nrm = Hypot(nrm, a[i][k]);
                if (nrm != 0)
                {
                    if (a[k][k] < 0) nrm = -nrm;
                    for (int i = k; i < m; i++) a[i][k] /= nrm;
                    a[k][k] += 1;
                    for (int j = k + 1; j < n; j++)
                    {
                        double s = 0;
                        for (int i = k; i < m; i++) s += a[i][k] * a[i][j];
                        s = -s / a[k][k];
                        for (int i = k; i < m; i++) a[i][j] += s * a[i][k];
                    }
                }
                rd[k] = -nrm;
            }
            return rd;
        }

        /// <summary>Applies Q (or Q' when Tran) of QRDecomp to the m-vector b in place.</summary>
        private static void ApplyQ(double[][] qr, int m, int n, double[] b, bool Tran)
        {
            for (int s = 0; s < n; s++)
            {
                int k = Tran ? s : n - 1 - s;
                if (qr[k][k] == 0) continue;
                double t = 0;
                for (int i = k; i < m; i++) t += qr[i][k] * b[i];
                t = -t / qr[k][k];
                for (int i = k; i < m; i++) b[i] += t * qr[i][k];
            }
        }

        /// <summary>The first QCols columns of Q of QRDecomp, as columns.</summary>
        private static double[][] FormQ(double[][] qr, int m, int n, int QCols)
        {
            double[][] q = NewRows(QCols, m);
            for (int j = 0; j < QCols; j++) { q[j][j] = 1; ApplyQ(qr, m, n, q[j], false); }
            return q;
        }

        /// <summary>The RRows x n upper triangular R of QRDecomp.</summary>
        private static double[][] FormR(double[][] qr, double[] rd, int RRows, int n)
        {
            double[][] r = NewRows(RRows, n);
            for (int i = 0; i < System.Math.Min(RRows, n); i++)
            {
                r[i][i] = rd[i];
                for (int j = i + 1; j < n; j++) r[i][j] = qr[i][j];
            }
            return r;
        }

        private static double Hypot(double a, double b)
        {
            a = System.Math.Abs(a);
            b = System.Math.Abs(b);
            if (a < b) { double t = a; a = b; b = t; }
            if (a == 0) return 0;
            b /= a;
            return a * System.Math.Sqrt(1 + b * b);
        }

        /// <summary>
        /// SVD of the m x n (m &gt;= n) matrix given by its columns c (overwritten), by one-sided Jacobi:
        /// returns the singular values descending, U the m x UCols and V the n x n singular vectors as columns.
        /// </summary>
        private static double[] JacobiSVD(double[][] c, int m, int n, int UCols, out double[][] U, out double[][] V)
        {
            V = NewRows(n, n);
            for (int j = 0; j < n; j++) V[j][j] = 1;
            for (int sweep = 0; sweep < 80; sweep++)
            {
                bool rotated = false;
                for (int p = 0; p < n - 1; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        double[] cp = c[p], cq = c[q];
                        double al = 0, be = 0, ga = 0;
                        for (int i = 0; i < m; i++) { al += cp[i] * cp[i]; be += cq[i] * cq[i]; ga += cp[i] * cq[i]; }
                        if (ga == 0 || System.Math.Abs(ga) <= 1e-15 * System.Math.Sqrt(al) * System.Math.Sqrt(be)) continue;
                        rotated = true;
                        double z = (be - al) / (2 * ga);
                        double t = (z >= 0 ? 1 : -1) / (System.Math.Abs(z) + Hypot(1, z));
                        double cs = 1 / System.Math.Sqrt(1 + t * t), sn = cs * t;
                        for (int i = 0; i < m; i++) { double x = cp[i], y = cq[i]; cp[i] = cs * x - sn * y; cq[i] = sn * x + cs * y; }
                        double[] vp = V[p], vq = V[q];
                        for (int i = 0; i < n; i++) { double x = vp[i], y = vq[i]; vp[i] = cs * x - sn * y; vq[i] = sn * x + cs * y; }
                    }
                if (!rotated) break;
            }
            double[] s = new double[n];
            int[] ord = new int[n];
            for (int j = 0; j < n; j++)
            {
                double ss = 0;
                for (int i = 0; i < m; i++) ss += c[j][i] * c[j][i];
                s[j] = System.Math.Sqrt(ss);
                ord[j] = j;
            }
            Array.Sort(ord, (x, y) => s[y].CompareTo(s[x]) != 0 ? s[y].CompareTo(s[x]) : x.CompareTo(y));
            double[] sv = new double[n];
            double[][] vs = new double[n][];
            U = new double[UCols][];
            int known = 0;
            for (int j = 0; j < n; j++)
            {
                sv[j] = s[ord[j]];
                vs[j] = V[ord[j]];
                if (sv[j] > 0)
                {
                    U[j] = c[ord[j]];
                    for (int i = 0; i < m; i++) U[j][i] /= sv[j];
                    known++;
                }
            }
            V = vs;
            if (known < UCols)
            {
                // Columns for zero singular values and the full-size extra columns complete the
                // basis: the trailing columns of the full Q of the QR of the known columns.
                double[][] kn = NewRows(m, known);
                for (int i = 0; i < m; i++) for (int j = 0; j < known; j++) kn[i][j] = U[j][i];
                QRDecomp(kn, m, known);
                double[][] q = FormQ(kn, m, known, m);
                int next = known;
                for (int j = 0; j < UCols; j++) if (U[j] == null) U[j] = q[next++];
            }
            return sv;
        }

        /// <summary>SVD of this for any shape: U m x (Economy ? k : m), V n x (Economy ? k : n), as columns; k = min(m, n).</summary>
        private double[] SVDCore(bool Economy, out double[][] U, out double[][] V)
        {
            CheckReal("SVD");
            int m = FRows, n = FCols;
            if (m >= n) return JacobiSVD(ToRows(true), m, n, Economy ? n : m, out U, out V);
            // A' = U1*S*V1' gives A = V1*S*U1'.
            return JacobiSVD(ToRows(false), n, m, Economy ? m : n, out V, out U);
        }

        // ---- public members ----

        /// <summary>Determinant (by LU; mtSymmetric tries Cholesky first; mtTriangle is the product of the diagonal).</summary>
        public float Determinant(TMtxType MtxType)
        {
            double[][] eff;
            double det;
            Factor(MtxType, TMtxOperation.opNone, "Determinant", out eff, out det);
            return (float)det;
        }

        /// <summary>Replaces the matrix with its inverse.</summary>
        public new TMtx Inv()
        {
            return Inv(TMtxType.mtGeneral);
        }

        /// <summary>Replaces the matrix with its inverse; mtSymmetric uses Cholesky when the matrix is positive definite, mtTriangle the TriangleForm triangle.</summary>
        public TMtx Inv(TMtxType MtxType)
        {
            double[][] eff;
            double det;
            Func<double[], double[]> solve = Factor(MtxType, TMtxOperation.opNone, "Inv", out eff, out det);
            if (solve == null) Math387.ERaise("Inv: the matrix is singular");
            int n = FRows;
            double[][] x = new double[n][];
            for (int j = 0; j < n; j++) { double[] e = new double[n]; e[j] = 1; x[j] = SolveOne(solve, eff, e); }
            if (MtxType == TMtxType.mtSymmetric)
                for (int i = 0; i < n; i++) for (int j = 0; j < i; j++) x[i][j] = x[j][i] = 0.5 * (x[i][j] + x[j][i]);
            Store(this, x, n, n, true);
            return this;
        }

        /// <summary>
        /// Cholesky factorization A = L*L' of a symmetric positive definite matrix, read from the
        /// TriangleForm triangle. L is left in the lower triangle and L' in the upper one, so either
        /// triangle is the factor (A = U'*U with U = L'). False, with the matrix unchanged, unless positive definite.
        /// </summary>
        public bool Cholesky()
        {
            CheckSquare("Cholesky");
            int n = FRows;
            double[][] a = ToRows(TriangleForm == TTriangleForm.tfUpper);
            if (!CholDecomp(a)) return false;
            for (int i = 0; i < n; i++) for (int j = i + 1; j < n; j++) a[i][j] = a[j][i];
            Store(this, a, n, n, false);
            return true;
        }

        /// <summary>
        /// Eigenvalues (ascending, real) and eigenvectors (the columns of Vectors, orthonormal) of a
        /// symmetric matrix, by Householder tridiagonalization and the QL method.
        /// </summary>
        public TMtx Eig(TMtx Vectors, TVec Values)
        {
            CheckSquare("Eig");
            int n = FRows;
            double[][] v = ToRows(false);
            double amax = 0;
            for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) amax = System.Math.Max(amax, System.Math.Abs(v[i][j]));
            for (int i = 0; i < n; i++)
                for (int j = 0; j < i; j++)
                    if (System.Math.Abs(v[i][j] - v[j][i]) > 1e-5 * amax)
                        Math387.ERaise("Eig: only symmetric matrices are supported");
            double[] d = new double[n], e = new double[n];
            if (n > 0) { Tridiagonalize(v, d, e); TridiagonalQL(v, d, e); }
            Store(Vectors, v, n, n, false);
            Store(Values, d);
            return this;
        }

        /// <summary>Householder reduction of the symmetric v to tridiagonal form (d diagonal, e subdiagonal); v becomes the transformation.</summary>
        private static void Tridiagonalize(double[][] V, double[] d, double[] e)
        {
            int n = d.Length;
            for (int j = 0; j < n; j++) d[j] = V[n - 1][j];
            for (int i = n - 1; i > 0; i--)
            {
                double scale = 0, h = 0;
                for (int k = 0; k < i; k++) scale += System.Math.Abs(d[k]);
                if (scale == 0)
                {
                    e[i] = d[i - 1];
                    for (int j = 0; j < i; j++) { d[j] = V[i - 1][j]; V[i][j] = 0; V[j][i] = 0; }
                }
                else
                {
                    for (int k = 0; k < i; k++) { d[k] /= scale; h += d[k] * d[k]; }
                    double f = d[i - 1], g = System.Math.Sqrt(h);
                    if (f > 0) g = -g;
                    e[i] = scale * g;
                    h -= f * g;
                    d[i - 1] = f - g;
                    for (int j = 0; j < i; j++) e[j] = 0;
                    for (int j = 0; j < i; j++)
                    {
                        f = d[j];
                        V[j][i] = f;
                        g = e[j] + V[j][j] * f;
                        for (int k = j + 1; k <= i - 1; k++) { g += V[k][j] * d[k]; e[k] += V[k][j] * f; }
                        e[j] = g;
                    }
                    f = 0;
                    for (int j = 0; j < i; j++) { e[j] /= h; f += e[j] * d[j]; }
                    double hh = f / (h + h);
                    for (int j = 0; j < i; j++) e[j] -= hh * d[j];
                    for (int j = 0; j < i; j++)
                    {
                        f = d[j];
                        g = e[j];
                        for (int k = j; k <= i - 1; k++) V[k][j] -= f * e[k] + g * d[k];
                        d[j] = V[i - 1][j];
                        V[i][j] = 0;
                    }
                }
                d[i] = h;
            }
            for (int i = 0; i < n - 1; i++)
            {
                V[n - 1][i] = V[i][i];
                V[i][i] = 1;
                double h = d[i + 1];
                if (h != 0)
                {
                    for (int k = 0; k <= i; k++) d[k] = V[k][i + 1] / h;
                    for (int j = 0; j <= i; j++)
                    {
                        double g = 0;
                        for (int k = 0; k <= i; k++) g += V[k][i + 1] * V[k][j];
                        for (int k = 0; k <= i; k++) V[k][j] -= g * d[k];
                    }
                }
                for (int k = 0; k <= i; k++) V[k][i + 1] = 0;
            }
            for (int j = 0; j < n; j++) { d[j] = V[n - 1][j]; V[n - 1][j] = 0; }
            V[n - 1][n - 1] = 1;
            e[0] = 0;
        }

        /// <summary>Implicit QL iterations on the tridiagonal (d, e), accumulating into V; eigenvalues end ascending.</summary>
        private static void TridiagonalQL(double[][] V, double[] d, double[] e)
        {
            int n = d.Length;
            for (int i = 1; i < n; i++) e[i - 1] = e[i];
            e[n - 1] = 0;
            double f = 0, tst1 = 0, eps = System.Math.Pow(2, -52);
            for (int l = 0; l < n; l++)
            {
                tst1 = System.Math.Max(tst1, System.Math.Abs(d[l]) + System.Math.Abs(e[l]));
                int m = l;
                while (m < n - 1 && System.Math.Abs(e[m]) > eps * tst1) m++;
                if (m > l)
                {
                    int iter = 0;
                    do
                    {
                        if (++iter > 60) Math387.ERaise("Eig: no convergence");
                        double g = d[l], p = (d[l + 1] - g) / (2 * e[l]), r = Hypot(p, 1);
                        if (p < 0) r = -r;
                        d[l] = e[l] / (p + r);
                        d[l + 1] = e[l] * (p + r);
                        double dl1 = d[l + 1], h = g - d[l];
                        for (int i = l + 2; i < n; i++) d[i] -= h;
                        f += h;
                        p = d[m];
                        double c = 1, c2 = 1, c3 = 1, el1 = e[l + 1], s = 0, s2 = 0;
                        for (int i = m - 1; i >= l; i--)
                        {
                            c3 = c2; c2 = c; s2 = s;
                            g = c * e[i];
                            h = c * p;
                            r = Hypot(p, e[i]);
                            e[i + 1] = s * r;
                            s = e[i] / r;
                            c = p / r;
                            p = c * d[i] - s * g;
                            d[i + 1] = h + s * (c * g + s * d[i]);
                            for (int k = 0; k < n; k++)
                            {
                                h = V[k][i + 1];
                                V[k][i + 1] = s * V[k][i] + c * h;
                                V[k][i] = c * V[k][i] - s * h;
                            }
                        }
                        p = -s * s2 * c3 * el1 * e[l] / dl1;
                        e[l] = s * p;
                        d[l] = c * p;
                    } while (System.Math.Abs(e[l]) > eps * tst1);
                }
                d[l] += f;
                e[l] = 0;
            }
            // Selection sort ascending, moving the vector columns along.
            for (int i = 0; i < n - 1; i++)
            {
                int k = i;
                for (int j = i + 1; j < n; j++) if (d[j] < d[k]) k = j;
                if (k == i) continue;
                double t = d[k]; d[k] = d[i]; d[i] = t;
                for (int j = 0; j < n; j++) { t = V[j][i]; V[j][i] = V[j][k]; V[j][k] = t; }
            }
        }

        /// <summary>
        /// Singular value decomposition this = U*diag(S)*V' (V itself, not V'), singular values
        /// descending. With Economy U is m x k and V n x k, k = min(m, n); otherwise U is m x m and V n x n.
        /// </summary>
        public TMtx SVD(TMtx U, TVec S, TMtx V, bool Economy)
        {
            double[][] u, v;
            double[] s = SVDCore(Economy, out u, out v);
            Store(U, u, FRows, u.Length, true);
            Store(V, v, FCols, v.Length, true);
            Store(S, s);
            return this;
        }

        /// <summary>The min(Rows, Cols) singular values, descending.</summary>
        public TMtx SVD(TVec S)
        {
            double[][] u, v;
            Store(S, SVDCore(true, out u, out v));
            return this;
        }

        /// <summary>Least squares (minimum norm) solutions of this*X = B through the SVD; S receives the singular values.</summary>
        private double[][] SVDSolveCore(double[][] b, TVec S, float Tolerance)
        {
            double[][] u, v;
            double[] s = SVDCore(true, out u, out v);
            Store(S, s);
            int m = FRows, n = FCols, k = s.Length;
            double cut = k > 0 ? Tolerance * s[0] : 0;
            double[][] x = NewRows(b.Length, n);
            for (int c = 0; c < b.Length; c++)
                for (int j = 0; j < k; j++)
                {
                    // Singular values at or below Tolerance * the largest count as zero.
                    if (!(s[j] > cut)) continue;
                    double t = 0;
                    for (int i = 0; i < m; i++) t += u[j][i] * b[c][i];
                    t /= s[j];
                    for (int i = 0; i < n; i++) x[c][i] += t * v[j][i];
                }
            return x;
        }

        /// <summary>
        /// Least squares minimum norm solution X of this*X = B through the SVD; singular values at
        /// or below Tolerance times the largest are treated as zero. S receives the singular values.
        /// </summary>
        public TMtx SVDSolve(TVec B, TVec X, TVec S, float Tolerance)
        {
            CheckReal("SVDSolve");
            B.CheckReal("SVDSolve");
            if (B.Length != FRows) Math387.ERaise("SVDSolve: B.Length must equal Rows");
            Store(X, SVDSolveCore(new[] { ToArray(B, 0, 1, FRows) }, S, Tolerance)[0]);
            return this;
        }

        /// <summary>SVDSolve for every column of B; X gets Cols x B.Cols.</summary>
        public TMtx SVDSolve(TMtx B, TMtx X, TVec S, float Tolerance)
        {
            CheckReal("SVDSolve");
            B.CheckReal("SVDSolve");
            if (B.Rows != FRows) Math387.ERaise("SVDSolve: B.Rows must equal Rows");
            double[][] bc = B.ToRows(true);
            Store(X, SVDSolveCore(bc, S, Tolerance), FCols, bc.Length, true);
            return this;
        }

        /// <summary>
        /// QR (Rows &gt;= Cols: this = Q*R, R upper triangular, L emptied) or LQ (Rows &lt; Cols: this = L*Q, L lower
        /// triangular, R emptied) by Householder reflections; Q has orthonormal columns (QR) or rows (LQ).
        /// Minimized gives the economy sizes (Q m x n and R n x n, or L m x m and Q m x n), otherwise Q is square.
        /// </summary>
        public TMtx LQR(TMtx L, TMtx Q, TMtx R, bool Minimized)
        {
            CheckReal("LQR");
            bool wide = FRows < FCols;
            int m = wide ? FCols : FRows, n = wide ? FRows : FCols, k = Minimized ? n : m;
            double[][] a = ToRows(wide);
            double[] rd = QRDecomp(a, m, n);
            double[][] q = FormQ(a, m, n, k), r = FormR(a, rd, k, n);
            // For the LQ case the QR of this' gives this = R'*Q'.
            Store(Q, q, wide ? k : m, wide ? m : k, !wide);
            Store(wide ? L : R, r, wide ? n : k, wide ? k : n, wide);
            (wide ? R : L)?.Size(0, 0, false);
            return this;
        }

        /// <summary>
        /// Solves op(this)*X = B in the least squares sense by Householder QR (full column rank needed),
        /// or for a wide op(this) gives the minimum norm solution by LQ. R, when given, receives the
        /// triangular factor of op(this) (of op(this)' when wide).
        /// </summary>
        public TMtx LQRSolve(TVec B, TVec X, TMtx R, TMtxOperation Op)
        {
            CheckReal("LQRSolve");
            B.CheckReal("LQRSolve");
            bool tr = Op != TMtxOperation.opNone;
            int m = tr ? FCols : FRows, n = tr ? FRows : FCols;
            if (B.Length != m) Math387.ERaise("LQRSolve: B.Length must equal the rows of op(A): " + B.Length + " <> " + m);
            bool wide = m < n;
            int p = wide ? n : m, q = wide ? m : n;
            double[][] a = ToRows(tr != wide);
            double[] cn = new double[q];
            for (int j = 0; j < q; j++) for (int i = 0; i < p; i++) cn[j] = Hypot(cn[j], a[i][j]);
            double[] rd = QRDecomp(a, p, q);
            for (int j = 0; j < q; j++)
                if (!(System.Math.Abs(rd[j]) > 1e-13 * cn[j]))
                    Math387.ERaise("LQRSolve: the matrix does not have full rank");
            double[][] r = FormR(a, rd, q, q);
            if (R != null) Store(R, r, q, q, false);
            double[] b = ToArray(B, 0, 1, m), x = new double[n];
            if (!wide)
            {
                // min |A*x - b|: R*x = (Q'*b)[0..n-1].
                ApplyQ(a, p, q, b, true);
                TriSolve(r, false, false, b, q);
                Array.Copy(b, x, n);
            }
            else
            {
                // A' = Q*R, so A*x = R'*(Q'*x) = b: R'*z = b and x = Q*z.
                TriSolve(r, false, true, b, q);
                Array.Copy(b, x, m);
                ApplyQ(a, p, q, x, false);
            }
            Store(X, x);
            return this;
        }

        /// <summary>
        /// Solves op(this)*X = B for a square matrix: mtGeneral by LU with partial pivoting, mtSymmetric by
        /// Cholesky when positive definite (else LU), mtTriangle with the TriangleForm triangle
        /// (unit diagonal with TriangleUnit). RefineSolution adds one step of iterative refinement.
        /// </summary>
        public TMtx LUSolve(TVec B, TVec X, TMtxType MtxType, TMtxOperation Op)
        {
            B.CheckReal("LUSolve");
            double[][] eff;
            double det;
            Func<double[], double[]> solve = Factor(MtxType, Op, "LUSolve", out eff, out det);
            if (B.Length != FRows) Math387.ERaise("LUSolve: B.Length must equal Rows");
            if (solve == null) Math387.ERaise("LUSolve: the matrix is singular");
            Store(X, SolveOne(solve, eff, ToArray(B, 0, 1, FRows)));
            return this;
        }

        /// <summary>LUSolve for every column of B; X gets the size of B.</summary>
        public TMtx LUSolve(TMtx B, TMtx X, TMtxType MtxType, TMtxOperation Op)
        {
            B.CheckReal("LUSolve");
            double[][] eff;
            double det;
            Func<double[], double[]> solve = Factor(MtxType, Op, "LUSolve", out eff, out det);
            if (B.Rows != FRows) Math387.ERaise("LUSolve: B.Rows must equal Rows");
            if (solve == null) Math387.ERaise("LUSolve: the matrix is singular");
            double[][] bc = B.ToRows(true);
            for (int j = 0; j < bc.Length; j++) bc[j] = SolveOne(solve, eff, bc[j]);
            Store(X, bc, FRows, bc.Length, true);
            return this;
        }
    }
}
