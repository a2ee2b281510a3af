/*
 * Chart controls that keep a collection of items, each binding an analysis input to a chart series
 * and redrawing that series when the item reports an update. An item's input is either a single
 * object (Input) or one entry of a list (Inputs plus InputsItemIndex), and the two are kept
 * mutually exclusive. AnalysisChart registers its series and tool types in a static constructor,
 * builds its collection through the virtual CreateCollection, and routes the collection's
 * OnInputUpdated to NotifyChartUpdate. NotifyChartUpdate finds the sender's index and calls
 * DrawValues, which ends in InternalDrawValues. SignalChart and SpectrumChart push the data
 * through TeeChart.DrawValues. Every event accessor here keeps a single handler: add replaces it
 * rather than combining.
 */
namespace Zalveria.Signal.Tee
{
    using Zalveria.Math.Single;
    using Zalveria.Math.Tee;
    using Zalveria.Math.Single.Units;
    using Zalveria.Signal.Single;
    using Steema.TeeChart;
    using Steema.TeeChart.Drawing;
    using Steema.TeeChart.Styles;
    using Steema.TeeChart.Tools;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;

    [Serializable]
    public abstract class AnalysisChart : TChart
    {
        /// <summary>
        /// When false, NotifyChartUpdate ignores all updates. SpectrumChart's SpectrumPart setter
        /// still redraws, because it calls InternalDrawValues directly.
        /// </summary>
        internal bool FAutoAnalysisUpdate;
        /// <summary>
        /// Set once in the constructors from CreateCollection. It stays null unless a subclass
        /// overrides that method.
        /// </summary>
        private SignalCollectionBase FDSPCollection;
        internal bool FPixelDownSample;
        internal TNotifyEvent fOnAfterMarkPeak;

        /// <summary>
        /// Add overwrites any earlier handler instead of combining with it. Remove clears the
        /// handler only when the same delegate is passed.
        /// </summary>
        public event TNotifyEvent OnAfterMarkPeak
        {
            add
            {
                this.fOnAfterMarkPeak = value;
            }
            remove
            {
                if (this.fOnAfterMarkPeak == value)
                {
                    this.fOnAfterMarkPeak = null;
                }
            }
        }

        /// <summary>
        /// Runs once, before the first AnalysisChart or subclass is used. It registers the series
        /// types and tool types listed below with TeeChart.
        /// </summary>
        static AnalysisChart()
        {
            RegisterSeries();
            RegisterTools();
        }

        /// <summary>
        /// CreateCollection is virtual and runs here, inside the base constructor, before any
        /// subclass constructor body. SignalChart and SpectrumChart then subscribe to the
        /// collection in their own constructors, so it must already exist by then.
        /// </summary>
        public AnalysisChart()
        {
            this.FAutoAnalysisUpdate = true;
            base.Aspect.View3D = false;
            base.Panel.Color = System.Drawing.Color.White;
            this.FDSPCollection = this.CreateCollection();
        }

        public AnalysisChart(object instance) : base(instance)
        {
            this.FAutoAnalysisUpdate = true;
            base.Aspect.View3D = false;
            base.Panel.Color = System.Drawing.Color.White;
            this.FDSPCollection = this.CreateCollection();
        }

        /// <summary>
        /// Only tools that are CursorMarkTool instances are affected; all other tools are skipped.
        /// </summary>
        public void ClearMarks()
        {
            for (int i = 0; i < base.Tools.Count; i++)
            {
                if (base.Tools[i] is CursorMarkTool)
                {
                    (base.Tools[i] as CursorMarkTool).ClearMarks();
                }
            }
        }

        protected virtual SignalCollectionBase CreateCollection()
        {
            return null;
        }

        /// <summary>
        /// Switches off the cursor on every CursorMarkTool. Other tools are left as they are.
        /// </summary>
        public void DeactivateMarkingTools()
        {
            for (int i = 0; i < base.Tools.Count; i++)
            {
                if (base.Tools[i] is CursorMarkTool)
                {
                    ((CursorMarkTool) base.Tools[i]).CursorActive = false;
                }
            }
        }

        /// <summary>
        /// Public entry point for redrawing one item. InternalDrawValues does the work, so
        /// subclasses override that method.
        /// </summary>
        public virtual void DrawValues(int Index)
        {
            InternalDrawValues(Index);
        }

        public virtual SignalCollectionBase DspCollection()
        {
            return FDSPCollection;
        }

