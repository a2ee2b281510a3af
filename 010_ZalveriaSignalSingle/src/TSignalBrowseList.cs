/*
 * A TSignalList whose items are TSignalBrowse components. AddItem creates each new item with no
 * owner, Add appends one, and the typed indexer casts a stored item back. The indexer returns null
 * for an item of another type, and its setter always throws ENoOperation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Zalveria.Signal.Single
{
    public partial class TSignalBrowseList : TSignalList
    {
        static TSignalBrowseList()
        {
            // Forces the static constructor of the FileSignal unit type to run before this class
            // is used.
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.FileSignal).TypeHandle);
        }

        internal TSignalBrowse GetItems(int index)
        {
            // The as cast gives null rather than throwing when the item is not a TSignalBrowse.
            TSignalBrowse result = base.Items[index] as TSignalBrowse;
            return result;
        }

        internal void SetItems(int index, TSignalBrowse Value)
        {
            throw new ENoOperation();
        }

        protected override TMtxComponent AddItem()
        {
            TMtxComponent result = new TSignalBrowse((Component)null);
            return result;
        }

        /// <summary>
        /// Chains to the owner constructor with a null owner, then clears Site.
        /// </summary>
        public TSignalBrowseList() : this((Component)null)
        {
            this.Site = null;
        }

        /// <summary>
        /// Builds through the parameterless constructor, then registers the list with the given
        /// container.
        /// </summary>
        public TSignalBrowseList(IContainer Container) : this()
        {
            Container.Add(this);
        }

        public TSignalBrowseList(Component AOwner) : base(AOwner)
        {
        }

        public void Add()
        {
            base.Add(AddItem());
        }

        #region '' Class TSignalBrowseList properties ''
        [Browsable(false)]
        [IndexerName("Items")]
        public TSignalBrowse this[int index]
        {
            get
            {
                TSignalBrowse result = GetItems(index);
                return result;
            }

            set
            {
                SetItems(index, value);
            }
        }

        /// <summary>
        /// Re-exposes the inherited Inputs as Browsable(true); reads and writes go straight to the
        /// base property.
        /// </summary>
        [Browsable(true)]
        public TAnalysisList Inputs
        {
            get
            {
                TAnalysisList result = base.Inputs;
                return result;
            }

            set
            {
                base.Inputs = value;
            }
        }
        #endregion '' Class TSignalBrowseList properties ''
    }
}
