using System;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Discrete Fourier transform of any length in double precision, without scaling:
    /// X[k] = sum x[j] * exp(-2 pi i j k / n) (the inverse uses +i). Powers of two take the
    /// iterative radix-2 FFT; other lengths are turned into a power-of-two circular convolution
    /// (Bluestein's chirp z-transform).
    /// </summary>
    internal static class Fft
    {
        public static void Transform(double[] re, double[] im, bool inverse)
        {
            int n = re.Length;
            if (n <= 1) return;
            if ((n & (n - 1)) == 0) Radix2(re, im, inverse);
            else Bluestein(re, im, inverse);
        }

        private static void Radix2(double[] re, double[] im, bool inverse)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j |= bit;
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                    t = im[i]; im[i] = im[j]; im[j] = t;
                }
            }
            // The twiddles exp(-+2 pi i k / n) are taken from one table, each computed directly.
            int half = n / 2;
            double[] wr = new double[half], wi = new double[half];
            double sign = inverse ? 1 : -1;
            for (int k = 0; k < half; k++)
            {
                double a = 2 * System.Math.PI * k / n;
                wr[k] = System.Math.Cos(a);
                wi[k] = sign * System.Math.Sin(a);
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                int h = len >> 1, step = n / len;
                for (int s = 0; s < n; s += len)
                    for (int k = 0; k < h; k++)
                    {
                        int a = s + k, b = a + h;
                        double cr = wr[k * step], ci = wi[k * step];
                        double tr = re[b] * cr - im[b] * ci, ti = re[b] * ci + im[b] * cr;
                        re[b] = re[a] - tr; im[b] = im[a] - ti;
                        re[a] += tr; im[a] += ti;
                    }
            }
        }

        private static void Bluestein(double[] re, double[] im, bool inverse)
        {
            int n = re.Length, m = 1;
            while (m < 2 * n - 1) m <<= 1;
            // Chirp w[k] = exp(-+i pi k^2 / n); k^2 is reduced mod 2n to keep the angle exact.
            double[] cr = new double[n], ci = new double[n];
            double sign = inverse ? 1 : -1;
            for (int k = 0; k < n; k++)
            {
                long k2 = (long)k * k % (2L * n);
                double a = System.Math.PI * k2 / n;
                cr[k] = System.Math.Cos(a);
                ci[k] = sign * System.Math.Sin(a);
            }
            double[] ar = new double[m], ai = new double[m], br = new double[m], bi = new double[m];
            for (int k = 0; k < n; k++)
            {
                ar[k] = re[k] * cr[k] - im[k] * ci[k];
                ai[k] = re[k] * ci[k] + im[k] * cr[k];
            }
            br[0] = cr[0]; bi[0] = -ci[0];
            for (int k = 1; k < n; k++)
            {
                br[k] = br[m - k] = cr[k];
                bi[k] = bi[m - k] = -ci[k];
            }
            Radix2(ar, ai, false);
            Radix2(br, bi, false);
            for (int k = 0; k < m; k++)
            {
                double tr = ar[k] * br[k] - ai[k] * bi[k];
                ai[k] = ar[k] * bi[k] + ai[k] * br[k];
                ar[k] = tr;
            }
            Radix2(ar, ai, true);
            for (int k = 0; k < n; k++)
            {
                double tr = ar[k] / m, ti = ai[k] / m;
                re[k] = tr * cr[k] - ti * ci[k];
                im[k] = tr * ci[k] + ti * cr[k];
            }
        }

        /// <summary>
        /// DCT-II with orthonormal scaling: y[k] = c(k) * sum x[j] * cos(pi (2j + 1) k / 2n),
        /// c(0) = sqrt(1/n), c(k) = sqrt(2/n); computed from a 2n-point FFT of the mirrored data.
        /// </summary>
        public static double[] Dct(double[] x)
        {
            int n = x.Length;
            double[] re = new double[2 * n], im = new double[2 * n], y = new double[n];
            for (int j = 0; j < n; j++) re[j] = re[2 * n - 1 - j] = x[j];
            Transform(re, im, false);
            for (int k = 0; k < n; k++)
            {
                double a = -System.Math.PI * k / (2.0 * n);
                // The mirrored FFT gives 2 exp(i pi k / 2n) times the plain sum.
                double s = 0.5 * (re[k] * System.Math.Cos(a) - im[k] * System.Math.Sin(a));
                y[k] = s * System.Math.Sqrt((k == 0 ? 1.0 : 2.0) / n);
            }
            return y;
        }

        /// <summary>Inverse of Dct (the orthonormal DCT-III).</summary>
        public static double[] Idct(double[] y)
        {
            int n = y.Length;
            double[] re = new double[2 * n], im = new double[2 * n], x = new double[n];
            if (n == 0) return x;
            // x[j] = Re(sum_k c(k) y[k] exp(i pi k (2j + 1) / 2n)), a 2n-point inverse FFT.
            for (int k = 0; k < n; k++)
            {
                double c = System.Math.Sqrt((k == 0 ? 1.0 : 2.0) / n) * y[k], a = System.Math.PI * k / (2.0 * n);
                re[k] = c * System.Math.Cos(a);
                im[k] = c * System.Math.Sin(a);
            }
            Transform(re, im, true);
            for (int j = 0; j < n; j++) x[j] = re[j];
            return x;
        }
    }
}
