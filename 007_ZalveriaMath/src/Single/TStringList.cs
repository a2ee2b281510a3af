namespace Zalveria.Math.Single
{
    public partial class TStrings
    {
        /// <summary>Removes line Index.</summary>
        public void Delete(int Index)
        {
            lines.RemoveAt(Index);
        }

        /// <summary>Removes all lines.</summary>
        public void Clear()
        {
            lines.Clear();
        }
    }

    /// <summary>List of text lines (symbol names and their help texts in the expression editor).</summary>
    public partial class TStringList : TStrings
    {
    }
}
