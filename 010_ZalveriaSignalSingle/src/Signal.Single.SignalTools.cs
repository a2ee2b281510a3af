/*
 * Implements typed connector collections whose items each link to an upstream signal source.
 * TConnectorsCollection keeps one input-updated handler and pushes it into every item it holds.
 * TSignalCollection also copies that handler into each item it creates, adds or inserts, so old
 * and new items share the same handler. The typed indexers and the TSignalItem.Input property
 * narrow the base types with `as` casts. Each static constructor forces the SignalTools unit type
 * to initialise before the type is first used.
 */
using Borland.Delphi;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;
using Zalveria.Signal.Single.Units;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalTools")]
    public partial class TConnectorsCollection : TMtxCollection
    {
        /// <summary>
        /// Only one handler is held here. SetOnInputUpdated pushes it into the items already
        /// present, and TSignalCollection copies it into items added later.
        /// </summary>
        internal TNotifyEvent FOnInputUpdated;
        protected internal object FOwner;

        internal void SetOnInputUpdated([In] TNotifyEvent Value)
        {
            FOnInputUpdated = Value;
            checked
            {
                // Each current item is cast to TMtxConnectItem, so every item gets the same
                // handler object.
                int endM = Count - 1;
                for (int i = 0; (i <= endM); i++)
                    (get_Items(i) as TMtxConnectItem).set_OnInputUpdated(Value);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnInputUpdated() { TNotifyEvent result = FOnInputUpdated; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnInputUpdated([In] TNotifyEvent Value) { SetOnInputUpdated(Value); }

        [Browsable(false)]
        public event TNotifyEvent OnInputUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnInputUpdated(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                set_OnInputUpdated(null);
            }
        }

        static TConnectorsCollection()
        {
            // Runs the SignalTools class constructor before this type is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
    public partial class TAnalysisConnectorsCollection : TConnectorsCollection
    {
        internal TSignalConnectItem GetItems(int index)
        {
            // The `as` cast returns null when the item at index is not a TSignalConnectItem.
            TSignalConnectItem result = base.get_Items(index) as TSignalConnectItem;
            return result;
        }

        internal void SetItems(int index, [In] TSignalConnectItem Value)
        {
            // The value is copied into the item already at index rather than stored, so index must
            // already exist. The collection's handler is then applied again, so the item does not
            // keep a handler copied from Value.
            this[index].Assign(Value);
            this[index].set_OnInputUpdated(FOnInputUpdated);
        }

        [IndexerName("Items")]
        [Browsable(false)]
        public TSignalConnectItem this[int index]
        {
            get
            {
                TSignalConnectItem result = GetItems(index);
                return result;
            }
            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        static TAnalysisConnectorsCollection()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
    [TUnitName("Zalveria.Signal.Single.SignalTools")]
    public partial class TSignalCollection : TAnalysisConnectorsCollection
    {
        internal TSignalItem GetItems(int index)
        {
            TSignalItem result = base[index] as TSignalItem;
            return result;
        }

        internal void SetItems(int index, [In] TSignalItem Value)
        {
            base.SetItems(index, Value);
        }

        public override object Add()
        {
            // The constructor has already read the handler from this collection. It is set again
            // here before the item is stored.
            object result = new TSignalItem(this);
            (result as TSignalItem).set_OnInputUpdated(FOnInputUpdated);
            base.Add(result);
            return result;
        }

        public int Add(TSignalItem value)
        {
            // The owner and handler are set before base.Add stores the item. The index that
            // base.Add returns is passed back.
            value.SetOwner(this);
            value.set_OnInputUpdated(FOnInputUpdated);
            int result = base.Add(value);
            return result;
        }

        public int IndexOf(TSignalItem value)
        {
            int result = base.IndexOf(value);
            return result;
        }

        /// <summary>
        /// Sets the owner and, like Add, copies the shared handler into the inserted item.
        /// </summary>
        public void Insert(int Index, TSignalItem value)
        {
            value.SetOwner(this);
            value.set_OnInputUpdated(FOnInputUpdated);
            base.Insert(Index, value);
        }

        public void Remove(TSignalItem value)
        {
            base.Remove(value);
        }

        [IndexerName("Items")]
        [Browsable(false)]
        public TSignalItem this[int index]
        {
            get
            {
                TSignalItem result = GetItems(index);
                return result;
            }
            [param: In]
            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// The owning component is kept in FOwner.
        /// </summary>
        public TSignalCollection(Component AOwner)
        {
            FOwner = AOwner;
        }

        static TSignalCollection()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
    [TUnitName("Zalveria.Signal.Single.SignalTools")]
    public partial class TSignalItem : TSignalConnectItem
    {
        internal TSignal GetInput()
        {
            // Returns null when the connected input is not a TSignal.
            TSignal result = base.Input as TSignal;
            return result;
        }

        internal void SetInput([In] TSignal Value)
        {
            base.SetInput(Value);
        }

        public TSignalItem(object Collection) : base(Collection)
        {
            // A null collection and a collection of any other type are both rejected with the same
            // message.
            if (Collection == null || !(Collection is TSignalCollection))
                throw new Exception("Collection = nil!");
            FOnInputUpdated = (Collection as TSignalCollection).get_OnInputUpdated();
        }

        /// <summary>
        /// An item built this way has no owner and no handler until TSignalCollection.Add or Insert
        /// sets them.
        /// </summary>
        public TSignalItem() : base(null)
        { }

        [Bindable(true)]
        [Browsable(true)]
        public TSignal Input
        {
            get
            {
                TSignal result = GetInput();
                return result;
            }
            [param: In]
            set
            {
                SetInput(value);
            }
        }

        static TSignalItem()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
