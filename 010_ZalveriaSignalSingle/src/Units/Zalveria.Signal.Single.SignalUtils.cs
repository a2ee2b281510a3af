/*
 * Wraps native signal-processing routines for single-precision TVec vectors: IIR filtering,
 * wavelet decomposition and reconstruction, tone and triangle generators, Goertzel single-bin
 * transforms, phase and frequency wrapping, conjugate spectrum extension and in-place windows. The
 * stateful parts are used in two steps: IirInit/IirInitBQ, WaveletInit, ToneInit and
 * TriangleToneInit fill a state struct, and the processing methods take it by ref. The filter,
 * tone and triangle methods read native handles or phase from that state, so repeated calls
 * continue one stream. One-shot overloads build a temporary state, run the streaming method and,
 * for IIR, release the state with IirFree. Scratch vectors come from MtxVec.CreateIt and are
 * returned with FreeIt in finally blocks.
 */
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using System;
using System.Runtime.InteropServices;
using MtxVec = Zalveria.Math.Single.Units.MtxVec;

namespace Zalveria.Signal.Single.Units
{

	public sealed partial class SignalUtils
	{

		//-------------------------
		// auf basis von nsp

		public static void IirInitBQ(TVec Sos, ref TIirState IirState, bool ComplexData)
		{
			IppStatus status;
			TVec TmpSos;
			// TmpSos is scratch only; the finally block hands it back even when an error is raised
			// during initialization.
			MtxVec.CreateIt(out TmpSos);
			try {
				if (Sos.Length == 0) {
					Math387.ERaise("Taps.Length = 0");
				}
				IirState.Initialized = true;
				if (!ComplexData) {
					IirState.ComplexImpulse = false;
					IirState.NSPIirStatec = IntPtr.Zero;
					TmpSos.RealPart(Sos);
					// The coefficients are passed as a flat list of biquad sections, six values
					// per section, so a 12-value Sos gives 2 sections; any remainder beyond a
					// multiple of six is dropped by the integer division.
					status = Native.IppProxies.__Indirect_ippsIIRInit_BiQuad_32f(ref IirState.NSPIirState, TmpSos.SData, TmpSos.SDataIndex(0), TmpSos.Length / 6, null, 0);
					if (status != IppStatus.ippStsNoErr) {
						Math387.ERaise("ippsIirInitAlloc_Biquadd failed to initialize the filter. Please check the data structure!");
					}
				} else {
					// A complex filter keeps both handles: the real one built from the real part
					// of Sos and the complex one below, so the state can later serve either
					// handle.
					IirState.ComplexImpulse = true;
					TmpSos.RealPart(Sos);
					status = Native.IppProxies.__Indirect_ippsIIRInit_BiQuad_32f(ref IirState.NSPIirState, TmpSos.SData, TmpSos.SDataIndex(0), TmpSos.Length / 6, null, 0);
					if (status != IppStatus.ippStsNoErr) {
						Math387.ERaise("ippsIirInitAlloc_Biquadd failed to initialize the filter. Please check the data structure!");
					}
					// Sos is widened to complex here so the complex biquad handle gets the same
					// sections, now with complex coefficients.
					TmpSos.ExtendToComplex(Sos, true);
					status = Native.IppProxies.__Indirect_ippsIIRInit_BiQuad_32fc(ref IirState.NSPIirStatec, TmpSos.CData, TmpSos.CDataIndex(0), TmpSos.Length / 6, null, 0);
					if (status != IppStatus.ippStsNoErr) {
						Math387.ERaise("ippsIirInitAlloc_Biquaddc failed to initialize the filter. Please check the data structure!");
					}
				}
			} finally {
				MtxVec.FreeIt(ref TmpSos);
			}
		}

