/*
 * Holds a list of TSignalRead components: Add builds an unowned reader through the AddItem
 * override and hands it to the base list, the indexer reads items back by cast, and CloseFiles
 * closes every reader's file in index order.
 */
using Borland.Delphi;
using Zalveria.Math;
using Zalveria.Signal.Single.Units;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single;

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Zalveria.Signal.Single {
	/// <summary>
	/// TSignalReadList - Add and manage a list of TSignalRead components
	/// </summary>
	public partial class TSignalReadList : TSignalList {
		/// <summary>
		/// Returns null when the stored item is not a TSignalRead, because the cast uses as.
		/// </summary>
		internal TSignalRead GetItems(int index) {
			TSignalRead GetItems_v = Alist[index] as TSignalRead;
			return GetItems_v;
		}
		/// <summary>
		/// Always throws, so assigning through the indexer fails; readers enter the list through
		/// Add.
		/// </summary>
		internal void SetItems(int index,/*[In]*/ TSignalRead Value) {
			throw new ENoOperation();
		}
		protected override TMtxComponent AddItem() {
			TMtxComponent AddItem_v = new TSignalRead((Component)null);
			return AddItem_v;
		}
		public TSignalReadList() : this((Component)null) {
			this.Site = null;
		}
		public TSignalReadList(IContainer Container) : this() {
			Container.Add(this);
		}
		public void Add() {
			base.Add(AddItem());
		}

		public void CloseFiles() {
			int I;
			int StopLoopTo;
			I = 0;
			StopLoopTo = Count - 1;
			if (I <= StopLoopTo) {
				StopLoopTo++;
				do {
					this[I].CloseFile();
					I++;
				} while (I != StopLoopTo);
			}
		}

		#region Properties
		[Browsable(false)]
		[IndexerName("Items")]
		public TSignalRead this[int index] {
			get {
				TSignalRead GetItem_v = GetItems(index);
				return GetItem_v;
			}
			set {
				SetItems(index, value);
			}
		}
		#endregion

		public TSignalReadList(Component AOwner) : base(AOwner) { }

	}
}
