using System;
using Cx = System.Numerics.Complex;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Toeplitz systems.</summary>
    public static class Toeplitz
    {
        /// <summary>
        /// Levinson-Durbin recursion: from the autocorrelation R[0..p] (real, or complex with R[-k] = conj(R[k]))
        /// A receives the p+1 prediction (AR) coefficients 1, a1 .. ap that solve the Yule-Walker equations
        /// sum_j a_j R[i-j] = 0, i = 1..p, with a0 = 1. A is complex when R is.
        /// </summary>
        public static void Levinson(TVec R, TVec A)
        {
            int n = R.Length;
            if (n == 0) Math387.ERaise("Levinson: R.Length = 0");
            Cx[] r = new Cx[n], a = new Cx[n], t = new Cx[n];
            for (int i = 0; i < n; i++) r[i] = R.Complex ? new Cx(R.CValues[i].Re, R.CValues[i].Im) : new Cx(R.Values[i], 0);
            if (r[0] == Cx.Zero) Math387.ERaise("Levinson: R[0] = 0");
            a[0] = Cx.One;
            double err = r[0].Real;
            for (int k = 1; k < n; k++)
            {
                Cx acc = r[k];
                for (int j = 1; j < k; j++) acc += a[j] * r[k - j];
                Cx refl = -acc / err;
                Array.Copy(a, t, k);
                for (int j = 1; j < k; j++) a[j] = t[j] + refl * Cx.Conjugate(t[k - j]);
                a[k] = refl;
                err *= 1 - refl.Magnitude * refl.Magnitude;
            }
            A.Size(n, R.Complex);
            for (int i = 0; i < n; i++)
                if (R.Complex) A.CValues[i] = new TCplx((float)a[i].Real, (float)a[i].Imaginary);
                else A.Values[i] = (float)a[i].Real;
        }
    }
}
