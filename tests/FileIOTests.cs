using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal;

// Value I/O of the core (binary in every precision and byte order, text) and a wav file written and
// read through the winmm mmio calls the way TSignalWrite and TSignalRead make them. Expected bytes
// are IEEE 754 / two's complement encodings worked by hand; the wav layout is the RIFF WAVE format.
public class FileIOTests
{
    private static byte[] Bytes(params int[] b)
    {
        byte[] r = new byte[b.Length];
        for (int i = 0; i < b.Length; i++) r[i] = (byte)b[i];
        return r;
    }

    private static byte[] Write(TVec v, TPrecision p, TEndianness e)
    {
        MemoryStream s = new MemoryStream();
        v.WriteValues(s, p, TRounding.rnTrunc, e);
        return s.ToArray();
    }

    private static TVec Read(byte[] b, int n, bool complex, TPrecision p, TEndianness e)
    {
        TVec v = new TVec();
        v.Size(n, complex);
        v.ReadValues(new MemoryStream(b), p, e);
        return v;
    }

    [Theory]
    [InlineData(TPrecision.prDouble, new[] { 0, 0, 0, 0, 0, 0, 0xF8, 0x3F })]
    [InlineData(TPrecision.prSingle, new[] { 0, 0, 0xC0, 0x3F })]
    [InlineData(TPrecision.prInteger, new[] { 0xFF, 0xFF, 0xFF, 0xFF })]
    [InlineData(TPrecision.prSmallInt, new[] { 0xFD, 0xFF })]
    [InlineData(TPrecision.prShortInt, new[] { 0x80 })]
    [InlineData(TPrecision.prByte, new[] { 0xC8 })]
    [InlineData(TPrecision.prInt24, new[] { 0x56, 0x34, 0x12 })]
    [InlineData(TPrecision.prInt64, new[] { 0xFE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF })]
    public void BinaryValuesRoundTripInEachPrecisionAndByteOrder(TPrecision p, int[] littleEndian)
    {
        // 1.5 for the floats, -1, -3, -128, 200, 0x123456 and -2 for the integers.
        float first = p == TPrecision.prDouble || p == TPrecision.prSingle ? 1.5f
            : p == TPrecision.prInteger ? -1 : p == TPrecision.prSmallInt ? -3 : p == TPrecision.prShortInt ? -128
            : p == TPrecision.prByte ? 200 : p == TPrecision.prInt24 ? 0x123456 : -2;
        float[] values = { first, 0, 7, p == TPrecision.prByte ? 255 : -100 };
        TVec v = StatisticsTests.Vec(values);
        int size = littleEndian.Length;
        Assert.Equal(size, MtxVec.SizeOfPrecision(p, false));
        foreach (TEndianness e in new[] { TEndianness.boLittleEndian, TEndianness.boBigEndian })
        {
            byte[] b = Write(v, p, e);
            Assert.Equal(4 * size, b.Length);
            byte[] head = new byte[size];
            Array.Copy(b, head, size);
            byte[] expected = Bytes(littleEndian);
            if (e == TEndianness.boBigEndian) Array.Reverse(expected);
            Assert.Equal(expected, head);
            TVec r = Read(b, 4, false, p, e);
            for (int i = 0; i < 4; i++) Assert.Equal(values[i], r.Values[i]);
        }
    }

    [Fact]
    public void IntegerPrecisionsTruncateAndSaturate()
    {
        TVec v = StatisticsTests.Vec(2.9f, -2.9f, 40000, -40000, float.NaN);
        TVec r = Read(Write(v, TPrecision.prSmallInt, TEndianness.boLittleEndian), 5, false, TPrecision.prSmallInt, TEndianness.boLittleEndian);
        Assert.Equal(new float[] { 2, -2, 32767, -32768, 0 }, r.SData);
        v = StatisticsTests.Vec(-5, 300, 127.9f);
        r = Read(Write(v, TPrecision.prByte, TEndianness.boLittleEndian), 3, false, TPrecision.prByte, TEndianness.boLittleEndian);
        Assert.Equal(new float[] { 0, 255, 127 }, r.SData);
        v = StatisticsTests.Vec(9e6f, -9e6f);
        r = Read(Write(v, TPrecision.prInt24, TEndianness.boBigEndian), 2, false, TPrecision.prInt24, TEndianness.boBigEndian);
        Assert.Equal(new float[] { 8388607, -8388608 }, r.SData);
    }

