/*
 * Builds the class descriptor for TSignalReadList, a TSignalList subclass that appears in the
 * toolbox with a string-named designer and its own bitmap. The static constructor stores the
 * single Instance and forces the list's type initializer, the instance constructor links to
 * MetaTSignalList, and the __n44d8890f883820620ec58307 overloads build a new list for each
 * constructor shape.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
	[Designer("Zalveria.Signal.SignalReadListEditor,Zalveria")]
	[ToolboxItem(true)]
	[DesignerCategory("Component")]
	[ToolboxBitmap(typeof(TSignalReadList), "TSignalReadList.bmp")]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.FileSignal")]
	public partial class TSignalReadList: TSignalList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalReadList: TSignalList.MetaTSignalList
		{
			public static new MetaTSignalReadList Instance;
			
			// Methods
			public MetaTSignalReadList(){
				this.FInstanceTypeHandle = typeof(TSignalReadList).TypeHandle;
				// The parent is the signal-list descriptor, shared with the analyzer and writer
				// list descriptors.
				this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			
			static MetaTSignalReadList(){
				Instance = new TSignalReadList.MetaTSignalReadList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalReadList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalReadList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalReadList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalReadList(AOwner);
			}
		}
	}
}
