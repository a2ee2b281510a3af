using System;
using System.Text;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single.Units {
  /// <summary>
  /// Utility classes and routines that can be used in common couple of places (i.e. used by at least
  /// two classes in the assembly)
  /// </summary>
  public sealed partial class SignalUtils {
    /// <summary>Constant defining maximum FIR length</summary>
    public const ushort MaxFirLength = 10000;

    /// <summary>
    /// Constant defining string written and expected to be the first line of the DSP forms. 
    /// </summary>
    public static readonly string DspForMtxVec = "DSP Master v4";
    internal static readonly int MtxSecsPerDay = 86400;
    public static void ColoredNoiseFIR(TVec H, float dBPerDecade, float StartBW, float FS) {
      if (dBPerDecade == 0.0f)
        Math387.ERaise("DbPerDecade = 0!");
      if (StartBW <= 0)
        Math387.ERaise("StartBW <= 0!");
      if (FS <= 0)
        Math387.ERaise("FS <= 0!");

      int FFTSize, Ln;
      float A, Amax;
      int I;
      TVec Y, Freq, HFFT, F, EmptyArr;

      MtxVec.CreateIt(out Y, out Freq, out HFFT, out F);
      MtxVec.CreateIt(out EmptyArr);
      try {
        // Amax is the total dB change across the band; for example, FS 44100, StartBW 20 and 3
        // dB/decade give about 3.04 decades times 3, which is 9.13 dB.
        Amax = (float)(Math387.Log10(FS / 2 / StartBW) * System.Math.Abs(dBPerDecade));
        // A grows with the sample rate and slope and sets both the FFT size and the filter length;
        // FS 16384 with 10 dB/decade gives A = 1.
        A = (float)(FS / 16384.0 * System.Math.Abs(dBPerDecade) / 10.0);
        I = Math387.LargestExp2((int)System.Math.Round(A));
        // With the examples above, A = 1 and the FFT size is 1024 times that power of two.
        FFTSize = 1024 * I;
        // Following piece of code does the following:
        // - generate a ramp from 1 to 0 (or 0 to 1) in FFTSize steps
        // - apply creation of such number in Log scale
        // - next this is exponated by base 10
        // 
        if (dBPerDecade < 0) {
          Y.Size(FFTSize);
          // A negative slope ramps the exponent from 1 down to 0, so the gain falls from Amax dB
          // to 0 dB across the band; a positive slope ramps it upward.
          Y.Ramp(1.0f, -1 / (float)(Y.Length - 1.0));
          Y.Scale(Amax / 20.0f);
          Y.Exp10();
        }
        else {
          Y.Size(FFTSize);
          Y.Ramp(0.0f, 1/(float)(Y.Length - 1.0));
          Y.Scale(Amax / 20.0f);
          Y.Exp10();
        }

        // following piece of code create frequency Axis
        // Generate FFTSize numbers from StartBW to FS/2, generation
        // occurs in LogScale
        EmptyArr.Size(FFTSize);
        // Y is defined on a log-spaced axis, and interpolating it onto the linear HFFT axis
        // converts it to a linearly spaced spectrum as InverseFilter requires.
        LogRamp(EmptyArr, Math387.Log10(StartBW), Math387.Log10(FS / 2));
        HFFT.Size(FFTSize);
        HFFT.Ramp(0.0f, (float)(FS / 2 / (HFFT.Length - 1)));
        // this is the routine used to interpolate the frequency Axis previously generated,
        // i.e. HFFT specifically original and Y will be the values of amplitude generated
        // earlier and freq will be the interpolated values.
        Polynoms.Interpolate(EmptyArr, Y, HFFT, Freq);
        HFFT.Scale(1 / HFFT.Last());   // frequency Axis must be normalised
        Freq.Scale(1 / Freq.Max());

        // The DC bin is forced to a tiny nonzero gain so that the response at DC is not left at
        // the interpolated value.
        Freq[0] = 0.00001f;

        // Filter length is based on the calculated array width and must be odd
        Ln = (int)System.Math.Max((long)System.Math.Round(512 * A), 512L);
        if ((Ln & 1) == 0)
          --Ln;
        H.Size(Ln);

        // Now for the following line of code use the resulting arrays
        // i.e. HFFT and Freq that is respectively in Freq and F.
        InverseFilter(Freq, HFFT, H, TSignalWindowType.wtBlackman);

        // Normalize the filter to its peak frequency response.
        FrequencyResponse(H, null, F, 4, false, TSignalWindowType.wtRectangular, 40);
        // The filter is scaled so that the peak of its magnitude response is 1, which removes the
        // gain left by the interpolation and the window.
        Y.Abs(F);
        float M = Y.Max();
        H.Scale(1 / M);
      } finally {
        MtxVec.FreeIt(ref Y, ref Freq, ref HFFT, ref F);
        MtxVec.FreeIt(ref EmptyArr);
      }
    }
    /// <summary>
    /// Obtain FIR that has opposite frequency response to the specified one
    /// </summary>
    /// <param name="Amplt">Amplitude, spectrum of the signal. Must be linearly spaced!</param>
    /// <param name="Freq">Normalized frequency axis, 0.5 is nyquist. Must be monotonic, 
    /// even if it is constant. </param>
    /// <param name="h">Vector of length at least 2. The length of <paramref name="h"/> will determine 
    /// the length of the filter calculated</param>
    /// <param name="WindowType">Kind of the window used to taper high frequencies (implicitly low
    /// frequencies as well)</param>
    public static void InverseFilter(TVec Amplt, TVec Freq, TVec h,
      TSignalWindowType WindowType = TSignalWindowType.wtBlackman) {
      int I, Cnt;
      float Rel;
      TVec UniformFreq, RealSpect, Diffs, Angles;

      if (Amplt.Length != Freq.Length)
        Math387.ERaise("InverseFilter: Amplt.Length <> Freq.Length");
      if (Amplt.Complex || Freq.Complex)
        Math387.ERaise("InverseFilter: Amplt.Complex or Freq.Complex");
      if (h.Length == 0)
        Math387.ERaise("InverseFilter: H.Length is zero but should be equal to desired length on input!");
      // Freq must span exactly 0 to 1 within 1e-5, because the uniform grid built later covers
      // that full range and interpolation is not asked to extrapolate.
      if (!Math387.Equal(Freq.First(), 0, 1e-05f) || !Math387.Equal(Freq.Last(), 1, 1e-05f))
        Math387.ERaise("InverseFilter: First and last frequency specified must be 0 and 1!");
      // The requested length is saved here because the inverse FFT below resizes h.
      Cnt = h.Length;
      h.Size(h.Length);
      MtxVec.CreateIt(out UniformFreq, out RealSpect, out Diffs, out Angles);
      try {
        Diffs.Difference(Freq);
        for (I = 0; I <= (Diffs.Length - 1); I++)
          if (Diffs[I] <= 0)
            Math387.ERaise("InverseFilter: Frequency must be monotonic (increasing)!");

        // Create a linearly spaced set of frequency points whose size is a large power of 2 and
        // constitute the complete frequency axis
        UniformFreq.Size(Math387.LargestExp2(h.Length) + 1);
        UniformFreq.Ramp(0.0f, 1.0f / (UniformFreq.Length - 1));
        Polynoms.Interpolate(Freq, Amplt, UniformFreq, RealSpect);
        // By using an angular shift of  -(n-1)/2*pi, we ensure that the traditional
        // definition of the underlying DFT is adhered to, and that the impulse 
        // response lines up nicely again so that we gain the important zero-phase
        // result.
        Rel = (float)(0.5 * (h.Length - 1));
        // Multiplying by exp(-j*pi*f*(n-1)/2), with f normalized so that 1 is Nyquist, delays the
        // impulse response by half the filter length. For h.Length 101 the delay is 50 samples,
        // which centers the symmetric response before it is truncated.
        UniformFreq.Scale((float)(-(double)Rel * Math387.PI));
        Angles.Expj(UniformFreq);
        Diffs.Mul(RealSpect, Angles);
        // Now that we've created our frequency response, use it to calculate the
        // impulse response, then chop and window it to fit the designated length.
        h.IFFTToReal(Diffs);

        // The inverse FFT produces the longer power-of-two length, so h is cut back to the
        // requested length before the window is applied.
        h.Resize(Cnt);
        SignalWindow(h, WindowType);
      } finally {
        MtxVec.FreeIt(ref UniformFreq, ref RealSpect, ref Diffs, ref Angles);
      }
    }
    public static string SignalFormatDescription(float FS, TPrecision Precision,
     int Ch, int NumberOfRecords = 0) {
      string Str;

      Str = Math387.SampleToStr(FS, 0, 7) + " Hz, " + MtxVec.PrecisionToStr(Precision) + ", " +
        "Ch: " + Math387.IntToStr(Ch);
      if (NumberOfRecords > 0)
        Str = Str + ", Records: " + Math387.IntToStr(NumberOfRecords);
      return Str;
    }
    internal static void FillString(ref string Str, int Len, char aChar) {
      int I;

      if (Str == null)
        return;
      StringBuilder Chars = new StringBuilder(Str);
      for (I = 1; I <= Chars.Length; I++)
        Chars[I - 1] = aChar;
      Str = Chars.ToString();
    }
    /// <summary>
    /// Right or left aligned string, expanded left or right to ColumnWidth with space
    /// characters
    /// </summary>
    public static string AlignString(String AString, int ColumnWidth,
      TStringAlign Align = TStringAlign.saLeft) {
        string Result, Spaces;
        int TextLength = (AString != null) ? AString.Length : 0;
        switch (Align) {
        case TStringAlign.saLeft:
            Spaces = String.Empty;
            int LeftPad = ColumnWidth - TextLength;
            // A negative pad is clamped to zero, so text longer than the column is returned whole
            // and not truncated.
            if (Spaces.Length < LeftPad)
                Spaces = Spaces.PadRight(LeftPad);
            else
                Spaces = Spaces.Substring(0, System.Math.Max(LeftPad, 0));
            SignalUtils.FillString(ref Spaces, Spaces.Length, ' ');
            Result = AString + Spaces;
            break;
        case TStringAlign.saRight:
            Spaces = String.Empty;
            int RightPad = ColumnWidth - TextLength;
            if (Spaces.Length < RightPad)
                Spaces = Spaces.PadRight(RightPad);
            else
                Spaces = Spaces.Substring(0, System.Math.Max(RightPad, 0));
            SignalUtils.FillString(ref Spaces, Spaces.Length, ' ');
            Result = Spaces + AString;
            break;
        case TStringAlign.saJustify:
            Spaces = String.Empty;
            // With an odd remainder the centered result is one character short of ColumnWidth.
            int SidePad = (ColumnWidth - TextLength) / 2;
            if (Spaces.Length < SidePad)
                Spaces = Spaces.PadRight(SidePad);
            else
                Spaces = Spaces.Substring(0, System.Math.Max(SidePad, 0));
            SignalUtils.FillString(ref Spaces, Spaces.Length, ' ');
            Result = Spaces + AString + Spaces;
            break;
        default:
            Result = null;
            break;
        }
        return Result;
    }
    /// <summary>
    /// Converts amplitude data in Data to a dB scale. If Normalized is true, the data is first
    /// divided by AMax and values lower than -Span are clipped to -Span. If Normalized is false,
    /// AMax is used only to set the lowest value of the scale, which is Span below the level of AMax.
    /// If AMax is not positive, all data is set to -Span.
    /// </summary>
    /// <param name="Data">Amplitude data, converted in place.</param>
    /// <param name="Base">Base of the logarithm.</param>
    /// <param name="Span">Range of the dB scale.</param>
    /// <param name="AMax">Reference amplitude.</param>
    /// <param name="Normalized">If true, data is referenced to AMax.</param>
    /// <returns>The lowest value of the dB scale.</returns>
    public static float AmpltToDb(TDenseMtxVec Data, float Base, float Span,
      float AMax, bool Normalized) {
      float NewDataBottom, Min;

      Min = -Span;
      if (AMax > 0) {
        // Raising the base to the power 0.05 makes LogN return 20*log, so base 10 gives amplitude
        // decibels.
        Base = Math387.Power(Base, 0.05f);
        if (Normalized)
          NewDataBottom = -Span;
        else {
          // Without normalization the scale bottom sits Span dB below the level of AMax, and AMax
          // is set to 1 so the data is not divided.
          NewDataBottom = (Math387.LogN(Base, AMax) - Span);
          Min = NewDataBottom;
          AMax = 1.0f;
        }
        float Lowest = Math387.Power(Base, NewDataBottom);

        Data.Scale(1 / AMax);
        // The threshold keeps zeros and tiny values away from the logarithm and clips them to the
        // scale bottom.
        Data.ThreshBottom(Lowest);
        Data.LogN(Base);
      }
      else
        Data.SetVal(-Span);
      return Min;
    }
    /// <summary>
    /// Calculates standard deviation from accumulated sums and accumulated squares, as well as
    /// the number of averages.
    /// </summary>
    /// <param name="SumOfSquares"></param>
    /// <param name="Sum"></param>
    /// <param name="Averages"></param>
    public static float StdDev(float SumOfSquares, float Sum, int Averages) {
      float Result;
      // This is the sample variance (n*Σx² - (Σx)²) / (n(n-1)). Averages must be at least 2 or the
      // divisor is zero, and a small negative value from cancellation gives NaN.
      Result = (float)System.Math.Sqrt(((double)Averages * SumOfSquares - (double)Sum * Sum) /(Averages * (Averages - 1)));   
      return Result;
    }

    /// <summary>
    /// Vector Form of StdDev
    /// </summary>
    public static void StdDev(TVec SumOfSquares, TVec Sum, int Averages, TVec Result) {
      // Here the result is computed as (Sum² - n*SumSq) * (-1/(n(n-1))), which is the scalar
      // formula with the sign folded into the scale factor.
      Result.Sqr(Sum);
      Result.AddScaled(SumOfSquares, -Averages);
      Result.Scale((float)(-1.0 / (Averages * (Averages - 1))));   
      // A negative variance can only come from rounding, which happens when the two large terms
      // nearly cancel.
      if (Result.Min() < 0)
        Math387.ERaise("Detected complete loss of numerical precision within StdDev routine. "+
          "Consider reducing number of averages!");
      Result.Sqrt();
    }

    /// <summary>
    /// Matrix Form of StdDev
    /// </summary>
    public static void StdDev(TMtx SumOfSquares, TMtx Sum, int Averages, TMtx Result) {
      Result.Sqr(Sum);
      Result.AddScaled(SumOfSquares, -Averages);
      Result.Scale((float)(-1.0 / (Averages * (Averages - 1))));
      if (Result.Min() < 0)
        Math387.ERaise("Detected complete loss of numerical precision within StdDev routine. "+
          "Consider reducing number of averages!");
      Result.Sqrt();
    }
    /// <summary>Converts TSpectrumType to text representation</summary>
    public static String SpectrumTypeToString(TSpectrumType SpectrumType) {
        String result = default(String);
        switch (SpectrumType) {
        case TSpectrumType.spAmplt:
            result = "Peak amplitude";
            break;
        case TSpectrumType.spRMS:
            result = "Peak RMS";
            break;
        case TSpectrumType.spPower:
            result = "Peak power";
            break;
        case TSpectrumType.spPeakPeak:
            result = "Peak-peak";
            break;
        case TSpectrumType.spComplex:
            result = "Complex";
            break;
        case TSpectrumType.spRealCepstrum:
            result = "Real cepstrum";
            break;
        }
        return result;
    }
    internal static bool Smaller3(TCplx A, TCplx B,
      float Tol = 0.0001f) {
      bool result = false;

      // Ordering is by real part first. With equal real parts, the larger magnitude imaginary part
      // comes first, and within a conjugate pair the negative imaginary part comes first, so
      // conjugates end up adjacent.
      if (Math387.Smaller(A.Re, B.Re, Tol))
        result = true;
      else {
        if (Math387.Equal(A.Re, B.Re, Tol)) {
          if (Math387.Equal(System.Math.Abs(A.Im), System.Math.Abs(B.Im), Tol)) {
             if (Math387.Smaller(A.Im, B.Im, Tol))
               result = true;
          } else
            if (Math387.Bigger(System.Math.Abs(A.Im), System.Math.Abs(B.Im), Tol))
              result = true;
        }
      }
      return result;
    }


    internal static bool Bigger3(TCplx A, TCplx B, float Tol = 0.0001f) {
      bool result = false;

      if (Math387.Bigger(A.Re, B.Re, Tol))
        result = true;
      else {
        if (Math387.Equal(A.Re, B.Re, Tol)) {
          if (Math387.Equal(System.Math.Abs(A.Im), System.Math.Abs(B.Im), Tol)) {
             if (Math387.Bigger(A.Im, B.Im, Tol))
               result = true;
          } else
            if (Math387.Smaller(System.Math.Abs(A.Im), System.Math.Abs(B.Im), Tol))
              result = true;
        }
      }
      return result;
    }


    internal static void CQuickSortAscConj(ref TCplx[] A, int iLo, int iHi,
      float Tol = 0.0001f) {
        int I = iLo;
        int J = iHi;
        // The recursion is Hoare-style on an inclusive range. The tolerant comparisons must agree
        // with Bigger3 so that the scans stop at the pivot.
        TCplx P = A[(I+J) >> 1];
        TCplx T;
        
        do {
           while (Smaller3(A[I], P, Tol))
               I++;
           while (Bigger3(A[J], P, Tol))
               J--;
           if (I <= J) {
             T = A[I];
             A[I] = A[J];
             A[J] = T;
             I++;
             J--;
           }
        }
        while(I <= J);

        if (J > iLo)
          CQuickSortAscConj(ref A, iLo, J, Tol);
        if (I < iHi)
          CQuickSortAscConj(ref A, I, iHi, Tol);
    }

    internal static void QuickSortAsc(ref float[] A, int iLo, int iHi) {
        int I = iLo;
        int J = iHi;
        var P = A[(I+J) >> 1];
        float T;
        
        do {
           while (A[I] < P)
               I++;
           while (A[J] > P)
               J--;
           if (I <= J) {
             T = A[I];
             A[I] = A[J];
             A[J] = T;
             I++;
             J--;
           }
        }
        while(I <= J);

        if (J > iLo)
          QuickSortAsc(ref A, iLo, J);
        if (I < iHi)
          QuickSortAsc(ref A, I, iHi);
    }

    /// <summary>Sorts conjugate pairs or real numbers, ensuring correct swaps of vectors</summary>
    public static void SortConj(TVec Vec, float Tol = 0.0001f) {
      SortConj(Vec, 0, Vec.Length, Tol);
    }

    /// <summary>Sorts conjugate pairs or real numbers, ensuring correct swaps of vectors</summary>
    public static void SortConj(TVec Vec, int Index, int Len, float Tol = 0.0001f) {
      int I, J, D;
      TCplx[] VecCpl;
      float[] VecReal;

      if (Vec.Length > 0) {
        if (!Vec.Complex)
          Vec.SortAscend(Index, Len);
        else {
          D = 0;
          J = 0;
          VecReal = new float[Vec.Length];
          VecCpl = new TCplx[Vec.Length];

          // Values with an imaginary part within Tol of zero are treated as real and moved after
          // all complex values. Their imaginary part is written back as exactly zero.
          for (I = Index; I <= (Index + Len) - 1; I++) {
            TCplx Aref = Vec.CValues[I];
            if (Math387.Equal(Aref.Im, 0.0f, Tol))
              VecReal[D++] = Vec.CValues[I].Re;
            else
            {
              VecCpl[J] = Vec.CValues[I];
              J++;
            }
          }

          if (J > 0)
            CQuickSortAscConj(ref VecCpl, 0, J - 1, Tol);
          // A repeated pair sorts as conj(a), conj(a), a, a; each value is followed by its conjugate.
          for (I = 0; I < J - 1; I += 2)
            for (int K = I + 1; K < J; K++)
              if (Math387.Equal(VecCpl[K].Re, VecCpl[I].Re, Tol) && Math387.Equal(VecCpl[K].Im, -VecCpl[I].Im, Tol)) {
                TCplx T = VecCpl[I + 1]; VecCpl[I + 1] = VecCpl[K]; VecCpl[K] = T;
                break;
              }
          if (D > 0)
            QuickSortAsc(ref VecReal, 0, D - 1);

          Vec.CopyFromArray(VecCpl, 0, Index, J);

          for (I = 0; I <= D - 1; I++)
            VecCpl[I] = Math387.Cplx(VecReal[I], 0.0f);

          Vec.CopyFromArray(VecCpl, 0, Index + J, D);
        }
      }
    }

    // ************************************************************************
    // Distinct distribution function. 
    // ************************************************************************

    /// <summary>
    /// Expected Distinct
    /// </summary>
    public static float DistinctCDF(float x, float Mean, float StdDev) {
      float result;

      // A zero sigma is a point mass: the limit of the normal branch, 0 at the mean and 100
      // anywhere else.
      if (StdDev == 0.0f) {
        if (x == Mean)
          result = 0.0f;
        else
          result = 100.0f;
      }
      else {
        // Normal(-|x|, Mu, Sigma)
        x = (float)(Mean - System.Math.Abs(x - Mean));
        float NormalCDF = Probabilities.NormalCDF(x, Mean, StdDev);
        result = (float)((1 - 2 * NormalCDF) * 100.0);
      }
      return result;
    }

    /// <summary>
    /// Expected Distinct
    /// </summary>
    public static float DistinctCDF(float[] Means, float[] StdDevs,
      int Precision = 100, int MaxSteps = 10000) {
      int I, L;
      float delta, result;
      TVec x, PDF, Sum;

      if ((Means != null ? Means.Length :0) != (StdDevs != null ? StdDevs.Length:0))
        throw new Exception("Length(Means) <> Length(StdDevs)");
      MtxVec.CreateIt(out x, out PDF, out Sum);
      float Min, Max, MinSigma;
      float[] StdDevsArr = null;
      
      try {
        x.Length = (Means != null ? Means.Length:0);
        PDF.Length = (Means != null ? Means.Length:0);
        for (I = 0; I <= (x.Length - 1) ; I++) {
          x.Values[I] = Means[I] - 3*StdDevs[I];
          PDF.Values[I] = Means[I] + 3*StdDevs[I];
        }
        Min = x.Min(); 
        Max = PDF.Max(); 
        MinSigma = 3.402823E38f;
        for(I = 0; I <= (x.Length - 1); I++)
          if ( StdDevs[I] < MinSigma)
            MinSigma = StdDevs[I];

        // No more than 'Precision' Steps/Sigma, no more than MaxSteps!
        delta = (float)(MinSigma*3.0 / Precision);
        I = (int)System.Math.Ceiling((Max - Min) / delta);
        if (I > MaxSteps) {
          I = MaxSteps;
          // When the step count is capped, MaxSteps steps span the range.
          delta = (float)((Max - Min) / (double)MaxSteps);
        }

        StdDevsArr = new float[(StdDevs != null ? StdDevs.Length:0)];
        for(L = 0; L <= ((Means != null ? Means.Length:0) - 1); L++)
          if ( (StdDevs[L]* 6.0/4) < delta)
            StdDevsArr[L] = 0; // Make all delta functions! Thin and tall!
          else
            StdDevsArr[L] = StdDevs[L];
        x.Length = I;
        PDF.Length = x.Length;
        PDF.SetZero();
        x.Ramp(Min, delta);
        for(L = 0; L <= ((Means != null ? Means.Length:0) - 1); L++) {
          if (StdDevsArr[L] > 0)
            Probabilities.NormalPDF(x, Means[L], StdDevsArr[L], Sum);
          else {
            Sum.Length = x.Length;
            Sum.SetZero();
            // A distribution narrower than the grid becomes a single bin of height 1/delta, so
            // after the final scaling by delta it still contributes an area of 1.
            Sum[(int)System.Math.Ceiling((Means[L] - Min) / delta)] = (float)(1.0 / delta);
          }
          // Taking the pointwise maximum keeps the upper envelope of all densities rather than
          // their sum, so overlapping regions are counted once.
          for(I = 0; I <= (x.Length - 1); I++)
            if (Sum.Values[I] > PDF.Values[I])
              PDF.Values[I] = Sum.Values[I];
        }
        PDF.Scale(delta);
        // The peak envelope integrates to 1 when the distributions fully overlap and to the number
        // of distributions when they are fully separate, so this maps the area onto 0..100
        // percent; with a single mean the divisor is zero.
        result = (float)(((PDF.Sum() - 1.0) / ((Means != null ? Means.Length:0) - 1)) * 100.0);
      }
      finally {
        MtxVec.FreeIt(ref x, ref PDF, ref Sum);
      }
      return result;
    }

    /// <summary>Computes running average</summary>
    public static void RunningAverage(TVec Averaged, TVec Data, int Count, 
      int Decay = 0) {
      int TrueDecay;
      // A Decay of 1 or less means a true cumulative mean: with Count earlier averages, the new
      // data gets weight 1/(Count+1). A fixed Decay above 1 gives an exponential average with
      // weight 1/Decay.
      if (Decay <= 1)
        TrueDecay = Count + 1;
      else TrueDecay = Decay;
      // A Count of zero or less restarts the average from Data.
      if (TrueDecay <= 1 || Count <= 0)
        Averaged.Copy(Data);
      else {
        Averaged.Scale(TrueDecay - 1);
        Averaged.Add(Data);
        Averaged.Scale((float)(1 /(double)TrueDecay));
      }
    }

    /// <summary>Computes running average</summary>
    public static void RunningAverage(TMtx Averaged, TMtx Data, int Count, 
      int Decay = 0) {
      int TrueDecay;
      if (Decay <= 1)
        TrueDecay = Count + 1;
      else TrueDecay = Decay;
      if (TrueDecay <= 1 || Count <= 0)
        Averaged.Copy(Data);
      else {
        Averaged.Scale(TrueDecay - 1);
        Averaged.Add(Data);
        Averaged.Scale((float)(1 / (double)TrueDecay));
      }
    }

  }   
    
}
