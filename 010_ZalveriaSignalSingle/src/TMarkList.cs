using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Units;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The marks of a signal or spectrum. The list owns its records: Add copies the values of the
    /// record it is given (callers reuse one record for many Adds), and the indexer returns the
    /// stored record, so changing it changes the mark in place. Sorting is ascending (by amplitude,
    /// the largest mark ends last) and stable.
    /// </summary>
    public partial class TMarkList
    {
        internal TSortType FSortType;
        internal int FCapacity;

        [IndexerName("Items")]
        public new TMarkRecord this[int index]
        {
            get { return base[index] as TMarkRecord; }
        }

        /// <summary>Setting Count appends empty marks or deletes marks from the end.</summary>
        public new int Count
        {
            get { return base.Count; }
            set
            {
                while (base.Count < value) Add();
                while (base.Count > Math387.Max(value, 0)) Delete(base.Count - 1);
            }
        }

        /// <summary>Number of marks the caller expects; the list grows as needed whatever it is.</summary>
        public int Capacity
        {
            get { return Math387.Max(FCapacity, base.Count); }
            set { FCapacity = value; }
        }

        /// <summary>The order Sort puts the marks in.</summary>
        public TSortType SortType
        {
            get { return FSortType; }
            set { FSortType = value; }
        }

        /// <summary>Appends an empty mark and returns its index.</summary>
        public int Add()
        {
            return base.Add(new TMarkRecord());
        }

        /// <summary>Appends a copy of Item and returns its index.</summary>
        public int Add(TMarkRecord Item)
        {
            TMarkRecord r = new TMarkRecord();
            r.Assign(Item);
            return base.Add(r);
        }

        /// <summary>Replaces the marks with copies of the marks of Source.</summary>
        public void Assign(TMarkList Source)
        {
            Clear();
            int n = Source.Count;
            for (int i = 0; i < n; i++) Add(Source[i]);
        }

        internal void Sort(Func<object, object, int> Compare)
        {
            int n = base.Count;
            object[] items = new object[n];
            for (int i = 0; i < n; i++) items[i] = base[i];
            List<object> sorted = items.OrderBy(x => x, Comparer<object>.Create((a, b) => Compare(a, b))).ToList();
            base.Clear();
            foreach (object item in sorted) base.Add(item);
        }

        /// <summary>Sorts the marks by SortType.</summary>
        public void Sort()
        {
            switch (FSortType)
            {
                case TSortType.srtFreq: SortFreq(); break;
                case TSortType.srtAmplt: SortAmplt(); break;
                case TSortType.srtPhase: Sort(SignalTools.ComparePhase); break;
                case TSortType.srtTime: SortTime(); break;
            }
        }

        public void SortFreq() { Sort(SignalTools.CompareFreq); }

        public void SortAmplt() { Sort(SignalTools.CompareAmplt); }

        public void SortTime() { Sort(SignalTools.CompareTime); }

        /// <summary>
        /// Writes the mark count (Int32) and then each mark as a TMarkRecordDouble (Freq, Amplt,
        /// Phase, Time as doubles).
        /// </summary>
        public void SaveToStream(Stream Stream)
        {
            int n = base.Count;
            TMarkRecordDouble[] recs = new TMarkRecordDouble[n];
            for (int i = 0; i < n; i++)
            {
                TMarkRecord r = this[i];
                recs[i].Freq = r.Freq;
                recs[i].Amplt = r.Amplt;
                recs[i].Phase = r.Phase;
                recs[i].Time = r.Time;
            }
            int byteCount = n * Marshal.SizeOf(typeof(TMarkRecordDouble));
            byte[] bytes = new byte[byteCount];
            SignalTools.MarkRecordsToBytes(recs, ref bytes, byteCount);
            Stream.Write(BitConverter.GetBytes(n), 0, 4);
            Stream.Write(bytes, 0, byteCount);
        }

        /// <summary>Replaces the marks with those SaveToStream wrote.</summary>
        public void LoadFromStream(Stream Stream)
        {
            byte[] head = new byte[4];
            if (Stream.Read(head, 0, 4) != 4) Math387.ERaise("TMarkList.LoadFromStream: no marks in the stream");
            int n = BitConverter.ToInt32(head, 0);
            int size = Marshal.SizeOf(typeof(TMarkRecordDouble));
            if (n < 0 || (Stream.CanSeek && (long)n * size > Stream.Length - Stream.Position))
                Math387.ERaise("TMarkList.LoadFromStream: mark count out of range");
            byte[] bytes = new byte[n * size];
            if (Stream.Read(bytes, 0, bytes.Length) != bytes.Length) Math387.ERaise("TMarkList.LoadFromStream: the marks are cut short");
            TMarkRecordDouble[] recs = new TMarkRecordDouble[n];
            SignalTools.BytesToMarkRecords(bytes, ref recs, bytes.Length);
            Clear();
            for (int i = 0; i < n; i++)
            {
                TMarkRecord r = this[Add()];
                r.Freq = (float)recs[i].Freq;
                r.Amplt = (float)recs[i].Amplt;
                r.Phase = (float)recs[i].Phase;
                r.Time = (float)recs[i].Time;
            }
        }

        static TMarkList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
