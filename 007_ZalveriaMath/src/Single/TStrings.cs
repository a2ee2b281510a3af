using System.Collections.Generic;

namespace Zalveria.Math.Single
{
    /// <summary>List of text lines; the optimizers write their progress (Verbose) into it.</summary>
    public partial class TStrings
    {
        private readonly List<string> lines = new List<string>();

        /// <summary>Appends a line and returns its index.</summary>
        public int Add(string S)
        {
            lines.Add(S);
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