		public static void IirInit(TVec Num, TVec Den, ref TIirState IirState, [DefaultParameterValue(false)]bool ComplexData)
		{
			TVec Taps;
			if (Num.Length == 0) {
				throw new Exception("Num.Length = 0");
			}
			if (Den.Length == 0) {
				throw new Exception("Den.Length = 0");
			}
			MtxVec.CreateIt(out Taps);
			try {
				// Num and Den are joined into one taps vector, numerator first, which is the
				// layout the taps-only IirInit overload receives.
				Taps.Copy(Num, Den);
				IirInit(Taps, ref IirState, ComplexData);
			} finally {
				MtxVec.FreeIt(ref Taps);
			}
		}

		public static void IirFilter(TVec Data, TVec Num, TVec Den, [DefaultParameterValue(false)] bool LinearPhase)
		{
			// A fresh state is built per call, so no filter memory carries over between calls.
			// IirInit runs before the try, so IirFree is reached only if initialization got
			// through.
			TIirState IirState = new TIirState();
			IirInit(Num, Den, ref IirState, Data.Complex);
			try {
				IirFilter(Data, ref IirState, LinearPhase);
			} finally {
				IirFree(ref IirState);
			}
		}

		public static void IirFilter(TVec Data, ref TIirState IirState, [DefaultParameterValue(false)] bool LinearPhase)
		{
			TVec Dst;
			MtxVec.CreateIt(out Dst);
			try {
				if (LinearPhase) {
					// For forward-backward filtering the signal is copied into a buffer about 10%
					// longer, e.g. 100 samples become round(110.0) = 110, so the first pass has
					// room to run on past the data before the buffer is reversed.
					Dst.Resize(Data, (int)System.Math.Round(Data.Length * 1.1), true);
					IirFilter(Dst, ref IirState, false);
					Dst.Reverse();
					// The second pass runs over the reversed first-pass output using the same
					// state; filtering once forward and once backward cancels the filter's phase
					// shift.
					IirFilter(Dst, ref IirState, false);
					// The last Data.Length samples of the reversed buffer are reversed back into
					// Data; with 100 samples in a 110 buffer these are indices 10..109, which line
					// up with the original samples.
					Data.Reverse(Dst, Dst.Length - Data.Length, 0, Data.Length);
				} else {
					// The non-linear-phase path filters into a scratch vector and copies back,
					// giving in-place filtering on top of the Src/Dst overload.
					IirFilter(Data, Dst, ref IirState);
					Data.Copy(Dst);
				}
			} finally {
				MtxVec.FreeIt(ref Dst);
			}
		}

		public static void IirFilter(TVec Src, TVec Dst, ref TIirState IirState)
		{
			if (Src.Length == 0) {
				// Empty input returns at once with Dst sized like Src, before the state is
				// checked, so even an uninitialized state is accepted here.
				Dst.Size(Src);
				return;
			}
			// The output is complex whenever either the input or the filter is complex, e.g. a
			// real signal through a complex filter yields complex output.
			Dst.Complex = Src.Complex || IirState.ComplexImpulse;
			Dst.Length = Src.Length;
			if (!IirState.Initialized) {
				Math387.ERaise("not IirState.Initialized");
			}
			if (Src.Complex && !IirState.ComplexImpulse) {
				Math387.ERaise("Src.Complex and not IirState.ComplexImpulse");
			}
			if (!Src.Complex && !IirState.ComplexImpulse) {
				// Real input with a real-only state uses the real handle; this is the only path
				// that uses NSPIirState.
				Native.IppProxies.__Indirect_ippsIIR_32f(Src.SData, Src.SDataIndex(0), Dst.SData, Dst.SDataIndex(0), Src.Length, IirState.NSPIirState);
			} else if (!Src.Complex) {
				// A real input with the complex state is widened to complex (zero imaginary part)
				// so the complex state can be used.
				TVec Temp;
				MtxVec.CreateIt(out Temp);
				try {
					Temp.ExtendToComplex(Src, true);
					Native.IppProxies.__Indirect_ippsIIR_32fc(Temp.CData, Temp.CDataIndex(0), Dst.CData, Dst.CDataIndex(0), Src.Length, IirState.NSPIirStatec);
				} finally {
					MtxVec.FreeIt(ref Temp);
				}
			} else {
				Native.IppProxies.__Indirect_ippsIIR_32fc(Src.CData, Src.CDataIndex(0), Dst.CData, Dst.CDataIndex(0), Src.Length, IirState.NSPIirStatec);
			}
		}

