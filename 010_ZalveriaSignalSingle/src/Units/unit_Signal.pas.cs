using static Zalveria.Math.Single.Units.Math387;
using System.Runtime.InteropServices;
using System;
using Zalveria.Math.Single;
using static Zalveria.Math.Single.Units.MtxVec;
using static Zalveria.Math.Single.Units.Toeplitz;

namespace Zalveria.Signal.Single.Units
{

  public sealed partial class SignalUtils
  {
    /// <summary>
    ///   BiSpectrum calculates biSpectrum for a given spectrum. Spectrum must be in order as returned by
    ///   .FFT() - i.e. Frequencies 0..n-1.<br></br>
    ///   <br></br>
    ///   BiSpectrum (real implementation) computes:<br></br>
    ///   B(k1, -k1+k2) = X(k1)*X(-k1+k2)*conj(X(k2)),<br></br>
    ///   where frequency index -k1+k2 is reduced modulo NFFT to the interval [-NFFT/2+1,NFFT/2] for NFFT even
    ///   and to [-(NFFT-1)/2,(NFFT-1)/2] for NFFT odd.
    /// </summary>
    /// <param name="Bispectrum"> [in,out] biSpectrum containing data </param>
    /// <param name="Index"> [i] Index at which origin is expected (frequencies are weighted from this
    /// origin) </param>
    /// <param name="Spectrum"> [in] Input data </param>
    /// <param name="Zeroed">
    ///   [i] Method of storing the result. True = center index is aligned to the Index for spectrum. Values
    ///   outside are zeroed.
    /// </param>
    public static void BiSpectrum(TVec Bispectrum, TVec Spectrum, int Index, bool Zeroed)
    {
      // Spectra with fewer than two bins give an empty bispectrum instead of raising.
      if (Spectrum.Length <= 1)
      {
        Bispectrum.Size(0, true);
      }
      else
      {
        // This bound keeps Spectrum.Length - 2*Index at two or more, so the products below never
        // read past the spectrum end.
        if (Index > Spectrum.Length / 2 - 1)
        {
          ERaise("Index > (Spectrum.Length div 2) -1");
        }
        if (!Zeroed)
        {
          // With N bins the result holds N - 2*Index values, where B[k] = X(Index) * X(Index+k) *
          // conj(X(2*Index+k)). For example, N = 16 and Index = 3 give 10 values.
          Bispectrum.Size(Spectrum.Length - (Index << 1), Spectrum.Complex);
          if (Spectrum.Complex)
          {
            Bispectrum.SetVal(Spectrum.CValues[Index]);
          }
          else
          {
            Bispectrum.SetVal(Spectrum.Values[Index]);
          }
          Bispectrum.Mul(Spectrum, Index, 0, Bispectrum.Length);
          // This must run after Mul, because SetVal has already filled every element with X(Index)
          // and Mul has multiplied in X(Index+k).
          Bispectrum.ConjMul(Spectrum, Index << 1, 0, Bispectrum.Length); // move index to C(2*Index)
        }
        else
        {
          // The Zeroed layout keeps the full spectrum length. The N - 2*Index products sit at
          // Index..Index+Len-1, and Index zeros fill each side. For example, N = 16 and Index = 3
          // give zeros at 0..2 and 13..15.
          Bispectrum.Size(Spectrum);
          var Len = Spectrum.Length - (Index << 1);
          if (Spectrum.Complex)
          {
            Bispectrum.SetVal(Spectrum.CValues[Index], Index, Len);
          }
          else
          {
            Bispectrum.SetVal(Spectrum.Values[Index], Index, Len);
          }
          Bispectrum.Mul(Spectrum, Index, Index, Len);
          Bispectrum.ConjMul(Spectrum, Index << 1, Index, Len); // move index to C(2*Index)
          // The leading and trailing blocks are both exactly Index long, so the output length
          // always equals the spectrum length.
          Bispectrum.SetZero(0, Index);
          Bispectrum.SetZero(Index + Len, Index);
        }
      }
    }

