using System;
using System.IO;
using System.Text;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// One band of a filter template: the band edges BandStart..BandEnd (Hz, or relative to the
    /// filter's NormalizedFrequency), the desired Gain (0 = stop band) and AttRipple, the stop-band
    /// attenuation or pass-band ripple in dB.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TBandFilterRecord
    {
        public float BandStart, BandEnd, Gain, AttRipple;

        public TBandFilterRecord()
        {
        }

        public TBandFilterRecord(float BandStart, float BandEnd, float Gain, float AttRipple)
        {
            this.BandStart = BandStart;
            this.BandEnd = BandEnd;
            this.Gain = Gain;
            this.AttRipple = AttRipple;
        }
    }

    /// <summary>
    /// The bands (TBandFilterRecord) of a filter template (TSignalFilter.Filters.Template); the
    /// filter type follows from the band count and which bands are stop bands.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TBandFilterList : TStreamedList
    {
        public new TBandFilterRecord this[int Index]
        {
            get { return (TBandFilterRecord)base[Index]; }
        }

        /// <summary>Orders the bands by frequency: by BandStart, then BandEnd.</summary>
        public void Sort()
        {
            TBandFilterRecord[] a = new TBandFilterRecord[Count];
            for (int i = 0; i < a.Length; i++) a[i] = this[i];
            Array.Sort(a, (x, y) => x.BandStart != y.BandStart ? x.BandStart.CompareTo(y.BandStart) : x.BandEnd.CompareTo(y.BandEnd));
            ClearPointers();
            foreach (TBandFilterRecord b in a) Add(b);
        }

        /// <summary>Writes the band count (int32) and BandStart, BandEnd, Gain, AttRipple of each band.</summary>
        public override void SaveToStream(Stream Dst)
        {
            using (BinaryWriter w = new BinaryWriter(Dst, Encoding.UTF8, true))
            {
                w.Write(Count);
                for (int i = 0; i < Count; i++)
                {
                    TBandFilterRecord b = this[i];
                    w.Write(b.BandStart); w.Write(b.BandEnd); w.Write(b.Gain); w.Write(b.AttRipple);
                }
            }
        }

        /// <summary>Replaces the bands with those written by SaveToStream; an empty stream gives no bands.</summary>
        public override void LoadFromStream(Stream Src)
        {
            Clear();
            if (Src.CanSeek && Src.Position >= Src.Length) return;
            using (BinaryReader r = new BinaryReader(Src, Encoding.UTF8, true))
            {
                int n = r.ReadInt32();
                for (int i = 0; i < n; i++)
                    Add(new TBandFilterRecord(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
            }
        }
    }
}
