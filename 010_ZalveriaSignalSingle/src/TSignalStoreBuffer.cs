namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;

	public partial class TSignalStoreBuffer : TSignal
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalStoreBuffer : TSignal.MetaTSignal
		{
			public static new MetaTSignalStoreBuffer Instance;
			/// <summary>
			/// Describes TSignalStoreBuffer and records TSignal.MetaTSignal.Instance as the parent reference.
			/// </summary>
			public MetaTSignalStoreBuffer()
			{
				FInstanceTypeHandle = typeof(TSignalStoreBuffer).TypeHandle;
				FClassParent = TSignal.MetaTSignal.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TSignalStoreBuffer static
			/// constructor so the class is initialized before first use.
			/// </summary>
			static MetaTSignalStoreBuffer()
			{
				Instance = new TSignalStoreBuffer.MetaTSignalStoreBuffer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalStoreBuffer).TypeHandle);
			}

			/// <summary>
			/// Builds a TSignalStoreBuffer with an owner, without one, or within a container.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalStoreBuffer(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalStoreBuffer();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalStoreBuffer(Container);
				return result;

			}
		}
	}
}