		public static void IirFilter(float Src, out float Dst, ref TIirState IirState)
		{
			// Dst is set to zero first so the out parameter is assigned even when the state is
			// rejected.
			Dst = 0;
			// The single real-sample form works only with a real-only state, because it uses the
			// real handle NSPIirState.
			if (!IirState.ComplexImpulse) {
				Native.IppProxies.__Indirect_ippsIIROne_32f(Src, ref Dst, IirState.NSPIirState);
			} else {
				Math387.ERaise("TFirState may not have complex impulse response!");
			}
		}

		public static void IirFilter([In]TCplx Src, out TCplx Dst, ref TIirState IirState)
		{
			Dst = new TCplx();
			// The single complex-sample form needs a state built with ComplexData, since only that
			// fills NSPIirStatec.
			if (IirState.ComplexImpulse) {
				Native.IppProxies.__Indirect_ippsIIROne_32fc(ref Src, ref Dst, IirState.NSPIirStatec);
			} else {
				Math387.ERaise("TFirState must have complex impulse response!");
			}
		}

		public static void WaveletInit(int DataLength, int Parameter1, int Parameter2, int Level, TWaveletType WaveletType, ref TNSPWtState State)
		{
			int DataOrder;
			int NSPWtType;

			if (DataLength == 0) {
				throw new Exception("Src.Length = 0");
			}

			// DataOrder is the transform's log2 length. The next check passes only when
			// 2^DataOrder equals DataLength, e.g. 1024 gives order 10 while 1000 is rejected.
			DataOrder = Math387.LargestLog2(DataLength);

			if ((long)System.Math.Round((double)Math387.Exp2((float)DataOrder)) != DataLength) {
				Math387.ERaise("DataLength not power of two!");
			}

			if (Parameter1 < 1) {
				Math387.ERaise("Parameter1 < 1");
			}

			// Level may be at most DataOrder-1, so a 1024-sample transform allows up to 9 levels.
			if (Level > DataOrder - 1) {
				throw new Exception("Level > LagestLog2(Src.Length)!");
			}

			// The enum's ordinal is shifted by one to form the integer wavelet type passed to the
			// native initializer.
			NSPWtType = (int)WaveletType + 1;

			Ndspl.nspdWtInit(Parameter1, Parameter2, DataOrder, Level, ref State, NSPWtType);
		}

		public static void WaveletDecompose(TVec Src, TVec Dst, ref TNSPWtState State)
		{
			float[] pSrc = null;
			float[] pDst = null;

			// Only the log2 order is compared with the state, so Src must be as long as the length
			// the state was initialized for.
			if (Math387.LargestLog2(Src.Length) != State.DataOrder) {
				throw new Exception("LargestLog2(Src.Length) <> State.DataOrder");
			}

			if (Src.Complex) {
				throw new Exception("Src.Complex = True!");
			}

			Dst.Size(Src);

			// The native routine works on managed float arrays, so the data is copied out to an
			// array, transformed, and copied back into Dst.
			Src.CopyToArray(ref pSrc);
			Dst.SizeToArray(ref pDst);
			Ndspl.nspdWtDecompose(ref State, pSrc, pDst);
			Dst.CopyFromArray(pDst);
		}

		public static void WaveletReconstruct(TVec Src, TVec Dst, ref TNSPWtState State)
		{
			float[] pSrc = null;
			float[] pDst = null;

			if (Math387.LargestLog2(Src.Length) != State.DataOrder) {
				throw new Exception("LargestLog2(Src.Length) <> State.DataOrder");
			}

			if (Src.Complex) {
				throw new Exception("Src.Complex = True!");
			}

			Dst.Size(Src);

			Src.CopyToArray(ref pSrc);
			Dst.SizeToArray(ref pDst);
			Ndspl.nspdWtReconstruct(ref State, pSrc, pDst);
			Dst.CopyFromArray(pDst);
		}

