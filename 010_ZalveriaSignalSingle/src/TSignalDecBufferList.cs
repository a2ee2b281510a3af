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

	public partial class TSignalDecBufferList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalDecBufferList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalDecBufferList Instance;
			/// <summary>
			/// Binds this reference to TSignalDecBufferList with the common list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalDecBufferList()
			{
				FInstanceTypeHandle = typeof(TSignalDecBufferList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalDecBufferList static
			/// constructor so the class is ready before its first instance is created.
			/// </summary>
			static MetaTSignalDecBufferList()
			{
				Instance = new TSignalDecBufferList.MetaTSignalDecBufferList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalDecBufferList).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for a bare, container-hosted or owned TSignalDecBufferList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalDecBufferList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalDecBufferList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalDecBufferList(AOwner);
				return result;
			}
		}
	}
}
