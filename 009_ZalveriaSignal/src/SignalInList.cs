/*
 * A designer-visible list component whose items are SignalIn components, kept by the TSignalList
 * base in Alist. The AddItem override creates each new item as a SignalIn with no owner, and the
 * typed indexer casts entries of Alist back to SignalIn.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
	/// <summary>
	/// A list of SignalIn components (one for each input device, say); a SignalInDialog can edit
	/// its items.
	/// </summary>
	[Designer("Zalveria.Signal.SignalInListEditor,Zalveria")]
	[ToolboxBitmap(typeof(SignalInList), "TSignalInList.bmp")]
	[ToolboxItem(true)]
	[DesignerCategory("Component")]
	public class SignalInList : TSignalList
	{
		public SignalInList()
			: this((System.ComponentModel.Component)null)
		{
			this.Site = null;
		}

		public SignalInList(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
		}

		/// <summary>
		/// This runs the parameterless constructor first, so Site is cleared before Container.Add
		/// gives the component its site.
		/// </summary>
		public SignalInList(System.ComponentModel.IContainer Container)
			: this()
		{
			Container.Add(this);
		}

		[IndexerName("DefaultItems")]
		[Browsable(false)]
		public new SignalIn this[int index]
		{
			// The as cast yields null, not an exception, when the entry at index is not a
			// SignalIn.
			get { return Alist[index] as SignalIn; }
		}

		protected override TMtxComponent AddItem()
		{
			return new SignalIn((System.ComponentModel.Component)null);
		}
	}
}
