/*
 * Holds a frequency spectrum as parallel amplitude and phase vectors, together with the timing
 * that maps bin indices to hertz, and derives spectrum statistics from it. Sampling frequency,
 * sampling time, zero padding, the complex flag and the length are coupled. The setters for
 * sampling frequency, Dt, the complex flag and zero padding all end in SetSamplingTime, which
 * recomputes sampling frequency, Dt, BandWidth, HzRes and BandWidthH from the cached length.
 * Resizes of either vector reach UpdateSetLength through the OnSetSize handler installed by the
 * constructor. AmpltSpectrum, PowerSpectrum and PhaseSpectrum fill Amplt and Phase according to
 * PhaseMode and PhaseUnits, and the Est methods read them back by frequency. NF, SNR, SINAD, SFDR,
 * THD, RMS and THDN sort Marks and sum amplitudes between the marks' main lobes.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single;

[ToolboxItem(true)]
[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalTools")]
[ToolboxBitmap(typeof(TSpectrum), "TSpectrum.bmp")]
public partial class TSpectrum : TAnalysis
{
    /// <summary>
    /// Width of a mark's main lobe in bins, kept in 2..100 by SetMainlobeWidth; the statistics
    /// multiply it by the actual zero padding and exclude half of that width on each side of every
    /// mark.
    /// </summary>
    internal int FMainlobeWidth;

    internal int fAverages;

    internal TPhaseMode FPhaseMode;

    internal TPhaseUnits FPhaseUnits;

    /// <summary>
    /// Cached spectrum length; SetSamplingTime reloads it from Amplt.Length, and the Length
    /// property and the Values setters read this copy rather than the vector itself.
    /// </summary>
    internal int FLength;

    internal float FSamplingFrequency;

    internal float FSamplingTime;

    internal float FMaxAmplt;

    internal float FMinPhase;

    internal float FMinAmplt;

    internal float FMaxPhase;

    internal Zalveria.Math.Single.TVec FAmplt;

    internal Zalveria.Math.Single.TVec FPhase;

    internal TMarkList FMarks;

    /// <summary>
    /// Bin spacing in hertz, BandWidth divided by the cached length; SetSamplingTime zeroes it when
    /// it sees a positive time but no bins.
    /// </summary>
    internal float FHzRes;

    /// <summary>
    /// Width of the covered band: sampling frequency divided by ComplexFix, so a real signal covers
    /// half of the sampling frequency.
    /// </summary>
    internal float fBandwidth;

    /// <summary>
    /// Upper band edge, kept equal to BandWidthL + BandWidth by SetBandWidthL and at the end of
    /// SetSamplingTime.
    /// </summary>
    internal float fBandwidthH;

    /// <summary>
    /// Frequency of bin 0; the estimators and statistics subtract it before turning a frequency
    /// into a bin index.
    /// </summary>
    internal float fBandwidthL;

    /// <summary>
    /// Cap on how many marks, counted from the lowest frequency, THD takes into account.
    /// </summary>
    internal int FHarmonics;

    internal bool FComplex;

    internal float FDt;

    /// <summary>
    /// 1 for complex input and 2 for real input; it appears in every timing formula linking
    /// spectrum length, source duration and sampling frequency.
    /// </summary>
    internal float ComplexFix;

    /// <summary>
    /// Divisor in the timing formulas; SetZeroPadding keeps it at least 1, and SetComplex skips its
    /// timing rebuild while it is not positive.
    /// </summary>
    internal int FZeroPadding;

    /// <summary>
    /// Bin of the largest amplitude, written by MinMaxAmplt.
    /// </summary>
    internal int FMaxFreqIndex;

    /// <summary>
    /// When set, Differentiate and Integrate treat Amplt as a two-sided spectrum and mirror their
    /// results; FConjFlip then picks which half is computed.
    /// </summary>
    internal bool FConjExtend;

    internal bool FConjFlip;

    internal TPhaseRange FPhaseRange;

    /// <summary>
    /// Narrows the base connector to TSignal; the as cast yields null when the connected object is
    /// of another type.
    /// </summary>
    internal TSignal GetInput1()
    {
        TSignal result = base.GetInput() as TSignal;
        return result;
    }

    /// <summary>
    /// Narrows FInputs to TSignalCollection, yielding null for any other collection type.
    /// </summary>
    internal TSignalCollection GetInputs1()
    {
        TSignalCollection result = FInputs as TSignalCollection;
        return result;
    }

    internal void SetInput1([In] TSignal Value)
    {
        SetInput(Value);
    }

    internal void SetInputs1([In] TSignalCollection Value)
    {
        SetInputs(Value);
    }

    /// <summary>
    /// Energy of Len bins starting at Index, as the squared L2 norm of that slice; values 3 and 4
    /// give 5 squared, 25.
    /// </summary>
    internal float SumOfAmpltSquares(int Index, int Len)
    {
        float num = FAmplt.NormL2(Index, Len);
        return (float)((double)num * (double)num);
    }

    /// <summary>
    /// Clamps the lobe width into 2..100: 1 becomes 2, 150 becomes 100, and 8 is kept.
    /// </summary>
    internal void SetMainlobeWidth([In] int Value)
    {
        if (Value < 2)
        {
            FMainlobeWidth = 2;
        }
        else if (Value > 100)
        {
            FMainlobeWidth = 100;
        }
        else
        {
            FMainlobeWidth = Value;
        }
    }

    internal void SetPhaseMode([In] TPhaseMode Value)
    {
        FPhaseMode = Value;
    }

    internal void SetPhaseUnits([In] TPhaseUnits Value)
    {
        FPhaseUnits = Value;
    }

    /// <summary>
    /// Resizes both vectors but leaves FLength alone; the cached length and the derived timing
    /// follow only when SetSamplingTime runs, for instance from the UpdateSetLength size handler.
    /// </summary>
    internal void SetLength([In] int Value)
    {
        FAmplt.Length = Value;
        FPhase.Length = Value;
    }

    /// <summary>
    /// Central timing recompute: reloads the cached length, stores the source duration, and from it
    /// derives sampling frequency, Dt, BandWidth, HzRes and BandWidthH. All other timing setters
    /// call this.
    /// </summary>
    internal void SetSamplingTime([In] float Value)
    {
        FLength = FAmplt.Length;
        FSamplingTime = Value;
        if (Value > 0f)
        {
            if (FLength > 0)
            {
                // With the length unchanged this reproduces the current sampling frequency: length
                // 64, real (ComplexFix 2), ZeroPadding 1 and time 128 s give 64·2/1/128 = 1 Hz.
                float num = (float)((double)FLength * (double)ComplexFix / (double)FZeroPadding / (double)FSamplingTime);
                FSamplingFrequency = num;
                FDt = (float)(1.0 / (double)FSamplingFrequency);
                // Reassigning BandWidthL reruns SetBandWidthL so that BandWidthH is refreshed,
                // still with the previous bandwidth; the last statement of this method recomputes
                // it with the new one.
                BandWidthL = fBandwidthL;
                // The denominator reduces to ComplexFix, so for a real spectrum 1 Hz sampling
                // gives a 0.5 Hz band, and HzRes becomes 0.5/64 = 0.0078125 Hz.
                fBandwidth = (float)((double)FSamplingFrequency / (double)(2f - (2f - ComplexFix)));
                FHzRes = (float)((double)fBandwidth / (double)FLength);
            }
            else
            {
                // A positive time with no bins zeroes the timing. A time of zero or less skips
                // both branches and leaves BandWidth, HzRes and Dt as they were.
                fBandwidth = 0f;
                FSamplingTime = 0f;
                FDt = 0f;
                FHzRes = 0f;
            }
        }
        // Runs in every case, so BandWidthH tracks BandWidth and BandWidthL even when the time was
        // not positive.
        fBandwidthH = (float)((double)BandWidth + (double)BandWidthL);
    }

    internal void SetMaxAmplt([In] float Value)
    {
        FMaxAmplt = Value;
    }

    internal void SetMaxPhase([In] float Value)
    {
        FMaxPhase = Value;
    }

    internal void SetMinAmplt([In] float Value)
    {
        FMinAmplt = Value;
    }

    internal void SetMinPhase([In] float Value)
    {
        FMinPhase = Value;
    }

    internal void SetHzRes([In] float Value)
    {
    }

    /// <summary>
    /// Shifts the band without changing its width; a lower edge of 100 Hz with a 0.5 Hz bandwidth
    /// gives BandWidthH 100.5 Hz.
    /// </summary>
    internal void SetBandWidthL([In] float Value)
    {
        fBandwidthL = Value;
        fBandwidthH = (float)((double)fBandwidthL + (double)fBandwidth);
    }

    internal void SetHarmonics([In] int Value)
    {
        FHarmonics = Value;
    }

    /// <summary>
    /// Switches ComplexFix and, while ZeroPadding is positive, rebuilds SamplingTime from Dt and
    /// the length under the new factor, so the sampling frequency stays 1/Dt while BandWidth and
    /// HzRes change. Dt 1, length 64, padding 1, complex: time 64 s, BandWidth 1 Hz, HzRes 1/64 Hz.
    /// </summary>
    internal void SetComplex([In] bool Value)
    {
        FComplex = Value;
        if (FComplex)
        {
            ComplexFix = 1f;
        }
        else
        {
            ComplexFix = 2f;
        }
        if (FZeroPadding > 0)
        {
            SetSamplingTime((float)((double)FDt * (double)FLength * (double)ComplexFix / (double)FZeroPadding));
        }
    }

    /// <summary>
    /// Goes through the SamplingFrequency setter, so FDt itself is written only by SetSamplingTime,
    /// as the reciprocal of the frequency.
    /// </summary>
    internal void SetDt([In] float Value)
    {
        SamplingFrequency = (float)(1.0 / (double)Value);
    }

    internal void SetMaxFreqIndex([In] int Value)
    {
    }

    /// <summary>
    /// Converts the frequency to the matching source duration and lets SetSamplingTime derive the
    /// rest. It then stores Value directly, so the property reads back exactly what was set rather
    /// than the float round trip. Zero or less sets the time to 0, which leaves BandWidth and HzRes
    /// unchanged.
    /// </summary>
    internal void SetSamplingFrequency([In] float Value)
    {
        if (Value > 0f)
        {
            SetSamplingTime((float)((double)FLength * (double)ComplexFix / (double)FZeroPadding / (double)Value));
        }
        else
        {
            SetSamplingTime(0f);
        }
        FSamplingFrequency = Value;
    }

    internal void SetConjExtend([In] bool Value)
    {
        FConjExtend = Value;
    }

    internal void SetConjFlip([In] bool Value)
    {
        FConjFlip = Value;
    }

    /// <summary>
    /// Copies Value's contents into the owned vector with Assign instead of replacing the
    /// reference, so FAmplt stays the same object; null, or the vector itself, is ignored.
    /// </summary>
    internal void SetAmplt([In] Zalveria.Math.Single.TVec Value)
    {
        if (Value != null && !object.Equals(Value, FAmplt))
        {
            FAmplt.Assign(Value);
        }
    }

    /// <summary>
    /// Same contents-copy rule as SetAmplt, applied to the phase vector.
    /// </summary>
    internal void SetPhase([In] Zalveria.Math.Single.TVec Value)
    {
        if (Value != null && !object.Equals(Value, FPhase))
        {
            FPhase.Assign(Value);
        }
    }

    internal float GetAmpltValues(int i)
    {
        float result = FAmplt.Values[i];
        return result;
    }

    internal float GetPhaseValues(int i)
    {
        float result = FPhase.Values[i];
        return result;
    }

    /// <summary>
    /// Only the upper bound is checked, and against the cached length; an index at or past it
    /// raises through ERaise instead of writing.
    /// </summary>
    internal void SetAmpltValues(int i, [In] float Value)
    {
        if (i < FLength)
        {
            FAmplt.Values[i] = Value;
            return;
        }
        Zalveria.Math.Single.Units.Math387.ERaise("Range check error: i >= Length");
    }

    internal void SetPhaseValues(int i, [In] float Value)
    {
        if (i < FLength)
        {
            FPhase.Values[i] = Value;
            return;
        }
        Zalveria.Math.Single.Units.Math387.ERaise("Range check error: i >= Length");
    }

    internal void SetPhaseRange([In] TPhaseRange Value)
    {
        FPhaseRange = Value;
    }

    /// <summary>
    /// Single-input connector typed as TSignal; when not multichannel, BeforeInternalUpdate copies
    /// Complex, BandWidthL and SamplingFrequency from it.
    /// </summary>
    [Category("Data")]
    [Description("Connector property to obtain a pointer to the TSignal component holding the data to be processed.")]
    [Browsable(false)]
    [Bindable(true)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public TSignal Input
    {
        get
        {
            TSignal result = GetInput1();
            return result;
        }
        set
        {
            SetInput1(value);
        }
    }

    /// <summary>
    /// Default indexer, published under the name AmpltValues; it reads Amplt bins directly, and its
    /// writes go through the length check in SetAmpltValues.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("AmpltValues")]
    [Browsable(false)]
    public float this[int i]
    {
        get
        {
            float result = GetAmpltValues(i);
            return result;
        }
        set
        {
            SetAmpltValues(i, value);
        }
    }

    /// <summary>
    /// Accessor pair for phase bins by index, written as methods because the int indexer already
    /// serves the amplitudes.
    /// </summary>
    public float get_PhaseValues(int i)
    {
        float result = GetPhaseValues(i);
        return result;
    }

    public void set_PhaseValues(int i, [In] float Value)
    {
        SetPhaseValues(i, Value);
    }

    /// <summary>
    /// Read-only upper band edge, BandWidthL + BandWidth.
    /// </summary>
    [Browsable(false)]
    public float BandWidthH
    {
        get
        {
            float result = fBandwidthH;
            return result;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float BandWidthL
    {
        get
        {
            float result = fBandwidthL;
            return result;
        }
        set
        {
            SetBandWidthL(value);
        }
    }

    [Browsable(false)]
    public TMarkList Marks
    {
        get
        {
            TMarkList result = FMarks;
            return result;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int MaxFreqIndex
    {
        get
        {
            int result = FMaxFreqIndex;
            return result;
        }
        set
        {
            SetMaxFreqIndex(value);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float MinAmplt
    {
        get
        {
            float result = FMinAmplt;
            return result;
        }
        set
        {
            SetMinAmplt(value);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float MaxAmplt
    {
        get
        {
            float result = FMaxAmplt;
            return result;
        }
        set
        {
            SetMaxAmplt(value);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float MinPhase
    {
        get
        {
            float result = FMinPhase;
            return result;
        }
        set
        {
            SetMinPhase(value);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float MaxPhase
    {
        get
        {
            float result = FMaxPhase;
            return result;
        }
        set
        {
            SetMaxPhase(value);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Averages
    {
        get
        {
            int result = fAverages;
            return result;
        }
        set
        {
            fAverages = value;
        }
    }

    [Browsable(false)]
    public bool ConjFlip
    {
        get
        {
            bool result = FConjFlip;
            return result;
        }
        set
        {
            SetConjFlip(value);
        }
    }

    [Browsable(false)]
    public bool ConjExtend
    {
        get
        {
            bool result = FConjExtend;
            return result;
        }
        set
        {
            SetConjExtend(value);
        }
    }

    /// <summary>
    /// Multichannel connector; BeforeInternalUpdate takes the timing from the first channel's
    /// Input.
    /// </summary>
    protected TSignalCollection Inputs
    {
        get
        {
            TSignalCollection result = GetInputs1();
            return result;
        }
        set
        {
            SetInputs1(value);
        }
    }

    protected bool stored_Inputs()
    {
        bool result = InputsStored();
        return result;
    }

    /// <summary>
    /// Fills Amplt, and Phase where the mode needs it, from the complex vector X. The chosen case
    /// decides whether a phase is produced at all and which post-step follows.
    /// </summary>
    public virtual void AmpltSpectrum(Zalveria.Math.Single.TVec X)
    {
        switch (PhaseMode)
        {
            // Magnitudes only; Phase is emptied, so the later phase readers see length 0 and
            // return 0.
            case TPhaseMode.pmIgnore:
                Amplt.Mag(X);
                Phase.Length = 0;
                break;
            case TPhaseMode.pm360:
                // CartToPolar fills magnitude and radian phase in one call; the 180/π factor,
                // about 57.2958, converts the phase to degrees.
                X.CartToPolar(Amplt, Phase);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                break;
            // The delay modes add a call to ComputeGroupDelay or ComputePhaseDelay, and in this
            // class both of those raise an error.
            case TPhaseMode.pmGroupDelay:
                X.CartToPolar(Amplt, Phase);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                ComputeGroupDelay();
                break;
            case TPhaseMode.pmPhaseDelay:
                X.CartToPolar(Amplt, Phase);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                ComputePhaseDelay();
                break;
        }
    }

    /// <summary>
    /// Nearest-bin amplitude lookup: subtracts BandWidthL, divides by HzRes, rounds, clamps and
    /// reads. With BandWidthL 0 and HzRes 0.5, 3.3 Hz gives 6.6, which becomes bin 7; an empty
    /// spectrum returns 0.
    /// </summary>
    public virtual float AmpltEst(float Freq)
    {
        Freq = (float)((double)Freq - (double)BandWidthL);
        int index;
        if ((double)HzRes > 0.0)
        {
            // Math.Round uses banker's rounding here, so an exact half goes to the even bin: 2.5
            // gives 2 and 3.5 gives 4.
            index = (int)System.Math.Round((double)(Freq / HzRes));
        }
        else
        {
            index = 0;
        }
        // Clamping maps frequencies outside the band to the edge bins; anything below BandWidthL
        // reads bin 0.
        index = Zalveria.Math.Single.Units.Math387.EnsureRange(0, index, Amplt.Length - 1);
        float result = (Amplt.Length > 0) ? Amplt.Values[index] : 0f;
        return result;
    }

    /// <summary>
    /// Same nearest-bin lookup on Phase; it returns 0 when Phase is empty, as after AmpltSpectrum
    /// in pmIgnore.
    /// </summary>
    public virtual float PhaseEst(float Freq)
    {
        Freq = (float)((double)Freq - (double)BandWidthL);
        int index;
        if ((double)HzRes > 0.0)
        {
            index = (int)System.Math.Round((double)(Freq / HzRes));
        }
        else
        {
            index = 0;
        }
        index = Zalveria.Math.Single.Units.Math387.EnsureRange(0, index, Phase.Length - 1);
        float result = (Phase.Length > 0) ? Phase.Values[index] : 0f;
        return result;
    }

    /// <summary>
    /// Magnitude of the given complex bin; Freq is not used.
    /// </summary>
    public virtual float AmpltEst(float Freq, Zalveria.Math.Single.TCplx SpcFreqBin)
    {
        float result = Zalveria.Math.Single.Units.Math387.CAbs(SpcFreqBin);
        return result;
    }

    /// <summary>
    /// Looks up one amplitude per requested frequency, using DstAmplt as scratch. It holds first
    /// the frequencies relative to BandWidthL, then bin positions after the scale by 1/HzRes, then
    /// the amplitudes. With BandWidthL 0 and HzRes 0.5, 3.3 Hz ends up as bin 7.
    /// </summary>
    public virtual void AmpltEst(Zalveria.Math.Single.TVec Freq, Zalveria.Math.Single.TVec DstAmplt)
    {
        DstAmplt.Size(Freq);
        if (DstAmplt.Length == 0)
        {
            return;
        }
        if (HzRes > 0f)
        {
            DstAmplt.Add(Freq, (float)(-(double)BandWidthL));
            DstAmplt.ThresholdGT_LT((float)(BandWidth - HzRes), (float)(BandWidth - HzRes), 0f, 0f);
            DstAmplt.Scale((float)(1.0 / (double)HzRes));
            int lastIndex = DstAmplt.Length - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                // Each entry is rounded to a bin and replaced by that bin's amplitude only when
                // the bin lies inside Amplt.
                int binIndex = (int)System.Math.Round((double)DstAmplt.get_DefaultArray(i));
                if (Zalveria.Math.Single.Units.Math387.CheckRange(0, binIndex, Amplt.Length - 1))
                {
                    DstAmplt.set_DefaultArray(i, Amplt.Values[binIndex]);
                }
            }
        }
        else
        {
            // With no resolution there is no mapping from frequency to bin, so every output is set
            // to 0.
            DstAmplt.SetZero();
        }
    }

    /// <summary>
    /// Magnitudes of SrcSpectrum; Freq only sets the output size, and nothing is written when it is
    /// empty.
    /// </summary>
    public virtual void AmpltEst(Zalveria.Math.Single.TVec Freq, Zalveria.Math.Single.TVec SrcSpectrum, Zalveria.Math.Single.TVec DstAmplt)
    {
        DstAmplt.Size(Freq);
        if (DstAmplt.Length != 0)
        {
            DstAmplt.Abs(SrcSpectrum);
        }
    }

    /// <summary>
    /// In pm360, returns the phase of one complex bin shifted by +π/2: bin (1,0) gives 90°, bin
    /// (0,1) gives 180°, or 360° with prZeroTwoPi. The delay modes read the stored Phase vector at
    /// Freq, and pmIgnore returns 0.
    /// </summary>
    public virtual float PhaseEst(float Freq, Zalveria.Math.Single.TCplx SpcFreqBin)
    {
        float result = 0f;
        switch (PhaseMode)
        {
            case TPhaseMode.pm360:
                {
                    float angle = (float)((double)Zalveria.Math.Single.Units.Math387.ArcTan2(SpcFreqBin.Im, SpcFreqBin.Re) + (double)Zalveria.Math.Single.Units.Math387.PI / 2.0);
                    while ((double)angle < -(double)Zalveria.Math.Single.Units.Math387.PI)
                    {
                        angle = (float)((double)angle + (double)Zalveria.Math.Single.Units.Math387.TWOPI);
                    }
                    result = ((PhaseUnits != TPhaseUnits.puDeg) ? angle : Zalveria.Math.Single.Units.Math387.RadToDeg(angle));
                    // The 0..2π range is produced by adding half a turn, π radians or 180 degrees,
                    // to the ±π result.
                    if (PhaseRange == TPhaseRange.prZeroTwoPi)
                    {
                        switch (PhaseUnits)
                        {
                            case TPhaseUnits.puRad:
                                result = (float)((double)result + (double)Zalveria.Math.Single.Units.Math387.PI);
                                break;
                            case TPhaseUnits.puDeg:
                                result = (float)((double)result + 180.0);
                                break;
                        }
                    }
                    break;
                }
            case TPhaseMode.pmPhaseDelay:
            case TPhaseMode.pmGroupDelay:
                result = PhaseEst(Freq);
                break;
        }
        return result;
    }

    /// <summary>
    /// Same bin lookup as the vector AmpltEst, but on Phase. Nothing is written for an empty Freq
    /// or in pmIgnore, and without an HzRes every output is 0.
    /// </summary>
    public virtual void PhaseEst(Zalveria.Math.Single.TVec Freq, Zalveria.Math.Single.TVec DstPhase)
    {
        DstPhase.Size(Freq);
        if (DstPhase.Length != 0 && PhaseMode != TPhaseMode.pmIgnore)
        {
            if (HzRes > 0f)
            {
                DstPhase.Add(Freq, (float)(-(double)BandWidthL));
                DstPhase.ThresholdGT_LT((float)(BandWidth - HzRes), (float)(BandWidth - HzRes), 0f, 0f);
                DstPhase.Scale((float)(1.0 / (double)HzRes));
                int lastIndex = Freq.Length - 1;
                for (int i = 0; i <= lastIndex; i++)
                {
                    int binIndex = (int)System.Math.Round((double)DstPhase.get_DefaultArray(i));
                    // This range check uses the length of Phase, the vector being read.
                    if (Zalveria.Math.Single.Units.Math387.CheckRange(0, binIndex, Phase.Length - 1))
                    {
                        DstPhase.set_DefaultArray(i, Phase.Values[binIndex]);
                    }
                }
            }
            else
            {
                DstPhase.SetZero();
            }
        }
    }

    /// <summary>
    /// Phase of each SrcSpectrum bin, corrected for where the matching Freq falls inside a span of
    /// HzRes·ZeroPadding. Rem(Freq, span)/HzRes is taken off in whole turns, then π/2 is added, and
    /// units and range are applied as in the single-bin overload. With HzRes 0.5 and ZeroPadding 4
    /// the span is 2 Hz.
    /// </summary>
    public virtual void PhaseEst(Zalveria.Math.Single.TVec Freq, Zalveria.Math.Single.TVec SrcSpectrum, Zalveria.Math.Single.TVec DstPhase)
    {
        DstPhase.Size(Freq);
        if (DstPhase.Length == 0 || PhaseMode == TPhaseMode.pmIgnore)
        {
            return;
        }
        DstPhase.PhaseSpectrum(SrcSpectrum);
        // Width of one unpadded analysis bin: zero padding splits it into ZeroPadding bins of
        // HzRes each.
        float binSpan = (float)((double)HzRes * (double)ZeroPadding);
        int lastIndex = DstPhase.Length - 1;
        for (int i = 0; i <= lastIndex; i++)
        {
            float angle = (float)((double)DstPhase.get_DefaultArray(i) - (double)(Zalveria.Math.Single.Units.Math387.Rem(Freq.get_DefaultArray(i), binSpan) / HzRes) * (double)Zalveria.Math.Single.Units.Math387.TWOPI + (double)Zalveria.Math.Single.Units.Math387.PI / 2.0);
            while ((double)angle < -(double)Zalveria.Math.Single.Units.Math387.PI)
            {
                angle = (float)((double)angle + (double)Zalveria.Math.Single.Units.Math387.TWOPI);
            }
            float value = ((PhaseUnits != TPhaseUnits.puDeg) ? angle : Zalveria.Math.Single.Units.Math387.RadToDeg(angle));
            if (PhaseRange == TPhaseRange.prZeroTwoPi)
            {
                switch (PhaseUnits)
                {
                    case TPhaseUnits.puRad:
                        value = (float)((double)value + (double)Zalveria.Math.Single.Units.Math387.PI);
                        break;
                    case TPhaseUnits.puDeg:
                        value = (float)((double)value + 180.0);
                        break;
                }
            }
            DstPhase.set_DefaultArray(i, value);
        }
    }

    /// <summary>
    /// One MaxMin pass gives the maximum, its bin (stored as MaxFreqIndex) and the minimum; the
    /// index of the minimum is discarded.
    /// </summary>
    public void MinMaxAmplt()
    {
        FAmplt.MaxMin(out FMaxAmplt, out FMaxFreqIndex, out FMinAmplt, out int _);
    }

    /// <summary>
    /// Skipped in pmIgnore, so MinPhase and MaxPhase keep their previous values there.
    /// </summary>
    public void MinMaxPhase()
    {
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.MaxMin(out FMaxPhase, out FMinPhase);
        }
    }

    protected virtual void ComputeGroupDelay()
    {
        Zalveria.Math.Single.Units.Math387.ERaise("Not implemented!");
    }

    protected virtual void ComputePhaseDelay()
    {
        Zalveria.Math.Single.Units.Math387.ERaise("Not implemented");
    }

    /// <summary>
    /// Size handler for both vectors: re-derives the timing for the new Amplt length. It keeps the
    /// sampling frequency when there is one; Fs 1, real, padding 1 and a new length of 128 give a
    /// time of 128·2/1/1 = 256 s.
    /// </summary>
    protected virtual void UpdateSetLength(object Sender)
    {
        if ((double)SamplingFrequency > 0.0)
        {
            SetSamplingTime((float)((double)Amplt.Length * (double)ComplexFix / (double)FZeroPadding / (double)SamplingFrequency));
        }
        else if ((double)SamplingTime > 0.0 && FLength > 0)
        {
            // No frequency known: the old duration is scaled by the length ratio, so 10 s at 64
            // bins becomes 20 s at 128.
            SetSamplingTime((float)((double)FSamplingTime * (double)Amplt.Length / (double)FLength));
        }
        else
        {
            // Otherwise the current time is reapplied, which still refreshes FLength and
            // BandWidthH.
            SetSamplingTime(FSamplingTime);
        }
    }

    /// <summary>
    /// In this class the peak estimate is the input frequency unchanged.
    /// </summary>
    public virtual float PeakApproximate(float Freq)
    {
        float result = Freq;
        return result;
    }

    public virtual void FilterPeak(int Index)
    {
        throw new Exception("Peak filter method not supported!");
    }

    /// <summary>
    /// Keeps padding at least 1 (0 or −3 become 1), then reassigns the stored sampling frequency so
    /// SetSamplingFrequency recomputes SamplingTime with the new divisor. Fs 1, length 64, real:
    /// padding 2 shortens the time from 128 s to 64 s, while BandWidth and HzRes stay the same.
    /// </summary>
    protected virtual void SetZeroPadding([In] int Value)
    {
        if (Value != FZeroPadding)
        {
            FZeroPadding = Zalveria.Math.Single.Units.Math387.Max(Value, 1);
            SamplingFrequency = FSamplingFrequency;
        }
    }

    /// <summary>
    /// Pulls the timing from the connected signal before an update. Complex is copied first because
    /// SetComplex changes ComplexFix, which the SamplingFrequency step then uses. BandWidthL is
    /// copied before it so the final BandWidthH uses the new lower edge.
    /// </summary>
    protected override void BeforeInternalUpdate()
    {
        if (UsesInputs)
        {
            if (!MultiChannel)
            {
                Complex = Input.Complex;
                BandWidthL = Input.BandWidthL;
                SamplingFrequency = Input.SamplingFrequency;
            }
            else if (Inputs.Count > 0)
            {
                Complex = Inputs[0].Input.Complex;
                BandWidthL = Inputs[0].Input.BandWidthL;
                SamplingFrequency = Inputs[0].Input.SamplingFrequency;
            }
        }
    }

    /// <summary>
    /// The binary stream carries only the mark list; LoadBinaryStream reads it back in the same
    /// form.
    /// </summary>
    protected virtual void SaveBinaryStream(System.IO.Stream Stream)
    {
        Marks.SaveToStream(Stream);
    }

    protected virtual void LoadBinaryStream(System.IO.Stream Stream)
    {
        Marks.LoadFromStream(Stream);
    }

    /// <summary>
    /// Bin-by-bin sum of amplitudes; phases are summed too unless the phase is ignored.
    /// </summary>
    public void Add(TSpectrum ASpectrum)
    {
        FAmplt.Add(ASpectrum.Amplt);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Add(ASpectrum.Phase);
        }
    }

    /// <summary>
    /// Reverses bin order in both vectors; BandWidthL and the other timing values are not changed.
    /// </summary>
    public void BandFlip()
    {
        Amplt.Reverse();
        Phase.Reverse();
    }

    /// <summary>
    /// Copies the amplitudes and then the timing. ZeroPadding is set before SamplingFrequency so
    /// that the final timing recompute uses the source's padding. Complex is not copied, so
    /// ComplexFix stays this spectrum's own.
    /// </summary>
    public virtual void Copy(TSpectrum ASpectrum)
    {
        FAmplt.Copy(ASpectrum.Amplt);
        ZeroPadding = ASpectrum.ZeroPadding;
        BandWidthL = ASpectrum.BandWidthL;
        SamplingFrequency = ASpectrum.SamplingFrequency;
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Copy(ASpectrum.Phase);
        }
    }

    /// <summary>
    /// Multiplies each amplitude by its angular frequency 2π·f, the frequency-domain form of a time
    /// derivative; the phase is not touched and an empty spectrum is left alone.
    /// </summary>
    public virtual void Differentiate()
    {
        if (FLength == 0)
        {
            return;
        }
        // With binOffset = BandWidthL/HzRes, bin i sits at ω = omegaStep·(i + binOffset). HzRes
        // 0.5, BandWidthL 0 and bin 4 give 2 Hz, so the factor is 4π, about 12.57.
        float omegaStep = (float)((double)FHzRes * 2.0 * (double)Zalveria.Math.Single.Units.Math387.PI);
        float binOffset = (float)((double)fBandwidthL / (double)FHzRes);
        // One-sided spectrum: every bin is scaled by its own ω.
        if (!FConjExtend)
        {
            int lastIndex = Length - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                FAmplt.Values[i] = (float)((double)FAmplt.Values[i] * ((double)omegaStep * ((double)i + (double)binOffset)));
            }
            return;
        }
        // Lower half is computed and copied to the mirror bin Length − i; with Length 8, bins 0..3
        // are scaled and bins 1..3 copied to 7..5.
        if (FConjFlip)
        {
            int lastIndex = Length / 2 - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                FAmplt.Values[i] = (float)((double)FAmplt.Values[i] * ((double)omegaStep * ((double)i + (double)binOffset)));
                // Mirrors the lower half onto the upper half; i = 0 has no mirror bin.
                if (i > 0)
                {
                    FAmplt.Values[FLength - i] = FAmplt.Values[i];
                }
            }
            return;
        }
        // Upper half is computed from bin Length/2 upward and copied to half − i. With Length 8,
        // bins 4..7 are scaled and copied to 4..1, and bin 0 is left untouched.
        int half = Length / 2;
        for (int i = 0; i <= half - 1; i++)
        {
            FAmplt.Values[half + i] = (float)((double)FAmplt.Values[half + i] * ((double)omegaStep * ((double)half + (double)binOffset + (double)i)));
            FAmplt.Values[half - i] = FAmplt.Values[half + i];
        }
    }

    /// <summary>
    /// Divides amplitudes bin by bin and subtracts phases, the polar form of complex division; the
    /// phase step is skipped when the phase is ignored.
    /// </summary>
    public virtual void Divide(TSpectrum ASpectrum)
    {
        FAmplt.Divide(ASpectrum.Amplt, 0f);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Sub(ASpectrum.Phase);
        }
    }

    /// <summary>
    /// Bin-by-bin difference of amplitudes and, unless ignored, of phases.
    /// </summary>
    public void Subtract(TSpectrum ASpectrum)
    {
        FAmplt.Sub(ASpectrum.Amplt);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Sub(ASpectrum.Phase);
        }
    }

    /// <summary>
    /// Scales amplitudes and, unless ignored, phases by the same factor.
    /// </summary>
    public void Scale(float Factor)
    {
        FAmplt.Scale(Factor);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Scale(Factor);
        }
    }

    /// <summary>
    /// Overwrites this spectrum with the squares of ASpectrum's amplitudes and, unless ignored, of
    /// its phases.
    /// </summary>
    public virtual void Sqr(TSpectrum ASpectrum)
    {
        FAmplt.Sqr(ASpectrum.Amplt);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Sqr(ASpectrum.Phase);
        }
    }

    /// <summary>
    /// Divides each amplitude by its angular frequency 2π·f, the inverse of Differentiate, using
    /// the same three layouts of ConjExtend and ConjFlip.
    /// </summary>
    public virtual void Integrate()
    {
        if (FLength == 0)
        {
            return;
        }
        float omegaStep = (float)((double)FHzRes * 2.0 * (double)Zalveria.Math.Single.Units.Math387.PI);
        float binOffset = (float)((double)fBandwidthL / (double)FHzRes);
        // When the band starts at 0 Hz, bin 0 has ω = 0, so the loops start at 1 to avoid dividing
        // by zero, and that bin keeps its value.
        int start = ((binOffset == 0f) ? 1 : 0);
        if (!FConjExtend)
        {
            int lastIndex = Length - 1;
            for (int i = start; i <= lastIndex; i++)
            {
                FAmplt.Values[i] = (float)((double)FAmplt.Values[i] / ((double)omegaStep * ((double)i + (double)binOffset)));
            }
            return;
        }
        int half = Length / 2;
        if (FConjFlip)
        {
            for (int i = start; i <= half - 1; i++)
            {
                FAmplt.Values[i] = (float)((double)FAmplt.Values[i] / ((double)omegaStep * ((double)i + (double)binOffset)));
                if (i > 0)
                {
                    FAmplt.Values[FLength - i] = FAmplt.Values[i];
                }
            }
        }
        else
        {
            for (int i = start; i <= half - 1; i++)
            {
                FAmplt.Values[half + i] = (float)((double)FAmplt.Values[half + i] / ((double)omegaStep * ((double)half + (double)binOffset + (double)i)));
                FAmplt.Values[half - i] = FAmplt.Values[half + i];
            }
        }
    }

    /// <summary>
    /// dB conversion of Amplt is done by SignalUtils.AmpltToDb with the given base, span, reference
    /// maximum and normalization flag.
    /// </summary>
    public virtual float LogAmplt(float Base, float Span, float AMax, bool Normalized)
    {
        float result = SignalUtils.AmpltToDb(Amplt, Base, Span, AMax, Normalized);
        return result;
    }

    /// <summary>
    /// Noise floor in dB relative to the strongest mark: the mean magnitude of the bins outside all
    /// main lobes, divided by the padding and by that mark's amplitude. It returns 0 without marks
    /// or on any exception, and leaves Marks sorted by amplitude.
    /// </summary>
    public float NF([DefaultParameterValue(1f)] float ActualZeroPadding)
    {
        float result;
        if (Marks.Count == 0)
        {
            result = 0f;
        }
        else
        {
            try
            {
                float noiseSum = 0f;
                Marks.SortType = TSortType.srtFreq;
                Marks.Sort();
                float lowFreq = fBandwidthL;
                float lobeWidth = (float)((double)FMainlobeWidth * (double)ActualZeroPadding);
                // Bins before the first lobe: with MainlobeWidth 8, padding 1, HzRes 1, BandWidthL
                // 0 and a mark at 20 Hz, the index is round(20 − 4) = 16.
                int firstIndex = (int)System.Math.Round((double)((double)Marks[0].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                for (int i = 0; i <= firstIndex; i++)
                {
                    noiseSum = (float)((double)noiseSum + System.Math.Abs((double)FAmplt.Values[i]));
                }
                int noiseCount = firstIndex + 1;
                int lastMark = Marks.Count - 2;
                // Each pair of neighbouring marks contributes the bins from the right lobe edge of
                // one to the left lobe edge of the next.
                for (int m = 0; m <= lastMark; m++)
                {
                    int startIndex = (int)System.Math.Round((double)((double)Marks[m].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    int stopIndex = (int)System.Math.Round((double)((double)Marks[m + 1].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    for (int i = startIndex; i <= stopIndex; i++)
                    {
                        noiseSum = (float)((double)noiseSum + System.Math.Abs((double)FAmplt.Values[i]));
                    }
                    noiseCount += stopIndex - startIndex + 1;
                }
                // Tail segment, from the last mark's right lobe edge to the end of the spectrum.
                int lastIndex = (int)System.Math.Round((double)((double)Marks[Marks.Count - 1].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                int endIndex = Length - 1;
                for (int i = lastIndex; i <= endIndex; i++)
                {
                    noiseSum = (float)((double)noiseSum + System.Math.Abs((double)FAmplt.Values[i]));
                }
                noiseCount += Length - lastIndex;
                // Sorting by amplitude puts the strongest mark last, where it serves as the
                // reference.
                Marks.SortType = TSortType.srtAmplt;
                Marks.Sort();
                // Magnitudes are used, hence 20·log10: a mean noise of 0.001 with a reference of 1
                // and padding 1 gives −60 dB.
                result = (float)(20.0 * Zalveria.Math.Single.Units.Math387.Log10((float)((double)noiseSum / ((double)noiseCount * (double)ActualZeroPadding * (double)Marks[Marks.Count - 1].Amplt))));
            }
            catch (Exception)
            {
                result = 0f;
            }
        }
        return result;
    }

    public void Mul(TSpectrum ASpectrum)
    {
        FAmplt.Mul(ASpectrum.Amplt);
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            FPhase.Add(ASpectrum.Phase);
        }
    }

    public void MinMax()
    {
        MinMaxAmplt();
        MinMaxPhase();
    }

    public virtual void PowerSpectrum(Zalveria.Math.Single.TVec X)
    {
        switch (PhaseMode)
        {
            case TPhaseMode.pmIgnore:
                Amplt.PowerSpectrum(X);
                Phase.Length = 0;
                break;
            case TPhaseMode.pm360:
                X.CartToPolar(Amplt, Phase);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                Amplt.Sqr();
                break;
            case TPhaseMode.pmGroupDelay:
                Amplt.PowerSpectrum(X);
                ComputeGroupDelay();
                break;
            case TPhaseMode.pmPhaseDelay:
                X.CartToPolar(Amplt, Phase);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                Amplt.Sqr();
                ComputePhaseDelay();
                break;
        }
    }

    public virtual void PhaseSpectrum(Zalveria.Math.Single.TVec X)
    {
        switch (PhaseMode)
        {
            case TPhaseMode.pm360:
                Phase.PhaseSpectrum(X);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                break;
            case TPhaseMode.pmGroupDelay:
                ComputeGroupDelay();
                break;
            case TPhaseMode.pmPhaseDelay:
                Phase.PhaseSpectrum(X);
                if (PhaseUnits == TPhaseUnits.puDeg)
                {
                    Phase.Scale((float)(180.0 / (double)Zalveria.Math.Single.Units.Math387.PI));
                }
                ComputePhaseDelay();
                break;
        }
    }

    public virtual void RMSSpectrum(Zalveria.Math.Single.TVec X)
    {
        AmpltSpectrum(X);
        Amplt.Scale((float)(1.0 / Borland.Delphi.Units.System.Sqrt(2.0)));
    }

    public virtual void SetZero()
    {
        Amplt.SetZero();
        if (FPhaseMode != TPhaseMode.pmIgnore)
        {
            Phase.SetZero();
        }
    }

    public void Size(TSpectrum Src)
    {
        Complex = Src.Complex;
        Length = Src.Length;
        SamplingFrequency = Src.SamplingFrequency;
    }

    protected virtual bool AllowDStreaming()
    {
        bool result = AllowStreaming();
        return result;
    }

    /// <summary>
    /// Writes one text line per bin: frequency, amplitude and optionally phase, each of the first
    /// two left-aligned to SignalTextColumnWidth. A header goes first if any title is non-empty.
    /// Phase is dropped when the phase is ignored.
    /// </summary>
    public virtual void ValuesToStrings(Zalveria.Math.Single.TStrings Dst, [DefaultParameterValue("")] string FrequencyFormat, [DefaultParameterValue("")] string AmplitudeFormat, [DefaultParameterValue("")] string PhaseFormat, [DefaultParameterValue("Frequency [Hz]")] string XTitle, [DefaultParameterValue("Amplitude")] string ATitle, [DefaultParameterValue("Phase")] string PTitle, [DefaultParameterValue(true)] bool IncludePhase)
    {
        IncludePhase = IncludePhase && PhaseMode != TPhaseMode.pmIgnore;
        string padding = "";
        // Pads the title to the column width; a title longer than the width gives a negative
        // count, and then no spaces are added.
        int padCount = SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(XTitle);
        for (int k = 1; k <= padCount; k++)
        {
            padding += " ";
        }
        string text = XTitle + padding + ATitle;
        padding = "";
        padCount = SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(ATitle);
        for (int k = 1; k <= padCount; k++)
        {
            padding += " ";
        }
        if (IncludePhase)
        {
            text = text + padding + PTitle;
        }
        if (!string.IsNullOrEmpty(XTitle) || !string.IsNullOrEmpty(ATitle) || !string.IsNullOrEmpty(PTitle))
        {
            Dst.Add(text);
        }
        int lastIndex = Length - 1;
        for (int i = 0; i <= lastIndex; i++)
        {
            // Frequency is written as BandWidthL + HzRes * i.
            text = SignalUtils.AlignString(Math387.FormatSample(FrequencyFormat, (float)((double)HzRes * (double)i + (double)BandWidthL)), SignalTools.SignalTextColumnWidth, TStringAlign.saLeft);
            Dst.Add(text);
            // Amplitude and phase are appended to the line just added instead of being added as
            // new lines.
            text = SignalUtils.AlignString(Math387.FormatSample(AmplitudeFormat, Amplt.Values[i]), SignalTools.SignalTextColumnWidth, TStringAlign.saLeft);
            Dst[Dst.Count - 1] = Dst[Dst.Count - 1] + text;
            if (IncludePhase)
            {
                text = Math387.FormatSample(PhaseFormat, Phase.Values[i]);
                Dst[Dst.Count - 1] = Dst[Dst.Count - 1] + text;
            }
        }
    }

    /// <summary>
    /// Same layout as ValuesToStrings, but one line per mark in Marks' current order, with each
    /// field padded to the column width by hand.
    /// </summary>
    public void MarksToStrings(Zalveria.Math.Single.TStrings Dst, [DefaultParameterValue("")] string FrequencyFormat, [DefaultParameterValue("")] string AmplitudeFormat, [DefaultParameterValue("")] string PhaseFormat, [DefaultParameterValue("Frequency [Hz]")] string XTitle, [DefaultParameterValue("Amplitude")] string ATitle, [DefaultParameterValue("Phase")] string PTitle, [DefaultParameterValue(true)] bool IncludePhase)
    {
        IncludePhase = IncludePhase && PhaseMode != TPhaseMode.pmIgnore;
        string padding = "";
        int padCount = SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(XTitle);
        for (int k = 1; k <= padCount; k++)
        {
            padding += " ";
        }
        string text = XTitle + padding + ATitle;
        padding = "";
        // Pads the combined header to two column widths, so PTitle starts in the third column.
        padCount = 2 * SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(text);
        for (int k = 1; k <= padCount; k++)
        {
            padding += " ";
        }
        text = text + padding + PTitle;
        if (!string.IsNullOrEmpty(XTitle) || !string.IsNullOrEmpty(ATitle) || !string.IsNullOrEmpty(PTitle))
        {
            Dst.Add(text);
        }
        int lastMark = Marks.Count - 1;
        for (int i = 0; i <= lastMark; i++)
        {
            text = Math387.FormatSample(FrequencyFormat, Marks[i].Freq);
            padding = "";
            padCount = SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(text);
            for (int k = 1; k <= padCount; k++)
            {
                padding += " ";
            }
            Dst.Add(text + padding);
            text = Math387.FormatSample(AmplitudeFormat, Marks[i].Amplt);
            padding = "";
            padCount = SignalTools.SignalTextColumnWidth - MtxVecUtils.aGetLength(text);
            for (int k = 1; k <= padCount; k++)
            {
                padding += " ";
            }
            Dst[Dst.Count - 1] = Dst[Dst.Count - 1] + text + padding;
            if (IncludePhase)
            {
                text = Math387.FormatSample(PhaseFormat, Marks[i].Phase);
                Dst[Dst.Count - 1] = Dst[Dst.Count - 1] + text;
            }
        }
    }

    /// <summary>
    /// SNR in dB: power of all marks over the padding-scaled noise power from the gaps between
    /// lobes. Returns 0 with no marks or on any error.
    /// </summary>
    public float SNR([DefaultParameterValue(1f)] float ActualZeroPadding)
    {
        float result;
        if (Marks.Count == 0)
        {
            result = 0f;
        }
        else
        {
            try
            {
                float lowFreq = fBandwidthL;
                Marks.SortType = TSortType.srtFreq;
                Marks.Sort();
                float lobeWidth = (float)((double)FMainlobeWidth * (double)ActualZeroPadding);
                // The lobe edges are laid out as in NF, but as squares and excluding the edge bin:
                // a mark at 20 Hz with lobe width 8 leaves bins 0..15 before it and 24 onward
                // after it.
                int firstIndex = (int)System.Math.Round((double)((double)Marks[0].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                float noiseSum = 0f;
                for (int i = 0; i <= firstIndex - 1; i++)
                {
                    noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                }
                int lastMark = Marks.Count - 2;
                for (int m = 0; m <= lastMark; m++)
                {
                    int startIndex = (int)System.Math.Round((double)((double)Marks[m].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    int stopIndex = (int)System.Math.Round((double)((double)Marks[m + 1].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    for (int i = startIndex; i <= stopIndex; i++)
                    {
                        noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                    }
                }
                int lastIndex = (int)System.Math.Round((double)((double)Marks[Marks.Count - 1].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                int endIndex = Length - 1;
                for (int i = lastIndex; i <= endIndex; i++)
                {
                    noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                }
                // Padding spreads the noise over more bins, so the summed noise power is divided
                // by it.
                noiseSum = (float)((double)noiseSum / (double)ActualZeroPadding);
                float signalSum = 0f;
                int markCount = Marks.Count - 1;
                for (int m = 0; m <= markCount; m++)
                {
                    // Signal power is the sum of squared amplitudes of all marks.
                    signalSum = (float)((double)Marks[m].Amplt * (double)Marks[m].Amplt + (double)signalSum);
                }
                // Both sums are powers, hence 10·log10: 1 over 0.01 gives 20 dB.
                result = (float)(10.0 * Zalveria.Math.Single.Units.Math387.Log10((float)((double)signalSum / (double)noiseSum)));
            }
            catch (Exception)
            {
                result = 0f;
            }
        }
        return result;
    }

    /// <summary>
    /// SINAD in dB: power of the strongest mark over noise plus all other marks' power. Marks are left sorted by
    /// frequency afterwards.
    /// </summary>
    public float SINAD([DefaultParameterValue(1f)] float ActualZeroPadding)
    {
        float result;
        if (Marks.Count == 0)
        {
            result = 0f;
        }
        else
        {
            try
            {
                Marks.SortType = TSortType.srtFreq;
                Marks.Sort();
                float noiseSum = 0f;
                float lowFreq = BandWidthL;
                float lobeWidth = (float)((double)FMainlobeWidth * (double)ActualZeroPadding);
                // Noise gaps are taken as in SNR, with the lower edge read through the BandWidthL
                // property.
                int firstIndex = (int)System.Math.Round((double)((double)Marks[0].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                for (int i = 0; i <= firstIndex - 1; i++)
                {
                    noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                }
                int lastMark = Marks.Count - 2;
                for (int m = 0; m <= lastMark; m++)
                {
                    int startIndex = (int)System.Math.Round((double)((double)Marks[m].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    int stopIndex = (int)System.Math.Round((double)((double)Marks[m + 1].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    for (int i = startIndex; i <= stopIndex; i++)
                    {
                        noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                    }
                }
                int lastIndex = (int)System.Math.Round((double)((double)Marks[Marks.Count - 1].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                int endIndex = Length - 1;
                for (int i = lastIndex; i <= endIndex; i++)
                {
                    noiseSum = (float)((double)noiseSum + (double)FAmplt.Values[i] * (double)FAmplt.Values[i]);
                }
                noiseSum = (float)((double)noiseSum / (double)ActualZeroPadding);
                // After the noise pass, every mark except the strongest joins the noise as
                // distortion power.
                Marks.SortType = TSortType.srtAmplt;
                Marks.Sort();
                int lastHarmonic = Marks.Count - 2;
                for (int m = 0; m <= lastHarmonic; m++)
                {
                    noiseSum = (float)((double)noiseSum + (double)Marks[m].Amplt * (double)Marks[m].Amplt);
                }
                // Strongest mark power over noise plus distortion: 1 over 0.001 gives 30 dB.
                result = (float)(10.0 * Zalveria.Math.Single.Units.Math387.Log10((float)((double)Marks[Marks.Count - 1].Amplt * (double)Marks[Marks.Count - 1].Amplt / (double)noiseSum)));
            }
            catch (Exception)
            {
                result = 0f;
            }
            Marks.SortType = TSortType.srtFreq;
            Marks.Sort();
        }
        return result;
    }

    /// <summary>
    /// Ratio in dB of the strongest mark to the second strongest; 1.0 against 0.01 gives 40 dB. It
    /// needs at least two marks and leaves Marks sorted by frequency.
    /// </summary>
    public float SFDR()
    {
        float result;
        if (Marks.Count < 2)
        {
            result = 0f;
        }
        else
        {
            try
            {
                Marks.SortType = TSortType.srtAmplt;
                Marks.Sort();
                result = (float)(20.0 * Zalveria.Math.Single.Units.Math387.Log10((float)((double)Marks[Marks.Count - 1].Amplt / (double)Marks[Marks.Count - 2].Amplt)));
            }
            catch (Exception)
            {
                result = 0f;
            }
            Marks.SortType = TSortType.srtFreq;
            Marks.Sort();
        }
        return result;
    }

    /// <summary>
    /// Total harmonic distortion in percent: the root-sum-square of the marks after the
    /// lowest-frequency one, over the magnitude of that lowest mark. A fundamental of 1 with
    /// harmonics 0.03 and 0.04 gives 5%.
    /// </summary>
    public virtual float THD()
    {
        float result;
        if (Marks.Count == 0)
        {
            result = 0f;
        }
        else
        {
            Marks.SortType = TSortType.srtFreq;
            Marks.Sort();
            // Only the first Harmonics marks by frequency count; with Harmonics 10 and 15 marks,
            // marks 1..9 are summed.
            int count = ((Marks.Count <= Harmonics) ? Marks.Count : Harmonics);
            float sumOfSquares = 0f;
            for (int i = 1; i <= count - 1; i++)
            {
                float amplt = Marks[i].Amplt;
                sumOfSquares = (float)((double)amplt * (double)amplt + (double)sumOfSquares);
            }
            try
            {
                result = (float)(100.0 * Borland.Delphi.Units.System.Sqrt((double)sumOfSquares) / System.Math.Abs((double)Marks[0].Amplt));
            }
            catch (Exception)
            {
                result = 0f;
            }
        }
        return result;
    }

    /// <summary>
    /// Converts Freq to a bin, lets NearestMaximum move that index to a nearby local maximum of
    /// Amplt, and returns the frequency of the bin reached. With HzRes 0.5 and BandWidthL 0, a
    /// start at 3 Hz that moves to bin 7 returns 3.5 Hz.
    /// </summary>
    public float ConvergeToMaximum(float Freq)
    {
        int index = (int)System.Math.Round((double)((Freq - BandWidthL) / HzRes));
        SignalUtils.NearestMaximum(Amplt, ref index);
        float result = (float)((double)index * (double)HzRes + (double)BandWidthL);
        return result;
    }

    /// <summary>
    /// RMS of the spectrum. Without marks it rescales the RmsOfSpectrum result for padding; with
    /// marks it adds padding-scaled noise power from the lobe gaps to the marks' peak powers and
    /// converts the total to RMS. It returns 0 on any exception.
    /// </summary>
    public float RMS([DefaultParameterValue(1f)] float ActualZeroPadding)
    {
        float result;
        if (Marks.Count == 0)
        {
            result = SignalUtils.RmsOfSpectrum(Amplt, TSpectrumType.spAmplt, true, 0, -1);
            // Divides the mean square by the padding: an RMS of 2 with padding 4 gives √(4/4) = 1.
            result = (float)System.Math.Sqrt((double)(result * result / (double)ActualZeroPadding));
        }
        else
        {
            try
            {
                Marks.SortType = TSortType.srtFreq;
                Marks.Sort();
                float lowFreq = fBandwidthL;
                float lobeWidth = (float)((double)FMainlobeWidth * (double)ActualZeroPadding);
                int index = (int)System.Math.Round((double)((double)Marks[0].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                float sumOfSquares = SumOfAmpltSquares(0, index);
                int lastMark = Marks.Count - 2;
                for (int m = 0; m <= lastMark; m++)
                {
                    int startIndex = (int)System.Math.Round((double)((double)Marks[m].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth * 0.5) / (double)FHzRes);
                    int stopIndex = (int)System.Math.Round((double)((double)Marks[m + 1].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth * 0.5) / (double)FHzRes);
                    // The segment length is capped at Length, so a single gap cannot request more
                    // bins than the spectrum holds.
                    sumOfSquares = (float)((double)sumOfSquares + SumOfAmpltSquares(startIndex, System.Math.Min(stopIndex - startIndex + 1, Length)));
                }
                int index2 = (int)System.Math.Round((double)((double)Marks[Marks.Count - 1].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                sumOfSquares = (float)((double)sumOfSquares + SumOfAmpltSquares(index2, Length - index2));
                sumOfSquares = (float)((double)sumOfSquares / (double)ActualZeroPadding);
                int markCount = Marks.Count - 1;
                for (int m = 0; m <= markCount; m++)
                {
                    float amplt = Marks[m].Amplt;
                    sumOfSquares = (float)((double)amplt * (double)amplt + (double)sumOfSquares);
                }
                // √2/2, about 0.7071, turns the root of the summed peak powers into an RMS value:
                // a single mark of amplitude 1 with no noise gives 0.7071.
                result = (float)((double)Borland.Delphi.Units.System.Sqrt((double)sumOfSquares) * Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
            }
            catch (Exception)
            {
                result = 0f;
            }
        }
        return result;
    }

    /// <summary>
    /// THD+N in percent: the noise in the lobe gaps, divided by the padding, plus every mark except
    /// the strongest, taken as a root-sum-square over the strongest mark's magnitude. A sum of
    /// squares of 0.0001 against a mark of 1 gives 1%. Marks stay sorted by amplitude.
    /// </summary>
    public virtual float THDN([DefaultParameterValue(1f)] float ActualZeroPadding)
    {
        float result;
        if (Marks.Count == 0)
        {
            result = 0f;
        }
        else
        {
            try
            {
                float lowFreq = fBandwidthL;
                Marks.SortType = TSortType.srtFreq;
                Marks.Sort();
                float lobeWidth = (float)((double)FMainlobeWidth * (double)ActualZeroPadding);
                int index = (int)System.Math.Round((double)((double)Marks[0].Freq - (double)lowFreq - (double)HzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                float sumOfSquares = SumOfAmpltSquares(0, index);
                int lastMark = Marks.Count - 2;
                for (int m = 0; m <= lastMark; m++)
                {
                    int startIndex = (int)System.Math.Round((double)((double)Marks[m].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    int stopIndex = (int)System.Math.Round((double)((double)Marks[m + 1].Freq - (double)lowFreq - (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                    sumOfSquares = (float)((double)sumOfSquares + SumOfAmpltSquares(startIndex, System.Math.Min(stopIndex - startIndex + 1, Length)));
                }
                int index2 = (int)System.Math.Round((double)((double)Marks[Marks.Count - 1].Freq - (double)lowFreq + (double)FHzRes * (double)lobeWidth / 2.0) / (double)FHzRes);
                sumOfSquares = (float)((double)sumOfSquares + SumOfAmpltSquares(index2, Length - index2));
                sumOfSquares = (float)((double)sumOfSquares / (double)ActualZeroPadding);
                Marks.SortType = TSortType.srtAmplt;
                Marks.Sort();
                int lastHarmonic = Marks.Count - 2;
                for (int m = 0; m <= lastHarmonic; m++)
                {
                    float amplt = Marks[m].Amplt;
                    sumOfSquares = (float)((double)amplt * (double)amplt + (double)sumOfSquares);
                }
                result = (float)(100.0 * Borland.Delphi.Units.System.Sqrt((double)sumOfSquares) / System.Math.Abs((double)Marks[Marks.Count - 1].Amplt));
            }
            catch (Exception)
            {
                result = 0f;
            }
        }
        return result;
    }

    /// <summary>
    /// Disposed_ makes repeated calls a no-op; the vectors and the mark list are released before
    /// the base teardown.
    /// </summary>
    public override void Destroy()
    {
        if (!Disposed_)
        {
            Borland.Delphi.TObjectHelper.Free(FAmplt);
            Borland.Delphi.TObjectHelper.Free(FPhase);
            FMarks.Free();
            base.Destroy();
            Disposed_ = true;
        }
    }

    /// <summary>
    /// Parameterless construction goes through the owner constructor with a null owner, then clears
    /// Site.
    /// </summary>
    public TSpectrum()
        : this((Component)null)
    {
        base.Site = null;
    }

    /// <summary>
    /// Builds the spectrum, then registers it with Container.
    /// </summary>
    public TSpectrum(IContainer Container)
        : this()
    {
        Container.Add(this);
    }

    /// <summary>
    /// Defaults: lobe width 8, phase in degrees over ±π, 10 harmonics, no padding and real input.
    /// The size handlers are attached before Length and SamplingFrequency are set, so those
    /// assignments run through the normal timing path.
    /// </summary>
    public TSpectrum(Component AOwner)
        : base(AOwner)
    {
        FAmplt = new Zalveria.Math.Single.TVec();
        FPhase = new Zalveria.Math.Single.TVec();
        FMarks = new TMarkList();
        FMarks.SortType = TSortType.srtFreq;
        FMainlobeWidth = 8;
        FPhaseMode = TPhaseMode.pm360;
        FPhaseUnits = TPhaseUnits.puDeg;
        FPhaseRange = TPhaseRange.prPiPi;
        FHarmonics = 10;
        // Padding is set before Complex so that SetComplex sees a positive divisor.
        FZeroPadding = 1;
        Complex = false;
        FAmplt.OnSetSize = UpdateSetLength;
        FPhase.OnSetSize = UpdateSetLength;
        FSamplingFrequency = 0f;
        FSamplingTime = 0f;
        Length = 64;
        SamplingFrequency = 1f;
        FConjFlip = true;
    }

    /// <summary>
    /// Owned amplitude vector; assigning copies contents into it through SetAmplt rather than
    /// swapping the object.
    /// </summary>
    public Zalveria.Math.Single.TVec Amplt
    {
        get
        {
            Zalveria.Math.Single.TVec result = FAmplt;
            return result;
        }
        set
        {
            SetAmplt(value);
        }
    }

    /// <summary>
    /// Reports AllowDStreaming, which in this class defers to AllowStreaming; stored_Phase does the
    /// same.
    /// </summary>
    public bool stored_Amplt()
    {
        bool result = AllowDStreaming();
        return result;
    }

    public Zalveria.Math.Single.TVec Phase
    {
        get
        {
            Zalveria.Math.Single.TVec result = FPhase;
            return result;
        }
        set
        {
            SetPhase(value);
        }
    }

    public bool stored_Phase()
    {
        bool result = AllowDStreaming();
        return result;
    }

    /// <summary>
    /// Derived band width, read-only; it changes only through SetSamplingTime.
    /// </summary>
    [Category("Description")]
    [Description("Returns the bandwidth of the specturm in Hz.")]
    [Browsable(true)]
    public float BandWidth
    {
        get
        {
            float result = fBandwidth;
            return result;
        }
    }

    /// <summary>
    /// Reads the cached FLength but writes by resizing the vectors, so a read right after a write
    /// can differ until SetSamplingTime has run.
    /// </summary>
    [Category("Description")]
    [Browsable(true)]
    [DefaultValue(64)]
    [Description("Defines the length of the spectrum in samples.")]
    public int Length
    {
        get
        {
            int result = FLength;
            return result;
        }
        set
        {
            SetLength(value);
        }
    }

    [Category("Behavior")]
    [Description("Defines the width of the main lobe.")]
    [DefaultValue(8)]
    [Browsable(true)]
    public int MainlobeWidth
    {
        get
        {
            int result = FMainlobeWidth;
            return result;
        }
        set
        {
            SetMainlobeWidth(value);
        }
    }

    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(TPhaseMode.pm360)]
    [Description("Specifies if and how to compute the phase of the frequency spectrum.")]
    public TPhaseMode PhaseMode
    {
        get
        {
            TPhaseMode result = FPhaseMode;
            return result;
        }
        set
        {
            SetPhaseMode(value);
        }
    }

    [Browsable(true)]
    [Category("Behavior")]
    [DefaultValue(TPhaseUnits.puDeg)]
    [Description("Defines the phase units.")]
    public TPhaseUnits PhaseUnits
    {
        get
        {
            TPhaseUnits result = FPhaseUnits;
            return result;
        }
        set
        {
            SetPhaseUnits(value);
        }
    }

    [Category("Behavior")]
    [Browsable(true)]
    [DefaultValue(TPhaseRange.prPiPi)]
    [Description("Defines the range of phase (+/- Pi or 0..2PI).")]
    public TPhaseRange PhaseRange
    {
        get
        {
            TPhaseRange result = FPhaseRange;
            return result;
        }
        set
        {
            SetPhaseRange(value);
        }
    }

    /// <summary>
    /// Setting it recomputes SamplingTime, Dt, BandWidth and HzRes, keeping the length and padding.
    /// </summary>
    [Category("Description")]
    [Browsable(true)]
    [DefaultValue(1.0)]
    [Description("Defines the sampling frequency of the signal.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public float SamplingFrequency
    {
        get
        {
            float result = FSamplingFrequency;
            return result;
        }
        set
        {
            SetSamplingFrequency(value);
        }
    }

    /// <summary>
    /// Duration of the analysed source signal; setting it recomputes the sampling frequency from
    /// the length, ComplexFix and ZeroPadding.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Description")]
    [Description("Defines the length of the analyzed source signal in seconds.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public float SamplingTime
    {
        get
        {
            float result = FSamplingTime;
            return result;
        }
        set
        {
            SetSamplingTime(value);
        }
    }

    /// <summary>
    /// Derived as BandWidth divided by the cached length.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Description")]
    [Description("Returns the frequency resolution in Hz.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public float HzRes
    {
        get
        {
            float result = FHzRes;
            return result;
        }
        set
        {
            SetHzRes(value);
        }
    }

    /// <summary>
    /// Setting Dt goes through SamplingFrequency as its reciprocal: Dt 0.001 gives 1000 Hz.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("Description")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Returns the sample time of the source signal.")]
    public float Dt
    {
        get
        {
            float result = FDt;
            return result;
        }
        set
        {
            SetDt(value);
        }
    }

    [Category("Behavior")]
    [Description("Defines number of harmonics to be used when calculating statistical parameters.")]
    [Browsable(true)]
    [DefaultValue(10)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int Harmonics
    {
        get
        {
            int result = FHarmonics;
            return result;
        }
        set
        {
            SetHarmonics(value);
        }
    }

    [Category("Description")]
    [Browsable(true)]
    [DefaultValue(false)]
    [Description("Set this to true, if the source signal is complex.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool Complex
    {
        get
        {
            bool result = FComplex;
            return result;
        }
        set
        {
            SetComplex(value);
        }
    }

    /// <summary>
    /// Setting it keeps the sampling frequency and rescales SamplingTime by the new divisor.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(1)]
    [Category("Behavior")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Description("Defines the level of zero padding of the source signal.")]
    public int ZeroPadding
    {
        get
        {
            int result = FZeroPadding;
            return result;
        }
        set
        {
            SetZeroPadding(value);
        }
    }

    /// <summary>
    /// Forces the SignalTools type initializer to run first, so its statics such as
    /// SignalTextColumnWidth are ready before any spectrum uses them.
    /// </summary>
    static TSpectrum()
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SignalTools).TypeHandle);
    }
}
