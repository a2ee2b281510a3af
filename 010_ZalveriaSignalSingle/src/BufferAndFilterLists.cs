/*
 * Groups components of the signal-processing unit: five typed lists that each hold one kind of
 * signal element, a growable sample store, a list that pairs real and imaginary source lists into
 * complex items, and a block-wise spectrum smoother. Every list class reads its elements from the
 * inherited Alist by index and cast, supplies new elements through its AddItem override, and
 * rejects indexed assignment with ENoOperation. The five typed lists also re-expose the inherited
 * Inputs to the property grid and keep an MtxComponentCollection for designer serialization.
 * TSignalStoreBuffer keeps Data allocated at a capacity above its used length, grows it by
 * IncrementStep and trims it to MaxBufferLength on each update. TSpectrumFilter median-filters FFT
 * magnitudes in blocks of 1024 samples, and every class runs the SignalProcessing unit's type
 * initializer from its own static constructor.
 */
namespace Zalveria.Signal.Single
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Zalveria.Math.Single;
    using Zalveria.Math.Single.Controls;
    using Zalveria.Math.Single.Units;
    using Zalveria.Signal.Single.Units;

    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalBufferList), "TSignalBufferList.bmp")]
    [DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(CodeDomSerializer))]
    [ToolboxItem(true)]
    public partial class TSignalBufferList : TSignalList
    {
        /// <summary>
        /// Typed collection over this list, created by the parameterless constructor with this list
        /// as its argument; the Items property hands it to the designer serializer.
        /// </summary>
        internal MtxComponentCollection<TSignalBuffer> FItems;

        /// <summary>
        /// Reads the element at index from the inherited Alist; the as cast yields null rather than
        /// throwing when the stored object is not a TSignalBuffer.
        /// </summary>
        internal TSignalBuffer GetItems(int index)
        {
            TSignalBuffer __result;
            __result = Alist[index] as TSignalBuffer;
            return __result;
        }

        /// <summary>
        /// Backs the indexer setter, so any assignment such as list[0] = buffer raises
        /// ENoOperation; elements are read here but not replaced by index.
        /// </summary>
        internal void SetItems(int index, [In] TSignalBuffer Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Runs the Component-owner constructor with no owner first, then clears Site and creates
        /// FItems around this list, so FItems exists only after this path or the IContainer path.
        /// </summary>
        public TSignalBufferList() : this((Component)null)
        {
            Site = null;
            FItems = new MtxComponentCollection<TSignalBuffer>(this);
        }

        /// <summary>
        /// Builds the list through the parameterless constructor, which creates FItems, and then
        /// registers it in the given container.
        /// </summary>
        public TSignalBufferList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Indexed access hidden from the property grid; reads go through GetItems and writes
        /// always throw.
        /// </summary>
        [Browsable(false)]
        [IndexerName("DefaultItems")]
        public TSignalBuffer this[int index]
        {
            get
            {
                TSignalBuffer __result = default(TSignalBuffer);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Exposes FItems with content serialization so the designer writes out the contained
        /// buffers rather than a reference to the collection.
        /// </summary>
        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public MtxComponentCollection<TSignalBuffer> Items
        {
            get
            {
                MtxComponentCollection<TSignalBuffer> __result = default(MtxComponentCollection<TSignalBuffer>);
                __result = FItems;
                return __result;
            }
        }

        /// <summary>
        /// Hides the inherited Inputs with the same TAnalysisList type only to mark it Browsable;
        /// both accessors forward to the base property unchanged.
        /// </summary>
        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get
            {
                TAnalysisList __result = default(TAnalysisList);
                __result = base.Inputs;
                return __result;
            }

            [param: In]
            set
            {
                base.Inputs = value;
            }
        }

        /// <summary>
        /// Element factory for this list: each call returns a fresh TSignalBuffer built with no
        /// owner.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalBuffer((Component)null);
            return __result;
        }
        /// <summary>
        /// Forces the SignalProcessing unit's type initializer to run before this class is first
        /// used.
        /// </summary>
        static TSignalBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Passes the owner to TSignalList; this path alone does not create FItems.
        /// </summary>
        public TSignalBufferList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalFilterList), "TSignalFilterList.bmp")]
    [DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(CodeDomSerializer))]
    [Designer("Zalveria.Signal.SignalFilterListEditor,Zalveria")]
    [DesignerCategory("Component")]
    [ToolboxItem(true)]
    public partial class TSignalFilterList : TSignalList
    {
        /// <summary>
        /// Collection of filters created by the parameterless constructor and serialized as content
        /// through Items.
        /// </summary>
        internal MtxComponentCollection<TSignalFilter> FItems;

        /// <summary>
        /// Casts the Alist entry at index with as, giving null when it holds something other than a
        /// TSignalFilter.
        /// </summary>
        internal TSignalFilter GetItems(int index)
        {
            TSignalFilter __result;
            __result = Alist[index] as TSignalFilter;
            return __result;
        }

        /// <summary>
        /// Every indexed write on the filter list ends here and raises ENoOperation.
        /// </summary>
        internal void SetItems(int index, [In] TSignalFilter Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Builds with no owner, clears Site, then wraps this list in FItems.
        /// </summary>
        public TSignalFilterList() : this((Component)null)
        {
            Site = null;
            FItems = new MtxComponentCollection<TSignalFilter>(this);
        }

        /// <summary>
        /// FItems already exists from the chained constructor when the container adds the list.
        /// </summary>
        public TSignalFilterList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Hidden from the grid; the getter casts through GetItems, the setter always throws.
        /// </summary>
        [IndexerName("DefaultItems")]
        [Browsable(false)]
        public TSignalFilter this[int index]
        {
            get
            {
                TSignalFilter __result = default(TSignalFilter);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Designer-visible collection of the filters, written out element by element.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ZalveriaSerializableList]
        [Browsable(true)]
        public MtxComponentCollection<TSignalFilter> Items
        {
            get
            {
                MtxComponentCollection<TSignalFilter> __result = default(MtxComponentCollection<TSignalFilter>);
                __result = FItems;
                return __result;
            }
        }

        /// <summary>
        /// Re-declared only to show Inputs in the property grid; reads and writes reach
        /// base.Inputs.
        /// </summary>
        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get
            {
                TAnalysisList __result = default(TAnalysisList);
                __result = base.Inputs;
                return __result;
            }

            [param: In]
            set
            {
                base.Inputs = value;
            }
        }

        /// <summary>
        /// Returns a new owner-less TSignalFilter as the element for this list.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalFilter((Component)null);
            return __result;
        }
        /// <summary>
        /// Makes the SignalProcessing unit initialize before TSignalFilterList is used.
        /// </summary>
        static TSignalFilterList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Owner-based constructor; leaves FItems unset.
        /// </summary>
        public TSignalFilterList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalGeneratorList), "TSignalGeneratorList.bmp")]
    [DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(CodeDomSerializer))]
    [Designer("Zalveria.Signal.SignalGeneratorListEditor,Zalveria")]
    [DesignerCategory("Component")]
    [ToolboxItem(true)]
    public partial class TSignalGeneratorList : TSignalList
    {
        /// <summary>
        /// Generator collection, created only by the parameterless constructor chain.
        /// </summary>
        internal MtxComponentCollection<TSignalGenerator> FItems;

        /// <summary>
        /// Returns the Alist entry as a TSignalGenerator, or null when the cast fails.
        /// </summary>
        internal TSignalGenerator GetItems(int index)
        {
            TSignalGenerator __result;
            __result = Alist[index] as TSignalGenerator;
            return __result;
        }

        /// <summary>
        /// Replacing a generator by index raises ENoOperation.
        /// </summary>
        internal void SetItems(int index, [In] TSignalGenerator Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Chains to the owner constructor with null, clears Site and creates FItems.
        /// </summary>
        public TSignalGeneratorList() : this((Component)null)
        {
            Site = null;
            FItems = new MtxComponentCollection<TSignalGenerator>(this);
        }

        /// <summary>
        /// Adds the fully built list, FItems included, to the container.
        /// </summary>
        public TSignalGeneratorList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Grid-hidden indexer over GetItems and SetItems.
        /// </summary>
        [IndexerName("DefaultItems")]
        [Browsable(false)]
        public TSignalGenerator this[int index]
        {
            get
            {
                TSignalGenerator __result = default(TSignalGenerator);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Same TAnalysisList as the base; re-declared so the designer lists it.
        /// </summary>
        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get
            {
                TAnalysisList __result = default(TAnalysisList);
                __result = base.Inputs;
                return __result;
            }

            [param: In]
            set
            {
                base.Inputs = value;
            }
        }

        /// <summary>
        /// Serializes the generators as content of the collection.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ZalveriaSerializableList]
        public MtxComponentCollection<TSignalGenerator> Items
        {
            get
            {
                MtxComponentCollection<TSignalGenerator> __result = default(MtxComponentCollection<TSignalGenerator>);
                __result = FItems;
                return __result;
            }
        }

        /// <summary>
        /// Supplies a new TSignalGenerator with no owner.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalGenerator((Component)null);
            return __result;
        }
        /// <summary>
        /// Triggers the SignalProcessing unit's static initialization.
        /// </summary>
        static TSignalGeneratorList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Hands the owner to TSignalList without creating FItems.
        /// </summary>
        public TSignalGeneratorList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalIncBufferList), "TSignalIncBufferList.bmp")]
    [DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(CodeDomSerializer))]
    [ToolboxItem(true)]
    public partial class TSignalIncBufferList : TSignalList
    {
        /// <summary>
        /// Typed collection for the incremental buffers, created in the parameterless constructor.
        /// </summary>
        internal MtxComponentCollection<TSignalIncBuffer> FItems;

        /// <summary>
        /// Casts the Alist entry to TSignalIncBuffer; another type gives null.
        /// </summary>
        internal TSignalIncBuffer GetItems(int index)
        {
            TSignalIncBuffer __result;
            __result = Alist[index] as TSignalIncBuffer;
            return __result;
        }

        /// <summary>
        /// Indexed assignment is refused with ENoOperation.
        /// </summary>
        internal void SetItems(int index, [In] TSignalIncBuffer Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Null owner first, then Site cleared and FItems created.
        /// </summary>
        public TSignalIncBufferList() : this((Component)null)
        {
            Site = null;
            FItems = new MtxComponentCollection<TSignalIncBuffer>(this);
        }

        /// <summary>
        /// Registers the list in the container after FItems exists.
        /// </summary>
        public TSignalIncBufferList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Reads cast through GetItems; writes throw.
        /// </summary>
        [IndexerName("DefaultItems")]
        [Browsable(false)]
        public TSignalIncBuffer this[int index]
        {
            get
            {
                TSignalIncBuffer __result = default(TSignalIncBuffer);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Content-serialized view of FItems for the designer.
        /// </summary>
        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public MtxComponentCollection<TSignalIncBuffer> Items
        {
            get
            {
                MtxComponentCollection<TSignalIncBuffer> __result = default(MtxComponentCollection<TSignalIncBuffer>);
                __result = FItems;
                return __result;
            }
        }

        /// <summary>
        /// Forwards to base.Inputs; the re-declaration adds Browsable(true).
        /// </summary>
        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get
            {
                TAnalysisList __result = default(TAnalysisList);
                __result = base.Inputs;
                return __result;
            }

            [param: In]
            set
            {
                base.Inputs = value;
            }
        }

        /// <summary>
        /// Each new element is an owner-less TSignalIncBuffer.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalIncBuffer((Component)null);
            return __result;
        }
        /// <summary>
        /// Runs the SignalProcessing unit's type initializer ahead of first use.
        /// </summary>
        static TSignalIncBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Owner constructor used by the chain; FItems stays unset on this path alone.
        /// </summary>
        public TSignalIncBufferList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalStoreBufferList), "TSignalStoreBufferList.bmp")]
    [DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(CodeDomSerializer))]
    [ToolboxItem(true)]
    public partial class TSignalStoreBufferList : TSignalList
    {
        /// <summary>
        /// Holds the TSignalStoreBuffer elements for designer serialization.
        /// </summary>
        internal MtxComponentCollection<TSignalStoreBuffer> FItems;

        /// <summary>
        /// Returns the Alist entry as a TSignalStoreBuffer, or null on a type mismatch.
        /// </summary>
        internal TSignalStoreBuffer GetItems(int index)
        {
            TSignalStoreBuffer __result;
            __result = Alist[index] as TSignalStoreBuffer;
            return __result;
        }

        /// <summary>
        /// Raises ENoOperation for every indexed write.
        /// </summary>
        internal void SetItems(int index, [In] TSignalStoreBuffer Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Chains with a null owner, clears Site and builds FItems.
        /// </summary>
        public TSignalStoreBufferList() : this((Component)null)
        {
            Site = null;
            FItems = new MtxComponentCollection<TSignalStoreBuffer>(this);
        }

        /// <summary>
        /// Container registration after the list and FItems are built.
        /// </summary>
        public TSignalStoreBufferList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Indexer hidden from the grid; setter always throws through SetItems.
        /// </summary>
        [IndexerName("DefaultItems")]
        [Browsable(false)]
        public TSignalStoreBuffer this[int index]
        {
            get
            {
                TSignalStoreBuffer __result = default(TSignalStoreBuffer);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Lets the designer write each stored buffer as collection content.
        /// </summary>
        [ZalveriaSerializableList]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public MtxComponentCollection<TSignalStoreBuffer> Items
        {
            get
            {
                MtxComponentCollection<TSignalStoreBuffer> __result = default(MtxComponentCollection<TSignalStoreBuffer>);
                __result = FItems;
                return __result;
            }
        }

        /// <summary>
        /// Exposes the inherited Inputs in the grid with no change in behavior.
        /// </summary>
        [Browsable(true)]
        public new TAnalysisList Inputs
        {
            get
            {
                TAnalysisList __result = default(TAnalysisList);
                __result = base.Inputs;
                return __result;
            }

            [param: In]
            set
            {
                base.Inputs = value;
            }
        }

        /// <summary>
        /// Supplies an owner-less TSignalStoreBuffer for the list.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalStoreBuffer((Component)null);
            return __result;
        }
        /// <summary>
        /// Ensures the SignalProcessing unit is initialized first.
        /// </summary>
        static TSignalStoreBufferList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Passes the owner on; FItems is not created here.
        /// </summary>
        public TSignalStoreBufferList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [ToolboxBitmap(typeof(TSignalStoreBuffer), "TSignalStoreBuffer.bmp")]
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxItem(true)]
    public partial class TSignalStoreBuffer : TSignal
    {
        /// <summary>
        /// Growth factor for capacity, kept within 1 to 100 by SetIncrementStep; the constructor
        /// sets 1.5.
        /// </summary>
        internal float FIncrementStep;

        /// <summary>
        /// Allocated capacity of Data in samples, which may exceed the used length; set by growth
        /// and zeroed by Reset.
        /// </summary>
        internal int FActualBufferSize;

        /// <summary>
        /// Value kept by InitialBufferSize, clamped to 0 through 536870911.
        /// </summary>
        internal int FInitialBufferSize;

        /// <summary>
        /// Retention limit read by InternalUpdate; any value of 0 or below, including the
        /// constructor's -1, leaves the buffer unbounded.
        /// </summary>
        internal int FMaxBufferSize;

        /// <summary>
        /// Clamps the factor, so 0.5 becomes 1 and 250 becomes 100; with 1 the capacity grows only
        /// to the needed size, apart from the floor of 64.
        /// </summary>
        internal void SetIncrementStep([In] float Value)
        {
            FIncrementStep = Math387.EnsureRange(1, Value, 100);
        }

        internal void SetActualBufferSize([In] int Value)
        {
        }

        /// <summary>
        /// Clamps to 0 through 536870911, so -5 is stored as 0.
        /// </summary>
        internal void SetInitialBufferSize([In] int Value)
        {
            FInitialBufferSize = Math387.EnsureRange(0, Value, 536870911);
        }

        /// <summary>
        /// Stored without clamping; InternalUpdate only tests whether it is above zero.
        /// </summary>
        internal void SetMaxBufferSize([In] int Value)
        {
            FMaxBufferSize = Value;
        }

        /// <summary>
        /// Appends the whole Input block after the current samples. Data is set to its full
        /// allocation, grown when needed, filled at offset oldLength, and its visible sub-range is
        /// then set to the new used length. For example, with Length 100, capacity 100, an Input of
        /// 20 and step 1.5, 120 exceeds 100, so the value passed to the conversion is Max(64, 180)
        /// = 180, and the 20 samples land at 100 to 119.
        /// </summary>
        internal void PushDataInBuffer()
        {
            int oldLength;
            oldLength = Length;
            Data.EnableSubrange();
            Data.SetFullRange();
            if (oldLength + Input.Length > FActualBufferSize)
            {
                // The grown capacity comes from the required length times IncrementStep, with 64
                // as the floor, passed through the conversion and cast to int.
                FActualBufferSize = (int)Borland.Delphi.Units.System.__nc995c433d07adee8dfab3c3e(Math387.Max(64, (oldLength + Input.Length) * FIncrementStep));
                Data.Resize(FActualBufferSize, false);
            }

            // Copies while the full range is active, so positions past the old used length lie
            // inside the allocation.
            Data.Copy(Input.Data, 0, oldLength, Input.Length);
            Data.SetSubRange(0, oldLength + Input.Length);
            Data.DisableSubrange();
        }

        /// <summary>
        /// Merges each Input block into the stored samples and always reports pipeOK. With a
        /// positive MaxBufferLength, a block that is shorter than the limit is appended and the
        /// result is then shortened to the limit. With no positive limit the block is appended and
        /// the buffer only grows.
        /// </summary>
        protected override TPipeState InternalUpdate()
        {
            TPipeState __result = default(TPipeState);
            __result = TPipeState.pipeOK;
            if (FMaxBufferSize > 0)
            {
                // A block at least as long as MaxBufferLength replaces the whole buffer with its
                // newest MaxBufferLength samples.
                if (Input.Length >= MaxBufferLength)
                {
                    Data.EnableSubrange();
                    Data.SetFullRange();
                    // Capacity never shrinks here; it rises to MaxBufferLength only when it is
                    // currently smaller.
                    FActualBufferSize = Math387.Max(MaxBufferLength, FActualBufferSize);
                    Data.Resize(FActualBufferSize, false);
                    Data.SetSubRange(0, MaxBufferLength);
                    Data.DisableSubrange();
                    // Copies from offset Input.Length - MaxBufferLength, so with a limit of 1000
                    // and a block of 1500 the samples from 500 through 1499 fill positions 0 to
                    // 999.
                    Data.Copy(Input.Data, Input.Length - MaxBufferLength, 0, MaxBufferLength);
                }
                else
                {
                    PushDataInBuffer();
                    // Shifts by the negative excess. With a limit of 1000, a Length of 900 and a
                    // block of 300, the Length becomes 1200, Shift(-200) runs and the Length ends
                    // at 1000; below the limit the offset is 0 and Shift does nothing.
                    Shift(-Math387.Max(Length - MaxBufferLength, 0));
                }
            }
            else
            {
                PushDataInBuffer();
            }

            return __result;
        }

        /// <summary>
        /// Appends a vector outside the pipeline, with the same growth rule as PushDataInBuffer.
        /// The visible sub-range is widened to oldLength + Src.Length before the copy, and full
        /// range is set only when the capacity has to grow.
        /// </summary>
        public void Append(TVec Src)
        {
            int oldLength;
            oldLength = Length;
            Data.EnableSubrange();
            if (oldLength + Src.Length > FActualBufferSize)
            {
                Data.SetFullRange();
                FActualBufferSize = (int)Borland.Delphi.Units.System.__nc995c433d07adee8dfab3c3e(Math387.Max(64, (oldLength + Src.Length) * FIncrementStep));
                Data.Resize(FActualBufferSize, false);
            }

            Data.SetSubRange(0, oldLength + Src.Length);
            Data.DisableSubrange();
            Data.Copy(Src, 0, oldLength, Src.Length);
        }

        /// <summary>
        /// Appends one sample. After Reset the capacity is 0, so the first call needs 1 and the
        /// value passed to the conversion is Max(64, 1.5) = 64; later calls write in place until
        /// the capacity is used up.
        /// </summary>
        public override void Append(float Sample)
        {
            int oldLength;
            oldLength = Length;
            Data.EnableSubrange();
            if (oldLength + 1 > FActualBufferSize)
            {
                Data.SetFullRange();
                FActualBufferSize = (int)Borland.Delphi.Units.System.__nc995c433d07adee8dfab3c3e(Math387.Max(64, (oldLength + 1) * FIncrementStep));
                Data.Resize(FActualBufferSize, false);
            }

            Data.SetSubRange(0, oldLength + 1);
            Data.DisableSubrange();
            // Writes through Values at oldLength, which lies inside the sub-range widened just
            // above.
            Data.Values[oldLength] = Sample;
        }

        /// <summary>
        /// Runs the base reset, empties Data and sets the capacity to the resulting Data.Length of
        /// 0, so the next append starts the growth again from the floor of 64.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Data.EnableSubrange();
            Data.SetFullRange();
            Data.Length = 0;
            FActualBufferSize = Data.Length;
            Data.SetSubRange(0, 0);
            Data.DisableSubrange();
        }

        /// <summary>
        /// Moves the stored samples by Offset and adjusts the used length by the same amount; an
        /// Offset of 0 does nothing. A negative Offset shortens the length, never below 0, so an
        /// Offset of -80 on 50 samples leaves 0. A positive Offset grows the capacity when needed,
        /// shifts, zeroes the first Offset samples and lengthens the buffer.
        /// </summary>
        public void Shift(int Offset)
        {
            if (Offset != 0)
            {
                Data.EnableSubrange();
                int oldLength;
                oldLength = Length;
                Data.SetFullRange();
                if (Offset < 0)
                {
                    Data.Shift(Offset, 0, oldLength);
                }
                else
                {
                    if (oldLength + Offset > FActualBufferSize)
                    {
                        // The growth here has no floor of 64: with 10 samples, a capacity of 12
                        // and an Offset of 5, the value passed to the conversion is 15 × 1.5 =
                        // 22.5.
                        FActualBufferSize = (int)Borland.Delphi.Units.System.__nc995c433d07adee8dfab3c3e((oldLength + Offset) * FIncrementStep);
                        Data.Resize(FActualBufferSize, false);
                    }

                    Data.Shift(Offset, 0, Length);
                    // Clears the Offset positions at the start that the shift vacated.
                    Data.SetZero(0, Offset);
                }

                // Max with 0 keeps the sub-range length non-negative when a negative Offset
                // exceeds the stored count.
                Data.SetSubRange(0, Math387.Max(oldLength + Offset, 0));
                Data.DisableSubrange();
            }
        }

        /// <summary>
        /// Default settings: InitialBufferSize 16 and IncrementStep 1.5 go through their clamping
        /// setters, the retention limit of -1 means unbounded, and Data starts empty with a
        /// capacity of 0.
        /// </summary>
        public TSignalStoreBuffer(Component AOwner)
            : base(AOwner)
        {
            InitialBufferSize = 16;
            IncrementStep = (float)1.5;
            UsesInputs = true;
            FMaxBufferSize = -1;
            Data.Length = 0;
        }

        public TSignalStoreBuffer() : this((Component)null)
        {
            this.Site = null;
        }

        public TSignalStoreBuffer(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Retention limit in samples; InternalUpdate trims to it only when it is above 0.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("If this property is bigger than 0, only latest MaxBufferSize samples will be retained in the buffer.")]
        [DefaultValue(-1)]
        public int MaxBufferLength
        {
            get
            {
                int __result = default(int);
                __result = FMaxBufferSize;
                return __result;
            }

            [param: In]
            set
            {
                SetMaxBufferSize(value);
            }
        }

        /// <summary>
        /// Reads and writes the clamped FInitialBufferSize.
        /// </summary>
        [DefaultValue(16)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Defines the initial size of the buffer in the number of samples.")]
        public int InitialBufferSize
        {
            get
            {
                int __result = default(int);
                __result = FInitialBufferSize;
                return __result;
            }

            [param: In]
            set
            {
                SetInitialBufferSize(value);
            }
        }

        /// <summary>
        /// Reports FActualBufferSize, the capacity last set by growth, by InternalUpdate or by
        /// Reset.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Current buffer size in number of samples.")]
        public int ActualBufferSize
        {
            get
            {
                int __result = default(int);
                __result = FActualBufferSize;
                return __result;
            }

            [param: In]
            set
            {
                SetActualBufferSize(value);
            }
        }

        /// <summary>
        /// Growth factor applied to the required length whenever the capacity is exceeded; the
        /// setter clamps it to 1 through 100.
        /// </summary>
        [Category("Behavior")]
        [Description("When the buffer is too small to store a new block of data, it will be increased at least by a factor of IncrementStep.")]
        [DefaultValue(1.5)]
        [Browsable(true)]
        public float IncrementStep
        {
            get
            {
                float __result = default(float);
                __result = FIncrementStep;
                return __result;
            }

            [param: In]
            set
            {
                SetIncrementStep(value);
            }
        }

        /// <summary>
        /// Accessor-style method marked SpecialName that returns the inherited Input typed as
        /// TSignal.
        /// </summary>
        [SpecialName]
        public new TSignal get_Input()
        {
            TSignal __result = default(TSignal);
            __result = base.Input;
            return __result;
        }

        /// <summary>
        /// Forwards the assignment to the inherited Input.
        /// </summary>
        [SpecialName]
        public new void set_Input([In] TSignal Value)
        {
            base.Input = Value;
        }

        /// <summary>
        /// Reports the base class's decision on whether Input is stored.
        /// </summary>
        public new bool stored_Input()
        {
            bool __result = default(bool);
            __result = base.stored_Input();
            return __result;
        }
        /// <summary>
        /// Runs the SignalProcessing unit's type initializer before TSignalStoreBuffer is used.
        /// </summary>
        static TSignalStoreBuffer()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxBitmap(typeof(TSignalToComplexList), "TSignalToComplexList.bmp")]
    [ToolboxItem(false)]
    public partial class TSignalToComplexList : TSignalList
    {
        /// <summary>
        /// Source list whose items become the real parts, item i going to element i in
        /// InternalMatchInputs.
        /// </summary>
        internal TSignalList FRealInputs;

        /// <summary>
        /// Source list for the imaginary parts, paired with FRealInputs by index.
        /// </summary>
        internal TSignalList FImagInputs;

        /// <summary>
        /// Casts the Alist entry to TSignalToComplex, giving null for another type.
        /// </summary>
        internal TSignalToComplex GetItems(int index)
        {
            TSignalToComplex __result;
            __result = Alist[index] as TSignalToComplex;
            return __result;
        }

        /// <summary>
        /// Indexed writes raise ENoOperation; the elements are wired through RealInputs and
        /// ImagInputs instead.
        /// </summary>
        internal void SetItems(int index, [In] TSignalToComplex Value)
        {
            throw new ENoOperation();
        }

        /// <summary>
        /// Stores the list only; the pairing is applied at the next InternalMatchInputs.
        /// </summary>
        internal void SetImagInputs([In] TSignalList Value)
        {
            FImagInputs = Value;
        }

        /// <summary>
        /// Stores the list without any check; the counts are compared in InternalMatchInputs.
        /// </summary>
        internal void SetRealInputs([In] TSignalList Value)
        {
            FRealInputs = Value;
        }

        /// <summary>
        /// Supplies an owner-less TSignalToComplex as the element type.
        /// </summary>
        protected override TMtxComponent AddItem()
        {
            TMtxComponent __result = default(TMtxComponent);
            __result = new TSignalToComplex((Component)null);
            return __result;
        }

        /// <summary>
        /// Checks that the two source lists match in size, runs the base matching, then sizes this
        /// list to RealInputs.Count and wires item i to RealInputs[i] and ImagInputs[i]. Two lists
        /// of 3 give 3 items; counts of 3 and 2 raise before the base matching runs. When either
        /// list is null, only the base matching happens.
        /// </summary>
        protected override void InternalMatchInputs()
        {
            if (RealInputs != null && ImagInputs != null && RealInputs.Count != ImagInputs.Count)
            {
                Math387.ERaise("RealInputs.Count <> ImagInputs.Count");
            }

            base.InternalMatchInputs();
            if (RealInputs != null && ImagInputs != null)
            {
                // Sets Count before the loops so that this[loop] has an element for every source
                // index.
                Count = RealInputs.Count;
                int loop;
                int to_;
                for (loop = 0, to_ = Count - 1; loop <= to_; loop++)
                {
                    this[loop].RealInput = RealInputs[loop];
                }

                for (loop = 0, to_ = Count - 1; loop <= to_; loop++)
                {
                    this[loop].ImagInput = ImagInputs[loop];
                }
            }
        }

        /// <summary>
        /// Builds with no owner and clears Site; this list keeps no typed collection field.
        /// </summary>
        public TSignalToComplexList() : this((Component)null)
        {
            Site = null;
        }

        /// <summary>
        /// Registers the list in the container after the parameterless construction.
        /// </summary>
        public TSignalToComplexList(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        /// <summary>
        /// Hidden from the grid; reads cast through GetItems and writes throw.
        /// </summary>
        [Browsable(false)]
        [IndexerName("Items")]
        public TSignalToComplex this[int index]
        {
            get
            {
                TSignalToComplex __result = default(TSignalToComplex);
                __result = GetItems(index);
                return __result;
            }

            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Bindable source of the real parts; the setter only stores the reference.
        /// </summary>
        [Browsable(true)]
        [Bindable(true)]
        public TSignalList RealInputs
        {
            get
            {
                TSignalList __result = default(TSignalList);
                __result = FRealInputs;
                return __result;
            }

            [param: In]
            set
            {
                SetRealInputs(value);
            }
        }

        /// <summary>
        /// Bindable source of the imaginary parts, matched by count against RealInputs.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        public TSignalList ImagInputs
        {
            get
            {
                TSignalList __result = default(TSignalList);
                __result = FImagInputs;
                return __result;
            }

            [param: In]
            set
            {
                SetImagInputs(value);
            }
        }
        /// <summary>
        /// Runs the SignalProcessing unit's type initializer first.
        /// </summary>
        static TSignalToComplexList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Passes the owner to TSignalList.
        /// </summary>
        public TSignalToComplexList(Component AOwner)
            : base(AOwner)
        {
        }
    }


    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    [ToolboxItem(false)]
    public partial class TSpectrumFilter : TSignal
    {
        /// <summary>
        /// Median window length, clamped to 2 through 1000 by the setter; the constructor leaves it
        /// at 0, so the filter copies its input until Smoothing is set.
        /// </summary>
        internal int FSmoothing;

        /// <summary>
        /// Clamps the window, so 1 becomes 2 and 5000 becomes 1000.
        /// </summary>
        internal void SetSmoothing([In] int Value)
        {
            FSmoothing = Math387.EnsureRange(2, Value, 1000);
        }

        /// <summary>
        /// With Smoothing of 3 or more, splits Input into blocks of 1024 samples and median-filters
        /// the magnitude spectrum of each block, keeping its phase. An input of 4096 samples gives
        /// 4 blocks, while 3000 leaves a remainder of 952 and raises an error. With a Smoothing
        /// below 3 the input is copied unchanged, and the state is always pipeOK.
        /// </summary>
        protected override TPipeState InternalUpdate()
        {
            TPipeState __result = default(TPipeState);
            int fftSize;
            int to_;
            int buffers;
            if (Smoothing >= 3)
            {
                TVec magnitude;
                TVec phase;
                TVec imag;
                // The three work vectors come from MtxVec.CreateIt and go back through FreeIt in
                // the finally block, even when the length check raises.
                MtxVec.CreateIt(out magnitude, out phase, out imag);
                try
                {
                    fftSize = 1024;
                    // Data is sized to the input length before the remainder check, so it has
                    // already changed size when the check raises.
                    Data.Size(Input.Data.Length);
                    buffers = Input.Data.Length / fftSize;
                    if ((Input.Data.Length % fftSize) != 0)
                    {
                        Math387.ERaise("Special filter error!");
                    }

                    int loop;
                    for (loop = 0, to_ = buffers - 1; loop <= to_; loop++)
                    {
                        // The input is windowed onto the block; FFT, filter and inverse FFT work in
                        // a work vector (a sub-range can not hold the FFT), copied to the block of Data.
                        Input.Data.SetSubRange(loop * fftSize, fftSize);
                        imag.FFT(Input.Data, false);
                        imag.CartToPolar(magnitude, phase);
                        // Median-filters the magnitudes with the Smoothing window, while the phase
                        // stays as computed by CartToPolar.
                        SignalUtils.MedianFilter(magnitude, FSmoothing, 0, -1);
                        imag.PolarToCart(magnitude, phase);
                        imag.IFFTToReal(false);
                        // Writes the filtered block back at the same offset it was read from, loop
                        // × 1024.
                        Data.Copy(imag, 0, loop * fftSize, fftSize);
                    }

                    // Restores the input's full range after the last block sub-range has been
                    // used.
                    Input.Data.SetFullRange();
                }
                finally
                {
                    MtxVec.FreeIt(ref magnitude, ref phase, ref imag);
                }
            }
            else
            {
                // Passthrough branch, used for the constructor's 0 and for a Smoothing of 2.
                Data.Copy(Input.Data);
            }

            __result = TPipeState.pipeOK;
            return __result;
        }

        /// <summary>
        /// Marks the filter as using inputs; Smoothing is left at 0.
        /// </summary>
        public TSpectrumFilter(Component AOwner)
            : base(AOwner)
        {
            UsesInputs = true;
        }

        /// <summary>
        /// The setter clamps the value to 2 through 1000; only values of 3 or more turn on the
        /// spectral filtering.
        /// </summary>
        [Browsable(true)]
        public int Smoothing
        {
            get
            {
                int __result = default(int);
                __result = FSmoothing;
                return __result;
            }

            [param: In]
            set
            {
                SetSmoothing(value);
            }
        }

        /// <summary>
        /// SpecialName accessor returning the inherited Input as a TSignal.
        /// </summary>
        [SpecialName]
        public new TSignal get_Input()
        {
            TSignal __result = default(TSignal);
            __result = base.Input;
            return __result;
        }

        /// <summary>
        /// Passes the value to the inherited Input.
        /// </summary>
        [SpecialName]
        public new void set_Input([In] TSignal Value)
        {
            base.Input = Value;
        }

        /// <summary>
        /// Forwards the stored check for Input to the base class.
        /// </summary>
        public new bool stored_Input()
        {
            bool __result = default(bool);
            __result = base.stored_Input();
            return __result;
        }
        /// <summary>
        /// Forces the SignalProcessing unit's initialization before TSpectrumFilter is first used.
        /// </summary>
        static TSpectrumFilter()
        {
            RuntimeHelpers.RunClassConstructor(typeof(global::Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
        }

        /// <summary>
        /// Chains to the owner constructor with null and then clears Site.
        /// </summary>
        public TSpectrumFilter() : this((Component)null)
        {
            this.Site = null;
        }

        /// <summary>
        /// Builds with no owner, then adds the filter to the container.
        /// </summary>
        public TSpectrumFilter(IContainer Container)
            : this()
        {
            Container.Add(this);
        }
    }
}
