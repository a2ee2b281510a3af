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

	public partial class TSignalStoreBufferList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalStoreBufferList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalStoreBufferList Instance;

			/// <summary>
			/// Binds this reference to TSignalStoreBufferList with TSignalList.MetaTSignalList.Instance as its parent
			/// entry.
			/// </summary>
			public MetaTSignalStoreBufferList()
			{
				FInstanceTypeHandle = typeof(TSignalStoreBufferList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared class reference in Instance, then runs the TSignalStoreBufferList static
			/// constructor so type setup finishes before any instance exists.
			/// </summary>
			static MetaTSignalStoreBufferList()
			{
				Instance = new TSignalStoreBufferList.MetaTSignalStoreBufferList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalStoreBufferList).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for an unowned, container-hosted or owned TSignalStoreBufferList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalStoreBufferList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalStoreBufferList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalStoreBufferList(AOwner);
				return result;
			}
		}
	}
}
