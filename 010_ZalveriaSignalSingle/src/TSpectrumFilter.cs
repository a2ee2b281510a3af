namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	public partial class TSpectrumFilter : TSignal
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSpectrumFilter : TSignal.MetaTSignal
		{
			public static new MetaTSpectrumFilter Instance;
			/// <summary>
			/// Describes TSpectrumFilter and records TSignal.MetaTSignal.Instance as its parent.
			/// </summary>
			public MetaTSpectrumFilter()
			{
				FInstanceTypeHandle = typeof(TSpectrumFilter).TypeHandle;
				FClassParent = TSignal.MetaTSignal.Instance;
			}

			/// <summary>
			/// Stores the shared reference in Instance, then runs the TSpectrumFilter static constructor
			/// so the class is initialized before instances are made.
			/// </summary>
			static MetaTSpectrumFilter()
			{
				Instance = new TSpectrumFilter.MetaTSpectrumFilter();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSpectrumFilter).TypeHandle);
			}

			/// <summary>
			/// Creates a TSpectrumFilter with an owner, alone, or in a container.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSpectrumFilter(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSpectrumFilter();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSpectrumFilter(Container);
				return result;

			}
		}
	}
}
