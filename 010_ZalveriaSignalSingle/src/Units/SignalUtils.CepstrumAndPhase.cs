using System;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
namespace Zalveria.Signal.Single.Units
{
	public sealed partial class SignalUtils
	{
		/*
		===

		## <a name="CplxCepstrum"/>    CplxCepstrum

		 Complex cepstrum of a signal

		 ![CplxCepstrum](/Images/CplxCepstrum.vsd7.gif#skin=skn/white.ico)

		> **FUNCTION CplxCepstrum (Src, Dst : TVec; ZeroPadding : Integer = 16) : Float** 

		__Src__

		: In. Input signal

		
		__Dst__

		: Out. Output signal

		
		__ZeroPadding__

		: In. Zero padding for the calculation of frequency response

		The result is returned in the Dst vector, which must differ form Src
		The result is a complex signal that has the same length as the Fourier spectrum
		of the original signal regardeless of the resulting length, which will be
		greater or equal to the length of the Fourier spectrum. 
		This imposes that the Dst vector will be resized apropriately
		Add ZeroPadding zeroes before doing the FFT which results on a more accurate
		estimate of the spectrum.
		The function result is the phase lag required to eliminate the jumps due to
		phases moving out of the principal phase determination value [-Pi, Pi)

		_Warning_

		The resulting phase may very between different implementations which result in the inverse signal to differ !
		This is the reason for returning the phase lag so that the phase can be forced to the right value
		in the inverse function

		See also

		 [CplxCepstrumInv](#CplxCepstrumInv) 
		
		 [PhaseUnwrap](#PhaseUnwrap) 
		*/
		/// <summary>
		/// CplxCepstrum* Complex cepstrum of a signal

		///  ![CplxCepstrum](/Images/CplxCepstrum.vsd7.gif#skin=skn/white.ico)

		/// </summary>
		public static float CplxCepstrum(TVec Src, TVec Dst, [DefaultParameterValue(16)] int ZeroPadding)
		{
			int I = 0;
			// AddZero is set only for a real input of even length; odd-length or complex input
			// skips the extra handling of the last phase sample.
			if ((int)(Src.Length & 1) != 0 | Src.Complex)
				I = 0;
			else
				I = 1;
			bool AddZero = Convert.ToBoolean(I);
			float Result;

			// Create cascaded temp vars
			TVec Tmp0, Tmp1, Tmp2, FrResp;
			MtxVec.CreateIt(out Tmp0, out Tmp1, out Tmp2, out FrResp);

			try
			{
				// The zero padding actually applied is returned and passed on to PhaseUnwrap, so
				// the lag it computes matches the real spectrum length.
				float ActualZeroPadding = FrequencyResponse(Src, null, FrResp,
							ZeroPadding, false, TSignalWindowType.wtRectangular, 40);

				// Tmp0 receives the magnitudes and Tmp1 the phases of the frequency response; both
				// are overwritten in place below.
				FrResp.CartToPolar(Tmp0, Tmp1);

				if (AddZero)
				{
					// For even-length real input the last phase sample is left out of unwrapping;
					// Tmp2 therefore comes out one element shorter than the full spectrum.
					Tmp1.SetSubRange(0, Tmp1.Length - 1);
					// The returned integer lag is the function result and must be passed unchanged
					// to CplxCepstrumInv to restore the same signal.
					Result = PhaseUnwrap(Tmp1, Tmp2,
						TRunningPhase.rpIntegerLag, ActualZeroPadding, true, 180f);
				}
				else
					Result = PhaseUnwrap(Tmp1, Tmp1, TRunningPhase.rpIntegerLag,
						ActualZeroPadding, true, 180f);

				// Log magnitude; a zero magnitude gives an infinite or undefined value, which the
				// two Replace calls below set to 0.
				Tmp0.Ln();

				// Eliminate singularities
				Tmp0.Replace(Math387.INF, 0f, 1E-04f);
				Tmp0.Replace(Math387.NAN, 0f, 1E-04f);

				if (AddZero)
				{
					// Restores the full range before resizing, so Tmp1 again spans the whole
					// spectrum length.
					Tmp1.SetFullRange();
					// Tmp1 becomes Tmp2 plus one element, bringing the unwrapped phases back to
					// the length of Tmp0 for RealToCplx.
					Tmp1.Resize(Tmp2, Tmp2.Length + 1, true);
					// Builds log|X| + j·phase, the complex log spectrum whose inverse FFT is the
					// cepstrum.
					FrResp.RealToCplx(Tmp0, Tmp1);
				}
				else
					FrResp.RealToCplx(Tmp0, Tmp1);

				// The odd-length flag tells the inverse FFT how many real samples the spectrum
				// stands for; for example 9 samples instead of 8.
				FrResp.FFTOddLength = (int)(Src.Length & 1) != 0;
				Dst.IFFTToReal(FrResp, false);
				// Cleared again so that later FFTs on Dst do not inherit the odd-length setting.
				Dst.FFTOddLength = false;
			}
			finally
			{
				// Temporaries go back to the pool even when an exception is raised above.
				MtxVec.FreeIt(ref Tmp0, ref Tmp1, ref Tmp2, ref FrResp);
			}

			return Result;
		}

