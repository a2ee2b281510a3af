using System;
using System.IO;
using System.Text;

namespace Zalveria.Math.Single.Units
{
    // Array helpers, strided dot products, jagged-array access to matrices and the vector normal
    // density that the signal components (010) call.

    public static partial class MtxVecUtils
    {
        private static readonly Encoding ShortStringEncoding = Encoding.GetEncoding(28591); // Latin-1, one byte a character

        /// <summary>Number of elements of a (0 for null).</summary>
        public static int aGetLength<T>(T[] a) { return a == null ? 0 : a.Length; }

        public static int aGetLength(string a) { return a == null ? 0 : a.Length; }

        /// <summary>Resizes a to Length elements, keeping the values that fit (a new array when a is null).</summary>
        public static void ASetLength<T>(ref T[] a, int Length) { Array.Resize(ref a, Length); }

        /// <summary>Writes s as a short string: one length byte, then up to 255 single-byte characters.</summary>
        public static void WriteShortString(Stream Dst, string s)
        {
            byte[] b = ShortStringEncoding.GetBytes(s ?? "");
            int n = System.Math.Min(b.Length, 255);
            Dst.WriteByte((byte)n);
            Dst.Write(b, 0, n);
        }

        /// <summary>Reads a short string written by WriteShortString.</summary>
        public static string ReadShortString(Stream Src)
        {
            int n = Src.ReadByte();
            if (n < 0) throw new EndOfStreamException("ReadShortString: end of stream");
            byte[] b = new byte[n];
            for (int read = 0; read < n; )
            {
                int r = Src.Read(b, read, n - read);
                if (r <= 0) throw new EndOfStreamException("ReadShortString: end of stream");
                read += r;
            }
            return ShortStringEncoding.GetString(b);
        }
    }

    public static partial class MtxVecInt
    {
        /// <summary>Sum of x[xIndex + i*incx] * y[yIndex + i*incy] for i &lt; n, summed in double.</summary>
        public static float Intrinsic_vsDotProd_32f_p(ref int n, float[] x, int xIndex, ref int incx, float[] y, int yIndex, ref int incy)
        {
            double s = 0;
            for (int i = 0; i < n; i++) s += (double)x[xIndex + i * incx] * y[yIndex + i * incy];
            return (float)s;
        }

        /// <summary>Result = sum of x[xIndex + i*incx] * y[yIndex + i*incy] for i &lt; n (no conjugation), summed in double.</summary>
        public static void Intrinsic_vcDotProd_32fc_p(ref TCplx Result, ref int n, TCplx[] x, int xIndex, ref int incx, TCplx[] y, int yIndex, ref int incy)
        {
            double re = 0, im = 0;
            for (int i = 0; i < n; i++)
            {
                TCplx a = x[xIndex + i * incx], b = y[yIndex + i * incy];
                re += (double)a.Re * b.Re - (double)a.Im * b.Im;
                im += (double)a.Re * b.Im + (double)a.Im * b.Re;
            }
            Result = new TCplx((float)re, (float)im);
        }
    }

    public static partial class MtxVec
    {
        /// <summary>The values of a real matrix as a new array of rows.</summary>
        private static float[][] RowArrays(TMtx a)
        {
            a.CheckReal("Enlist");
            float[][] x = new float[a.Rows][];
            for (int r = 0; r < a.Rows; r++)
            {
                x[r] = new float[a.Cols];
                Array.Copy(a.FSData, a.FOffset + r * a.Cols, x[r], 0, a.Cols);
            }
            return x;
        }

        public static void Enlist(TMtx a, TMtx b, TMtx c, TMtx d, ref float[][] w, ref float[][] x, ref float[][] y, ref float[][] z)
        {
            w = RowArrays(a); x = RowArrays(b); y = RowArrays(c); z = RowArrays(d);
        }

        /// <summary>Like Enlist, for matrices that the called routine fills: DismissIt writes the rows back.</summary>
        public static void EnlistIt(TMtx a, TMtx b, out float[][] x, out float[][] y) { x = RowArrays(a); y = RowArrays(b); }

        public static void EnlistIt(TVec a, TVec b, out float[] x, out float[] y)
        {
            x = null; y = null;
            Enlist(a, b, ref x, ref y);
        }

        public static void DismissIt(ref float[][] w, ref float[][] x, ref float[][] y, ref float[][] z) { w = null; x = null; y = null; z = null; }

        /// <summary>Writes the rows x back into a (as far as they fit) and clears the reference.</summary>
        public static void DismissIt(TMtx a, ref float[][] x)
        {
            if (x != null)
                for (int r = 0; r < System.Math.Min(a.Rows, x.Length); r++)
                    Array.Copy(x[r], 0, a.FSData, a.FOffset + r * a.Cols, System.Math.Min(a.Cols, x[r].Length));
            x = null;
        }

        public static void DismissIt(TMtx a, TMtx b, ref float[][] x, ref float[][] y) { DismissIt(a, ref x); DismissIt(b, ref y); }
    }

    public static partial class Probabilities
    {
        /// <summary>Normal probability density with mean mu and standard deviation sigma at each X.</summary>
        public static void NormalPDF(TDenseMtxVec X, float mu, float sigma, TDenseMtxVec Result)
        {
            Map(X, Result, v => System.Math.Exp(-0.5 * ((v - mu) / sigma) * ((v - mu) / sigma)) / (sigma * 2.50662827463100050), "NormalPDF");
        }
    }
}