		public static void WaveletDecompose(TVec Src, TVec DstApprox, TVec DstDetail, ref TNSPWtState State)
		{
			TVec Dst;
			float[] pSrc = null;
			float[] pDst = null;

			if (Src.Length == 0) {
				DstApprox.Size(Src);
				DstDetail.Size(Src);
			} else {
				if (Math387.LargestLog2(Src.Length) != State.DataOrder) {
					throw new Exception("LargestLog2(Src.Length) <> State.DataOrder");
				}

				// Splitting into two halves is valid only for a one-level transform, where the
				// first half of the output is approximation and the second half detail.
				if (State.Level != 1) {
					throw new Exception("WtState.Level <> 1");
				}

				if (Src.Complex) {
					throw new Exception("Src.Complex = True!");
				}

				MtxVec.CreateIt(out Dst);
				try {
					Dst.Size(Src);
					Src.CopyToArray(ref pSrc);
					Dst.SizeToArray(ref pDst);
					Ndspl.nspdWtDecompose(ref State, pSrc, pDst);
					Dst.CopyFromArray(pDst);
					// The first Src.Length/2 coefficients go to DstApprox and the rest to
					// DstDetail, e.g. 8 samples split into 4 and 4.
					Dst.Split(DstApprox, Src.Length / 2, DstDetail);
				} finally {
					MtxVec.FreeIt(ref Dst);
				}
			}
		}

		public static void WaveletReconstruct(TVec SrcApprox, TVec SrcDetail, TVec Dst, ref TNSPWtState State)
		{
			TVec Src;
			float[] pSrc = null;
			float[] pDst = null;

			// Approximation and detail are each half of the signal, so the order is checked on
			// twice their length, e.g. 4+4 coefficients for an order-3 state.
			if (Math387.LargestLog2(SrcApprox.Length * 2) != State.DataOrder) {
				throw new Exception("LargestLog2(Src.Length) <> State.DataOrder");
			}

			if (State.Level != 1) {
				throw new Exception("WtState.Level <> 1");
			}

			if (SrcApprox.Length != SrcDetail.Length) {
				throw new Exception("SrcApprox.Length <> SrcDetail.Length ");
			}

			if (SrcApprox.Complex) {
				throw new Exception("Src.Complex = True!");
			}

			Dst.Size(SrcApprox.Length * 2);

			MtxVec.CreateIt(out Src);
			try {
				// The halves are joined approximation first, the same layout the two-output
				// WaveletDecompose splits.
				Src.Copy(SrcApprox, SrcDetail);
				Src.CopyToArray(ref pSrc);
				Dst.SizeToArray(ref pDst);
				Ndspl.nspdWtReconstruct(ref State, pSrc, pDst);
				Dst.CopyFromArray(pDst);
			} finally {
				MtxVec.FreeIt(ref Src);
			}
		}

		public static void ToneInit(float Freq, float Phase, float Mag, ref TToneState ToneState, [DefaultParameterValue(false)]bool Complex)
		{
			ToneState.Mag = Mag;
			ToneState.Complex = Complex;
			// The frequency is wrapped into one cycle per sample; for real tones it is folded to
			// its absolute value, so Negative can be set only for complex tones.
			Freq = CircularFrequency(Freq, Complex);
			ToneState.Negative = Freq < 0;
			ToneState.Freq = (float)System.Math.Abs(Freq);
			// At 0 or 0.5 cycles per sample the signal is built directly in Tone instead of by the
			// native generator.
			ToneState.EdgeFreq = (Freq == 0) || (Freq == 0.5);
			// Subtracting a quarter period shifts the cosine used in Tone so that the caller's
			// Phase applies to a sine. For example, Phase 0 at Freq 0 produces all zeros, since
			// cos(-PI/2) = 0.
			Phase = (float)(Phase - Math387.TWOPI / 4);
			Phase = CircularPhase(Phase);
			ToneState.Phase = Phase;
			ToneState.Initialized = true;
		}