    /// <summary>
    /// Calculates 2-dim bispectrum (index on vertical axis)
    /// </summary>
    /// <param name="MtxPacked"> true if contains MatrixElems^2 elements, false if MatrixElems elements contained </param>
    public static void BiSpectrumVert(TVec Bispectrum, TVec Spectrum, int Index, [Optional, DefaultParameterValue(false)] bool MtxPacked)
    {
      if (!MtxPacked)
      {
        if (Index > Spectrum.Length - 1)
        {
          ERaise("Index > (Spectrum.Length-1)");
        }
        Bispectrum.Complex = Spectrum.Complex;
        // Below half the spectrum the row holds Index+1 values, and otherwise N-Index. This keeps
        // Index+k inside the spectrum for the ConjMul read.
        if (Index < Spectrum.Length / 2)
        {
          Bispectrum.Length = Index + 1;
        }
        else
        {
          Bispectrum.Length = Spectrum.Length - Index;
        }
        if (Spectrum.Complex)
        {
          Bispectrum.SetVal(Spectrum.CValues[Index]);
        }
        else
        {
          Bispectrum.SetVal(Spectrum.Values[Index]);
        }
        Bispectrum.Mul(Spectrum, 0, 0, Bispectrum.Length);
        Bispectrum.ConjMul(Spectrum, Index, 0, Bispectrum.Length);
      }
      else
      {
        // The packed form always returns N/2 values, split into two segments around Index.
        var LongestFreq = Spectrum.Length / 2;
        if (Index > LongestFreq)
        {
          ERaise("Index > (Spectrum.Length div 2)");
        }
        Bispectrum.Size(LongestFreq, Spectrum.Complex);
        var AddIndex = default(int);
        // At the Nyquist index the first segment has no extra element. Otherwise it takes Index+1
        // values. For example, N = 16 and Index = 3 give 4 values in the first segment and 4 in
        // the second, with the second starting from bin 12.
        if (Index == LongestFreq)
        {
          AddIndex = 0;
        }
        else
        {
          AddIndex = 1;
        }
        if (Spectrum.Complex)
        {
          Bispectrum.SetVal(Spectrum.CValues[Index], 0, Index + AddIndex);
        }
        else
        {
          Bispectrum.SetVal(Spectrum.Values[Index], 0, Index + AddIndex);
        }
        Bispectrum.Mul(Spectrum, 0, 0, Index + AddIndex);
        Bispectrum.ConjMul(Spectrum, Index, 0, Index + AddIndex);
        var NextSeg = LongestFreq + Index + AddIndex;
        // The second segment is filled only when its starting bin lies inside the spectrum. If it
        // does not, those elements keep whatever Size left there.
        if (NextSeg < Spectrum.Length)
        {
          if (Spectrum.Complex)
          {
            Bispectrum.SetVal(Spectrum.CValues[NextSeg], Index + AddIndex, LongestFreq - Index - AddIndex);
          }
          else
          {
            Bispectrum.SetVal(Spectrum.Values[NextSeg], Index + AddIndex, LongestFreq - Index - AddIndex);
          }
          Bispectrum.Mul(Spectrum, 0, Index + AddIndex, LongestFreq - Index - AddIndex);
          Bispectrum.ConjMul(Spectrum, NextSeg, Index + AddIndex, LongestFreq - Index - AddIndex);
        }
      }
    }

    /// <summary>
    ///   This function has the same functionality as Length property of State
    /// </summary>
    /// <param name="State"> [in] Circular buffer state </param>
    /// <returns> Returns the number of samples to be read until buffer underrun occurs </returns>
    public static int PeekCircularBuffer(TCircularBufferState State)
    {
      var Result = State.DataLen;
      return Result;
    }

    ///<summary> Function returns position (zero-based) where to write segment if appended </summary>
    public static int WritePositionCircularBuffer(TCircularBufferState State)
    {
      int Result;
      if (State.BufferSize > 0)
      {
        // The write position is one past the newest sample, wrapped. A value of -1 means no buffer
        // size has been set yet.
        Result = (State.ReadPosition + State.DataLen) % State.BufferSize;
      }
      else
      {
        Result = -1;
      }
      return Result;
    }

