using System;
using System.IO;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The band template of a TSpectrumBandsAnalyzer: a list of TBandRecord. Update computes the RMS
    /// of every checked band from the owner's spectrum; SaveToStream/LoadFromStream store the band
    /// definitions for the analyzer's templates.
    /// </summary>
    public partial class TSpectrumBands
    {
        internal TSpectrumBandsAnalyzer FBandsAnalyzer;

        public TSpectrumBands(TSpectrumBandsAnalyzer AOwner)
        {
            FBandsAnalyzer = AOwner;
        }

        [IndexerName("Items")]
        public new TBandRecord this[int index]
        {
            get { return base[index] as TBandRecord; }
        }

        /// <summary>Adds Band itself (not a copy) to the list.</summary>
        public void AddPointer(TBandRecord Band)
        {
            base.Add(Band);
        }

        public override void Update()
        {
            TStaticSpectrumAnalyzer s = FBandsAnalyzer != null ? FBandsAnalyzer.Spectrum : null;
            for (int i = 0; i < Count; i++)
            {
                TBandRecord b = this[i];
                b.RMSValue = (s != null && b.Checked) ? BandRMS(s, b) : 0f;
            }
        }

        /// <summary>
        /// RMS of the band: the power of every bin (RmsOfSpectrum of that bin, squared) times the
        /// band's weight at the bin frequency, summed and corrected for zero padding as TSpectrum.RMS
        /// does. Complex and cepstrum spectra have no band RMS (0).
        /// </summary>
        internal static float BandRMS(TStaticSpectrumAnalyzer s, TBandRecord b)
        {
            TSpectrumType type = s is TCustomSpectrumAnalyzer ? (s as TCustomSpectrumAnalyzer).SpectrumType : TSpectrumType.spAmplt;
            if (type == TSpectrumType.spComplex || type == TSpectrumType.spRealCepstrum || s.HzRes <= 0 || s.Amplt.Length == 0) return 0f;
            TNormalizedFreq nf = s.Peaks.NormalizedFreq;
            float unit;
            switch (b.BandReference)
            {
                case TBandReference.fnNyquist: unit = s.SamplingFrequency / 2; break;
                case TBandReference.fnOrder: unit = nf.NormFrequency / nf.AppliedFrequency; break;
                case TBandReference.fnNthPeak:
                    if (b.PeakNumber < 1 || b.PeakNumber > s.Marks.Count) return 0f;
                    unit = s.Marks[b.PeakNumber - 1].Freq;
                    break;
                default: unit = 1 / nf.AppliedFrequency; break;
            }
            double f0 = b.StartTransHz * unit, f1 = b.StartHz * unit, f2 = b.EndHz * unit, f3 = b.EndTransHz * unit;
            int n = s.Amplt.Length;
            int i0 = Math387.Max((int)System.Math.Ceiling((f0 - s.BandWidthL) / s.HzRes), 0);
            int i3 = Math387.Min((int)System.Math.Floor((f3 - s.BandWidthL) / s.HzRes), n - 1);
            double sum = 0;
            for (int i = i0; i <= i3; i++)
            {
                double f = s.BandWidthL + (double)i * s.HzRes, w = 1;
                if (f < f1) w = f1 > f0 ? (f - f0) / (f1 - f0) : 0;
                else if (f > f2) w = f3 > f2 ? (f3 - f) / (f3 - f2) : 0;
                if (w <= 0) continue;
                double r = SignalUtils.RmsOfSpectrum(s.Amplt, type, b.SpcTypeAdjust, i, 1);
                sum += w * r * r;
            }
            float pad = s is TSpectrumAnalyzer ? (s as TSpectrumAnalyzer).ActualZeroPadding : s.ZeroPadding;
            return (float)System.Math.Sqrt(sum / Math387.Max(pad, 1f));
        }

        /// <summary>Writes the band count (Int32) and for each band its edges, reference, peak number and flags.</summary>
        public override void SaveToStream(Stream Dst)
        {
            BinaryWriter w = new BinaryWriter(Dst);
            w.Write(Count);
            for (int i = 0; i < Count; i++)
            {
                TBandRecord b = this[i];
                w.Write(b.StartTransHz); w.Write(b.StartHz); w.Write(b.EndHz); w.Write(b.EndTransHz);
                w.Write((byte)b.BandReference); w.Write(b.PeakNumber); w.Write(b.SpcTypeAdjust); w.Write(b.Checked);
            }
            w.Flush();
        }

        /// <summary>Replaces the bands with those SaveToStream wrote; an empty stream (a template added by name only) gives no bands.</summary>
        public override void LoadFromStream(Stream Src)
        {
            if (Src.CanSeek && Src.Position >= Src.Length) { Clear(); return; }
            BinaryReader r = new BinaryReader(Src);
            int n = r.ReadInt32();
            if (n < 0 || (Src.CanSeek && (long)n * 23 > Src.Length - Src.Position))
                Math387.ERaise("TSpectrumBands.LoadFromStream: band count out of range");
            Clear();
            for (int i = 0; i < n; i++)
            {
                TBandRecord b = new TBandRecord();
                b.StartTransHz = r.ReadSingle(); b.StartHz = r.ReadSingle(); b.EndHz = r.ReadSingle(); b.EndTransHz = r.ReadSingle();
                b.BandReference = (TBandReference)r.ReadByte(); b.PeakNumber = r.ReadInt32();
                b.SpcTypeAdjust = r.ReadBoolean(); b.Checked = r.ReadBoolean();
                AddPointer(b);
            }
        }

        static TSpectrumBands()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
        }
    }
}
