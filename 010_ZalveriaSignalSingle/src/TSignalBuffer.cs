namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;

	public partial class TSignalBuffer : TSignal
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalBuffer : TSignal.MetaTSignal
		{
			public static new MetaTSignalBuffer Instance;
			/// <summary>
			/// Describes TSignalBuffer and records TSignal.MetaTSignal.Instance as its parent reference.
			/// </summary>
			public MetaTSignalBuffer()
			{
				FInstanceTypeHandle = typeof(TSignalBuffer).TypeHandle;
				FClassParent = TSignal.MetaTSignal.Instance;
			}

			/// <summary>
			/// Keeps one class reference in Instance, then runs the TSignalBuffer static constructor so
			/// the type is ready before designers create instances.
			/// </summary>
			static MetaTSignalBuffer()
			{
				Instance = new TSignalBuffer.MetaTSignalBuffer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalBuffer).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalBuffer for an owner, alone or inside a container.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalBuffer(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalBuffer();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalBuffer(Container);
				return result;

			}
		}
	}
}
