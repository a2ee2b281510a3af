using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Several time-domain analyzers, one per channel. Items holds the TSignalAnalyzer components;
    /// MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update, Pull and
    /// PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalAnalyzerList
    {
        internal MtxComponentCollection<TSignalAnalyzer> FItems;

        internal TSignalAnalyzer GetItems(int index)
        {
            TSignalAnalyzer result = Alist[index] as TSignalAnalyzer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalAnalyzer Value)
        {
            throw new ENoOperation();
        }

        public TSignalAnalyzerList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalAnalyzerList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalAnalyzerList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalAnalyzer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalAnalyzer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalAnalyzer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSignalAnalyzer((Component)null);
            return result;
        }

        static TSignalAnalyzerList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several spectrum analyzers, one per channel. Items holds the TSpectrumAnalyzer components;
    /// MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update, Pull and
    /// PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSpectrumAnalyzerList
    {
        internal MtxComponentCollection<TSpectrumAnalyzer> FItems;

        internal TSpectrumAnalyzer GetItems(int index)
        {
            TSpectrumAnalyzer result = Alist[index] as TSpectrumAnalyzer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSpectrumAnalyzer Value)
        {
            throw new ENoOperation();
        }

        public TSpectrumAnalyzerList() : this((Component)null)
        {
            Site = null;
        }

        public TSpectrumAnalyzerList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSpectrumAnalyzerList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSpectrumAnalyzer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSpectrumAnalyzer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSpectrumAnalyzer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSpectrumAnalyzer((Component)null);
            return result;
        }

        static TSpectrumAnalyzerList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several bispectrum analyzers, one per channel. Items holds the TBiSpectrumAnalyzer
    /// components; MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update,
    /// Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TBiSpectrumAnalyzerList
    {
        internal MtxComponentCollection<TBiSpectrumAnalyzer> FItems;

        internal TBiSpectrumAnalyzer GetItems(int index)
        {
            TBiSpectrumAnalyzer result = Alist[index] as TBiSpectrumAnalyzer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TBiSpectrumAnalyzer Value)
        {
            throw new ENoOperation();
        }

        public TBiSpectrumAnalyzerList() : this((Component)null)
        {
            Site = null;
        }

        public TBiSpectrumAnalyzerList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TBiSpectrumAnalyzerList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TBiSpectrumAnalyzer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TBiSpectrumAnalyzer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TBiSpectrumAnalyzer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TBiSpectrumAnalyzer((Component)null);
            return result;
        }

        static TBiSpectrumAnalyzerList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several cross spectrum analyzers, one per channel. Items holds the TCrossSpectrumAnalyzer
    /// components; MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update,
    /// Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TCrossSpectrumAnalyzerList
    {
        internal MtxComponentCollection<TCrossSpectrumAnalyzer> FItems;

        internal TCrossSpectrumAnalyzer GetItems(int index)
        {
            TCrossSpectrumAnalyzer result = Alist[index] as TCrossSpectrumAnalyzer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TCrossSpectrumAnalyzer Value)
        {
            throw new ENoOperation();
        }

        public TCrossSpectrumAnalyzerList() : this((Component)null)
        {
            Site = null;
        }

        public TCrossSpectrumAnalyzerList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TCrossSpectrumAnalyzerList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TCrossSpectrumAnalyzer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TCrossSpectrumAnalyzer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TCrossSpectrumAnalyzer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TCrossSpectrumAnalyzer((Component)null);
            return result;
        }

        static TCrossSpectrumAnalyzerList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several spectrograms, one per channel. Items holds the TSpectrogram components; MatchInputs
    /// connects item i to Inputs[i] (or all items to one Input) and Update, Pull and PullUntilEnd
    /// run them all, as in the other lists.
    /// </summary>
    public partial class TSpectrogramList
    {
        internal MtxComponentCollection<TSpectrogram> FItems;

        internal TSpectrogram GetItems(int index)
        {
            TSpectrogram result = Alist[index] as TSpectrogram;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSpectrogram Value)
        {
            throw new ENoOperation();
        }

        public TSpectrogramList() : this((Component)null)
        {
            Site = null;
        }

        public TSpectrogramList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSpectrogramList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSpectrogram>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSpectrogram this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSpectrogram> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSpectrogram((Component)null);
            return result;
        }

        static TSpectrogramList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several signal statistics buffers, one per channel. Items holds the TSignalStatsBuffer
    /// components; MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update,
    /// Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalStatsBufferList
    {
        internal MtxComponentCollection<TSignalStatsBuffer> FItems;

        internal TSignalStatsBuffer GetItems(int index)
        {
            TSignalStatsBuffer result = Alist[index] as TSignalStatsBuffer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalStatsBuffer Value)
        {
            throw new ENoOperation();
        }

        public TSignalStatsBufferList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalStatsBufferList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalStatsBufferList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalStatsBuffer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalStatsBuffer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalStatsBuffer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSignalStatsBuffer((Component)null);
            return result;
        }

        static TSignalStatsBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several spectrum statistics buffers, one per channel. Items holds the TSpectrumStatsBuffer
    /// components; MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update,
    /// Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSpectrumStatsBufferList
    {
        internal MtxComponentCollection<TSpectrumStatsBuffer> FItems;

        internal TSpectrumStatsBuffer GetItems(int index)
        {
            TSpectrumStatsBuffer result = Alist[index] as TSpectrumStatsBuffer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSpectrumStatsBuffer Value)
        {
            throw new ENoOperation();
        }

        public TSpectrumStatsBufferList() : this((Component)null)
        {
            Site = null;
        }

        public TSpectrumStatsBufferList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSpectrumStatsBufferList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSpectrumStatsBuffer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSpectrumStatsBuffer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSpectrumStatsBuffer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSpectrumStatsBuffer((Component)null);
            return result;
        }

        static TSpectrumStatsBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several browse buffers, one per channel. Items holds the TSignalBrowseBuffer components;
    /// MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update, Pull and
    /// PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalBrowseBufferList
    {
        internal MtxComponentCollection<TSignalBrowseBuffer> FItems;

        internal TSignalBrowseBuffer GetItems(int index)
        {
            TSignalBrowseBuffer result = Alist[index] as TSignalBrowseBuffer;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalBrowseBuffer Value)
        {
            throw new ENoOperation();
        }

        public TSignalBrowseBufferList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalBrowseBufferList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalBrowseBufferList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalBrowseBuffer>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalBrowseBuffer this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalBrowseBuffer> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSignalBrowseBuffer((Component)null);
            return result;
        }

        static TSignalBrowseBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }

    /// <summary>
    /// Several saturation warnings, one per channel. Items holds the TSignalSaturationWarning
    /// components; MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update,
    /// Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalSaturationWarningList
    {
        internal MtxComponentCollection<TSignalSaturationWarning> FItems;

        internal TSignalSaturationWarning GetItems(int index)
        {
            TSignalSaturationWarning result = Alist[index] as TSignalSaturationWarning;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalSaturationWarning Value)
        {
            throw new ENoOperation();
        }

        public TSignalSaturationWarningList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalSaturationWarningList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalSaturationWarningList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalSaturationWarning>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalSaturationWarning this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalSaturationWarning> Items
        {
            get { return FItems; }
        }

        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get { return base.Inputs; }
            [param: In] set { base.Inputs = value; }
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSignalSaturationWarning((Component)null);
            return result;
        }

        static TSignalSaturationWarningList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