    [Fact]
    public void ComplexValuesAreStoredAsRealAndImaginaryPairs()
    {
        TVec v = new TVec();
        v.Size(2, true);
        v.CValues[0] = new TCplx(1, 2);
        v.CValues[1] = new TCplx(-3, -4);
        byte[] b = Write(v, TPrecision.prSmallInt, TEndianness.boBigEndian);
        Assert.Equal(Bytes(0, 1, 0, 2, 0xFF, 0xFD, 0xFF, 0xFC), b);
        Assert.Equal(4, MtxVec.SizeOfPrecision(TPrecision.prSmallInt, true));
        TVec r = Read(b, 2, true, TPrecision.prSmallInt, TEndianness.boBigEndian);
        Assert.Equal(new TCplx(-3, -4), r.CValues[1]);
        Assert.Equal(new TCplx(1, 2), r.CValues[0]);
    }

    [Fact]
    public void BufferValuesWithOffsetsAndUnmanagedBuffers()
    {
        float[] src = { 9, 1000, -1000, 9 };
        byte[] buf = new byte[8];
        MtxVecUtils.WriteBinaryValues(buf, 2, src, 1, TPrecision.prSmallInt, TRounding.rnTrunc, TEndianness.boLittleEndian, 2);
        Assert.Equal(Bytes(0, 0, 0xE8, 0x03, 0x18, 0xFC, 0, 0), buf);

        IntPtr p = Marshal.AllocHGlobal(6);
        try
        {
            MtxVecUtils.WriteBinaryValues(p, src, 1, TPrecision.prInt24, TRounding.rnTrunc, TEndianness.boLittleEndian, 2);
            float[] dst = new float[4];
            MtxVecUtils.ReadBinaryValues(p, dst, 2, TPrecision.prInt24, TEndianness.boLittleEndian, 2);
            Assert.Equal(new float[] { 0, 0, 1000, -1000 }, dst);
        }
        finally
        {
            Marshal.FreeHGlobal(p);
        }
    }

    [Fact]
    public void ReadingPastTheEndOfAStreamFails()
    {
        TVec v = new TVec();
        v.Size(2);
        Assert.Throws<EMtxVecException>(() => v.ReadValues(new MemoryStream(new byte[3]), TPrecision.prSmallInt, TEndianness.boLittleEndian));
        Assert.Throws<EMtxVecException>(() => Math387.StreamReadDouble(new MemoryStream(new byte[7])));
    }

    [Fact]
    public void HeaderNumbersInStreams()
    {
        // The record header of the .dbn/.dat files: Int32 length, then a Double, little-endian.
        MemoryStream s = new MemoryStream();
        Math387.StreamWriteInt32(s, 1000);
        Math387.StreamWriteDouble(s, 0.25);
        Math387.StreamWriteSingle(s, -2f);
        Math387.StreamWriteInt32(s, -1);
        Assert.Equal(Bytes(0xE8, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0xD0, 0x3F, 0, 0, 0, 0xC0, 0xFF, 0xFF, 0xFF, 0xFF), s.ToArray());
        s.Position = 0;
        int n = 0;
        Assert.Equal(1000, Math387.StreamReadInt32(s, ref n));
        Assert.Equal(4, n);
        Assert.Equal(0.25, Math387.StreamReadDouble(s));
        Assert.Equal(-2f, Math387.StreamReadSingle(s));
        Assert.Equal(4294967295u, Math387.StreamReadUInt32(s, ref n));
        // At the end the count of bytes read is 0: the loops over the records stop there.
        Math387.StreamReadInt32(s, ref n);
        Assert.Equal(0, n);
    }

    [Fact]
    public void MatrixTextRoundTrip()
    {
        TMtx m = StatisticsTests.Mtx(2, 3, 1.5f, -2, 0.1f, 3, 4.25f, -6);
        TStrings lines = new TStrings();
        m.ValuesToStrings(lines, "\t", "", "");
        Assert.Equal(2, lines.Count);
        Assert.Equal("1.5\t-2\t0.1", lines[0]);
        TMtx r = new TMtx();
        r.StringsToValues(lines, "\t");
        Assert.Equal(2, r.Rows);
        Assert.Equal(3, r.Cols);
        Assert.Equal(m.SData, r.SData);

        // Formats apply to each value; a blank line is skipped and a short row padded with zeros.
        lines = new TStrings();
        m.ValuesToStrings(lines, ";", "0.00", "");
        Assert.Equal("1.50;-2.00;0.10", lines[0]);
        lines.Add("");
        lines.Add("7");
        r.StringsToValues(lines, ";");
        Assert.Equal(3, r.Rows);
        Assert.Equal(new float[] { 7, 0, 0 }, new[] { r.Values[2, 0], r.Values[2, 1], r.Values[2, 2] });
    }

