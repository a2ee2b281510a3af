using System;
using System.IO;
using System.Text;

namespace Zalveria.Math.Single
{
    public partial class TStrings
    {
        /// <summary>All lines, each followed by a line break.</summary>
        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < Count; i++) sb.Append(this[i]).Append(Environment.NewLine);
                return sb.ToString();
            }
        }

        /// <summary>Writes Text to the file (UTF-8), replacing its contents.</summary>
        public void SaveToFile(string FileName)
        {
            File.WriteAllText(FileName, Text, new UTF8Encoding(false));
        }
    }
}
