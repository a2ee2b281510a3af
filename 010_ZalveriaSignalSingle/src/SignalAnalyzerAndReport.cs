/*
 * Turns up to two input signals into one analyzed output, and describes it in a text report. On
 * each update, InternalUpdate calls DoIntegrate, which copies the first two inputs into TempData.
 * Along the way it can remove the mean, integrate or differentiate with state kept across calls,
 * and rotate. The selected transform then writes channel 0, or both channels for
 * cross-correlation, into Data, which is scaled and passed to MinMax. The window is cached in
 * WindowData and rebuilt through the Window setter whenever its type, length or complex flag no
 * longer matches the input. TSignalReport reads the analyzer's settings and Data and writes lines
 * into a TStrings.
 */
namespace Zalveria.Signal.Single {
    using Zalveria.Math.Single;
    using Zalveria.Math.Single.Units;
    using Zalveria.Signal.Single.Units;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [DesignerCategory("Component")]
    [ToolboxBitmap(typeof(TSignalAnalyzer), "TSignalAnalyzer.bmp")]
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [DesignerAttribute("Zalveria.Signal.SignalAnalyzerEditor,Zalveria")]
    public partial class TSignalAnalyzer : TSignal {
        
        /// <summary>
        /// Tells SetWindow whether WindowData still holds the window for FWindow. It is cleared
        /// while no input is attached, and it is dropped when the input's length or complex flag
        /// stops matching WindowData.
        /// </summary>
        internal bool fWindowInitialized;
        
        /// <summary>
        /// Multiplier applied to Data at the end of every InternalUpdate, after the transform. A
        /// value of 1 leaves the output unchanged and also keeps the scale-factor line out of the
        /// report.
        /// </summary>
        internal float FScaleFactor;
        
        internal TSignalWindowType FWindow;
        
        /// <summary>
        /// Stored clamped to 13..300 by SetSidelobeAtt. Only the Kaiser and Chebyshev windows read
        /// it, and the report prints it in dB.
        /// </summary>
        internal float FSidelobeAtt;
        
        /// <summary>
        /// Cached window samples, sized like the first input's data and multiplied into Data by
        /// ApplyWindow.
        /// </summary>
        internal TVec WindowData;
        
        internal TTimeTransform FTransform;
        
        internal TAutoCorrType FAutoCorrType;
        
        /// <summary>
        /// Kept at 2 or more by SetCorrTaps, AutoCorr and CrossCorr. It is the tap count for
        /// auto-correlation and the first count for cross-correlation.
        /// </summary>
        internal int FCorrTaps1;
        
        /// <summary>
        /// Kept between 0 and FCorrTaps1 - 1 when it is set while two inputs are attached.
        /// </summary>
        internal int FCorrTaps2;
        
        internal TIntegration FIntegration;
        
        internal bool FRemoveDC;
        
        internal float FTraceInterval;
        
        internal float FExpWindow;
        
        /// <summary>
        /// Sample count passed to Rotate on each preprocessed channel, after integration or
        /// differentiation.
        /// </summary>
        internal int FRotation;
        
        internal TSignalReport FReport;
        
        /// <summary>
        /// Holds the preprocessed copy of each of the first two inputs. DoIntegrate fills it, and
        /// every transform reads from it rather than from the inputs directly.
        /// </summary>
        internal TVecList TempData;
        
        /// <summary>
        /// Integrator state indexed 2*channel + stage: slots 0 and 1 serve the first input's first
        /// and second integration, and slots 2 and 3 the second input's. It persists between
        /// updates, so consecutive blocks integrate as one stream until ResetIntegrator.
        /// </summary>
        internal TIntegrateState[] IntgState = new TIntegrateState[4];
        
        /// <summary>
        /// Uses the same 2*channel + stage layout for the differentiators, held apart from the
        /// integrator states.
        /// </summary>
        internal TDiffState[] DiffState = new TDiffState[4];
        
        internal void SetScaleFactor([In] float Value) {
            FScaleFactor = Value;
        }
        