    [Fact]
    public void ComplexAndVectorText()
    {
        TVec v = new TVec();
        v.Size(2, true);
        v.CValues[0] = new TCplx(1, -2);
        v.CValues[1] = new TCplx(0.5f, 3);
        TStrings lines = new TStrings();
        lines.Add("header");
        v.ValuesToStrings(lines, "", "");
        Assert.Equal(new[] { "header", "1-2i", "0.5+3i" }, new[] { lines[0], lines[1], lines[2] });

        // A matrix read from text is complex when any of its values is.
        TStrings text = new TStrings();
        text.Add(lines[1] + "\t4");
        text.Add(lines[2]);
        TMtx r = new TMtx();
        r.StringsToValues(text, "\t");
        Assert.True(r.Complex);
        Assert.Equal(new[] { new TCplx(1, -2), new TCplx(4, 0), new TCplx(0.5f, 3), new TCplx(0, 0) },
            new[] { r.CValues[0, 0], r.CValues[0, 1], r.CValues[1, 0], r.CValues[1, 1] });
    }

    [Fact]
    public void ReadingLinesIntoPartOfAMatrix()
    {
        // The .sfs reader: N lines of one value into an N x 1 matrix; the .sgl reader: one line of
        // values separated by ';' into a 1 x N matrix.
        TStrings lines = new TStrings();
        foreach (string s in new[] { "3", "0.5", "", "1.25", "-2", "1e3", "4;5;6" }) lines.Add(s);
        TMtx m = new TMtx();
        m.Size(3, 1);
        m.StringsToValues(lines, 3, 3, 0, 0, "\t");
        Assert.Equal(new float[] { 1.25f, -2, 1000 }, m.SData);
        TMtx row = new TMtx();
        row.Size(2, 4, false, true);
        row.StringsToValues(lines, 6, 1, 1, 1, ";");
        Assert.Equal(new float[] { 0, 0, 0, 0, 0, 4, 5, 6 }, row.SData);

        TMtx c = new TMtx();
        c.Size(1, 2, true);
        lines.Add("1+2i\t-3.5j");
        c.StringsToValues(lines, 7, 1, 0, 0, "\t");
        Assert.Equal(new TCplx(1, 2), c.CValues[0, 0]);
        Assert.Equal(new TCplx(0, -3.5f), c.CValues[0, 1]);

        // Lines that do not fit, and complex values in a real matrix, are errors.
        Assert.Throws<EMtxVecException>(() => row.StringsToValues(lines, 6, 1, 1, 2, ";"));
        Assert.Throws<EMtxVecException>(() => m.StringsToValues(lines, 6, 3, 0, 0, "\t"));
        Assert.Throws<EMtxVecException>(() => row.StringsToValues(lines, 7, 1, 0, 0, "\t"));
    }

    [Fact]
    public void NumbersInText()
    {
        // The .asc reader takes the time step from the first column of the first two lines.
        int j = 1, k = 1;
        Assert.Equal(0.001f, Math387.ExtractSample("0.001\t5", ref j, "\t"));
        Assert.Equal(7, j);
        Assert.Equal(5f, Math387.ExtractSample("0.001\t5", ref j, "\t"));
        Assert.Equal(0f, Math387.ExtractSample("0 7", ref k, " "));
        Assert.Equal(-12, Math387.StrToInt(" -12 "));
        Assert.Equal(2.5e-3f, Math387.StrToVal("2.5E-3"));
        Assert.Throws<FormatException>(() => Math387.StrToInt("1.5"));
    }

    // ---- wav through the winmm mmio stand-in (libwinmm.so), declared as ZalveriaMMSystem declares it ----