		public static void Tone(TVec Dst, int SampleCount, float Freq, float Phase, float Mag, [DefaultParameterValue(false)]bool Complex)
		{
			// Dst is sized first because Tone(Dst, ref ToneState) derives the sample count from
			// Dst.Length.
			Dst.Size(SampleCount, Complex);
			TToneState ToneState = new TToneState();

			ToneInit(Freq, Phase, Mag, ref ToneState, Complex);
			Tone(Dst, ref ToneState);
		}

		public static void Tone(TVec Dst, ref TToneState ToneState)
		{
			// An empty Dst returns before any checks, leaving the state and its phase unchanged.
			if (Dst.Length == 0) {
				return;
			}

			if (Dst.Complex != ToneState.Complex) {
				Math387.ERaise("Dst.Complex <> ToneState.Complex");
			}

			if (!ToneState.Initialized) {
				Math387.ERaise("not ToneState.Initialized");
			}

			if (ToneState.EdgeFreq) {
				// Every sample gets Mag*cos(Phase), with the sign alternating at Nyquist, where the
				// phase advances by PI a sample so that later calls continue the same sequence.
				Dst.SetVal((float)(ToneState.Mag * System.Math.Cos(ToneState.Phase)));
				if (ToneState.Freq == 0.5) {
					for (int i = 1; i < Dst.Length; i += 2) Dst.Values[i] = -Dst.Values[i];
					// At frequency 0 the phase is left as is, since every sample is the same
					// constant.
					ToneState.Phase = CircularPhase((float)(ToneState.Phase + Math387.PI * Dst.Length));
				}
				return;
			}

			if (!Dst.Complex) {
				// The native generator advances ToneState.Phase by ref, so a following call
				// carries on from the last sample without a phase jump.
				Native.IppProxies.__Indirect_ippsTone_32f(Dst.SData, Dst.SDataIndex(0), Dst.Length, ToneState.Mag, ToneState.Freq, ref ToneState.Phase, IppHintAlgorithm.IppAlgHintNone);
			} else {
				Native.IppProxies.__Indirect_ippsTone_32fc(Dst.CData, Dst.CDataIndex(0), Dst.Length, ToneState.Mag, ToneState.Freq, ref ToneState.Phase, IppHintAlgorithm.IppAlgHintNone);
				// Only the absolute frequency reaches the generator; conjugating the complex
				// output turns it back into the negative-frequency tone.
				if (ToneState.Negative) Dst.Conj();
			}
		}

		public static void TriangleToneInit(float Freq, float Phase, float Mag, float Asym, ref TTriangleState ToneState, [DefaultParameterValue(false)] bool Complex)
		{
			ToneState.Complex = Complex;
			ToneState.Freq = CircularFrequency(Freq, Complex);
			// Unlike ToneInit, no quarter-period shift is applied; the phase is only wrapped into
			// 0..2*PI.
			ToneState.Phase = CircularPhase(Phase);
			ToneState.Mag = Mag;
			// Asymmetry is clamped into -PI..PI, so out-of-range values are saturated instead of
			// rejected.
			ToneState.Asym = Math387.EnsureRange((float)(-Math387.PI), Asym, Math387.PI);
			ToneState.Initialized = true;
		}

		public static void TriangleTone(TVec Dst, ref TTriangleState ToneState)
		{
			if (Dst.Length == 0) {
				return;
			}

			if (Dst.Complex != ToneState.Complex) {
				Math387.ERaise("Dst.Complex <> ToneState.Complex");
			}

			if (!ToneState.Initialized) {
				Math387.ERaise("not ToneState.Initialized");
			}

			if (!Dst.Complex) {
				// As with Tone, the phase is updated by ref so consecutive blocks join seamlessly.
				Native.IppProxies.__Indirect_ippsTriangle_32f(Dst.SData, Dst.SDataIndex(0), Dst.Length, ToneState.Mag, ToneState.Freq, ToneState.Asym, ref ToneState.Phase);
			} else {
				Native.IppProxies.__Indirect_ippsTriangle_32fc(Dst.CData, Dst.CDataIndex(0), Dst.Length, ToneState.Mag, ToneState.Freq, ToneState.Asym, ref ToneState.Phase);
			}
		}


