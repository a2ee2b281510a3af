using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>Contents of the "fmt " chunk of a wav file: the extensible wave format, of which a plain
    /// PCM or float format fills the first 16 or 18 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TWaveFormatChunk
    {
        public TWAVEFORMATEXTENSIBLE Format;
    }

    /// <summary>
    /// Base of the signal file components TSignalRead and TSignalWrite: the file name and format, the
    /// open file (a FileStream, or an mmio handle while a wav file's chunks are read or written), the
    /// text lines of the text formats and the chunks of a wav file.
    /// </summary>
    public abstract partial class TFileStorage
    {
        internal string FFileName = "";
        internal TFileFormat FFileFormat;
        internal bool FAutoFileFormat = true;
        internal TPrecision FPrecision;
        internal TStringList FStrings = new TStringList();

        /// <summary>The open file of the binary formats.</summary>
        [Browsable(false)]
        public FileStream FileStream;

        /// <summary>True while the file is open.</summary>
        [Browsable(false)]
        public bool FileReady;

        /// <summary>The mmio handle of a wav file while its chunks are read or written.</summary>
        [Browsable(false)]
        public IntPtr fIOHandle;

        /// <summary>The "data" chunk of the wav file read.</summary>
        [Browsable(false)]
        public _MMCKINFO DataCK;

        /// <summary>The RIFF chunk and the "data" chunk of the wav file written.</summary>
        internal _MMCKINFO ck_info, data_info;

        /// <summary>The format of the wav file read or written.</summary>
        [Browsable(false)]
        public TWaveFormatChunk WaveFormat;

        protected TFileStorage(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>Name of the file. With AutoFileFormat its extension (.dat, .wav, .txt, ...) sets FileFormat.</summary>
        [Category("Behavior"), Description("Name of the file."), DefaultValue(""), Browsable(true)]
        public string FileName
        {
            get { return FFileName; }
            set { SetFileName(value); }
        }

        /// <summary>Format of the file.</summary>
        [Category("Behavior"), Description("Format of the file."), DefaultValue(TFileFormat.ffDat), Browsable(true)]
        public TFileFormat FileFormat
        {
            get { return FFileFormat; }
            set { SetFileFormat(value); }
        }

        /// <summary>When True, setting FileName sets FileFormat from the file name extension.</summary>
        [Category("Behavior"), Description("When True, setting FileName sets FileFormat from the file name extension."), DefaultValue(true), Browsable(true)]
        public bool AutoFileFormat
        {
            get { return FAutoFileFormat; }
            set { FAutoFileFormat = value; }
        }

        /// <summary>The lines of the text formats (Sgl, Sfs) and the text blocks of Asc and Txt.</summary>
        [Browsable(false)]
        public TStringList Strings
        {
            get { return FStrings; }
        }

        /// <summary>Length of the record in samples per channel (read from the file, or written so far).</summary>
        [Browsable(false)]
        public long RecordLength
        {
            get { return StoredRecordLength(); }
        }

        internal abstract long StoredRecordLength();

        /// <summary>The file format that the extension of FileName (".dat", ".wav", ...) names.</summary>
        internal static bool FormatOfExtension(string FileName, out TFileFormat Format)
        {
            string ext = Path.GetExtension(FileName ?? "").TrimStart('.');
            Format = TFileFormat.ffDat;
            return ext.Length > 0 && Enum.TryParse("ff" + ext, true, out Format);
        }

        internal void SetFileName(string Value)
        {
            if (Value == FFileName) return;
            // The open file is closed under its own name first.
            if (FileReady) CloseFile();
            FFileName = Value;
            TFileFormat f;
            if (FAutoFileFormat && FormatOfExtension(Value, out f)) FFileFormat = f;
        }

        internal void SetFileFormat(TFileFormat Value)
        {
            if (Value == FFileFormat) return;
            if (FileReady) CloseFile();
            FFileFormat = Value;
        }

        /// <summary>Closes the open file.</summary>
        public virtual void CloseFile()
        {
            if (fIOHandle != IntPtr.Zero)
            {
                ZalveriaMMSystem.mmioClose(fIOHandle, 0);
                fIOHandle = IntPtr.Zero;
            }
            if (FileStream != null) FileStream.Dispose();
            FileStream = null;
            FileReady = false;
        }

        private static string FourCCToStr(int FourCC)
        {
            char[] c = new char[4];
            for (int i = 0; i < 4; i++) c[i] = (char)((FourCC >> (8 * i)) & 0xFF);
            return new string(c);
        }

        /// <summary>The RIFF chunk of the form FormType (e.g. "WAVE") of the open mmio file.</summary>
        internal _MMCKINFO GetRiffChunk(int FormType)
        {
            _MMCKINFO ck = new _MMCKINFO();
            ck.fccType = (uint)FormType;
            ZalveriaMMSystem.mmioSeek(fIOHandle, 0, ZalveriaMMSystem.SEEK_SET);
            if (ZalveriaMMSystem.mmioDescend(fIOHandle, ref ck, IntPtr.Zero, ZalveriaMMSystem.MMIO_FINDRIFF) != 0)
                Math387.ERaise("Not a RIFF " + FourCCToStr(FormType) + " file: " + FFileName);
            return ck;
        }

        /// <summary>The chunk ChunkId (e.g. "fmt " or "data") inside the RIFF chunk Parent.</summary>
        internal _MMCKINFO GetChunks(int ChunkId, _MMCKINFO Parent)
        {
            _MMCKINFO ck = new _MMCKINFO();
            ck.ckid = (uint)ChunkId;
            // The chunks of a RIFF form start after its form type.
            ZalveriaMMSystem.mmioSeek(fIOHandle, (int)Parent.dwDataOffset + 4, ZalveriaMMSystem.SEEK_SET);
            if (ZalveriaMMSystem.mmioDescend(fIOHandle, ref ck, ref Parent, ZalveriaMMSystem.MMIO_FINDCHUNK) != 0)
                Math387.ERaise("Chunk \"" + FourCCToStr(ChunkId) + "\" not found in " + FFileName);
            return ck;
        }

        /// <summary>Reads the format chunk Chunk into Format (a shorter chunk leaves the rest zero).</summary>
        internal void GetData(_MMCKINFO Chunk, ref TWaveFormatChunk Format)
        {
            byte[] b = new byte[Marshal.SizeOf(typeof(TWaveFormatChunk))];
            int n = (int)global::System.Math.Min(Chunk.cksize, (uint)b.Length);
            ZalveriaMMSystem.mmioSeek(fIOHandle, (int)Chunk.dwDataOffset, ZalveriaMMSystem.SEEK_SET);
            if (ZalveriaMMSystem.mmioRead(fIOHandle, b, n) != n)
                Math387.ERaise("Error reading the format of " + FFileName);
            GCHandle h = GCHandle.Alloc(b, GCHandleType.Pinned);
            try
            {
                Format = (TWaveFormatChunk)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(TWaveFormatChunk));
            }
            finally
            {
                h.Free();
            }
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                if (FileReady) CloseFile();
                base.Destroy();
            }
        }
    }

    public partial class TSignalRead
    {
        internal override long StoredRecordLength()
        {
            return FRecordLength;
        }
    }

    public partial class TSignalWrite
    {
        internal override long StoredRecordLength()
        {
            return GetRecordLength();
        }

        /// <summary>
        /// Opens FileName for writing in FileFormat; a name without extension gets the extension of
        /// the format. With AppendFile an existing file is continued at its end (Sgl: its lines are
        /// kept). Wav files get their RIFF, "fmt " and "data" chunks (PCM, or IEEE float for
        /// prSingle). The headerless formats Dbl, Raw, PCM and Txt also get the side file
        /// ".header" that TSignalRead reads: sampling frequency, channel count, precision and
        /// complex flag, one "name=value" per line.
        /// </summary>
        public void SaveFile()
        {
            if (FileReady) CloseFile();
            if (string.IsNullOrEmpty(FFileName)) Math387.ERaise("TSignalWrite.SaveFile: FileName is empty");
            if (Path.GetExtension(FFileName) == "") FFileName += "." + FFileFormat.ToString().Substring(2).ToLowerInvariant();
            bool append = AppendFile && File.Exists(FFileName);
            switch (FFileFormat)
            {
                case TFileFormat.ffWav:
                    OpenWavFile();
                    break;
                case TFileFormat.ffSgl:
                case TFileFormat.ffSfs:
                    Strings.Clear();
                    if (append) Strings.LoadFromFile(FFileName);
                    break;
                default:
                    FileStream = new FileStream(FFileName, append ? FileMode.Open : FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                    if (append) FileStream.Seek(0, SeekOrigin.End);
                    switch (FFileFormat)
                    {
                        case TFileFormat.ffDbl:
                        case TFileFormat.ffRaw:
                        case TFileFormat.ffPCM:
                        case TFileFormat.ffTxt:
                            TStringList h = new TStringList();
                            h.Add("SamplingFrequency=" + SamplingFrequency.ToString("R", CultureInfo.InvariantCulture));
                            h.Add("ChannelCount=" + ChannelCount.ToString(CultureInfo.InvariantCulture));
                            h.Add("Precision=" + ((int)(FFileFormat == TFileFormat.ffDbl ? TPrecision.prDouble : FPrecision)).ToString(CultureInfo.InvariantCulture));
                            h.Add("Complex=" + ((Input != null ? Input.Complex : Complex) ? "TRUE" : "FALSE"));
                            h.SaveToFile(FileSignal.ChangeFileExt(FFileName, ".header"));
                            break;
                    }
                    break;
            }
            FileReady = true;
        }

        private void OpenWavFile()
        {
            int bytes = MtxVec.SizeOfPrecision(FPrecision, false);
            bool isFloat = FPrecision == TPrecision.prSingle || FPrecision == TPrecision.prDouble;
            tWAVEFORMATEX f = new tWAVEFORMATEX();
            f.wFormatTag = isFloat ? FileSignal.WAVE_FORMAT_IEEE_FLOAT : FileSignal.WAVE_FORMAT_PCM;
            f.nChannels = (ushort)ChannelCount;
            f.nSamplesPerSec = (uint)global::System.Math.Round(SamplingFrequency);
            f.wBitsPerSample = (ushort)(8 * bytes);
            f.nBlockAlign = (ushort)(ChannelCount * bytes);
            f.nAvgBytesPerSec = f.nSamplesPerSec * f.nBlockAlign;
            WaveFormat = new TWaveFormatChunk();
            WaveFormat.Format.Format = f;

            fIOHandle = ZalveriaMMSystem.mmioOpen(FFileName, IntPtr.Zero, ZalveriaMMSystem.MMIO_CREATE | ZalveriaMMSystem.MMIO_WRITE | ZalveriaMMSystem.MMIO_ALLOCBUF);
            if (fIOHandle == IntPtr.Zero) Math387.ERaise("Error creating wav file " + FFileName);
            ck_info = new _MMCKINFO();
            ck_info.fccType = ZalveriaMMSystem.mmioStringToFOURCC("WAVE", 0);
            ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref ck_info, ZalveriaMMSystem.MMIO_CREATERIFF);
            _MMCKINFO fmt = new _MMCKINFO();
            fmt.ckid = ZalveriaMMSystem.mmioStringToFOURCC("fmt ", 0);
            ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref fmt, 0);
            // PCM stores the 16 bytes up to wBitsPerSample, float also the (zero) cbSize.
            byte[] b = new byte[Marshal.SizeOf(typeof(tWAVEFORMATEX))];
            GCHandle h = GCHandle.Alloc(b, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(f, h.AddrOfPinnedObject(), false);
            }
            finally
            {
                h.Free();
            }
            FileSignal.mmioWrite1(fIOHandle, b, isFloat ? 18 : 16);
            ZalveriaMMSystem.mmioAscend(fIOHandle, ref fmt, 0);
            data_info = new _MMCKINFO();
            data_info.ckid = ZalveriaMMSystem.mmioStringToFOURCC("data", 0);
            ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref data_info, 0);
        }
    }
}
