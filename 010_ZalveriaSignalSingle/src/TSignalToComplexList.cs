namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using Zalveria.Math.Single.Controls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	public partial class TSignalToComplexList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalToComplexList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalToComplexList Instance;
			/// <summary>
			/// Binds this reference to TSignalToComplexList, with the list reference MetaTSignalList.Instance as its
			/// parent.
			/// </summary>
			public MetaTSignalToComplexList()
			{
				FInstanceTypeHandle = typeof(TSignalToComplexList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one reference in Instance, then runs the TSignalToComplexList static
			/// constructor so the class is ready before instances are requested.
			/// </summary>
			static MetaTSignalToComplexList()
			{
				Instance = new TSignalToComplexList.MetaTSignalToComplexList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalToComplexList).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalToComplexList bare, in a container, or with an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalToComplexList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalToComplexList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalToComplexList(AOwner);
				return result;
			}
		}
	}
}