		/*
		===

		## <a name="CplxCepstrumInv"/>    CplxCepstrumInv

		 Interval version of the inverse complex cepstrum

		 ![CplxCepstrumInv](/Images/CplxCepstrumInv.vsd7.gif#skin=skn/white.ico)

		> **PROCEDURE CplxCepstrumInv (Src, Dst : TVec; PhaseLag : Float; TargetLength : Integer)** 

		__Src__

		: In. Input complex cepstrum

		
		__Dst__

		: Out. Restored signal

		
		__PhaseLag__

		: In. Required phase lag

		
		__TargetLength__

		: In. Length of restored signal

		__PhaseLag__ specifies the optimal phase lag for restoration. 
		__PhaseLag__ must be the function result from a corresponding [CplxCepstrum](#CplxCepstrum) call
		*/
		/// <summary>
		/// CplxCepstrumInv* Interval version of the inverse complex cepstrum

		///  ![CplxCepstrumInv](/Images/CplxCepstrumInv.vsd7.gif#skin=skn/white.ico)

		/// </summary>
		public static void CplxCepstrumInv(TVec Src, TVec Dst, float PhaseLag, int TargetLength)
		{
			// Create Cascaded temp vars
			TVec LTmp0, LTmp1;
			MtxVec.CreateIt(out LTmp0, out LTmp1);

			try
			{
				// An odd cepstrum length is rejected before any transform is done.
				if ((int)(Src.Length & 1) != 0)
					Math387.ERaise("Src.Length must be even");
				LTmp0.FFT(Src, false);
				// Spreads the stored lag over the spectrum as a linear phase slope; for PhaseLag =
				// 2 and 5 bins, Alpha = 2π/4.
				float Alpha = (float)((PhaseLag * Math387.PI) / (LTmp0.Length - 1));
				LTmp1.Size(LTmp0);
				// The ramp runs 0, -jAlpha, -2jAlpha, ..., so the last bin gets -j·PhaseLag·π and
				// the lag removed during unwrapping is put back.
				LTmp1.Ramp(Math387.Cplx(0f, 0f), Math387.Cplx(0f, -Alpha));
				LTmp0.Add(LTmp1);
				// The exponent turns the complex log spectrum back into a spectrum.
				LTmp0.Exp();
				Dst.IFFTToReal(LTmp0, false);
				// The inverse FFT length follows the spectrum, so the result is cut or padded to
				// the length the caller asks for.
				Dst.Resize(TargetLength, true);
			}
			finally
			{
				MtxVec.FreeIt(ref LTmp0, ref LTmp1);
			}
		}

