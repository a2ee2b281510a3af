/*
 * Converts float arrays to and from packed binary values of a chosen precision and byte order,
 * held in byte arrays, unmanaged memory or streams. Each public reader or writer sizes its buffer
 * with SizeOfPrecision. Per value, Encode or Decode maps between a float and the low bytes of a
 * 64-bit pattern, and a byte loop puts those bytes in little- or big-endian order. The unmanaged
 * and stream variants pass the data through a managed byte buffer. PrecisionToStr gives a readable
 * name for each precision.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Zalveria.Math.Single.Units
{
    /// <summary>
    /// Values stored in binary form: each value takes SizeOfPrecision bytes in the given byte order.
    /// Integer precisions hold the value truncated towards zero and limited to the range of the type
    /// (NaN is stored as 0); reading gives the stored number (prByte 0..255) as a float.
    /// </summary>
    public static partial class MtxVecUtils
    {
        [StructLayout(LayoutKind.Explicit)]
        private struct SingleBits
        {
            [FieldOffset(0)] public float F;
            [FieldOffset(0)] public int I;
        }

        /// <summary>
        /// Returns a 64-bit pattern whose low SizeOfPrecision bytes are stored. Negative integers
        /// are sign-extended, so those low bytes are already the two's complement of the narrower
        /// type.
        /// </summary>
        private static ulong Encode(float x, TPrecision Precision)
        {
            switch (Precision)
            {
                // Widening float to double is exact, so prDouble stores the same value in 8 bytes.
                case TPrecision.prDouble: return (ulong)BitConverter.DoubleToInt64Bits(x);
                case TPrecision.prSingle: return (uint)new SingleBits { F = x }.I;
            }
            double lo, hi;
            switch (Precision)
            {
                case TPrecision.prByte: lo = 0; hi = 255; break;
                case TPrecision.prShortInt: lo = -128; hi = 127; break;
                case TPrecision.prSmallInt: lo = -32768; hi = 32767; break;
                case TPrecision.prInt24: lo = -8388608; hi = 8388607; break;
                case TPrecision.prInteger: lo = int.MinValue; hi = int.MaxValue; break;
                default: lo = long.MinValue; hi = long.MaxValue; break;
            }
            // The value is truncated in double so that large floats stay representable. For
            // example, -2.7 gives -2 and 2.7 gives 2; infinities pass through to the range checks
            // below.
            double t = float.IsNaN(x) ? 0 : System.Math.Truncate((double)x);
            // For example, -40000.7 with prSmallInt truncates to -40000, which is at most -32768,
            // so -32768 is stored.
            if (t <= lo) return unchecked((ulong)(long)lo);
            // For prInt64, hi as a double is 2^63, which does not fit in a long, so long.MaxValue
            // is returned directly.
            if (t >= hi) return Precision == TPrecision.prInt64 ? long.MaxValue : (ulong)(long)hi;
            return unchecked((ulong)(long)t);
        }

        /// <summary>
        /// Only the low SizeOfPrecision bytes of bits can be nonzero, so each cast to a narrower
        /// signed type restores the sign.
        /// </summary>
        private static float Decode(ulong bits, TPrecision Precision)
        {
            switch (Precision)
            {
                case TPrecision.prDouble: return (float)BitConverter.Int64BitsToDouble((long)bits);
                case TPrecision.prSingle: return new SingleBits { I = unchecked((int)(uint)bits) }.F;
                case TPrecision.prByte: return (byte)bits;
                case TPrecision.prShortInt: return unchecked((sbyte)bits);
                case TPrecision.prSmallInt: return unchecked((short)bits);
                // The shifts copy bit 23 into the top byte. For example, 0xFFFFFF becomes
                // 0xFFFFFF00, which is -256, and the arithmetic shift right by 8 gives -1.
                case TPrecision.prInt24: return unchecked((int)((uint)bits << 8)) >> 8;
                case TPrecision.prInteger: return unchecked((int)bits);
                // The default case handles prInt64.
                default: return unchecked((long)bits);
            }
        }

        /// <summary>Stores Len values of Src from SrcIndex on into Dst from byte DstIndex on.</summary>
        public static void WriteBinaryValues(byte[] Dst, int DstIndex, float[] Src, int SrcIndex, TPrecision Precision, TRounding Rounding, TEndianness Endianness, int Len)
        {
            int size = MtxVec.SizeOfPrecision(Precision, false);
            for (int i = 0; i < Len; i++)
            {
                ulong bits = Encode(Src[SrcIndex + i], Precision);
                int at = DstIndex + i * size;
                // Byte b is the b-th least significant byte. For example, prSmallInt 0x1234 in
                // big-endian order puts 0x12 at at and 0x34 at at + 1.
                for (int b = 0; b < size; b++)
                    Dst[Endianness == TEndianness.boLittleEndian ? at + b : at + size - 1 - b] = (byte)(bits >> (8 * b));
            }
        }

        /// <summary>Stores Len values of Src from SrcIndex on into the unmanaged buffer Dst.</summary>
        public static void WriteBinaryValues(IntPtr Dst, float[] Src, int SrcIndex, TPrecision Precision, TRounding Rounding, TEndianness Endianness, int Len)
        {
            // Dst must have room for Len * SizeOfPrecision bytes.
            byte[] buf = new byte[Len * MtxVec.SizeOfPrecision(Precision, false)];
            WriteBinaryValues(buf, 0, Src, SrcIndex, Precision, Rounding, Endianness, Len);
            Marshal.Copy(buf, 0, Dst, buf.Length);
        }

        private static void ReadBinaryValues(byte[] Src, int SrcIndex, float[] Dst, int DstIndex, TPrecision Precision, TEndianness Endianness, int Len)
        {
            int size = MtxVec.SizeOfPrecision(Precision, false);
            for (int i = 0; i < Len; i++)
            {
                ulong bits = 0;
                int at = SrcIndex + i * size;
                for (int b = 0; b < size; b++)
                    bits |= (ulong)Src[Endianness == TEndianness.boLittleEndian ? at + b : at + size - 1 - b] << (8 * b);
                Dst[DstIndex + i] = Decode(bits, Precision);
            }
        }

        /// <summary>Reads Len values from the stream into Dst from DstIndex on; fails at the end of the stream.</summary>
        public static void ReadBinaryValues(Stream Src, float[] Dst, int DstIndex, TPrecision Precision, TEndianness Endianness, int Len)
        {
            byte[] buf = new byte[Len * MtxVec.SizeOfPrecision(Precision, false)];
            // Stream.Read may return fewer bytes than requested, so reading repeats until the
            // buffer is full or Read returns 0 at the end of the stream.
            int n = 0, r;
            while (n < buf.Length && (r = Src.Read(buf, n, buf.Length - n)) > 0) n += r;
            if (n < buf.Length) Math387.ERaise("ReadBinaryValues: the stream ended after " + n + " of " + buf.Length + " bytes");
            ReadBinaryValues(buf, 0, Dst, DstIndex, Precision, Endianness, Len);
        }

        /// <summary>Reads Len values from the unmanaged buffer Src into Dst from DstIndex on.</summary>
        public static void ReadBinaryValues(IntPtr Src, float[] Dst, int DstIndex, TPrecision Precision, TEndianness Endianness, int Len)
        {
            byte[] buf = new byte[Len * MtxVec.SizeOfPrecision(Precision, false)];
            // Src must hold Len * SizeOfPrecision readable bytes.
            Marshal.Copy(Src, buf, 0, buf.Length);
            ReadBinaryValues(buf, 0, Dst, DstIndex, Precision, Endianness, Len);
        }
    }

    public static partial class MtxVec
    {
        /// <summary>Bytes taken by one value of the precision; a complex value takes twice as many.</summary>
        public static int SizeOfPrecision(TPrecision Precision, bool Complex)
        {
            int size;
            switch (Precision)
            {
                case TPrecision.prDouble: case TPrecision.prInt64: size = 8; break;
                case TPrecision.prSingle: case TPrecision.prInteger: size = 4; break;
                case TPrecision.prInt24: size = 3; break;
                case TPrecision.prSmallInt: size = 2; break;
                // The default case covers prByte and prShortInt.
                default: size = 1; break;
            }
            return Complex ? 2 * size : size;
        }

        /// <summary>Description of the precision, e.g. "16-bit integer".</summary>
        public static string PrecisionToStr(TPrecision Precision)
        {
            switch (Precision)
            {
                case TPrecision.prDouble: return "64-bit float";
                case TPrecision.prSingle: return "32-bit float";
                case TPrecision.prInteger: return "32-bit integer";
                case TPrecision.prSmallInt: return "16-bit integer";
                case TPrecision.prShortInt: return "8-bit signed integer";
                case TPrecision.prByte: return "8-bit unsigned integer";
                case TPrecision.prInt24: return "24-bit integer";
                // The default case handles prInt64.
                default: return "64-bit integer";
            }
        }
    }
}
