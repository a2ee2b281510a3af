/*
 * Applies window functions in place to a range of a single-precision vector, removes the mean from
 * vectors, and differentiates signals block by block. Most windows follow one path: ValidateParams
 * settles Index and Len, the coefficients go into a float array, that array is copied into a
 * temporary vector from CreateIt, Src is multiplied by it over the range, and FreeIt releases the
 * temporary in a finally block. Hamming, Hanning and BlackmanOptimal pass the work to native
 * routines instead. Overloads without Index and Len forward 0 and Src.Length. Differentiate keeps
 * the last two samples of each block in a TDiffState, so calls on consecutive blocks must share
 * one state.
 */
using Borland.Delphi;

namespace Zalveria.Signal.Single.Units
{
	public sealed partial class SignalUtils
	{
		// Computes EXACT periodic or symmetric Blackman window coefficients. Theis SrcVec's Length must be >= 2.
		public static Zalveria.Math.Single.TVec BlackmanExact(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			float W;
			int N;
			Src.ValidateParams(Index, ref Len);
			// A zero length leaves Src unchanged and returns it.
			if (Len != 0)
			{
				// A periodic window is the symmetric window of length Len+1 with its last point
				// dropped. So N grows by one, N coefficients are computed, and only the first Len
				// are used by Mul. With Len = 4 periodic, the cosines are sampled at steps of
				// 2*PI/4 instead of 2*PI/3.
				N = Len;
				switch (WindowMode)
				{
					case TSignalWindowMode.wmSymmetric:
						N = Len;
						break;
					case TSignalWindowMode.wmPeriodic:
						N = Len + 1;
						break;
				}
				// The step is 2*PI/(N-1), so coefficient 0 and coefficient N-1 fall at angles 0
				// and 2*PI. This is why Len must be at least 2 for a symmetric window: with N = 1
				// the division is by zero.
				W = (float)(2.0 * Zalveria.Math.Single.Units.Math387.PI / (N - 1));
				Zalveria.Math.Single.TVec wvec;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wvec);
				try
				{
					float[] coef = new float[System.Math.Max(N, 0)];
					for (I = 0; I <= N - 1; I++)
						coef[I] = (float)(0.42659071 - 0.49656062 * System.Math.Cos((double)I * W) + 0.07684867 * System.Math.Cos((double)(2 * I) * W));
					wvec.CopyFromArray(coef);
					// Only the first Len coefficients are applied, starting at window element 0
					// and Src element Index.
					Src.Mul(wvec, 0, Index, Len);
				}
				finally
				{
					// FreeIt is in finally so the temporary vector is released even if the
					// multiplication throws.
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wvec);
				}
			}
			return result;
		}
		// Computes EXACT Periodic or Symmetric BlackmanHarris window coefficients. Theis SrcVec's Length must be >= 2.
		public static Zalveria.Math.Single.TVec BlackmanHarris(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode)
		{
			// Applies the window to the whole vector.
			Zalveria.Math.Single.TVec result = BlackmanHarris(Src, WindowMode, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec BlackmanHarris(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			float W;
			int N;
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				N = Len;
				switch (WindowMode)
				{
					case TSignalWindowMode.wmSymmetric:
						N = Len;
						break;
					case TSignalWindowMode.wmPeriodic:
						N = Len + 1;
						break;
				}
				// Same construction as BlackmanExact, including the N = Len+1 extension for
				// periodic mode; only the three cosine weights differ.
				W = (float)(2.0 * Zalveria.Math.Single.Units.Math387.PI / (N - 1));
				Zalveria.Math.Single.TVec wvec;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wvec);
				try
				{
					float[] coef = new float[System.Math.Max(N, 0)];
					for (I = 0; I <= N - 1; I++)
						coef[I] = (float)(0.42323 - 0.49755 * System.Math.Cos((double)I * W) + 0.07922 * System.Math.Cos((double)(2 * I) * W));
					wvec.CopyFromArray(coef);
					Src.Mul(wvec, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wvec);
				}
			}
			return result;
		}
		// Computes EXACT Periodic or Symmetric BlackmanOptimal window coefficients. Theis SrcVec's Length must be >= 2.
		public static Zalveria.Math.Single.TVec BlackmanOptimal(Zalveria.Math.Single.TVec Src, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Index, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			Src.ValidateParams(Index, ref Len);
			// Lengths below 4 leave Src untouched. The native routine works on real or complex
			// storage, chosen by Src.Complex, starting at the storage offset of Index.
			if (Len >= 4)
			{
				if (!Src.Complex)
					Native.NativeProxies.WinBlackmanOpt(Src.SData, Src.SDataIndex(Index), Len);
				else
					Native.NativeProxies.WinBlackmanOpt(Src.CData, Src.CDataIndex(Index), Len);
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec Chebyshev(Zalveria.Math.Single.TVec Src, float AttdB, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Index, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			float power;
			float sum;
			int I;
			int K;
			Src.ValidateParams(Index, ref Len);
			// The window is built from both ends toward the centre in w, then normalised. AttdB is
			// scaled by 2.5 before conversion, so the value passed in is not used directly as the
			// exponent.
			if (Len != 0)
			{
				float x0;
				float arg;
				int M = Len / 2;
				// factln holds 1/((K+1)(K+2)) for K = 0..M-1. These factors are used in the inner
				// product recurrence that builds each coefficient.
				float[] factln = new float[System.Math.Max(M + 1, 0)];
				float[] w = new float[System.Math.Max(Len + 1, 0)];
				for (K = 0; K <= M - 1; K++)
					factln[K] = (float)(1.0 / ((K + 1) * (K + 2)));
				// sum starts as the end value 1/(Len-1), which both ends receive. It then tracks
				// the largest coefficient, so after Scale(1/sum) the peak of the window is 1.
				sum = (float)(1.0 / (Len - 1));
				AttdB = (float)(AttdB * 2.5);
				x0 = Zalveria.Math.Single.Units.Math387.Exp10((float)(AttdB / 20.0));
				x0 = Zalveria.Math.Single.Units.Math387.Tanh((float)(Zalveria.Math.Single.Units.Math387.Log10((float)(x0 + System.Math.Sqrt(x0 * x0 - 1.0))) / (double)(Len - 1)));
				x0 = (float)(x0 * x0);
				w[Len - 1] = sum;
				w[0] = sum;
				// For odd Len the centre sample also needs a value, so the loop runs one step
				// further. With Len = 5, M goes from 2 to 3: K = 2 fills w[1] and w[3], and K = 3
				// fills w[2] twice.
				if ((Len & 1) != 0)
					M++;
				for (K = 2; K <= M; K++)
				{
					power = x0;
					arg = 0f;
					for (I = 1; I <= K - 2; I++)
					{
						// Each term multiplies the running power by x0 and by the factors (K-1-I),
						// (Len-K-I) and factln[I-1]. The terms are added into arg, and the
						// coefficient is x0 plus that sum.
						power = (float)((double)(power * x0) * (K - 1 - I) * (Len - K - I) * factln[I - 1]);
						arg = (float)(arg + power);
					}
					// The same value goes to the mirrored positions, so the window is symmetric by
					// construction.
					w[Len - K] = (float)(x0 + arg);
					w[K - 1] = (float)(x0 + arg);
					if (w[K - 1] > sum)
						sum = w[K - 1];
				}
				Zalveria.Math.Single.TVec Xv;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out Xv);
				try
				{
					Xv.Size(Len);
					// w was allocated with Len+1 entries, but only the first Len are copied.
					Xv.CopyFromArray(w, 0, 0, Len);
					Xv.Scale((float)(1.0 / sum));
					Src.Mul(Xv, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Xv);
				}
			}
			return result;
		}
		// Computes EXACT Periodic or Symmetric FlatTop window coefficients. Theis SrcVec's Length must be >= 2.
		public static Zalveria.Math.Single.TVec FlatTop(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode)
		{
			Zalveria.Math.Single.TVec result = FlatTop(Src, WindowMode, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec FlatTop(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			float PI;
			float delta;
			int M;
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				PI = Zalveria.Math.Single.Units.Math387.PI;
				// Unlike the Blackman windows, periodic mode here keeps Len points and changes the
				// step to 1/M. Symmetric mode uses 1/(M-1), so its last point reaches a full
				// cycle. With Len = 4, symmetric samples I/3 and periodic samples I/4.
				M = Len;
				delta = 0f;
				switch (WindowMode)
				{
					case TSignalWindowMode.wmSymmetric:
						delta = (float)(1.0 / (M - 1));
						break;
					case TSignalWindowMode.wmPeriodic:
						delta = (float)(1.0 / M);
						break;
				}
				Zalveria.Math.Single.TVec wvec;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wvec);
				try
				{
					float[] coef = new float[System.Math.Max(M, 0)];
					for (I = 0; I <= M - 1; I++)
						coef[I] = (float)(0.2810639 - 0.5208972 * System.Math.Cos(2.0 * PI * I * delta) + 0.1980399 * System.Math.Cos(4.0 * PI * I * delta));
					wvec.CopyFromArray(coef);
					Src.Mul(wvec, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wvec);
				}
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec Hamming(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode)
		{
			Zalveria.Math.Single.TVec result = Hamming(Src, WindowMode, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec Hamming(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			Src.ValidateParams(Index, ref Len);
			// Lengths below 3 leave Src unchanged.
			if (Len >= 3)
			{
				switch (WindowMode)
				{
					case TSignalWindowMode.wmSymmetric:
						if (!Src.Complex)
							Native.NativeProxies.WinHamming(Src.SData, Src.SDataIndex(Index), Len);
						else
							Native.NativeProxies.WinHamming(Src.CData, Src.CDataIndex(Index), Len);
						break;
					// For periodic mode the native routine fills a vector of Len+1 ones, turning
					// them into a symmetric window of that length. Only its first Len values are
					// then multiplied into Src. The temporary vector matches Src.Complex so Mul
					// works on the same kind of data.
					case TSignalWindowMode.wmPeriodic:
						Zalveria.Math.Single.TVec wvec;
						Zalveria.Math.Single.Units.MtxVec.CreateIt(out wvec);
						try
						{
							wvec.Size(Len + 1, Src.Complex);
							wvec.SetVal(1f);
							if (!Src.Complex)
								Native.NativeProxies.WinHamming(wvec.SData, wvec.SDataIndex(0), wvec.Length);
							else
								Native.NativeProxies.WinHamming(wvec.CData, wvec.CDataIndex(0), wvec.Length);
							Src.Mul(wvec, 0, Index, Len);
						}
						finally
						{
							Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wvec);
						}
						break;
				}
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec Hanning(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode)
		{
			Zalveria.Math.Single.TVec result = Hanning(Src, WindowMode, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec Hanning(Zalveria.Math.Single.TVec Src, TSignalWindowMode WindowMode, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			Src.ValidateParams(Index, ref Len);
			// Same structure as Hamming, using the native Hann routine; lengths below 3 leave Src
			// unchanged.
			if (Len >= 3)
			{
				switch (WindowMode)
				{
					case TSignalWindowMode.wmSymmetric:
						if (!Src.Complex)
							Native.NativeProxies.WinHann(Src.SData, Src.SDataIndex(Index), Len);
						else
							Native.NativeProxies.WinHann(Src.CData, Src.CDataIndex(Index), Len);
						break;
					case TSignalWindowMode.wmPeriodic:
						Zalveria.Math.Single.TVec wv;
						Zalveria.Math.Single.Units.MtxVec.CreateIt(out wv);
						try
						{
							wv.Size(Len + 1, Src.Complex);
							wv.SetVal(1f);
							if (!Src.Complex)
								Native.NativeProxies.WinHann(wv.SData, wv.SDataIndex(0), wv.Length);
							else
								Native.NativeProxies.WinHann(wv.CData, wv.CDataIndex(0), wv.Length);
							Src.Mul(wv, 0, Index, Len);
						}
						finally
						{
							Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wv);
						}
						break;
				}
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec Kaiser(Zalveria.Math.Single.TVec Src, float Beta)
		{
			Zalveria.Math.Single.TVec result = Kaiser(Src, Beta, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec Kaiser(Zalveria.Math.Single.TVec Src, float Beta, int Index, int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			double sc;
			double xi;
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				// sc is the centre position (Len-1)/2 and delta is 1/sc, so (I - sc)*delta runs
				// from -1 to 1. izb normalises by I0(Beta), which makes the centre coefficient 1.
				// With Len = 5: sc = 2 and delta = 0.5. I = 0 gives xi = 0 and coefficient
				// 1/I0(Beta), while I = 2 gives xi = 1 and coefficient 1.
				sc = (Len - 1) / 2.0;
				double delta = 1.0 / sc;
				double izb = 1.0 / BesselI0(Beta);
				Zalveria.Math.Single.TVec wv;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wv);
				try
				{
					float[] coef = new float[System.Math.Max(Len, 0)];
					for (I = 0; I <= Len - 1; I++)
					{
						// xi = 1 - ((I - sc)/sc)^2, which runs from 0 at the ends to 1 at the
						// centre. The ends can round to zero or slightly below, so values <= 0 are
						// clamped to 0, the end coefficient I0(0)/I0(Beta).
						xi = 1.0 - (I - sc) * delta * ((I - sc) * delta);
						if (xi <= 0f)
							coef[I] = (float)izb;
						else
							coef[I] = (float)(BesselI0(Beta * System.Math.Sqrt(xi)) * izb);
					}
					// End coefficients below 1.192093e-11 are forced to exactly zero; all other
					// values are kept.
					if (coef[0] < 1.192093e-11)
						coef[0] = 0f;
					if (coef[Len - 1] < 1.192093e-11)
						coef[Len - 1] = 0f;
					wv.CopyFromArray(coef);
					Src.Mul(wv, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wv);
				}
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec FractionalKaiser(Zalveria.Math.Single.TVec Src, float Beta, float Offset, float Step)
		{
			Zalveria.Math.Single.TVec result = FractionalKaiser(Src, Beta, Offset, Step, 0, Src.Length);
			return result;
		}
		public static Zalveria.Math.Single.TVec FractionalKaiser(Zalveria.Math.Single.TVec Src, float Beta, float Offset, float Step, int Index, int Len)
		{
			// Offset outside 0..1 raises an error before the vector is touched.
			if (!Zalveria.Math.Single.Units.Math387.CheckRange(0f, Offset, 1f))
				Zalveria.Math.Single.Units.Math387.ERaise("FractionalKaiser: Offset parameter must be between 0 and 1!");
			Zalveria.Math.Single.TVec result = Src;
			int I;
			double arg;
			double sc;
			float xi;
			double izb;
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				// With Offset = 0.5, Step = 1 and Len = 5 (sc = 2), the positions are 0.5, 1.5,
				// 2.5, 3.5 and 4.5. The last lies beyond 4, so arg is negative and that
				// coefficient is zero.
				sc = (Len - 1) / 2.0;
				double delta = 1.0 / sc;
				izb = 1.0 / BesselI0(Beta);
				Zalveria.Math.Single.TVec wv;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wv);
				try
				{
					float[] coef = new float[System.Math.Max(Len, 0)];
					for (I = 0; I <= Len - 1; I++)
					{
						// The sample positions are Offset + Step*I, which places the window at
						// fractional positions. Positions outside [0, Len-1] fall outside the
						// support and get zero; arg = 1 - ((xi - sc)/sc)^2 is written as a product
						// so that it is exactly 0 at the ends, where the coefficient is I0(0)/I0(Beta).
						xi = (float)(Offset + (double)Step * I);
						arg = xi * (2 * sc - xi) * delta * delta;
						if (arg < 0f)
							coef[I] = 0f;
						else
							coef[I] = (float)(BesselI0(Beta * System.Math.Sqrt(arg)) * izb);
					}
					if (coef[0] < 1.192093e-11)
						coef[0] = 0f;
					if (coef[Len - 1] < 1.192093e-11)
						coef[Len - 1] = 0f;
					wv.CopyFromArray(coef);
					Src.Mul(wv, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wv);
				}
			}
			return result;
		}
		// CosineTappered window is often used for pre-processing in frequency-spectrum and longtime correlation analysis. The Percent parameter specifies the total percentage proportion of the data samples that is changed, half of it on each window edge.
		public static Zalveria.Math.Single.TVec CosineTappered(Zalveria.Math.Single.TVec Src, float Percent, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Index, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			int K;
			int M;
			// Percent outside 0..100 raises an error before anything else.
			if (!Zalveria.Math.Single.Units.Math387.CheckRange(0f, Percent, 100f))
				Zalveria.Math.Single.Units.Math387.ERaise("not (0 < Percent < 100)");
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				// M is the taper length on each edge: Percent/2 of Len, rounded. With Len = 100
				// and Percent = 10, M = 5 and K = 90 samples stay at 1.
				M = (int)System.Math.Round((double)Len * Percent / 200.0);
				// With M = 1, the single edge samples are set to zero. With M = 0, there is no taper.
				float delta = M > 1 ? (float)((double)Zalveria.Math.Single.Units.Math387.PI / (M - 1)) : 0f;
				K = Len - 2 * M;
				Zalveria.Math.Single.TVec wv;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wv);
				try
				{
					float[] coef = new float[System.Math.Max(Len, 0)];
					for (I = 0; I <= M - 1; I++)
						coef[I] = (float)(0.5 * (1.0 - System.Math.Cos((double)I * delta)));
					for (I = M; I <= K + M - 1; I++)
						coef[I] = 1f;
					for (I = M; I <= 2 * M - 1; I++)
						coef[K + I] = (float)(0.5 * (1.0 - System.Math.Cos((double)I * delta)));
					wv.CopyFromArray(coef);
					Src.Mul(wv, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wv);
				}
			}
			return result;
		}
		public static Zalveria.Math.Single.TVec ExponentWindow(Zalveria.Math.Single.TVec Src, float Att, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Index, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			Zalveria.Math.Single.TVec result = Src;
			int I;
			float arg;
			int M;
			Src.ValidateParams(Index, ref Len);
			if (Len != 0)
			{
				M = Len;
				arg = (float)(System.Math.Log(Att) / (M - 1));
				Zalveria.Math.Single.TVec wv;
				Zalveria.Math.Single.Units.MtxVec.CreateIt(out wv);
				try
				{
					float[] coef = new float[System.Math.Max(M, 0)];
					for (I = 0; I <= M - 1; I++)
						coef[I] = (float)Borland.Delphi.Units.System.Exp((double)arg * I);
					wv.CopyFromArray(coef);
					Src.Mul(wv, 0, Index, Len);
				}
				finally
				{
					Zalveria.Math.Single.Units.MtxVec.FreeIt(ref wv);
				}
			}
			return result;
		}
		public static void RemoveDC(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst)
		{
			// Dst is resized to match Src before the full-length overload runs. That overload
			// writes Src minus its mean into Dst, leaving Src unchanged.
			Dst.Size(Src);
			RemoveDC(Src, Dst, 0, 0, -1);
		}
		public static void RemoveDC(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst, int SrcIndex, int DstIndex, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			// For real data the mean is real. For complex data the complex mean is negated and
			// added to each element.
			Dst.ValidateParams(Src, SrcIndex, DstIndex, ref Len);
			if (!Src.Complex)
			{
				float m;
				Src.Mean(out m, SrcIndex, Len);
				Dst.Add(Src, (float)(-(double)m), SrcIndex, DstIndex, Len);
			}
			else
			{
				Zalveria.Math.Single.TCplx m;
				m = Src.Meanc(SrcIndex, Len);
				Dst.Add(Src, Zalveria.Math.Single.Units.Math387.Neg(m), SrcIndex, DstIndex, Len);
			}
		}
		public static Zalveria.Math.Single.TVec RemoveDC(Zalveria.Math.Single.TVec SrcDst)
		{
			Zalveria.Math.Single.TVec result = RemoveDC(SrcDst, 0, -1);
			return result;
		}
		public static Zalveria.Math.Single.TVec RemoveDC(Zalveria.Math.Single.TVec SrcDst, int Index, [System.Runtime.InteropServices.DefaultParameterValue(-1)] int Len)
		{
			Zalveria.Math.Single.TVec result = SrcDst;
			// The in-place variant subtracts the mean of the range from that range only. With
			// values 1, 2, 6, the mean 3 gives -2, -1, 3.
			SrcDst.ValidateParams(Index, ref Len);
			if (!SrcDst.Complex)
			{
				float m;
				SrcDst.Mean(out m, Index, Len);
				SrcDst.Offset((float)(-(double)m), Index, Len);
			}
			else
			{
				Zalveria.Math.Single.TCplx m;
				m = SrcDst.Meanc(Index, Len);
				SrcDst.Offset(Zalveria.Math.Single.Units.Math387.Neg(m), Index, Len);
			}
			return result;
		}
		/// <summary>
		/// Each output is the central difference (x[n] - x[n-2])/(2*Dt), stored at position n, so
		/// the derivative lags the input by one sample. With Dt = 0.5, k2 is 1 and the input 0, 1,
		/// 4, 9 continuing from a zero state gives 0, 1, 4, 8.
		/// </summary>
		public static Zalveria.Math.Single.TVec Differentiate(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst, ref TDiffState State, float Dt)
		{
			Dst.Size(Src);
			float k2;
			int I;
			Zalveria.Math.Single.TVec result = Src;
			if (Src.Length != 0)
			{
				k2 = (float)(1.0 / (2.0 * Dt));
				if (Src.Complex)
				{
					// The first two outputs use samples from the previous block: Start2 is the
					// second-to-last sample and Start1 the last one. Passing the same State to
					// each call keeps the result continuous across blocks. A fresh state acts as
					// if earlier samples were its stored values.
					Dst.CValues[0] = Zalveria.Math.Single.Units.Math387.Cplx((float)((Src.CValues[0].Re - State.Start2R) * k2), (float)((Src.CValues[0].Im - State.Start2I) * k2));
					if (Src.Length > 1)
						Dst.CValues[1] = Zalveria.Math.Single.Units.Math387.Cplx((float)((Src.CValues[1].Re - State.Start1R) * k2), (float)((Src.CValues[1].Im - State.Start1I) * k2));
					// For two or fewer samples this loop does not run, and only the state-based
					// outputs are written.
					for (I = 0; I <= Src.Length - 3; I++)
						Dst.CValues[I + 2] = Zalveria.Math.Single.Units.Math387.Cplx((float)((Src.CValues[I + 2].Re - Src.CValues[I].Re) * k2), (float)((Src.CValues[I + 2].Im - Src.CValues[I].Im) * k2));
					// Save the last two samples for the next call. For a one-sample block, the
					// previous last sample moves into Start2.
					State.Start2R = Src.Length > 1 ? Src.CValues[Src.Length - 2].Re : State.Start1R;
					State.Start2I = Src.Length > 1 ? Src.CValues[Src.Length - 2].Im : State.Start1I;
					State.Start1R = Src.CValues[Src.Length - 1].Re;
					State.Start1I = Src.CValues[Src.Length - 1].Im;
				}
				else
				{
					Dst[0] = (float)((Src[0] - State.Start2R) * k2);
					if (Src.Length > 1)
						Dst[1] = (float)((Src[1] - State.Start1R) * k2);
					for (I = 0; I <= Src.Length - 3; I++)
						Dst[I + 2] = (float)((Src[I + 2] - Src[I]) * k2);
					// For one-sample blocks the state shifts by one: the old last sample becomes
					// Start2 and the new sample becomes Start1. This keeps the two-sample history
					// correct.
					State.Start2R = Src.Length > 1 ? Src[Src.Length - 2] : State.Start1R;
					State.Start1R = Src[Src.Length - 1];
				}
			}
			// The returned value is Src, not Dst.
			return result;
		}
	}
}
