using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
	[DesignerCategory("Component")]
	[ToolboxBitmap(typeof(TSpectrumAnalyzer), "TSpectrumAnalyzer.bmp")]
	[ToolboxItem(true)]
	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	/// <summary>
	///  Computes the power or amplitude spectrum of a signal. Peaks in the spectrum can be detected and analyzed.
	/// </summary>
	[Designer("Zalveria.Signal.SpectrumAnalyzerEditor,Zalveria")]
	public partial class TSpectrumAnalyzer : TCustomSpectrumAnalyzer
	{
        /// <summary>
        /// FInishedAveraging is cleared by ResetAveraging.
        /// </summary>
        internal bool FInishedAveraging;
        internal bool FWindowInitialized;
        internal float FSpectrumScale;
        internal int PaddedLength;
        internal float FWindowApplyScale;
        internal bool FDCDump;
        internal TSignalWindowType FWindow;
        internal float FSidelobeAtt;
        internal float WindowNorm;
        internal float FExpWindow;
        internal TSpectrumMethod FMethod;
        internal int FARORder;
        internal float LogMaxAmplt;
        internal TNotifyEvent FOnAfterComplexSpectrum;
        internal TNotifyEvent FOnAfterAverage;
        internal TNotifyEvent FOnBeforeAverage;
        internal bool FCrossSpectral;
        internal TNotifyEvent FOnBeforeSpectrumType;
        internal TSpectrumCZT FCZT;
        internal bool FUnwrapPhase;
        internal TRunningPhase FRunningPhase;
        internal float FActualZeroPadding;
        internal TSpectrumStats FStats;

		protected internal bool SupportComplexSpectra;
		protected TSignal InputTemp;
		protected TSignal CepstralInput;
		protected TSignal OutputTemp;
		protected bool OrderApplied;
		protected TSpectrum SumSqrSpectrum;
        protected TSpectrum TempSpectrum;
        protected TVec TempData;
        protected TVec TempData2;
        protected TVec TempData3;
        protected TVec WindowData;
        
        internal void SetDCDump([In] bool Value)
        {
            if (FDCDump != Value)
            {
                FDCDump = Value;
                Stats.Averaged = 0;
            }
        }

        internal void SetWindowType([In] TSignalWindowType Value)
        {
            if (Input == null)
            {
                FWindowInitialized = false;
                FWindow = Value;
            }
            else
            {
                // The cached window is valid only while its length and real/complex layout still
                // match Input. Otherwise it is rebuilt even when the type has not changed.
                FWindowInitialized = (FWindowInitialized && (Input.Length == WindowData.Length) && (Input.Complex == WindowData.Complex));
                if ((FWindow != Value) || !FWindowInitialized)
                {
                    FWindow = Value;
                    FWindowInitialized = true;
                    if (Input != null)
                    {
                        Stats.Averaged = 0;
                        // The window is rebuilt from all ones, so the rectangular case is left as
                        // ones and the shaping functions scale the ones in place.
                        WindowData.Size(Input.Data.Length, false);
                        WindowData.SetVal(1.0f);
                        switch (Window)
                        {
                            case TSignalWindowType.wtHanning:
                                SignalUtils.Hanning(WindowData, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtHamming:
                                SignalUtils.Hamming(WindowData, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtFlatTop:
                                SignalUtils.FlatTop(WindowData, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtBartlett:
                                SignalUtils.Bartlett(WindowData);
                                break;
                            case TSignalWindowType.wtBlackman:
                                SignalUtils.Blackman(WindowData, -0.16f, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtBlackmanHarris:
                                SignalUtils.BlackmanHarris(WindowData, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtBlackmanExact:
                                SignalUtils.BlackmanExact(WindowData, TSignalWindowMode.wmPeriodic);
                                break;
                            case TSignalWindowType.wtCosineTappered:
                                SignalUtils.CosineTappered(WindowData, 20, 0, -1);
                                break;
                            case TSignalWindowType.wtKaiser:
                                SignalUtils.Kaiser(WindowData, SignalUtils.KaiserBetaWindowAtt(FSidelobeAtt));
                                break;
                            case TSignalWindowType.wtExponent:
                                SignalUtils.ExponentWindow(WindowData, FExpWindow, 0, -1);
                                break;
                            case TSignalWindowType.wtChebyshev:
                                SignalUtils.Chebyshev(WindowData, FSidelobeAtt, 0, -1);
                                break;
                            case TSignalWindowType.wtRectangular:
                                break;
                        }
                        // WindowNorm is the reciprocal of the window's mean and makes up for the
                        // energy the window removes. For example, a Hanning window with mean 0.5
                        // gives WindowNorm 2.
                        WindowNorm = (float)(1.0 / WindowData.Mean());
                        if (Input.Complex)
                        {
                            // For complex input the real window is widened to complex, so each
                            // sample pair can be scaled through a plain real-array multiply.
                            WindowData.ExtendToComplex(false);
                        }
                    }
                }
            }
        }
        
        internal void SetSidelobeAtt([In] float Value)
        {
            if (Value != FSidelobeAtt)
            {
                float iTemp = Value;
                // The attenuation is kept within 13..300 dB.
                if (Value > 300.0)
                {
                    iTemp = 300.0f;
                }
                if (Value < 13.0)
                {
                    iTemp = 13.0f;
                }
                FSidelobeAtt = iTemp;
                if (Input != null)
                {
                    switch (Window)
                    {
                        case TSignalWindowType.wtKaiser:
                            // Only the Kaiser and Chebyshev windows depend on the attenuation, so
                            // only they are rebuilt here.
                            WindowData.Size(Input.Data);
                            WindowData.SetVal(1.0f);
                            SignalUtils.Kaiser(WindowData, SignalUtils.KaiserBetaWindowAtt(FSidelobeAtt));
                            WindowNorm = (float)(1.0 / WindowData.Mean());
                            break;
                        case TSignalWindowType.wtChebyshev:
                            WindowData.Size(Input.Length);
                            WindowData.SetVal(1.0f);
                            SignalUtils.Chebyshev(WindowData, FSidelobeAtt, 0, -1);
                            WindowNorm = (float)(1.0 / WindowData.Mean());
                            break;
                    }
                }
            }
        }

		internal void ApplyWindow(uint Index, uint Len)
		{
			// Passes FWindow through the Window setter, so WindowData is rebuilt first when the
			// input length or complex flag has changed.
			Window = FWindow;
			if (Window != TSignalWindowType.wtRectangular)
			{
				if (TempData.Complex == false)
				{
					TempData.Mul(WindowData, 0, (int)Index, (int)Len);
				}
				else
				{
					// A complex vector is viewed as real for the multiply, so the range is doubled
					// to cover the real and imaginary parts. Both flags are restored right after.
					WindowData.Complex = false;
					TempData.Complex = false;
					TempData.Mul(WindowData, 0, (int)Index * 2, (int)Len * 2);
					WindowData.Complex = true;
					TempData.Complex = true;
				}
			}
		}
        
        internal float WindowScaleFactor()
        {
            float Result = WindowNorm;
            // Window normalisation applies only to FFT and CZT. The AR estimators do not window,
            // so they use a factor of 1.
            if ((Method == TSpectrumMethod.smFFT) || (Method == TSpectrumMethod.smCZT))
            {
            }
            else
            {
                Result = 1.0f;
            }
            return Result;
        }
        
        internal void SetExpWindow([In] float Value)
        {
            FExpWindow = Math387.Max(Value, Math387.MINNUM);
        }
        
        internal void SetMethod([In] TSpectrumMethod Value)
        {
            FMethod = Value;
        }
        
        internal void SetARORder([In] int Value)
        {
            FARORder = Value;
        }

		/// <summary>
		/// TempData3 holds a copy of the windowed time frame for Goertzel-based interpolation. It
		/// exists only when interpolation is on and the method is FFT or CZT, and it is freed
		/// otherwise so ComplexEst returns zero.
		/// </summary>
		internal void CheckPeaks()
		{
			if (Peaks.Interpolation.Method != TInterpolationMethod.imNone)
			{
                if ((Method == TSpectrumMethod.smFFT) || (Method == TSpectrumMethod.smCZT))
                {
                    if (TempData3 == null)
                    {
                        TempData3 = new TVec();
                    }
                    TempData3.Copy(TempData);
                }
                else if (TempData3 != null)
                {
                    TObjectHelper.Free(TempData3);
                    TempData3 = null;
                }
            }
            else if (TempData3 != null)
            {
                TObjectHelper.Free(TempData3);
                TempData3 = null;
            }
        }
        
        internal void SetOnAfterAverage([In] TNotifyEvent Value)
        {
            FOnAfterAverage = Value;
        }
        
        internal void SetOnAfterComplexSpectrum([In] TNotifyEvent Value)
        {
            FOnAfterComplexSpectrum = Value;
        }
        
        internal void SetOnBeforeAverage([In] TNotifyEvent Value)
        {
            FOnBeforeAverage = Value;
        }
        
        internal void SetOutput([In] TSignal Value)
        {
            // The output is stored as the second entry of Inputs. The list is extended to two
            // entries as needed.
            if (!object.Equals(Output, Value) && !BlockAssign)
            {
                while (Inputs.Count < 2)
                {
                    Inputs.Add();
                }
                Inputs[1].Input = Value;
            }
        }
        
        internal void SetCrossSpectral([In] bool Value)
        {
            FCrossSpectral = Value;
        }
        
        internal void SetOnBeforeSpectrumType([In] TNotifyEvent Value)
        {
            FOnBeforeSpectrumType = Value;
        }
        
        internal void SeTSpectrumCZT([In] TSpectrumCZT Value)
        {
        }
        
        internal void SetUnwrapPhase([In] bool Value)
        {
            FUnwrapPhase = Value;
        }
        
        internal void SetRunningPhase([In] TRunningPhase Value)
        {
            FRunningPhase = Value;
        }
        
        internal TSignal GetOutput()
        {
            TSignal Result;
            // A single connected signal means there is no Output, so the analyzer computes a plain
            // spectrum instead of a transfer function.
            if (Inputs.Count < 2)
            {
                Result = null;
            }
            else
            {
                Result = Inputs[1].Input;
            }
            return Result;
        }
        
        internal void SetActualZeroPadding([In] float Value)
        {
            FActualZeroPadding = Value;
        }
        
        internal void SetStats([In] TSpectrumStats Value)
        {
        }
        
        public override string EditorClass()
        {
            string Result = "TSpectrumAnaForm";
            return Result;
        }

        protected internal override void SetSpectrumType([In] TSpectrumType Value)
        {
            if (FSpectrumType != Value)
            {
                FSpectrumType = Value;
                // A change of spectrum type makes earlier averages incompatible, so the count is
                // reset.
                Stats.Averaged = 0;
            }
        }

        /// <summary>
        /// The second signal (system output) of a transfer function or cross spectrum, kept as the
        /// second entry of Inputs; null when only Input is connected.
        /// </summary>
        protected internal TSignal Output
        {
            get
            {
                TSignal Result = GetOutput();
                return Result;
            }
            [param: In]
            set
            {
                SetOutput(value);
            }
        }

        protected internal bool stored_Output()
        {
            bool Result = InputsStored();
            return Result;
        }

        protected override TPipeState InternalUpdate()
        {
            TSignal Src;
            TPipeState Result = TPipeState.pipeOK;
            if (Input.Length != 0)
            {
                // Linear, peak-hold and complex-linear averaging stop once Averages spectra have
                // been taken; every other mode, including none, recomputes on every update.
                if ((Stats.Averaging != TAveraging.avLinear && Stats.Averaging != TAveraging.avPeakHold && Stats.Averaging != TAveraging.avCplxLinear) ||
                    Stats.Averaged < Stats.Averages)
                {
                    // Input and Output may be InputTemp and OutputTemp, set by ComputeSpectrum.
                    // When the caller has since switched Input to another signal, a leftover
                    // temporary Output is dropped with its entry of Inputs, so it is not used as
                    // the second signal and later updates do not find an empty entry.
                    if (!object.Equals(Input, InputTemp) && object.Equals(Output, OutputTemp))
                    {
                        Inputs.Count = 1;
                    }
                    // Temporary signals that are no longer attached are freed here, so
                    // ComputeSpectrum has to create new ones the next time it runs.
                    if (!object.Equals(Input, InputTemp) && InputTemp != null)
                    {
                        InputTemp.Free();
                        InputTemp = null;
                    }
                    if (!object.Equals(Output, OutputTemp) && OutputTemp != null)
                    {
                        OutputTemp.Free();
                        OutputTemp = null;
                    }
                    // The input samples are rotated in place by FRotation for the transform and
                    // rotated back by -FRotation further down. Any early exit between the two
                    // rotations would leave Input.Data shifted.
                    Input.Data.Rotate(FRotation);

                    if (Output != null)
                    {
                        // Compute the transfer function
                        MtxVec.CreateIt(out TVec SrcSpc);
                        try
                        {
                            // Both signals are transformed at the larger of the two lengths, so
                            // the two spectra have the same number of bins and can be divided or
                            // multiplied bin by bin.
                            ApplySpectrumMethod(Math387.Max(Input.Length, Output.Length));
                            TempData.Scale(FSpectrumScale);
                            SrcSpc.Copy(TempData);
                            Src = Input;
                            float SrcScale = FSpectrumScale;
                            // ApplySpectrumMethod always reads Input, so Output is swapped into
                            // Input for the second transform and then restored. If the second
                            // transform throws, Input still points at the Output signal.
                            Input = Output;
                            ApplySpectrumMethod(Math387.Max(Src.Length, Output.Length));
                            // The factor holds the padding relative to each signal's own length;
                            // the transfer function scales both spectra alike, so that signals of
                            // different lengths divide to the ratio of their transforms.
                            TempData.Scale(CrossSpectral ? FSpectrumScale : SrcScale);
                            Input = Src;
                            // Each spectrum has already been scaled, so the ratio or product
                            // carries no further scale. Setting the factor to 1 stops the
                            // spectrum-type step from scaling it again.
                            FSpectrumScale = 1.0f;

                            if (!CrossSpectral)
                            {
                                // Transfer function: the Output spectrum is divided by the Input
                                // spectrum, so Output is the numerator.
                                TempData.Divide(SrcSpc);
                            }
                            else
                            {
                                // Cross-spectrum: the conjugated Input spectrum is multiplied by
                                // the Output spectrum.
                                SrcSpc.Conj();
                                TempData.Mul(SrcSpc);
                            }
                            // TempData3 exists only when peak interpolation is on and the method
                            // is FFT or CZT. It is refilled with the inverse transform of the
                            // combined spectrum, so the Goertzel estimates in ComplexEst work on
                            // the transfer function and not on the raw input.
                            if (TempData3 != null)
                            {
                                TempData3.IFFT(TempData, false);
                            }
                        }
                        finally
                        {
                            MtxVec.FreeIt(ref SrcSpc);
                        }
                    }
                    else
                    {
                        ApplySpectrumMethod(Input.Length);
                    }
                    if (FOnAfterComplexSpectrum != null)
                    {
                        // Handlers see the complex spectrum in TempData after the method scale has
                        // been worked out but before complex averaging and before any conversion
                        // to a spectrum type.
                        get_OnAfterComplexSpectrum()(this);
                    }

                    // perform statistical analysis
                    switch (Stats.Averaging)
                    {
                        case TAveraging.avCplxLinear:
                        case TAveraging.avCplxLinearInf:
                        case TAveraging.avCplxExponentInf:
                            if (TempData2 == null)
                            {
                                TempData2 = new TVec();
                            }
                            // If the spectrum length changes, for example through zero padding or
                            // a different input length, the stored average no longer lines up bin
                            // by bin, so averaging starts again.
                            if (TempData2.Length != TempData.Length)
                            {
                                Stats.Averaged = 0;
                            }
                            if (Stats.Averaged == 0)
                            {
                                TempData2.Copy(TempData);
                            }
                            else
                            {
                                float iTemp;
                                // Running mean: avg = (avg*(n-1) + x)/n with n = Averaged+1. For
                                // example, with 3 spectra already averaged, n = 4 and the new
                                // spectrum gets a weight of 1/4. The exponential mode uses the
                                // fixed ExpDecay as n instead.
                                if (Stats.Averaging == TAveraging.avCplxLinearInf || Stats.Averaging == TAveraging.avCplxLinear)
                                {
                                    iTemp = Stats.FAveraged + 1;
                                }
                                else
                                {
                                    iTemp = Stats.ExpDecay;
                                }
                                TempData2.Scale(iTemp - 1);
                                TempData2.Add(TempData);
                                TempData2.Scale((float)(1.0 / iTemp));
                            }
                            Stats.Averaged = Stats.Averaged + 1;
                            // From here on TempData holds the averaged complex spectrum, so the
                            // amplitude and phase below come from the average and not from the
                            // latest frame.
                            TempData.Copy(TempData2);
                            break;
                        default:
                            // Modes that do not average the complex spectrum free the complex
                            // accumulator, so switching back to a complex mode later starts fresh
                            // from Averaged being 0.
                            if (TempData2 != null)
                            {
                                TObjectHelper.Free(TempData2);
                                TempData2 = null;
                            }
                            break;
                    }
                    Input.Data.Rotate(-FRotation);
                    // Assigning PhaseMode to itself runs its setter again after the new spectrum
                    // is computed.
                    PhaseMode = PhaseMode;
                    if (FOnBeforeSpectrumType != null)
                    {
                        get_OnBeforeSpectrumType()(this);
                    }

                    switch (SpectrumType)
                    {
                        case TSpectrumType.spAmplt:
                            AmpltSpectrum(TempData);
                            Amplt.Scale(FSpectrumScale);
                            IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPeakPeak:
                            AmpltSpectrum(TempData);
                            // Peak-to-peak amplitude is twice the single-sided peak amplitude.
                            Amplt.Scale(2 * FSpectrumScale);
                            IntegrateSpectrum();
                            break;
                        case TSpectrumType.spRMS:
                            AmpltSpectrum(TempData);
                            // RMS of a sinusoid is its peak times √2/2, about 0.7071.
                            Amplt.Scale((float)(Math387.SQRT2DIV2 * FSpectrumScale));
                            IntegrateSpectrum();
                            break;
                        case TSpectrumType.spPower:
                            AmpltSpectrum(TempData);
                            Amplt.Scale(FSpectrumScale);
                            IntegrateSpectrum();
                            // Power is squared only after integration, so integration works on
                            // amplitudes.
                            Amplt.Sqr();
                            break;
                        case TSpectrumType.spComplex:
                            TempData.Scale(FSpectrumScale);
                            TempData.CplxToReal(Amplt, Phase);
                            IntegrateSpectrum();
                            break;
                        case TSpectrumType.spRealCepstrum:
                            Amplt.Mag(TempData);
                            Amplt.Scale(FSpectrumScale);
                            IntegrateSpectrum();
                            MtxVec.CreateIt(out TVec LogSpc);
                            try
                            {
                                LogSpc.Mag(Amplt);
                                LogSpc.Ln();
                                // Empty or zero bins give NaN or infinite logarithms. These are
                                // set to 0 so they do not spread through the second FFT.
                                LogSpc.Replace(Math387.NAN, 0f, 0.0001f);
                                LogSpc.Replace(Math387.INF, 0f, 0.0001f);
                                SignalUtils.RemoveDC(LogSpc);
                                // The cepstrum is the FFT of the log magnitude, padded to a power
                                // of two times ZeroPadding. For example, 600 log bins with
                                // ZeroPadding 2 give 1024*2 = 2048 points, if LargestExp2 returns
                                // the next power of two.
                                PaddedLength = Math387.LargestExp2(LogSpc.Length) * ZeroPadding;
                                ActualZeroPadding = (float)((double)PaddedLength / LogSpc.Length);
                                TempData.Size(PaddedLength, false);
                                // The log spectrum is rotated by a third of its length before
                                // windowing. This offset is a fixed part of the cepstrum layout,
                                // so changing it moves the result.
                                LogSpc.Rotate(LogSpc.Length / 3);
                                TempData.Copy(LogSpc, 0, 0, LogSpc.Length);
                                TempData.SetZero(LogSpc.Length, TempData.Length - LogSpc.Length);
                                // LogSpc is reused to hold a Hanning window of the same length,
                                // which is applied only to the unpadded part.
                                LogSpc.SetVal(1.0f);
                                SignalUtils.SignalWindow(LogSpc, TSignalWindowType.wtHanning, 0.0f, TSignalWindowMode.wmPeriodic, true);
                                TempData.Mul(LogSpc, 0, 0, LogSpc.Length);
                                // The quefrency axis is set so that one unit equals the length of
                                // the log spectrum. This overwrites the sampling frequency set by
                                // ApplySpectrumMethod.
                                SamplingFrequency = (float)LogSpc.Length;
                            }
                            finally
                            {
                                MtxVec.FreeIt(ref LogSpc);
                            }

                            // CheckPeaks copies the windowed log spectrum into TempData3, so
                            // interpolated estimates in cepstrum mode work on the log spectrum.
                            CheckPeaks();
                            SignalAnalysis.InPlaceFFT(TempData, false);
                            // The scale is worked out again here for the cepstrum transform:
                            // padding × 2 / FFT length, divided by the applied amplitude. For
                            // example, with 2048 points and padding 2: 2*2/2048 ≈ 0.00195.
                            FSpectrumScale = (float)(ActualZeroPadding * 2.0 / TempData.Length * (1.0 / FPeaks.NormalizedAmplt.AppliedAmplitude));
                            AmpltSpectrum(TempData);
                            Amplt.Scale(FSpectrumScale);
                            break;
                    }
                    // In complex mode CplxToReal has already filled Phase, so unwrapping is
                    // skipped there.
                    if (SpectrumType != TSpectrumType.spComplex)
                    {
                        ApplyPhaseSpectrum();
                    }
                    if (FOnBeforeAverage != null)
                    {
                        get_OnBeforeAverage()(this);
                    }
                    Stats.Update();
                    if (FOnAfterAverage != null)
                    {
                        get_OnAfterAverage()(this);
                    }

                    // Averaged spectrum update. When averaging is not recursive, this update only
                    // adds to the statistics and returns before peaks, bands and the log scale are
                    // computed. UpdateSpectrumStats does those steps later.
                    if (Stats.Averaging != TAveraging.avNone)
                    {
                        if (Stats.Recursive)
                        {
                            Copy(Stats.AveragedSpectrum);
                        }
                        else
                        {
                            return Result;
                        }

                    }
                    // Peaks must get the final sampling frequency and resolution before
                    // Peaks.Update, because normalized frequencies depend on them.
                    Peaks.NormalizedFreq.DefaultFS = SamplingFrequency;
                    Peaks.NormalizedFreq.DefaultHzRes = HzRes;
                    ApplyPhaseRange();
                    FDescriptor.Assign(this);
                    Peaks.Update();
                    if (FOnPeaksUpdate != null)
                    {
                        get_OnPeaksUpdate()(this);
                    }

                    Bands.Update();
                    if (FOnBandsUpdate != null)
                    {
                        get_OnBandsUpdate()(this);
                    }

                    // Power is square-rooted before the log step. The dB conversion uses 20·log10,
                    // which gives the same dB value as 10·log10 of the power.
                    if (Logarithmic && SpectrumType == TSpectrumType.spPower)
                    {
                        Amplt.Sqrt();
                    }
                    if (Logarithmic && FSpectrumType != TSpectrumType.spComplex)
                    {
                        // LogMaxAmplt is kept for AmpltLogEst, so single estimates use the same 0
                        // dB reference as the displayed spectrum.
                        LogMaxAmplt = Amplt.Max();
                        LogAmplt(10.0f, (float)LDbSpan, LogMaxAmplt, LogType == TLogType.ltRelative);
                        Peaks.LogAmplt();
                    }
                    MinMax();
                }
            }
            return Result;
        }

        /// <summary>
        /// Sets the frequency axis before the update. For CZT the axis starts at StartFrequency and
        /// spans twice the CZT band. For FFT it depends on whether the input is real or complex and
        /// on ConjExtend and ConjFlip.
        /// </summary>
        protected override void BeforeInternalUpdate()
		{
			base.BeforeInternalUpdate();
			if (Input.Complex == false)
			{
				if (Method == TSpectrumMethod.smCZT)
				{
					if (MultiChannel == false)
					{
						// For example, a start of 100 Hz and a stop of 500 Hz give
						// SamplingFrequency 800, so BandWidth (FS/2) covers the 400 Hz zoom band.
						BandWidthL = (float)(Input.BandWidthL + CZT.StartFrequency);
					}
					else if (Inputs.Count > 0)
					{
						BandWidthL = (float)(Inputs[0].Input.BandWidthL + CZT.StartFrequency);
					}
					SamplingFrequency = (float)((CZT.StopFrequency - CZT.StartFrequency) * 2.0);
				}
                else
                {
                    if (MultiChannel == false)
                    {
                        if ((ConjExtend && ConjFlip == false))
                        {
                            // A real input extended without flipping is shown from -BandWidth up,
                            // so the lower edge moves down by one bandwidth.
                            BandWidthL = (float)(Input.BandWidthL - BandWidth);
                        }
                    }
                    else if ((Inputs.Count > 0))
                    {
                        if ((ConjExtend && ConjFlip == false))
                        {
                            BandWidthL = (float)(Inputs[0].Input.BandWidthL - BandWidth);
                        }
                    }
                }
            }
            else
            {
                if (Method == TSpectrumMethod.smCZT)
                {
                    if (MultiChannel == false)
                    {
                        BandWidthL = (float)(Input.BandWidthL + CZT.StartFrequency);
                    }
                    else if (Inputs.Count > 0)
                    {
                        BandWidthL = (float)(Inputs[0].Input.BandWidthL + CZT.StartFrequency);
                    }
                    SamplingFrequency = (float)((CZT.StopFrequency - CZT.StartFrequency) * 2.0);
                }
                else
                {
                    if (MultiChannel == false)
                    {
                        if ((ConjFlip))
                        {
                            // A flipped complex spectrum is centred on zero, so it starts at
                            // -BandWidth/2.
                            BandWidthL = (float)(-Input.BandWidth / 2.0);
                        }
                    }
                    else if (Inputs.Count > 0)
                    {
                        if ((ConjFlip))
                        {
                            BandWidthL = (float)(-Inputs[0].Input.BandWidth / 2.0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destination is assumed to be complex if not null
        /// </summary>
        protected virtual void ApplySpectrumMethod(int TargetLength, TVec Dst = null)
		{
            bool convExtend = ConjExtend;
            if (SpectrumType == TSpectrumType.spRealCepstrum)
            {
                // The cepstrum needs a one-sided log spectrum, so the conjugate extension is
                // always turned off for it.
                convExtend = false;
            }
            if (TargetLength < Input.Length)
            {
                Math387.ERaise("TargetLength < Input.Length");
            }
            int FFTSize;
            bool tempDataAssign = (Dst == null);
            switch (Method)
            {
                case TSpectrumMethod.smFFT:
                    // Example: TargetLength 1000 and ZeroPadding 2 give 1024*2 = 2048 points, if
                    // LargestExp2 returns the next power of two. ActualZeroPadding is then
                    // 2048/1000 = 2.048.
                    PaddedLength = Math387.LargestExp2(TargetLength) * ZeroPadding;
                    ActualZeroPadding = (float)((double)PaddedLength / Input.Length);
                    TempData.Size(PaddedLength, Input.Complex);
                    TempData.Copy(Input.Data, 0, 0, Input.Length);
                    // Only the true samples carry data. DC removal and windowing below cover just
                    // those samples, so the zero tail stays zero.
                    TempData.SetZero(Input.Length, TempData.Length - Input.Length);
                    if ((DCDump || SpectrumType == TSpectrumType.spRealCepstrum))
                    {
                        SignalUtils.RemoveDC(TempData, 0, Input.Length);
                    }
                    ApplyWindow(0, (uint)Input.Length);
                    // Peak data is copied after windowing and before the in-place FFT, so
                    // TempData3 holds the windowed time signal that the Goertzel estimates need.
                    CheckPeaks();
                    if (tempDataAssign)
                    {
                        if (Input.Complex == false)
                        {
                            SignalAnalysis.InPlaceFFT(TempData, convExtend);
                        }
                        else
                        {
                            TempData.FFT(convExtend);
                        }
                    }
                    else
                    {
                        Dst.FFT(TempData, convExtend);
                    }
                    break;
                case TSpectrumMethod.smCZT:
                    TempData.Copy(Input.Data);
                    if (DCDump)
                    {
                        SignalUtils.RemoveDC(TempData);
                    }
                    ApplyWindow(0, (uint)Input.Length);
                    CheckPeaks();
                    // The number of CZT bins is the band divided by the step, limited to
                    // 0..1000000. For example, 0–500 Hz with a 0.5 Hz step gives 1000 bins.
                    // ActualZeroPadding compares twice that number with the input length.
                    FFTSize = (int)(System.Math.Round((double)((CZT.StopFrequency - CZT.StartFrequency) / CZT.FrequencyStep)));
                    FFTSize = Math387.EnsureRange(0, FFTSize, 1000000);
                    ActualZeroPadding = (float)((double)(FFTSize << 1) / Input.Length);
                    MtxVec.CreateIt(out TVec FFTSig);
                    try
                    {
                        SignalUtils.Czt(TempData, FFTSize, CZT.StartFrequency, CZT.StopFrequency, FFTSig, Input.SamplingFrequency, CZT.StartRadius, CZT.StopRadius);
                        if (tempDataAssign)
                        {
                            TempData.Copy(FFTSig);
                        }
                        else
                        {
                            Dst.Copy(FFTSig);
                        }
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref FFTSig);
                    }
                    break;
                case TSpectrumMethod.smYuleWalker:
                    MtxVec.CreateIt(out TVec ARCor);
                    try
                    {
                        TempData.Copy(Input.Data);
                        if (DCDump)
                        {
                            SignalUtils.RemoveDC(TempData);
                        }
                        // The autocorrelation lag count is limited by the input length. Levinson
                        // then writes the AR coefficients into TempData, replacing the signal.
                        ARCor.AutoCorrBiased(TempData, Math387.Min(AROrder, Input.Length));
                        Toeplitz.Levinson(ARCor, TempData);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref ARCor);
                    }
                    // AR coefficients are padded to at least four times their length, times
                    // ZeroPadding, so the 1/|A(f)| curve is sampled finely.
                    PaddedLength = Math387.LargestExp2(4 * TempData.Length) * ZeroPadding;
                    ActualZeroPadding = (float)((double)PaddedLength / (double)TempData.Length);
                    TempData.Resize(PaddedLength, true);
                    if (tempDataAssign)
                    {
                        SignalAnalysis.InPlaceFFT(TempData, convExtend);
                        // The AR spectrum is the reciprocal of the coefficient polynomial's
                        // transform. Zeros in that transform give infinite values.
                        TempData.Inv();
                        TempData.Scale((float)(AROrder / 2.0));
                    }
                    else
                    {
                        Dst.FFT(TempData, convExtend);
                        Dst.Inv();
                        Dst.Scale((float)(AROrder / 2.0));
                    }
                    break;
                case TSpectrumMethod.smBurg:
                    MtxVec.CreateIt(out TVec Pn1, out TVec Ap);
                    try
                    {
                        Ap.Copy(Input.Data);
                        if (DCDump)
                        {
                            SignalUtils.RemoveDC(Ap);
                        }
                        // Burg, covariance and modified covariance use at most half the input
                        // length as the model order, even when AROrder is larger.
                        SignalUtils.ArBurg(Ap, Math387.Min(Input.Length / 2, AROrder), TempData, Pn1, out float BurgVariance);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref Pn1, ref Ap);
                    }
                    PaddedLength = Math387.LargestExp2(4 * TempData.Length) * ZeroPadding;
                    ActualZeroPadding = (float)((double)PaddedLength / (double)TempData.Length);
                    TempData.Resize(PaddedLength, true);
                    if (tempDataAssign)
                    {
                        SignalAnalysis.InPlaceFFT(TempData, convExtend);
                        TempData.Inv();
                    }
                    else
                    {
                        Dst.FFT(TempData, convExtend);
                        Dst.Inv();
                    }
                    break;
                case TSpectrumMethod.smCov:
                    MtxVec.CreateIt(out TVec Ap1);
                    try
                    {
                        Ap1.Copy(Input.Data);
                        if (DCDump)
                            SignalUtils.RemoveDC(Ap1);
                        SignalUtils.ArCovariance(Ap1, Math387.Min(Input.Length / 2, AROrder), TempData, out float CovVariance);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref Ap1);
                    }
                    PaddedLength = Math387.LargestExp2(4 * TempData.Length) * ZeroPadding;
                    ActualZeroPadding = (float)((double)PaddedLength / (double)TempData.Length);
                    TempData.Resize(PaddedLength, true);
                    if (tempDataAssign)
                    {
                        SignalAnalysis.InPlaceFFT(TempData, convExtend);
                        TempData.Inv();
                    }
                    else
                    {
                        Dst.FFT(TempData, convExtend);
                        Dst.Inv();
                    }
                    break;
                case TSpectrumMethod.smMCov:
                    MtxVec.CreateIt(out TVec Ap2);
                    try
                    {
                        Ap2.Copy(Input.Data);
                        if (DCDump)
                            SignalUtils.RemoveDC(Ap2);
                        SignalUtils.ArMCovariance(Ap2, Math387.Min(Input.Length / 2, AROrder), TempData, out float MCovVariance);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref Ap2);
                    }
                    PaddedLength = Math387.LargestExp2(4 * TempData.Length) * ZeroPadding;
                    ActualZeroPadding = (float)((double)PaddedLength / (double)TempData.Length);
                    TempData.Resize(PaddedLength, true);
                    if (tempDataAssign)
                    {
                        SignalAnalysis.InPlaceFFT(TempData, convExtend);
                        TempData.Inv();
                    }
                    else
                    {
                        Dst.FFT(TempData, convExtend);
                        Dst.Inv();
                    }
                    break;
            }
            if (convExtend == true)
            {
                // Extending to the conjugate-symmetric half doubles the frequency span. This is
                // applied to whatever SamplingFrequency the earlier steps left.
                SamplingFrequency = (float)(2.0 * SamplingFrequency);
            }
            if ((Input.Complex || convExtend))
            {
                if (tempDataAssign)
                {
                    if (ConjFlip)
                    {
                        // Rotating by half the length moves the upper half of the bins to the
                        // front, so the spectrum runs from negative to positive frequencies.
                        TempData.Rotate(TempData.Length / 2);
                    }
                }
                else if (ConjFlip)
                {
                    Dst.Rotate(Dst.Length / 2);
                }
            }
            // The normalising length is Dst.Length-1 for a destination and TempData.Length
            // otherwise. The two paths divide by different lengths.
            if (Dst != null)
                FFTSize = Dst.Length - 1;
            else
                FFTSize = (int)TempData.Length;
            // Scale = ScaleFactor × padding × window norm / N. For example, ScaleFactor 2 with
            // padding 2.048, no window and N 2048 gives 0.002. The cepstrum defers the amplitude
            // normalisation to its own second scale.
            FSpectrumScale = (float)((ScaleFactor * ActualZeroPadding * WindowScaleFactor()) / FFTSize);
            if (SpectrumType != TSpectrumType.spRealCepstrum)
            {
                FSpectrumScale = FSpectrumScale * (float)(1.0 / FPeaks.NormalizedAmplt.AppliedAmplitude);
            }
        }

        protected virtual void ApplyPhaseRange()
		{
			// In the 0..2π range the phase, computed centred on zero, is shifted up by half a
			// turn.
			if (PhaseMode == TPhaseMode.pm360)
			{
				if (PhaseRange == TPhaseRange.prZeroTwoPi)
				{
					switch (PhaseUnits)
					{
						case TPhaseUnits.puRad:
							Phase.Offset(Math387.PI);
							break;
						case TPhaseUnits.puDeg:
							Phase.Offset(180.0f);
							break;
					}
				}
			}
		}

		protected override void SetZeroPadding([In] int Value)
		{
			if (Value != ZeroPadding)
			{
                base.SetZeroPadding(Value);
				// A change of padding changes the bin count, so the averaging history is cleared.
				Stats.Averaged = 0;
			}
		}
        
        /// <summary>
        /// Traced peak modes only need the padded, windowed time frame and the output length (half
        /// of it for real input). The largest-peak mode runs a full update.
        /// </summary>
        protected void InitPeakAnalysis()
        {
            TPeakTraceMethod tem = Peaks.TraceMethod;
            if (tem == TPeakTraceMethod.ptCurrent || tem == TPeakTraceMethod.ptFreqHarmonics)
            {
                int L = Math387.LargestExp2(Input.Length) * ZeroPadding;
                TempData.Size(L, Input.Complex);
                TempData.SetZero(Input.Length, TempData.Length - Input.Length);
                TempData.Copy(Input.Data, 0, 0, Input.Length);
                if ((FDCDump))
                {
                    SignalUtils.RemoveDC(TempData, 0, Input.Length);
                }
                ApplyWindow(0, (uint)Input.Length);
                if (!Input.Complex)
                {
                    Length = (int)System.Math.Round(L / 2.0);
                }
                else
                {
                    Length = L;
                }
            }
            else if(tem == TPeakTraceMethod.ptLargest)
            {
                Update();
            }
        }
        
        protected void EnableStatistics()
        {
            SpectrumType = TSpectrumType.spAmplt;
            Logarithmic = false;
            ZeroPadding = 1;
            Update();
        }
        
        /// <summary>
        /// Statistics are only meaningful for the linear amplitude spectrum with no zero padding.
        /// EnableStatistics sets exactly these values.
        /// </summary>
        protected bool StatisticsIsValid()
        {
            bool Result;
            if (SpectrumType != TSpectrumType.spAmplt || FLogarithmic ||
                ZeroPadding != 1)
            {
                Result = false;
            }
            else
            {
                Result = true;
            }
            return Result;
        }

		protected override void ComputeGroupDelay()
		{
			this.ComputePhaseDelay();
			// Group delay multiplies the phase delay by the sampling frequency (delay in samples).
			Phase.Scale(SamplingFrequency);
		}

		protected override void ComputePhaseDelay()
		{
			int i;
            float scFactor = 1;
			SignalUtils.PhaseUnwrap(Phase, Phase, TRunningPhase.rpConstPhase, ActualZeroPadding, this.PhaseUnits == TPhaseUnits.puRad, 180.0f);
			switch (PhaseUnits)
			{
				case TPhaseUnits.puRad:
					scFactor = (float)(-Math387.TWOPI * HzRes);
					break;
				case TPhaseUnits.puDeg:
					scFactor = (float)(-360.0 * HzRes);
					break;
			}
			// Bin 0 is set to zero because dividing by the frequency there would divide by zero.
			Phase.Values[0] = 0.0f;
            for (i = 1; i <= Phase.Length - 1; i++)
            {
                // The phase delay is -phase / (2π·f) in radians, or -phase / (360·f) in degrees,
                // with f = i·HzRes.
                Phase.Values[i] = (float)(Phase.Values[i] / ((double)scFactor * i));
            }
        }

        protected virtual void ApplyPhaseSpectrum()
        {
            TPhaseMode TempPhaseMode = PhaseMode;
            if (TempPhaseMode == TPhaseMode.pm360)
			{
				if (UnwrapPhase)
				{
					// The unwrap step is corrected for zero padding. For example, padding 2 with
					// 100 input samples gives 2*100/99 ≈ 2.02.
					SignalUtils.PhaseUnwrap(Phase, Phase, FRunningPhase, (float)(this.ActualZeroPadding * Input.Length / (Input.Length - 1)), this.PhaseUnits == TPhaseUnits.puRad, 180.0f);
				}
			}
        }
        
        protected virtual bool FetchResult(int Index, TVec Data)
        {
            bool Result = false;
            return Result;
        }
        
        protected override void SetIntegration([In] TIntegration Value)
        {
            if (Value != FIntegration)
            {
                FIntegration = Value;
                Stats.Averaged = 0;
            }
        }

        [SpecialName]
        public TSignalCollection get_Inputs()
        {
            TSignalCollection Result = base.Inputs;
            return Result;
        }

        [SpecialName]
        public void set_Inputs([In] TSignalCollection Value)
        {
            base.Inputs = Value;
        }

        public bool stored_Inputs()
        {
            bool Result = base.stored_Inputs();
            return Result;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public float ActualZeroPadding
        {
            get
            {
                float Result = FActualZeroPadding;
                return Result;
            }
            [param: In]
            set
            {
                this.SetActualZeroPadding(value);
            }
        }

        [Browsable(false)]
        /// <summary>
		/// If > 0 one can recover the result of a given DFT freq. bin <c>n</c> like this: <c>Spectrum[n] = SpectrumScale * ComplexSpectrum[n] </c>.
		/// </summary>
		public float SpectrumScale
        {
            get
            {
                float Result = FSpectrumScale;
                return Result;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// The complex Spectrum
        /// </summary>
        public TVec ComplexSpectrum
        {
            get
            {
                TVec Result = TempData;
                return Result;
            }
        }

		/// <summary>
		/// Read-only. Ampltiude estimate at Freq. This function uses <c>ComplexEst(Freq)</c> to compute the amplitude.
		/// It applies the appropriate scales with respect to zero padding and  spectrum type.
		/// </summary>
		public override float AmpltEst(float Freq)
		{
			float Result;
            // Interpolated estimates are used only when there is no averaging, because TempData3
            // holds just the latest frame. Otherwise the lookup runs on the stored amplitude
            // spectrum.
            if ((Stats.Averaging == TAveraging.avNone && Peaks.Interpolation.Method != TInterpolationMethod.imNone &&
                SupportComplexSpectra))
            {
                Result = AmpltEst(Freq, ComplexEst(Freq));
            }
            else
            {
                Result = base.AmpltEst(Freq);
            }
            return Result;
		}

		/// <summary>
		/// Read-only. Returns the Amplitude at frequency bin n
		/// </summary>
		/// <param name="Freq">frequency in Hz. 0 &lt; Freq &lt; Input.Data.BandWidth</param>
		/// <param name="SpcFreqBin">result of <c>ComplexEst(Freq)</c></param>
		public override float AmpltEst(float Freq, TCplx SpcFreqBin)
		{
            // Applies the same scale chain as InternalUpdate to one Goertzel bin: the method
            // scale, then the spectrum type, then integration or differentiation by 2πf. Power is
            // squared only when the result is linear.
            float Result = (float)(Math387.CAbs(SpcFreqBin) * FSpectrumScale);
            switch (SpectrumType)
            {
                case TSpectrumType.spRMS:
                    Result = (float)(Math387.SQRT2DIV2 * Result);
                    break;
                case TSpectrumType.spPeakPeak:
                    Result = 2 * Result;
                    break;
            }
            switch (Integration)
            {
                case TIntegration.inOnce:
                    // Integration divides by 2πf, so Freq must be non-zero or the result is
                    // infinite.
                    Result = (float)(Result / (Freq * Math387.TWOPI));
                    break;
                case TIntegration.inTwice:
                    Result = (float)(Result / ((Freq * Math387.TWOPI) * (Freq * Math387.TWOPI)));
                    break;
                case TIntegration.diffOnce:
                    Result = (float)(Result * (Freq * 2.0 * Math387.PI));
                    break;
                case TIntegration.diffTwice:
                    Result = (float)(Result * (Freq * Math387.TWOPI) * (Freq * Math387.TWOPI));
                    break;
            }
            if (!Logarithmic && SpectrumType == TSpectrumType.spPower)
            {
                Result = Result * Result;
            }
            float TempResult = Result;
            return TempResult;
        }

        /// <summary>
        ///  Read-only. Estimate of the amplitude spectrum at the supplied frequencies.
        /// </summary>
        /// <param name="Freq">input frequency in Hz</param>
        /// <param name="SrcSpectrum">the result of <c>ComplexEst(Freq)</c></param>
        /// <param name="DstAmplt">the resulting amplitude spectrum</param>
        /// <remarks>
        /// It applies the appropriate scales with respect to zero padding and  spectrum type. 
        /// See also:  <c>TMtxVec.CplxToReal</c> if you are interested in the real and imaginary parts of the complex Fourier transform as well
        /// </remarks>
        public override void AmpltEst(TVec Freq, TVec SrcSpectrum, TVec DstAmplt)
		{
			base.AmpltEst(Freq, SrcSpectrum, DstAmplt);
            if (DstAmplt.Length != 0)
            {
                switch (SpectrumType)
                {
                    case TSpectrumType.spRMS:
                        DstAmplt.Scale((float)(Math387.SQRT2DIV2 * FSpectrumScale));
                        break;
                    case TSpectrumType.spPeakPeak:
                        DstAmplt.Scale((float)(2.0 * FSpectrumScale));
                        break;
                    default:
                        DstAmplt.Scale(FSpectrumScale);
                        break;
                }
                // Freq is scaled in place to rad/s (and squared for double integration), so the
                // caller's vector comes back changed.
                Freq.Scale(Math387.TWOPI);
                switch (Integration)
                {
                    case TIntegration.inOnce:
                        DstAmplt.Divide(Freq);
                        break;
                    case TIntegration.inTwice:
                        Freq.Sqr();
                        DstAmplt.Divide(Freq);
                        break;
                    case TIntegration.diffOnce:
                        DstAmplt.Mul(Freq);
                        break;
                    case TIntegration.diffTwice:
                        Freq.Sqr();
                        DstAmplt.Mul(Freq);
                        break;
                }
                if (!Logarithmic && SpectrumType == TSpectrumType.spPower)
                {
                    DstAmplt.Sqr();
                }
            }
        }

		/// <summary>
		/// Read-only. Phase estimate at Freq in Radians or Degrees. This function uses <c>ComplexEst(Freq)</c> to compute the phase.
		/// </summary>
		public override float PhaseEst(float Freq)
		{
			float Result;
			// Unwrapped phase can't come from a single Goertzel bin, so unwrapping forces the
			// lookup on the stored phase.
			if ((Stats.Averaging == TAveraging.avNone && Peaks.Interpolation.Method != TInterpolationMethod.imNone &&
              SupportComplexSpectra && UnwrapPhase == false))
			{
				Result = PhaseEst(Freq, ComplexEst(Freq));
			}
			else
			{
				Result = base.PhaseEst(Freq);
			}
			return Result;
		}

        /// <summary>
        /// Read-only. Estimate of the amplitude in dB given the supplied amplitude and frequency.
        /// </summary>
        /// <param name="Freq">input frequency</param>
        public void AmpltLogEst(ref float Amplitude, float Freq)
        {
            if (Stats.Averaging == TAveraging.avNone && Peaks.Interpolation.Method != TInterpolationMethod.imNone &&
                SupportComplexSpectra)
            {
                float MinLeveldB;
                switch (LogSpan)
                {
                    case TLogSpan.ls30:
                        MinLeveldB = 30.0f;
                        break;
                    case TLogSpan.ls45:
                        MinLeveldB = 45.0f;
                        break;
                    case TLogSpan.ls60:
                        MinLeveldB = 60.0f;
                        break;
                    case TLogSpan.ls90:
                        MinLeveldB = 90.0f;
                        break;
                    case TLogSpan.ls120:
                        MinLeveldB = 120.0f;
                        break;
                    case TLogSpan.ls150:
                        MinLeveldB = 150.0f;
                        break;
                    case TLogSpan.ls200:
                        MinLeveldB = 200.0f;
                        break;
                    case TLogSpan.ls350:
                        MinLeveldB = 350.0f;
                        break;
                    default:
                        MinLeveldB = 350.0f;
                        break;
                }
                // With a non-positive maximum the dB value would be undefined, so the floor of the
                // span is returned.
                if (LogMaxAmplt > 0.0f)
                {
                    float tempAmpltMin;
                    if (LogType == TLogType.ltRelative)
                    {
                        tempAmpltMin = (float)(-MinLeveldB);
                        // Regular dB is relative to the spectrum maximum, so the peak sits at 0
                        // dB. The other log type gives absolute dB, with its floor at the
                        // maximum's dB minus the span.
                        Amplitude = (float)(20.0 * Math387.Log10(Amplitude / LogMaxAmplt));
                    }
                    else
                    {
                        tempAmpltMin = (float)(Math387.Log10(LogMaxAmplt) * 20.0 - MinLeveldB);
                        Amplitude = (float)(20.0 * Math387.Log10(Amplitude));
                    }
                    if (Amplitude < tempAmpltMin)
                    {
                        Amplitude = tempAmpltMin;
                    }
                }
                else
                {
                    Amplitude = (float)(-MinLeveldB);
                }
            }
            else
            {
                Freq = (float)(Freq - BandWidthL);
                // The frequency is limited to the last bin so the index stays inside Amplt.
                Freq = Math387.EnsureRange(0.0f, Freq, (float)(BandWidth - HzRes));
                if (HzRes > 0)
                {
                    Amplitude = Amplt.Values[(int)System.Math.Round(Freq / HzRes)];
                }
                else
                {
                    Amplitude = 0;
                }
            }
        }

        /// <summary>
        /// Read-only. Complex Spectrum. Result is a complex number that corresponds to the discrete Fourier transform of the input.
        /// </summary>
        public virtual TCplx ComplexEst(float Freq)
        {
            TCplx Result;
            if (TempData3 == null || Method != TSpectrumMethod.smFFT && Method != TSpectrumMethod.smCZT)
            {
                Result = Math387.C_ZERO;
            }
            else
            {
                // A flipped complex spectrum already starts at zero frequency, so no offset is
                // subtracted.
                if (TempData3.Complex && ConjFlip)
                {
                    Freq = Freq;
                }
                else
                {
                    Freq = (float)(Freq - BandWidthL);
                }
                if (Method == TSpectrumMethod.smCZT)
                {
                    Freq = (float)(Freq + CZT.StartFrequency);
                    // Goertz takes a frequency normalised to the sampling rate. For example, with
                    // a real input, 250 Hz over a 500 Hz bandwidth gives 250/(500*2) = 0.25.
                    Freq = (float)(Freq / ((double)Input.BandWidth * (double)(2 - (TempData3.Complex ? 1 : 0))));
                }
                else
                {
                    Freq = (float)(Freq / ((double)BandWidth * (double)(2 - (TempData3.Complex ? 1 : 0))));
                }
                // Both ends are clamped just inside the open range (0, 0.5) for real data or (0,
                // 1) for complex data, so Goertz never gets the end points.
                if (Freq <= 0)
                {
                    Freq = 1.192093e-07f;
                }
                if (TempData3.Complex == false)
                {
                    if (Freq >= 0.5)
                    {
                        Freq = 0.49999988f;
                    }
                }
                else if (Freq >= 1)
                {
                    Freq = 0.9999999f;
                }
                Result = SignalUtils.Goertz(TempData3, Freq);
            }
            return Result;
        }

        /// <summary>
        /// Read-only, Complex Spectrum. Result is a complex number that corresponds to the discrete Fourier transform of the input.
        /// </summary>
        /// <param name="Freq">input frequencies</param>
        /// <param name="Result">length(Result) = length(Freq).</param>
        public virtual void ComplexEst(TVec Freq, TVec Result)
        {
            // Result is always complex and as long as Freq, and is all zero when no interpolation
            // data exists.
            Result.Size(Freq, true);
            if (TempData3 == null || Method != TSpectrumMethod.smFFT && Method != TSpectrumMethod.smCZT)
            {
                Result.SetZero();
            }
            else
            {
                MtxVec.CreateIt(out TVec Frqs);
                try
                {
                    Frqs.Size(Freq);
                    if (TempData3.Complex == true)
                    {
                        if (ConjFlip)
                        {
                            Frqs.Copy(Freq);
                        }
                        else
                        {
                            Frqs.Sub(Freq, BandWidthL);
                        }
                        if (Method == TSpectrumMethod.smCZT)
                        {
                            Frqs.Add((float)(-CZT.StartFrequency));
                            Frqs.Scale((float)(1.0 / Input.BandWidth));
                        }
                        else
                        {
                            Frqs.Scale((float)(1.0 / BandWidth));
                        }
                        Frqs.ThresholdGT_LT(0.9999999f, 0.9999999f, 1.192093e-07f, 1.192093e-07f);
                    }
                    else
                    {
                        Frqs.Sub(Freq, BandWidthL);
                        if (Method == TSpectrumMethod.smCZT)
                        {
                            Frqs.Add((float)(-CZT.StartFrequency));
                            Frqs.Scale((float)(1.0 / Input.BandWidth / 2.0));
                        }
                        else
                        {
                            Frqs.Scale((float)(1.0 / BandWidth / 2.0));
                        }
                        Frqs.ThresholdGT_LT(0.49999988f, 0.49999988f, 1.192093e-07f, 1.192093e-07f);
                    }
                    SignalUtils.Goertz(TempData3, Frqs, Result);
                }
                finally
                {
                    MtxVec.FreeIt(ref Frqs);
                }
            }
        }

        /// <summary>
		/// Dst contains the spectrum of the input scaled appropriately
		/// </summary>
        /// <param name="Dst"></param>
		public void Spectrum(TVec Dst)
        {
            // Uses the full input length, so this works only in the single-signal path. Dst
            // receives the scaled spectrum and TempData keeps the windowed frame.
            ApplySpectrumMethod(Input.Length, Dst);
            Dst.Scale(FSpectrumScale);
        }
        
        /// <summary>
        /// Computes the peak amplitude of the analyzer's <see cref="TSignalDescriptor.Ampltitude_Dsc.AppliedAmplitude">AppliedAmplitude</see> peak
        /// based on <see cref="Zalveria.Signal.Single.TPeakItem"> peak</see> parabolic interpolation. 
        /// Reasonable results are obtained with periodic signals , fairly close "adjacent" peaks, enough data length and reasonable spectral resolution. 
        /// The result always depends on the spectrum type. The analyzer must be pre-configured for the supplied frequency, 
        /// i.e. <see cref="Peaks.NormalizedFreq">Peaks.NormalizedFreq</see> must have a valid value. 
        /// </summary>
        /// <param name="Freq">input frequency</param>
        /// <returns>the estimated amplitude</returns>
        /// <see cref="Peaks">See peaks.</see>
        public override float PeakApproximate(float Freq)
        {
            float Result = Peaks.Approximate(Freq);
            return Result;
        }

        /// <summary>
        /// Filters the peak at the supplied index. This results in the spectral components of the peak being set to 
        /// zero and therefore the peak vanishes, i.e. alternatively computing the 
        /// corresponding signal and subtracting it to the input would have the same effect. However, this function works on the 
        /// frequency domain. 
        /// </summary>
        /// <param name="Index">peak index</param>
        /// <see cref="Peaks">See peaks.</see>
        public override void FilterPeak(int Index)
        {
            Peaks.Filter(Index);
        }

        /// <summary>
        /// Computes/updates the amplitude spectrum based on the corresponding transfer function. 
        /// </summary>
        /// <param name="Num">If Den = nil, Num is the input in time domain, else Num is the numerator.</param>
        /// <param name="Den">If Den &lt;&gt; nil it should contain the values of the denominator.</param>
        /// <param name="FS">Used if Den = nil and Num is single channel.</param>
		public virtual void ComputeSpectrum(TVec Num, TVec Den = null, float FS = 2.0f)
		{
			// The temporary signals are owned here and freed in Destroy, or in InternalUpdate once
			// Input or Output is set to another signal.
			if (InputTemp == null)
			{
				InputTemp = new TSignal((Component)null);
			}
            if (Den != null)
            {
                if (OutputTemp == null)
                {
                    OutputTemp = new TSignal((Component)null);
                }
                if (Num == null)
                {
                    Math387.ERaise("Num = nil");
                }
                if (Den == null)
                {
                    Math387.ERaise("Den = nil");
                }
                Input = InputTemp;
                // Den becomes Input and Num becomes Output, so InternalUpdate's Output/Input
                // division gives Num/Den.
                Input.Data.Copy(Den);
                Input.SamplingFrequency = FS;
                Output = OutputTemp;
                Output.Data.Copy(Num);
                Output.SamplingFrequency = FS;
            }
            else
            {
                if (Num == null)
                {
                    Math387.ERaise("Num = nil");
                }
                // A temporary Output left by an earlier call with a denominator is dropped with
                // its entry of Inputs, so Num gives a plain spectrum.
                if (OutputTemp != null && object.Equals(Output, OutputTemp))
                {
                    Inputs.Count = 1;
                }
                Input = InputTemp;
                Input.Data.Copy(Num);
                Input.SamplingFrequency = FS;
            }
            Update();
		}

        /// <summary>
        /// Iteratively computes/updates the power or amplitude spectrum based on the transfer function SrcNum/SrcDen.
        /// Can be used to estimate dynamic spectra and dynamic transfer functions if consecutive analysis is applied.
        /// </summary>
        /// <param name="SrcNum">If SrcDen = nil, this is the input in time domain, else Num is the numerator.</param>
        /// <param name="SrcDen">If not nil, the denominator of the transfer function.</param>
        /// <param name="AmpltDst">If not nil, receives the amplitude spectrum.</param>
        /// <param name="PhaseDst">If not nil, receives the phase spectrum.</param>
        /// <param name="FS"> If SrcDen = nil Fs is the sampling frequency of the waveform</param>
        public virtual void Process(TVec SrcNum, TVec SrcDen = null, TVec AmpltDst = null, TVec PhaseDst = null, float FS = 2.0f)
        {
            ComputeSpectrum(SrcNum, SrcDen, FS);
            AmpltDst?.Copy(Amplt);
            PhaseDst?.Copy(Phase);
        }

        /// <summary>
		/// Resets the averaging done by <see cref="TSpectrumStats.Averaging">Stats.Averaging</see>.
		/// </summary>
		public virtual void ResetAveraging()
        {
            Stats.Reset();
            FInishedAveraging = false;
        }

        /// <summary>
        /// Updates the spectrum values according to the current  <see cref="TSpectrumStats">Stats</see>.
        /// </summary>
        /// <remarks>
        /// Use UpdateSpectrumStats if you want to configure a <see cref="TSpectrumAnalyzer">spectrum analyzer</see> once and then
        /// re-analyze <see cref="TSpectrumAnalyzer.Stats">accumulated data</see> with a different set of spectrum analysis parameters, like for example
        /// the windowing function. Obviously, not all parameters may be changed, since those that affect averaging internally cause the averaging history
        /// to become invalid.
        /// </remarks>
        public void UpdateSpectrumStats()
		{
			// Only non-recursive averaging keeps a separate averaged spectrum that can be finished
			// here. InternalUpdate returns before peaks and bands in that case.
			if (Stats.Averaging != TAveraging.avNone && Stats.Recursive == false)
			{
				Stats.UpdateStats();
				this.Copy(Stats.AveragedSpectrum);
				Peaks.NormalizedFreq.DefaultFS = SamplingFrequency;
				Peaks.NormalizedFreq.DefaultHzRes = HzRes;
                ApplyPhaseRange();
                FDescriptor.Assign(this);
                // Unlike InternalUpdate, a peaks or bands handler replaces the built-in update
                // here instead of running after it.
                if (FOnPeaksUpdate != null)
                {
                    get_OnPeaksUpdate()(this);
                }
                else
                {
                    Peaks.Update();
                }
                if (FOnBandsUpdate != null)
                {
                    get_OnBandsUpdate()(this);
                }
                else
                {
                    Bands.Update();
                }
                if (Logarithmic && SpectrumType == TSpectrumType.spPower)
				{
					Amplt.Sqrt();
				}
				if (Logarithmic && FSpectrumType != TSpectrumType.spComplex)
				{
					LogMaxAmplt = Amplt.Max();
					LogAmplt(10.0f, (float)LDbSpan, LogMaxAmplt, LogType == TLogType.ltRelative);
					Peaks.LogAmplt();
				}
				Stats.UpdateStatsLimits();
                MinMax();
			}
			else
            {
                Math387.ERaise("(Stats.Averagning = avNone) or not Stats.Recursive!");
            }
        }

		/// <summary>
		/// Updates the envelope of the spectrum values according to the current statistics.
		/// </summary>
		public virtual void UpdateLogarithmic()
		{
			if (Stats.Averaging != TAveraging.avNone)
			{
				this.Copy(Stats.AveragedSpectrum);
				Peaks.NormalizedFreq.DefaultFS = this.SamplingFrequency;
				Peaks.NormalizedFreq.DefaultHzRes = HzRes;
				ApplyPhaseRange();
                if (FOnPeaksUpdate != null)
                {
                    get_OnPeaksUpdate()(this);
                }
                else
                {
                    Peaks.Update();
                }
                if (Logarithmic && SpectrumType == TSpectrumType.spPower)
				{
					Amplt.Sqrt();
				}
				if (Logarithmic && FSpectrumType != TSpectrumType.spComplex)
				{
					LogMaxAmplt = Amplt.Max();
					LogAmplt(10.0f, (float)LDbSpan, LogMaxAmplt, LogType == TLogType.ltRelative);
					Peaks.LogAmplt();
				}
				Stats.UpdateStatsAmpltLimits();
				MinMax();
				this.UpdateNotify();
			}
            else
            {
                this.Update();
            }
		}

		public override void SaveToStream(Stream Stream)
		{
			// Bands are consolidated before saving so the stream holds the current band set.
			Bands.Consolidate();
			base.SaveToStream(Stream);
		}

		public override void LoadFromStream(Stream Stream)
		{
			// The band template index is cleared before loading.
			Bands.TemplateIndex = -1;
			base.LoadFromStream(Stream);
		}

		public TSpectrumAnalyzer(Component AOwner) : base(AOwner)
		{
			UsesInputs = true;
            TempSpectrum = null;
            TempData2 = null;
            TempData3 = null;
			TempData = new TVec();
			WindowData = new TVec();
            MultiChannel = true;
			FStats = new TSpectrumStats(this);
			FCZT = new TSpectrumCZT(this);
			// SidelobeAtt goes through its setter and is kept within 13..300 dB. FDCDump is set
			// directly so the constructor doesn't clear averaging.
			SidelobeAtt = 40.0f;
			FDCDump = true;
			FWindowApplyScale = 1.0f;
			FARORder = 100;
			Method = TSpectrumMethod.smFFT;
			FExpWindow = 0.01f;
            SupportComplexSpectra = true;
			FUnwrapPhase = false;
			FRunningPhase = TRunningPhase.rpConstPhase;
		}

		public override void Destroy()
		{
            // Guarded so a second Destroy call does not free the members again.
            if (!Disposed_)
            {
                TObjectHelper.Free(FStats);
                TObjectHelper.Free(FCZT);
                TObjectHelper.Free(TempData);
                TObjectHelper.Free(WindowData);
                if (TempData2 != null)
                    TObjectHelper.Free(TempData2);
                if (TempData3 != null)
                    TObjectHelper.Free(TempData3);
                if ((TempSpectrum != null))
                {
                    TempSpectrum.Free();
                }
                if ((SumSqrSpectrum != null))
                {
                    SumSqrSpectrum.Free();
                }
                if ((InputTemp != null))
                {
                    InputTemp.Free();
                }
                if ((OutputTemp != null))
                {
                    OutputTemp.Free();
                }
                base.Destroy();
                Disposed_ = true;
            }
        }

        public TSpectrumAnalyzer() : this((Component)null)
        {
            this.Site = null;
        }

        public TSpectrumAnalyzer(System.ComponentModel.IContainer Container) : this()
        {
            Container.Add(this);
        }
        
        [Browsable(true)]
        /// <summary>
        ///  The input signal. If <see cref="MultiChannel"/> = True and more than one channel is present, the input could be an entry in the <see cref="Inputs"/> collection.
        /// </summary>
        public new TSignal Input
        {
            get
            {
                TSignal Result = base.Input;
                return Result;
            }
            [param: In]
            set
            {
                base.Input = value;
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("If True, the conjugate symmetric part of the frequency spectrum  will be placed in (0.5..1.0) *Fs, and not between (-0.5..0.0) *Fs..")]
        /// <summary>
        /// When the input signal is real (<see cref="TSignal.Complex">Complex = False</see>)
        /// <see cref="ConjFlip"/> = True would generate an output spectrum (0..1..0) *Fs. The signal spectrum, however, is "flipped" within this range, i.e. it will occupy the interval (0.5..1.0)*Fs (given that the FFT is only computed to index N/2). 
        /// On the other hand, <see cref="ConjFlip"/> = False will produce the spectrum within (0..0.5..0) Fs. In the latter case the resulting amplitude spectrum always makes sense 
        /// in the interval (0..0.5)*Fs. If <see cref="ConjFlip"/> = True and <see cref="ConjExtend"/> = False, 
        /// the spectrum will only cover the interval (0.5..1.0) and the amplitude estimate <see cref="TSpectrumAnalyzer.AmpltEst">AmpltEst(Freq)</see> 
        /// won't be correct for Freq in the range (0..0.5) Fs. To get a full-blown correct spectrum (-0.5.. 0.5)*Fs one should 
        /// have <see cref="ConjExtend"/> = True. 
        /// <para>
        /// If the input signal is complex (<see cref="TSignal.Complex">Complex = False</see>)
        /// <see cref="ConjFlip"/> = False would create the spectrum values in the interval (-0.5..0..0.5)*Fs. The actual signal spectrum occupies the bins ranging from (-0.5..0)*Fs, 
        /// i.e. ignoring the remaining bins after the center of the interval (0.5) Fs. Setting <see cref="ConjFlip"/> = True would cause a "flip" of the ignored part (from 0.5 to 1.0).
        /// Here <see cref="TSpectrumAnalyzer.AmpltEst">AmpltEst(Freq)</see> works correctly for the range  (0..0.5) Fs.
        /// </para>
        /// <para>
        /// Flipping, for real and complex inputs, has the effect of taking the (complex) spectrum
        /// defined in the range (0.5..1.0) and placing it into places in the range (-0.5..0.0). The effects of this are best observed for complex waveforms consisting of frequencies above 0.5. 
        /// Set <see cref="ConjFlip"/> = False and compute the spectrum, then set <see cref="ConjFlip"/> = True. Compare the spectra in both cases.
        /// </para>
        /// </summary>
        public new bool ConjFlip
        {
            get
            {
                bool Result = base.ConjFlip;
                return Result;
            }
            [param: In]
            set
            {
                base.ConjFlip = value;
            }
        }

        [Category("Behavior")]
        [Description("If True, the conjugate symmetric part of the frequency spectrum will be computed.")]
        [Browsable(true)]
        [DefaultValue(false)]
        /// <summary>
        /// If set to True the spectrum created by the analyzer will cover the normalized <see cref="BandWidth"/> of the input waveform.
        /// See <see cref="TSpectrumAnalyzer.ZeroPadding">ZeroPadding</see> if you need resolution enhancement (interpolation).
        /// <see cref="ConjExtend"/> = True means that the range [-0.5..0.5) of the signal's spectrum will be covered by  <c>Fft(signal)</c>.
        /// Alternatively, if <see cref="ConjExtend"/> = False only the actual signal components are kept: (0..0.5)*Fs, or (-0.5..0)*Fs.
        /// See also <see cref="TSpectrumAnalyzer.ConjFlip"/>.
        /// </summary>
        public new bool ConjExtend
        {
            get
            {
                bool Result = base.ConjExtend;
                return Result;
            }
            [param: In]
            set
            {
                base.ConjExtend = value;
            }
        }


        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("If True, calculate the cross-spectrum and not the transfer function.")]
        /// <summary>
        /// If set to True, the analyzer instead of dividing the complex spectrum of the <see cref="Inputs">supplied signal pair</see>
        /// the analyzer will multiply the conjugate of the first signal by the complex spectrum of the second. This results 
        /// in a cross-spectrum between the pair of signals. Then one could use <see cref="PhaseEst">PhaseEst</see> or <see cref="ComplexEst">ComplexEst</see>
        /// to compute the cross phase. Pay attention since, only when the input waveforms are periodic and correspond to the exact DFT case, 
        /// the input <b>phases</b> will not influence the result.
        /// </summary>
        public bool CrossSpectral
        {
            get
            {
                bool Result = FCrossSpectral;
                return Result;
            }
            [param: In]
            set
            {
                this.SetCrossSpectral(value);
            }
        }

        [Browsable(true)]
        [Description("Defines the order for the autogressive spectral estimators.")]
        [Category("Behavior")]
        [DefaultValue(100)]
        /// <summary>
        /// Defines the order for the autogressive spectral estimators.
        /// </summary>
        public int AROrder
        {
            get
            {
                int Result = FARORder;
                return Result;
            }
            [param: In]
            set
            {
                this.SetARORder(value);
            }
        }

        [Category("Behavior")]
        [Description("Defines the parameters for the averaging and statistical analysis.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        /// <summary>
        /// Defines the parameters for the averaging and statistical analysis.
        /// </summary>
        public TSpectrumStats Stats
        {
            get
            {
                TSpectrumStats Result = FStats;
                return Result;
            }
            [param: In]
            set
            {
                this.SetStats(value);
            }
        }

        [Description("Holds Chirp Z-transform configuration.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Category("Behavior")]
        /// <summary>
        /// Holds Chirp Z-transform (CZT) configuration. The <see cref="TSpectrumCZT.StopFrequency">CZT.StopFrequency</see> corresponds to the center of the spectrum and
        /// should always be set to Fs/2, the <see cref="TSpectrumCZT.StartFrequency">CZT.StartFrequency</see> corresponds to the lower band. The later is especially
        /// useful for developing narrow-band spectra instead of working with long waveforms.
        /// </summary>
        public TSpectrumCZT CZT
        {
            get
            {
                TSpectrumCZT Result = FCZT;
                return Result;
            }
            [param: In]
            set
            {
                this.SeTSpectrumCZT(value);
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        [Description("If True, the DC component will be removed from the signal prior to the transform to the frequency domain.")]
        [Category("Behavior")]
        /// <summary>
        /// If true the ampltiude of the DC component of the waveform will be removed before performing FFT, this is, the mean value of the waveform will be substracted from its initial part.
        /// </summary>
        /// <remarks>
        /// If true the ampltiude of the DC component of the waveform will be removed before performing FFT, this is, the mean value of the waveform will be substracted from its initial part.
        /// </remarks>
        public bool DCDump
        {
            get
            {
                bool Result = FDCDump;
                return Result;
            }
            [param: In]
            set
            {
                this.SetDCDump(value);
            }
        }
        
        [DefaultValue(0.01)]
        [Browsable(true)]
        [Description("The parameter for the exponential windowing function.")]
        [Category("Behavior")]
        /// <summary>
        /// The parameter for the exponential windowing function.
        /// </summary>
        public float ExpWindow
        {
            get
            {
                float Result = FExpWindow;
                return Result;
            }
            [param: In]
            set
            {
                this.SetExpWindow(value);
            }
        }

        [Browsable(true)]
        [DefaultValue(TSpectrumMethod.smFFT)]
        [Description("Defines the method to be used for frequency spectrum estimation.")]
        [Category("Behavior")]
        /// <summary>
        /// Defines the method to be used for frequency spectrum estimation. 
        /// <para>
        /// Now it supports following methods:
        /// <list type="bullet">
        /// <item> smFFT - Fast Fourier Transform. This is default method 
        /// <remarks> Not specifying Method property implies smFFT</remarks>
        /// </item>
        /// <item>smYuleWalker - Autoregressive FFT (AR-FFT) method. 
        /// AR-FFT uses autoregressive parameter estimators to estimate spectral 
        /// characteristics of a signal. You need to set the property <see cref="AROrder"/> 
        /// for the  estimators.
        /// </item>
        /// <item>smBurg - AR Burg estimator method used to compute the frequency spectrum.
        /// You need to set the property 
        /// <see cref="AROrder"/>
        /// for the  estimator.
        /// </item>
        /// <item>smCov - AR Covariance estimator method. You need to set the property  
        /// <see cref="AROrder"/>
        /// for the  estimator.
        /// </item>
        /// <item>smMCov - Modified AR covariance estimator method. You need to set the property <see cref="AROrder"/> for the estimator.
        /// </item>
        /// <item>smCZT - Chriped Z-transform method (CZT). The <see cref="TSpectrumCZT.StopFrequency">CZT.StopFrequency</see> corresponds to the center of the spectrum and
        /// these should always set to Fs/2, the <see cref="TSpectrumCZT.StartFrequency">CZT.StartFrequency</see> corresponds to the lower band. The later is especially
        /// useful for developing narrow-band spectra instead of computing the waveform's entire Fourier transform.
        /// </item>
        /// </list>
        /// </para>
        /// </summary>
        public TSpectrumMethod Method
        {
            get
            {
                TSpectrumMethod Result = FMethod;
                return Result;
            }
            [param: In]
            set
            {
                this.SetMethod(value);
            }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("If True, the phase of the phase spectrum will be \"unwrapped\".")]
        /// <summary>
        /// If true, the phase will be unwrapped in units of the range covered by <see cref="PhaseRange"/>.
        /// </summary>
        public bool UnwrapPhase
        {
            get
            {
                bool Result = FUnwrapPhase;
                return Result;
            }
            [param: In]
            set
            {
                this.SetUnwrapPhase(value);
            }
        }

        [Description("Defines how to remove the constant (running) phase from the phase spectrum. ")]
        [Category("Behavior")]
        [DefaultValue(TRunningPhase.rpConstPhase)]
        [Browsable(true)]
        /// <summary>
        /// Defines how to remove the constant (running) phase from the phase spectrum. 
        /// </summary>
        public TRunningPhase RunningPhase
        {
            get
            {
                TRunningPhase Result = FRunningPhase;
                return Result;
            }
            [param: In]
            set
            {
                this.SetRunningPhase(value);
            }
        }
        
        [DefaultValue(40.0)]
        [Description("Specifies the attenuation of the main sidelobe in dB for Kaiser or Chebyshev windows. ")]
        [Browsable(true)]
        [Category("Behavior")]
        /// <summary>
        /// Specifies the attenuation of the main sidelobe in dB for Kaiser or Chebyshev windows. 
        /// </summary>
        public float SidelobeAtt
        {
            get
            {
                float Result = FSidelobeAtt;
                return Result;
            }
            [param: In]
            set
            {
                this.SetSidelobeAtt(value);
            }
        }

        [Description("Specifies the attenuation of the main sidelobe in dB for Kaiser or Chebyshev windows. ")]
        [DefaultValue(TSignalWindowType.wtRectangular)]
        [Category("Behavior")]
        [Browsable(true)]
        /// <summary>
        /// Specifies the type of window that has been applied to the input signal prior to doing the FFT. 
        /// <remarks> Setting a window for the input signal does not results in an windowed waveform as output from this class which will 
        /// compute the transfer function if the analyzer embraces <see cref="Inputs"/> in which case it is recommended to set the window for 
        /// both input and output signals. Alternatively, one may consider setting previously windowing the input signal
        /// </remarks> 
        /// </summary>
        public TSignalWindowType Window
        {
            get
            {
                TSignalWindowType Result = FWindow;
                return Result;
            }
            [param: In]
            set
            {
                this.SetWindowType(value);
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered when the frequency spectrum has been completely calculated and stored but not yet averaged.
        /// </summary>
        public TNotifyEvent get_OnAfterComplexSpectrum()
        {
            TNotifyEvent Result = FOnAfterComplexSpectrum;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered when the frequency spectrum has been completely calculated and stored but not yet averaged.
        /// </summary>
        public void set_OnAfterComplexSpectrum([In] TNotifyEvent Value)
        {
            this.SetOnAfterComplexSpectrum(Value);
        }

        public event TNotifyEvent OnAfterComplexSpectrum
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Each add replaces the single stored handler, and remove clears it whatever
                // handler is passed. Only one subscriber is kept at a time.
                this.set_OnAfterComplexSpectrum(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.set_OnAfterComplexSpectrum(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered right before the frequency spectrum has been to be set to one of the supported values (<see cref="TSpectrumAnalyzer.SpectrumType">SpectrumType</see> property)
        /// </summary>
        public TNotifyEvent get_OnBeforeSpectrumType()
        {
            TNotifyEvent Result = FOnBeforeSpectrumType;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered right before the frequency spectrum has been to be set to one of the supported values (<see cref="TSpectrumAnalyzer.SpectrumType">SpectrumType</see> property)
        /// </summary>
        public void set_OnBeforeSpectrumType([In] TNotifyEvent Value)
        {
            this.SetOnBeforeSpectrumType(Value);
        }

        public event TNotifyEvent OnBeforeSpectrumType
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnBeforeSpectrumType(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.set_OnBeforeSpectrumType(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered before producing an averaged spectrum when the <see cref="TSpectrumStats.Averaging">averaging mode</see> is different than <see cref="TAveraging.avNone">avNone</see>
        /// </summary>
        public TNotifyEvent get_OnBeforeAverage()
        {
            TNotifyEvent Result = FOnBeforeAverage;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered before producing an averaged spectrum when the <see cref="TSpectrumStats.Averaging">averaging mode</see> is different than <see cref="TAveraging.avNone">avNone</see>
        /// </summary>
        public void set_OnBeforeAverage([In] TNotifyEvent Value)
        {
            this.SetOnBeforeAverage(Value);
        }

        public event TNotifyEvent OnBeforeAverage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnBeforeAverage(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.set_OnBeforeAverage(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered after producing an averaged spectrum when the <see cref="TSpectrumStats.Averaging">averaging mode</see> is different than <see cref="TAveraging.avNone">avNone</see>, and 
        /// before any amplitude scale, spekcturm type or logarithmic scale has been processed.
        /// </summary>
        public TNotifyEvent get_OnAfterAverage()
        {
            TNotifyEvent Result = FOnAfterAverage;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        /// <summary>
        /// Triggered after producing an averaged spectrum when the <see cref="TSpectrumStats.Averaging">averaging mode</see> is different than <see cref="TAveraging.avNone">avNone</see>, and 
        /// before any amplitude scale, spekcturm type or logarithmic scale has been processed.
        /// </summary>
        public void set_OnAfterAverage([In] TNotifyEvent Value)
        {
            this.SetOnAfterAverage(Value);
        }

        public event TNotifyEvent OnAfterAverage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnAfterAverage(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.set_OnAfterAverage(null);
            }
        }
	}
}
