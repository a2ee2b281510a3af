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

	public partial class TSignalInterpolatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalInterpolatorList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalInterpolatorList Instance;
			/// <summary>
			/// Binds this reference to TSignalInterpolatorList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalInterpolatorList()
			{
				FInstanceTypeHandle = typeof(TSignalInterpolatorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TSignalInterpolatorList static
			/// constructor so the class is initialized before the first instance is built.
			/// </summary>
			static MetaTSignalInterpolatorList()
			{
				Instance = new TSignalInterpolatorList.MetaTSignalInterpolatorList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalInterpolatorList).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalInterpolatorList bare, in a container, or with an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalInterpolatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalInterpolatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalInterpolatorList(AOwner);
				return result;
			}
		}
	}
}
