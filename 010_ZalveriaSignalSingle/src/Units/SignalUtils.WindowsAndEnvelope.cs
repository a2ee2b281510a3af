using System;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using MtxVec = Zalveria.Math.Single.Units.MtxVec;

namespace Zalveria.Signal.Single.Units
{
	public sealed partial class SignalUtils
	{
		/// <summary>Modified Bessel function of the first kind and order 0, I0(x) = sum over k of
		/// ((x/2)^k / k!)^2 (the Kaiser window's shape).</summary>
		public static double BesselI0(double x)
		{
			double q = x * x / 4, term = 1, sum = 1;
			for (int k = 1; k < 1000 && term > sum * 1E-17; k++)
			{
				term *= q / ((double)k * k);
				sum += term;
			}
			return sum;
		}

		/// <summary>Applies a window with its default parameter (symmetric, not normalised):
		/// Kaiser beta 4, Chebyshev 60 dB, exponent down to 0.1, Blackman alpha -0.16 (the classic
		/// window); the other windows have no parameter.</summary>
		public static void SignalWindow(TVec Vec, TSignalWindowType WindowType)
		{
			float p = 0;
			switch (WindowType)
			{
				case TSignalWindowType.wtKaiser: p = 4; break;
				case TSignalWindowType.wtChebyshev: p = 60; break;
				case TSignalWindowType.wtExponent: p = 0.1f; break;
				case TSignalWindowType.wtBlackman: p = -0.16f; break;
			}
			SignalWindow(Vec, WindowType, p, TSignalWindowMode.wmSymmetric, false);
		}

		/// <summary>
		/// Envelope of Src into Dst: the magnitude of the analytic signal Src + j*Hilbert(Src) (for
		/// complex Src the magnitude of Src itself), smoothed by a centred moving average over Len
		/// samples (none for Len &lt;= 1; the average is taken over the samples inside the block).
		/// </summary>
		public static void EnvelopeDetector(TVec Src, TVec Dst, int Len)
		{
			TVec h, a;
			MtxVec.CreateIt(out h, out a);
			try
			{
				if (Src.Complex || Src.Length == 0) a.Abs(Src);
				else
				{
					h.Hilbert(Src);
					a.RealToCplx(Src, h);
					a.Abs();
				}
				int n = a.Length;
				if (Len > 1 && n > 0)
				{
					double[] s = new double[n + 1];
					for (int i = 0; i < n; i++) s[i + 1] = s[i] + a[i];
					float[] r = new float[n];
					for (int i = 0; i < n; i++)
					{
						int lo = System.Math.Max(i - (Len - 1) / 2, 0), hi = System.Math.Min(i + Len / 2, n - 1);
						r[i] = (float)((s[hi + 1] - s[lo]) / (hi - lo + 1));
					}
					a.CopyFromArray(r);
				}
				Dst.Copy(a);
			}
			finally
			{
				MtxVec.FreeIt(ref h, ref a);
			}
		}

		/// <summary>
		/// Ideal (unwindowed) FIR impulse response sampled at fractional positions: the response of
		/// FirImpulse(H, W, FilterType, FS) for a filter of FilterLength taps, centred at
		/// (FilterLength-1)/2, taken at the positions Offset + Step*i for i = 0 .. (FilterLength-1)/Step,
		/// so H gets round((FilterLength-1)/Step)+1 values (FilterLength for Step = 1; with Step = 1/k,
		/// k values per tap, as an interpolation table of fractionally delayed filters). W and
		/// FilterType follow FirImpulse (low/high pass: the cut-off is the mean of W; band pass/stop:
		/// two edges or two averaged pairs; Hilbert and differentiator types; the double
		/// differentiator and integrator types are not supported).
		/// </summary>
		public static void FractionalFirImpulse(int FilterLength, TVec H, float[] W, float Offset, float Step, TFilterType FilterType, float FS = 2.0f)
		{
			if (FilterLength < 1) Math387.ERaise("FractionalFirImpulse: FilterLength < 1");
			if (Step <= 0) Math387.ERaise("FractionalFirImpulse: Step <= 0");
			int wl = W != null ? W.Length : 0;
			double wi1 = 0, wi2 = 0, nyq = FS * 0.5;
			switch (FilterType)
			{
				case TFilterType.ftLowPass:
				case TFilterType.ftHighPass:
					if (!Math387.CheckRange(1, wl, 2)) Math387.ERaise("not (1 < Length(W) < 2)");
					wi1 = (wl == 1 ? W[0] : (W[0] + W[1]) / 2.0) / nyq;
					break;
				case TFilterType.ftBandPass:
				case TFilterType.ftBandStop:
					if (wl == 2) { wi1 = W[0] / nyq; wi2 = W[1] / nyq; }
					else if (wl == 4) { wi1 = (W[0] + W[1]) / 2.0 / nyq; wi2 = (W[2] + W[3]) / 2.0 / nyq; }
					else Math387.ERaise("Length(W) must be 2 or 4");
					break;
				case TFilterType.ftHilbertIII:
				case TFilterType.ftHilbertIV:
				case TFilterType.ftDifferentiatorIII:
				case TFilterType.ftDifferentiatorIV:
					break;
				default:
					Math387.ERaise("FilterType not supported!");
					break;
			}
			int n = (int)System.Math.Round((FilterLength - 1) / (double)Step) + 1;
			double c = (FilterLength - 1) / 2.0, pi = System.Math.PI;
			float[] r = new float[n];
			for (int i = 0; i < n; i++)
			{
				double x = Offset + (double)Step * i - c, v;
				bool centre = System.Math.Abs(x) < 1E-9;
				// sin(pi*w*x)/(pi*x), the ideal low pass with the cut-off w (relative to Nyquist)
				Func<double, double> lp = w => centre ? w : System.Math.Sin(pi * w * x) / (pi * x);
				switch (FilterType)
				{
					case TFilterType.ftLowPass: v = lp(wi1); break;
					case TFilterType.ftHighPass: v = lp(1) - lp(wi1); break;
					case TFilterType.ftBandPass: v = lp(wi2) - lp(wi1); break;
					case TFilterType.ftBandStop: v = lp(1) - lp(wi2) + lp(wi1); break;
					case TFilterType.ftHilbertIII:
					case TFilterType.ftHilbertIV:
						v = centre ? 0 : 2 * System.Math.Pow(System.Math.Sin(pi * x / 2), 2) / (pi * x);
						break;
					default:
						v = centre ? 0 : (System.Math.Cos(pi * x) / x - System.Math.Sin(pi * x) / (pi * x * x)) * FS;
						break;
				}
				r[i] = System.Math.Abs(v) < 1E-25 ? 0 : (float)v;
			}
			H.CopyFromArray(r);
		}
	}
}
