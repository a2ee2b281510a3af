/*
 * Designs, initializes and runs signal filters over the native ipps routines. FirInit fills a
 * TFirState with native FIR handles that the FirFilter overloads read and FirFree releases, so
 * calls go init, filter, free; IirInit and IirFree do the same for TIirState. SampleAndDecayFilter
 * and SampleAndHoldFilter are envelope filters that carry their last output across blocks in a
 * TSampleAndHoldState. NotchFilter and DcFilter fill numerator and denominator coefficient
 * vectors, and GroupDelay and GroupDelay2 compute a filter's group delay from its FFT.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single.Units
{
	public sealed partial class SignalUtils
	{
		/// <summary>
		/// Builds three native states from the same taps: State_Re and State_Im from the real part,
		/// and Statec from the taps extended to complex. When both resampling factors are 1 the
		/// single-rate ipps routine is used; otherwise the multirate one gets the factors and
		/// delays. Empty taps or a factor below 1 throw before anything is allocated.
		/// </summary>
		public static void FirInit(TVec FirTaps, ref TFirState FirState, int UpSample = 1, int UpDelay = 0, int DownSample = 1, int DownDelay = 0)
		{
			IppStatus msg;
			TVec Taps;
			MtxVec.CreateIt(out Taps);
			
			try
			{
			
				if(FirTaps.Length == 0)
				{
					throw new Exception("FIRTaps.Length = 0");
				}

				if((DownSample < 1) || (UpSample < 1))
				{
					throw new Exception("(DownSample < 1) or (UpSample < 1)");
				}
			
				FirState.UpSample = UpSample;
				FirState.DownSample = DownSample;
				FirState.Initialized = true;
				FirState.ComplexImpulse = FirTaps.Complex;
				// Both real-valued states are built from these same real taps. Each keeps its own
				// history, so the real and imaginary parts of a complex signal can be filtered
				// separately without mixing.
				Taps.RealPart(FirTaps);

				if((UpSample == 1) && (DownSample == 1))
				{
					msg = SignalUtils.ippsFirInitAlloc(ref FirState.State_Re, Taps.SData, Taps.SDataIndex(0), Taps.Length);

					if(msg != IppStatus.ippStsNoErr)
					{
						throw new Exception("ippsFirInitAllocd failed with error " + Math387.IntToStr((int)msg));
					}

					msg = SignalUtils.ippsFirInitAlloc(ref FirState.State_Im, Taps.SData, Taps.SDataIndex(0), Taps.Length);

					if(msg != IppStatus.ippStsNoErr)
					{
						throw new Exception("ippsFirInitAllocd failed with error " + Math387.IntToStr((int)msg));
					}
				}
				else
				{
					msg = SignalUtils.ippsFirMRInitAlloc(ref FirState.State_Re, Taps.SData, Taps.SDataIndex(0), Taps.Length, UpSample, UpDelay, DownSample, DownDelay);
					
					if(msg != IppStatus.ippStsNoErr)
					{
						throw new Exception("ippsFirMRInitAllocd failed with error " + Math387.IntToStr((int)msg));
					}

					msg = SignalUtils.ippsFirMRInitAlloc(ref FirState.State_Im, Taps.SData, Taps.SDataIndex(0), Taps.Length, UpSample, UpDelay, DownSample, DownDelay);

					if(msg != IppStatus.ippStsNoErr)
					{
						throw new Exception("ippsFirMRInitAllocd failed with error " + Math387.IntToStr((int)msg));
					}
				}

				Taps.ExtendToComplex(FirTaps, true);

				if((UpSample == 1) && (DownSample == 1))
				{
					SignalUtils.ippsFirInitAlloc(ref FirState.Statec, Taps.CData, Taps.CDataIndex(0), Taps.Length);
				}
				else
				{
					SignalUtils.ippsFirMRInitAlloc(ref FirState.Statec, Taps.CData, Taps.CDataIndex(0), Taps.Length, UpSample, UpDelay, DownSample, DownDelay);
				}
			}
			finally
			{
				MtxVec.FreeIt(ref Taps);
			}
		}

		/// <summary>
		/// Releases each handle that is non-zero and clears Initialized; on a state that is not
		/// initialized it does nothing.
		/// </summary>
		public static void FirFree(ref TFirState FirState)
		{
			if(FirState.Initialized)
			{
				if(FirState.State_Re != IntPtr.Zero) 
				{
					SignalUtils.ippsFirFree(FirState.State_Re);
				}
				
				if(FirState.State_Im != IntPtr.Zero) 
				{
					SignalUtils.ippsFirFree(FirState.State_Im);
				}
				
				if(FirState.Statec != IntPtr.Zero) 
				{
					SignalUtils.ippsFirFreeC(FirState.Statec);
				}

				FirState.Initialized = false;
			}
		}

		/// <summary>
		/// Filters one real sample with State_Re. A state built from complex taps is refused; Dst
		/// is set to zero first so the out parameter is assigned before the error is raised.
		/// </summary>
		public static void FirFilter([In] float Src, out float Dst, ref TFirState FirState)
		{
			if(!FirState.ComplexImpulse)
			{
				SignalUtils.ippsFirOne(Src, out Dst, FirState.State_Re);
			}
			else
			{
				Dst = 0.0f;
				Math387.ERaise("TFirState may not have complex impulse response for real valued data!");
			}
		}

		/// <summary>
		/// With complex taps the sample goes through Statec. With real taps the real and imaginary
		/// parts go through State_Re and State_Im separately.
		/// </summary>
		public static void FirFilter([In] TCplx Src, out TCplx Dst, ref TFirState FirState)
		{
			if(FirState.ComplexImpulse)
			{
				SignalUtils.ippsFirOneC(ref Src, out Dst, FirState.Statec);
			}
			else
			{	
				SignalUtils.ippsFirOne(Src.Re, out Dst.Re, FirState.State_Re);

				if(FirState.State_Im == IntPtr.Zero)
				{
					Math387.ERaise("FirFilter: Real taps are used to filter complex signal. Use FirFilterCplx to initializate the Filter!");
				}

				SignalUtils.ippsFirOne(Src.Im, out Dst.Im, FirState.State_Im);
			}
		}

		/// <summary>
		/// An empty Src only resizes Dst and returns, even if the state is not initialized. For
		/// example, 12 inputs with UpSample 3 and DownSample 4 give 12*3/4 = 9 outputs, and 12/4 =
		/// 3 is passed as the count. Because of the divisibility check, the rounding matches
		/// integer division.
		/// </summary>
		public static void FirFilter(TVec Src, TVec Dst, ref TFirState FirState)
		{
			TVec Temp, TempRe = null, TempIm = null, TempDst = null;

			if(Src.Length == 0)
			{
				Dst.Size(Src);
			}
			else
			{
				if(!FirState.Initialized)
				{
					Math387.ERaise("First.Initialized = false");
				}
		
				// The output is complex if either the data or the taps are complex.
				Dst.Complex = (Src.Complex || FirState.ComplexImpulse);
	
				// Src.Length must divide evenly by DownSample, since each iteration below
				// takes DownSample input samples and gives UpSample outputs.
				if(Src.Length % FirState.DownSample != 0)
				{
					Math387.ERaise("FirFilter: (Input.Length mod FirSate.DownSample) <> 0");
				}

				Dst.Length = (Src.Length * FirState.UpSample) / FirState.DownSample;

				if(!Src.Complex) 
				{
					if(FirState.ComplexImpulse)
					{
						MtxVec.CreateIt(out Temp);
				
						try
						{
							// Real data with complex taps is first made complex so it can pass
							// through Statec.
							Temp.ExtendToComplex(Src, true);
							SignalUtils.ippsFirManyC(Temp.CData, Temp.CDataIndex(0), Dst.CData, Dst.CDataIndex(0), (int)System.Math.Round((double)Src.Length / FirState.DownSample), FirState.Statec);
						}
						finally
						{
							MtxVec.FreeIt(ref Temp);
						}
					}
					else
					{
						SignalUtils.ippsFirMany(Src.SData, Src.SDataIndex(0), Dst.SData, Dst.SDataIndex(0), (int)System.Math.Round((double)Src.Length / FirState.DownSample), FirState.State_Re);
					}
				} 
				else
					if(!FirState.ComplexImpulse)
				{
					if(FirState.State_Im == IntPtr.Zero)
					{
						Math387.ERaise("FirFilter: Real taps are used to filter complex signal. Use FirFilterCplx to initializate the Filter!");
					}
					
					MtxVec.CreateIt(out Temp, out TempRe, out TempIm, out TempDst);
				
					try
					{
						// The first vector filled by CplxToReal is filtered with State_Re and
						// becomes the real part of Dst; the second is filtered with State_Im and
						// becomes the imaginary part.
						Src.CplxToReal(Temp, TempRe);
						TempIm.Size(Dst.Length);
						TempDst.Size(Dst.Length);
                    
						SignalUtils.ippsFirMany(Temp.SData, Temp.SDataIndex(0), TempIm.SData, TempIm.SDataIndex(0), (int)System.Math.Round((double)Src.Length / FirState.DownSample), FirState.State_Re);
						SignalUtils.ippsFirMany(TempRe.SData, TempRe.SDataIndex(0), TempDst.SData, TempDst.SDataIndex(0), (int)System.Math.Round((double)Src.Length / FirState.DownSample), FirState.State_Im);
						Dst.RealToCplx(TempIm, TempDst);
					}
					finally
					{
						MtxVec.FreeIt(ref Temp, ref TempRe, ref TempIm, ref TempDst);	
					}
				}
				else
				{
					if(FirState.State_Im == IntPtr.Zero)
					{
						Math387.ERaise("FirFilter: Use FirFilterCplx to initializate the Filter!");
					}

					SignalUtils.ippsFirManyC(Src.CData, Src.CDataIndex(0), Dst.CData, Dst.CDataIndex(0), (int)System.Math.Round((double)Src.Length / FirState.DownSample), FirState.Statec);
				}
			}
		}

		/// <summary>
		/// Runs the taps once over Data in place with a temporary state that is always freed. Data
		/// is first extended by FirTaps.Length samples so the delayed tail is produced, and that
		/// padded length must divide by DownSample. The output is then read starting at half the
		/// scaled filter length. For example, 31 taps with UpSample 2 give an offset of 62, so
		/// copying starts at Buffer index 31.
		/// </summary>
		public static void FirFilter(TVec Data, TVec FirTaps, int UpSample = 1, int DownSample = 1)
		{
			int offset;
			TFirState FirState = new TFirState();
			TVec Buffer;

			if(Data.Length != 0)
			{
				MtxVec.CreateIt(out Buffer);
	
				try
				{
					FirInit(FirTaps, ref FirState, UpSample, 0, DownSample, 0);
					Data.Resize(Data.Length + FirTaps.Length, true);
					FirFilter(Data, Buffer, ref FirState);
					offset = (FirTaps.Length * UpSample) / DownSample; // filter delay
					// Shrinks Data back to its length before padding, which sets how many samples
					// are copied from Buffer.
					Data.Resize(Data.Length - FirTaps.Length, false);
					Data.Copy(Buffer, offset / 2, 0, Data.Length);
				}
				finally
				{
					FirFree(ref FirState);
					MtxVec.FreeIt(ref Buffer);
				}
			}
		}

		/// <summary>
		/// Each sample becomes the larger of itself and Decay times the previous output. Because
		/// the previous value may already be raised, peaks fall away geometrically. For example,
		/// Data [1,0,0] with Decay 0.5 and a state of 0 becomes [1,0.5,0.25]. State.Value carries
		/// the last output into the next call; the real path uses only its Re part.
		/// </summary>
		public static void SampleAndDecayFilter(TVec Data, ref TSampleAndHoldState State, float Decay = 0.99f)
		{
			int i;
			float val;
			TCplx cval;

			if(Data.Length != 0)
			{
				if(Data.Complex)
				{
					cval = Math387.CMul(Decay, State.Value);

					// The first sample is compared with the decayed value left by the previous
					// block.
					if(Math387.Bigger(cval, Data.CValues[0]))
					{
						Data.CValues[0] = cval;
					}

					for(i = 1; i < Data.Length; i++)
					{
						cval = Math387.CMul(Decay, Data.CValues[i - 1]);
						
						if(Math387.Bigger(cval, Data.CValues[i]))
						{
							Data.CValues[i] = cval;
						}
					}

					State.Value = Data.Lastc();
				}
				else
				{
					if(Data.Length != 0)
					{
						val = (float)(Decay * State.Value.Re);

						if(val > Data.Values[0])
						{
							Data.Values[0] = val;
						}
						
						for(i = 1; i < Data.Length; i++)
						{
							val = (float)(Decay * Data.Values[i - 1]);
						
							if(val > Data.Values[i])
							{
								Data.Values[i] = val;
							}
						}

						State.Value.Re = Data.Last();
					}
				}
			}
		}

		/// <summary>
		/// Where the signal does not rise, the previous value is repeated for up to Hold samples,
		/// then the input is let through once and the count restarts. A rise resets the count at
		/// once. For example, with Hold 2, a state value of 0 and Data [5,1,1,1], the result is
		/// [5,5,5,1] and State.Hold ends at 1. The count and the last value persist in State across
		/// calls.
		/// </summary>
		public static void SampleAndHoldFilter(TVec Data, ref TSampleAndHoldState State, int Hold)
		{
			int i;
			int hold; 

			if(Data.Length != 0)
			{
				hold = State.Hold;

				if(Data.Complex)
				{
					if(Math387.Smaller(State.Value, Data.CValues[0]))
					{
						hold = 0;
					}
					else
					{
						if(hold >= Hold)
						{
							hold = 0;
						}
						else
						{
							Data.CValues[0] = State.Value;
						}

						// Both a held sample and a released one increment the counter, so after a
						// release it is 1, not 0.
						hold++;
					}
				
					for(i = 1; i < Data.Length; i++)
					{
						if(Math387.Smaller(Data.CValues[i - 1], Data.CValues[i]))
						{
							hold = 0;
						}
						else
						{
							if(hold >= Hold)
							{
								hold = 0;
							}
							else
							{
								Data.CValues[i] = Data.CValues[i - 1];
							}
						
							hold++;
						}
					}

					State.Value = Data.CValues[Data.Length - 1];
					State.Hold = hold;

				}
				else
				{
					if(State.Value.Re < Data.DefaultArray[0])
					{
						hold = 0;
					}
					else
					{
						if(hold >= Hold)
						{
							hold = 0;
						}
						else
						{
							Data.DefaultArray[0] = State.Value.Re;
						}

						hold++;
					}
				
					for(i = 1; i < Data.Length; i++)
					{
						if(Data.DefaultArray[i - 1] < Data.DefaultArray[i])
						{
							hold = 0;
						}
						else
						{
							if(hold >= Hold)
							{
								hold = 0;
							}
							else
							{
								Data.DefaultArray[i] = Data.DefaultArray[i - 1];
							}
						
							hold++;
						}
					}

					State.Value.Re = Data.DefaultArray[Data.Length - 1];
					State.Hold = hold;
				}
			}
		}

		/// <summary>
		/// Places two zeros on the unit circle at angle wo and two poles at radius r at the same
		/// angle. wo is 2*pi*NotchFrequency/FS, so with the default FS of 2, frequency 0.5 gives wo
		/// = pi/2, cos 0, num [1,0,1] and den [1,0,r*r].
		/// </summary>
		public static void NotchFilter(float NotchFrequency, float r,
			TVec num, TVec den, float FS = 2.0f)
		{
			float wo;
			
			if(!Math387.CheckRange(0.0f, r, 1.0f))
			{
				Math387.ERaise("not (0 < r < 1)");
			}

			if(!Math387.CheckRange(0.0f, NotchFrequency, (float)(FS / 2.0)))
			{
				Math387.ERaise("not (0 < NotchFrequency < FS/2)");
			}

			wo = (float)(NotchFrequency / FS * 2.0 * Math387.PI);

			num.SetIt(false, new float[] { 1.0f, (float)(-2.0 * Borland.Delphi.Units.System.Cos(wo)), 1.0f });
			den.SetIt(false, new float[] { 1.0f, (float)(-2.0 * r * Borland.Delphi.Units.System.Cos(wo)), (float)(r * r) });
		}

		/// <summary>
		/// One step of y = alpha*yPrev + x - xPrev. State.Re holds the previous output and State.Im
		/// the previous input, so a zeroed TCplx starts the filter at rest.
		/// </summary>
		public static float DcFilter(float NewValue, ref TCplx State, float alpha = 0.99f)
		{
			float FResult;

			FResult = (float)(alpha * State.Re + (NewValue - State.Im));
			State.Re = FResult;
			State.Im = NewValue;

			return FResult;
		}

		public static void DcFilter(float TransitionBandwidth, float FS, TVec num, TVec den)
		{
		    float alpha;

			if(!Math387.CheckRange(0.0f, TransitionBandwidth, (float)(FS * 0.5)))
			{
				Math387.ERaise("0 < TransitionBandwidth < FS/2");
			}

			// For example, FS 1000 and TransitionBandwidth 10 give alpha = 1 - pi/100, about
			// 0.9686.
			alpha = (float)(1.0 - TransitionBandwidth / FS * Math387.PI);
			DcFilter(alpha, num, den);
		}

		/// <summary>
		/// Fills the first-order difference numerator and the one-pole denominator, then scales the
		/// numerator by alpha/(alpha+0.5*(1-alpha)), which is 2*alpha/(1+alpha); for alpha 0.99
		/// that is about 0.99497.
		/// </summary>
		public static void DcFilter(float alpha, TVec num, TVec den)
		{
			num.SetIt(false, new float[] { 1.0f, -1.0f });
			den.SetIt(false, new float[] { 1.0f, (float)(-alpha) });
			num.Scale((float)(alpha / (alpha + 0.5 * (1.0 - alpha))));
		}

		/// <summary>
		/// The FFT length is the power of two that LargestExp2 returns for the longer coefficient
		/// vector times ZeroPadding. Per bin, the cross term between the spectrum and its
		/// difference is divided by the power spectrum. With a denominator, the same quantity for
		/// den is computed and subtracted.
		/// </summary>
		public static void GroupDelay2(TVec GrpDelay, TVec Num, TVec den = null, int ZeroPadding = 1)
		{
			int FFTLSize, i;
			TVec HArg, HAmpsq, GTemp, TaCommon;

			if(ZeroPadding < 1)
			{
				Math387.ERaise("ZeroPadding < 1");
			}

			MtxVec.CreateIt(out HArg, out HAmpsq, out GTemp, out TaCommon);

			try
			{

				if(den != null)
				{
					FFTLSize = Math387.Max(Num.Length, den.Length);
				}
				else
				{
					FFTLSize = Num.Length;
				}
			
				FFTLSize = Math387.LargestExp2(FFTLSize * ZeroPadding);

				// H
				if(den == null)
				{
					TaCommon.Resize(Num, FFTLSize, true);
					HArg.FFT(TaCommon);
					GrpDelay.Size(HArg.Length);
					HAmpsq.PowerSpectrum(HArg);
		
					// G
					TaCommon.Difference(HArg);

					for(i = 0; i < HArg.Length; i++)
					{
						GrpDelay.Values[i] = (float)(TaCommon.CValues[i].Re * HArg.CValues[i].Im - HArg.CValues[i].Re * TaCommon.CValues[i].Im);
					}
				
					GrpDelay.Divide(HAmpsq);
				}
				else
				{
					MtxVec.CreateIt(out TVec Den, out TVec GDen, out TVec DAmpsq);

					try
					{
						TaCommon.Resize(Num, FFTLSize, true);
						HArg.FFT(TaCommon);
						TaCommon.Resize(den, FFTLSize, true);
						GTemp.FFT(TaCommon);
						TaCommon.Difference(HArg);
						// Each difference is scaled by FFTLSize over the length of its own
						// coefficient vector before the cross terms are formed.
						TaCommon.Scale((float)FFTLSize / Num.Length);
						HAmpsq.Difference(GTemp);
						HAmpsq.Scale((float)FFTLSize / den.Length);

						GrpDelay.Size(HArg.Length);
						GDen.Size(GTemp.Length);
					
						for(i = 0; i < HArg.Length; i++)
						{
							GrpDelay.Values[i] = (float)(TaCommon.CValues[i].Re * HArg.CValues[i].Im - TaCommon.CValues[i].Im * HArg.CValues[i].Re);
							GDen.Values[i] = (float)(HAmpsq.CValues[i].Re * GTemp.CValues[i].Im - HAmpsq.CValues[i].Im * GTemp.CValues[i].Re);
						}
									
						Den.PowerSpectrum(HArg);
						DAmpsq.PowerSpectrum(GTemp);

						GrpDelay.Divide(Den);
						GDen.Divide(DAmpsq);

						GrpDelay.Sub(GDen);
					}
					finally
					{
						MtxVec.FreeIt(ref Den, ref GDen, ref DAmpsq);
					}
				}
			}
			finally
			{
				MtxVec.FreeIt(ref HArg, ref HAmpsq, ref GTemp, ref TaCommon);
			}
	
		}

		/// <summary>
		/// Num and Den are complex on entry. Viewing both as real makes Mul multiply the
		/// interleaved floats pairwise, so Re plus Im of each complex element of b1 gives
		/// Re(Num*conj(Den)). That is then divided by |Num|^2. Num is left complex but Den is left
		/// real, so callers refill it before using it as complex again.
		/// </summary>
		internal static void GroupDelayRatio(TVec Num, TVec Den, TVec b1, TVec Imag)
		{
			Num.Complex = false;
			Den.Complex = false;
			b1.Mul(Num, Den);
			b1.Complex = true;
			Imag.Size(b1.Length);

			for(int i = 0; i < b1.Length; i++)
			{
				Imag.Values[i] = (float)(b1.CValues[i].Re + b1.CValues[i].Im);
			}

			Num.Complex = true;
			b1.PowerSpectrum(Num);
			Imag.Divide(b1);
		}

		/// <summary>
		/// Uses the ratio of the FFT of n*h[n] to the FFT of h, where HD holds the ramp 0, 1, ...,
		/// FFTLSize-1. Taps are zero-padded to a power of two for the given ZeroPadding. The
		/// denominator's ratio, when given, is combined through the Add between the two Sign calls.
		/// </summary>
		public static void GroupDelay(TVec GrpDelay, TVec Num, TVec Den = null, int ZeroPadding = 1)
		{
			int FFTLSize;
			TVec HN, HD, GTemp, TaCommon;

			if(ZeroPadding < 1)
			{
				Math387.ERaise("ZeroPadding < 1");
			}

			MtxVec.CreateIt(out HN, out HD, out GTemp, out TaCommon);

			try
			{
				if(Den != null)
				{
					FFTLSize = Math387.Max(Num.Length, Den.Length);
				}
				else
				{
					FFTLSize = Num.Length;
				}

				FFTLSize = Math387.LargestExp2(FFTLSize * ZeroPadding);
				HD.Size(FFTLSize);
				TaCommon.Resize(Num, FFTLSize, true);
				HD.Ramp(0.0f, 1.0f, 0, FFTLSize);
				HN.FFT(TaCommon);

				// Multiplying by HD must come before HD is reused as scratch space in the
				// denominator step.
				TaCommon.Mul(HD);
				GTemp.FFT(TaCommon);
				SignalUtils.GroupDelayRatio(HN, GTemp, TaCommon, GrpDelay);

				GrpDelay.Sign();

				if(Den != null)
				{
					TaCommon.Resize(Den, FFTLSize, true);
					HN.FFT(TaCommon);
	
					TaCommon.Mul(HD);
					GTemp.FFT(TaCommon);
					// By this point HD is no longer needed as the ramp, so it is passed as the
					// scratch product vector.
					SignalUtils.GroupDelayRatio(HN, GTemp, HD, TaCommon);
					GrpDelay.Add(TaCommon);
				}

				GrpDelay.Sign();
			}
			finally
			{
				MtxVec.FreeIt(ref HN, ref HD, ref GTemp, ref TaCommon);
			}
		}

		public static void IirFree(ref TIirState IirState)
		{
			if(IirState.Initialized)
			{
				if(IirState.NSPIirState != IntPtr.Zero) 
				{
					SignalUtils.ippsIIRFree(IirState.NSPIirState);
				}
				
				if(IirState.NSPIirStatec != IntPtr.Zero) 
				{
					SignalUtils.ippsIIRFreec(IirState.NSPIirStatec);
				}

				IirState.Initialized = false;
			}
		}

		/// <summary>
		/// The order passed is Taps.Length/2 - 1, so Taps is read as numerator and denominator
		/// coefficients of order+1 each; six taps give order 2. Real data gets only the real state.
		/// Complex data gets the real state plus a complex one built from the taps extended to
		/// complex.
		/// </summary>
		public static void IirInit(TVec Taps, ref TIirState IirState, bool ComplexData)
		{
			TVec Temp;
			MtxVec.CreateIt(out Temp);

			try
			{
				if(Taps.Length == 0)
				{
					Math387.ERaise("Taps.Length = 0");
				}

				IirState.Initialized = true;

				if(! ComplexData)
				{
					IirState.ComplexImpulse = false;
					IirState.NSPIirStatec = IntPtr.Zero;
					Temp.RealPart(Taps);
					SignalUtils.ippsIIRInitAlloc(ref IirState.NSPIirState, Temp.SData, Temp.SDataIndex(0), Taps.Length / 2 - 1);
				}
				else
				{
					IirState.ComplexImpulse = true;
					Temp.RealPart(Taps);
					SignalUtils.ippsIIRInitAlloc(ref IirState.NSPIirState, Temp.SData, Temp.SDataIndex(0), Taps.Length / 2 - 1);
					Temp.ExtendToComplex(Taps);
					SignalUtils.ippsIIRInitAllocc(ref IirState.NSPIirStatec, Temp.CData, Temp.CDataIndex(0), Taps.Length / 2 - 1);
				}
			}
			finally
			{
				MtxVec.FreeIt(ref Temp);	
			}
		}
	}
}