        internal void SetWindow([In] TSignalWindowType Value) {
            // Without an input there is no length to size the window to. Only the type is stored
            // and the cache is marked stale; a later call made with an input attached builds it.
            if ((Input == null)) {
                fWindowInitialized = false;
                FWindow = Value;
                return;
            }
            // A cached window stays valid only if it was built and its length and complex flag
            // still match the input. Otherwise the block below rebuilds it even when the type is
            // unchanged.
            fWindowInitialized = (fWindowInitialized 
                        && ((Input.Length == WindowData.Length) 
                        && (Input.Complex == WindowData.Complex)));
            if (((FWindow != Value) 
                        || !fWindowInitialized)) {
                FWindow = Value;
                // The buffer is sized like the first input's data and filled with ones before a
                // window routine shapes it. A type the switch does not list, such as the
                // rectangular default, therefore leaves a window of all ones.
                WindowData.Size(Inputs[0].Input.Data);
                WindowData.SetVal(1f);
                // Switches on the Window property, which already returns the new value stored just
                // above.
                switch (Window) {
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
                        SignalUtils.Blackman(WindowData, ((float)(-0.16f)), TSignalWindowMode.wmPeriodic);
                        break;
                    case TSignalWindowType.wtBlackmanHarris:
                        SignalUtils.BlackmanHarris(WindowData, TSignalWindowMode.wmPeriodic);
                        break;
                    case TSignalWindowType.wtBlackmanExact:
                        SignalUtils.BlackmanExact(WindowData, TSignalWindowMode.wmPeriodic);
                        break;
                    case TSignalWindowType.wtCosineTappered:
                        SignalUtils.CosineTappered(WindowData, 20f, 0, -1);
                        break;
                    case TSignalWindowType.wtKaiser:
                        // Kaiser receives a beta derived from FSidelobeAtt, while Chebyshev below
                        // takes the attenuation directly.
                        SignalUtils.Kaiser(WindowData, SignalUtils.KaiserBetaWindowAtt(FSidelobeAtt));
                        break;
                    case TSignalWindowType.wtExponent:
                        SignalUtils.ExponentWindow(WindowData, FExpWindow, 0, -1);
                        break;
                    case TSignalWindowType.wtChebyshev:
                        SignalUtils.Chebyshev(WindowData, FSidelobeAtt, 0, -1);
                        break;
                }
                fWindowInitialized = true;
            }
        }
        
        internal void SetSidelobeAtt([In] float Value) {
            // An unchanged value skips both the clamping and the window rebuild.
            if ((Value != FSidelobeAtt)) {
                // Values above 300 are stored as 300 and values below 13 as 13, so 500 gives 300,
                // 5 gives 13 and 40 is kept.
                if ((Value 
                            <= 300)) {
                    FSidelobeAtt = Value;
                }
                else {
                    FSidelobeAtt = 300;
                }
                if ((Value 
                            < 13)) {
                    FSidelobeAtt = 13;
                }
                // Only the Kaiser and Chebyshev windows depend on the attenuation, so only they
                // are rebuilt here, and only when a first input exists to size the buffer from.
                if (((Inputs.Count > 0) 
                            && (Inputs[0].Input != null))) {
                    switch (Window) {
                        case TSignalWindowType.wtKaiser:
                            WindowData.Size(Inputs[0].Input.Data);
                            WindowData.SetVal(1f);
                            SignalUtils.Kaiser(WindowData, SignalUtils.KaiserBetaWindowAtt(FSidelobeAtt));
                            break;
                        case TSignalWindowType.wtChebyshev:
                            WindowData.Size(Inputs[0].Input.Data);
                            WindowData.SetVal(1f);
                            SignalUtils.Chebyshev(WindowData, FSidelobeAtt, 0, -1);
                            break;
                    }
                }
            }
        }
        
        internal void SetTransform([In] TTimeTransform Value) {
            FTransform = Value;
        }
        
        internal void SetCorrTaps([In] int Value) {
            // The count is floored at 2, so 1 becomes 2. CorrTaps2 is then pulled below it through
            // its setter, which does this only when two inputs are attached: with CorrTaps1 = 2, a
            // CorrTaps2 of 5 becomes 1.
            FCorrTaps1 = Value;
            if ((CorrTaps1 < 2)) {
                FCorrTaps1 = 2;
            }
            if ((CorrTaps2 >= CorrTaps1)) {
                CorrTaps2 = (CorrTaps1 - 1);
            }
        }
        
