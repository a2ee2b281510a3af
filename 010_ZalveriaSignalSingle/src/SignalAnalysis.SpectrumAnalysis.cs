/*
 * Runs a spectrum analysis stage that owns a peaks analyzer, a bands analyzer, a descriptor and a
 * report, all created in the constructor and freed in Destroy. On each pipeline update,
 * InternalUpdate handles peaks first and bands second. For each of them, an assigned handler is
 * called in place of that analyzer's own Update. Each of the two events holds one handler at a
 * time, and its accessors and the get_/set_ methods lock on the instance. The static constructor
 * runs the SignalAnalysis unit's class constructor before the type is first used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    [ToolboxItem(false)]
    [TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
    [DesignerCategory("Component")]
    [ToolboxBitmap(typeof(TStaticSpectrumAnalyzer), "TStaticSpectrumAnalyzer.bmp")]
    [Designer("Zalveria.Signal.StaticSpectrumAnalyzerEditor,Zalveria")]
    public partial class TStaticSpectrumAnalyzer : TSpectrum
    {
        #region Fields Declarations

        internal TSpectrumPeaksAnalyzer FPeaks;
        internal TSpectrumReport FReport;
        internal TSpectrumBandsAnalyzer FBands;
        internal TSpectrumDescriptor FDescriptor;
        /// <summary>
        /// Holds at most one handler, and the same holds for FOnBandsUpdate below: adding a second
        /// handler through the event replaces the first instead of chaining it.
        /// </summary>
        internal Zalveria.Math.Single.TNotifyEvent FOnPeaksUpdate;
        internal Zalveria.Math.Single.TNotifyEvent FOnBandsUpdate;

        #endregion
        #region Property setters

        internal void SetBands([In] TSpectrumBandsAnalyzer Value)
        {
        }

        internal void SetPeaks([In] TSpectrumPeaksAnalyzer Value)
        {
        }

        internal void SetReport([In] TSpectrumReport Value)
        {
        }

        internal void SetOnBandsUpdate([In] Zalveria.Math.Single.TNotifyEvent Value)
        {
            FOnBandsUpdate = Value;
        }

        internal void SetOnPeaksUpdate([In] Zalveria.Math.Single.TNotifyEvent Value)
        {
            FOnPeaksUpdate = Value;
        }

        #endregion
        #region Event dispatch methods

        protected override TPipeState InternalUpdate()
        {
            // A handler, when set, takes the place of Peaks.Update rather than running after it. A
            // handler that still wants the default peak analysis has to call Peaks.Update itself.
            if (FOnPeaksUpdate != null)
                get_OnPeaksUpdate()(this);
            else
                Peaks.Update();
            
            // Bands are handled after peaks, with the same choice between the assigned handler and
            // Bands.Update.
            if (FOnBandsUpdate != null)
                get_OnBandsUpdate()(this);
            else
                Bands.Update();

            // Returns pipeOK on every call; nothing in this method reports a failure to the
            // pipeline.
            return TPipeState.pipeOK;
        }

        #endregion
        #region Object dynamic allocations

        /// <summary>
        /// Override to supply a different report type. It is called from the constructor, so an
        /// override runs before any constructor body of a derived class and can't rely on fields
        /// that body sets.
        /// </summary>
        protected virtual TSpectrumReport CreateSpectrumReport()
        {
            var Result = new TSpectrumReport(this);

            return Result;
        }

        #endregion
        #region Instance property declarations

        [Browsable(false)]
        public TSpectrumDescriptor Descriptor
        {
            get
            {
                TSpectrumDescriptor Result = FDescriptor;
                return Result;
            }
        }

        #endregion
        #region Constructor and destructor

        public TStaticSpectrumAnalyzer(System.ComponentModel.Component AOwner) :
            base(AOwner)
        {
            // Both analyzers and the report receive this instance as owner. The report is made
            // last, after peaks, bands and descriptor already exist.
            FPeaks = new TSpectrumPeaksAnalyzer(this);
            FBands = new TSpectrumBandsAnalyzer(this);
            FDescriptor = new TSpectrumDescriptor();
            FReport = CreateSpectrumReport();
        }

        public override void Destroy()
        {
            // Repeat calls return at once, so each owned object is freed only once.
            if (Disposed_) return;

            // The owned objects are freed before base.Destroy runs, and Disposed_ is set only
            // after the base has finished.
            TObjectHelper.Free(FDescriptor);
            TObjectHelper.Free(FPeaks);
            TObjectHelper.Free(FBands);
            TObjectHelper.Free(FReport);

            base.Destroy();

            Disposed_ = true;
        }

        #endregion
        #region Event generating properties declarations

        public event Zalveria.Math.Single.TNotifyEvent OnPeaksUpdate
        {
            // Adding stores the handler through set_OnPeaksUpdate, overwriting any earlier one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnPeaksUpdate(value); }
            // Removing clears the handler only when it is the one stored; removing any other
            // delegate leaves the current handler in place.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (FOnPeaksUpdate == value) this.set_OnPeaksUpdate(null); }
        }

        public event Zalveria.Math.Single.TNotifyEvent OnBandsUpdate
        {
            // Same single-handler rule as OnPeaksUpdate: adding overwrites, and removing clears
            // only a matching delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnBandsUpdate(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { if (FOnBandsUpdate == value) this.set_OnBandsUpdate(null); }
        }

        #endregion
        #region Remaining instance property declarations

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Holds the parameters needed to generate a  spectrum analysis report.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TSpectrumReport Report
        {
            get
            {
                TSpectrumReport Result = FReport;
                return Result;
            }
            [param: In] set { this.SetReport(value); }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Parameters for analysis of peaks in the frequency spectrum.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TSpectrumPeaksAnalyzer Peaks
        {
            get
            {
                TSpectrumPeaksAnalyzer Result = FPeaks;
                return Result;
            }
            [param: In] set { this.SetPeaks(value); }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Definitions of frequency bands on which to compute RMS.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TSpectrumBandsAnalyzer Bands
        {
            get
            {
                TSpectrumBandsAnalyzer Result = FBands;
                return Result;
            }
            [param: In] set { this.SetBands(value); }
        }

        #endregion
        #region Event generation methods

        /// <summary>
        /// Synchronized methods lock on this instance, so reads and writes of a handler from
        /// different threads don't interleave with the event accessors, which take the same lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Zalveria.Math.Single.TNotifyEvent get_OnPeaksUpdate()
        {
            Zalveria.Math.Single.TNotifyEvent Result = FOnPeaksUpdate;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnPeaksUpdate([In] Zalveria.Math.Single.TNotifyEvent Value)
        {
            this.SetOnPeaksUpdate(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Zalveria.Math.Single.TNotifyEvent get_OnBandsUpdate()
        {
            Zalveria.Math.Single.TNotifyEvent Result = FOnBandsUpdate;
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnBandsUpdate([In] Zalveria.Math.Single.TNotifyEvent Value)
        {
            this.SetOnBandsUpdate(Value);
        }

        #endregion
        #region Unit initialization

        static TStaticSpectrumAnalyzer()
        {
            // Forces the unit's class constructor to run first, so whatever it sets up is in place
            // before the first instance is created.
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }

        #endregion
        #region Additional constructors

        /// <summary>
        /// Creates the analyzer without an owner component.
        /// </summary>
        public TStaticSpectrumAnalyzer()
            : this((System.ComponentModel.Component)null)
        {
        }

        public TStaticSpectrumAnalyzer(System.ComponentModel.IContainer Container)
            : this()
        {
            // Registers with the container after the ownerless construction; the owner passed to
            // the base stays null.
            Container.Add(this);
        }

        #endregion
    }
}