    ///<summary> Resizes buffer and relocates data for circular buffer </summary>
    public static void ResizeCircularBuffer(int BufferSize, ref TCircularBufferState State, TVec Buffer)
    {
      if (BufferSize != State.BufferSize)
      {
        var SamplesToRead = PeekCircularBuffer(State);
        // Rotating first puts the oldest unread sample at index 0. When the buffer shrinks, Resize
        // then drops the newest samples and keeps the oldest.
        Buffer.Rotate(-State.ReadPosition);
        State.ReadPosition = 0;
        State.DataLen = Min(State.DataLen, BufferSize);
        State.BufferSize = BufferSize;
        Buffer.Resize(BufferSize, true);
        State.BufferOverrun = false;
        // Underrun is raised when the pending sample count is at least the new size. For example,
        // 12 pending samples with a new size of 10 give 12/10 = 1, so the flag is set.
        State.BufferUnderrun = SamplesToRead / BufferSize > 0;
      }
    }

    ///<summary> Resets circular buffer (reinitializes) </summary>
    public static void ResetCircularBuffer(ref TCircularBufferState State)
    {
      State.ReadPosition = 0;
      State.DataLen = 0;
      State.BufferOverrun = false;
      State.BufferUnderrun = false;
    }

    ///<summary>Advances read position forward by SamplesToSkip samples.  </summary>
    ///<param name="SamplesToSkip">Positve value to skip forward</param>
    ///<param name="State">circular state</param>
    public static void AdvanceCircularBuffer(int SamplesToSkip, ref TCircularBufferState State)
    {
      if (SamplesToSkip < 0)
      {
        ERaise("SamplesToSkip < 0");
      }
      // BufferSize must be positive here, because the modulo throws DivideByZeroException at zero.
      // Skipping past DataLen clamps the length to 0.
      State.ReadPosition = (State.ReadPosition + SamplesToSkip) % State.BufferSize;
      State.DataLen = Max(State.DataLen - SamplesToSkip, 0);
    }

    ///<summary> Initializes circular buffer. Initial length(read size) is set to 0 </summary>
    public static void InitCircularBuffer(int BufferSize, float IncrementStep, ref TCircularBufferState State)
    {
      ResetCircularBuffer(ref State);
      State.BufferSize = BufferSize;
      // The growth factor used by the auto-resize path is kept within 1..10.
      State.IncrementStep = EnsureRange(1f, IncrementStep, 10f);
    }

    /// <summary>
    /// Writes source to buffer in circular way.
    /// </summary>
    /// <param name="Buffer"> Destination circular buffer. </param>
    /// <param name="Src"> Source with data to write to buffer. </param>
    /// <param name="State"> Circular state. </param>
    /// <param name="AutoResize">
    ///   Automatically resizes buffer (for streamed data source, where no fixed buffer size can be defined) -
    ///   Buffer should be empty and buffer length is ignored.
    /// </param>
    public static void WriteToCircularBuffer(TVec Buffer, TVec Src, ref TCircularBufferState State, [Optional, DefaultParameterValue(false)] bool AutoResize)
    {
      int WrPos;
      int Dif;
      int SampPart;
      if (AutoResize)
      {
        Buffer.Complex = Src.Complex;
          //if length of source is bigger than buffer size OR size is not yet set, we need to resize buffer accordingly
        Dif = State.BufferSize - PeekCircularBuffer(State) - Src.Length;
        if (Dif >= 0)
        {
          WrPos = WritePositionCircularBuffer(State);
          // Taking the modulo by BufferSize+1 detects wrap-around: the result is at least
          // Src.Length only if the segment ends at or before the buffer end. For example, with
          // size 8, WrPos 6 and 2 samples, 8 % 9 = 8 and the copy is contiguous. With 3 samples, 9
          // % 9 = 0, so 2 samples go to 6..7 and 1 goes to 0.
          Dif = (WrPos + Src.Length) % (State.BufferSize + 1);
          if (Dif >= Src.Length)
          {
            Buffer.Copy(Src, 0, WrPos, Src.Length);
          }
          else
          {
            SampPart = State.BufferSize - WrPos;
            Buffer.Copy(Src, 0, WrPos, SampPart);
            Buffer.Copy(Src, SampPart, 0, Src.Length - SampPart);
          }
        }
        else
        {
          // The new size is the required size times IncrementStep, rounded up. For example, size
          // 10, 6 pending and 8 new give Dif = -4, and with a step of 1.5 the new size is ceil(14
          // * 1.5) = 21. Resizing leaves ReadPosition at 0, so the following write needs no wrap.
          ResizeCircularBuffer((int)Ceil((float)((double)(State.BufferSize - Dif) * (double)State.IncrementStep)), ref State, Buffer);
          WrPos = WritePositionCircularBuffer(State);
          Buffer.Copy(Src, 0, WrPos, Src.Length);
        }
        State.DataLen = State.DataLen + Src.Length;
      }
      else
      {
        if (Src.Length > State.BufferSize)
        {
          Buffer.Complex = Src.Complex;
          Buffer.Resize(State.BufferSize, true);
          // When the source is larger than the buffer, only its last BufferSize samples are kept,
          // oldest first from index 0, and the buffer counts as full.
          Buffer.Copy(Src, Src.Length - Buffer.Length, 0, Buffer.Length);
          State.ReadPosition = 0;
          State.DataLen = State.BufferSize;
          State.BufferOverrun = true;
        }
        else
        {
          Buffer.Complex = Src.Complex;
          WrPos = WritePositionCircularBuffer(State);
          Buffer.Resize(State.BufferSize, true);
          Dif = (WrPos + Src.Length) % (State.BufferSize + 1);
          if (Dif >= Src.Length)
          {
            Buffer.Copy(Src, 0, WrPos, Src.Length);
          }
          else
          {
            SampPart = State.BufferSize - WrPos;
            Buffer.Copy(Src, 0, WrPos, SampPart);
            Buffer.Copy(Src, SampPart, 0, Src.Length - SampPart);
          }
          // DataLen never exceeds BufferSize. Unread samples that were overwritten are reported
          // through BufferOverrun instead.
          State.DataLen = Min(State.DataLen + Src.Length, State.BufferSize);
          if (!State.BufferOverrun)
          {
            // The write overruns when it crosses the read position, that is, when it is longer
            // than the free gap from WrPos to ReadPosition, going around the ring. Once set, the
            // flag stays set until Reset or Resize.
            SampPart = System.Math.Abs(State.ReadPosition - WrPos);
            if (State.ReadPosition > WrPos)
            {
              State.BufferOverrun = Src.Length > SampPart;
            }
            else
            {
              State.BufferOverrun = Src.Length > State.BufferSize - SampPart;
            }
          }
        }
      }
    }

