namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using Zalveria.Math.Single.Controls;
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	public partial class TSignalBufferList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalBufferList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalBufferList Instance;
			/// <summary>
			/// Binds this reference to TSignalBufferList and chains it to the shared list parent
			/// MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalBufferList()
			{
				FInstanceTypeHandle = typeof(TSignalBufferList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalBufferList static constructor
			/// so its class data exists before the first instance.
			/// </summary>
			static MetaTSignalBufferList()
			{
				Instance = new TSignalBufferList.MetaTSignalBufferList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalBufferList).TypeHandle);
			}

			/// <summary>
			/// Overloads create a TSignalBufferList without an owner, in a container, or owned by a
			/// component.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalBufferList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalBufferList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalBufferList(AOwner);
				return result;
			}
		}
	}
}