        protected virtual void InternalDrawValues(int Index)
        {
        }

        /// <summary>
        /// Returns how many input items the concrete chart holds.
        /// </summary>
        protected abstract int InputCount();
        /// <summary>
        /// The sender is matched by reference against the collection entries, since items raise the
        /// event with themselves as sender. Example: if the sender is entry 2, DrawValues(2) runs.
        /// A sender not in the collection causes no redraw.
        /// </summary>
        protected void NotifyChartUpdate(object sender)
        {
            if (this.AutoAnalysisUpdate)
            {
                int Index = -1;

                int num1 = 0;
                while (num1 < this.FDSPCollection.Count)
                {
                    if (object.ReferenceEquals(this.FDSPCollection[num1], sender))
                    {
                        Index = num1;
                        break;
                    }
                    num1++;
                }
                if (Index >= 0)
                {
                    this.DrawValues(Index);

                }


            }
        }

        /// <summary>
        /// Each type is registered with its editor type on gallery page 0 with a gallery count of
        /// 1.
        /// </summary>
        private static void RegisterSeries()
        {
            RegisterSeries(typeof(MtxFastLine), typeof(Zalveria.Math.Single.Editors.MtxFastLineSeries), 0, 1);
            RegisterSeries(typeof(MtxGridSeries), typeof(Zalveria.Math.Single.Editors.MtxGridSeriesEditor), 0, 1);
            RegisterSeries(typeof(SignalDiscreteSeries), typeof(Zalveria.Signal.Editors.SignalDiscreteSeriesEditorForm), 0, 1);
            RegisterSeries(typeof(SignalHighLowSeries), typeof(Steema.TeeChart.Editors.Series.HighLow), 0, 1);
        }

        /// <summary>
        /// Skips types TeeChart already lists, so a type is never registered twice.
        /// </summary>
        private static void RegisterSeries(Type seriesType, Type editorType, int galleryPage, int galleryCount)
        {
            if (!Steema.TeeChart.Utils.SeriesTypesOf.Contains(seriesType))
            {
                Steema.TeeChart.Utils.RegisterSeries(seriesType, editorType, galleryPage, galleryCount);
            }
        }

        private static void RegisterTool(Type tool, Type editor)
        {
            if (!Steema.TeeChart.Utils.ToolTypesOf.Contains(tool))
            {
                Steema.TeeChart.Utils.RegisterTool(tool, editor);
            }
        }

        /// <summary>
        /// Registers each mark or scale tool with its editor form, skipping any tool type that is
        /// already known.
        /// </summary>
        private static void RegisterTools()
        {
            RegisterTool(typeof(SpectrumMarkTool), typeof(Zalveria.Signal.Editors.SpectrumMarkToolEditorForm));
            RegisterTool(typeof(SignalMarkTool), typeof(Zalveria.Signal.Editors.SignalMarkToolEditorForm));
            RegisterTool(typeof(AxisScaleTool), typeof(Zalveria.Signal.Editors.AxisScaleToolEditForm));
        }
     

        [Description("Automatically update connected series"), DefaultValue(true), Browsable(true)]
        public bool AutoAnalysisUpdate
        {
            get { return FAutoAnalysisUpdate; }
            set { FAutoAnalysisUpdate = value; }
        }

