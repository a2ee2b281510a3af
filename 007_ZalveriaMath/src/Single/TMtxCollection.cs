using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Item of a TMtxCollection (Delphi TCollectionItem). Collection is the collection that holds
    /// it; the constructor only records it, adding is left to the collection's Add or Insert.
    /// </summary>
    public class TMtxCollectionItem : MarshalByRefObject
    {
        public TMtxCollectionItem() { }

        /// <summary>The owner a derived item records when it belongs to a list other than a TMtxCollection.</summary>
        protected internal object FOwner;

        public TMtxCollectionItem(object Collection)
        {
            this.Collection = Collection as TMtxCollection;
        }

        /// <summary>The collection holding the item; null while it is in none.</summary>
        [Browsable(false)]
        public TMtxCollection Collection { get; protected internal set; }

        /// <summary>
        /// Copies the browsable, writable properties of an item of the same class (references are
        /// shared, not copied). Other sources raise an error.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source == null || Source.GetType() != GetType())
                Math387.ERaise("Cannot assign " + (Source == null ? "nil" : Source.GetType().Name) + " to " + GetType().Name);
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this))
                if (p.IsBrowsable && !p.IsReadOnly) p.SetValue(this, p.GetValue(Source));
        }

        /// <summary>
        /// Called by a component that this item refers to when the component has new results
        /// (TAnalysis.UpdateNotify); items that react to it override this.
        /// </summary>
        public virtual void CustomEvent(object Sender) { }

        /// <summary>Class reference (meta class) of TMtxCollectionItem: creates items for a collection.</summary>
        [ComVisible(false), CLSCompliant(false)]
        public class __na6f6efc51780e4caa75430c7 : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static __na6f6efc51780e4caa75430c7 __nb235c1e93c71e7796b98d39c = new __na6f6efc51780e4caa75430c7();

            public __na6f6efc51780e4caa75430c7()
            {
                FInstanceTypeHandle = typeof(TMtxCollectionItem).TypeHandle;
            }

            /// <summary>Creates an item of this meta class's class for Collection (not added to it).</summary>
            public virtual object __n44d8890f883820620ec58307(object Collection)
            {
                return Type.GetTypeFromHandle(FInstanceTypeHandle).GetConstructor(new[] { typeof(object) }).Invoke(new[] { Collection });
            }
        }
    }

    /// <summary>
    /// Collection that owns its items (Delphi TCollection): Add and Insert make the collection the
    /// item's Collection, Remove takes an item out without freeing it, Delete and Clear free items.
    /// </summary>
    public class TMtxCollection : MarshalByRefObject
    {
        private readonly List<TMtxCollectionItem> items = new List<TMtxCollectionItem>();

        /// <summary>Class reference of the items the parameterless Add creates.</summary>
        protected TMtxCollectionItem.__na6f6efc51780e4caa75430c7 ItemClass = TMtxCollectionItem.__na6f6efc51780e4caa75430c7.__nb235c1e93c71e7796b98d39c;

        public TMtxCollection() { }

        /// <summary>Creates a new item of ItemClass, adds it and returns it.</summary>
        public virtual object Add()
        {
            object Result = ItemClass.__n44d8890f883820620ec58307(this);
            Add(Result);
            return Result;
        }

        /// <summary>Appends Item (a TMtxCollectionItem) and returns its index.</summary>
        public int Add(object Item)
        {
            Insert(items.Count, Item);
            return items.Count - 1;
        }

        /// <summary>Inserts Item at Index; the items from Index on move up by one.</summary>
        public void Insert(int Index, object Item)
        {
            TMtxCollectionItem it = (TMtxCollectionItem)Item;
            items.Insert(Index, it);
            it.Collection = this;
        }

        /// <summary>Number of items: raising it adds new items (Add), lowering it frees the last ones.</summary>
        public int Count
        {
            get { return items.Count; }
            set
            {
                while (items.Count < value) Add();
                while (items.Count > System.Math.Max(value, 0)) Delete(items.Count - 1);
            }
        }

        public TMtxCollectionItem get_Items(int Index)
        {
            return items[Index];
        }

        /// <summary>Index of Item, -1 if it is not in the collection.</summary>
        public int IndexOf(object Item)
        {
            return items.IndexOf(Item as TMtxCollectionItem);
        }

        /// <summary>Takes Item out of the collection without freeing it.</summary>
        public void Remove(object Item)
        {
            TMtxCollectionItem it = Item as TMtxCollectionItem;
            if (it != null && items.Remove(it) && it.Collection == this) it.Collection = null;
        }

        /// <summary>Removes and frees the item at Index.</summary>
        public void Delete(int Index)
        {
            TMtxCollectionItem it = items[Index];
            items.RemoveAt(Index);
            it.Collection = null;
            (it as IDisposable)?.Dispose();
        }

        /// <summary>Removes and frees all items.</summary>
        public void Clear()
        {
            for (int i = items.Count - 1; i >= 0; i--) Delete(i);
        }

        /// <summary>
        /// Makes this collection a copy of the collection Source: as many new items (Add) as
        /// Source has, each assigned from the source item at its index.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            TMtxCollection src = Source as TMtxCollection;
            if (src == null)
                Math387.ERaise("Cannot assign " + (Source == null ? "nil" : Source.GetType().Name) + " to " + GetType().Name);
            if (src == this) return;
            Clear();
            for (int i = 0; i < src.Count; i++) ((TMtxCollectionItem)Add()).Assign(src.get_Items(i));
        }

        /// <summary>Releases the collection and its items.</summary>
        public void Free()
        {
            Clear();
        }

        /// <summary>Class reference (meta class) of TMtxCollection.</summary>
        [ComVisible(false), CLSCompliant(false)]
        public class __nff44f4760d77d29115d22a9e : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static __nff44f4760d77d29115d22a9e __nb235c1e93c71e7796b98d39c = new __nff44f4760d77d29115d22a9e();

            public __nff44f4760d77d29115d22a9e()
            {
                FInstanceTypeHandle = typeof(TMtxCollection).TypeHandle;
            }
        }
    }
}
