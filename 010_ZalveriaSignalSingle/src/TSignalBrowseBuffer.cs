/*
 * Builds the class descriptor for TSignalBrowseBuffer, a TSignal subclass that carries no
 * design-time attributes here. The static constructor creates Instance and forces the buffer's
 * type initializer, the instance constructor links to MetaTSignal, and three
 * __n44d8890f883820620ec58307 overloads return a new buffer for each constructor shape.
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
	public partial class TSignalBrowseBuffer: TSignal
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalBrowseBuffer: TSignal.MetaTSignal
		{
			public static new MetaTSignalBrowseBuffer Instance;
			// Methods
			public MetaTSignalBrowseBuffer()
			{
				this.FInstanceTypeHandle = typeof(TSignalBrowseBuffer).TypeHandle;
				this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			
			static MetaTSignalBrowseBuffer()
			{
				Instance = new TSignalBrowseBuffer.MetaTSignalBrowseBuffer();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalBrowseBuffer).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalBrowseBuffer(AOwner);
			}
			
			/// <summary>
			/// Builds the buffer with no owner or container attached.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new TSignalBrowseBuffer();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container)
			{
				return new TSignalBrowseBuffer(Container);
			}
		}
	}
}