		//-------------------------
		// goertzel

		static internal TCplx Bonzanigo([In] TCplx X, float Freq, int Len)
		{
			TCplx Result;

			// Len is incremented and then used as Len-1, so the rotation angle is 2*PI*Freq*N for
			// the original length N.
			Len += 1;
			Freq = (float)(2 * Freq * Math387.PI);
			float phase = (float)((double)Freq * (Len - 1));
			float cp = (float)Borland.Delphi.Units.System.Cos(phase);
			// The sine is negated so the result is X multiplied by e^(-j*phase); e.g. Freq 0.25
			// and N 4 give phase 2*PI, and X comes back unchanged.
			float sp = (float)-Borland.Delphi.Units.System.Sin(phase);

			Result.Re = cp * X.Re - sp * X.Im;
			Result.Im = sp * X.Re + cp * X.Im;
			return Result;
		}

		public static TCplx Goertz(TVec Src, float Freq)
		{
			TCplx Result = new TCplx();

			// Real input allows frequencies in (0, 0.5) and complex input allows (0, 1), both in
			// cycles per sample.
			if ((!Src.Complex) && (Freq >= 0.5)) {
				throw new EMtxVecInvalidArgument("(not Complex) and (Freq >= 0.5)");
			}

			if (Freq >= 1) {
				throw new EMtxVecInvalidArgument("Freq >= 1)");
			}

			if (Freq <= 0) {
				throw new EMtxVecInvalidArgument("Freq <= 0)");
			}

			// An empty Src skips the native call and returns the zero-initialized Result.
			if (Src.Length != 0) {
				if (!Src.Complex) {
					Native.IppProxies.__Indirect_ippsGoertz_32f(Src.SData, Src.SDataIndex(0), Src.Length, ref Result, Freq);
				} else {
					Native.IppProxies.__Indirect_ippsGoertz_32fc(Src.CData, Src.CDataIndex(0), Src.Length, ref Result, Freq);
				}

				// The raw Goertzel value is rotated by the frequency times the length before it is
				// returned.
				Result = Bonzanigo(Result, Freq, Src.Length);
			}
			return Result;
		}

		public static void GoertzTwo(TVec Src, float Freq0, float Freq1, ref TCplx Result0, ref TCplx Result1)
		{
			// Despite its name, ImLambda carries the two input frequencies, and ReLambda receives
			// the two complex results.
			ippTwoSamples ImLambda;
			ippTwoCplx ReLambda = new ippTwoCplx();

			if (( !Src.Complex) && (Freq0 >= 0.5)) {
				throw new EMtxVecInvalidArgument("(not Src.Complex) and (Freq0 >= 0.5)");
			}

			if (Freq0 >= 1) {
				throw new EMtxVecInvalidArgument("Freq0 >= 1)");
			}

			if (Freq0 <= 0) {
				throw new EMtxVecInvalidArgument("Freq0 <= 0)");
			}

			if ((!Src.Complex) && (Freq1 >= 0.5)) {
				throw new EMtxVecInvalidArgument("(not Src.Complex) and (Freq1 >= 0.5)");
			}

			if (Freq1 >= 1) {
				throw new EMtxVecInvalidArgument("Freq1 >= 1)");
			}

			if (Freq1 <= 0) {
				throw new EMtxVecInvalidArgument("Freq1 <= 0)");
			}

			// With an empty Src the native call is skipped and Result0 and Result1 keep whatever
			// the caller passed in.
			if (Src.Length != 0) {
				ImLambda.Param0 = Freq0;
				ImLambda.Param1 = Freq1;
				if (!Src.Complex) {
					Native.IppProxies.__Indirect_ippsGoertzTwo_32f(Src.SData, Src.SDataIndex(0), Src.Length, ref ReLambda, ref ImLambda);
				} else {
					Native.IppProxies.__Indirect_ippsGoertzTwo_32fc(Src.CData, Src.CDataIndex(0), Src.Length, ref ReLambda, ref ImLambda);
				}
				Result0 = Bonzanigo(ReLambda.Param0, Freq0, Src.Length);
				Result1 = Bonzanigo(ReLambda.Param1, Freq1, Src.Length);
			}
		}