    //internal function for read / monitor operation
    internal static void ReadCircularBufferInternal(TVec Buffer, TVec Dst, ref TCircularBufferState State, int ForwardStep)
    {
      if (Dst.Length > State.BufferSize)
      {
        ERaise("Dst.Length > State.BufferSize");
      }
      if (Buffer.Length != State.BufferSize)
      {
        ERaise("Buffer.Length <> BufferSize");
      }
      // This uses the same BufferSize+1 modulo test as the write path to decide between a single
      // copy and a split copy.
      var Dif = (State.ReadPosition + Dst.Length) % (State.BufferSize + 1);
      int SampPart;
      if (Dif >= Dst.Length)
      {
        Dst.Copy(Buffer, State.ReadPosition, 0, Dst.Length);
      }
      else
      {
        SampPart = State.BufferSize - State.ReadPosition;
        Dst.Copy(Buffer, State.ReadPosition, 0, SampPart);
        Dst.Copy(Buffer, 0, SampPart, Dst.Length - SampPart);
      }
      // Underrun is checked against the gap between the read position and the write position
      // before the read, and it stays set once raised.
      if (!State.BufferUnderrun)
      {
        var WrPos = WritePositionCircularBuffer(State);
        SampPart = System.Math.Abs(State.ReadPosition - WrPos);
        if (State.ReadPosition >= WrPos)
        {
          State.BufferUnderrun = Dst.Length > State.BufferSize - SampPart;
        }
        else
        {
          State.BufferUnderrun = Dst.Length > SampPart;
        }
      }
      // Monitoring passes 0 here, so DataLen stays unchanged. Reading consumes ForwardStep
      // samples, and the count never drops below 0.
      State.DataLen = Max(State.DataLen - ForwardStep, 0);
    }

