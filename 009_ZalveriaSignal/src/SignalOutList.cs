/*
 * A designer-visible list component whose items are SignalOut components, kept by the TSignalList
 * base in Alist. AddItem creates each new item as an unowned SignalOut, and the typed indexer
 * reads the entries back as SignalOut.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
	/// <summary>
	/// A list of SignalOut components (one for each output device, say); a SignalOutDialog can edit
	/// its items.
	/// </summary>
	[Designer("Zalveria.Signal.SignalOutListEditor,Zalveria")]
	[ToolboxBitmap(typeof(SignalOutList), "TSignalOutList.bmp")]
	[ToolboxItem(true)]
	[DesignerCategory("Component")]
	public class SignalOutList : TSignalList
	{
		public SignalOutList()
			: this((System.ComponentModel.Component)null)
		{
			this.Site = null;
		}

		public SignalOutList(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
		}

		/// <summary>
		/// The chain through the parameterless constructor clears Site before Container.Add sites
		/// the component.
		/// </summary>
		public SignalOutList(System.ComponentModel.IContainer Container)
			: this()
		{
			Container.Add(this);
		}

		[IndexerName("DefaultItems")]
		[Browsable(false)]
		public new SignalOut this[int index]
		{
			// The as cast gives null for an entry that is not a SignalOut.
			get { return Alist[index] as SignalOut; }
		}

		protected override TMtxComponent AddItem()
		{
			return new SignalOut((System.ComponentModel.Component)null);
		}
	}
}
