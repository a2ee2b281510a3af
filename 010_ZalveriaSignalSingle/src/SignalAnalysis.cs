namespace Zalveria.Signal.Single
{
    using Borland.Delphi;
    using Zalveria.Math.Single;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides a buffer that stores spectra until they are replaced by a spectrum that is added using the
    /// Input property of a TSpectrumAnalyzer component. 
    /// </summary>
    /// <remarks>
    /// TStoredSpectrumAnalyzer Properties<ul type=circle>
    /// <li>
    ///  StoredSpectrumType Property 
    /// </li>
    /// <li>
    ///  StoredLogarithmic Property 
    /// </li>
    /// <li>
    ///  StoredIntegration Property 
    /// </li>
    /// <li>
    ///  Input Property 
    /// </li>
    /// </ul><p>
    /// </p></remarks>
    [ToolboxItem(false)]
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    public partial class TStoredSpectrumAnalyzer : TCustomSpectrumAnalyzer
    {
        /// <summary>
        /// Forces the unit-level class constructor of SignalAnalysis to run before any member of
        /// this type is used, so anything that unit initializes is ready first.
        /// </summary>
        static TStoredSpectrumAnalyzer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
        #region Fields

        /// <summary>
        /// Holds the linear amplitudes produced in InternalUpdate.
        /// </summary>
        internal TVec StoredAmplt;
        internal TVec StoredPhase;
        internal TSpectrumType FStoredSpectrumType;
        internal TIntegration FStoredIntegration;
        internal bool FStoredLogarithmic;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Only the field is stored. Nothing is recomputed until the next InternalUpdate.
        /// </summary>
        internal void SetStoredIntegration([In] TIntegration Value)
        {
            FStoredIntegration = Value;
        }

        /// <summary>
        /// Changing this takes effect on the next InternalUpdate, where it decides whether the
        /// input is converted from the log scale.
        /// </summary>
        internal void SetStoredLogarithmic([In] bool Value)
        {
            FStoredLogarithmic = Value;
        }

        /// <summary>
        /// Only the field is stored. InternalUpdate converts the input from this type back to
        /// amplitudes.
        /// </summary>
        internal void SetStoredSpectrumType([In] TSpectrumType Value)
        {
            FStoredSpectrumType = Value;
        }

        internal TSpectrum GetInput2()
        {
            // The "as" cast yields null when the base input is unset or is not a TSpectrum, so
            // callers of Input must handle null.
            TSpectrum Result = base.GetInput() as TSpectrum;

            #region Result

            return Result;

            #endregion Result
        }

        internal void SetInput2([In] TSpectrum Value)
        {
            // No type check happens here. The value is passed straight to the base connector
            // storage.
            base.SetInput(Value);
        }

        /// <summary>
        /// Performs the processing defined by the stored spectrum
        /// </summary>
        /// <returns></returns>
        protected override TPipeState InternalUpdate()
        {
            TPipeState Result;
            // The input's lines, rate, band and resolution (Complex and the conjugate layout
            // first, because the rate setter and the integration read them).
            Complex = Input.Complex;
            ConjExtend = Input.ConjExtend;
            ConjFlip = Input.ConjFlip;
            Copy(Input);
            // Undo what the input holds, in the reverse order of TSpectrumAnalyzer: its dB are
            // 20·log10 (of the square root for power), so 10^(x/20) gives the linear values.
            if (StoredLogarithmic && StoredSpectrumType != TSpectrumType.spComplex)
            {
                Amplt.Scale(0.05f);
                Amplt.Exp10();
            }
            switch (StoredSpectrumType)
            {
                case TSpectrumType.spRMS:
                    Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2);
                    break;
                case TSpectrumType.spPeakPeak:
                    Amplt.Scale(0.5f);
                    break;
                case TSpectrumType.spPower:
                    if (!StoredLogarithmic)
                    {
                        Amplt.Sqrt();
                    }
                    break;
            }
            switch (StoredIntegration)
            {
                case TIntegration.inOnce:
                case TIntegration.inTwice:
                    // Integrate leaves the 0 Hz line of a band from 0 Hz as it is, so it is kept.
                    float Dc = (Length > 0) ? Amplt.Values[0] : 0;
                    Differentiate();
                    if (StoredIntegration == TIntegration.inTwice) Differentiate();
                    if (Length > 0 && BandWidthL == 0) Amplt.Values[0] = Dc;
                    break;
                case TIntegration.diffOnce:
                    Integrate();
                    break;
                case TIntegration.diffTwice:
                    Integrate();
                    Integrate();
                    break;
            }
            StoredAmplt.Copy(Amplt);
            StoredPhase.Copy(Phase);
            // The analyzer's own spectrum type, integration and dB scale, as TSpectrumAnalyzer
            // gives them. A complex spectrum (real and imaginary parts) is only integrated.
            switch (SpectrumType)
            {
                case TSpectrumType.spPeakPeak:
                    Amplt.Scale(2);
                    break;
                case TSpectrumType.spRMS:
                    Amplt.Scale(Zalveria.Math.Single.Units.Math387.SQRT2DIV2);
                    break;
            }
            IntegrateSpectrum();
            if (SpectrumType == TSpectrumType.spPower && !Logarithmic)
            {
                Amplt.Sqr();
            }
            if (Logarithmic && SpectrumType != TSpectrumType.spComplex)
            {
                LogAmplt(10.0f, (float)LDbSpan, Amplt.Max(), LogType == TLogType.ltRelative);
            }
            MinMax();
            Result = TPipeState.pipeOK;
            return Result;
        }

        /// <summary>
        /// Creates a collection of connectors that provide storage for TSpectrumAnalyzer input spectra.
        /// </summary>
        /// <returns></returns>
        protected override TAnalysisConnectorsCollection CreateInputs()
        {
            // The input connectors are a TSpectrumCollection, so what Input returns is expected to
            // be a TSpectrum.
            TAnalysisConnectorsCollection Result = new TSpectrumCollection(this);

            #region Result

            return Result;

            #endregion Result
        }

        #endregion Methods

        /// <summary>
        /// Creates an instance of TStoredSpectrumAnalyzer class
        /// </summary>
        /// <param name="AOwner"></param>
        /// <remarks>
        /// Call Create at runtime to dynamically create a TStoredSpectrumAnalyzer component.
        /// </remarks>
        public TStoredSpectrumAnalyzer(Component AOwner) :
            base(AOwner)
        {
            // Both vectors are created only in the owner constructor. Destroy frees them.
            StoredAmplt = new TVec();
            StoredPhase = new TVec();
        }

        /// <summary>
        /// Creates an instance of TStoredSpectrumAnalyzer class
        /// </summary>
        public TStoredSpectrumAnalyzer() : this((Component)null)
        {
        }

        /// <summary>
        /// Creates an instance of TStoredSpectrumAnalyzer class and adds it to the specified container
        /// </summary>
        /// <param name="Container"></param>
        public TStoredSpectrumAnalyzer(IContainer Container) : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Destroys an instance of TStoredSpectrumAnalyzer and releases the resources.
        /// </summary>
        /// <remarks>
        /// This method destroys an instance of TStoredSpectrumAnalyzer. This destructor calls the inherited destructor at the end.
        /// </remarks>
        public override void Destroy()
        {
            // Disposed_ makes Destroy idempotent: a second call frees nothing and does not call
            // the base again.
            if (!Disposed_)
            {
                // The stored vectors are released before the inherited Destroy runs, and Disposed_
                // is set only after the base has finished.
                TObjectHelper.Free(StoredAmplt);
                TObjectHelper.Free(StoredPhase);
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Type of the spectrum of the amplitude array.
        /// </summary>
        /// <remarks>
        /// Seta the decribed type for the underlying spectrum of TStoredSpectrumAnalyzer.
        /// Make sure the value of StoredSpectrumType correspondes to StoredLogarithmic. For example if StoredSpectrumType is spAmplt and StoredLogarithmic is true,
        /// then first the logarithmic values will be transformed to linear and then the amplitude will be stored in StoredAmplt.
        /// </remarks>
        [Browsable(true)]
        public TSpectrumType StoredSpectrumType
        {
            get
            {
                return FStoredSpectrumType;
            }
            [param: In]
            set
            {
                SetStoredSpectrumType(value);
            }
        }

        /// <summary>
        /// Determines of the values of the amplitude values are in logarithmic format.
        /// </summary>
        /// <remarks>
        /// When True the values of the underlying spectrum is are in logarithmic scale, otherwise it is in linear scale.
        /// </remarks>
        [Browsable(true)]
        public bool StoredLogarithmic
        {
            get
            {
                return FStoredLogarithmic;
            }
            [param: In]
            set
            {
                SetStoredLogarithmic(value);
            }
        }

        /// <summary>
        /// Integration of the signal in each step of the analysis.
        /// </summary>
        /// <remarks>
        /// Select between Bi-Linear or Exponential integration of spectra over time.
        /// </remarks>
        [Browsable(true)]
        public TIntegration StoredIntegration
        {
            get
            {
                return FStoredIntegration;
            }
            [param: In]
            set
            {
                SetStoredIntegration(value);
            }
        }

        /// <summary>
        /// Points to the TSpectrum provider of TStoredSpectrumAnalyzer.
        /// </summary>
        /// <remarks>
        /// Input points to a TSpectrum component order to accomplish the specified task for TStoredSpectrumAnalyzer.
        /// </remarks>
        [Browsable(true)]
        public TSpectrum Input
        {
            get
            {
                TSpectrum Result;
                Result = GetInput2();
                #region Result

                return Result;

                #endregion Result
            }
            [param: In]
            set
            {
                SetInput2(value);
            }
        }

        /// <summary>
        /// Returns true if the inputs are stored.
        /// </summary>
        /// <returns></returns>
        public bool stored_Input()
        {
            bool Result;
            // Serialization uses this to decide whether the Input property is written out. The
            // answer comes entirely from the base InputsStored.
            Result = base.InputsStored();
            #region Result

            return Result;

            #endregion Result
        }
    }

    /// <summary>
    /// Determines a collection of vectors to be reported
    /// </summary>
    /// <remarks>
    /// Use this editor to specify the information that should be included in a report about the spectrum.
    /// TSpectrumReportSet is an object in SpectrumReportSet Property of TSpectrumAnalyzer component. SpectrumReportSet specifies one type of
    /// information that might be included in a report. To include a type of information in the report, tick
    /// the check box for that type of information. To include the type of information within an array, tick
    /// "Enabled" and tick "Include array".
    /// </remarks>
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TSpectrumReportSet : MarshalByRefObject
    {
        /// <summary>
        /// Forces the SignalAnalysis unit's class constructor to run before this type is used.
        /// </summary>
        static TSpectrumReportSet()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
        #region Fields

        /// <summary>
        /// Each flag defaults to false, matching its property's DefaultValue, so only flags turned
        /// on are serialized.
        /// </summary>
        internal bool FFrequencyLines;
        internal bool FGeneralInfo;
        internal bool FSFDR;
        internal bool FPhase;
        internal bool FTHD;
        internal bool FMarkedPeaks;
        internal bool FBandsRMS;
        internal bool FNF;
        internal bool FTHDN;
        internal bool FSNR;
        internal bool FSINAD;
        internal bool FDateTime;
        internal bool FRMS;

        #endregion Fields

        #region Methods

        internal void setBandsRMS([In] bool Value)
        {
            FBandsRMS = Value;
        }

        internal void setDateTime([In] bool Value)
        {
            FDateTime = Value;
        }

        internal void setFrequencyLines([In] bool Value)
        {
            FFrequencyLines = Value;
        }

        internal void setGeneralInfo([In] bool Value)
        {
            FGeneralInfo = Value;
        }

        internal void setMarkedPeaks([In] bool Value)
        {
            FMarkedPeaks = Value;
        }

        internal void setNF([In] bool Value)
        {
            FNF = Value;
        }

        internal void setPhase([In] bool Value)
        {
            FPhase = Value;
        }

        internal void setRMS([In] bool Value)
        {
            FRMS = Value;
        }

        internal void setSFDR([In] bool Value)
        {
            FSFDR = Value;
        }

        internal void setSINAD([In] bool Value)
        {
            FSINAD = Value;
        }

        internal void setSNR([In] bool Value)
        {
            FSNR = Value;
        }

        internal void setTHD([In] bool Value)
        {
            FTHD = Value;
        }

        internal void setTHDN([In] bool Value)
        {
            FTHDN = Value;
        }

        /// <summary>
        /// If any of noise floor or distortion stats are selected will return true
        /// </summary>
        /// <returns></returns>
        public bool IncludesStats()
        {
            bool Result;

            #region Result

            // Only noise floor, SFDR, RMS, SINAD, SNR, THD and THD+N count as statistics. General
            // info, frequency lines, phase, marked peaks, bands RMS and date/time leave the result
            // false when they are the only flags set.
            if ((!FNF) && (!FSFDR) && (!FRMS) && (!FSINAD) && (!FSNR) && (!FTHD) && (!FTHDN))
            {
                Result = false;
            }
            else
            {
                Result = true;
            }

            return Result;

            #endregion Result
        }

        /// <summary>
        /// Clears all thirteen flags, which matches the false DefaultValue declared on every
        /// property. After a call, IncludesStats returns false.
        /// </summary>
        public void Reset()
        {
            FFrequencyLines = false;
            FGeneralInfo = false;
            FSFDR = false;
            FPhase = false;
            FTHD = false;
            FMarkedPeaks = false;
            FBandsRMS = false;
            FNF = false;
            FTHDN = false;
            FSNR = false;
            FSINAD = false;
            FDateTime = false;
            FRMS = false;
        }

        #endregion Methods

        /// <summary>
        /// When True general info about the signal will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the Report method to return a report about signal to the calling program if the user values set
        /// on the TSpectrumReportSet editor. 
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Include general info (sampling frequency, sample count, etc...) in the report. ")]
        public bool GeneralInfo
        {
            get
            {
                return FGeneralInfo;
            }
            [param: In]
            set
            {
                setGeneralInfo(value);
            }
        }

        /// <summary>
        /// Determines if Marked peaks are to be included in the report.
        /// </summary>
        /// <remarks>
        /// To include marked peaks within the report, tick the Enabled check box and ensure that the "Include
        /// marked peaks" check box is also ticked in the TSpectrumReportSet editor.
        /// </remarks>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("If true, marked peaks will be included in the report.")]
        public bool MarkedPeaks
        {
            get
            {
                return FMarkedPeaks;
            }
            [param: In]
            set
            {
                setMarkedPeaks(value);
            }
        }

        /// <summary>
        /// Determines if Frequency Lines are to be included in the report.
        /// </summary>
        /// <remarks>
        /// To include the Frequency Lines within the report, tick the Enabled check box and ensure that the
        /// "Include Frequently Lines" check box is also ticked in the TSpectrumReportSet editor.
        /// </remarks>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("If true, frequency lines with amplitude will be included in the report.")]
        public bool FrequencyLines
        {
            get
            {
                return FFrequencyLines;
            }
            [param: In]
            set
            {
                setFrequencyLines(value);
            }
        }

        /// <summary>
        /// Determines if Phase included in the report.
        /// </summary>
        /// <remarks>
        /// Use the Phase field in the Report method to return a report about signal to the calling program if
        /// the user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If true, phase will be included in the report.")]
        [Category("Behavior")]
        public bool Phase
        {
            get
            {
                return FPhase;
            }
            [param: In]
            set
            {
                setPhase(value);
            }
        }

        /// <summary>
        /// Determines if Total Harmonic Distortion is included in the report.
        /// </summary>
        /// <remarks>
        /// Use the THD field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Description("If true, Total Harmonic Distortion will be included in the report.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool THD
        {
            get
            {
                return FTHD;
            }
            [param: In]
            set
            {
                setTHD(value);
            }
        }

        /// <summary>
        /// Determines if Distortion noise is included in the report.
        /// </summary>
        /// <remarks>
        /// Use the THDN field in the Report method to return a report about signal to the calling program if
        /// the user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, Total Harmonic Distortion with noise will be included in the report.")]
        public bool THDN
        {
            get
            {
                return FTHDN;
            }
            [param: In]
            set
            {
                setTHDN(value);
            }
        }

        /// <summary>
        /// Determines if Noise Floor is included in the report
        /// </summary>
        /// <remarks>
        /// Use the NF field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, Noise Floor will be included in the report.")]
        public bool NF
        {
            get
            {
                return FNF;
            }
            [param: In]
            set
            {
                setNF(value);
            }
        }

        /// <summary>
        /// Determines if Spurious Free Dynamic Range is included in the report.
        /// </summary>
        /// <remarks>
        /// Use the SFDR field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, Spurious Free Dynamic Range will be included in the report.")]
        public bool SFDR
        {
            get
            {
                return FSFDR;
            }
            [param: In]
            set
            {
                setSFDR(value);
            }
        }

        /// <summary>
        /// Determines if RMS of bands is included in the report
        /// </summary>
        /// <remarks>
        /// Use the BandsRMS field in the Report method to return a report about signal to the calling program if
        /// the user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("If true, the RMS of defined frequency ranges (bands) will be included in the report.")]
        public bool BandsRMS
        {
            get
            {
                return FBandsRMS;
            }
            [param: In]
            set
            {
                setBandsRMS(value);
            }
        }

        /// <summary>
        /// Determines if Signal to Noise and Distortion will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the SINAD field in the Report method to return a report about signal to the calling program if
        /// the user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Description("If true, Signal to Noise and Distortion will be included in the report.")]
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool SINAD
        {
            get
            {
                return FSINAD;
            }
            [param: In]
            set
            {
                setSINAD(value);
            }
        }

        /// <summary>
        /// Determines if RMS of the signal will be included in the report
        /// </summary>
        /// <remarks>
        /// Use the RMS field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Browsable(true)]
        [Description("If true, RMS of the signal will be included in the report.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool RMS
        {
            get
            {
                return FRMS;
            }
            [param: In]
            set
            {
                setRMS(value);
            }
        }

        /// <summary>
        /// Determines if Signal to Noise ratio will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the SNR field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSpectrumReportSet editor.
        /// </remarks>
        [Description("If true, Signal to Noise Ratio of the signal will be included in the report.")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Behavior")]
        public bool SNR
        {
            get
            {
                return FSNR;
            }
            [param: In]
            set
            {
                setSNR(value);
            }
        }

        /// <summary>
        /// Determines if Date and Time are included in the report
        /// </summary>
        /// <remarks>
        /// To include DateTime within the report, tick the Enabled check box and ensure that the "Include the
        /// date and time the report was created." check box is also ticked in the TSpectrumReportSet editor.
        /// </remarks>
        [DefaultValue(false)]
        [Description("If true, Date and Time will be included in the report.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool DateTime
        {
            get
            {
                return FDateTime;
            }
            [param: In]
            set
            {
                setDateTime(value);
            }
        }
    }

    /// <summary>
    /// Container class for providing scope for coding Static Signal Spectrum Analyzer components.
    /// Provides scope for programming TStaticSpectrumAnalyzer components in other Signal Analysis applications.
    /// </summary>
    /// <remarks>
    /// TStaticSpectrumAnalyzerList programming for Signal Analysis::<ul type=circle>
    /// <li>
    /// Create a TStaticSpectrumAnalyzer component.
    /// </li>
    /// <li>
    /// Connect TStaticSpectrumAnalyzer to a TAnalysis component via TStaticSpectrumAnalyzer.Input.
    /// </li>
    /// <li>
    /// Call TStaticSpectrumAnalyzer.PerformAnalysis.  The class TStaticSpectrumAnalyzer is also programmable as
    /// TStaticSpectrumAnalyzerList collections via the methods below:
    /// </li>
    /// </ul><p>
    /// </p></remarks>
    [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(TStaticSpectrumAnalyzerList), "TStaticSpectrumAnalyzerList.bmp")]
    public partial class TStaticSpectrumAnalyzerList : TAnalysisList
    {
        /// <summary>
        /// Forces the SignalAnalysis unit's class constructor to run before this type is used.
        /// </summary>
        static TStaticSpectrumAnalyzerList()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
        #region Methods

        internal TStaticSpectrumAnalyzer GetItems(int index)
        {
            // The "as" cast returns null for an entry that is not a TStaticSpectrumAnalyzer. The
            // valid index range is whatever the underlying Alist accepts.
            TStaticSpectrumAnalyzer Result = this.Alist[index] as TStaticSpectrumAnalyzer;
            return Result;
        }

        internal void SetItems(int index, [In] TStaticSpectrumAnalyzer Value)
        {
            // Assignment through the indexer always throws ENoOperation. Items can only be added
            // through the list's own mechanism, which uses AddItem.
            throw new ENoOperation();
        }

        protected override TMtxComponent AddItem()
        {
            // New items are created with a null owner, so the list, not a component owner, is what
            // holds them.
            TMtxComponent Result = new TStaticSpectrumAnalyzer((Component)null);

            #region Result

            return Result;

            #endregion Result
        }

        #endregion Methods

        /// <summary>
        /// Creates a TStaticSpectrumAnalyzerList instance and initializes it with the specified owner
        /// </summary>
        /// <remarks>
        /// Add TStaticSpectrumAnalyzerList components to a design surface before using them to create TStaticSpectrumAnalyzers programmatically.
        /// </remarks>
        public TStaticSpectrumAnalyzerList() :
            this((Component)null)
        {
            // Clearing Site leaves the list unsited until a container adds it.
            Site = null;
        }

        /// <summary>
        /// Creates a TStaticSpectrumAnalyzerList instance and initializes it with the specified owner
        /// </summary>
        /// <param name="Container"></param>
        public TStaticSpectrumAnalyzerList(IContainer Container) :
            this()
        {
            // This runs after the parameterless chain has already set Site to null, so the
            // container's Add sees a fully constructed, unsited list.
            Container.Add(this);
        }

        /// <summary>
        /// Creates a TStaticSpectrumAnalyzerList instance and initializes it with the specified owner
        /// </summary>
        /// <param name="AOwner"></param>
        public TStaticSpectrumAnalyzerList(Component AOwner) :
            base(AOwner)
        {
        }

        /// <summary>
        /// Determines the TStaticSpectrumAnalyzer in the TStaticSpectrumAnalyzerList instance by index.
        /// Indexes the elements in the TStaticSpectrumAnalyzerList instance.
        /// </summary>
        /// <remarks>
        /// TStaticSpectrumAnalyzerList provides scope for coding TStaticSpectrumAnalyzer in other applications. Access TStaticSpectrumAnalyzer individually by using Items indexed properties with TStaticSpectrumAnalyzerList.
        /// </remarks>
        [Browsable(false)]
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public TStaticSpectrumAnalyzer this[int index]
        {
            get
            {
                TStaticSpectrumAnalyzer Result;
                Result = GetItems(index);
                #region Result

                return Result;

                #endregion Result
            }
            [param: In]
            set
            {
                // Always ends in the ENoOperation thrown by SetItems.
                SetItems(index, value);
            }
        }
    }

    /// <summary>
    /// Determines a collection of vectors to be reported
    /// </summary>
    /// <remarks>
    /// Use this editor to specify the information that should be included in a report about the signal.
    /// TSignalReportSet is an object in SignalReportSet Property of TSignalAnalyzer component. SignalReportSet specifies one type of
    /// information that might be included in a report. To include a type of information in the report, tick
    /// the check box for that type of information. To include the type of information within an array, tick
    /// "Enabled" and tick "Include array".
    /// </remarks>
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class TSignalReportSet : MarshalByRefObject
    {
        /// <summary>
        /// Forces the SignalAnalysis unit's class constructor to run before this type is used.
        /// </summary>
        static TSignalReportSet()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
        #region Fields

        /// <summary>
        /// Each flag defaults to false, matching its property's DefaultValue, so only flags turned
        /// on are serialized.
        /// </summary>
        internal bool FMean;
        internal bool FCrest;
        internal bool FSkewness;
        internal bool FGeneralInfo;
        internal bool FSignalValues;
        internal bool FKurtosis;
        internal bool FMinMax;
        internal bool FMarkedValues;
        internal bool FPeak;
        internal bool FRMS;
        internal bool FDateTime;
        internal bool FStdDev;

        #endregion Fields

        #region Methods

        internal void setCrest([In] bool Value)
        {
            FCrest = Value;
        }

        internal void setDateTime([In] bool Value)
        {
            FDateTime = Value;
        }

        internal void setGeneralInfo([In] bool Value)
        {
            FGeneralInfo = Value;
        }

        internal void setKurtosis([In] bool Value)
        {
            FKurtosis = Value;
        }

        internal void setMarkedValues([In] bool Value)
        {
            FMarkedValues = Value;
        }

        internal void setMean([In] bool Value)
        {
            FMean = Value;
        }

        internal void setMinMax([In] bool Value)
        {
            FMinMax = Value;
        }

        internal void setPeak([In] bool Value)
        {
            FPeak = Value;
        }

        internal void setRMS([In] bool Value)
        {
            FRMS = Value;
        }

        internal void setSignalValues([In] bool Value)
        {
            FSignalValues = Value;
        }

        internal void setSkewness([In] bool Value)
        {
            FSkewness = Value;
        }

        internal void setStdDev([In] bool Value)
        {
            FStdDev = Value;
        }

        /// <summary>
        /// If any of (skewness or kurtosis or crest or stddev or peak or mean or minmax or rms) stats are selected will return true
        /// </summary>
        /// <returns></returns>
        public bool IncludesStats()
        {
            bool Result;
            #region Result

            // Skewness, kurtosis, crest, standard deviation, peak, mean, min/max and RMS count as
            // statistics. General info, signal values, marked values and date/time do not. MinMax
            // is read through its property, whose getter returns FMinMax.
            if ((!FSkewness) && (!FKurtosis) && (!FCrest) && (!FStdDev) && (!FPeak) && (!FMean) && (!MinMax) && (!FRMS))
            {
                Result = false;
            }
            else
            {
                Result = true;
            }

            return Result;

            #endregion Result
        }

        #endregion Methods

        /// <summary>
        /// Determines if general info is included in the report.
        /// </summary>
        /// <remarks>
        /// When True the report will contain general information about the signal.
        /// </remarks>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Include general info (sampling frequency, sample count, etc...) in the report. ")]
        public bool GeneralInfo
        {
            get
            {
                return FGeneralInfo;
            }
            [param: In]
            set
            {
                setGeneralInfo(value);
            }
        }

        /// <summary>
        /// Determines if Marked peaks are to be included in the report.
        /// </summary>
        /// <remarks>
        /// To include marked peaks within the report, tick the Enabled check box and ensure that the "Include marked peaks" check box
        /// is also ticked in the TSignalReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [Description("If true, marked peaks will be included in the report.")]
        [DefaultValue(false)]
        public bool MarkedValues
        {
            get
            {
                return FMarkedValues;
            }
            [param: In]
            set
            {
                setMarkedValues(value);
            }
        }

        /// <summary>
        /// Determines if Sample Values are to be included in the report
        /// </summary>
        /// <remarks>
        /// To include the Values within the report, tick the Enabled check box and ensure that the "Include values in the report"
        /// check box is also ticked in the TSignalReportSet editor. 
        /// </remarks>
        [Description("If true, signal samples will be included in the report.")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool SignalValues
        {
            get
            {
                return FSignalValues;
            }
            [param: In]
            set
            {
                setSignalValues(value);
            }
        }

        /// <summary>
        /// Determines if DateTime is to be included in the report.
        /// </summary>
        /// <remarks>
        /// To include DateTime within the report, tick the Enabled check box and ensure that the "Include the date and time the report was
        /// created." check box is also ticked in the TSignalReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, Date and Time will be included in the report.")]
        public bool DateTime
        {
            get
            {
                return FDateTime;
            }
            [param: In]
            set
            {
                setDateTime(value);
            }
        }

        /// <summary>
        /// Determines if the mean value of the signal is included in the report
        /// </summary>
        /// <remarks>
        /// Use the Mean field in the Report method to return a report about the signal to the calling program if the
        /// user values set on the TSignalReportSet editor.  
        /// </remarks>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("If True the mean value of the signal will be included in the report.")]
        [Browsable(true)]
        public bool Mean
        {
            get
            {
                return FMean;
            }
            [param: In]
            set
            {
                setMean(value);
            }
        }

        /// <summary>
        /// Determines if the standard deviation value of the signal is included in the report.
        /// </summary>
        /// <remarks>
        /// Use the StdDev field in the Report method to return a report about the signal to the calling program if the
        /// user values set on the TSignalReportSet editor. 
        /// </remarks>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("If True, standard deviation of the signal will be included in the report.")]
        public bool StdDev
        {
            get
            {
                return FStdDev;
            }
            [param: In]
            set
            {
                setStdDev(value);
            }
        }

        /// <summary>
        /// Determines if the root mean squared value of the signal will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the RMS field in the Report method to return a report about the signal to the calling program if the
        /// user values set on the TSignalReportSet editor. 
        /// </remarks>
        [Browsable(true)]
        [Description("If True, RMS of the signal will be included in the report.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool RMS
        {
            get
            {
                return FRMS;
            }
            [param: In]
            set
            {
                setRMS(value);
            }
        }

        /// <summary>
        /// Determines if the peak value of the signal will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the Peak field in the Report method to return a report about the signal to the calling program if the
        /// user values set on the TSignalReportSet editor. 
        /// </remarks>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If True, the value furthest from the mean of the signal will be included in the report.")]
        [Category("Behavior")]
        public bool Peak
        {
            get
            {
                return FPeak;
            }
            [param: In]
            set
            {
                setPeak(value);
            }
        }

        /// <summary>
        /// Determines if Crest information will be included in the report
        /// </summary>
        /// <remarks>
        /// Use the Crest field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSignalReportSet editor.
        /// </remarks>
        [Browsable(true)]
        [Description("If True, CREST parameter will be included in the report.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool Crest
        {
            get
            {
                return FCrest;
            }
            [param: In]
            set
            {
                setCrest(value);
            }
        }

        /// <summary>
        /// Determines if Skewness  will be included in the report
        /// </summary>
        /// <remarks>
        /// Use the Skewness field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSignalReportSet editor.
        /// </remarks>
        [DefaultValue(false)]
        [Description("If True, Skewness of the signal will be included in the report.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool Skewness
        {
            get
            {
                return FSkewness;
            }
            [param: In]
            set
            {
                setSkewness(value);
            }
        }

        /// <summary>
        /// Determines if Kurtosis will be included in the report
        /// </summary>
        /// <remarks>
        /// Use the Kurtosis field in the Report method to return a report about signal to the calling program if
        /// the user values set on the TSignalReportSet editor.
        /// </remarks>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If True, Kurtosis of the signal will be included in the report.")]
        public bool Kurtosis
        {
            get
            {
                return FKurtosis;
            }
            [param: In]
            set
            {
                setKurtosis(value);
            }
        }

        /// <summary>
        /// Determines if Minimum and Maximum of the signal will be included in the report.
        /// </summary>
        /// <remarks>
        /// Use the MinMax field in the Report method to return a report about signal to the calling program if the
        /// user values set on the TSignalReportSet editor.
        /// </remarks>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("If True, minimum and maximmum of the signal will be included in the report.")]
        public bool MinMax
        {
            get
            {
                return FMinMax;
            }
            [param: In]
            set
            {
                setMinMax(value);
            }
        }
    }
}