    ///<summary> Monitors circular buffer. Read pointer remains unchanged. Mode = 0 Monitor from start, Mode =
    ///1 from end - last SrcLen samples.</summary>
    public static void MonitorCircularBuffer(TVec Buffer, TVec Dst, ref TCircularBufferState State, TMonitorMode MonitorMode)
    {
      var RdPos = State.ReadPosition;
      switch (MonitorMode)
      {
        case TMonitorMode.mmFromStart:
          ReadCircularBufferInternal(Buffer, Dst, ref State, 0);
          break;
        case TMonitorMode.mmFromEnd:
          // The start is the last Dst.Length pending samples. The C# % operator keeps the sign, so
          // a negative result is wrapped by adding BufferSize. For example, with size 8, RdPos 1,
          // DataLen 2 and Dst 4, the result is -1 % 8 = -1, which becomes 7.
          State.ReadPosition = (RdPos + State.DataLen - Dst.Length) % State.BufferSize;
          if (State.ReadPosition < 0)
          {
            State.ReadPosition = State.ReadPosition + State.BufferSize;
          }
          ReadCircularBufferInternal(Buffer, Dst, ref State, 0);
          break;
      }
      // The caller's read position is restored, so monitoring never consumes data.
      State.ReadPosition = RdPos;
    }

    /// <summary>
    /// Reads segment from circular buffer.
    /// </summary>
    /// <param name="Buffer"> Source circular buffer. </param>
    /// <param name="Dst"> Destination memory where to read data. </param>
    /// <param name="State"> Circular state. </param>
    /// <param name="ForwardStep"> Forward read pointer step (if -1, forward step = Dst.Length). </param>
    public static void ReadFromCircularBuffer(TVec Buffer, TVec Dst, ref TCircularBufferState State, [Optional, DefaultParameterValue(-1)] int ForwardStep)
    {
      if (ForwardStep == -1)
      {
        ForwardStep = Dst.Length;
      }
      // The step is forced into 1..Dst.Length, so any value other than -1 that lies outside that
      // range is clamped rather than rejected.
      var FS = EnsureRange(1, ForwardStep, Dst.Length);
      ReadCircularBufferInternal(Buffer, Dst, ref State, FS);
      State.ReadPosition = (State.ReadPosition + FS) % State.BufferSize;
    }

    /// <summary>
    /// Copies circular buffer of size BuffSize containing Source.
    /// </summary>
    public static void CircularBuffer(TVec Buffer, TVec Source, int BuffSize)
    {
      // This is a linear sliding window that keeps only the most recent BuffSize samples.
      // Shrinking BuffSize below the current length discards all held data.
      if (BuffSize < Buffer.Length)
      {
        Buffer.Length = 0;
      }
      if (Source.Length > BuffSize)
      {
        Buffer.Size(BuffSize, Source.Complex);
        Buffer.Copy(Source, Source.Length - Buffer.Length, 0, Buffer.Length);
      }
      else if (Buffer.Length + Source.Length < BuffSize)
      {
        Buffer.Complex = Source.Complex;
        Buffer.Resize(Buffer.Length + Source.Length, false);
        Buffer.Copy(Source, 0, Buffer.Length - Source.Length, Source.Length);
      }
      else
      {
        if (Buffer.Length < BuffSize)
        {
          // Existing samples shift left by just enough to make room, and then the source fills the
          // tail. For example, with BuffSize 10, 7 held and 5 new, the shift is 2 and the source
          // lands at 5..9.
          Buffer.Shift(-(Source.Length - BuffSize + Buffer.Length));
          Buffer.Resize(BuffSize, false);
        }
        else
        {
          Buffer.Shift(-Source.Length);
        }
        Buffer.Copy(Source, 0, Buffer.Length - Source.Length, Source.Length);
      }
    }

    ///<summary>
    ///Returns Crest factor value for ConStDev and Peak.<br></br>
    ///Function also checks for zero value of ConStDev.<br></br>
    ///</summary>
    public static float Crest(float StdDev, float Peak)
    {
      float Result;
      // A zero StdDev returns 0 instead of dividing by zero.
      if (StdDev == 0)
      {
        Result = 0;
      }
      else
      {
        Result = (float)(Peak / StdDev);
      }
      return Result;
    }

    public static float Crest(TCplx StdDev, TCplx Peak)
    {
        float Result;
        if (Equal(StdDev, C_ZERO))
        {
            Result = 0;
        }
        else
        {
            Result = (CAbs(CDiv(Peak, StdDev)));
        }
        return Result;
    }

