/*
 * TSignal keeps a sample vector together with the timing description derived from it: sampling
 * frequency, total sampling time, sample spacing, bandwidth and frequency resolution. Every timing
 * setter converts its value into a total time and passes it to SetSamplingTime, which rebuilds all
 * derived fields from the vector's length, complex flag and channel count. Resizing the vector
 * calls UpdateSetLength through the OnSetSize handler wired in the constructor, which keeps the
 * timing description consistent with the new length. BeforeInternalUpdate copies the description
 * from the input signal before an update. TSpectrumItem is a connection item whose input is typed
 * as TSpectrum and which takes its update handler from its TSpectrumCollection.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single.Controls;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
  	[TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TSignal), "TSignal.bmp")]
    public partial class TSignal : TAnalysis
    {
        /// <summary>
        /// Width of the usable band in Hz: half the sampling frequency for real data and the full
        /// sampling frequency for complex data.
        /// </summary>
        internal float fBandwidth;
        /// <summary>
        /// Upper band edge, kept equal to FBandWidthL + fBandwidth by SetBandWidthL.
        /// </summary>
        internal float fBandwidthH;
        /// <summary>
        /// Time between two consecutive samples of one channel: total sampling time divided by
        /// samples per channel.
        /// </summary>
        internal float fDt;
        internal TMarkList FMarks;
        internal float FMinX;
        /// <summary>
        /// Set to MinX + SamplingTime whenever a positive sampling time is applied.
        /// </summary>
        internal float fMaxX;
        internal float FBandWidthL;
        /// <summary>
        /// Frequency resolution: 1 / SamplingTime for real data and 1 / (2 * SamplingTime) for
        /// complex data.
        /// </summary>
        internal float fHzRes;
        /// <summary>Defines the sampling frequency of the signal.</summary>
        internal float FSamplingFrequency;
        /// <summary>
        /// Total duration covered by the vector, so that SamplingFrequency = Length / ChannelCount
        /// / SamplingTime.
        /// </summary>
        internal float FSamplingTime;
        internal TVec FData;
        internal bool FComplexPart;
        /// <summary>Defines the length of the signal in samples.</summary>
        internal int FLength;
        /// <summary>
        /// Copy of Data.Complex that SetSamplingTime refreshes; the Complex getter and SetHzRes
        /// read this copy, not the vector.
        /// </summary>
        internal bool FComplex;
        /// <summary>
        /// MinAmplt and MaxAmplt are filled only by MinMax, and Crest and Peak read them as they
        /// stand.
        /// </summary>
        internal float FMinAmplt;
        internal float FMaxAmplt;
        /// <summary>
        /// Kept at 1 or more by SetChannelCount, so SetSamplingTime can divide by it.
        /// </summary>
        internal int FChannelCount;
        internal TSignal GetInput1()
        {
            TSignal Result;
            // The "as" cast yields null when the base input is not a TSignal.
            Result = GetInput() as TSignal;
            return Result;
        }

        internal void SetInput1([System.Runtime.InteropServices.InAttribute()] TSignal Value)
        {
            SetInput(Value);
        }

        internal TSignalCollection GetInputs1()
        {
            TSignalCollection Result;
            Result = FInputs as TSignalCollection;
            return Result;
        }

        internal void SetInputs1([System.Runtime.InteropServices.InAttribute()] TSignalCollection Value)
        {
            SetInputs(Value);
        }

        internal void setLength([System.Runtime.InteropServices.InAttribute()] int Value)
        {
            // Only resizes the vector; FLength catches up when SetSamplingTime runs, for example
            // from the OnSetSize handler.
            Data.Length = Value;
        }

        /// <summary>
        /// Must run again after fBandwidth changes, which is why SetSamplingTime reassigns
        /// BandWidthL; for example L = 100 and bandwidth 500 give H = 600.
        /// </summary>
        internal void SetBandWidthL([System.Runtime.InteropServices.InAttribute()] float Value)
        {
            FBandWidthL = Value;
            fBandwidthH = (float)(FBandWidthL + fBandwidth);
        }

        /// <summary>
        /// Central derivation. Example: Length 1024, ChannelCount 2, Value 0.5 give
        /// SamplingFrequency 1024 / 2 / 0.5 = 1024 Hz, Dt 0.5 / 512 ≈ 0.000977 s. For real data
        /// this gives HzRes 2 Hz and bandwidth 512 Hz. For complex data it gives HzRes 1 Hz and
        /// bandwidth 1024 Hz.
        /// </summary>
        internal void SetSamplingTime([System.Runtime.InteropServices.InAttribute()] float Value)
        {
            // Refreshes the cached complex flag and length first, because every formula below
            // reads them.
            FComplex = Data.Complex;
            FLength = Data.Length;
            FSamplingTime = Value;
            // A value of zero or less is stored in FSamplingTime, but frequency, Dt, HzRes and
            // bandwidth keep their old values.
            if (Value > 0)
            {
                fMaxX = (float)(Value + FMinX);
                if (FLength > 0)
                {
                    FSamplingFrequency = (float)((double)FLength / (double)ChannelCount / (double)FSamplingTime);
                    fDt = (float)((double)FSamplingTime / ((double)FLength / (double)ChannelCount));
                    if (!FComplex)
                    {
                        fHzRes = (float)(1.0 / (double)FSamplingTime);
                        fBandwidth = (float)(FSamplingFrequency / 2.0);
                        // Reassigns the unchanged lower edge only to recompute BandWidthH from the
                        // new bandwidth.
                        BandWidthL = FBandWidthL;
                    }
                    else
                    {
                        fHzRes = (float)(1.0 / (2.0 * (double)FSamplingTime));
                        fBandwidth = FSamplingFrequency;
                        BandWidthL = FBandWidthL;
                    }
                }
                else
                {
                    // An empty vector zeroes the time, Dt, resolution and bandwidth even though
                    // Value was positive; SamplingFrequency keeps its previous value.
                    fBandwidth = 0.0F;
                    FSamplingTime = 0.0F;
                    fDt = 0.0F;
                    fHzRes = 0.0F;
                }
            }
        }

        /// <summary>
        /// Inverts the HzRes formula using the cached complex flag; for example, real data with
        /// HzRes 2 gives SamplingTime 0.5.
        /// </summary>
        internal void SetHzRes([System.Runtime.InteropServices.InAttribute()] float Value)
        {
            if (!FComplex)
            {
                SamplingTime = (float)(1.0 / (double)Value);
            }
            else
            {
                SamplingTime = (float)(1.0 / (2.0 * (double)Value));
            }
        }

        internal void SetDt([System.Runtime.InteropServices.InAttribute()] float Value)
        {
            // Total time is Dt times the cached samples per channel; Dt 0.001 with FLength 1000
            // and one channel gives 1 s.
            SetSamplingTime((float)((double)Value * ((double)FLength / (double)ChannelCount)));
        }

        internal void SetData([System.Runtime.InteropServices.InAttribute()] TVec Value)
        {
            // A null argument is ignored.
            if (Value != null)
            {
                // The copy is skipped when Value.Equals(FData) holds. FData itself is never
                // replaced, so the OnSetSize handler set in the constructor stays on the same
                // object.
                if (!Value.Equals(FData))
                {
                    Data.Assign(Value);
                }
            }
        }

        internal void setComplex([System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            // Writes only the vector flag; FComplex and the derived fields follow at the next
            // SetSamplingTime call.
            Data.Complex = Value;
        }

        /// <summary>Index values of the signal.</summary>
        [Browsable(false)]
        public float get_Values([System.Runtime.InteropServices.InAttribute()] int i)
        {
            float Result;
            Result = Data.Values[i];
            return Result;
        }

        /// <summary>Index values of the signal.</summary>
        [Browsable(false)]
        public void set_Values([System.Runtime.InteropServices.InAttribute()] int i, [System.Runtime.InteropServices.InAttribute()] float Value)
        {
            Data.Values[i] = Value;
        }

        /// <summary>Index hyper complex values of the signal.</summary>
        [System.Runtime.CompilerServices.IndexerName("CValues")]
        [Browsable(false)]
        public TCplx this[[System.Runtime.InteropServices.InAttribute()] int i]
        {
            get
            {
                TCplx Result;
                Result = this.Data.CValues[i];
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                Data.CValues[i] = value;
            }
        }

        [Browsable(false)]
        protected new TSignalCollection Inputs
        {
            get
            {
                TSignalCollection Result;
                Result = GetInputs1();
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetInputs1(value);
            }
        }

        protected bool stored_Inputs()
        {
            bool Result;
            Result = InputsStored();
            return Result;
        }

        /// <summary>
        /// Every internal formula reads ChannelCount through this virtual getter, so an override
        /// changes all derived timing.
        /// </summary>
        protected virtual int GetChannelCount()
        {
            int Result;
            Result = FChannelCount;
            return Result;
        }

        /// <summary>
        /// Does nothing when the count is unchanged; values of zero or less become 1.
        /// </summary>
        protected virtual void SetChannelCount([System.Runtime.InteropServices.InAttribute()] int Value)
        {
            if (FChannelCount != Value)
            {
                if (Value <= 0)
                {
                    FChannelCount = 1;
                }
                else
                {
                    FChannelCount = Value;
                }
                // Keeps Dt fixed and rescales the total time for the new number of samples per
                // channel. Example: Length 1024, Dt 0.001, channels 1 to 2 gives SamplingTime
                // 0.512, and the frequency stays 1000 Hz.
                SetSamplingTime((float)((double)fDt * ((double)FLength / (double)ChannelCount)));
            }
        }

        /// <summary>
        /// Converts the frequency to a total time. Length 128, one channel and 1 Hz give 128 s.
        /// </summary>
        protected virtual void SetSamplingFrequency([System.Runtime.InteropServices.InAttribute()] float Value)
        {
            if (Value > 0)
            {
                if (ChannelCount > 0)
                {
                    SetSamplingTime((float)((double)FLength / (double)ChannelCount / (double)Value));
                }
                else
                {
                    SetSamplingTime(0.0F);
                }
            }
            else
            {
                // A frequency of zero or less passes 0, which SetSamplingTime stores without
                // touching the other derived fields.
                SetSamplingTime(0.0F);
            }
            // Stored after the call so the exact requested value survives float rounding in the
            // recomputation and is remembered while the vector is still empty.
            FSamplingFrequency = Value;
        }

        /// <summary>
        /// Copies the timing description from the input before an update; Length is not copied.
        /// </summary>
        protected override void BeforeInternalUpdate()
        {
            if (UsesInputs)
            {
                if (!MultiChannel)
                {
                    // SamplingFrequency is assigned last so its conversion sees the channel count
                    // and complex flag just taken from the input.
                    ChannelCount = Input.ChannelCount;
                    Complex = Input.Complex;
                    BandWidthL = Input.BandWidthL;
                    SamplingFrequency = Input.SamplingFrequency;
                }
                else if (Inputs.Count > 0)
                {
                    // In multi-channel mode only the first collection item's input is used; with
                    // an empty collection nothing is copied.
                    ChannelCount = Inputs[0].Input.ChannelCount;
                    Complex = Inputs[0].Input.Complex;
                    BandWidthL = Inputs[0].Input.BandWidthL;
                    SamplingFrequency = Inputs[0].Input.SamplingFrequency;
                }
            }
        }

        /// <summary>
        /// Only the marks go to the binary stream; LoadBinaryStream reads them back in the same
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
        /// OnSetSize handler for the vector. A known frequency and channel count are preferred:
        /// 1000 Hz, one channel and a new length of 2000 give 2 s.
        /// </summary>
        protected virtual void UpdateSetLength(object Sender)
        {
            if (SamplingFrequency > 0 && ChannelCount > 0)
            {
                SetSamplingTime((float)(Data.Length / (double)ChannelCount / (double)SamplingFrequency));
            }
            else if (SamplingTime > 0 && FLength > 0)
            {
                // FLength still holds the previous length here, because only SetSamplingTime
                // refreshes it. The old time is therefore scaled to keep Dt: 100 samples over 1 s
                // resized to 200 give 2 s.
                SetSamplingTime((float)((double)FSamplingTime * Data.Length / FLength));
            }
            else
            {
                // With neither value usable, the same time is reapplied so the cached length and
                // complex flag refresh.
                SetSamplingTime(FSamplingTime);
            }
        }

        /// <summary>Return the parent of this analysis.</summary>
        [Browsable(false)]
        public new TSignal Input
        {
            get
            {
                TSignal Result;
                Result = GetInput1();
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetInput1(value);
            }
        }

        public bool stored_Input()
        {
            bool Result;
            Result = InputsStored();
            return Result;
        }

        /// <summary>Set this to True, if the signal is complex.</summary>
        [Category("Description"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false), Browsable(true), Description("Set this to True, if the signal is complex.")]
        public bool Complex
        {
            get
            {
                bool Result;
                Result = FComplex;
                return Result;
            }
            set
            {
                setComplex(value);
            }
        }

       /// <summary>Defines the length of the signal in samples.</summary>
       [Category("Data"), DefaultValue(128), Browsable(true), Description("Defines the length of the signal in samples.")]
        public int Length
        {
            get
            {
                int Result;
                Result = FLength;
                return Result;
            }
            set
            {
                setLength(value);
            }
        }

        /// <summary>The minimum amplitude of the signal.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MinAmplt
        {
            get
            {
                float Result;
                Result = FMinAmplt;
                return Result;
            }
        }

        /// <summary>The maximum amplitude of the signal.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MaxAmplt
        {
            get
            {
                float Result;
                Result = FMaxAmplt;
                return Result;
            }
        }

        /// <summary>Return the bandwidth of the signal.</summary>
        [Category("Description"), Browsable(true), Description("Return the bandwidth of the signal.")]
        public float BandWidth
        {
            get
            {
                float Result;
                Result = fBandwidth;
                return Result;
            }
        }

        /// <summary>Return the upper bandwidth frequency of the signal.</summary>
        [Browsable(false)]
        public float BandWidthH
        {
            get
            {
                float Result;
                Result = fBandwidthH;
                return Result;
            }
        }

        /// <summary>Return the lower bandwidth frequency of the signal.</summary>
        [Browsable(false)]
        public float BandWidthL
        {
            get
            {
                float Result;
                Result = FBandWidthL;
                return Result;
            }
            set
            {
                SetBandWidthL(value);
            }
        }

        /// <summary>Define the source data of the signal.</summary>
        public TVec Data
        {
            get
            {
                TVec Result;
                Result = FData;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetData(value);
            }
        }

        public bool stored_Data()
        {
            bool Result;
            Result = AllowStreaming();
            return Result;
        }

        /// <summary>Marks allow to store distinct information about the signal's samples.</summary>
        [Browsable(false)]
        public TMarkList Marks {
			get {
				TMarkList Result;
				Result = FMarks;
				return Result;
			}
        }

        /// <summary>maximum x value of the signal.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MaxX
        {
            get
            {
                float Result;
                Result = fMaxX;
                return Result;
            }
            set
            {
                fMaxX = value;
            }
        }

        /// <summary>minimum x value of the signal.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MinX
        {
            get
            {
                float Result;
                Result = FMinX;
                return Result;
            }
            set
            {
                FMinX = value;
            }
        }

        /// <summary>Defines the sampling frequency of the signal.</summary>
        [Category("Description"), RefreshProperties(RefreshProperties.Repaint), DefaultValue((double)1), Browsable(true), Description("Defines the sampling frequency of the signal.")]
        public float SamplingFrequency
        {
            get
            {
                float Result;
                Result = FSamplingFrequency;
                return Result;
            }
            set
            {
                SetSamplingFrequency(value);
            }
        }

        [Browsable(false)]
        public float SamplingTime
        {
            get
            {
                float Result;
                Result = FSamplingTime;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetSamplingTime(value);
            }
        }

        public bool stored_SamplingTime()
        {
            bool Result;
            Result = AllowStreaming();
            return Result;
        }

        /// <summary>Horizontal resolution of the signal.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float HzRes
        {
            get
            {
                float Result;
                Result = fHzRes;
                return Result;
            }
            set
            {
                SetHzRes(value);
            }
        }

        /// <summary>Set the number of channels multiplexed in the data property.</summary>
        [Category("Description"), DefaultValue(1), Browsable(true), Description("set the number of channels multiplexed in the data property.")]
        public int ChannelCount
        {
            get
            {
                int Result;
                Result = GetChannelCount();
                return Result;
            }
            set
            {
                SetChannelCount(value);
            }
        }

        /// <summary>
        /// Must run before Crest or Peak, which read MinAmplt and MaxAmplt without calling it.
        /// </summary>
        public void MinMax()
        {
            if (Data.Complex)
            {
                // For complex data the range is the absolute values of the elements returned by
                // Maxc and Minc.
                TCplx Max = ((TDenseMtxVec)Data).Maxc();
                TCplx Min = ((TDenseMtxVec)Data).Minc();
                FMinAmplt = Math387.CAbs(Min);
                FMaxAmplt = Math387.CAbs(Max);
            }
            else
            {
                ((TDenseMtxVec)Data).MaxMin(out FMaxAmplt, out FMinAmplt);
            }
        }

        /// <summary>
        /// Real data uses mean and standard deviation about that mean, plus the peak from the
        /// stored amplitude range.
        /// </summary>
        public float Crest()
        {
            float Result;
            TVec TmpData = null;
            float Mean = default(float);
            if (!Complex)
            {
                Mean = Data.Mean();
                Result = SignalUtils.Crest(Data.StdDev(Mean), SignalUtils.Peak(MaxAmplt, MinAmplt, Mean));
            }
            else
            {
                // Complex data first builds a magnitude vector in a temporary; finally returns it
                // even when the computation throws.
                MtxVec.CreateIt(out TmpData);
                try
                {
                    TmpData.Mag(Data);
                    Mean = TmpData.Mean();
                    Result = SignalUtils.Crest(TmpData.StdDev(Mean), SignalUtils.Peak(MaxAmplt, MinAmplt, Mean));
                }
                finally
                {
                    MtxVec.FreeIt(ref TmpData);
                }
            }
            return Result;
        }

        public float Peak()
        {
            float Result;
            // Uses the complex mean for real and complex data alike, with the stored amplitudes
            // passed as complex numbers with zero imaginary part.
            TCplx Mean = Data.Meanc();
            Result = SignalUtils.Peak(Math387.Cplx(MaxAmplt, 0.0F), Math387.Cplx(MinAmplt, 0.0F), Mean);
            return Result;
        }

        /// <summary>
        /// Copies shape and timing but not samples or channel count. Complex and Length come first
        /// so the final frequency conversion uses the new length.
        /// </summary>
        public void Size(TSignal Src)
        {
            Complex = Src.Complex;
            Length = Src.Length;
            SamplingFrequency = Src.SamplingFrequency;
        }

        public virtual void MarksToStrings(TStrings Dst, [Optional, DefaultParameterValue("")] string TimeFormat, [Optional, DefaultParameterValue("")] string AmplitudeFormat, [Optional, DefaultParameterValue("Time [s]")] string XTitle, [Optional, DefaultParameterValue("Amplitude")] string YTitle)
        {
            int i;
            int upto;
            // The header text is always built but added only when at least one title is non-empty.
            string s = SignalUtils.AlignString(XTitle, SignalTools.SignalTextColumnWidth, TStringAlign.saLeft) + YTitle;
            if (!string.IsNullOrEmpty(XTitle) || !string.IsNullOrEmpty(YTitle))
            {
                Dst.Add(s);
            }
            upto = Marks.Count - 1;
            for (i = 0; i <= upto; i++)
            {
                // Each mark becomes one row: its time left-aligned in a SignalTextColumnWidth-wide
                // column, followed by its amplitude.
                s = SignalUtils.AlignString(Math387.FormatSample(TimeFormat, Marks[i].Time), SignalTools.SignalTextColumnWidth, TStringAlign.saLeft);
                Dst.Add(s + Math387.FormatSample(AmplitudeFormat, Marks[i].Amplt));
            }
        }

        public virtual void ValuesToStrings(TStrings Dst, [Optional, DefaultParameterValue("")] string TimeFormat, [Optional, DefaultParameterValue("")] string AmplitudeFormat, [Optional, DefaultParameterValue("Time [s]")] string XTitle, [Optional, DefaultParameterValue("Amplitude")] string YTitle)
        {
            int i;
            int upto;
            string s = SignalUtils.AlignString(XTitle, SignalTools.SignalTextColumnWidth, TStringAlign.saLeft) + YTitle;
            if (!string.IsNullOrEmpty(XTitle) || !string.IsNullOrEmpty(YTitle))
            {
                Dst.Add(s);
            }
            upto = Data.Length - 1;
            for (i = 0; i <= upto; i++)
            {
                // Row times are index times Dt, so with Dt 0.001 row 3 shows 0.003; every element
                // of Data is listed regardless of ChannelCount.
                s = SignalUtils.AlignString(Math387.FormatSample(TimeFormat, (float)((double)i * Dt)), SignalTools.SignalTextColumnWidth, TStringAlign.saLeft);
                Dst.Add(s + Math387.FormatSample(AmplitudeFormat, get_Values(i)));
            }
        }

        public void Copy(TSignal Src)
        {
            // Copying may resize Data and run UpdateSetLength with the old frequency; the
            // following assignment then applies the source frequency.
            Data.Copy(Src.Data);
            SamplingFrequency = Src.SamplingFrequency;
        }

        public virtual void Append([System.Runtime.InteropServices.InAttribute()] float Sample)
        {
            // Grows the vector by one on every call, then writes the new last element.
            Data.Resize(Data.Length + 1, false);
            Data.Values[Data.Length - 1] = Sample;
        }

        public override void Destroy()
        {
            // The Disposed_ guard makes a second call do nothing; the vector and marks are freed
            // before the base class is torn down.
            if (!Disposed_)
            {
                TObjectHelper.Free(FData);
                FMarks.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>Space between intervals of sampling time.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float Dt
        {
            get
            {
                float Result;
                Result = fDt;
                return Result;
            }
            set
            {
                SetDt(value);
            }
        }

        public TSignal()
            : this(default(System.ComponentModel.Component))
        {
            this.Site = null;
        }

        public TSignal(IContainer Container)
            : this()
        {
            // Registers with the container only after construction is complete.
            Container.Add(this);
        }

        public TSignal(Component AOwner)
            : base(AOwner)
        {
            FBandWidthL = 0.0F;
            FLength = 0;
            FMarks = new TMarkList();
            FMarks.SortType = TSortType.srtTime;
            FComplexPart = false;
            fHzRes = 0.0F;
            FChannelCount = 1;
            FSamplingFrequency = 0.0F;
            FSamplingTime = 0.0F;
            MinX = 0.0F;
            MaxX = 0.0F;
            // The vector and its handler exist before the two property assignments below, so their
            // recomputations see live data.
            FData = new TVec();
            FData.OnSetSize = new TMtxNotifyEvent(UpdateSetLength);
            // With an empty vector this only stores 1 Hz. If assigning Length 128 then raises
            // OnSetSize, UpdateSetLength gives SamplingTime 128, Dt 1, bandwidth 0.5 and HzRes
            // 1/128.
            SamplingFrequency = 1.0F;
            Length = 128;
        }

        static TSignal()
        {
            // Forces the SignalTools static constructor to run before TSignal is used, so its
            // static values such as SignalTextColumnWidth are initialized.
            RuntimeHelpers.RunClassConstructor(typeof(SignalTools).TypeHandle);
        }
    }

    [TUnitNameAttribute("Zalveria.Signal.Single.SignalTools")]
    public partial class TSpectrumItem : TSignalConnectItem
    {
        internal TSpectrum GetInput()
        {
            TSpectrum Result;
            // The cast yields null when the stored input is not a TSpectrum.
            Result = FInput as TSpectrum;
            return Result;
        }

        internal void SetInput([System.Runtime.InteropServices.InAttribute()] TSpectrum Value)
        {
            base.SetInput(Value);
        }

        [Browsable(true), Bindable(true)]
        public TSpectrum Input {
			get {
				TSpectrum Result;
				Result = GetInput();
				return Result;
			}
			set {
				SetInput(value);
			}
        }

        public TSpectrumItem(object Collection)
            : base(Collection)
        {
            // Only a TSpectrumCollection is accepted; anything else, including null, throws.
            if (Collection == null || !(Collection is TSpectrumCollection))
            {
                throw new Exception("Collection = nil!");
            }
            // The collection's handler is read once here, so later changes to the collection's
            // handler do not reach this item.
            FOnInputUpdated = (Collection as TSpectrumCollection).get_OnInputUpdated();
        }

        /// <summary>
        /// Passes a null collection, so the check above and the handler copy are skipped.
        /// </summary>
        public TSpectrumItem()
            : base(null)
        {
        }

        static TSpectrumItem()
        {
            RuntimeHelpers.RunClassConstructor(typeof(SignalTools).TypeHandle);
        }
    }
}
