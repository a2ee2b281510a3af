using System.Collections.Generic;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// List of vectors that it owns: raising Count appends new empty vectors, lowering it frees
    /// the vectors at the end; Free releases them all.
    /// </summary>
    public class TVecList
    {
        private readonly List<TVec> items = new List<TVec>();

        public int Count
        {
            get { return items.Count; }
            set
            {
                while (items.Count < value) items.Add(new TVec());
                while (items.Count > System.Math.Max(value, 0))
                {
                    items[items.Count - 1].Dispose();
                    items.RemoveAt(items.Count - 1);
                }
            }
        }

        public TVec this[int Index] { get { return items[Index]; } }

        public void Free()
        {
            Count = 0;
        }
    }
}