    ///<summary>Returns higher Absolute peak to peak value from Max, Min and Mean values</summary>
    /// <returns>Returns higher of absolute peak to peak values.</returns>
    public static float Peak(float Max, float Min, float Mean)
    {      
      float Result;
      // This returns the magnitude of the larger deviation from Mean. For example, Max 5, Min -1
      // and Mean 1 give 4.
      if (System.Math.Abs(Max - Mean) > System.Math.Abs(Mean - Min))
      {
          Result = (float)(Max - Mean);
      }
      else
      {
          Result = (float)(Mean - Min);
      }
      Result = (float)System.Math.Abs(Result);
      return Result;
    }

    public static float Peak(TCplx Max, TCplx Min, TCplx Mean)
    {
      float Result;
        if (Bigger(CSub(Max, Mean), CSub(Mean, Min)))
        {
            Result = CAbs(CSub(Max, Mean));
        }
        else
        {
            Result = CAbs(CSub(Mean, Min));
        }
      return Result;
    }

    /// <summary>
    /// Calculates power spectrum of given data using AR Yule-Walker method.
    /// </summary>
    /// <param name="Data"> [in] Source data. </param>
    /// <param name="Result"> [out] Calculated power spectrum. </param>
    /// <param name="AROrder"> [i] Order of AR model, default = 40. </param>
    /// <param name="ZeroPadding"> [i] Zero Padding Factor (non zero), default = 8. </param>
    /// <remarks>
    /// This method uses Autocorrelation, Toeplitz Solver and FFT for calculating Yule-Walker AR Power Spectrum of data.
    /// </remarks>
    public static void ArYuleWalkerSpectrum(TVec Data, TVec Result, [Optional, DefaultParameterValue(40)] int AROrder, [Optional, DefaultParameterValue(8)] int ZeroPadding)
    {
      ArYuleWalker(Data, Result, AROrder);
      // The AR coefficients are zero-padded before the FFT to produce a finer frequency grid.
      Result.Resize(LargestExp2(Result.Length * ZeroPadding), true); // zero padding to ZeroPadding * next largest pow of 2
      Result.FFT(false);
      // The spectrum is the reciprocal of the coefficient transform magnitude. Bins where that
      // magnitude is zero have no finite value.
      Result.Abs();
      Result.Inv();
    }

    /// <summary>
    /// Calculates AutoRegressive model using YuleWalker method.
    /// </summary>
    /// <param name="Src"> [in] Source data. </param>
    /// <param name="A"> [out] Calculated AR coefficients. </param>
    /// <param name="Order"> [i] Order of AR model. </param>
    /// <remarks>
    /// Calculates biased autocorrelation of data and applies Toeplitz Solution for Yule-Walker system.
    /// </remarks>
    public static void ArYuleWalker(TVec Src, TVec A, int Order)
    {
      TVec Corr;
      CreateIt(out Corr);
      try
      {
        // The number of lags is capped by the data length.
        Corr.AutoCorrBiased(Src, Min(Order, Src.Length));
        Levinson(Corr, A); // solve via Levinson Toeplitz Solver
      }
      finally
      {
        FreeIt(ref Corr);
      }
    }

    /// <summary>
    /// Calculates Power Spectrum of <c>Data</c> using Burg AutoRegress method (Linear Prediction Method) 
    /// </summary>
    /// <param name="Data"> [in] Source data </param>
    /// <param name="Result"> [out] Result </param>
    /// <param name="AROrder"> [i] AR model order, default=40 </param>
    /// <param name="ZeroPadding"> [i] Zero padding Factor, default = 8 </param>
    /// <remarks>
    /// Most of the documentation written in ArBurg function applies to this function as well.
    /// </remarks>
    public static void ArBurgSpectrum(TVec Data, TVec Result, [Optional, DefaultParameterValue(40)] int AROrder, [Optional, DefaultParameterValue(8)] int ZeroPadding)
    {
      TVec AR;
      float Err;
      CreateIt(out AR);
      try
      {
        // The model order is limited to half the data length.
        ArBurg(Data, Min(Data.Length / 2, AROrder), Result, AR, out Err); // Order/2 is here the best
        Result.Resize(LargestExp2(Result.Length * ZeroPadding), true);
        // The FFT of Result is written into AR, and then its magnitude goes back into Result.
        AR.FFT(Result, false);
        Result.Abs(AR);
        Result.Inv();
      }
      finally
      {
        FreeIt(ref AR);
      }
    }
  }
}
