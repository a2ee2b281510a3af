/*
 * Keeps a rolling history of input spectra and can track marked peaks across that history. On each
 * InternalUpdate, a copy of the input's amplitudes is written into slot 0 of FSpectrumList. The
 * copy covers the full band or the band between NarrowBandL and NarrowBandH. The list then grows
 * up to MaxSpectrumCount and is rotated. In TraceOnly mode no spectra are stored; the input's
 * marks are instead appended to the Trace vectors. SpectralDt, SpectralSamplingFrequency and
 * SpectralSamplingTime are kept in step by their setters and by Insert, Delete and Count.
 * UpdateAllTraces runs UpdateMarks before FetchTraces, because that is what sizes Trace and sets
 * each MarkIndex.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSpectrogram), "TSpectrogram.bmp")]
	public partial class TSpectrogram : Zalveria.Signal.Single.TStaticSpectrumAnalyzer
	{
		/// <summary>
		/// Stored spectra. InternalUpdate writes the newest one into index 0 before rotating the
		/// list.
		/// </summary>
		internal Zalveria.Signal.Single.TStaticSpectrumAnalyzerList FSpectrumList;
		
		/// <summary>
		/// Linear amplitudes saved when Logarithmic is switched on, so that switching it off can
		/// restore them. Emptied again when Logarithmic is switched off.
		/// </summary>
		internal Zalveria.Signal.Single.TStaticSpectrumAnalyzerList FBackupList;
		
		/// <summary>
		/// The dB span that SetLogarithmic passes to LogAmplt. It is set only through SetLogSpan.
		/// </summary>
		internal float LDBSpan = 0;
		
		internal float FSpectralSamplingTime;
		
		internal float FSpectralDt;
		
		internal float FSpectralSamplingFrequency;
		
		internal int FMaxSpectrumCount;
		
		internal Zalveria.Signal.Single.TLogSpan FLogSpan;
		
		internal Zalveria.Signal.Single.TTraceList FTrace;
		
		internal bool FLogarithmic;
		
		internal float FSpectralTimeOffset;
		
		internal float FNarrowBandL;
		
		internal float FNarrowBandH;
		
		internal bool FTraceOnly;
		
		/// <summary>
		/// Maps each TLogSpan value to its span in dB, for example ls120 to 120. A value with no
		/// case leaves LDBSpan unchanged. Already converted spectra are not touched, so a new span
		/// applies only at the next switch to Logarithmic.
		/// </summary>
		internal void SetLogSpan([In] Zalveria.Signal.Single.TLogSpan Value)
		{
			if (FLogSpan != Value)
			{
				FLogSpan = Value;
				switch (Value)
				{
					case Zalveria.Signal.Single.TLogSpan.ls30:
					{
						LDBSpan = 30;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls45:
					{
						LDBSpan = 45;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls60:
					{
						LDBSpan = 60;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls90:
					{
						LDBSpan = 90;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls120:
					{
						LDBSpan = 120;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls150:
					{
						LDBSpan = 150;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls200:
					{
						LDBSpan = 200;
						break;
					}
					case Zalveria.Signal.Single.TLogSpan.ls350:
					{
						LDBSpan = 350;
						break;
					}
				}
			}
		}
		
		internal void SetMaxSpectrumCount([In] int Value)
		{
			if (FMaxSpectrumCount != Value)
			{
				// Clamped to at least 1, so 0 or a negative value gives 1. If the clamped limit is
				// below the current count, the oldest slots at the end of the list are cut off.
				FMaxSpectrumCount = Zalveria.Math.Single.Units.Math387.Max(Value, 1);
				if (FMaxSpectrumCount < Count)
				{
					Count = FMaxSpectrumCount;
				}
			}
		}
		
		internal int GetCount()
		{
			int Result = 0;
			Result = FSpectrumList.Count;
			return Result;
		}
		
		internal Zalveria.Signal.Single.TStaticSpectrumAnalyzer GetSpectrum(int i)
		{
			Zalveria.Signal.Single.TStaticSpectrumAnalyzer Result = null;
			Result = FSpectrumList[i];
			return Result;
		}
		
		/// <summary>
		/// Resizing the list changes the total time span. For example, Count 20 with Dt 0.5 gives
		/// SpectralSamplingTime 10.
		/// </summary>
		internal void SetCount([In] int Value)
		{
			if (Value != FSpectrumList.Count)
			{
				FSpectrumList.Count = Value;
				SpectralSamplingFrequency = FSpectralSamplingFrequency;
				FSpectralSamplingTime = ((float) (Count * FSpectralDt));
			}
		}
		
		/// <summary>
		/// Dt and sampling frequency are reciprocals. Dt 0.25 gives 4, and the sampling time is
		/// recomputed as Count times Dt.
		/// </summary>
		internal void SetSpectralDt([In] float Value)
		{
			if (Value != FSpectralDt)
			{
				FSpectralDt = Value;
				FSpectralSamplingFrequency = ((float) (1.0d / FSpectralDt));
				FSpectralSamplingTime = ((float) (Count * FSpectralDt));
			}
		}
		
		internal void SetSpectralSamplingFrequency([In] float Value)
		{
			if (Value != FSpectralSamplingFrequency)
			{
				FSpectralSamplingFrequency = Value;
				// Reads back through the property getter, which returns the field just set above.
				// Frequency 4 gives Dt 0.25.
				FSpectralDt = ((float) (1.0d / SpectralSamplingFrequency));
				FSpectralSamplingTime = ((float) (Count * FSpectralDt));
			}
		}
		
		internal void SetSpectrum(int i, [In] Zalveria.Signal.Single.TStaticSpectrumAnalyzer Value)
		{
		}
		
		/// <summary>
		/// Returns null when the connected input is not a TSpectrum.
		/// </summary>
		internal Zalveria.Signal.Single.TSpectrum GetInput1()
		{
			Zalveria.Signal.Single.TSpectrum Result = null;
			Result = (Zalveria.Signal.Single.TSpectrum) (GetInput() as Zalveria.Signal.Single.TSpectrum);
			return Result;
		}
		
		internal void SetInput1([In] Zalveria.Signal.Single.TSpectrum Value)
		{
			SetInput(Value);
		}
		
		internal void SetTrace([In] Zalveria.Signal.Single.TTraceList Value)
		{
		}
		
		/// <summary>
		/// Fills Amplt with one value per stored spectrum, taken from mark MarkIndex, in list order
		/// starting at index 0. Every stored spectrum must have at least MarkIndex + 1 marks. The
		/// three methods below work the same way for frequency, phase and time.
		/// </summary>
		internal void TraceAmplt(int MarkIndex, Zalveria.Math.Single.TVec Amplt)
		{
			Amplt.Length = Count;
			for (int a = 0, b = Count - 1; a <= b; a++)
			{
				Amplt.Values[a] = FSpectrumList[a].Marks[MarkIndex].Amplt;
			}
		}
		
		internal void TraceFreq(int MarkIndex, Zalveria.Math.Single.TVec Freq)
		{
			Freq.Length = Count;
			for (int a = 0, b = Count - 1; a <= b; a++)
			{
				Freq.Values[a] = FSpectrumList[a].Marks[MarkIndex].Freq;
			}
		}
		
		internal void TracePhase(int MarkIndex, Zalveria.Math.Single.TVec Phase)
		{
			Phase.Length = Count;
			for (int a = 0, b = Count - 1; a <= b; a++)
			{
				Phase.Values[a] = FSpectrumList[a].Marks[MarkIndex].Phase;
			}
		}
		
		internal void TraceTime(int MarkIndex, Zalveria.Math.Single.TVec Time)
		{
			Time.Length = Count;
			for (int a = 0, b = Count - 1; a <= b; a++)
			{
				Time.Values[a] = FSpectrumList[a].Marks[MarkIndex].Time;
			}
		}
		
		/// <summary>
		/// Switching on saves the linear amplitudes and then converts every stored spectrum to dB.
		/// The conversion uses one common reference, the largest amplitude across all spectra, so
		/// that their levels stay comparable. Switching off restores the saved amplitudes only if
		/// the list still has as many spectra as were saved. After an Insert or Delete the dB
		/// values stay in place. Peaks.Adjust is called in both directions so the peaks follow the
		/// changed amplitudes.
		/// </summary>
		internal void SetLogarithmic([In] bool Value)
		{
			if (Value != FLogarithmic)
			{
				if (Value)
				{
					CopyAmpltSpectrumList(FSpectrumList, FBackupList);
					float LAmpMax = MaxAmplitude(FSpectrumList);
					for (int a = 0, b = Count - 1; a <= b; a++)
					{
						this[a].LogAmplt(10.0f, LDBSpan, LAmpMax, false);
						this[a].Peaks.Adjust();
					}
				}
				else
				{
					if (FBackupList.Count == FSpectrumList.Count)
					{
						CopyAmpltSpectrumList(FBackupList, FSpectrumList);
					}
					FBackupList.Count = 0;
					for (int a = 0, b = Count - 1; a <= b; a++)
					{
						this[a].Peaks.Adjust();
					}
				}
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					FSpectrumList[a].Descriptor.Logarithmic = Value;
				}
				Descriptor.Logarithmic = Value;
				FLogarithmic = Value;
			}
		}
		
		/// <summary>
		/// Both callers pass FBackupList as Src or Dst. After Dst is resized, the loop bound
		/// therefore equals Src.Count.
		/// </summary>
		internal void CopyAmpltSpectrumList(Zalveria.Signal.Single.TStaticSpectrumAnalyzerList Src, Zalveria.Signal.Single.TStaticSpectrumAnalyzerList Dst)
		{
			Dst.Count = Src.Count;
			for (int a = 0, b = FBackupList.Count - 1; a <= b; a++)
			{
				Dst[a].Amplt.Copy(Src[a].Amplt);
			}
		}
		
		/// <summary>
		/// Builds a temporary vector holding the maximum of each spectrum and returns the largest
		/// of them. The finally block frees the vector even if Max raises.
		/// </summary>
		internal float MaxAmplitude(Zalveria.Signal.Single.TStaticSpectrumAnalyzerList Src)
		{
			float Result = 0;
			Zalveria.Math.Single.TVec Amps = null;
			Zalveria.Math.Single.Units.MtxVec.CreateIt(out Amps);
			try
			{
				Amps.Length = Src.Count;
				for (int a = 0, b = Src.Count - 1; a <= b; a++)
				{
					Amps.Values[a] = Src[a].Amplt.Max();
				}
				Result = Amps.Max();
			}
			finally
			{
				Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Amps);
			}
			return Result;
		}
		
		internal void SetSpectralTimeOffset([In] float Value)
		{
			FSpectralTimeOffset = Value;
		}
		
		internal void SetNarrowBandH([In] float Value)
		{
			FNarrowBandH = Value;
		}
		
		internal void SetNarrowBandL([In] float Value)
		{
			FNarrowBandL = Value;
		}
		
		/// <summary>
		/// Records the input's current marks as one new sample in every trace. With largest-peak
		/// tracing on a TSpectrumAnalyzer input, the mark count is first forced to LargestCount.
		/// This keeps the number of traces steady from call to call.
		/// </summary>
		internal void AppendTrace()
		{
			if (Input is Zalveria.Signal.Single.TSpectrumAnalyzer && ((Input as Zalveria.Signal.Single.TSpectrumAnalyzer).Peaks.TraceMethod == Zalveria.Signal.Single.TPeakTraceMethod.ptLargest) && (Input.Marks.Count != (Input as Zalveria.Signal.Single.TSpectrumAnalyzer).Peaks.LargestCount))
			{
				Input.Marks.Count = (Input as Zalveria.Signal.Single.TSpectrumAnalyzer).Peaks.LargestCount;
			}
			Trace.Count = Input.Marks.Count;
			int LPrevCount = 0;
			// Post-increment: LPrevCount receives the old ValueCount, which is the slot index for
			// this sample. ValueCount itself goes up by one.
			LPrevCount = (Trace.ValueCount++);
			for (int a = 0, b = Trace.Count - 1; a <= b; a++)
			{
				Trace[a].MarkIndex = a;
				if (Trace.AmpltTrace)
				{
					// Vectors grow by doubling, and Resize keeps their existing values. A vector
					// of length 4 with LPrevCount 4 becomes length 10. Lengths can therefore
					// exceed ValueCount, and ValueCount is the real sample count.
					if (((int) (Trace[a].Amplt.Length)) - 1 < LPrevCount)
					{
						Trace[a].Amplt.Resize(2 * (LPrevCount + 1), true);
					}
					Trace[a].Amplt.DefaultArray[LPrevCount] = Input.Marks[a].Amplt;
				}
				if (Trace.PhaseTrace)
				{
					if (((int) (Trace[a].Phase.Length)) - 1 < LPrevCount)
					{
						Trace[a].Phase.Resize(2 * (LPrevCount + 1), true);
					}
					Trace[a].Phase.DefaultArray[LPrevCount] = Input.Marks[a].Phase;
				}
				if (Trace.FreqTrace)
				{
					if (((int) (Trace[a].Freq.Length)) - 1 < LPrevCount)
					{
						Trace[a].Freq.Resize(2 * (LPrevCount + 1), true);
					}
					Trace[a].Freq.DefaultArray[LPrevCount] = Input.Marks[a].Freq;
				}
				if (Trace.TimeTrace)
				{
					if (((int) (Trace[a].Time.Length)) - 1 < LPrevCount)
					{
						Trace[a].Time.Resize(2 * (LPrevCount + 1), true);
					}
					Trace[a].Time.DefaultArray[LPrevCount] = Input.Marks[a].Time;
				}
			}
		}
		
		internal void SetTraceOnly([In] bool Value)
		{
			FTraceOnly = Value;
		}
		
		/// <summary>
		/// Stored spectra must be linear here. New spectra arrive linear, so mixing them into a dB
		/// list would corrupt it, and the call raises instead.
		/// </summary>
		protected override Zalveria.Signal.Single.TPipeState InternalUpdate()
		{
			Zalveria.Signal.Single.TPipeState Result = 0;
			if (FLogarithmic)
			{
				Zalveria.Math.Single.Units.Math387.ERaise("TSpectrogram.Logarithmic = True");
			}
			Complex = Input.Complex;
			// NarrowBandL and NarrowBandH both at 0 mean the full input band. Otherwise the output
			// sampling frequency is twice the narrow bandwidth, so L 100 and H 300 give 400.
			if ((NarrowBandL == 0) && (NarrowBandH == 0))
			{
				SamplingFrequency = Input.SamplingFrequency;
			}
			else
			{
				SamplingFrequency = ((float) ((NarrowBandH - NarrowBandL) * 2.0d));
			}
			int L1 = 0;
			int L2 = 0;
			if (!FTraceOnly)
			{
				if (NarrowBandL == 0)
				{
					BandWidthL = Input.BandWidthL;
					L1 = 0;
				}
				else
				{
					BandWidthL = NarrowBandL;
					// Converts the band start to a bin index and clamps it to the input's range.
					// For example, HzRes 10 with BandWidthL 100 gives bin 10.
					L1 = ((int) (Zalveria.Math.Single.Units.Math387.EnsureRange(0L, (long) global::System.Math.Round((double) (BandWidthL / Input.HzRes)), (long) (Input.Length - 1))));
				}
				if (NarrowBandH == 0)
				{
					L2 = Input.Length - 1;
				}
				else
				{
					// The upper bin comes from the inherited BandWidthH property, not directly
					// from NarrowBandH.
					L2 = ((int) (Zalveria.Math.Single.Units.Math387.EnsureRange(0L, (long) global::System.Math.Round((double) (BandWidthH / Input.HzRes)), (long) (Input.Length - 1))));
				}
				// While below the limit, a fresh slot is inserted at index 0. Once full, no slot
				// is added, and index 0 as left by the previous rotation is overwritten.
				if (MaxSpectrumCount > Count)
				{
					Insert(0);
				}
				else if (MaxSpectrumCount < Count)
				{
					Count = MaxSpectrumCount;
				}
				this[0].Length = L2 - L1 + 1;
				this[0].Amplt.Copy(Input.Amplt, L1, 0, this[0].Length);
				this[0].PhaseMode = Zalveria.Signal.Single.TPhaseMode.pmIgnore;
				// Phase is not kept for stored spectra. Only amplitudes go into the history.
				this[0].Phase.Length = 0;
				this[0].ZeroPadding = Input.ZeroPadding;
				this[0].BandWidthL = BandWidthL;
				this[0].SamplingFrequency = SamplingFrequency;
				// MaxAmplt and MinAmplt accumulate over every spectrum since Reset. Reset sets
				// both to 0, so MaxAmplt never drops below 0 and MinAmplt never rises above 0.
				MaxAmplt = Zalveria.Math.Single.Units.Math387.Max(MaxAmplt, this[0].Amplt.Max());
				MinAmplt = Zalveria.Math.Single.Units.Math387.Min(MinAmplt, this[0].Amplt.Min());
				MaxPhase = 0;
				MinPhase = 0;
				if (Input is Zalveria.Signal.Single.TStaticSpectrumAnalyzer)
				{
					this[0].Descriptor.Assign(Input);
					Descriptor.Assign(Input);
					Peaks.NormalizedFreq.DefaultFS = SamplingFrequency;
					Peaks.NormalizedFreq.DefaultHzRes = (Input as Zalveria.Signal.Single.TStaticSpectrumAnalyzer).Peaks.NormalizedFreq.DefaultHzRes;
				}
				// Rotate(-1) shifts the list after index 0 has been written. Both steps go through
				// FSpectrumList, which defines the rotation direction.
				Rotate(-1);
			}
			else
			{
				AppendTrace();
			}
			Result = Zalveria.Signal.Single.TPipeState.pipeOK;
			return Result;
		}
		
		/// <summary>
		/// Input connectors are a TSpectrumCollection, so the input is expected to be a spectrum.
		/// </summary>
		protected override Zalveria.Signal.Single.TAnalysisConnectorsCollection CreateInputs()
		{
			Zalveria.Signal.Single.TAnalysisConnectorsCollection Result = null;
			Result = new Zalveria.Signal.Single.TSpectrumCollection(this);
			return Result;
		}
		
		/// <summary>
		/// Sets the marks on spectrum 0 according to the trace method. Each following spectrum then
		/// starts from its predecessor's marks and refines them with Peaks.Update, so marks are
		/// tracked along the list. The ptNone and ptCurrent cases run the same steps.
		/// </summary>
		protected void UpdateMarks()
		{
			switch (Peaks.TraceMethod)
			{
				case Zalveria.Signal.Single.TPeakTraceMethod.ptNone:
				{
					FSpectrumList[0].Marks.Assign(Marks);
					FSpectrumList[0].Peaks.Update();
					break;
				}
				case Zalveria.Signal.Single.TPeakTraceMethod.ptCurrent:
				{
					FSpectrumList[0].Marks.Assign(Marks);
					FSpectrumList[0].Peaks.Update();
					break;
				}
				case Zalveria.Signal.Single.TPeakTraceMethod.ptLargest:
				{
					FSpectrumList[0].Peaks.FindLargestPeaks();
					break;
				}
				case Zalveria.Signal.Single.TPeakTraceMethod.ptAmpltHarmonics:
				{
					// Harmonic amplitude search starts from the single largest peak.
					FSpectrumList[0].Peaks.LargestCount = 1;
					FSpectrumList[0].Peaks.FindLargestPeaks();
					FSpectrumList[0].Peaks.AmpltHarmonics();
					break;
				}
				case Zalveria.Signal.Single.TPeakTraceMethod.ptFreqHarmonics:
				{
					FSpectrumList[0].Marks.Assign(Marks);
					FSpectrumList[0].Peaks.FreqHarmonics();
					break;
				}
			}
			for (int a = 1, b = Count - 1; a <= b; a++)
			{
				FSpectrumList[a].Marks.Assign(FSpectrumList[a - 1].Marks);
				FSpectrumList[a].Peaks.Update();
			}
			// Copies the tracked marks back to this analyzer. It also creates one trace per mark,
			// pointing at that mark by index.
			Marks.Assign(FSpectrumList[0].Marks);
			Trace.Count = Marks.Count;
			Trace.SpectralTimeOffset = SpectralTimeOffset;
			Trace.SpectralSamplingFrequency = SpectralSamplingFrequency;
			for (int a = 0, b = Marks.Count - 1; a <= b; a++)
			{
				Trace[a].MarkIndex = a;
			}
		}
		
		/// <summary>
		/// A trace item with a negative MarkIndex is left unchanged. Only the enabled trace kinds
		/// are refilled from the stored spectra.
		/// </summary>
		protected void UpdateTrace(int TraceIndex)
		{
			Zalveria.Signal.Single.TTraceItem LTraceItem = null;
			{
				LTraceItem = Trace[TraceIndex];
				if (LTraceItem.MarkIndex >= 0)
				{
					if (Trace.AmpltTrace)
					{
						TraceAmplt(LTraceItem.MarkIndex, LTraceItem.Amplt);
					}
					if (Trace.PhaseTrace)
					{
						TracePhase(LTraceItem.MarkIndex, LTraceItem.Phase);
					}
					if (Trace.FreqTrace)
					{
						TraceFreq(LTraceItem.MarkIndex, LTraceItem.Freq);
					}
					if (Trace.TimeTrace)
					{
						TraceTime(LTraceItem.MarkIndex, LTraceItem.Time);
					}
				}
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public Zalveria.Signal.Single.TTraceList Trace
		{
			get
			{
				Zalveria.Signal.Single.TTraceList Result = null;
				Result = FTrace;
				return Result;
			}
			set
			{
				// The setter calls SetTrace, which has an empty body.
				SetTrace(value);
			}
		}
		
		[Browsable(false)]
		public float SpectralTimeOffset
		{
			get
			{
				float Result = 0;
				Result = FSpectralTimeOffset;
				return Result;
			}
			set
			{
				SetSpectralTimeOffset(value);
			}
		}
		
		[Browsable(false)]
		public float SpectralSamplingTime
		{
			get
			{
				float Result = 0;
				Result = FSpectralSamplingTime;
				return Result;
			}
		}
		
		[Browsable(false)]
		public int Count
		{
			get
			{
				int Result = 0;
				Result = GetCount();
				return Result;
			}
			set
			{
				SetCount(value);
			}
		}
		
		[IndexerName("Spectrum")]
		[Browsable(false)]
		public Zalveria.Signal.Single.TStaticSpectrumAnalyzer this[int i]
		{
			get
			{
				Zalveria.Signal.Single.TStaticSpectrumAnalyzer Result = null;
				Result = GetSpectrum(i);
				return Result;
			}
			set
			{
				SetSpectrum(i, value);
			}
		}
		
		/// <summary>
		///  Update spectral traces parameters.
		/// </summary>
		public void UpdateTraceParameters()
		{
			if (Count != 0)
			{
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					// Copies this analyzer's peak settings to every stored spectrum. Unless
					// tracing is off, each spectrum is then set to ptCurrent, so it refines the
					// marks handed to it by UpdateMarks.
					FSpectrumList[a].Peaks.Assign(FPeaks);
					if (Peaks.TraceMethod != Zalveria.Signal.Single.TPeakTraceMethod.ptNone)
					{
						FSpectrumList[a].Peaks.TraceMethod = Zalveria.Signal.Single.TPeakTraceMethod.ptCurrent;
					}
				}
			}
		}
		
		/// <summary>
		/// Refills every trace from the stored spectra. It relies on Trace.Count and each MarkIndex
		/// having been set by UpdateMarks.
		/// </summary>
		public void FetchTraces()
		{
			for (int a = 0, b = Trace.Count - 1; a <= b; a++)
			{
				UpdateTrace(a);
			}
		}
		
		public void UpdateAllTraces()
		{
			UpdateMarks();
			FetchTraces();
		}
		
		/// <summary>
		/// Delete and Insert change the count, so the total sampling time is recomputed. Move and
		/// Rotate keep the count, so they leave it as is.
		/// </summary>
		public void Delete(int Index)
		{
			FSpectrumList.Delete(Index);
			FSpectralSamplingTime = ((float) (Count * FSpectralDt));
		}
		
		public void Insert(int Index)
		{
			FSpectrumList.Insert(Index);
			FSpectralSamplingTime = ((float) (Count * FSpectralDt));
		}
		
		public void Move(int SrcIdx, int DstIdx)
		{
			FSpectrumList.Move(SrcIdx, DstIdx);
		}
		
		public void Rotate(int Offset)
		{
			FSpectrumList.Rotate(Offset);
		}
		
		/// <summary>
		/// Writes one spectrum per row, and all spectra must have equal length or the call raises.
		/// With Count 3 and Len 256 the result is 3 by 256, and row 2 starts at element 512.
		/// </summary>
		public void CopyAmplt(Zalveria.Math.Single.TMtx Dst)
		{
			if (Count == 0)
			{
				Dst.Size(0, 0);
			}
			else
			{
				int Len = FSpectrumList[0].Length;
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					if (FSpectrumList[a].Length != Len)
					{
						Zalveria.Math.Single.Units.Math387.ERaise("CopyAmplt: Spectrums[i].Length <> Len!");
					}
				}
				Dst.Size(Count, FSpectrumList[0].Length);
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					Dst.Copy(FSpectrumList[a].Amplt, 0, Len * a, Len);
				}
			}
		}
		
		/// <summary>
		/// Same length check as CopyAmplt, but writes one spectrum per column, giving Len rows by
		/// Count columns.
		/// </summary>
		public void CopyAmpltTransposed(Zalveria.Math.Single.TMtx Dst)
		{
			if (Count == 0)
			{
				Dst.Size(0, 0);
			}
			else
			{
				int Len = FSpectrumList[0].Length;
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					if (FSpectrumList[a].Length != Len)
					{
						Zalveria.Math.Single.Units.Math387.ERaise("CopyAmplt: Spectrums[i].Length <> Len!");
					}
				}
				Dst.Size(FSpectrumList[0].Length, Count);
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					Dst.SetCol(FSpectrumList[a].Amplt, a);
				}
			}
		}
		
		/// <summary>
		/// Copies a time and frequency window, with spectra as columns. Reversed bounds are
		/// swapped, and indices are clamped to the stored data. Time is measured from index 0 in
		/// steps of SpectralDt, without SpectralTimeOffset. With Dt 0.5, TimeStart 1 and TimeStop
		/// 3, the window starts at column 2 and has 4 columns if at least 6 spectra exist.
		/// Frequency bins use the HzRes of spectrum 0.
		/// </summary>
		public void CopyAmpltTransposed(Zalveria.Math.Single.TMtx Dst, float TimeStart, float TimeStop, float FreqStart, float FreqStop)
		{
			if (Count == 0)
			{
				Dst.Size(0, 0);
			}
			else
			{
				if (TimeStart > TimeStop)
				{
					Zalveria.Math.Single.Units.Math387.Swap(ref TimeStart, ref TimeStop);
				}
				if (FreqStart > FreqStop)
				{
					Zalveria.Math.Single.Units.Math387.Swap(ref FreqStart, ref FreqStop);
				}
				int LIdx1 = Zalveria.Math.Single.Units.Math387.EnsureRange(0, ((int) global::System.Math.Round((double) (TimeStart / FSpectralDt))), Count - 1);
				int LCount1 = Zalveria.Math.Single.Units.Math387.EnsureRange(0, ((int) global::System.Math.Round((double) ((TimeStop - TimeStart) / FSpectralDt))), Count - LIdx1);
				int LLen = FSpectrumList[0].Length;
				int LIdx2 = Zalveria.Math.Single.Units.Math387.EnsureRange(0, ((int) global::System.Math.Round((double) (FreqStart / FSpectrumList[0].HzRes))), LLen - 1);
				int LCount2 = Zalveria.Math.Single.Units.Math387.EnsureRange(0, ((int) global::System.Math.Round((double) ((FreqStop - FreqStart) / FSpectrumList[0].HzRes))), LLen - LIdx2);
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					if (FSpectrumList[a].Length != LLen)
					{
						Zalveria.Math.Single.Units.Math387.ERaise("CopyAmplt: Spectrums[i].Length <> Len ( " + Zalveria.Math.Single.Units.Math387.IntToStr(FSpectrumList[a].Length) + " <> " + Zalveria.Math.Single.Units.Math387.IntToStr(LLen) + "!");
					}
				}
				Dst.Size(LCount2, LCount1);
				for (int a = LIdx1, b = LIdx1 + LCount1 - 1; a <= b; a++)
				{
					Dst.SetCol(FSpectrumList[a].Amplt, LIdx2, 0, a - LIdx1, LCount2);
				}
			}
		}
		
		/// <summary>
		/// Writes one phase vector per row, each placed at offset Len times its row index.
		/// InternalUpdate stores empty phases, so this yields data only for phases set elsewhere.
		/// </summary>
		public void CopyPhase(Zalveria.Math.Single.TMtx Dst)
		{
			if (Count == 0)
			{
				Dst.Size(0, 0);
			}
			else
			{
				int Len = FSpectrumList[0].Phase.Length;
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					if (FSpectrumList[a].Phase.Length != Len)
					{
						Zalveria.Math.Single.Units.Math387.ERaise("CopyAmplt: Spectrums[i].Length <> Len!");
					}
				}
				Dst.Size(Count, FSpectrumList[0].Length);
				for (int a = 0, b = Count - 1; a <= b; a++)
				{
					Dst.Copy(FSpectrumList[a].Phase, 0, Len * a, Len);
				}
			}
		}
		
		/// <summary>
		/// The fields are cleared directly, bypassing the setters, so frequency, Dt and sampling
		/// time all become 0 together. The amplitude extremes restart from 0.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			FSpectrumList.Clear();
			FSpectralSamplingFrequency = 0;
			FSpectralSamplingTime = 0;
			FSpectralDt = 0;
			MaxAmplt = 0;
			MinAmplt = 0;
			MaxPhase = 0;
			MinPhase = 0;
		}
		
		public TSpectrogram() : this((Component) null)
		{
			Site = null;
		}
		
		public TSpectrogram(IContainer Container) : this()
		{
			Container.Add(this);
		}
		
		/// <summary>
		/// Setting LogSpan gives LDBSpan 120. Setting SpectralSamplingFrequency through its setter
		/// also sets Dt to 1.
		/// </summary>
		public TSpectrogram(Component AOwner) : base(AOwner)
		{
			FSpectrumList = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList((Component)null);
			FBackupList = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList((Component)null);
			LogSpan = Zalveria.Signal.Single.TLogSpan.ls120;
			FMaxSpectrumCount = 20;
			FTrace = new Zalveria.Signal.Single.TTraceList();
			SpectralSamplingFrequency = 1;
		}
		
		/// <summary>
		/// Disposed_ guards against freeing the owned lists and traces twice.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				Borland.Delphi.TObjectHelper.Free(FTrace);
				FSpectrumList.Free();
				FBackupList.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[Browsable(true)]
		[Description("Specifies to track only marked peaks.")]
		[Category("Data")]
		[Bindable(true)]
		public bool TraceOnly
		{
			get
			{
				bool Result = false;
				Result = FTraceOnly;
				return Result;
			}
			set
			{
				SetTraceOnly(value);
			}
		}
		
		public Zalveria.Signal.Single.TSpectrum Input
		{
			get
			{
				Zalveria.Signal.Single.TSpectrum Result = null;
				Result = GetInput1();
				return Result;
			}
			set
			{
				SetInput1(value);
			}
		}
		
		/// <summary>
		/// Reports whether the Input property is serialized, by deferring to InputsStored.
		/// </summary>
		public bool stored_Input()
		{
			bool Result = false;
			Result = InputsStored();
			return Result;
		}
		
		[Browsable(true)]
		[Description("Sampling frequency with which the spectrums are being sampled.")]
		[Category("Behavior")]
		[DefaultValue(1d)]
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		public float SpectralSamplingFrequency
		{
			get
			{
				float Result = 0;
				Result = FSpectralSamplingFrequency;
				return Result;
			}
			set
			{
				SetSpectralSamplingFrequency(value);
			}
		}
		
		/// <summary>
		/// Hidden from serialization because it is the reciprocal of SpectralSamplingFrequency,
		/// which is stored.
		/// </summary>
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		[Browsable(true)]
		[DefaultValue(1d)]
		[Description("Time in seconds between consecutive spectrums.")]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Category("Behavior")]
		public float SpectralDt
		{
			get
			{
				float Result = 0;
				Result = FSpectralDt;
				return Result;
			}
			set
			{
				SetSpectralDt(value);
			}
		}
		
		[Category("Behavior")]
		[Description("Maximum number of spectrums up to which the spectrogram will grow.")]
		[DefaultValue(20)]
		[Browsable(true)]
		public int MaxSpectrumCount
		{
			get
			{
				int Result = 0;
				Result = FMaxSpectrumCount;
				return Result;
			}
			set
			{
				SetMaxSpectrumCount(value);
			}
		}
		
		[DefaultValue(typeof(Zalveria.Signal.Single.TLogSpan), "ls120")]
		[Browsable(true)]
		[Description("Defines the span of the logarithmic spectrum in dB.")]
		[Category("Behavior")]
		public Zalveria.Signal.Single.TLogSpan LogSpan
		{
			get
			{
				Zalveria.Signal.Single.TLogSpan Result = 0;
				Result = FLogSpan;
				return Result;
			}
			set
			{
				SetLogSpan(value);
			}
		}
		
		[DefaultValue(false)]
		[Description("If true, the stored spectrums will be converted to Logarithmic scale.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool Logarithmic
		{
			get
			{
				bool Result = false;
				Result = FLogarithmic;
				return Result;
			}
			set
			{
				SetLogarithmic(value);
			}
		}
		
		[DefaultValue((byte) 0)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Defines the reduced bandwidth starting frequency.")]
		public float NarrowBandL
		{
			get
			{
				float Result = 0;
				Result = FNarrowBandL;
				return Result;
			}
			set
			{
				SetNarrowBandL(value);
			}
		}
		
		[Browsable(true)]
		[Description("Defines the reduced bandwidth final frequency.")]
		[DefaultValue((byte) 0)]
		[Category("Behavior")]
		public float NarrowBandH
		{
			get
			{
				float Result = 0;
				Result = FNarrowBandH;
				return Result;
			}
			set
			{
				SetNarrowBandH(value);
			}
		}
		/// <summary>
		/// Forces the class constructor of the SignalAnalysis unit to run before TSpectrogram is
		/// first used.
		/// </summary>
		static TSpectrogram()
		{
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
			}
		}
	}
}
