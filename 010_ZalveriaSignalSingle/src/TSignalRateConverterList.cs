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
		public partial class ch : TSignalList.ai
		{
			public static ch hx;
			/// <summary>
			/// Binds this reference to TSignalRateConverterList with the list parent gd.
			/// </summary>
			public ch()
			{
				FInstanceTypeHandle = typeof(TSignalRateConverterList).TypeHandle;
				FClassParent = TSignalList.ai.gd;
			}

			/// <summary>
			/// Stores the one shared reference in hx, then runs the TSignalRateConverterList static
			/// constructor so type-level setup precedes the first instance.
			/// </summary>
			static ch()
			{
				hx = new TSignalRateConverterList.ch();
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
