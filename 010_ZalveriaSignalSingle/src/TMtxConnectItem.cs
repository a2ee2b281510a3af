using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// A connector item of a TConnectorsCollection: it knows its collection (the owner) and holds
    /// the collection's OnInputUpdated handler, which it raises when the component it connects to
    /// announces an update (CustomEvent, called by TAnalysis.UpdateNotify).
    /// </summary>
    public partial class TMtxConnectItem
    {
        protected internal object FOwner;
        protected internal TNotifyEvent FOnInputUpdated;
        protected internal bool Disposed_;

        public TMtxConnectItem(object Collection) : base(Collection)
        {
            FOwner = Collection;
        }

        public TMtxConnectItem() : this((object)null)
        {
        }

        /// <summary>Makes Collection the owner of the item (the collection adding or inserting it).</summary>
        public void SetOwner(object Collection)
        {
            FOwner = Collection;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnInputUpdated() { TNotifyEvent result = FOnInputUpdated; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnInputUpdated([In] TNotifyEvent Value) { FOnInputUpdated = Value; }

        /// <summary>One handler: add replaces the previous one, remove clears it.</summary>
        [Browsable(false)]
        public event TNotifyEvent OnInputUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnInputUpdated(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { set_OnInputUpdated(null); }
        }

        /// <summary>The connected component was updated: raises OnInputUpdated with this item as sender.</summary>
        public override void CustomEvent(object Sender)
        {
            if (FOnInputUpdated != null) FOnInputUpdated(this);
        }

        public virtual void Dispose()
        {
            Disposed_ = true;
        }

        static TMtxConnectItem()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
