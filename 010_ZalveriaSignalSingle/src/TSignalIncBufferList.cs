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

	public partial class TSignalIncBufferList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalIncBufferList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalIncBufferList Instance;
			/// <summary>
			/// Binds this reference to TSignalIncBufferList with the common list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalIncBufferList()
			{
				FInstanceTypeHandle = typeof(TSignalIncBufferList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TSignalIncBufferList static
			/// constructor so the type is initialized before instances are created.
			/// </summary>
			static MetaTSignalIncBufferList()
			{
				Instance = new TSignalIncBufferList.MetaTSignalIncBufferList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalIncBufferList).TypeHandle);
			}

			/// <summary>
			/// Overloads produce an unowned, container-hosted or owned TSignalIncBufferList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalIncBufferList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalIncBufferList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalIncBufferList(AOwner);
				return result;
			}
		}
	}
}
