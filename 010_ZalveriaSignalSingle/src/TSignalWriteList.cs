/*
 * A typed list of TSignalWrite components built on TSignalList: items are read from the base Alist
 * storage and cast to TSignalWrite, and new ones come from the AddItem override. CloseFiles and
 * SaveFiles walk the items in index order, calling CloseFile or SaveFile on each. Replacing an
 * item through the indexer always throws ENoOperation. Inputs exposes the base Inputs cast to
 * TAnalysisList.
 */
using System;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
    #region TSignalWriteList
    [System.Drawing.ToolboxBitmap(typeof(TSignalWriteList), "TSignalWriteList.bmp")]
    [System.ComponentModel.ToolboxItemAttribute(true)]
    [Borland.Delphi.TUnitNameAttribute(@"Zalveria.Signal.Single.FileSignal")]
    public partial class TSignalWriteList : TSignalList
    {
        internal TSignalWrite GetItems(int index)
        {
            TSignalWrite result;
            // The cast expects the entry at index to be a TSignalWrite, as AddItem creates; an
            // entry of any other type makes it throw.
            result = (TSignalWrite)(this.Alist[index]);
            return result;
        }
        internal void SetItems(int index, [System.Runtime.InteropServices.In] TSignalWrite Value)
        {
            // Every assignment through the indexer ends here and throws.
            throw new ENoOperation();
        }
        protected override TMtxComponent AddItem()
        {
            TMtxComponent result;
            // The new item is created with no owner.
            result = new TSignalWrite((System.ComponentModel.Component)null);
            return result;
        }
        public TSignalWriteList()
            : this((System.ComponentModel.Component)null)
        {
            // The chained owner constructor has already run; Site is cleared afterwards.
            this.Site = null;
        }
        public TSignalWriteList(System.ComponentModel.IContainer Container)
            : this()
        {
            // A null Container throws here, after the list itself is fully built.
            Container.Add(this);
        }
        public void Add()
        {
            // AddItem builds the item and the inherited Add overload stores it.
            Add(AddItem());
        }
        public void CloseFiles()
        {
            int i;
            i = 0;
            int N;
            N = this.Count - 1;
            int I;
            I = i;
            if (N >= I)
            {
                N++;
                do
                {
                    this[I].CloseFile();
                    I++;
                } while (I != N);
            }
        }
        public void SaveFiles()
        {
            int i;
            i = 0;
            int N;
            N = this.Count - 1;
            int I;
            I = i;
            if (N >= I)
            {
                // Same bounds as in CloseFiles: N becomes Count, and an empty list skips the loop.
                N++;
                do
                {
                    this[I].SaveFile();
                    I++;
                } while (I != N);
            }
        }
        [System.Runtime.CompilerServices.IndexerName("Items")]
        [System.ComponentModel.Browsable(false)]
        public TSignalWrite this[int index]
        {
            get
            {
                TSignalWrite result;
                result = this.GetItems(index);
                return result;
            }
            set
            {
                this.SetItems(index, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public TAnalysisList Inputs
        {
            get
            {
                TAnalysisList result;
                // A null base value passes through as null; any other non-TAnalysisList value
                // makes the cast throw.
                result = (TAnalysisList)(base.Inputs);
                return result;
            }
            set
            {
                base.Inputs = value;
            }
        }
        static TSignalWriteList()
        {
            // Forces the static constructor of the FileSignal unit class to run before this class
            // is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.FileSignal).TypeHandle);
        }

        public TSignalWriteList(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }
    }
    #endregion
}
