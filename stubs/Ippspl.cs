// Stand-in for the Ippspl import unit of the Intel Integrated Performance Primitives signal library
// (ipps.dll), which no DllImport of the project declares: the routines the project calls.
using System;
using System.Runtime.InteropServices;

namespace Zalveria.Math.Single.Units
{
    public static class Ippspl
    {
        /// <summary>Copies len bytes from pSrc + srcIndex to pDst + dstIndex.</summary>
        public static void ippsCopy_8u_pp(IntPtr pSrc, int srcIndex, IntPtr pDst, int dstIndex, int len)
        {
            byte[] buffer = new byte[len];
            Marshal.Copy(pSrc + srcIndex, buffer, 0, len);
            Marshal.Copy(buffer, 0, pDst + dstIndex, len);
        }

        /// <summary>Sets len bytes from pDst + dstIndex to val.</summary>
        public static void ippsSet_8u_p(byte val, IntPtr pDst, int dstIndex, int len)
        {
            byte[] buffer = new byte[len];
            if (val != 0) for (int i = 0; i < len; i++) buffer[i] = val;
            Marshal.Copy(buffer, 0, pDst + dstIndex, len);
        }
    }
}
