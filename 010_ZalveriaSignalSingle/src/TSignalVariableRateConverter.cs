namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using Zalveria.Math.Single.Controls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	public partial class TSignalVariableRateConverter : TSignalRateConverter
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalVariableRateConverter : TSignalRateConverter.MetaTSignalRateConverter
		{
			public static new MetaTSignalVariableRateConverter Instance;

			/// <summary>
			/// Marks this class reference as describing TSignalVariableRateConverter, with MetaTSignalRateConverter.Instance as
			/// its parent entry in the class chain.
			/// </summary>
			public MetaTSignalVariableRateConverter()
			{
				FInstanceTypeHandle = typeof(TSignalVariableRateConverter).TypeHandle;
				FClassParent = MetaTSignalRateConverter.Instance;
			}

			/// <summary>
			/// Creates the one shared class reference in Instance, then runs the
			/// TSignalVariableRateConverter static constructor so type-level setup is complete
			/// before the reference is used.
			/// </summary>
			static MetaTSignalVariableRateConverter()
			{
				Instance = new TSignalVariableRateConverter.MetaTSignalVariableRateConverter();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalVariableRateConverter).TypeHandle);
			}

			/// <summary>
			/// Each overload maps to one TSignalVariableRateConverter constructor: owner component,
			/// none, or container.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				object result;
				result = new TSignalVariableRateConverter(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalVariableRateConverter();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalVariableRateConverter(Container);
				return result;
			}
		}
	}
}
