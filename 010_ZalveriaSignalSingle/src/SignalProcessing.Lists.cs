using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// Several demultiplexers; the i-th item takes channel i of the interleaved input. Items holds
    /// the TSignalDemux components; MatchInputs connects item i to Inputs[i] (or all items to one
    /// Input) and Update, Pull and PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalDemuxList
    {
        internal MtxComponentCollection<TSignalDemux> FItems;

        internal TSignalDemux GetItems(int index)
        {
            TSignalDemux result = Alist[index] as TSignalDemux;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalDemux Value)
        {
            throw new ENoOperation();
        }

        public TSignalDemuxList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalDemuxList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalDemuxList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalDemux>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalDemux this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalDemux> Items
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
            // Item i takes channel i of the interleaved input.
            TSignalDemux result = new TSignalDemux((Component)null);
            result.Channel = Count;
            return result;
        }

        static TSignalDemuxList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }
    }

    /// <summary>
    /// Several multiplexers, one per channel group. Items holds the TSignalMux components;
    /// MatchInputs connects item i to Inputs[i] (or all items to one Input) and Update, Pull and
    /// PullUntilEnd run them all, as in the other lists.
    /// </summary>
    public partial class TSignalMuxList
    {
        internal MtxComponentCollection<TSignalMux> FItems;

        internal TSignalMux GetItems(int index)
        {
            TSignalMux result = Alist[index] as TSignalMux;
            return result;
        }

        /// <summary>Items are made by AddItem only, so replacing one by index always raises.</summary>
        internal void SetItems(int index, [In] TSignalMux Value)
        {
            throw new ENoOperation();
        }

        public TSignalMuxList() : this((Component)null)
        {
            Site = null;
        }

        public TSignalMuxList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalMuxList(Component AOwner) : base(AOwner)
        {
            FItems = new MtxComponentCollection<TSignalMux>(this);
        }

        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public new TSignalMux this[int index]
        {
            get { return GetItems(index); }
            [param: In] set { SetItems(index, value); }
        }

        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public new MtxComponentCollection<TSignalMux> Items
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
            TMtxComponent result = new TSignalMux((Component)null);
            return result;
        }

        static TSignalMuxList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }
    }
}
