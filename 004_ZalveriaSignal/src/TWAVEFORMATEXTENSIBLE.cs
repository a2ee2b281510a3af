/*
 * Defines a wave format record for interop, with fields kept in declared order and 1-byte packing,
 * so no padding comes between them.
 */
using Zalveria.Signal;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zalveria.Signal
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TWAVEFORMATEXTENSIBLE
    {
        public tWAVEFORMATEX Format;
        public ushort wValidBitsPerSample;
        public uint dwChannelMask;
        public Guid SubFormat;
    }
}