		public static void Goertz(TVec Src, TVec Freq, TVec Dst)
		{
			int i, k, imax, kmax;
			// Dst is made complex with one bin per entry of Freq; an empty Freq leaves nothing to
			// compute.
			Dst.Size(Freq, true);
			TCplx Temp0 = new TCplx(), Temp1 = new TCplx();

			if (Dst.Length != 0) {
				if (Src.Length == 0) {
					Dst.SetZero();
				} else {
					// Every frequency is validated up front, so a bad entry raises before any bin
					// is computed.
					if (!Src.Complex) {
						imax = Freq.Length - 1;
						for (i = 0; i <= imax; i++) {
							if (Freq[i] >= 0.5) {
								throw new EMtxVecInvalidArgument("(not Src.Complex) and (Freq[i] >= 0.5)");
							}
							if (Freq[i] <= 0) {
								throw new EMtxVecInvalidArgument("Freq[i] <= 0)");
							}
						}
					} else {
						kmax = Freq.Length - 1;
						for (k = 0; k <= kmax; k++) {
							if (Freq[k] >= 1) {
								throw new EMtxVecInvalidArgument("Freq[i] >= 1)");
							}
							if (Freq[k] <= 0) {
								throw new EMtxVecInvalidArgument("Freq[i] <= 0)");
							}
						}
					}
					int ie;
					// Frequencies are handled in pairs through GoertzTwo; with 5 frequencies the
					// pairs are (0,1) and (2,3), and index 4 is left for the single Goertz below.
					for (i = 0; i <= (Freq.Length / 2) - 1; i++) {
						ie = i << 1;
						GoertzTwo(Src, Freq[ie], Freq[ie + 1], ref Temp0, ref Temp1);
						Dst.CValues[ie] = Temp0;
						Dst.CValues[ie + 1] = Temp1;
					}

					if ((Freq.Length % 2) != 0) {
						ie = Dst.Length - 1;
						Dst.CValues[ie] = Goertz(Src, Freq[ie]);
					}
				}
			}
		}

		//-------------------------
		// Circular Functions

		public static float CircularPhase(float Phase)
		{
			if (Phase < 0) {
				// A negative phase is raised by whole multiples of 2*PI until it is positive, e.g.
				// -PI/2 gets trunc(0.25+1)=1 period added and becomes 3*PI/2.
				Phase = (float)(Phase + System.Math.Truncate(System.Math.Abs(Phase / Math387.TWOPI) + 1) * Math387.TWOPI);
			}
			if (Phase > 0) {
				Phase = Math387.Rem(Phase, Math387.TWOPI);
			}
			// Phase is now within 0 <= Phase < 2*PI
			float Result = Phase;
			return Result;
		}

		public static float CircularFrequency(float Freq, [DefaultParameterValue(false)]bool Complex)
		{
			float Result;

			if (Freq >= 0) {
				// Shifting by half a cycle before the remainder and back afterwards wraps the
				// frequency into one cycle centred on zero, e.g. 0.7 becomes Rem(1.2,1)-0.5 =
				// -0.3, which a real signal then folds to 0.3.
				Result = (float)(Math387.Rem((float)(Freq + 0.5), 1) - 0.5);
			} else {
				Result = (float)(Math387.Rem((float)(Freq - 0.5), 1) + 0.5);
			}

			if (!Complex) {
				Result = (float)System.Math.Abs(Result);
			}
			return Result;
		}


		//-------------------------
		// ConjExtend

