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

	public partial class TSignalBandpassList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalBandpassList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalBandpassList Instance;
			/// <summary>
			/// Binds this reference to TSignalBandpassList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalBandpassList()
			{
				FInstanceTypeHandle = typeof(TSignalBandpassList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalBandpassList static
			/// constructor so its class data exists before instances are created.
			/// </summary>
			static MetaTSignalBandpassList()
			{
				Instance = new TSignalBandpassList.MetaTSignalBandpassList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalBandpassList).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalBandpassList bare, inside a container, or with an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalBandpassList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalBandpassList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalBandpassList(AOwner);
				return result;
			}
		}
	}
}
