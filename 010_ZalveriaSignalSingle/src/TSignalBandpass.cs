namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;

	public partial class TSignalBandpass : TSignalDemodulator
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalBandpass : TSignalDemodulator.MetaTSignalDemodulator
		{
			public static new MetaTSignalBandpass Instance;
			/// <summary>
			/// Sets the instance type handle and the parent class reference, so this object
			/// describes TSignalBandpass and links to the TSignalDemodulator entry.
			/// </summary>
			public MetaTSignalBandpass()
			{
				FInstanceTypeHandle = typeof(TSignalBandpass).TypeHandle;
				FClassParent = TSignalDemodulator.MetaTSignalDemodulator.Instance;
			}

			/// <summary>
			/// Stores the single class reference in Instance, then forces the static constructor of
			/// TSignalBandpass to run so its type is initialized before any instance is made.
			/// </summary>
			static MetaTSignalBandpass()
			{
				Instance = new TSignalBandpass.MetaTSignalBandpass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSignalBandpass).TypeHandle);
			}

			/// <summary>
			/// Factory overloads build an owned, unowned or container-hosted TSignalBandpass.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalBandpass(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalBandpass();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalBandpass(Container);
				return result;

			}
		}
	}
}
