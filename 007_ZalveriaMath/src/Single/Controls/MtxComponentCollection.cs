using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalveria.Math.Single.Controls
{
    /// <summary>
    /// The items of a component list seen as a collection of T (the Items property the designer
    /// serializes): reads go to the owner's items, adding and removing go through the owner, so the
    /// owner's Add sets up every item and Delete frees it.
    /// </summary>
    public class MtxComponentCollection<T> : IList, IEnumerable<T> where T : TMtxComponent
    {
        private readonly TMtxComponentList owner;

        public MtxComponentCollection(TMtxComponentList Owner)
        {
            owner = Owner;
        }

        public T this[int index]
        {
            get { return (T)owner.Alist[index]; }
        }

        public int Count { get { return owner.Alist.Count; } }

        public int Add(T value)
        {
            owner.AddComponent(value);
            return owner.Alist.Count - 1;
        }

        public int IndexOf(T value)
        {
            return owner.Alist.IndexOf(value);
        }

        /// <summary>Frees the item at index (the owner's Delete).</summary>
        public void RemoveAt(int index)
        {
            owner.Delete(index);
        }

        public void Clear()
        {
            owner.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new ENoOperation(); }
        }

        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { return Add((T)value); }
        bool IList.Contains(object value) { return owner.Alist.Contains(value as TMtxComponent); }
        int IList.IndexOf(object value) { return owner.Alist.IndexOf(value as TMtxComponent); }

        void IList.Insert(int index, object value)
        {
            Add((T)value);
            owner.Move(owner.Alist.Count - 1, index);
        }

        void IList.Remove(object value)
        {
            int i = owner.Alist.IndexOf(value as TMtxComponent);
            if (i >= 0) owner.Delete(i);
        }

        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return owner; } }

        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++) array.SetValue(this[i], index + i);
        }
    }
}
