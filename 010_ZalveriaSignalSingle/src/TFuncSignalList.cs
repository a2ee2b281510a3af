using System.IO;
using System.Text;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
    /// <summary>
    /// The lines (TFuncSignalRecord) of a signal generator template, in formula order. As a template
    /// the list owns its records: Delete and Clear free them. The generator's evaluation stack uses
    /// the same class for pointers to records it does not own: AddPointer adds, ClearPointers (and
    /// TList.Delete) remove without freeing.
    /// </summary>
    [TUnitName("Zalveria.Signal.Single.SignalProcessing")]
    public class TFuncSignalList : TStreamedList
    {
        public new TFuncSignalRecord this[int Index]
        {
            get { return (TFuncSignalRecord)base[Index]; }
        }

        /// <summary>Appends Rec itself (not a copy).</summary>
        public void AddPointer(TFuncSignalRecord Rec)
        {
            Add(Rec);
        }

        public override void Delete(int Index)
        {
            this[Index].Free();
            base.Delete(Index);
        }

        /// <summary>Writes the line count (int32) and the template part of each line.</summary>
        public override void SaveToStream(Stream Dst)
        {
            using (BinaryWriter w = new BinaryWriter(Dst, Encoding.UTF8, true))
            {
                w.Write(Count);
                for (int i = 0; i < Count; i++) this[i].WriteTo(w);
            }
        }

        /// <summary>Replaces the lines with those written by SaveToStream; an empty stream gives no lines.</summary>
        public override void LoadFromStream(Stream Src)
        {
            Clear();
            if (Src.CanSeek && Src.Position >= Src.Length) return;
            using (BinaryReader r = new BinaryReader(Src, Encoding.UTF8, true))
            {
                int n = r.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    TFuncSignalRecord rec = new TFuncSignalRecord();
                    rec.ReadFrom(r);
                    Add(rec);
                }
            }
        }
    }
}
