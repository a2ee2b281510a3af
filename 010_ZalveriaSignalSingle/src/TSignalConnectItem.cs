using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// A connector to one analysis component (Input). The item registers itself in the input's
    /// Reference list, so TAnalysis.NotifyDirty can mark it Dirty when the input has new data,
    /// TAnalysis.UpdateNotify can raise its OnInputUpdated, and the input's removal clears it
    /// (ReferenceRemoved). Dirty is cleared when the consumer has used the data.
    /// </summary>
    public partial class TSignalConnectItem
    {
        protected internal TAnalysis FInput;
        internal bool FDirty;

        public TSignalConnectItem(object Collection) : base(Collection)
        {
        }

        public TSignalConnectItem() : this((object)null)
        {
        }

        /// <summary>Connects Value; the old input forgets this item and the data is not dirty yet.</summary>
        protected internal void SetInput([In] TAnalysis Value)
        {
            if (!object.ReferenceEquals(FInput, Value))
            {
                if (FInput != null) FInput.Reference.RemoveWithoutNotify(this);
                FInput = Value;
                FDirty = false;
                if (FInput != null) FInput.Reference.Add(this, ReferenceRemoved, this);
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        public TAnalysis Input
        {
            get { TAnalysis result = FInput; return result; }
            [param: In] set { SetInput(value); }
        }

        /// <summary>True while the input holds data this item's owner has not used yet.</summary>
        [Browsable(false)]
        public bool Dirty
        {
            get { return FDirty; }
            [param: In] set { FDirty = value; }
        }

        /// <summary>Takes over the input and the OnInputUpdated handler of Source (another connector item).</summary>
        public override void Assign(System.MarshalByRefObject Source)
        {
            TSignalConnectItem s = Source as TSignalConnectItem;
            if (s == null) { base.Assign(Source); return; }
            SetInput(s.FInput);
            FOnInputUpdated = s.FOnInputUpdated;
        }

        /// <summary>The connected component is going away: the item is left without input.</summary>
        public virtual void ReferenceRemoved(object Sender)
        {
            if (object.ReferenceEquals(Sender, FInput))
            {
                FInput = null;
                FDirty = false;
            }
        }

        public override void Dispose()
        {
            if (!Disposed_) SetInput(null);
            base.Dispose();
        }

        static TSignalConnectItem()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
