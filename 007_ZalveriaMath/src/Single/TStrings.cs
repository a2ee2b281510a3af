using System;
using System.Collections.Generic;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// List of text lines, each with an object slot (Objects); the optimizers write their progress
    /// (Verbose) into it.
    /// </summary>
    public partial class TStrings : MarshalByRefObject
    {
        private readonly List<string> lines = new List<string>();
        private readonly List<object> objects = new List<object>();

        /// <summary>Appends a line (with an empty object slot) and returns its index.</summary>
        public virtual int Add(string S)
        {
            lines.Add(S);
            objects.Add(null);
            return lines.Count - 1;
        }

        /// <summary>Number of lines.</summary>
        public int Count { get { return lines.Count; } }

        /// <summary>Line i.</summary>
        public string this[int i]
        {
            get { return lines[i]; }
            set { lines[i] = value; }
        }
    }
}
