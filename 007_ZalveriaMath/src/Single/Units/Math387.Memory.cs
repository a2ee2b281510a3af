using System;
using System.Runtime.InteropServices;

namespace Zalveria.Math.Single.Units
{
    // Unmanaged memory for buffers handed to native code (the wave device buffers of 009).
    public static partial class Math387
    {
        /// <summary>Allocates Size bytes of unmanaged memory and returns its address (free it with GlobalFreeUnmanaged).</summary>
        public static long GlobalAllocUnmanaged(int Size)
        {
            return (long)Marshal.AllocHGlobal(Size);
        }

        /// <summary>Frees memory from GlobalAllocUnmanaged and clears the address; a zero address is left alone.</summary>
        public static void GlobalFreeUnmanaged(ref IntPtr P)
        {
            if (P != IntPtr.Zero) Marshal.FreeHGlobal(P);
            P = IntPtr.Zero;
        }

        /// <summary>P rounded up to the next multiple of Alignment bytes (a power of two).</summary>
        public static IntPtr AllignMemp(IntPtr P, int Alignment)
        {
            long a = (long)P;
            return (IntPtr)((a + Alignment - 1) & ~(long)(Alignment - 1));
        }
    }
}