		/*
		===

		## <a name="PhaseWrap"/>    PhaseWrap

		 Wraps a phase sequence

		 ![PhaseWrap](/Images/PhaseWrap.vsd7.gif#skin=skn/white.ico)

		> **PROCEDURE PhaseWrap (Src, Dst : TVec; PhaseLag : Float; Radians : [Boolean](../../Borland.Vcl/Borland.Vcl.Units.SysUtils.md#Boolean) = False)** 

		__Src__

		: In. Phases to be wrapped

		
		__Dst__

		: Out. wrapped phases

		
		__PhaseLag__

		: In. required lag to wrap the phases

		
		__Radians__

		: In. True for radians
		*/
		/// <summary>
		/// 
		/// PhaseWrap* Wraps a phase sequence

		///  ![PhaseWrap](/Images/PhaseWrap.vsd7.gif#skin=skn/white.ico)

		/// </summary>
		public static void PhaseWrap(TVec Src, TVec Dst, float PhaseLag, [DefaultParameterValue(false)] bool Radians)
		{
			if (Src.Complex)
				Math387.ERaise("Src.Complex");
			// Only real phase sequences are accepted; Dst takes the length of Src.
			Dst.Size(Src.Length, false);

			float Inc;
			// The lag is spread evenly over all samples: with PhaseLag = 1, 180 degrees in total;
			// for Length = 4 the step is 45 degrees per sample.
			if (Radians)
				Inc = (float)((PhaseLag * Math387.PI) / Src.Length);
			else
				Inc = (float)((PhaseLag * 180) / Src.Length);

			int LastIndex = Dst.Length - 1;
			for (int I = 0; I <= LastIndex; I++)
				Dst.Values[I] = (float)(Src.Values[I] - I * Inc);
		}

		/*
		===

		## <a name="PhaseUnwrap"/>    PhaseUnwrap

		 Unwrap a phase sequence

		 ![PhaseUnwrap](/Images/PhaseUnwrap.vsd7.gif#skin=skn/white.ico)

		> **FUNCTION PhaseUnwrap (Src, Dst : TVec; RunningPhase : TRunningPhase; ActualZeroPadding : Float = 1; Radians : [Boolean](../../Borland.Vcl/Borland.Vcl.Units.SysUtils.md#Boolean) = False; Tolerance : Float = 180) : Float** 

		__See also__

		 [TRunningPhase](#TRunningPhase) 

		__Src__

		: In. phase sequence

		
		__Dst__

		: Out. Unwraped sequence

		
		__RunningPhase__

		: In. added sequencial phase changes

		
		__ActualZeroPadding__

		: In. For determinign the final phase

		
		__Radians__

		: In. True for radians

		
		__Tolerance__

		: In. Tolerance for phase jumps in degrees

		_Warning_

		The resulting phase may very between different implementations which result in the inverse signal to differ !
		*/
		/// <summary>
		/// PhaseUnwrap* Unwrap a phase sequence

		///  ![PhaseUnwrap](/Images/PhaseUnwrap.vsd7.gif#skin=skn/white.ico)

