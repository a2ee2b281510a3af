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

	public partial class TSignalDecimatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalDecimatorList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalDecimatorList Instance;
			/// <summary>
			/// Binds this reference to TSignalDecimatorList and chains it to the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalDecimatorList()
			{
				FInstanceTypeHandle = typeof(TSignalDecimatorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalDecimatorList static
			/// constructor so its type setup is done before any instance is created.
			/// </summary>
			static MetaTSignalDecimatorList()
			{
				Instance = new TSignalDecimatorList.MetaTSignalDecimatorList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalDecimatorList).TypeHandle);
			}

			/// <summary>
			/// Overloads build a TSignalDecimatorList without an owner, in a container, or owned.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalDecimatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalDecimatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalDecimatorList(AOwner);
				return result;
			}
		}
	}
}
