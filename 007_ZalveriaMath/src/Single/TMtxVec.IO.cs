using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    // Values in binary streams (each value in a chosen precision and byte order, a complex value as
    // its real and imaginary part) and in text lines (one value or one matrix row per line).
    public abstract partial class TMtxVec
    {
        /// <summary>The values as a real array: the real and imaginary parts in turn when complex.</summary>
        private float[] FlatValues()
        {
            if (!FComplex)
            {
                float[] r = new float[FLength];
                Array.Copy(FSData, FOffset, r, 0, FLength);
                return r;
            }
            float[] c = new float[2 * FLength];
            for (int i = 0; i < FLength; i++) { c[2 * i] = FCData[FOffset + i].Re; c[2 * i + 1] = FCData[FOffset + i].Im; }
            return c;
        }

        /// <summary>Writes all values to Dst, each stored in Precision (see MtxVecUtils.WriteBinaryValues) in the byte order Endianness.</summary>
        public void WriteValues(Stream Dst, TPrecision Precision, TRounding Rounding, TEndianness Endianness)
        {
            float[] v = FlatValues();
            byte[] buf = new byte[v.Length * MtxVec.SizeOfPrecision(Precision, false)];
            MtxVecUtils.WriteBinaryValues(buf, 0, v, 0, Precision, Rounding, Endianness, v.Length);
            Dst.Write(buf, 0, buf.Length);
        }

        /// <summary>Reads Length values (pairs when complex) stored in Precision and byte order Endianness from Src.</summary>
        public void ReadValues(Stream Src, TPrecision Precision, TEndianness Endianness)
        {
            if (!FComplex)
            {
                MtxVecUtils.ReadBinaryValues(Src, FSData, FOffset, Precision, Endianness, FLength);
                return;
            }
            float[] c = new float[2 * FLength];
            MtxVecUtils.ReadBinaryValues(Src, c, 0, Precision, Endianness, c.Length);
            for (int i = 0; i < FLength; i++) FCData[FOffset + i] = new TCplx(c[2 * i], c[2 * i + 1]);
        }

        /// <summary>A value as text in the .NET number format Format; an empty format gives the shortest exact text.</summary>
        internal static string ValueToText(float Value, string Format)
        {
            return Value.ToString(string.IsNullOrEmpty(Format) ? "R" : Format, CultureInfo.InvariantCulture);
        }

        /// <summary>A complex value as "a+bi" or "a-bi", the parts formatted with ReFormat and ImFormat.</summary>
        internal static string ValueToText(TCplx Value, string ReFormat, string ImFormat)
        {
            return ValueToText(Value.Re, ReFormat) + (Value.Im < 0 ? "-" : "+") + ValueToText(System.Math.Abs(Value.Im), ImFormat) + "i";
        }

        /// <summary>Parses "a", "a+bi", "a-bi", "bi" or "i" (j may stand for i); Complex tells if an imaginary part was written.</summary>
        internal static TCplx TextToValue(string Text, out bool Complex)
        {
            string s = Text.Trim();
            Complex = s.Length > 0 && (s[s.Length - 1] == 'i' || s[s.Length - 1] == 'j');
            if (!Complex) return new TCplx(Math387.StrToVal(s), 0);
            s = s.Substring(0, s.Length - 1).Trim();
            // The imaginary part starts at the last sign that neither leads nor belongs to an exponent.
            int k = -1;
            for (int j = s.Length - 1; j > 0; j--)
                if ((s[j] == '+' || s[j] == '-') && s[j - 1] != 'e' && s[j - 1] != 'E') { k = j; break; }
            string re = k < 0 ? "" : s.Substring(0, k), im = (k < 0 ? s : s.Substring(k)).Replace(" ", "");
            float fim = im == "" || im == "+" ? 1 : im == "-" ? -1 : Math387.StrToVal(im);
            return new TCplx(re.Trim() == "" ? 0 : Math387.StrToVal(re), fim);
        }

        internal static string[] SplitCells(string Line, string Delimiter)
        {
            List<string> cells = new List<string>();
            foreach (string c in Line.Split(new string[] { Delimiter }, StringSplitOptions.None))
                if (c.Trim().Length > 0) cells.Add(c);
            return cells.ToArray();
        }
    }

    public partial class TVec
    {
        /// <summary>Appends one line per value to Dst; complex values are written as "a+bi".</summary>
        public void ValuesToStrings(TStrings Dst, string ReFormat, string ImFormat)
        {
            for (int i = 0; i < FLength; i++)
                Dst.Add(FComplex ? ValueToText(FCData[FOffset + i], ReFormat, ImFormat) : ValueToText(FSData[FOffset + i], ReFormat));
        }
    }

    public partial class TMtx
    {
        /// <summary>Appends one line per row to Dst, the values separated by Delimiter; complex values are written as "a+bi".</summary>
        public void ValuesToStrings(TStrings Dst, string Delimiter, string ReFormat, string ImFormat)
        {
            for (int r = 0; r < Rows; r++)
            {
                string[] cells = new string[Cols];
                for (int c = 0; c < Cols; c++)
                {
                    int k = FOffset + r * Cols + c;
                    cells[c] = FComplex ? ValueToText(FCData[k], ReFormat, ImFormat) : ValueToText(FSData[k], ReFormat);
                }
                Dst.Add(string.Join(Delimiter, cells));
            }
        }

        /// <summary>
        /// Reads the matrix from text: one row per line (blank lines are skipped), the values
        /// separated by Delimiter (empty cells are skipped). The matrix gets as many columns as the
        /// longest row, shorter rows are padded with zeros, and it is complex when any value is.
        /// </summary>
        public void StringsToValues(TStrings Src, string Delimiter)
        {
            List<TCplx[]> rows = new List<TCplx[]>();
            bool cplx = false;
            int cols = 0;
            for (int i = 0; i < Src.Count; i++)
            {
                string[] cells = SplitCells(Src[i], Delimiter);
                if (cells.Length == 0) continue;
                TCplx[] row = new TCplx[cells.Length];
                for (int j = 0; j < cells.Length; j++)
                {
                    bool c;
                    row[j] = TextToValue(cells[j], out c);
                    cplx |= c;
                }
                rows.Add(row);
                cols = System.Math.Max(cols, row.Length);
            }
            Size(rows.Count, cols, cplx, true);
            for (int r = 0; r < rows.Count; r++)
                for (int j = 0; j < rows[r].Length; j++)
                {
                    if (cplx) FCData[FOffset + r * cols + j] = rows[r][j];
                    else FSData[FOffset + r * cols + j] = rows[r][j].Re;
                }
        }

        /// <summary>
        /// Reads ListLen lines of Src from line ListIndex on into the rows from Row on, each line's
        /// values (separated by Delimiter) from column Col on. The size of the matrix does not change.
        /// </summary>
        public void StringsToValues(TStrings Src, int ListIndex, int ListLen, int Row, int Col, string Delimiter)
        {
            if (ListIndex < 0 || ListIndex + ListLen > Src.Count || Row < 0 || Row + ListLen > Rows)
                Math387.ERaise("StringsToValues: lines " + ListIndex + ".." + (ListIndex + ListLen - 1) + " do not fit the list of " + Src.Count + " lines or rows " + Row + " of a " + Rows + " x " + Cols + " matrix");
            for (int i = 0; i < ListLen; i++)
            {
                string[] cells = SplitCells(Src[ListIndex + i], Delimiter);
                if (Col < 0 || Col + cells.Length > Cols)
                    Math387.ERaise("StringsToValues: line " + (ListIndex + i) + " holds " + cells.Length + " values, more than fit from column " + Col + " of " + Cols);
                for (int j = 0; j < cells.Length; j++)
                {
                    bool c;
                    TCplx v = TextToValue(cells[j], out c);
                    int k = FOffset + (Row + i) * Cols + Col + j;
                    if (FComplex) FCData[k] = v;
                    else if (v.Im != 0) Math387.ERaise("StringsToValues: complex value \"" + cells[j].Trim() + "\" in a real matrix");
                    else FSData[k] = v.Re;
                }
            }
        }
    }
}
