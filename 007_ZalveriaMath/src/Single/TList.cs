using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// List of object references (Delphi TList). It does not own its items: Delete and Clear only
    /// remove the references; descendants that own their items override Clear.
    /// </summary>
    public class TList
    {
        private readonly List<object> items = new List<object>();

        /// <summary>Appends Item and returns its index.</summary>
        public int Add(object Item)
        {
            items.Add(Item);
            return items.Count - 1;
        }

        /// <summary>Removes the item at Index; the following items move down by one.</summary>
        public void Delete(int Index)
        {
            items.RemoveAt(Index);
        }

        /// <summary>Removes all items.</summary>
        public virtual void Clear()
        {
            items.Clear();
        }

        /// <summary>Number of items: raising it appends null items, lowering it removes the last ones (SetCount).</summary>
        public int Count
        {
            get { return items.Count; }
            set { SetCount(value); }
        }

        protected virtual void SetCount(int Value)
        {
            while (items.Count < Value) items.Add(null);
            if (items.Count > Value) items.RemoveRange(System.Math.Max(Value, 0), items.Count - System.Math.Max(Value, 0));
        }

        public object this[int Index]
        {
            get { return items[Index]; }
            set { items[Index] = value; }
        }

        /// <summary>Releases the list: Clear (which frees the items of lists that own them).</summary>
        public void Free()
        {
            Clear();
        }

        /// <summary>Class reference (meta class) of TList.</summary>
        [ComVisible(false), CLSCompliant(false)]
        public class __n0e4d4525bb9617f3d90c531d : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static __n0e4d4525bb9617f3d90c531d __nb235c1e93c71e7796b98d39c = new __n0e4d4525bb9617f3d90c531d();

            public __n0e4d4525bb9617f3d90c531d()
            {
                FInstanceTypeHandle = typeof(TList).TypeHandle;
            }
        }
    }
}
