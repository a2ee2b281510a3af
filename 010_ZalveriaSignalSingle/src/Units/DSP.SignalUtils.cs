using System;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single.Units {
  using Borland.Delphi;
  using Zalveria.Math.Single;
  using Zalveria.Math.Single.Units;
  using Math = global::System.Math;
  #region SignalUtils
  /// <summary>
  /// This static class implements functions that directly generate either
  /// impulses, windows or transforms. Almost all of the what is in this
  /// class could also be perfomed by other components.
  /// </summary>
  public sealed partial class SignalUtils {
    #region KaiserFirLength
    /// <summary>
    /// Calculates the length of a Kaiser window.
    /// </summary>
    /// <param name="W">
    /// Filter's frequencies. It must follow to this rule:
    /// 0 <= W[0] < W[1] < Fs/2. 0 meaning the DC component and Fs
    /// representing the sample rate.
    /// </param>
    /// <param name="Ripple">
    /// Passband or stopband ripple of the filter.
    /// </param>
    /// <param name="FS">Specifies the sample rate.</param>
    /// <returns>Theoretical window's length.</returns>
    public static int KaiserFirLength(float[] W, float Ripple, 
      [Optional, DefaultParameterValue(2.0f)] float FS) {
      if (W != null) W = (float[]) W.Clone();
      float Attn, dw;
      int result;
      // A null or empty W returns a length of 0 rather than throwing an exception.
      if ((W != null ? W.Length : 0) == 0) return 0;
      if ((W != null ? W.Length : 0) != 2) throw new Exception("Length(W) <> 2");
      // The ripple is converted to attenuation in dB, so Ripple must be greater than 0. With
      // Ripple = 0.001, Attn = 60.
      Attn = (float)(-20 * Math387.Log10(Ripple));
      // The transition width is turned into radians per sample, where FS/2 maps to pi. With FS = 2
      // and W = {0.2, 0.3}, dw = 0.1*pi, which is about 0.314.
      dw = (float)(Math.Abs(W[1] - W[0]) / (FS * 0.5) * Math387.PI);
      // This is Kaiser's length estimate (A - 8) / (2.285 * dw). With the numbers above, 52 /
      // 0.718 gives about 72.4, which rounds to 72. Equal frequencies make dw zero, and the result
      // then depends on how the float infinity is cast.
      result = (int) (long) Math.Round((Attn - 8) / (2.285 * dw));
      return result;
    }
    #endregion
    #region FirImpulse
    /// <summary>
    /// Calculates an FIR filter impulse response.
    /// If the frequencies specified by W's first and last items are the same, 
    /// <see cref="SignalUtils.FirImpulse" /> calculates an ideal low pass filter.
    /// If the difference between these frequencies is positive, the function calculates 
    /// an ideal band pass filter.
    /// <para>If filter type is <see cref="SignalUtils.TFilterType.ftBandPass" />, W's length must be 4.</para>
    /// <para>If filter type is <see cref="SignalUtils.TFilterType.ftBandStop" />, W's length must be 4.</para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftHilbertIII" />, W's length must be 2. 
    /// This function will calculate up to Type III Hilbert Transform i.e H.Length(20)->Even(21).
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftHilbertIV" />, W's length must be 2. 
    /// This function will calculate upto Type IV Hilbert Transform i.e H.Length(20)->Odd(19).
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftDifferentiatorIII" />, W's length must be 2.
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftDifferentiatorIV" />, W's length must be 2.
    /// </para>
    /// </summary>
    /// <param name="H">Return value of function. Impulse response.</param>
    /// <param name="W">
    /// Filter's frequencies. It must follow to this rule:
    /// 0 <= W[0] < W[1] < Fs/2. 0 meaning the DC component and Fs
    /// representing the sample rate.
    /// </param>
    /// <param name="WindowParam">Window specific parameter.</param>
    /// <param name="FilterType">Specifies the type of filter.</param>
    /// <param name="WindowType">Specifies the window type.</param>
    /// <param name="Gain">Filter's gain.</param>
    /// <param name="FS">Specifies the sample rate.</param>
    public static void FirImpulse(TVec H, float[] W, 
      float WindowParam, TFilterType FilterType, 
      TSignalWindowType WindowType, 
      [Optional, DefaultParameterValue(1.0f)] float Gain,
      [Optional, DefaultParameterValue(2.0f)] float FS) {
      if (W != null) W = (float[]) W.Clone();
      if (H.Length < 4) Math387.ERaise("H.Length < 4");
      int vecLength = H.Length;
      switch (FilterType) {
        case TFilterType.ftHilbertIII:
        case TFilterType.ftDifferentiatorIII:
          // Type III filters need an odd length, so an even request grows by one. Type IV filters
          // need an even length.
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftHilbertIV:
        case TFilterType.ftDifferentiatorIV:
          if ((vecLength & 1) != 0) vecLength++;
          break;
        case TFilterType.ftHighPass:
        case TFilterType.ftBandStop:
          // High-pass and band-stop filters need an odd length so that the response at Nyquist is
          // not forced to zero.
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftDoubleDifferentiatorIII:
        case TFilterType.ftDoubleDifferentiatorIV:
        case TFilterType.ftIntegratorIII:
        case TFilterType.ftIntegratorIV:
        case TFilterType.ftDoubleIntegratorIII:
        case TFilterType.ftDoubleIntegratorIV:
          Math387.ERaise("FilterType not supported!");
          break;
      }
      // The length is clamped after the parity adjustment. Because of the H.Length check above,
      // the lower bound never applies here.
      Math387.LimitRange(1, ref vecLength, 10000);
      // H.Size resizes H to the adjusted length. The window is then applied across the whole
      // resized vector.
      FirImpulse(H.Size(vecLength), W, FilterType, FS);
      SignalWindow(H, WindowType, WindowParam, TSignalWindowMode.wmSymmetric);
      H.Scale(Gain);
    }
    #endregion
    #region KaiserImpulse
    /// <summary>
    /// Calculates an FIR filter impulse response.
    /// </summary>
    /// <param name="H">Return value of function.</param>
    /// <param name="W">
    /// Filter's frequencies. It must follow to this rule:
    /// 0 <= W[0] < W[1] < Fs/2. 0 meaning the DC component and Fs
    /// representing the sample rate.
    /// </param>
    /// <param name="Ripple">
    /// Stopband ripple of the filter.
    /// </param>
    /// <param name="FilterType">Specifies the type of filter.</param>
    /// <param name="Gain">Filter's gain.</param>
    /// <param name="FS">Specifies the sample rate.</param>
    /// <param name="EnsuredOdd">If true function ensures that output length will be odd</param>
    public static void KaiserImpulse(TVec H, 
        float[] W, float Ripple, 
        TFilterType FilterType,
        [Optional, DefaultParameterValue(1.0f)] float Gain, 
        [Optional, DefaultParameterValue(2.0f)] float FS, 
        [Optional, DefaultParameterValue(false)] bool EnsuredOdd) {
      if (W != null) W = (float[]) W.Clone();
      int length1, length2 = 0;
      length1 = 0;
      // For Hilbert and differentiator types, only the transition band next to FS/2 sets the
      // length. W[0] is reflected to twice its distance below Nyquist and W[1] is pinned to
      // Nyquist. With FS = 2 and W[0] = 0.9, W becomes {0.8, 1}. The ripple is halved, which
      // tightens the attenuation target.
      if (TFilterType.ftHilbertIII <= FilterType && FilterType <= TFilterType.ftDifferentiatorIV) {
        Ripple = (float)(Ripple / 2.0);
        // This line writes into W, so it needs at least two items. A null or shorter W fails here,
        // before the length check below is reached.
        W[0] = (float)(FS / 2.0 - (FS / 2.0 - W[0]) * 2.0);
        W[1] = (float)(FS / 2.0);
      }
      switch ((W != null ? W.Length : 0)) {
        case 2:
          length1 = KaiserFirLength(new float[] { W[0], W[1] }, Ripple, FS);
          break;
        case 4:
          length1 = KaiserFirLength(new float[] { W[0], W[1] }, Ripple, FS);
          length2 = KaiserFirLength(new float[] { W[2], W[3] }, Ripple, FS);
          break;
        default:
          Math387.ERaise("(Length(W) <> 2) and (Length(W) <> 4)");
          break;
      }
      // A 4-item W describes two transition bands. The narrower band needs the longer filter, so
      // the larger of the two estimates wins.
      int vecLength = Math387.Max(length1, length2);
      switch (FilterType) {
        case TFilterType.ftHilbertIII:
        case TFilterType.ftDifferentiatorIII:
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftHilbertIV:
        case TFilterType.ftDifferentiatorIV:
          if ((vecLength & 1) != 0) vecLength++;
          break;
        case TFilterType.ftHighPass:
        case TFilterType.ftBandStop:
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftDoubleDifferentiatorIII:
        case TFilterType.ftDoubleDifferentiatorIV:
        case TFilterType.ftIntegratorIII:
        case TFilterType.ftIntegratorIV:
        case TFilterType.ftDoubleIntegratorIII:
        case TFilterType.ftDoubleIntegratorIV:
          Math387.ERaise("FilterType not supported!");
          break;
      }
      // The & operator evaluates both sides, so this is a plain logical AND with no short-circuit.
      if (((vecLength & 1) == 0) & EnsuredOdd) vecLength++;
      // The lower bound of 4 matches the minimum H.Length that the windowed FirImpulse overload
      // requires. A clamp to an even bound can undo the odd length set above, but only when the
      // estimate lies outside 4..10000.
      Math387.LimitRange(4, ref vecLength, 10000);
      FirImpulse(H.Size(vecLength), W, FilterType, FS);
      // The Kaiser beta is derived from the halved ripple when the reflection above was applied.
      SignalWindow(H, TSignalWindowType.wtKaiser, 
        KaiserBetaFir(Ripple), TSignalWindowMode.wmSymmetric);
      H.Scale(Gain);
    }
    #endregion
    #region FractionalImpulse
    /// <summary>
    /// Gets an impulse response of a single, variable fractional delay, 
    /// low pass filter.
    /// </summary>
    /// <param name="H">A dense vector that receives the impulse response of the filter.</param>
    /// <param name="FractionalDelay">The fractional delay. Must be larger than 0 and smaller than 1.</param>
    /// <param name="FractionalImpulse">
    /// The impulse type. Smaller numbers give smaller impulses but more phase ripples in the 
    /// different delay filters. For speed optimisation, it is possible to create fixed delay filters
    /// with unity gain.
    /// </param>
    /// <param name="Gain">The multiplier of the impulse response.</param>
    /// <returns>The group delay of the system in units of time.</returns>
    public static float FractionalImpulse(TVec H, float FractionalDelay, 
      [Optional, DefaultParameterValue(TFractionalImpulse.falp_60dB)] TFractionalImpulse FractionalImpulse,
      [Optional, DefaultParameterValue(1.0f)] float Gain) {
      if (!Math387.CheckRange(0, FractionalDelay, 1))
        Math387.ERaise("FractionalImpulse: FractionalDelay param must be between 0 and 1!");
      // The delay is stored as its complement, so the value passed to the fractional routines
      // counts from the other end. The returned group delay below uses the same complement.
      FractionalDelay = (float)(1.0 - FractionalDelay);
      int l2 = 0;
      float beta = 4;
      // In fL2, which is passed as W, the two frequencies are averaged into a single cutoff of
      // about 0.98 of Nyquist.
      var fL2 = new float[] { 0.96f, 0.9999f };
      switch (FractionalImpulse) {
        // 160 dB max error
        case TFractionalImpulse.falp_160dB:
          l2 = 63;
          beta = 17;
          break;
        // 140 dB max error
        case TFractionalImpulse.falp_140dB:
          l2 = 63;
          beta = 14;
          break;
        // 140 dB max error
        case TFractionalImpulse.falp_140dB2:
          l2 = 163;
          beta = 14;
          break;
        // 100 dB max error
        case TFractionalImpulse.falp_100dB:
          l2 = 63;
          beta = 10;
          break;
        // 60 dB max error
        case TFractionalImpulse.falp_60dB:
          l2 = 63;
          beta = 5;
          break;
        // 50 dB max error
        case TFractionalImpulse.falp_50dB:
          l2 = 17;
          beta = 4;
          break;
        case TFractionalImpulse.falp_50dB2:
          l2 = 9;
          beta = 4;
          break;
      }
      // Here l2 is passed as the filter length; it sets the impulse size for each precision level.
      FractionalFirImpulse(l2, H, fL2, FractionalDelay, 1f, TFilterType.ftLowPass, 2f);
      FractionalKaiser(H, beta, FractionalDelay, 1f);
      H.Scale(Gain);
      // The group delay is the centre of H minus the complemented delay. For a length of 64 and a
      // FractionalDelay of 0.3, this gives 31.5 - 0.7 = 30.8.
      float gd = (float)(((H.Length - 1) / 2.0) - FractionalDelay);
      return gd;
    }
    #endregion
    #region FractionalKaiserImpulse
    /// <summary>
    /// Calculates an FIR filter impulse response.
    /// </summary>
    /// <param name="H">Return value of function.</param>
    /// <param name="W">
    /// Filter's frequencies. It must follow to this rule:
    /// 0 <= W[0] < W[1] < Fs/2. 0 meaning the DC component and Fs
    /// representing the sample rate.
    /// </param>
    /// <param name="Ripple">
    /// Stopband ripple of the filter.
    /// </param>
    /// <param name="FilterType">Specifies the type of filter.</param>
    /// <param name="ExtraSample">
    /// Extra sample at the start and at the end of the impulse response. 
    /// This allow differentiation without numerical problems at the
    /// start and end of the impulse response.
    /// </param>
    /// <param name="Gain">Filter's gain.</param>
    /// <param name="FS">Specifies the sample rate.</param>
    public static int FractionalKaiserImpulse(TVec H,
      float[] W, float Ripple, float Offset, float Step,
      TFilterType FilterType, 
      [Optional, DefaultParameterValue(true)] bool ExtraSample,
      [Optional, DefaultParameterValue(1f)] float Gain,
      [Optional, DefaultParameterValue(2f)] float FS) {

      if (W != null) W = (float[]) W.Clone();
      int length1, length2 = 0;
      length1 = 0;
      switch ((W != null ? W.Length : 0)) {
        case 2:
          length1 = KaiserFirLength(new float[] { W[0], W[1] }, Ripple, FS);
          break;
        case 4:
          length1 = KaiserFirLength(new float[] { W[0], W[1] }, Ripple, FS);
          length2 = KaiserFirLength(new float[] { W[2], W[3] }, Ripple, FS);
          break;
        default:
          Math387.ERaise("(Length(W) <> 2) and (Length(W) <> 4)");
          break;
      }
      var vecLength = Math387.Max(length1, length2);
      switch (FilterType) {
        case TFilterType.ftHilbertIII:
        case TFilterType.ftDifferentiatorIII:
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftHilbertIV:
        case TFilterType.ftDifferentiatorIV:
          if ((vecLength & 1) != 0) vecLength++;
          break;
        case TFilterType.ftHighPass:
        case TFilterType.ftBandPass:
        case TFilterType.ftBandStop:
          if ((vecLength & 1) == 0) vecLength++;
          break;
        case TFilterType.ftDoubleDifferentiatorIII:
        case TFilterType.ftDoubleDifferentiatorIV:
        case TFilterType.ftIntegratorIII:
        case TFilterType.ftIntegratorIV:
        case TFilterType.ftDoubleIntegratorIII:
        case TFilterType.ftDoubleIntegratorIV:
          Math387.ERaise("FilterType not supported!");
          break;
      }
      Math387.LimitRange(4, ref vecLength, 10000);
      // The returned length is taken before the extra samples are added, so callers get the length
      // the ripple target asked for.
      var actualLength = vecLength;
      // One extra sample at each end is added here and trimmed away below after windowing.
      if (ExtraSample) vecLength += 2;
      FractionalFirImpulse(vecLength, H, W, Offset, Step, FilterType, FS);
      FractionalKaiser(H, KaiserBetaFir(Ripple), Offset, Step);
      if (ExtraSample) {
        // Step is the spacing per sample, so 1/Step items make up one sample. With Step = 0.25, H
        // is shifted by 4 items and then shortened by 4.
        H.Shift((int)(-Math.Round(1.0 / Step)));
        H.Resize((int)(H.Length - Math.Round(1.0 / Step)), false);
      }
      H.Scale(Gain);
      return actualLength;
    }
    #endregion
    #region SignalWindowToString
    /// <summary>
    /// Converts the specified <see cref="SignalUtils.TSignalWindowType" /> to string.
    /// </summary>
    /// <param name="WindowType">Windows type.</param>
    /// <returns>Returns a string containing the name of the specified window type.</returns>
    public static string SignalWindowToString(TSignalWindowType WindowType) {
      // Window types not listed here return an empty string.
      string result = "";
      switch (WindowType) {
        case TSignalWindowType.wtRectangular:
          result = "Rectangular";
          break;
        case TSignalWindowType.wtHanning:
          result = "Hanning";
          break;
        case TSignalWindowType.wtHamming:
          result = "Hamming";
          break;
        case TSignalWindowType.wtFlatTop:
          result = "Flat top";
          break;
        case TSignalWindowType.wtBartlett:
          result = "Bartlett";
          break;
        case TSignalWindowType.wtBlackman:
          result = "Blackman";
          break;
        case TSignalWindowType.wtBlackmanHarris:
          result = "Blackman-Harris";
          break;
        case TSignalWindowType.wtBlackmanExact:
          result = "Blackman exact";
          break;
        case TSignalWindowType.wtCosineTappered:
          result = "Cosine tappered";
          break;
        case TSignalWindowType.wtKaiser:
          result = "Kaiser";
          break;
        case TSignalWindowType.wtChebyshev:
          result = "Chebyshev";
          break;
        case TSignalWindowType.wtExponent:
          result = "Exponent down";
          break;
      }
      return result;
    }
    #endregion
    #region SignalWindow
    /// <summary>
    /// This function is a helper for applying windows to 
    /// vectors.
    /// </summary>
    /// <param name="Vec">Window's data will be stored here.</param>
    /// <param name="WindowType">Type of the window. 
    /// <see cref="SignalUtils.TSignalWindowType" />.</param>
    /// <param name="WindowParam">Specifies the window specific parameter.</param>
    /// <param name="WindowMode">
    /// Determines if the function will produce a symmetrical window
    /// or a periodical one. See <see cref="SignalUtils.TSignalWindowMode" />.
    /// </param>
    /// <param name="ScaleNorm">
    /// If set to true, results will be scaled in such a way that its
    /// normalised mean power will be 1.
    /// </param>
    public static void SignalWindow(TVec Vec, TSignalWindowType WindowType,
      float WindowParam, TSignalWindowMode WindowMode,
      [Optional, DefaultParameterValue(false)] bool ScaleNorm) {
      // This overload windows the whole vector.
      SignalWindow(Vec, WindowType, WindowParam, WindowMode, ScaleNorm, 0, Vec.Length);
    }
    /// <summary>
    /// This function is a helper for applying windows to 
    /// vectors.
    /// </summary>
    /// <param name="Vec">Window's data will be stored here.</param>
    /// <param name="WindowType">Type of the window. 
    /// <see cref="SignalUtils.TSignalWindowType" />.</param>
    /// <param name="WindowParam">Specifies the window specific parameter.</param>
    /// <param name="WindowMode">
    /// Determines if the function will produce a symmetrical window
    /// or a periodical one. See <see cref="SignalUtils.TSignalWindowMode" />.
    /// </param>
    /// <param name="ScaleNorm">
    /// If set to true, results will be scaled in such a way that its
    /// normalised mean power will be 1.
    /// </param>
    /// <param name="Index">Start processing at this index.</param>
    /// <param name="Len">Calculate this many items.</param>
    public static void SignalWindow(TVec Vec, TSignalWindowType WindowType,
      float WindowParam, TSignalWindowMode WindowMode, bool ScaleNorm,
      int Index, int Len) {
      switch (WindowType) {
        case TSignalWindowType.wtHanning:
          Hanning(Vec, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtHamming:
          Hamming(Vec, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtFlatTop:
          FlatTop(Vec, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtBartlett:
          Bartlett(Vec, Index, Len);
          break;
        case TSignalWindowType.wtBlackman:
          Blackman(Vec, WindowParam, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtBlackmanHarris:
          BlackmanHarris(Vec, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtBlackmanExact:
          BlackmanExact(Vec, WindowMode, Index, Len);
          break;
        case TSignalWindowType.wtCosineTappered:
          // The cosine-tapered window always uses the fixed parameter 20 here, and WindowParam is
          // ignored.
          CosineTappered(Vec, 20, Index, Len);
          break;
        case TSignalWindowType.wtKaiser:
          Kaiser(Vec, WindowParam, Index, Len);
          break;
        case TSignalWindowType.wtChebyshev:
          Chebyshev(Vec, (float) WindowParam, Index, Len);
          break;
        case TSignalWindowType.wtExponent:
          ExponentWindow(Vec, WindowParam, Index, Len);
          break;
      }
      // With ScaleNorm, the window is divided by its own mean over the range, so its mean over
      // Index..Index+Len becomes 1. The rectangular window is skipped because it is left
      // unchanged.
      float S = 1;
      if (ScaleNorm) {
        if (WindowType == TSignalWindowType.wtRectangular)
          S = 1;
        else
          S = (float)(1.0 / Vec.Mean(Index, Len));
      }
      if (ScaleNorm) Vec.Scale(S, Index, Len);
    }
    
    #endregion
    #region FirImpulse
    
    /// <summary>
    /// Calculates an FIR filter impulse response.
    /// If the frequencies specified by W's first and last items are the same, 
    /// <see cref="SignalUtils.FirImpulse" /> calculates an ideal low pass filter.
    /// If the difference between these frequencies is positive, the function calculates 
    /// an ideal band pass filter.
    /// <para>If filter type is <see cref="SignalUtils.TFilterType.ftBandPass" />, W's length must be 4.</para>
    /// <para>If filter type is <see cref="SignalUtils.TFilterType.ftBandStop" />, W's length must be 4.</para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftHilbertIII" />, W's length must be 2. 
    /// This Function will calculate upto Type III Hilbert Transform i.e H.Length(20)->Even(21).
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftHilbertIV" />, W's length must be 2. 
    /// This Function will calculate upto Type IV Hilbert Transform i.e H.Length(20)->Odd(19).
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftDifferentiatorIII" />, W's length must be 2.
    /// </para>
    /// <para>
    /// If filter type is <see cref="SignalUtils.TFilterType.ftDifferentiatorIV" />, W's length must be 2.
    /// </para>
    /// </summary>
    /// <param name="H">Return value of function.</param>
    /// <param name="W">
    /// Filter's frequencies. It must follow to this rule:
    /// 0 <= W[0] < W[1] < Fs/2. 0 meaning the DC component and Fs
    /// representing the sample rate.
    /// </param>
    /// <param name="FilterType">Specifies the type of filter.</param>
    /// <param name="FS">Specifies the sample rate.</param>
    public static void FirImpulse(TVec H, 
      float[] W, TFilterType FilterType, 
      [Optional, DefaultParameterValue(2.0f)] float FS) {
      if (W != null) W = (float[]) W.Clone();
      int i;
      float p, wi1, wi2;
      wi1 = 0; wi2 = 0;
      // Low-pass and high-pass accept 1 or 2 frequencies; band-pass and band-stop accept 2 or 4.
      if (TFilterType.ftLowPass <= FilterType && FilterType <= TFilterType.ftHighPass) {
        if (!Math387.CheckRange(1, W != null ? W.Length : 0, 2)) 
          Math387.ERaise("not (1 < Length(W) < 2)");
      }

      if (TFilterType.ftBandPass <= FilterType && FilterType <= TFilterType.ftBandStop){
        if (!Math387.CheckRange(2, W != null ? W.Length : 0, 4)) 
          Math387.ERaise("not (2 < Length(W) < 4)");
      }
      switch (W != null ? W.Length : 0) {
        case 1:
          wi1 = (float)(W[0] / (FS * 0.5));
          break;
        case 2:
          if (TFilterType.ftLowPass <= FilterType && FilterType <= TFilterType.ftHighPass)
            wi1 = (float)((W[0] + W[1]) / (2.0 * (FS * 0.5)));
          else if (TFilterType.ftBandPass <= FilterType && FilterType <= TFilterType.ftBandStop) {
            wi1 = (float)(W[0] / (FS * 0.5)); 
            wi2 = (float)(W[1] / (FS * 0.5));
          }
          break;
        case 4:
            // With four frequencies, each pair is averaged into one band edge, so wi1 and wi2 are
            // the centres of the lower and upper transitions.
            wi1 = (float)((W[0] + W[1]) / (2.0 * (FS * 0.5)));
          wi2 = (float)((W[2] + W[3]) / (2.0 * (FS * 0.5)));
          break;
        default:
          // A null or empty W reaches this exception.
          throw new Exception("Length(W) must be 1,2 or 4");
      }
      switch (FilterType) {
        case TFilterType.ftLowPass:
          // p is the centre tap. For an odd length it is a whole number and the i == p branch
          // takes the limit of the sinc; for an even length p ends in .5, so that branch is never
          // reached.
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= H.Length - 1; i++) {
            // The centre value wi1 is the limit of sin(pi*wi1*x)/(pi*x) as x goes to 0. With wi1 =
            // 0.4, the centre tap is 0.4.
            if (i != p) H[i] = (float)((Math.Sin(Math387.PI * wi1 * (i - p)) / (Math387.PI * (i - p))));
            else H[i] = wi1;
          }
          break;
        case TFilterType.ftHighPass:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // A high-pass is a unit impulse minus the low-pass, so every tap except the centre is
            // negated and the centre becomes 1 - wi1.
            if (i != p) H[i] = (float)((-Math.Sin(Math387.PI * wi1 * (i - p)) / (Math387.PI * (i - p))));
            else H[i] = (float)(1.0 - wi1);
          }
          break;
        case TFilterType.ftBandPass:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            if (i != p)
              H[i] = (float)((Math.Sin(Math387.PI * wi2 * (i - p)) - Math.Sin(Math387.PI * wi1 * (i - p))
                                                          ) / (Math387.PI * (i - p)));
            else H[i] = (float)(wi2 - wi1);
          }
          break;
        case TFilterType.ftBandStop:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // A band-stop is a unit impulse minus the band-pass, which gives the centre value 1 -
            // (wi2 - wi1).
            if (i != p) 
              H[i] = (float)((-Math.Sin(Math387.PI * wi2 * (i - p)) + Math.Sin(Math387.PI * wi1 * (i - p))
                  ) / (Math387.PI * (i - p)));
            else H[i] = (float)(1.0 - wi2 + wi1);
          }
          break;
        case TFilterType.ftHilbertIII:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // The numerator 2*sin^2(pi*x/2) is zero at every even offset from the centre, so only
            // odd offsets carry weight.
            if (i != p) H[i] = (float)(2.0 * (Math.Pow(Math.Sin(Math387.PI * (i - p) / 2.0), 2)) / (Math387.PI * (i - p)));
            else H[i] = 0;
            // This clears float round-off left at the even offsets, so those taps come out exactly
            // zero.
            if (Math.Abs(H[i]) < 1E-25) H[i] = 0;
          }
          break;
        case TFilterType.ftHilbertIV:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // For a Type IV filter H.Length is even, so p ends in .5 and i - p is never zero; that
            // is why no centre-tap branch is needed here.
            H[i] = (float)(2.0 * (Math.Pow(Math.Sin(Math387.PI * (i - p) / 2.0), 2)) / (Math387.PI * (i - p)));
            if (Math.Abs(H[i]) < 1E-25) H[i] = 0;
          }
          break;
        case TFilterType.ftDifferentiatorIII:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // The expression is the ideal differentiator response, cos(pi*x)/x -
            // sin(pi*x)/(pi*x^2), scaled by FS so the result is per unit time rather than per
            // sample.
            if (i != p) H[i] = (float)(((Math.Cos(Math387.PI * (i - p)) / (i - p) - Math.Sin(Math387.PI * (i - p)) / (Math387.PI * ((i - p) * (i - p)))
                  ) * FS));
            else H[i] = 0;
            if (Math.Abs(H[i]) < 1E-25) H[i] = 0;
          }
          break;
        case TFilterType.ftDifferentiatorIV:
          p = (float)(((H.Length - 1) / 2.0));
          for (i = 0; i <= (H.Length - 1); i++) {
            // With an even length, i - p is never zero, so the division is always defined.
            H[i] = (float)(((Math.Cos(Math387.PI * (i - p)) / (i - p) - Math.Sin(Math387.PI * (i - p)) / (Math387.PI * ((i - p) * (i - p)))
                ) * FS));
            if (Math.Abs(H[i]) < 1E-25) H[i] = 0;
          }
          break;
      }
    }
    #endregion
    #region bGetLength
    internal static int bGetLength([In] params float[] W) {
      int result = W != null ? W.Length : 0;
      return result;
    }
    #endregion
  }
  #endregion
}