        internal void SetAutoCorrType([In] TAutoCorrType Value) {
            FAutoCorrType = Value;
        }
        
        internal void SetCorrTaps2([In] int Value) {
            // Assignments are ignored unless exactly two inputs are attached.
            if ((Inputs.Count == 2)) {
                FCorrTaps2 = Value;
                if ((CorrTaps2 < 0)) {
                    FCorrTaps2 = 0;
                }
                // A value at or above CorrTaps1 is reassigned once through the property. With
                // CorrTaps1 = 100, the value 150 is stored briefly and then replaced by 99, and
                // the nested call stops because 99 is already in range.
                if ((CorrTaps2 >= CorrTaps1)) {
                    CorrTaps2 = (CorrTaps1 - 1);
                }
            }
        }
        
        internal void SetIntegration([In] TIntegration Value) {
            FIntegration = Value;
        }
        
        /// <summary>
        /// Puts every integrator and differentiator stage back to the zero state, so the next block
        /// starts a new stream.
        /// </summary>
        public void ResetIntegrator() {
            for (int i = 0; (i < IntgState.Length); i++) {
                IntgState[i] = new TIntegrateState();
            }
            for (int i = 0; (i < DiffState.Length); i++) {
                DiffState[i] = new TDiffState();
            }
        }
        
        /// <summary>
        /// TempData.Count is set to the smaller of the input count and 2, so three inputs give
        /// channels 0 and 1, and one input gives channel 0 only. Each channel is copied to a
        /// scratch vector, optionally mean-removed, integrated or differentiated once or twice,
        /// then rotated.
        /// </summary>
        internal void DoIntegrate() {
            int i;
            TVec tmp;
            // The scratch vector comes from CreateIt and is returned by FreeIt in the finally
            // block, so it is released even if a signal routine throws.
            Zalveria.Math.Single.Units.MtxVec.CreateIt(out tmp);
            try {
                TempData.Count = Math387.Min(Inputs.Count, 2);
                for (i = 0; (i <= Math387.Min((Inputs.Count - 1), 1)); i++) {
                    tmp.Copy(Inputs[i].Input.Data);
                    // Removing the mean before integrating stops a constant offset from turning
                    // into a ramp in the integrated output.
                    if (RemoveDC) {
                        SignalUtils.RemoveDC(tmp);
                    }
                    switch (Integration) {
                        case TIntegration.inNone:
                            TempData[i].Copy(tmp);
                            break;
                        case TIntegration.inOnce:
                            SignalUtils.Integrate(tmp, TempData[i], ref IntgState[(2 * i)], Dt);
                            if (RemoveDC) {
                                SignalUtils.RemoveDC(TempData[i]);
                            }
                            break;
                        case TIntegration.inTwice:
                            // Integrating twice alternates between tmp and TempData[i]. The first
                            // pass uses slot 2*i and the second uses slot 2*i+1, and the final
                            // result is copied back from tmp.
                            SignalUtils.Integrate(tmp, TempData[i], ref IntgState[(2 * i)], Dt);
                            if (RemoveDC) {
                                SignalUtils.RemoveDC(TempData[i]);
                            }
                            SignalUtils.Integrate(TempData[i], tmp, ref IntgState[((2 * i) 
                                                + 1)], Dt);
                            if (RemoveDC) {
                                SignalUtils.RemoveDC(tmp);
                            }
                            TempData[i].Copy(tmp);
                            break;
                        case TIntegration.diffOnce:
                            SignalUtils.Differentiate(tmp, TempData[i], ref DiffState[(2 * i)], Dt);
                            break;
                        case TIntegration.diffTwice:
                            // Differentiating twice alternates between the vectors the same way
                            // with its own two slots, but it does no mean removal between the
                            // passes.
                            SignalUtils.Differentiate(tmp, TempData[i], ref DiffState[(2 * i)], Dt);
                            SignalUtils.Differentiate(TempData[i], tmp, ref DiffState[((2 * i) 
                                                + 1)], Dt);
                            TempData[i].Copy(tmp);
                            break;
                    }
                    // Rotation runs after every mode, including inNone, so it shifts the processed
                    // channel rather than the raw input.
                    TempData[i].Rotate(FRotation);
                }
            }
            finally {
                Zalveria.Math.Single.Units.MtxVec.FreeIt(ref tmp);
            }
        }
        