		/// </summary>
		public static float PhaseUnwrap(TVec Src, TVec Dst, TRunningPhase RunningPhase, [DefaultParameterValue(1)] float ActualZeroPadding, [DefaultParameterValue(false)] bool Radians, [DefaultParameterValue(180)] float Tolerance)
		{
			if (Src.Complex)
				Math387.ERaise("Src.Complex");
			float Result = 0;
			int I = 0;
			int K = 0, Exp2 = 0;
			float N = 0, M = 0, Twopi = 0;
			float Km = 0;
			// An empty Src gives an empty Dst and a result of 0.
			Dst.Size(Src);
			if (Dst.Length == 0)
				return Result;
			if (Radians)
				Twopi = Math387.TWOPI;
			else
				Twopi = (2 * 180);
			if (Radians)
				Tolerance = Math387.DegToRad(Tolerance);
			Km = 0;
			M = Src.Values[0];
			Dst.Values[0] = M;
			// A step between neighbours larger than (full turn - Tolerance) counts as a wrap; at
			// the default of 180 degrees this means any jump over half a turn.
			Tolerance = (float)(Twopi - Tolerance);

			// Loop through the Fourier transform to unwrap the phase
			if (RunningPhase != TRunningPhase.rpPartial)
			{
				// No Lag version
				int SrcLast = Src.Length - 1;
				for (I = 1; I <= SrcLast; I++)
				{
					// Differences are taken against the raw previous Src value, not the corrected
					// one, so the offsets Km add up correctly.
					N = (float)(Src[I] - M);

					// Look backwards in the interval to find when the phase
					// passes over the pricipal phase [-pi .. pi[
					if (N > Tolerance)
						Km = Km - Twopi;
					else if (N < -(Tolerance))
						Km = Km + Twopi;

					M = Src[I];
					Dst[I] = M + Km;
				}
			}

			switch (RunningPhase)
			{
				case TRunningPhase.rpConstPhase:
					// Linear phase with constant slope
					Twopi = (float)(Twopi / (ActualZeroPadding * 2));
					// Result is the total added phase at the last sample; for a padding of 2 in
					// degrees, each step adds 90 and 4 samples add 270.
					Result = (float)(Twopi * (Dst.Length - 1));
					int ConstLast = Dst.Length - 1;
					for (I = 1; I <= ConstLast; I++)
					{
						Dst[I] = (float)(Dst[I] + I * Twopi);
					}
					break;

				case TRunningPhase.rpIntegerLag:
					// Add integer phase lag
					if (System.Math.Abs(Dst[Dst.Length - 1]) >= 1)
					{
						// Result is the number of half turns, rounded up, needed to bring the last
						// phase back to zero; for 400 degrees, Ceil(400/180) = 3.
						Result = Math387.Ceil((float)System.Math.Abs(Dst[Dst.Length - 1] / (Twopi / 2)));
						// The sign is flipped for a positive end phase, so the added slope runs
						// against it.
						if (Dst[Dst.Length - 1] > 0)
							Result = (float)(-(Result));
					}

					// The per-sample step divides by Dst.Length, not Length - 1, so the last
					// sample is not brought exactly to zero.
					Twopi = (float)((Result * Twopi / 2) / Dst.Length);
					int LagLast = Dst.Length - 1;
					for (I = 1; I <= LagLast; I++)
					{
						Dst[I] = (float)(Dst[I] + I * Twopi);
					}
					break;

				case TRunningPhase.rpPartial:
					// Tolerance is reused to keep the full turn for the wrap-back below.
					Tolerance = Twopi;

					// Scale
					Twopi = (float)(Twopi / (ActualZeroPadding * 2));
					K = (int)ActualZeroPadding;
					// The period K is the largest power of two not above the padding, halved when
					// the padding is not itself a power of two.
					Exp2 = Math387.LargestExp2(K);
					if (!Math387.Equal(Exp2, ActualZeroPadding))
						K = Exp2 / 2;
					else
						K = Exp2;

					// Partial linear phase with constant slope
					int PartialLast = Dst.Length - 1;
					for (I = 0; I <= PartialLast; I++)
					{
						// The slope restarts every K samples, which gives a sawtooth phase.
						Dst[I] = (float)(Dst[I] + (I % K) * Twopi);

						// Values above half a turn are pulled down by one full turn.
						if (Dst[I] > Tolerance / 2)
							Dst[I] = (float)(Dst[I] - Tolerance);
					}
					break;
			}

			return Result;
		}

