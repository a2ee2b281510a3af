using System;
using System.Globalization;
using System.IO;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Single numbers in streams (little-endian, as the signal file headers store them) and numbers in text.</summary>
    public static partial class Math387
    {
        private static void StreamWrite(Stream Dst, ulong Bits, int Size)
        {
            byte[] b = new byte[Size];
            for (int i = 0; i < Size; i++) b[i] = (byte)(Bits >> (8 * i));
            Dst.Write(b, 0, Size);
        }

        /// <summary>Reads up to Size bytes; BytesRead tells how many came (fewer only at the end of the stream).</summary>
        private static ulong StreamRead(Stream Src, int Size, out int BytesRead)
        {
            byte[] b = new byte[Size];
            int n = 0, r;
            while (n < Size && (r = Src.Read(b, n, Size - n)) > 0) n += r;
            BytesRead = n;
            ulong bits = 0;
            for (int i = 0; i < Size; i++) bits |= (ulong)b[i] << (8 * i);
            return bits;
        }

        private static ulong StreamRead(Stream Src, int Size)
        {
            int n;
            ulong bits = StreamRead(Src, Size, out n);
            if (n < Size) ERaise("Read beyond the end of the stream");
            return bits;
        }

        public static void StreamWriteInt32(Stream Dst, int Value)
        {
            StreamWrite(Dst, unchecked((uint)Value), 4);
        }

        public static void StreamWriteSingle(Stream Dst, float Value)
        {
            StreamWrite(Dst, BitConverter.ToUInt32(BitConverter.GetBytes(Value), 0), 4);
        }

        public static void StreamWriteDouble(Stream Dst, double Value)
        {
            StreamWrite(Dst, unchecked((ulong)BitConverter.DoubleToInt64Bits(Value)), 8);
        }

        /// <summary>Reads an Int32; fails at the end of the stream.</summary>
        public static int StreamReadInt32(Stream Src)
        {
            return unchecked((int)StreamRead(Src, 4));
        }

        /// <summary>Reads an Int32; BytesRead is the number of bytes read, 0 at the end of the stream.</summary>
        public static int StreamReadInt32(Stream Src, ref int BytesRead)
        {
            return unchecked((int)StreamRead(Src, 4, out BytesRead));
        }

        /// <summary>Reads a UInt32; BytesRead is the number of bytes read, 0 at the end of the stream.</summary>
        public static uint StreamReadUInt32(Stream Src, ref int BytesRead)
        {
            return (uint)StreamRead(Src, 4, out BytesRead);
        }

        public static float StreamReadSingle(Stream Src)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes((uint)StreamRead(Src, 4)), 0);
        }

        public static double StreamReadDouble(Stream Src)
        {
            return BitConverter.Int64BitsToDouble(unchecked((long)StreamRead(Src, 8)));
        }

        /// <summary>Parses an integer (invariant culture, surrounding blanks allowed).</summary>
        public static int StrToInt(string Value)
        {
            return int.Parse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>Parses a real number (invariant culture, surrounding blanks allowed).</summary>
        public static float StrToVal(string Value)
        {
            return float.Parse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses the value that starts at the 1-based position Pos of Src and ends before the next
        /// Delimiter (or at the end); Pos moves past that delimiter.
        /// </summary>
        public static float ExtractSample(string Src, ref int Pos, string Delimiter)
        {
            int start = Pos - 1;
            int stop = start < Src.Length ? Src.IndexOf(Delimiter, start, StringComparison.Ordinal) : -1;
            if (stop < 0) stop = Src.Length;
            Pos = stop + Delimiter.Length + 1;
            return StrToVal(Src.Substring(start, stop - start));
        }
    }
}