        /// <summary>
        /// The flag is passed on to every TeeChart.DrawValues call made by the subclasses.
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("Enables faster drawing, but disables zoom.")]
        public bool PixelDownSample
        {
            get { return FPixelDownSample; }
            set { FPixelDownSample = value; }
        }
    }

    [Serializable]
    public class SpectrumChart : AnalysisChart
    {
        internal TNotifyEvent fOnSpectrumMode;
        /// <summary>
        /// Chooses whether the amplitude or the phase part of each spectrum is drawn. Both
        /// constructors start it at sppAmplt.
        /// </summary>
        internal SpectrumPart fSpectrumPart;

        protected override SignalCollectionBase CreateCollection()
        {
            return new SpectrumTeeCollection(this);
        }

        [Browsable(true)]
        public event TNotifyEvent OnSpectrumMode
        {
            add
            {
                this.fOnSpectrumMode = value;
            }
            remove
            {
                if (this.fOnSpectrumMode == value)
                {
                    this.fOnSpectrumMode = null;
                }
            }
        }

        /// <summary>
        /// The collection already exists here, because the base constructor created it through
        /// CreateCollection.
        /// </summary>
        public SpectrumChart()
        {
            this.Spectrums.OnInputUpdated += new TNotifyEvent(this.NotifyChartUpdate);
            this.fSpectrumPart = SpectrumPart.sppAmplt;
        }

        public SpectrumChart(object instance) : base(instance)
        {
            this.Spectrums.OnInputUpdated += new TNotifyEvent(this.NotifyChartUpdate);
            this.fSpectrumPart = SpectrumPart.sppAmplt;
        }

        protected override int InputCount()
        {
            return this.Spectrums.Count;
        }

        /// <summary>
        /// An Index past the last item is ignored. An item with no series adopts the chart series
        /// at the same position, if there is one. A single Input takes precedence and returns
        /// early; otherwise the list entry at InputsItemIndex is drawn when it passes the range
        /// check. If no series is bound, nothing is drawn.
        /// </summary>
        protected override void InternalDrawValues(int Index)
        {
            if (Index <= (this.Spectrums.Count - 1))
            {
                if ((this.Spectrums[Index].Series == null) && (base.Series.Count > Index))
                {
                    this.Spectrums[Index].Series = base.Series[Index];
                }

                if (this.Spectrums[Index].Input != null)
                {
                    Zalveria.Signal.Single.TSpectrum fSpectrum = this.Spectrums[Index].Input;
                    switch (this.fSpectrumPart)
                    {
                        case SpectrumPart.sppAmplt:
                            if (this.Spectrums[Index].Series != null)
                            {

                                // BandWidthL and HzRes go in the positions where SignalChart
                                // passes MinX and Dt.
                                TeeChart.DrawValues(fSpectrum.Amplt, this.Spectrums[Index].Series, fSpectrum.BandWidthL, fSpectrum.HzRes, this.FPixelDownSample);
                                if (this.Spectrums[Index].Caption != null)
                                {
                                    this.Spectrums[Index].Series.Title = this.Spectrums[Index].Caption;

                                }


                            }
                            // Returning here means the Inputs list branch never runs while a
                            // single Input is set.
                            return;

                        case SpectrumPart.sppPhase:

                            if (this.Spectrums[Index].Series != null)
                            {
                                TeeChart.DrawValues(fSpectrum.Phase, this.Spectrums[Index].Series, fSpectrum.BandWidthL, fSpectrum.HzRes, this.FPixelDownSample);


                                if (this.Spectrums[Index].Caption != null)
                                {
                                    this.Spectrums[Index].Series.Title = this.Spectrums[Index].Caption;

                                }

                            }
                            return;
                    }
                    // Reached only if fSpectrumPart is neither part, which the SpectrumPart setter
                    // does not allow.
                    return;
                }
                // Needs a list and an InputsItemIndex that passes the range check against 0 and
                // Count - 1. An empty list gives an upper bound of -1, so nothing is drawn.
                if ((this.Spectrums[Index].Inputs != null) && Math387.CheckRange(0, this.Spectrums[Index].InputsItemIndex, this.Spectrums[Index].Inputs.Count - 1))
                {
                    Zalveria.Signal.Single.TSpectrum fSpectrum = this.Spectrums[Index].Inputs[this.Spectrums[Index].InputsItemIndex];
                    switch (this.fSpectrumPart)
                    {
                        case SpectrumPart.sppAmplt:
                            if (this.Spectrums[Index].Series != null)
                            {
                                TeeChart.DrawValues(fSpectrum.Amplt, this.Spectrums[Index].Series, fSpectrum.BandWidthL, fSpectrum.HzRes, this.FPixelDownSample);
                                // In this list branch a null or empty caption is skipped, unlike the
                                // single-input branch, which checks only for null.
                                if (!string.IsNullOrEmpty(this.Spectrums[Index].Caption))
                                {
                                    this.Spectrums[Index].Series.Title = this.Spectrums[Index].Caption;
                                }
                            }
                            return;
                        case SpectrumPart.sppPhase:
                            if (this.Spectrums[Index].Series != null)
                            {
                                TeeChart.DrawValues(fSpectrum.Phase, this.Spectrums[Index].Series, fSpectrum.BandWidthL, fSpectrum.HzRes, this.FPixelDownSample);
                                if (!string.IsNullOrEmpty(this.Spectrums[Index].Caption))
                                {
                                    this.Spectrums[Index].Series.Title = this.Spectrums[Index].Caption;
                                }
                            }
                            break;
                    }

                    


                }
            }
        }

        /// <summary>
        /// Reads and writes the panel colour, which the base constructors set to White.
        /// </summary>
        [DefaultValue(0xffffff), Browsable(true)]
        public Color Color
        {
            get { return base.Panel.Color; }
            set { base.Panel.Color = value; }
        }

        /// <summary>
        /// Any value other than the two parts is stored as sppAmplt. Only an actual change redraws
        /// items 0 to Count - 1 in the new part and then raises OnSpectrumMode. Example: switching
        /// from sppAmplt to sppPhase redraws every spectrum's phase; setting sppPhase again does
        /// nothing.
        /// </summary>
        [Browsable(true), DefaultValue(0)]
        public SpectrumPart SpectrumPart
        {
            get { return fSpectrumPart; }
            set
            {
                SpectrumPart ASpectrumPart = ((value == SpectrumPart.sppAmplt) || (value == SpectrumPart.sppPhase)) ? value : SpectrumPart.sppAmplt;
                if (ASpectrumPart != this.fSpectrumPart)
                {
                    this.fSpectrumPart = ASpectrumPart;
                    for (int i = 0; i < this.Spectrums.Count; i++)
                    {
                        this.InternalDrawValues(i);
                    }
                    if (this.fOnSpectrumMode != null)
                    {
                        this.fOnSpectrumMode(this);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the base collection typed as SpectrumTeeCollection. It is null if the collection
        /// is of another type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        public SpectrumTeeCollection Spectrums
        {
            get { return DspCollection() as SpectrumTeeCollection; }
        }
    }

    [Serializable]
    public class SignalChart : AnalysisChart
    {
        protected override SignalCollectionBase CreateCollection()
        {
            return new SignalTeeCollection(this);
        }

        /// <summary>
        /// Hooks the signal collection that the base constructor already built through
        /// CreateCollection.
        /// </summary>
        public SignalChart()
        {
            this.Signals.OnInputUpdated += new TNotifyEvent(this.NotifyChartUpdate);
        }

        public SignalChart(object instance) : base(instance)
        {
            this.Signals.OnInputUpdated += new TNotifyEvent(this.NotifyChartUpdate);
        }

        protected override int InputCount()
        {
            return this.Signals.Count;
        }

        /// <summary>
        /// Same order as the spectrum version: adopt the chart series at the same index, then
        /// prefer Input over the selected Inputs entry. Here an item without a series returns
        /// before any input is read. MinX and Dt are passed along with the data, and the caption is
        /// checked only for null.
        /// </summary>
        protected override void InternalDrawValues(int Index)
        {
            if (Index <= (this.Signals.Count - 1))
            {
                if ((this.Signals[Index].Series == null) && (base.Series.Count > Index))
                {
                    this.Signals[Index].Series = base.Series[Index];
                }
                if (this.Signals[Index].Series == null)
                    return;

                if (this.Signals[Index].Input != null)
                {
                    Zalveria.Signal.Single.TSignal fSignal = this.Signals[Index].Input;


                    TeeChart.DrawValues(fSignal.Data, this.Signals[Index].Series, fSignal.MinX, fSignal.Dt, FPixelDownSample);
                    if (this.Signals[Index].Caption != null)
                    {
                        this.Signals[Index].Series.Title = this.Signals[Index].Caption;
                    }
                }
                else if ((this.Signals[Index].Inputs != null) && Math387.CheckRange(0, this.Signals[Index].InputsItemIndex, this.Signals[Index].Inputs.Count - 1))
                {
                    Zalveria.Signal.Single.TSignal fSignal = this.Signals[Index].Inputs[this.Signals[Index].InputsItemIndex];
                    TeeChart.DrawValues(fSignal.Data, this.Signals[Index].Series, fSignal.MinX, fSignal.Dt, FPixelDownSample);
                    if (this.Signals[Index].Caption != null)
                    {
                        this.Signals[Index].Series.Title = this.Signals[Index].Caption;
                    }
                }



            }
        }

        [Browsable(true), DefaultValue(0xffffff)]
        public Color Color
        {
            get { return base.Panel.Color; }
            set { base.Panel.Color = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        public SignalTeeCollection Signals
        {
            get { return DspCollection() as SignalTeeCollection; }
        }
    }

    /// <summary>
    /// Base for the typed item collections. It holds the owning chart, the BlockAssign flag and the
    /// update handler that items receive when they are added or inserted.
    /// </summary>
    public class SignalCollectionBase : CollectionBase
    {
        protected object fOwner;
        /// <summary>
        /// While true, the typed items' Input and Inputs setters ignore new values.
        /// </summary>
        public bool BlockAssign;
        /// <summary>
        /// Public so that typed items and collections can attach this handler to each new item.
        /// </summary>
        public TNotifyEvent fOnInputUpdated;

        [Browsable(false)]
        public event TNotifyEvent OnInputUpdated
        {
            add
            {
                this.fOnInputUpdated = value;
                for (int i = 0; i < this.Count; i++)
                {
                    (List[i] as DSPTeeItem).OnInputUpdated += value;
                }
            }
            remove
            {
                if (fOnInputUpdated == value)
                {
                    fOnInputUpdated = null;
                    for (int i = 0; i < Count; i++)
                    {
                        (List[i] as DSPTeeItem).OnInputUpdated -= value;
                    }
                }
            }
        }

        public SignalCollectionBase(object AOwner)
        {
            this.fOwner = AOwner;
        }

        /// <summary>
        /// Typed as TMtxCollectionItem. The typed collections hide this indexer with their own item
        /// type.
        /// </summary>
        public TMtxCollectionItem this[int index]
        {
            get { return (TMtxCollectionItem) List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// DSPTeeItem.LocateSeries casts this owner to TChart.
        /// </summary>
        public object Owner()
        {
            return this.fOwner;
        }
    }

    /// <summary>
    /// Links one analysis input to one chart series. fReference is this item's entry in the input's
    /// Reference list, registered with ReferenceRemoved as the callback so the binding is cleared
    /// when the input goes away.
    /// </summary>
    public class DSPTeeItem : TMtxCollectionItem
    {
        private string fCaption;
        private Zalveria.Signal.Single.TAnalysis fInput;
        private Zalveria.Signal.Single.TAnalysisList fInputs;
        private int fInputsItemIndex;
        protected TNotifyEvent fOnInputUpdated;
        private TReferenceList fReference;
        private Series fSeries;
        private string fSeriesName;

        /// <summary>
        /// Add replaces the stored handler, so an item raises at most one handler.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnInputUpdated
        {
            add
            {
                this.fOnInputUpdated = value;
            }
            remove
            {
                if (this.fOnInputUpdated == value)
                {
                    this.fOnInputUpdated = null;
                }
            }
        }

        /// <summary>
        /// Stores the collection as owner. The parameterless constructor leaves the owner null, so
        /// LocateSeries does nothing on such an item.
        /// </summary>
        public DSPTeeItem(SignalCollectionBase Collection) : base(Collection)
        {
            this.FOwner = Collection;
            this.fReference = new TReferenceList(this);
        }

        public DSPTeeItem() : base(null)
        {
            this.fReference = new TReferenceList(this);
        }

        /// <summary>
        /// Copies InputsItemIndex, Series and Caption, but not Input or Inputs. If this item has no
        /// Inputs list, InputsItemIndex is simply stored.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is DSPTeeItem)
            {
                this.InputsItemIndex = (Source as DSPTeeItem).InputsItemIndex;
                this.Series = (Source as DSPTeeItem).Series;
                this.Caption = (Source as DSPTeeItem).Caption;
            }
            else
            {
                base.Assign(Source);
            }
        }

        /// <summary>
        /// Raises OnInputUpdated with this item as sender. AnalysisChart.NotifyChartUpdate matches
        /// that sender by reference to find the index to redraw.
        /// </summary>
        public override void CustomEvent(object Sender)
        {
            if (this.fOnInputUpdated != null)
            {
                this.fOnInputUpdated(this);
            }
        }

        /// <summary>
        /// Clears the fields directly, without going through the setters, so no Reference entries
        /// are removed.
        /// </summary>
        public void Free()
        {
            this.Reset();
        }

        /// <summary>
        /// The loop does not stop at the first match, so when several series share the title the
        /// last one wins. The owner must be a TChart for the cast to succeed.
        /// </summary>
        public void LocateSeries()
        {
            if (this.Collection != null)
            {

                TChart tChart = (TChart) this.Collection.Owner();

                int num1 = 0;
                while (num1 < tChart.Series.Count)
                {
                    int index = num1;
                    if (object.Equals(tChart.Series[index].Title, SeriesName))
                    {
                        this.Series = tChart.Series[index];
                    }
                    num1++;
                }
            }
        }

        /// <summary>
        /// Callback registered through Reference.Add. It clears whichever binding, single or list,
        /// matches the object being removed.
        /// </summary>
        protected void ReferenceRemoved(object Sender)
        {
            if (object.Equals(this.Input, Sender))
            {
                this.Input = null;
            }
            if (object.Equals(this.Inputs, Sender))
            {
                this.Inputs = null;
            }
        }

        /// <summary>
        /// Like Free, this skips the setters and leaves Reference entries and InputsItemIndex as
        /// they are.
        /// </summary>
        public void Reset()
        {
            this.fInput = null;
            this.fInputs = null;
        }

        [Browsable(true)]
        public string Caption
        {
            get { return fCaption; }
            set { fCaption = value; }
        }

        /// <summary>
        /// Detaches from the old input, then registers with the new one. Setting a non-null input
        /// also drops any Inputs list. Setting null only detaches.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Bindable(true), Browsable(true)]
        public TAnalysis Input
        {
            get { return fInput; }
            set
            {
                if (!object.Equals(this.Input, value))
                {
                    if (this.fInput != null)
                    {
                        this.fInput.Reference.RemoveWithoutNotify(this.fReference);
                    }
                    this.fInput = value;
                    if (this.fInput != null)
                    {
                        this.fInput.Reference.Add(this.fReference, new TNotifyEvent(this.ReferenceRemoved), this);
                        if (this.fInputs != null)
                        {
                            this.fInputs.Reference.RemoveWithoutNotify(this.fReference);
                            // InputsItemIndex is reset while fInputs is still set, because its
                            // setter can detach from the selected list entry only while the list
                            // exists.
                            this.InputsItemIndex = -1;
                            this.Inputs = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches from the old list and keeps its index, resetting the index to -1 so the old
        /// entry is detached. It then registers with the new list, drops any single Input, and
        /// restores the old index if the new list is long enough. Example: index 3 with a new list
        /// of 5 keeps 3; with a list of 2 the index stays -1. If no list was set before, the stored
        /// index is left as is and no entry is registered.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Browsable(true), Bindable(true)]
        public TAnalysisList Inputs
        {
            get { return fInputs; }
            set
            {
                if (!object.Equals(this.fInputs, value))
                {
                    int num1 = -1;
                    if (this.fInputs != null)
                    {
                        this.fInputs.Reference.RemoveWithoutNotify(this.fReference);
                        num1 = this.fInputsItemIndex;
                        this.InputsItemIndex = -1;
                    }
                    this.fInputs = value;
                    if (this.fInputs != null)
                    {
                        this.fInputs.Reference.Add(this.fReference, new TNotifyEvent(this.ReferenceRemoved), null);
                        if (this.fInput != null)
                        {
                            this.fInput.Reference.RemoveWithoutNotify(this.fReference);
                        }
                        this.fInput = null;
                        if (Math387.CheckRange(0, num1, this.fInputs.Count - 1))
                        {
                            this.InputsItemIndex = num1;
                        }
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new SignalCollectionBase Collection
        {
            get { return (SignalCollectionBase) this.FOwner; }
            set { this.FOwner = value; }
        }

        /// <summary>
        /// Detaches from the previously selected entry and registers with the new one, but only for
        /// indexes that pass the range check. Without a list, the value is just stored and nothing
        /// is registered.
        /// </summary>
        [Browsable(true), RefreshProperties(RefreshProperties.Repaint)]
        public int InputsItemIndex
        {
            get { return fInputsItemIndex; }
            set
            {
                if (value != this.fInputsItemIndex)
                {
                    if (this.fInputs != null)
                    {
                        if (Math387.CheckRange(0, this.fInputsItemIndex, this.fInputs.Count - 1))
                        {
                            this.fInputs[this.fInputsItemIndex].Reference.RemoveWithoutNotify(this.fReference);
                        }
                        this.fInputsItemIndex = value;
                        if (Math387.CheckRange(0, this.fInputsItemIndex, this.fInputs.Count - 1))
                        {
                            this.fInputs[this.fInputsItemIndex].Reference.Add(this.fReference, new TNotifyEvent(this.ReferenceRemoved), this);
                        }
                    }
                    else
                    {
                        this.fInputsItemIndex = value;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the series only; it does not redraw or change the title.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Bindable(true), Browsable(true)]
        public Series Series
        {
            get { return fSeries; }
            set
            {
                if (!object.Equals(value, fSeries))
                {
                    this.fSeries = value;
                }
            }
        }

        /// <summary>
        /// With a series attached, the getter returns its title and caches it in fSeriesName.
        /// Setting a name while a series is attached renames that series instead of searching.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Browsable(true)]
        public string SeriesName
        {
            get
            {
                if (this.fSeries != null)
                {
                    string title = this.fSeries.Title;
                    this.fSeriesName = this.fSeries.Title;
                    return title;
                }
                return this.fSeriesName;
            }
            set
            {
                // With no series attached, the search uses the new name, because fSeriesName
                // is assigned before LocateSeries runs.
                this.fSeriesName = value;
                if (this.fSeries != null)
                {
                    this.fSeries.Title = value;
                }
                else
                {
                    this.LocateSeries();
                }
            }
        }
    }

    public class SignalTeeItem : DSPTeeItem
    {
        /// <summary>
        /// Throws unless the collection is a SignalTeeCollection. It then replaces the handler with
        /// the collection's current one, which may be null.
        /// </summary>
        public SignalTeeItem(SignalCollectionBase Collection) : base(Collection)
        {
            if ((Collection == null) || !(Collection is SignalTeeCollection))
            {
                throw new Exception("Collection = nil!");
            }
            this.fOnInputUpdated = null;
            base.OnInputUpdated += (Collection as SignalTeeCollection).fOnInputUpdated;
        }

        /// <summary>
        /// Leaves the collection null, so the BlockAssign check below is skipped and assignments
        /// always pass through.
        /// </summary>
        public SignalTeeItem()
        {
        }

        /// <summary>
        /// The base input may be any TAnalysis. This getter casts it to TSignal.
        /// </summary>
        [Bindable(true), RefreshProperties(RefreshProperties.Repaint), Browsable(true)]
        public new Zalveria.Signal.Single.TSignal Input
        {
            get { return (Zalveria.Signal.Single.TSignal) base.Input; }
            set
            {
                if ((base.Collection == null) || !(base.Collection as SignalTeeCollection).BlockAssign)
                {
                    base.Input = value;
                }
            }
        }

        /// <summary>
        /// Like Input, the assignment is ignored while the owning collection's BlockAssign is set.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Browsable(true), Bindable(true)]
        public new Zalveria.Signal.Single.TSignalList Inputs
        {
            get { return (Zalveria.Signal.Single.TSignalList) base.Inputs; }
            set
            {
                if ((base.Collection == null) || !(base.Collection as SignalTeeCollection).BlockAssign)
                {
                    base.Inputs = value;
                }
            }
        }
    }

    public class SignalTeeCollection : SignalCollectionBase
    {
        public SignalTeeCollection(object Collection) : base(Collection)
        {
        }

        public new SignalTeeItem this[int index]
        {
            get { return (SignalTeeItem) List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Growing calls Add() once per new item. Shrinking removes items from the end through
        /// List.RemoveAt, which skips the handler detach that Remove does. Example: going from
        /// Count 2 to 4 adds two items; going back to 1 removes index 3, then index 2, then index
        /// 1.
        /// </summary>
        public new int Count
        {
            get { return base.Count; }
            set
            {
                for (int i = Count; i < value; i++)
                {
                    Add();
                }
                for (int i = Count - 1; i >= value; i--)
                {
                    List.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Takes ownership of the item and gives it the collection handler, replacing any handler
        /// it had, before appending it.
        /// </summary>
        public int Add(SignalTeeItem value)
        {
            value.Collection = this;
            value.OnInputUpdated += this.fOnInputUpdated;
            return List.Add(value);
        }

        /// <summary>
        /// The new item is already subscribed by its constructor, and Add(value) sets the same
        /// handler again. The returned item is read back from the index that List.Add reports.
        /// </summary>
        public SignalTeeItem Add()
        {
            return (SignalTeeItem) List[Add(new SignalTeeItem(this))];
        }

        public int IndexOf(SignalTeeItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, SignalTeeItem value)
        {
            value.Collection = this;
            value.OnInputUpdated += this.fOnInputUpdated;
            List.Insert(index, value);
        }

        /// <summary>
        /// Re-binds every item whose series is unset by matching series titles against its stored
        /// name.
        /// </summary>
        public void LocateSeries()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].LocateSeries();
            }
        }

        /// <summary>
        /// Detaches the handler before removing the item.
        /// </summary>
        public void Remove(SignalTeeItem value)
        {
            value.OnInputUpdated -= this.fOnInputUpdated;
            List.Remove(value);
        }
    }

    public enum SignalMarkMode : byte
    {
        tmMaximum = 0,
        tmMinimum = 1,
        tmZeroCrossing = 2,
        tmFreeStyle = 3
    }

    public enum SignalSeriesDataType : byte
    {
        ssdHighLow = 0,
        ssdLine = 1
    }

    public enum SignalSeriesMode : byte
    {
        ssmHighLow = 0,
        ssmLine = 1,
        ssmAuto = 2
    }

    public enum SpectrumMarkMode : byte
    {
        mmSingle,
        mmHarmonic,
        mmSideBand,
        mmModes,
        mmFreeStyle
    }

    public enum SpectrumMarkType : byte
    {
        mtAmplt,
        mtPhase,
        mtAmpltPhase
    }

    /// <summary>
    /// SpectrumChart.SpectrumPart accepts only these two values and stores anything else as
    /// sppAmplt.
    /// </summary>
    public enum SpectrumPart : byte
    {
        sppAmplt,
        sppPhase
    }

    public class SpectrumTeeItem : DSPTeeItem
    {
        /// <summary>
        /// Unlike SignalTeeItem, this constructor copies the collection's handler straight into the
        /// field rather than going through the event accessor.
        /// </summary>
        public SpectrumTeeItem(SignalCollectionBase Collection) : base(Collection)
        {
            if ((Collection == null) || !(Collection is SpectrumTeeCollection))
            {
                throw new Exception("Collection = nil!");
            }
            this.fOnInputUpdated = (Collection as SpectrumTeeCollection).fOnInputUpdated;
        }

        public SpectrumTeeItem()
        {
        }

        [RefreshProperties(RefreshProperties.Repaint), Browsable(true), Bindable(true)]
        public new Zalveria.Signal.Single.TSpectrum Input
        {
            get { return (Zalveria.Signal.Single.TSpectrum) base.Input; }
            set
            {
                if ((base.Collection == null) || !(base.Collection as SpectrumTeeCollection).BlockAssign)
                {
                    base.Input = value;
                }
            }
        }

        [RefreshProperties(RefreshProperties.Repaint), Browsable(true), Bindable(true)]
        public new Zalveria.Signal.Single.TSpectrumList Inputs
        {
            get { return (Zalveria.Signal.Single.TSpectrumList) base.Inputs; }
            set
            {
                if ((base.Collection == null) || !(base.Collection as SpectrumTeeCollection).BlockAssign)
                {
                    base.Inputs = value;
                }
            }
        }
    }

    public class SpectrumTeeCollection : SignalCollectionBase
    {
        public SpectrumTeeCollection(object Collection) : base(Collection)
        {
        }

        /// <summary>
        /// Read-only indexer. The as-cast gives null for an entry that is not a SpectrumTeeItem.
        /// </summary>
        public new SpectrumTeeItem this[int index]
        {
            get { return (List[index] as SpectrumTeeItem); }
        }

        /// <summary>
        /// Works the same way as SignalTeeCollection.Count: Add() grows the list, and RemoveAt
        /// trims it from the end without detaching handlers.
        /// </summary>
        public new int Count
        {
            get { return base.Count; }
            set
            {
                for (int i = Count; i < value; i++)
                {
                    Add();
                }
                for (int i = Count - 1; i >= value; i--)
                {
                    List.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Sets the owner and the collection handler on the item, then appends it and returns its
        /// index.
        /// </summary>
        public int Add(SpectrumTeeItem value)
        {
            value.Collection = this;
            value.OnInputUpdated += this.fOnInputUpdated;
            return List.Add(value);
        }

        public SpectrumTeeItem Add()
        {
            return (SpectrumTeeItem) List[Add(new SpectrumTeeItem(this))];
        }

        public int IndexOf(SpectrumTeeItem value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Like Add, but places the item at index.
        /// </summary>
        public void Insert(int index, SpectrumTeeItem value)
        {
            value.Collection = this;
            value.OnInputUpdated += this.fOnInputUpdated;
            List.Insert(index, value);
        }

        public void LocateSeries()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].LocateSeries();
            }
        }

        /// <summary>
        /// Detaches the collection handler from the item before removing it.
        /// </summary>
        public void Remove(SpectrumTeeItem value)
        {
            value.OnInputUpdated -= this.fOnInputUpdated;
            this.List.Remove(value);
        }
    }

    public enum AxisScaleMode : byte
    {
        amNone = 0,
        amPeakHold = 1,
        amAuto = 2
    }
}