		/*
		===

		## <a name="ArMCovariance"/>    ArMCovariance

		 Modified co variance method for estimation of real or complex AR coefficients

		 ![ArMCovariance](/Images/ArMCovariance.vsd7.gif#skin=skn/white.ico)

		> **PROCEDURE ArMCovariance (Src : TVec; Order : Integer; A : TVec;  VAR E : Float)** 

		__Src__

		: In. Input signal

		
		__Order__

		: In. Filter Order

		
		__A__

		: Out. Filter coefficients (length = Order + 1)

		
		__E__

		: Out. Relative Variance of input signal

		If Order*3/2 > Src.Length an exception is raised

		_Yule-Walcker equations_

		This formulation avoids explicit use of the auto correlation function and instead uses the filter error
		criteria in order to estimate the 'a' parameters. The criterion that is minimized
		is twice the sum of the forward and backward error variances. If we let E[k] denote the forward prediction
		error then the backward prediction error actually turns out to be E[k+M] as we move up in index. This
		means that if we define the column matrix vector **e = [ E[1] E[2] E[3] ... E[N] ]'** we can write the
		prediction error for forward prediction as **e + V1 * a**, where V1 is an N-M by M+1 matrix. For the
		backward prediction, we let **b = [ E[N-M+1] ... E[N-1] E[N] ]'** and write the backward prediction
		error as **b + b* * a***, where in this case we define V2 as a N-M by M+1 matrix of the form,
		which can be written in matrix notation as ... where the * indicates complex conjugation.

		Therefore the total squared error criterion can be written as ...

		V = e' * e + b' * b + 2*a' * (V1' * e + V2' * b + V1' * V1 * a - conj (V2) * b - conj (V2) * conj (V2) * a)

		Using a priori knowledge of e and b we can minimize V with respect to the coefficient vector a by taking the gradient of V with respect to a'
		and setting it to zero which yields ...

		conj (V2' * e + V1 * b) + conj (V1' * V1) * a + V2' * V1 * a - conj (V2' * V2) * a = 0

		_Modified co variance method_

		The coefficients for order N are calculated in a similar way to the original covariance method, but avoiding
		a modification of the signal samples. Therefore the Auto-Regressive coefficients will not be exactly equal
		to zero (as in the original method) at the edges (first N and last N samples). In this case, the prediction form order
		N is : PredictedSignal[n] = sum(1..N; a(k)*signal[n-k]).

		The coefficients are those that minimize the sum of the predicted signal squared error: the error squared
		summed forward over [n-N..Length-1] of the predicted signal minus the actual signal values: E = sum(N..Length-1; PreditecSignal[n] - Signal[n])^2
		*/
		/// <summary>
		/// ArMCovariance* Modified co variance method for estimation of real or complex AR coefficients

		///  ![ArMCovariance](/Images/ArMCovariance.vsd7.gif#skin=skn/white.ico)

