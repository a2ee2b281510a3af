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

	public partial class TSignalFilterList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalFilterList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalFilterList Instance;
			/// <summary>
			/// Binds this reference to TSignalFilterList, whose designer is the filter list editor,
			/// and chains it to MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalFilterList()
			{
				FInstanceTypeHandle = typeof(TSignalFilterList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the single shared reference in Instance, then runs the TSignalFilterList static
			/// constructor so the type is initialized before the designer or code makes one.
			/// </summary>
			static MetaTSignalFilterList()
			{
				Instance = new TSignalFilterList.MetaTSignalFilterList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalFilterList).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for a bare, container-hosted or owned TSignalFilterList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalFilterList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalFilterList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalFilterList(AOwner);
				return result;
			}
		}
	}
}
