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

	public partial class TBandlimitedInterpolatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class cj : TSignalList.ai
		{
			public static cj hz;

			/// <summary>
			/// Binds this reference to TBandlimitedInterpolatorList with the list parent gd.
			/// </summary>
			public cj()
			{
				FInstanceTypeHandle = typeof(TBandlimitedInterpolatorList).TypeHandle;
				FClassParent = TSignalList.ai.gd;
			}

			/// <summary>
			/// Stores the one shared reference in hz, then runs the TBandlimitedInterpolatorList
			/// static constructor so the type is ready before instances are requested.
			/// </summary>
			static cj()
			{
				hz = new TBandlimitedInterpolatorList.cj();
                RuntimeHelpers.RunClassConstructor(typeof(TBandlimitedInterpolatorList).TypeHandle);
			}

			/// <summary>
			/// Creates a TBandlimitedInterpolatorList without an owner, inside a container, or
			/// owned by a component.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TBandlimitedInterpolatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TBandlimitedInterpolatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TBandlimitedInterpolatorList(AOwner);
				return result;
			}
		}
	}
}
