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
		public partial class MetaTBandlimitedInterpolatorList : TSignalList.MetaTSignalList
		{
			public static new MetaTBandlimitedInterpolatorList Instance;

			/// <summary>
			/// Binds this reference to TBandlimitedInterpolatorList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTBandlimitedInterpolatorList()
			{
				FInstanceTypeHandle = typeof(TBandlimitedInterpolatorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TBandlimitedInterpolatorList
			/// static constructor so the type is ready before instances are requested.
			/// </summary>
			static MetaTBandlimitedInterpolatorList()
			{
				Instance = new TBandlimitedInterpolatorList.MetaTBandlimitedInterpolatorList();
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
