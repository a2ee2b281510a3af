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

	public partial class TSignalRateConverterList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalRateConverterList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalRateConverterList Instance;
			/// <summary>
			/// Binds this reference to TSignalRateConverterList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalRateConverterList()
			{
				FInstanceTypeHandle = typeof(TSignalRateConverterList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TSignalRateConverterList static
			/// constructor so type-level setup precedes the first instance.
			/// </summary>
			static MetaTSignalRateConverterList()
			{
				Instance = new TSignalRateConverterList.MetaTSignalRateConverterList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalRateConverterList).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for a bare, container-hosted or owned TSignalRateConverterList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalRateConverterList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalRateConverterList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalRateConverterList(AOwner);
				return result;
			}
		}
	}
}
