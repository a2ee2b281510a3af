/*
 * Builds the class descriptor for TSignalWriteList, a TSignalList subclass that carries no
 * design-time attributes here. Its static constructor creates Instance and forces the list's type
 * initializer, its instance constructor links to MetaTSignalList, and three
 * __n44d8890f883820620ec58307 overloads return a new list for each constructor shape.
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
	public partial class TSignalWriteList: TSignalList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalWriteList: TSignalList.MetaTSignalList
		{
			public static new MetaTSignalWriteList Instance;
			// Methods
			public MetaTSignalWriteList()
			{
				this.FInstanceTypeHandle = typeof(TSignalWriteList).TypeHandle;
				// Uses the same parent as TSignalReadList's descriptor, which follows their shared
				// TSignalList base.
				this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			
			static MetaTSignalWriteList()
			{
				Instance = new TSignalWriteList.MetaTSignalWriteList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalWriteList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				return new TSignalWriteList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container)
			{
				return new TSignalWriteList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalWriteList(AOwner);
			}
		}
	}
}
