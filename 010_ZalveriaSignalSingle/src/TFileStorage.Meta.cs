/*
 * Builds the class descriptor for TFileStorage, the abstract TSignal base of the file reader and
 * writer, which is kept out of the toolbox. Its factory overloads all return null, and subclass
 * descriptors such as MetaTSignalRead override them to produce real components.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
	[ToolboxItem(false)]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.FileSignal")]
	public abstract partial class TFileStorage: TSignal
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTFileStorage: TSignal.MetaTSignal
		{
			public static new MetaTFileStorage Instance;
			
			// Methods
			public MetaTFileStorage(){
				this.FInstanceTypeHandle = typeof(TFileStorage).TypeHandle;
				this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			
			static MetaTFileStorage(){
				Instance = new TFileStorage.MetaTFileStorage();
				RuntimeHelpers.RunClassConstructor(typeof(TFileStorage).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				// TFileStorage is abstract and cannot be constructed, so each overload here yields
				// null; a caller holding this descriptor itself gets no object back.
				object result = null;
				return result;
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				object result = null;
				return result;
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container)
			{
				object result = null;
				return result;
			}
		}
	}
}
