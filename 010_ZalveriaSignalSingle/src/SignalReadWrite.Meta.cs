/*
 * Builds class descriptors for the reader and writer components TSignalRead and TSignalWrite, both
 * of which extend the abstract TFileStorage. Each nested Meta class stores its single Instance in
 * a static constructor, forces the component's type initializer, and chains to
 * MetaTFileStorage.Instance as its parent. All three __n44d8890f883820620ec58307 overloads are
 * overrides, so a call made through a MetaTFileStorage reference produces a real component instead
 * of the null that the base returns.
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
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.FileSignal")]
	public partial class TSignalRead: TFileStorage
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalRead: TFileStorage.MetaTFileStorage
		{
			public static new MetaTSignalRead Instance;
			
			// Methods
			public MetaTSignalRead(){
				this.FInstanceTypeHandle = typeof(TSignalRead).TypeHandle;
				// MetaTFileStorage declares a static constructor, so this read runs it first if it
				// has not yet run, which builds the parent descriptor before it is linked.
				this.FClassParent = TFileStorage.MetaTFileStorage.Instance;
			}
			
			static MetaTSignalRead(){
				Instance = new TSignalRead.MetaTSignalRead();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalRead).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalRead(AOwner);
			}
			
			/// <summary>
			/// Example: if MetaTSignalRead.Instance is held as a MetaTFileStorage and asked for an
			/// object with no argument, it returns a new TSignalRead, not null.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new TSignalRead();
			}
			
			public override object __n44d8890f883820620ec58307(IContainer Container)
			{
				return new TSignalRead(Container);
			}
		}
	}
	
	public partial class TSignalWrite: TFileStorage
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalWrite: TFileStorage.MetaTFileStorage
		{
			public static new MetaTSignalWrite Instance;
			
			// Methods
			public MetaTSignalWrite(){
				this.FInstanceTypeHandle = typeof(TSignalWrite).TypeHandle;
				this.FClassParent = TFileStorage.MetaTFileStorage.Instance;
			}
			
			static MetaTSignalWrite(){
				Instance = new TSignalWrite.MetaTSignalWrite();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalWrite).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalWrite(AOwner);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				return new TSignalWrite();
			}
			
			public override object __n44d8890f883820620ec58307(IContainer Container)
			{
				return new TSignalWrite(Container);
			}
		}
	}
}