        internal void SetRemoveDC([In] bool Value) {
            FRemoveDC = Value;
        }
        
        internal void AutoCorr() {
            // Auto-correlation reads channel 0 only. The floor of 2 is written back to the field,
            // so it persists after this call.
            if ((CorrTaps1 < 2)) {
                FCorrTaps1 = 2;
            }
            switch (AutoCorrType) {
                case TAutoCorrType.ctNormal:
                    Data.AutoCorrNormal(TempData[0], FCorrTaps1);
                    break;
                case TAutoCorrType.ctBiased:
                    Data.AutoCorrBiased(TempData[0], FCorrTaps1);
                    break;
                case TAutoCorrType.ctUnbiased:
                    Data.AutoCorrUnBiased(TempData[0], FCorrTaps1);
                    break;
            }
        }
        
        internal void CrossCorr() {
            // With fewer than two preprocessed channels, the output is FCorrTaps1 zeros instead of
            // a correlation.
            if ((TempData.Count < 2)) {
                Data.Size(FCorrTaps1);
                Data.SetZero();
            }
            else {
                if ((FCorrTaps1 < 2)) {
                    FCorrTaps1 = 2;
                }
                if ((FCorrTaps2 < 0)) {
                    FCorrTaps2 = 0;
                }
                Data.CrossCorr(TempData[0], TempData[1], FCorrTaps1, FCorrTaps2);
            }
        }
        
        internal void SetExpWindow([In] float Value) {
            FExpWindow = Value;
        }
        
        internal void SetRotation([In] int Value) {
            FRotation = Value;
        }
        
        /// <summary>
        /// Assignments are discarded, so Report keeps the object created in the constructor.
        /// </summary>
        internal void SetReport([In] TSignalReport Value) {
        }
        
        public TSignalAnalyzer(Component AOwner) : 
                base(AOwner) {
            // SidelobeAtt, ScaleFactor and RemoveDC go through their setters, so the 13..300 clamp
            // applies to 40. The tap count, integration mode, trace interval and exponential
            // window are written to fields directly.
            UsesInputs = true;
            WindowData = new TVec();
            FReport = new TSignalReport(this);
            TempData = new TVecList();
            MultiChannel = true;
            ScaleFactor = 1f;
            FCorrTaps1 = 100;
            RemoveDC = false;
            SidelobeAtt = 40f;
            FIntegration = TIntegration.inNone;
            FTraceInterval = 10f;
            FExpWindow = 0.01f;
            // This runs last, so every state slot is filled before DoIntegrate first passes one by
            // reference.
            ResetIntegrator();
        }
        
        public override void Destroy() {
            // Disposed_ makes repeated calls no-ops. The temporary list, window buffer and report
            // are freed once, before the base teardown.
            if (!Disposed_) {
                TempData.Free();
                TObjectHelper.Free(WindowData);
                TObjectHelper.Free(FReport);
                base.Destroy();
                Disposed_ = true;
            }
        }
        
        public override string EditorClass() {
            // Names the editor form for this component as a string.
            return "TTimeAnaForm";
        }
        
        public TSignalAnalyzer() : 
                this(((Component)(null))) {
            this.Site = null;
        }
        
        public TSignalAnalyzer(System.ComponentModel.IContainer Container) : 
                this() {
            Container.Add(this);
        }
        
        [Description("Select the auto-correlation type.")]
        [DefaultValue(TAutoCorrType.ctNormal)]
        [Category("Behavior")]
        [Browsable(true)]
        public TAutoCorrType AutoCorrType {
            get {
                return FAutoCorrType;
            }
            [param: In()]
            set {
                SetAutoCorrType(value);
            }
        }
        