    private static class Winmm
    {
        [DllImport("winmm.dll", EntryPoint = "mmioOpen", CharSet = CharSet.Auto)]
        public static extern IntPtr mmioOpen(string szFileName, IntPtr lpmmioinfo, uint dwOpenFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mmioClose(IntPtr hmmio, uint uFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mmioRead(IntPtr hmmio, [Out] byte[] pch, int cch);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mmioWrite(IntPtr hmmio, [In] byte[] pch, int cch);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mmioSeek(IntPtr hmmio, int lOffset, int iOrigin);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mmioDescend(IntPtr hmmio, ref _MMCKINFO lpck, ref _MMCKINFO lpckParent, uint uFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mmioDescend(IntPtr hmmio, ref _MMCKINFO lpck, IntPtr lpckParent, uint uFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mmioAscend(IntPtr hmmio, [In] ref _MMCKINFO lpck, uint uFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mmioCreateChunk(IntPtr hmmio, ref _MMCKINFO lpck, uint uFlags);
        [DllImport("winmm.dll", CharSet = CharSet.Auto)]
        public static extern uint mmioStringToFOURCC(string sz, uint uFlags);
    }

    private static uint FourCC(string s) { return Winmm.mmioStringToFOURCC(s, 0); }

    [Fact]
    public void WavFileWrittenAndReadBackThroughMmio()
    {
        string file = Path.Combine(Path.GetTempPath(), "zalveria-" + Guid.NewGuid().ToString("N") + ".wav");
        try
        {
            // Two channels of 16-bit PCM at 8000 Hz, three frames, as TSignalWrite writes them:
            // RIFF/WAVE, "fmt " (16 bytes), "data", then at close a LIST/INFO with ICRD and ISFT.
            float[] samples = { 0, 1000, -1000, 32767, -32768, 7 };
            tWAVEFORMATEX f = new tWAVEFORMATEX { wFormatTag = 1, nChannels = 2, nSamplesPerSec = 8000, nAvgBytesPerSec = 32000, nBlockAlign = 4, wBitsPerSample = 16 };
            IntPtr h = Winmm.mmioOpen(file, IntPtr.Zero, 0x1000 | 1 | 0x10000); // MMIO_CREATE | MMIO_WRITE | MMIO_ALLOCBUF
            Assert.NotEqual(IntPtr.Zero, h);
            _MMCKINFO riff = new _MMCKINFO { fccType = FourCC("WAVE") };
            Assert.Equal(0u, Winmm.mmioCreateChunk(h, ref riff, 0x20)); // MMIO_CREATERIFF
            _MMCKINFO fmt = new _MMCKINFO { ckid = FourCC("fmt ") };
            Winmm.mmioCreateChunk(h, ref fmt, 0);
            byte[] fb = new byte[18];
            GCHandle g = GCHandle.Alloc(fb, GCHandleType.Pinned);
            Marshal.StructureToPtr(f, g.AddrOfPinnedObject(), false);
            g.Free();
            Assert.Equal(16, Winmm.mmioWrite(h, fb, 16));
            Winmm.mmioAscend(h, ref fmt, 0);
            _MMCKINFO data = new _MMCKINFO { ckid = FourCC("data") };
            Winmm.mmioCreateChunk(h, ref data, 0);
            byte[] db = new byte[12];
            MtxVecUtils.WriteBinaryValues(db, 0, samples, 0, TPrecision.prSmallInt, TRounding.rnTrunc, TEndianness.boLittleEndian, 6);
            Assert.Equal(12, Winmm.mmioWrite(h, db, 12));
            Assert.Equal(0u, Winmm.mmioAscend(h, ref data, 0));
            Assert.Equal(12u, data.cksize);
            _MMCKINFO list = new _MMCKINFO { fccType = FourCC("INFO") };
            Winmm.mmioCreateChunk(h, ref list, 0x40); // MMIO_CREATELIST
            _MMCKINFO icrd = new _MMCKINFO { ckid = FourCC("ICRD") };
            Winmm.mmioCreateChunk(h, ref icrd, 0);
            Winmm.mmioWrite(h, Encoding.ASCII.GetBytes("2024-01-02"), 10);
            Winmm.mmioAscend(h, ref icrd, 0);
            _MMCKINFO isft = new _MMCKINFO { ckid = FourCC("ISFT") };
            Winmm.mmioCreateChunk(h, ref isft, 0);
            Winmm.mmioWrite(h, Encoding.ASCII.GetBytes("Zal"), 3); // odd size: a pad byte follows
            Winmm.mmioAscend(h, ref isft, 0);
            Winmm.mmioAscend(h, ref list, 0);
            Winmm.mmioAscend(h, ref riff, 0);
            Assert.Equal(0u, Winmm.mmioClose(h, 0));

            // The file, read on its own: 12 + 24 + 20 + (12 + 18 + 12) = 98 bytes.
            byte[] all = File.ReadAllBytes(file);
            Assert.Equal(98, all.Length);
            BinaryReader r = new BinaryReader(new MemoryStream(all));
            Assert.Equal("RIFF", Encoding.ASCII.GetString(r.ReadBytes(4)));
            Assert.Equal(90u, r.ReadUInt32());
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(r.ReadBytes(8)));
            Assert.Equal(16u, r.ReadUInt32());
            Assert.Equal(Bytes(1, 0, 2, 0, 0x40, 0x1F, 0, 0, 0, 0x7D, 0, 0, 4, 0, 16, 0), r.ReadBytes(16));
            Assert.Equal("data", Encoding.ASCII.GetString(r.ReadBytes(4)));
            Assert.Equal(12u, r.ReadUInt32());
            Assert.Equal(Bytes(0, 0, 0xE8, 3, 0x18, 0xFC, 0xFF, 0x7F, 0, 0x80, 7, 0), r.ReadBytes(12));
            Assert.Equal("LIST", Encoding.ASCII.GetString(r.ReadBytes(4)));
            Assert.Equal(34u, r.ReadUInt32());
            Assert.Equal("INFOICRD", Encoding.ASCII.GetString(r.ReadBytes(8)));
            Assert.Equal(10u, r.ReadUInt32());
            Assert.Equal("2024-01-02ISFT", Encoding.ASCII.GetString(r.ReadBytes(14)));
            Assert.Equal(3u, r.ReadUInt32());
            Assert.Equal(Bytes('Z', 'a', 'l', 0), r.ReadBytes(4));

            // Read back as TSignalRead does: the WAVE form, its "fmt " and "data" chunks, then the samples.
            h = Winmm.mmioOpen(file, IntPtr.Zero, 0x10000); // MMIO_ALLOCBUF | MMIO_READ
            _MMCKINFO wave = new _MMCKINFO { fccType = FourCC("WAVE") };
            Assert.Equal(0u, Winmm.mmioDescend(h, ref wave, IntPtr.Zero, 0x20)); // MMIO_FINDRIFF
            Assert.Equal(90u, wave.cksize);
            Assert.Equal(8u, wave.dwDataOffset);
            _MMCKINFO ck = new _MMCKINFO { ckid = FourCC("data") };
            Assert.Equal(0u, Winmm.mmioDescend(h, ref ck, ref wave, 0x10)); // MMIO_FINDCHUNK skips "fmt "
            Assert.Equal(44u, ck.dwDataOffset);
            Assert.Equal(12u, ck.cksize);
            byte[] back = new byte[12];
            Assert.Equal(12, Winmm.mmioRead(h, back, 12));
            float[] values = new float[6];
            MtxVecUtils.ReadBinaryValues(new MemoryStream(back), values, 0, TPrecision.prSmallInt, TEndianness.boLittleEndian, 6);
            Assert.Equal(samples, values);

            Winmm.mmioSeek(h, (int)wave.dwDataOffset + 4, 0);
            ck = new _MMCKINFO { ckid = FourCC("fmt ") };
            Assert.Equal(0u, Winmm.mmioDescend(h, ref ck, ref wave, 0x10));
            byte[] fr = new byte[16];
            Winmm.mmioRead(h, fr, 16);
            Assert.Equal(8000u, BitConverter.ToUInt32(fr, 4));
            // A chunk that is not there: MMIOERR_CHUNKNOTFOUND, and a file that is not RIFF WAVE the same.
            ck = new _MMCKINFO { ckid = FourCC("cue ") };
            Assert.Equal(265u, Winmm.mmioDescend(h, ref ck, ref wave, 0x10));
            Winmm.mmioSeek(h, 0, 0);
            _MMCKINFO avi = new _MMCKINFO { fccType = FourCC("AVI ") };
            Assert.Equal(265u, Winmm.mmioDescend(h, ref avi, IntPtr.Zero, 0x20));
            Winmm.mmioClose(h, 0);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