		/// </summary>
		public static void ArMCovariance(TVec Src, int Order, TVec A, out float E)
		{
			int I = 0;
			int J = 0;
			int M = 0;
			int Integer1 = 0, Integer2 = 0, InnerMax = 0, Length = 0;

			// Check which size to use
			if (Order * 1.5 > Src.Length)
				throw new Exception("Order*3/2 > x.Length");

			// Instantiate vars as cascaded local variables
			TMtx D, Exx, FCovMat, Temp;
			MtxVec.CreateIt(out D, out Exx, out FCovMat, out Temp);
			TVec TempVec1, TempVec2, TempVec3;
			MtxVec.CreateIt(out TempVec1, out TempVec2, out TempVec3);
			float Tmp = 0;
			TCplx Ref = new TCplx();
			TCplx RC, SC, RTmp;
			RC = new TCplx();
			SC = new TCplx();
			RTmp = new TCplx();

			try
			{
				// Now we create a matrix structured somewhat similar to the data points
				// specfic to the modified convariance method
				// Structure:
				// The 'outer' columns contain the data, the 'inner' contain the delays
				// The first colum starts after the first 'order' number of samples
				// the last column finishes 'order' samples before the end of the
				// data sequence.  Thus the analysis windows neither include any samples
				// of the reverse data nor the forward
				// Ex:
				// 1 2 3 4 10 20   1 2 3 4 10  20
				// 2 3 4 5 20 30   2 3 4 5 20  10
				// 3 4 5 6 30 40 ->3 4 5 6 30  20
				// 4 5 6 7 40 50   4 5 6 7 40  30
				// 5 6 7 8 50 60   5 6 7 8 50  40
				// 6 7 8 9 60 70   6 7 8 8 60  50
				// 7 8 9 1 70 80   7 8 9 0 70  60
				// 8 9 1 2 80 90   8 9 0 1 80  70
				// 9 1 2 3 90 100  9 0 1 2 90  80
				// 10 0 1 2 3 4  0   10 0 1 2 3   0
				// We select a matrix dimensioned by the particular values of Length and Order
				// This makes the matrix multiplication simpler and transpose since
				// MD <> N - M + 1
				D.Size(Src.Length - Order, Order + 1, Src.Complex, false);
				M = D.Rows;
				Length = D.Cols;
				if (!Src.Complex)
				{
					for (J = 0; J < M; J++)
					{
						for (I = 0; I < Length; I++)
						{
							if (J <= I)
								D.Values[J, I] = Src.Values[Order - I + J];
							else
								D.Values[J, I] = Src.Values[J - I + Order];
						}
					}
				}
				else
				{
					for (J = 0; J < M; J++)
					{
						for (I = 0; I < Length; I++)
						{
							if (J <= I)
								D.CValues[J, I] = Src.CValues[Order - I + J];
							else
								D.CValues[J, I] = Src.CValues[J - I + Order];
						}
					}
				}

				Integer1 = 1; // NoTrans
				// Exx is D^H·D, the (Order+1)-square covariance of the lagged windows.
				Exx.Mul(D, D, TMtxOperation.opHerm,
					TMtxOperation.opNone);
				Temp.Transp(D);
				// Dimension of added vector and also the rows taken into account
				InnerMax = Temp.Rows - 2;
				FCovMat.Size(Exx.Cols - 1, Exx.Rows - 1, Src.Complex, false);
				TempVec2.Size(Exx.Rows - 1, Src.Complex);

				if (!Src.Complex)
				{
					int RowLast = InnerMax;
					for (J = 0; J <= RowLast; J++)
					{
						int ColLast = InnerMax;
						for (I = J; I <= ColLast; I++)
						{
							// The matrix is filled in reverse index order with the backward term
							// (dot product of rows of the transpose) added to the forward term
							// Exx, so the forward-backward criterion is solved with one system.
							FCovMat.Values[InnerMax - J, InnerMax - I] =
								(float)(-(
								MtxVecInt.Intrinsic_vsDotProd_32f_p(ref M, Temp.SData, Temp.SDataIndex(J, 0), ref Integer1,
								Temp.SData, Temp.SDataIndex(I, 0), ref Integer1) +
								Exx.Values[Length - J - 1, Length - I - 1]));
							// Only the upper half is computed; the lower half is mirrored because
							// the system is symmetric.
							FCovMat.Values[InnerMax - I, InnerMax - J] = FCovMat.Values[InnerMax - J, InnerMax - I];
						}
					}
					int VecLast = InnerMax;
					for (J = 0; J <= VecLast; J++)
					{
						TempVec2.Values[InnerMax - J] =
							(float)(
							MtxVecInt.Intrinsic_vsDotProd_32f_p(ref M, Temp.SData, Temp.SDataIndex(InnerMax + 1, 0), ref Integer1,
							Temp.SData, Temp.SDataIndex(J, 0), ref Integer1) + Exx.Values[InnerMax + 1 - J, 0]);
					}
				}
				else
				{
					int RowLast = InnerMax;
					for (J = 0; J <= RowLast; J++)
					{
						int ColLast = InnerMax;
						for (I = J; I <= ColLast; I++)
						{
							MtxVecInt.Intrinsic_vcDotProd_32fc_p(ref SC, ref M, Temp.CData, Temp.CDataIndex(J, 0), ref Integer1,
								Temp.CData, Temp.CDataIndex(I, 0), ref Integer1);
							FCovMat.CValues[InnerMax - J, InnerMax - I] =
								Math387.Neg(Math387.CAdd(SC, Exx.CValues[Length - J - 1, Length - I - 1]));
							// The complex branch also copies the same value, without a conjugate,
							// into the mirrored entry.
							FCovMat.CValues[InnerMax - I, InnerMax - J] = FCovMat.CValues[InnerMax - J, InnerMax - I];
						}
					}

					int VecLast = InnerMax;
					for (J = 0; J <= VecLast; J++)
					{
						MtxVecInt.Intrinsic_vcDotProd_32fc_p(ref SC, ref M, Temp.CData, Temp.CDataIndex(InnerMax + 1, 0), ref Integer1,
							Temp.CData, Temp.CDataIndex(J, 0), ref Integer1);
						TempVec2.CValues[InnerMax - J] = Math387.CAdd(SC,
								Exx.CValues[InnerMax + 1 - J, 0]);
					}
				}
				FCovMat.RefineSolution = true;

				// Solved as a symmetric system with iterative refinement, which reduces the
				// rounding error of the single-precision LU.
				FCovMat.LUSolve(TempVec2, TempVec1, TMtxType.mtSymmetric, TMtxOperation.opNone);

				Integer2 = TempVec1.Length;
				// Assgn vector of predictor coefficients
				// with alpha(0) = 1, alpha(1) = a(1) ...alpha(order) = a(order)
				A.Size(Integer2 + 1, false);
				// Coefficient 0 is fixed at 1 and the solved a(1)..a(Order) follow it.
				A.Values[0] = 1;
				A.Values[1] = 0;
				// This copy overwrites A.Values[1], so setting it to 0 just before has no effect
				// when Order ≥ 1.
				A.Copy(TempVec1, 0, 1, TempVec1.Length);

				// Start to calculate the E(n) - the vector of prediction errors
				// by finding a vector of the predicted values, y(n) and
				// subtracting from the vector of original values, y
				Integer2 = Src.Length - Order;
				TempVec2.Size(Integer2, Src.Complex);
				TempVec2.Copy(Src, 0, 0, Src.Length - Order);
				D.Conj();
				TempVec3.TensorProd(TempVec2, D, TMtxType.mtGeneral, TMtxOperation.opNone);

				Integer2 = Exx.Rows - 2;
				TempVec2.Size(TempVec1);
				if (!Src.Complex)
				{
					Tmp = (float)(Exx.Values[0, 0] + Exx.Values[Exx.Rows - 1, Exx.Cols - 1]);
					int ErrLast = Exx.Rows - 2;
					for (J = 0; J <= ErrLast; J++)
						TempVec2.Values[J] = (float)(Exx.Values[0, J + 1] +
							TempVec3.Values[Integer2 - J]);
					// E is half the summed forward and backward error energy divided by the number
					// of rows, Src.Length - Order.
					E = (float)(0.5 / (Src.Length - Order) * (Tmp + TempVec2.DotProd(TempVec1)));
				}
				else
				{
					RC = Math387.CAdd(Exx.CValues[0, 0], Exx.CValues[Exx.Rows -
						1, Exx.Cols - 1]);
					int ErrLast = Exx.Rows - 2;
					for (J = 0; J <= ErrLast; J++)
						TempVec2.CValues[J] = Math387.CAdd(Exx.CValues[0, J + 1],
							TempVec3.CValues[Integer2 - J]);
					Ref = TempVec2.DotProdc(TempVec1);
					RTmp = Math387.CAdd(RC, Ref);
					// For complex data only the real part is kept, since the error energy is real.
					E = (float)(0.5 / (Src.Length - Order) * RTmp.Re);
				}
			}
			finally
			{
				MtxVec.FreeIt(ref D, ref Exx, ref FCovMat, ref Temp);
				MtxVec.FreeIt(ref TempVec1, ref TempVec2, ref TempVec3);
			}
		}
	}
}