		public static TVec ConjExtend(TVec Src)
		{
			int SrcLength;
			// The result is the same vector as Src, which is modified in place; an empty Src is
			// returned unchanged.
			TVec Result = Src;

			if (Src.Length != 0) {
				if (!Src.Complex) {
					throw new Exception("not Src.Complex");
				}

				SrcLength = Src.Length;
				// A half spectrum of N+1 bins (DC to Nyquist) is grown in place to 2N bins; the
				// upper half, bins N+1..2N-1, is filled with conjugates of bins N-1..1.
				Src.Resize((SrcLength - 1) * 2, false);
				Native.IppProxies.__Indirect_ippsConjCcs_32fc(Src.CData, Src.CDataIndex(0), Src.CData, Src.CDataIndex(0), Src.Length);
			}
			return Result;
		}


		//-------------------------
		// Window Functions

		public static TVec Bartlett(TVec Src)
		{
			TVec Result = Bartlett(Src, 0, Src.Length);
			return Result;
		}

		public static TVec Bartlett(TVec Src,
													int Index,
													int Len)
		{
			TVec Result = Src;
			// ValidateParams may adjust Len, which is passed by ref, before it is used.
			Src.ValidateParams(Index, ref Len);

			// Windows shorter than 3 samples leave Src untouched.
			if (Len >= 3) {
				if (!Src.Complex) {
					Native.IppProxies.__Indirect_ippsWinBartlett_32f_I(Src.SData, Src.SDataIndex(Index), Len);
				} else {
					Native.IppProxies.__Indirect_ippsWinBartlett_32fc_I(Src.CData, Src.CDataIndex(Index), Len);
				}
			}
			return Result;
		}

		public static TVec Blackman(TVec Src,
													float alfa,
													TSignalWindowMode WindowMode)
		{
			TVec Result = Blackman(Src, alfa, WindowMode, 0, Src.Length);
			return Result;
		}

		public static TVec Blackman(TVec Src,
													float alfa,
													TSignalWindowMode WindowMode,
													int Index,
													int Len)
		{
			TVec Result = Src;
			Src.ValidateParams(Index, ref Len);

			// Fewer than 4 samples, or any mode other than symmetric or periodic, leave Src
			// unchanged.
			if (Len >= 4) {
				switch (WindowMode) {
					case TSignalWindowMode.wmSymmetric:
						if (!Src.Complex) {
							Native.IppProxies.__Indirect_ippsWinBlackman_32f_I(Src.SData, Src.SDataIndex(Index), Len, alfa);
						} else {
							Native.IppProxies.__Indirect_ippsWinBlackman_32fc_I(Src.CData, Src.CDataIndex(Index), Len, alfa);
						}
						break;

					case TSignalWindowMode.wmPeriodic:
						// DFT Periodic Implementation uses N+1 Samples as Argument to Window Function
						TVec Temp; MtxVec.CreateIt(out Temp);
						try {
							// A window of Len+1 ones is shaped and only its first Len values are
							// multiplied into Src at Index; e.g. Len 8 uses the first 8 points of
							// a 9-point Blackman window.
							Temp.Size(Len + 1, Src.Complex);
							Temp.SetVal(1);
							if (!Src.Complex) {
								Native.IppProxies.__Indirect_ippsWinBlackman_32f_I(Temp.SData, Temp.SDataIndex(0), Temp.Length, alfa);
							} else {
								Native.IppProxies.__Indirect_ippsWinBlackman_32fc_I(Temp.CData, Temp.CDataIndex(0), Temp.Length, alfa);
							}
							Src.Mul(Temp, 0, Index, Len);
						} finally {
							MtxVec.FreeIt(ref Temp);
						}
						break;

				}
			}
			return Result;
		}

		public static TVec BlackmanExact(TVec Src,
													TSignalWindowMode WindowMode)
		{
			// Applies the exact Blackman window over the whole vector, from index 0 for Src.Length
			// samples.
			TVec Result = BlackmanExact(Src, WindowMode, 0, Src.Length);
			return Result;
		}
	}
}