        [Category("Behavior")]
        [Description("Select number of taps for auto-correlation and cross-correlation.")]
        [Browsable(true)]
        [DefaultValue(100)]
        public int CorrTaps1 {
            get {
                return FCorrTaps1;
            }
            [param: In()]
            set {
                SetCorrTaps(value);
            }
        }
        
        /// <summary>
        /// Assignments made before two inputs are attached are dropped by SetCorrTaps2.
        /// </summary>
        [Description("Select number of taps for cross-correlation.")]
        [Browsable(true)]
        [DefaultValue(0)]
        [Category("Behavior")]
        public int CorrTaps2 {
            get {
                return FCorrTaps2;
            }
            [param: In()]
            set {
                SetCorrTaps2(value);
            }
        }
        
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Defines sidelobe attenuation for the Kaiser and Cheybshev window.")]
        [DefaultValue(40d)]
        public float SidelobeAtt {
            get {
                return FSidelobeAtt;
            }
            [param: In()]
            set {
                SetSidelobeAtt(value);
            }
        }
        
        [DefaultValue(1d)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("The signal will be scaled with the ScaleFactor.")]
        public float ScaleFactor {
            get {
                return FScaleFactor;
            }
            [param: In()]
            set {
                SetScaleFactor(value);
            }
        }
        
