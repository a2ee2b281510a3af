using System;
using System.IO;
using System.Text;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Vectors and matrices in files and streams, and the real and complex views of their data.
    /// A stream record (SaveToStream, SaveToFile, .vec and .mtx files) is, little-endian: the four
    /// bytes "ZMV1", int32 Rows, int32 Cols (a vector writes Length and 1), one byte Complex (0 or 1),
    /// then Rows * Cols float32 values row by row, a complex value as its real and imaginary part.
    /// </summary>
    public abstract partial class TMtxVec
    {
        private static readonly byte[] recordTag = Encoding.ASCII.GetBytes("ZMV1");

        /// <summary>Name of the object, shown as the caption of the editor windows.</summary>
        public string Caption { get; set; }

        /// <summary>When set (the default), routines check the sizes and indexes they are given.</summary>
        public bool ConditionCheck { get; set; } = true;

        /// <summary>
        /// Complex is changed keeping the data: n real values become n / 2 complex values (pairs of
        /// real and imaginary part), and n complex values become 2n real values.
        /// </summary>
        internal virtual void ReinterpretComplex(bool value)
        {
            if (value)
            {
                if (FLength % 2 != 0) Math387.ERaise("Complex: an odd number of real values can not be read as complex pairs");
                TCplx[] c = new TCplx[FLength / 2];
                for (int i = 0; i < c.Length; i++) c[i] = new TCplx(FSData[FOffset + 2 * i], FSData[FOffset + 2 * i + 1]);
                SizeData(c.Length, true);
                Array.Copy(c, 0, FCData, FOffset, c.Length);
            }
            else
            {
                float[] r = new float[2 * FLength];
                for (int i = 0; i < FLength; i++) { r[2 * i] = FCData[FOffset + i].Re; r[2 * i + 1] = FCData[FOffset + i].Im; }
                SizeData(r.Length, false);
                Array.Copy(r, 0, FSData, FOffset, r.Length);
            }
        }

        /// <summary>Makes real data complex with the same values as real parts; the imaginary parts are zero when Zeros is set, else copies of the real parts.</summary>
        public TMtxVec ExtendToComplex(bool Zeros)
        {
            if (FComplex) return this;
            float[] r = new float[FLength];
            Array.Copy(FSData, FOffset, r, 0, FLength);
            SizeData(FLength, true);
            for (int i = 0; i < r.Length; i++) FCData[FOffset + i] = new TCplx(r[i], Zeros ? 0 : r[i]);
            return this;
        }

        /// <summary>Sizes the object for a record of Rows x Cols values; a matrix keeps the shape.</summary>
        internal virtual void SizeForRecord(int Rows, int Cols, bool AComplex)
        {
            SizeData(Rows * Cols, AComplex);
        }

        /// <summary>Writes the values as one record (see the class summary).</summary>
        public virtual void SaveToStream(Stream Stream)
        {
            TMtx m = this as TMtx;
            BinaryWriter w = new BinaryWriter(Stream);
            w.Write(recordTag);
            w.Write(m != null ? m.Rows : FLength);
            w.Write(m != null ? m.Cols : 1);
            w.Write((byte)(FComplex ? 1 : 0));
            for (int i = 0; i < FLength; i++)
            {
                if (FComplex) { w.Write(FCData[FOffset + i].Re); w.Write(FCData[FOffset + i].Im); }
                else w.Write(FSData[FOffset + i]);
            }
            w.Flush();
        }

        /// <summary>Reads one record written by SaveToStream and takes its size and values.</summary>
        public virtual void LoadFromStream(Stream Stream)
        {
            BinaryReader r = new BinaryReader(Stream);
            byte[] tag = r.ReadBytes(4);
            if (tag.Length != 4 || Encoding.ASCII.GetString(tag) != "ZMV1") Math387.ERaise("LoadFromStream: the data is not a vector or matrix record");
            int rows = r.ReadInt32(), cols = r.ReadInt32();
            bool cplx = r.ReadByte() != 0;
            if (rows < 0 || cols < 0) Math387.ERaise("LoadFromStream: invalid size " + rows + " x " + cols);
            SizeForRecord(rows, cols, cplx);
            for (int i = 0; i < FLength; i++)
            {
                if (cplx) FCData[FOffset + i] = new TCplx(r.ReadSingle(), r.ReadSingle());
                else FSData[FOffset + i] = r.ReadSingle();
            }
        }

        /// <summary>Writes the values to a file as one record; with Append the record is added at the end of the file.</summary>
        public void SaveToFile(string FileName, bool Append)
        {
            using (FileStream f = new FileStream(FileName, Append ? FileMode.Append : FileMode.Create, FileAccess.Write)) SaveToStream(f);
        }

        /// <summary>Reads the first record of a file written by SaveToFile.</summary>
        public void LoadFromFile(string FileName)
        {
            using (FileStream f = File.OpenRead(FileName)) LoadFromStream(f);
        }
    }

    public partial class TMtx
    {
        internal override void ReinterpretComplex(bool value)
        {
            int rows = FRows, cols = FCols;
            if (value && cols % 2 != 0) Math387.ERaise("Complex: a matrix with an odd number of columns can not be read as complex pairs");
            base.ReinterpretComplex(value);
            FRows = rows;
            FCols = value ? cols / 2 : cols * 2;
        }

        internal override void SizeForRecord(int ARows, int ACols, bool AComplex)
        {
            Size(ARows, ACols, AComplex);
        }

        /// <summary>The imaginary parts of Src (zeros for a real matrix).</summary>
        public TMtx ImagPart(TMtx Src)
        {
            TMtx r = new TMtx();
            r.Size(Src.Rows, Src.Cols, false, true);
            if (Src.Complex) for (int i = 0; i < Src.Length; i++) r.FSData[i] = Src.CValues[i].Im;
            Copy(r);
            return this;
        }

        /// <summary>The magnitudes of the elements of Src.</summary>
        public TMtx Mag(TMtx Src)
        {
            TMtx r = new TMtx();
            r.Size(Src.Rows, Src.Cols, false);
            for (int i = 0; i < Src.Length; i++)
            {
                if (!Src.Complex) r.FSData[i] = System.Math.Abs(Src.Values[i]);
                else { TCplx c = Src.CValues[i]; r.FSData[i] = (float)System.Math.Sqrt((double)c.Re * c.Re + (double)c.Im * c.Im); }
            }
            Copy(r);
            return this;
        }

        /// <summary>Conjugate transpose (adjungate) in place.</summary>
        public TMtx Adjung()
        {
            Transp();
            Conj(this);
            return this;
        }

        /// <summary>Writes the values, rounded to the nearest integer, to Dst.</summary>
        public TMtx CopyTo(TVecInt Dst)
        {
            CheckReal("CopyTo");
            Dst.Size(FLength, TIntPrecision.prInt32);
            for (int i = 0; i < FLength; i++) Dst.IData[Dst.DataIndex(i)] = MtxVecUtils.aRound(FSData[FOffset + i]);
            return this;
        }

        /// <summary>
        /// The values of Src as a matrix of ARows rows, filled row by row (ARows = Src.Length gives a
        /// column, 1 a row; the editor loads a vector as a column, the .sgl writer a record as a row).
        /// </summary>
        public TMtx CopyVec(TVec Src, int ARows)
        {
            Size(ARows, ARows > 0 ? Src.Length / ARows : 0, Src.Complex);
            Copy(Src, 0, 0, FLength);
            return this;
        }

        /// <summary>
        /// Reads the values from text: one matrix row per line, the values separated by Delimiter.
        /// Blank lines are skipped, shorter rows are padded with zeros, and the matrix is complex when
        /// any value is written as complex (ends with i or j).
        /// </summary>
        public TMtx TextToValues(string Text, string Delimiter)
        {
            System.Collections.Generic.List<TCplx[]> rows = new System.Collections.Generic.List<TCplx[]>();
            bool cplx = false;
            int cols = 0;
            foreach (string line in Text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (line.Trim().Length == 0) continue;
                System.Collections.Generic.List<TCplx> row = new System.Collections.Generic.List<TCplx>();
                foreach (string cell in line.Split(new string[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string s = cell.Trim();
                    if (s.Length == 0) continue;
                    if (s.EndsWith("i") || s.EndsWith("j")) cplx = true;
                    row.Add(Math387.StrToCplx(s));
                }
                rows.Add(row.ToArray());
                cols = System.Math.Max(cols, row.Count);
            }
            Size(rows.Count, cols, cplx, true);
            for (int i = 0; i < rows.Count; i++)
                for (int j = 0; j < rows[i].Length; j++)
                {
                    if (cplx) CValues[i, j] = rows[i][j];
                    else Values[i, j] = rows[i][j].Re;
                }
            return this;
        }

        /// <summary>Writes the values as text: one line per row, the values separated by Delimiter,
        /// real values (and real parts) formatted with ReFormat, imaginary parts with ImFormat.</summary>
        public TMtx ValuesToText(ref string Text, string Delimiter, string ReFormat, string ImFormat)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < FRows; i++)
            {
                for (int j = 0; j < FCols; j++)
                {
                    if (j > 0) sb.Append(Delimiter);
                    sb.Append(FComplex ? Math387.FormatCplx(CValues[i, j], ReFormat, ImFormat) : Math387.FormatSample(ReFormat, Values[i, j]));
                }
                sb.Append(Environment.NewLine);
            }
            Text = sb.ToString();
            return this;
        }

        /// <summary>Writes the matrix as a Matrix Market dense ("array") file: the header line, the size, then the values column by column (real and imaginary part on one line for a complex matrix).</summary>
        public TMtx SaveToMatrixMarketFile(string FileName)
        {
            using (StreamWriter w = new StreamWriter(FileName, false, new UTF8Encoding(false)))
            {
                w.Write("%%MatrixMarket matrix array " + (FComplex ? "complex" : "real") + " general\n");
                w.Write(FRows + " " + FCols + "\n");
                for (int j = 0; j < FCols; j++)
                    for (int i = 0; i < FRows; i++)
                        w.Write((FComplex ? Math387.FormatSample("", CValues[i, j].Re) + " " + Math387.FormatSample("", CValues[i, j].Im) : Math387.FormatSample("", Values[i, j])) + "\n");
            }
            return this;
        }
    }
}
