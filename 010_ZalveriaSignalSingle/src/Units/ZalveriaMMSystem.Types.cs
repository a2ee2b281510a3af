/*
 * Declares managed copies of native winmm records so the interop marshaller can move them field by
 * field to and from the imports. The attributes on each record fix its field order, packing,
 * character set or overlap to match the native layout. Pointer and handle members are IntPtr, so
 * _MMIOINFO and wavehdr_tag grow in 64-bit processes, while the records made only of integers and
 * inline strings keep one size. The capability records come in three forms: A with ANSI names, W
 * with UTF-16 names, and one without a suffix whose character set the platform picks.
 */
using System;
using System.Runtime.InteropServices;

// The Windows multimedia (winmm) records that the winmm imports take: ZalveriaMMSystem (010), MMSystem
// (004) and the sound components of 009. The mmio, wave-format, wave-header, time and wave device-caps
// records have the winmm layout; the others appear only as parameter types of imports that nothing
// calls and are declared without fields.
namespace Zalveria.Signal
{
    /// <summary>A RIFF chunk: its id, data size, form or list type and the file offset of its data.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _MMCKINFO
    {
        /// <summary>
        /// A FOURCC: four ASCII characters packed into a uint, with the first character in the
        /// lowest byte.
        /// </summary>
        public uint ckid;
        /// <summary>
        /// Size of the chunk's data in bytes, not counting the eight-byte id and size header in
        /// front of it.
        /// </summary>
        public uint cksize;
        public uint fccType;
        public uint dwDataOffset;
        public uint dwFlags;
    }

    /// <summary>State of an open mmio file.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _MMIOINFO
    {
        public uint dwFlags;
        public uint fccIOProc;
        public IntPtr pIOProc;
        public uint wErrorRet;
        public IntPtr htask;
        public int cchBuffer;
        public IntPtr pchBuffer;
        public IntPtr pchNext;
        public IntPtr pchEndRead;
        public IntPtr pchEndWrite;
        public int lBufOffset;
        public int lDiskOffset;
        /// <summary>
        /// The marshaller copies exactly three uints inline here, so the array should hold three
        /// elements before the record is passed in.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public uint[] adwInfo;
        public uint dwReserved1;
        public uint dwReserved2;
        public IntPtr hmmio;
    }

    /// <summary>Format of wave data (18 bytes, no padding).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct tWAVEFORMATEX
    {
        /// <summary>
        /// With Pack = 1 the fields take 2+2+4+4+2+2+2 = 18 bytes. Default sequential packing would
        /// pad the record to 20.
        /// </summary>
        public ushort wFormatTag;
        public ushort nChannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        /// <summary>
        /// For PCM this is nChannels * wBitsPerSample / 8. Stereo 16-bit gives 4, so at 44100
        /// samples per second nAvgBytesPerSec is 176400.
        /// </summary>
        public ushort nBlockAlign;
        public ushort wBitsPerSample;
        /// <summary>
        /// Number of extra format bytes that follow this record; 0 for plain PCM.
        /// </summary>
        public ushort cbSize;
    }

    /// <summary>A wave buffer handed to a wave device.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct wavehdr_tag
    {
        /// <summary>
        /// Points at unmanaged sample memory, which must stay valid and must not move while the
        /// device holds the header.
        /// </summary>
        public IntPtr lpData;
        public uint dwBufferLength;
        /// <summary>
        /// Set by the device when recording: the number of valid bytes in lpData.
        /// </summary>
        public uint dwBytesRecorded;
        public IntPtr dwUser;
        public uint dwFlags;
        public uint dwLoops;
        public IntPtr lpNext;
        public IntPtr reserved;
    }

    /// <summary>A device position; wType selects which member of the union is meant.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    public struct mmtime_tag
    {
        /// <summary>
        /// Selects which view at offset 4 is meant. The four views share the same four bytes, so
        /// writing one overwrites the others.
        /// </summary>
        [FieldOffset(0)] public uint wType;
        [FieldOffset(4)] public uint ms;
        [FieldOffset(4)] public uint sample;
        [FieldOffset(4)] public uint cb;
        /// <summary>
        /// Size = 12 keeps the native record size, although the declared views end at byte 8.
        /// </summary>
        [FieldOffset(4)] public uint ticks;
    }

    /// <summary>
    /// On Windows, CharSet.Auto marshals szPname as UTF-16, which gives the W layout:
    /// 2+2+4+64+4+2+2+4 = 84 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct tagWAVEOUTCAPS
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        /// <summary>
        /// ByValTStr with SizeConst = 32 means 32 characters inline, terminator included, so a
        /// longer name is cut to 31 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
        public uint dwSupport;
    }

    /// <summary>
    /// In the ANSI layout szPname takes 32 bytes, which makes 52 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct tagWAVEOUTCAPSA
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
        public uint dwSupport;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct tagWAVEOUTCAPSW
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
        public uint dwSupport;
    }

    /// <summary>
    /// Same as the playback record but without dwSupport: 80 bytes in UTF-16, 48 in the ANSI
    /// variant below.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct tagWAVEINCAPS
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct tagWAVEINCAPSA
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct tagWAVEINCAPSW
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string szPname;
        public uint dwFormats;
        public ushort wChannels;
        public ushort wReserved1;
    }

    public struct MCI_SAVE_PARMS { }
    public struct joyinfo_tag { }
    public struct joyinfoex_tag { }
    public struct midihdr_tag { }
    public struct midiproptempo_tag { }
    public struct midiproptimediv_tag { }
    public struct timecaps_tag { }
    public struct tMIXERCONTROLDETAILS { }
    public struct tagAUXCAPS { }
    public struct tagAUXCAPSA { }
    public struct tagAUXCAPSW { }
    public struct tagJOYCAPS { }
    public struct tagJOYCAPSA { }
    public struct tagJOYCAPSW { }
    public struct tagMCI_ANIM_RECT_PARMS { }
    public struct tagMCI_ANIM_STEP_PARMS { }
    public struct tagMCI_ANIM_WINDOW_PARMS { }
    public struct tagMCI_GENERIC_PARMS { }
    public struct tagMCI_GETDEVCAPS_PARMS { }
    public struct tagMCI_OPEN_PARMS { }
    public struct tagMCI_PLAY_PARMS { }
    public struct tagMCI_RECORD_PARMS { }
    public struct tagMCI_SEEK_PARMS { }
    public struct tagMCI_SET_PARMS { }
    public struct tagMCI_STATUS_PARMS { }
    public struct tagMIDIINCAPS { }
    public struct tagMIDIINCAPSA { }
    public struct tagMIDIINCAPSW { }
    public struct tagMIDIOUTCAPS { }
    public struct tagMIDIOUTCAPSA { }
    public struct tagMIDIOUTCAPSW { }
    public struct tagMIXERCAPS { }
    public struct tagMIXERCAPSA { }
    public struct tagMIXERCAPSW { }
    public struct tagMIXERLINE { }
    public struct tagMIXERLINEA { }
    public struct tagMIXERLINEW { }
    public struct tagMIXERLINECONTROLS { }
    public struct tagMIXERLINECONTROLSA { }
    public struct tagMIXERLINECONTROLSW { }
}