        [DefaultValue(TSignalWindowType.wtRectangular)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Defines the window to applied to the signal used for spectral analysis.")]
        public TSignalWindowType Window {
            get {
                return FWindow;
            }
            [param: In()]
            set {
                SetWindow(value);
            }
        }
        
        [DefaultValue(TTimeTransform.ttWindow)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Selects the type of the transform to apply to the signal.")]
        public TTimeTransform Transform {
            get {
                return FTransform;
            }
            [param: In()]
            set {
                SetTransform(value);
            }
        }
        
        [DefaultValue(TIntegration.inNone)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Specifies, if the signal should be integrated or differentiated.")]
        public TIntegration Integration {
            get {
                return FIntegration;
            }
            [param: In()]
            set {
                SetIntegration(value);
            }
        }
        
        [Category("Behavior")]
        [Browsable(true)]
        [Description("If True, subtract the average value from the signal. This is not usuable for streaming.")]
        [DefaultValue(false)]
        public bool RemoveDC {
            get {
                return FRemoveDC;
            }
            [param: In()]
            set {
                SetRemoveDC(value);
            }
        }
        
        [Description("Final value of the exponential window. Applicable if window used is exponential.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(0.01)]
        public float ExpWindow {
            get {
                return FExpWindow;
            }
            [param: In()]
            set {
                SetExpWindow(value);
            }
        }
        
        [DefaultValue(0)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Defines the rotation in number of samples within the  current buffer.")]
        public int Rotation {
            get {
                return FRotation;
            }
            [param: In()]
            set {
                SetRotation(value);
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Generates a report/description of the signal.")]
        public new TSignalReport Report {
            get {
                return FReport;
            }
            [param: In()]
            set {
                SetReport(value);
            }
        }
        
        /// <summary>
        /// These explicit accessors forward to the base Inputs property and its storage check
        /// unchanged.
        /// </summary>
        public TSignalCollection get_Inputs() {
            return base.Inputs;
        }
        
        public void set_Inputs([In] TSignalCollection Value) {
            base.Inputs = Value;
        }
        
        public bool stored_Inputs() {
            return base.stored_Inputs();
        }
        
        protected override TPipeState InternalUpdate() {
            // DoIntegrate always runs first, because every transform reads TempData rather than
            // the inputs. Every transform except cross-correlation uses channel 0 only.
            this.DoIntegrate();
            switch (Transform) {
                case TTimeTransform.ttWindow:
                    // Windowing copies channel 0 into Data before multiplying, so the window
                    // shapes the processed signal, not the raw input.
                    Data.Copy(TempData[0]);
                    ApplyWindow();
                    break;
                case TTimeTransform.ttAutoCorr:
                    AutoCorr();
                    break;
                case TTimeTransform.ttCrossCorr:
                    CrossCorr();
                    break;
                case TTimeTransform.ttDct:
                    Data.DCT(TempData[0]);
                    break;
                case TTimeTransform.ttInverseDct:
                    Data.IDCT(TempData[0]);
                    break;
                case TTimeTransform.ttRealCepstrum:
                    SignalUtils.RealCepstrum(TempData[0], Data, true, TSignalWindowType.wtHanning, false);
                    // The sampling frequency is overwritten with 2. After a cepstrum transform the
                    // report therefore lists 2 Hz as the sampling frequency and 1 Hz as the
                    // bandwidth.
                    SamplingFrequency = 2f;
                    break;
                case TTimeTransform.ttCplxCepstrum:
                    SignalUtils.CplxCepstrum(TempData[0], Data, 16);
                    SamplingFrequency = 2f;
                    break;
            }
            // Scaling comes after the transform and before MinMax, so MinMax sees the scaled
            // output.
            Data.Scale(ScaleFactor);
            MinMax();
            // Every transform path returns pipeOK.
            return TPipeState.pipeOK;
        }
        
        /// <summary>
        /// Converts the time to a sample index by rounding Pos/Dt, searches Data from there, and
        /// writes the found index back as time. With Dt = 0.001 and Pos = 0.0123 the start index is
        /// 12, and a result of 15 gives Pos = 0.015. Math.Round rounds halves to even, so 12.5
        /// starts at 12.
        /// </summary>
        public void NearestMinimum(ref float Pos) {
            int p;
            p = ((int)(System.Math.Round((Pos / Dt))));
            SignalUtils.NearestMinimum(Data, ref p);
            Pos = ((float)(p * ((double)Dt)));
        }
        
        /// <summary>
        /// Uses the same time-to-index round trip as NearestMinimum, but searches for a maximum.
        /// </summary>
        public void NearestMaximum(ref float Pos) {
            int p;
            p = ((int)(System.Math.Round((Pos / Dt))));
            SignalUtils.NearestMaximum(Data, ref p);
            Pos = ((float)(p * ((double)Dt)));
        }
        
        /// <summary>
        /// Unlike the two searches above, Pos is passed through in time units with no conversion to
        /// a sample index. y is filled by the same call.
        /// </summary>
        public void ZeroCrossing(ref float Pos, out float y) {
            SignalUtils.NearestZeroCrossing(Data, ref Pos, out y, true);
        }
        
        public void ApplyWindow() {
            // Reassigning Window refreshes the cached window when the input length or type changed
            // since it was built, also one set before the input was attached. An empty window
            // buffer skips windowing entirely.
            Window = FWindow;
            if ((WindowData.Length != 0)) {
                // Multiplies the first WindowData.Length samples of Data, starting at offset 0 in
                // both vectors.
                Data.Mul(WindowData, 0, 0, WindowData.Length);
            }
        }
        
        /// <summary>
        /// Only the base class's Assign runs; none of the analyzer's own settings are copied here.
        /// </summary>
        public override void Assign(MarshalByRefObject Source) {
            base.Assign(Source);
        }
    }
    
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    public partial class TSignalReport : MarshalByRefObject, IDisposable {
        
        /// <summary>
        /// The owning analyzer, whose settings, Data, marks and values CreateReport reads.
        /// </summary>
        internal TSignalAnalyzer Signal;
        
        /// <summary>
        /// Format string passed to MarksToStrings and ValuesToStrings for the time column.
        /// </summary>
        internal string FTimeFormat;
        
        /// <summary>
        /// Format string passed to the same two calls for the amplitude column.
        /// </summary>
        internal string FAmplitudeFormat;
        
        /// <summary>
        /// Flags that choose which sections and statistics are written. The report owns this object
        /// and frees it in Dispose.
        /// </summary>
        internal TSignalReportSet FReportItems;
        
        protected internal bool Disposed_;
        
        internal void SetReportItems([In] TSignalReportSet Value) {
            FReportItems = Value;
        }
        
        internal void SetAmplitudeFormat([In] string Value) {
            FAmplitudeFormat = Value;
        }
        
        internal void SetTimeFormat([In] string Value) {
            FTimeFormat = Value;
        }
        
        /// <summary>
        /// Appends to Strings without clearing it, in a fixed order: date/time, general info,
        /// processing settings, transform details, statistics, marked values, then signal values.
        /// Each optional section is gated by ReportItems and ends with a blank line.
        /// </summary>
        public void CreateReport(TStrings Strings) {
            float mean;
            float stddev;
            float min;
            float max;
            if (ReportItems.DateTime) {
                Strings.Add(("Date/time: " 
                                + System.DateTime.Now.ToString()));
                Strings.Add("");
            }
            if (ReportItems.GeneralInfo) {
                Strings.Add("General info:");
                Strings.Add("");
                Strings.Add(("Sampling frequency: " 
                                + (Math387.SampleToStr(Signal.SamplingFrequency) + " [Hz]")));
                // Bandwidth is half the sampling frequency, so 1000 Hz is reported as 500 Hz.
                Strings.Add(("Bandwidth: " 
                                + (Math387.SampleToStr(((float)((Signal.SamplingFrequency / 2)))) + " [Hz]")));
                // The sample count and signal length are skipped when no input is attached.
                if ((Signal.Input != null)) {
                    Strings.Add(("Samples analyzed: " 
                                    + Math387.IntToStr(Signal.Input.Length)));
                    Strings.Add(("Signal length: " 
                                    + (Math387.SampleToStr(Signal.Input.SamplingTime) + " [s]")));
                }
                Strings.Add("");
            }
            // Processing settings appear only when they differ from the neutral setting: a scale
            // factor other than 1, a nonzero integration value, mean removal on, or a nonzero
            // rotation.
            if ((Signal.ScaleFactor != 1)) {
                Strings.Add(("Scale factor: " 
                                + Math387.SampleToStr(Signal.ScaleFactor)));
            }
            if ((Signal.Integration != 0)) {
                Strings.Add(("Integration/differentiation: " 
                                + SignalAnalysis.IntegrationToString(Signal.Integration)));
            }
            if (Signal.RemoveDC) {
                Strings.Add("Mean subtracted");
            }
            if ((Signal.Rotation != 0)) {
                Strings.Add(("Signal rotated by " 
                                + (Math387.IntToStr(Signal.Rotation) + " samples.")));
            }
            // Details depend on the transform. Windowing adds the window name, plus the
            // attenuation for Kaiser or Chebyshev; auto-correlation adds its type and taps;
            // cross-correlation adds both tap counts. Other transforms print only their name.
            Strings.Add(("Transform: " 
                            + SignalAnalysis.TimeTransformToStr(Signal.Transform)));
            if ((Signal.Transform == TTimeTransform.ttWindow)) {
                Strings.Add(("Window: " 
                                + SignalUtils.SignalWindowToString(Signal.Window)));
                if (((Signal.Window == TSignalWindowType.wtKaiser) 
                            || (Signal.Window == TSignalWindowType.wtChebyshev))) {
                    Strings.Add(("Sidelobe attenuation: " 
                                    + (Math387.FormatSample("0.00", Signal.SidelobeAtt) + " [dB]")));
                }
            }
            else if ((Signal.Transform == TTimeTransform.ttAutoCorr)) {
                Strings.Add(("Autocorrelation type: " 
                                + SignalAnalysis.AutoCorrTypeToStr(Signal.AutoCorrType)));
                Strings.Add(("Autocorrelation taps: " + Math387.IntToStr(Signal.CorrTaps1)));
            }
            else if ((Signal.Transform == TTimeTransform.ttCrossCorr)) {
                Strings.Add(("Autocorrelation taps 1: " 
                                + Math387.IntToStr(Signal.CorrTaps1)));
                Strings.Add(("Autocorrelation taps 2: " 
                                + Math387.IntToStr(Signal.CorrTaps2)));
            }
            Strings.Add("");
            if (ReportItems.IncludesStats()) {
                Strings.Add("Statistics:");
                Strings.Add("");
                // Values no selected item needs stay at 0. The standard deviation is computed only
                // for skewness, kurtosis, crest or StdDev, and min and max only for peak, crest or
                // MinMax.
                stddev = 0;
                min = 0;
                max = 0;
                // The mean is computed whenever any statistic is selected, because the standard
                // deviation, peak, skewness and kurtosis calls all take it.
                mean = Signal.Data.Mean();
                if (((ReportItems.Skewness 
                            || ReportItems.Kurtosis) 
                            || (ReportItems.Crest || ReportItems.StdDev))) {
                    stddev = Signal.Data.StdDev(mean);
                }
                if (((ReportItems.Peak || ReportItems.Crest) 
                            || ReportItems.MinMax)) {
                    min = Signal.Data.Min();
                    max = Signal.Data.Max();
                }
                if (ReportItems.Mean) {
                    Strings.Add(("Mean: " + Math387.SampleToStr(mean)));
                }
                if (ReportItems.StdDev) {
                    Strings.Add(("StdDev: " + Math387.SampleToStr(stddev)));
                }
                if (ReportItems.MinMax) {
                    Strings.Add(("Minimum: " + Math387.SampleToStr(min)));
                    Strings.Add(("Maximum: " + Math387.SampleToStr(max)));
                }
                if (ReportItems.RMS) {
                    // RMS is computed from Data on demand, not from the values cached above.
                    Strings.Add(("RMS: " + Math387.SampleToStr(Signal.Data.RMS())));
                }
                if (ReportItems.Peak) {
                    Strings.Add(("Peak: " 
                                    + Math387.SampleToStr(SignalUtils.Peak(max, min, mean))));
                }
                // Crest uses both the standard deviation and the peak. Both are filled when Crest
                // alone is selected, since Crest appears in both conditions above.
                if (ReportItems.Crest) {
                    Strings.Add(("CREST: " 
                                    + Math387.SampleToStr(SignalUtils.Crest(stddev, SignalUtils.Peak(max, min, mean)))));
                }
                if (ReportItems.Skewness) {
                    Strings.Add(("Skewness: " 
                                    + Math387.SampleToStr(Signal.Data.Skewness(mean, stddev))));
                }
                if (ReportItems.Kurtosis) {
                    Strings.Add(("Kurtosis: " 
                                    + Math387.SampleToStr(Signal.Data.Kurtosis(mean, stddev))));
                }
                Strings.Add("");
            }
            // This section needs both its flag and at least one mark.
            if ((ReportItems.MarkedValues && (Signal.Marks.Count > 0))) {
                Strings.Add("Marked values:");
                Strings.Add("");
                Signal.MarksToStrings(Strings, TimeFormat, AmplitudeFormat, "Time [s]", "Amplitude");
                Strings.Add("");
            }
            if (ReportItems.SignalValues) {
                Strings.Add("Signal values:");
                Strings.Add("");
                Signal.ValuesToStrings(Strings, TimeFormat, AmplitudeFormat, "Time [s]", "Amplitude");
                Strings.Add("");
            }
        }
        
        public TSignalReport(TSignalAnalyzer AOwner) {
            // A null owner raises an error here, because CreateReport reads every value through
            // Signal.
            if ((AOwner == null)) {
                Math387.ERaise("AOwner = nil");
            }
            this.Signal = AOwner;
            FReportItems = new TSignalReportSet();
        }
        
        public virtual void Dispose() {
            // Frees the report-item set once, and Disposed_ turns later calls into no-ops. The
            // owning analyzer is not freed.
            if (!Disposed_) {
                TObjectHelper.Free(FReportItems);
                Disposed_ = true;
            }
        }
        
        [Category("Behavior")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("If True, Kurtosis of the signal will be included in the report.")]
        public TSignalReportSet ReportItems {
            get {
                return FReportItems;
            }
            [param: In()]
            set {
                SetReportItems(value);
            }
        }
        
        [Category("Behavior")]
        [Description("Defines the floating point number formating applied to frequency values in the frequency analysis report.")]
        [DefaultValue("")]
        [Browsable(true)]
        public string TimeFormat {
            get {
                return FTimeFormat;
            }
            [param: In()]
            set {
                SetTimeFormat(value);
            }
        }
        
        [Category("Behavior")]
        [Description("Defines the floating point number formating applied to amplitude values in the frequency analysis report.")]
        [DefaultValue("")]
        [Browsable(true)]
        public string AmplitudeFormat {
            get {
                return FAmplitudeFormat;
            }
            [param: In()]
            set {
                SetAmplitudeFormat(value);
            }
        }
    }
}
