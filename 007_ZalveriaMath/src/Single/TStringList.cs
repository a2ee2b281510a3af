using System;
using System.IO;
using System.Text;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    public partial class TStrings
    {
        private int updateCount;

        /// <summary>Removes line Index and its object.</summary>
        public virtual void Delete(int Index)
        {
            lines.RemoveAt(Index);
            objects.RemoveAt(Index);
        }

        /// <summary>Removes all lines.</summary>
        public virtual void Clear()
        {
            lines.Clear();
            objects.Clear();
        }

        public string get_Strings(int Index) { return lines[Index]; }

        /// <summary>The object kept with line Index.</summary>
        public object get_Objects(int Index) { return objects[Index]; }

        public void set_Objects(int Index, object Value) { objects[Index] = Value; }

        /// <summary>Index of the first line equal to S, ignoring case; -1 if there is none.</summary>
        public int IndexOf(string S)
        {
            return lines.FindIndex(x => string.Equals(x, S, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Starts a batch of changes; batches nest (UpdateCount) until the matching EndUpdate.</summary>
        public void BeginUpdate() { updateCount++; }

        public void EndUpdate() { if (updateCount > 0) updateCount--; }

        /// <summary>Number of BeginUpdate calls not yet ended.</summary>
        public int UpdateCount { get { return updateCount; } }

        /// <summary>All lines, each followed by a line break (Text).</summary>
        public string GetTextStr() { return Text; }

        /// <summary>Replaces the lines with those of Value, split at CR LF, LF or CR; a final line break adds no empty line.</summary>
        public void SetTextStr(string Value)
        {
            BeginUpdate();
            try
            {
                Clear();
                int i = 0, n = Value == null ? 0 : Value.Length;
                while (i < n)
                {
                    int j = i;
                    while (j < n && Value[j] != '\r' && Value[j] != '\n') j++;
                    Add(Value.Substring(i, j - i));
                    if (j < n && Value[j] == '\r') j++;
                    if (j < n && Value[j] == '\n') j++;
                    i = j;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Copies the lines and objects of the TStrings Source; other sources raise an error.</summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            TStrings src = Source as TStrings;
            if (src == null)
                Math387.ERaise("Cannot assign " + (Source == null ? "nil" : Source.GetType().Name) + " to " + GetType().Name);
            if (src == this) return;
            BeginUpdate();
            try
            {
                Clear();
                for (int i = 0; i < src.Count; i++) set_Objects(Add(src[i]), src.get_Objects(i));
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Replaces the lines with the text (UTF-8, or the encoding its byte-order mark names) from the stream's position to its end.</summary>
        public virtual void LoadFromStream(Stream Stream)
        {
            using (StreamReader r = new StreamReader(Stream, Encoding.UTF8, true, 4096, true)) SetTextStr(r.ReadToEnd());
        }

        /// <summary>Writes Text (UTF-8, no byte-order mark) at the stream's position.</summary>
        public virtual void SaveToStream(Stream Stream)
        {
            byte[] b = new UTF8Encoding(false).GetBytes(Text);
            Stream.Write(b, 0, b.Length);
        }

        public void LoadFromFile(string FileName)
        {
            using (FileStream f = File.OpenRead(FileName)) LoadFromStream(f);
        }
    }

    /// <summary>List of text lines (symbol names and their help texts in the expression editor).</summary>
    public partial class TStringList : TStrings
    {
    }
}
