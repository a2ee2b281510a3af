using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// A component holding a list of components of one kind, which it owns. Descendants create
    /// their kind of item in AddItem; every item enters the list through the virtual Add, so a
    /// descendant can set it up there. Delete, Clear, lowering Count and freeing the list free items.
    /// </summary>
    [ToolboxItem(false)]
    public class TMtxComponentList : TMtxComponent
    {
        /// <summary>The items, in order.</summary>
        protected internal readonly List<TMtxComponent> Alist = new List<TMtxComponent>();

        private MtxComponentCollection<TMtxComponent> FItems;

        public TMtxComponentList() : this((Component)null) { }

        public TMtxComponentList(Component AOwner) : base(AOwner) { }

        /// <summary>Creates a new item of the list's kind (not yet in the list).</summary>
        protected virtual TMtxComponent AddItem()
        {
            return new TMtxComponent((Component)null);
        }

        /// <summary>Appends MtxComponent to the list.</summary>
        protected virtual void Add(TMtxComponent MtxComponent)
        {
            Alist.Add(MtxComponent);
        }

        internal void AddComponent(TMtxComponent MtxComponent)
        {
            Add(MtxComponent);
        }

        /// <summary>Number of items: raising it appends new items (AddItem, Add), lowering it frees the last ones.</summary>
        [Browsable(true), Category("Behavior"), Description("Number of components in the list.")]
        public int Count
        {
            get { return Alist.Count; }
            set
            {
                while (Alist.Count < value) Add(AddItem());
                while (Alist.Count > System.Math.Max(value, 0)) Delete(Alist.Count - 1);
            }
        }

        /// <summary>The items as a list of components.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MtxComponentCollection<TMtxComponent> Items
        {
            get { return FItems ?? (FItems = new MtxComponentCollection<TMtxComponent>(this)); }
        }

        /// <summary>Removes the item at Index from the list and frees it.</summary>
        public void Delete(int Index)
        {
            TMtxComponent c = Alist[Index];
            Alist.RemoveAt(Index);
            c.Free();
        }

        /// <summary>Frees all items.</summary>
        public void Clear()
        {
            Count = 0;
        }

        /// <summary>Creates a new item (AddItem, Add) and puts it at Index.</summary>
        public void Insert(int Index)
        {
            if (!Math387.CheckRange(0, Index, Alist.Count)) Math387.ERaise("Insert: Index out of range");
            Add(AddItem());
            Move(Alist.Count - 1, Index);
        }

        /// <summary>Takes the item at SrcIndex out and puts it back at DstIndex.</summary>
        public void Move(int SrcIndex, int DstIndex)
        {
            TMtxComponent c = Alist[SrcIndex];
            Alist.RemoveAt(SrcIndex);
            Alist.Insert(DstIndex, c);
        }

        /// <summary>Rotates the items: the item at i goes to (i + Offset) mod Count.</summary>
        public void Rotate(int Offset)
        {
            int n = Alist.Count;
            if (n == 0) return;
            TMtxComponent[] a = Alist.ToArray();
            for (int i = 0; i < n; i++) Alist[(int)(((i + (long)Offset) % n + n) % n)] = a[i];
        }

        /// <summary>Assigns the item at SrcIndex to each item whose index is in DstIndexes.</summary>
        public void Propagate(int SrcIndex, int[] DstIndexes)
        {
            TMtxComponent src = Alist[SrcIndex];
            foreach (int d in DstIndexes) Alist[d].Assign(src);
        }

        /// <summary>Frees the items with the list.</summary>
        public override void Destroy()
        {
            Clear();
            base.Destroy();
        }
    }
}
