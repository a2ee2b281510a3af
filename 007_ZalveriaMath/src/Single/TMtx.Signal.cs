using System;
using System.Collections.Generic;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    // Matrix members the signal-processing components (010) call: the factors of the matrix
    // product, blocks from and to vectors, eigenvalues of a general matrix, least squares with
    // several right-hand sides.
    public partial class TMtx
    {
        /// <summary>Factor of the product in Mul(A, B, ...): this = Alfa * A * B + Beta * this; reset to 1 after each product.</summary>
        public TCplx Alfa = new TCplx(1, 0);

        /// <summary>Factor of the old value in Mul(A, B, ...); reset to 0 after each product.</summary>
        public TCplx Beta;

        /// <summary>The real elements [row, col], get and set.</summary>
        public TFloatValues DefArray { get { return Values; } }

        /// <summary>Distance between the starts of two rows in the data array (the data are stored row by row).</summary>
        public int LeadingCols { get { return FCols; } }

        /// <summary>Position of element (Row, Col) in SData.</summary>
        public int SDataIndex(int Row, int Col) { return FOffset + Row * FCols + Col; }

        /// <summary>Position of element (Row, Col) in CData.</summary>
        public int CDataIndex(int Row, int Col) { return FOffset + Row * FCols + Col; }

        /// <summary>Frobenius norm: the square root of the sum of the squared magnitudes.</summary>
        public float NormFro()
        {
            double s = 0;
            for (int i = 0; i < FLength; i++)
            {
                TCplx c = ComplexAt(FOffset + i);
                s += (double)c.Re * c.Re + (double)c.Im * c.Im;
            }
            return (float)System.Math.Sqrt(s);
        }

        /// <summary>Squared magnitudes of Src, sized like Src.</summary>
        public TMtx PowerSpectrum(TMtx Src)
        {
            float[] r = new float[Src.FLength];
            for (int i = 0; i < r.Length; i++)
            {
                TCplx c = Src.ComplexAt(Src.FOffset + i);
                r[i] = (float)((double)c.Re * c.Re + (double)c.Im * c.Im);
            }
            Size(Src.Rows, Src.Cols, false);
            Array.Copy(r, 0, FSData, FOffset, r.Length);
            return this;
        }

        private void CheckBlock(int Row, int Col, int Rows, int Cols, string name)
        {
            if (Row < 0 || Col < 0 || Rows < 0 || Cols < 0 || Row + Rows > FRows || Col + Cols > FCols)
                Math387.ERaise(name + ": the block is out of range");
        }

        /// <summary>Len elements of Vec from VecIndex into row Row, from column Col on.</summary>
        public TMtx CopyVec(TVec Vec, int VecIndex, int Len, int Row, int Col)
        {
            CheckBlock(Row, Col, 1, Len, "CopyVec");
            Copy(Vec, VecIndex, Row * FCols + Col, Len);
            return this;
        }

        /// <summary>Len elements of Vec from VecIndex into row Row, from column Col on.</summary>
        public TMtx SetRow(TVec Vec, int VecIndex, int Row, int Col, int Len)
        {
            return CopyVec(Vec, VecIndex, Len, Row, Col);
        }

        /// <summary>Len elements of Vec from VecIndex into column Col, from row Row on.</summary>
        public TMtx SetCol(TVec Vec, int VecIndex, int Row, int Col, int Len)
        {
            CheckBlock(Row, Col, Len, 1, "SetCol");
            Vec.CheckRange(VecIndex, ref Len);
            if (Vec.Complex != FComplex) Math387.ERaise("SetCol: Complex properties do not match");
            for (int i = 0; i < Len; i++)
            {
                int d = ElementIndex(Row + i, Col), s = Vec.FOffset + VecIndex + i;
                if (FComplex) FCData[d] = Vec.FCData[s];
                else FSData[d] = Vec.FSData[s];
            }
            return this;
        }

        /// <summary>Sets the block of rows Row..ToRow and columns Col..ToCol (both ends included) to zero.</summary>
        public TMtx SetZero(int Row, int Col, int ToRow, int ToCol)
        {
            CheckBlock(Row, Col, ToRow - Row + 1, ToCol - Col + 1, "SetZero");
            for (int i = Row; i <= ToRow; i++) SetZero(i * FCols + Col, ToCol - Col + 1);
            return this;
        }

        /// <summary>
        /// Least squares (or minimum norm) solution of op(this) * X = B for every column of B, as
        /// LQRSolve(TVec, TVec, TMtx, TMtxOperation); X gets op(this).Cols rows and B.Cols columns.
        /// </summary>
        public TMtx LQRSolve(TMtx B, TMtx X, TMtx R, TMtxOperation Op)
        {
            int n = Op == TMtxOperation.opNone ? FCols : FRows;
            TVec b = new TVec(), x = new TVec();
            float[] r = new float[n * B.Cols];
            for (int j = 0; j < B.Cols; j++)
            {
                b.GetCol(B, j);
                LQRSolve(b, x, R, Op);
                for (int i = 0; i < n; i++) r[i * B.Cols + j] = x.Values[i];
            }
            X.Size(n, B.Cols, false);
            Array.Copy(r, 0, X.FSData, X.FOffset, r.Length);
            return this;
        }

        /// <summary>
        /// Eigenvalues only. mtSymmetric: the real eigenvalues ascending (as Eig(TMtx, TVec)).
        /// mtGeneral: the complex eigenvalues of a general real matrix (balancing, reduction to
        /// Hessenberg form and the shifted QR method), sorted by real part, then imaginary part.
        /// </summary>
        public TMtx Eig(TVec Values, TMtxType MtxType)
        {
            if (MtxType == TMtxType.mtSymmetric) return Eig(new TMtx(), Values);
            CheckReal("Eig");
            CheckSquare("Eig");
            int n = FRows;
            double[][] a = new double[n + 1][];
            for (int i = 0; i <= n; i++) a[i] = new double[n + 1];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) a[i + 1][j + 1] = FSData[ElementIndex(i, j)];
            double[] wr = new double[n + 1], wi = new double[n + 1];
            Balance(a, n);
            Hessenberg(a, n);
            HessenbergQR(a, n, wr, wi);
            List<TCplx> ev = new List<TCplx>();
            for (int i = 1; i <= n; i++) ev.Add(new TCplx((float)wr[i], (float)wi[i]));
            ev.Sort((p, q) => p.Re != q.Re ? p.Re.CompareTo(q.Re) : p.Im.CompareTo(q.Im));
            Values.SetCplx(ev.ToArray());
            return this;
        }

        // The three steps below work on a[1..n][1..n].

        /// <summary>Scales rows and columns by powers of 2 so that their norms are alike (the eigenvalues stay).</summary>
        private static void Balance(double[][] a, int n)
        {
            bool done = false;
            while (!done)
            {
                done = true;
                for (int i = 1; i <= n; i++)
                {
                    double r = 0, c = 0;
                    for (int j = 1; j <= n; j++)
                        if (j != i) { c += System.Math.Abs(a[j][i]); r += System.Math.Abs(a[i][j]); }
                    if (c == 0 || r == 0) continue;
                    double g = r / 2, f = 1, s = c + r;
                    while (c < g) { f *= 2; c *= 4; }
                    g = r * 2;
                    while (c > g) { f /= 2; c /= 4; }
                    if ((c + r) / f < 0.95 * s)
                    {
                        done = false;
                        for (int j = 1; j <= n; j++) a[i][j] /= f;
                        for (int j = 1; j <= n; j++) a[j][i] *= f;
                    }
                }
            }
        }

        /// <summary>Similarity reduction to upper Hessenberg form by elimination with pivoting.</summary>
        private static void Hessenberg(double[][] a, int n)
        {
            for (int m = 2; m < n; m++)
            {
                double x = 0;
                int p = m;
                for (int j = m; j <= n; j++)
                    if (System.Math.Abs(a[j][m - 1]) > System.Math.Abs(x)) { x = a[j][m - 1]; p = j; }
                if (p != m)
                {
                    for (int j = m - 1; j <= n; j++) { double t = a[p][j]; a[p][j] = a[m][j]; a[m][j] = t; }
                    for (int j = 1; j <= n; j++) { double t = a[j][p]; a[j][p] = a[j][m]; a[j][m] = t; }
                }
                if (x == 0) continue;
                for (int i = m + 1; i <= n; i++)
                {
                    double y = a[i][m - 1];
                    if (y == 0) continue;
                    y /= x;
                    a[i][m - 1] = 0;
                    for (int j = m; j <= n; j++) a[i][j] -= y * a[m][j];
                    for (int j = 1; j <= n; j++) a[j][m] += y * a[j][i];
                }
            }
        }

        /// <summary>Eigenvalues wr + i wi of an upper Hessenberg matrix by the Francis double-shift QR method.</summary>
        private static void HessenbergQR(double[][] a, int n, double[] wr, double[] wi)
        {
            double anorm = 0, t = 0, p = 0, q = 0, r = 0, s, w, x, y, z;
            for (int i = 1; i <= n; i++)
                for (int j = System.Math.Max(i - 1, 1); j <= n; j++) anorm += System.Math.Abs(a[i][j]);
            int nn = n;
            while (nn >= 1)
            {
                int its = 0, l;
                do
                {
                    for (l = nn; l >= 2; l--)
                    {
                        s = System.Math.Abs(a[l - 1][l - 1]) + System.Math.Abs(a[l][l]);
                        if (s == 0) s = anorm;
                        if (System.Math.Abs(a[l][l - 1]) + s == s) { a[l][l - 1] = 0; break; }
                    }
                    x = a[nn][nn];
                    if (l == nn)
                    {
                        wr[nn] = x + t;
                        wi[nn--] = 0;
                    }
                    else
                    {
                        y = a[nn - 1][nn - 1];
                        w = a[nn][nn - 1] * a[nn - 1][nn];
                        if (l == nn - 1)
                        {
                            p = 0.5 * (y - x);
                            q = p * p + w;
                            z = System.Math.Sqrt(System.Math.Abs(q));
                            x += t;
                            if (q >= 0)
                            {
                                z = p + (p >= 0 ? z : -z);
                                wr[nn - 1] = wr[nn] = x + z;
                                if (z != 0) wr[nn] = x - w / z;
                                wi[nn - 1] = wi[nn] = 0;
                            }
                            else
                            {
                                wr[nn - 1] = wr[nn] = x + p;
                                wi[nn - 1] = -(wi[nn] = z);
                            }
                            nn -= 2;
                        }
                        else
                        {
                            if (its == 60) Math387.ERaise("Eig: no convergence");
                            if (its == 10 || its == 20)
                            {
                                // Exceptional shift.
                                t += x;
                                for (int i = 1; i <= nn; i++) a[i][i] -= x;
                                s = System.Math.Abs(a[nn][nn - 1]) + System.Math.Abs(a[nn - 1][nn - 2]);
                                y = x = 0.75 * s;
                                w = -0.4375 * s * s;
                            }
                            ++its;
                            int m;
                            for (m = nn - 2; m >= l; m--)
                            {
                                z = a[m][m];
                                r = x - z;
                                s = y - z;
                                p = (r * s - w) / a[m + 1][m] + a[m][m + 1];
                                q = a[m + 1][m + 1] - z - r - s;
                                r = a[m + 2][m + 1];
                                s = System.Math.Abs(p) + System.Math.Abs(q) + System.Math.Abs(r);
                                p /= s; q /= s; r /= s;
                                if (m == l) break;
                                double u = System.Math.Abs(a[m][m - 1]) * (System.Math.Abs(q) + System.Math.Abs(r));
                                double v = System.Math.Abs(p) * (System.Math.Abs(a[m - 1][m - 1]) + System.Math.Abs(z) + System.Math.Abs(a[m + 1][m + 1]));
                                if (u + v == v) break;
                            }
                            for (int i = m + 2; i <= nn; i++)
                            {
                                a[i][i - 2] = 0;
                                if (i != m + 2) a[i][i - 3] = 0;
                            }
                            for (int k = m; k <= nn - 1; k++)
                            {
                                if (k != m)
                                {
                                    p = a[k][k - 1];
                                    q = a[k + 1][k - 1];
                                    r = 0;
                                    if (k != nn - 1) r = a[k + 2][k - 1];
                                    if ((x = System.Math.Abs(p) + System.Math.Abs(q) + System.Math.Abs(r)) != 0)
                                    {
                                        p /= x; q /= x; r /= x;
                                    }
                                }
                                s = System.Math.Sqrt(p * p + q * q + r * r);
                                if (p < 0) s = -s;
                                if (s == 0) continue;
                                if (k == m)
                                {
                                    if (l != m) a[k][k - 1] = -a[k][k - 1];
                                }
                                else a[k][k - 1] = -s * x;
                                p += s;
                                x = p / s; y = q / s; z = r / s;
                                q /= p; r /= p;
                                for (int j = k; j <= nn; j++)
                                {
                                    p = a[k][j] + q * a[k + 1][j];
                                    if (k != nn - 1)
                                    {
                                        p += r * a[k + 2][j];
                                        a[k + 2][j] -= p * z;
                                    }
                                    a[k + 1][j] -= p * y;
                                    a[k][j] -= p * x;
                                }
                                int mmin = nn < k + 3 ? nn : k + 3;
                                for (int i = l; i <= mmin; i++)
                                {
                                    p = x * a[i][k] + y * a[i][k + 1];
                                    if (k != nn - 1)
                                    {
                                        p += z * a[i][k + 2];
                                        a[i][k + 2] -= p * r;
                                    }
                                    a[i][k + 1] -= p * q;
                                    a[i][k] -= p;
                                }
                            }
                        }
                    }
                } while (l < nn - 1);
            }
        }
    }
}
