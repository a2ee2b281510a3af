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
		public partial class bn : TSignalRateConverter.bj
		{
			public static bn hg;

			/// <summary>
			/// Marks this class reference as describing TSignalVariableRateConverter, with bj.hc as
			/// its parent entry in the class chain.
			/// </summary>
			public bn()
			{
				FInstanceTypeHandle = typeof(TSignalVariableRateConverter).TypeHandle;
				FClassParent = bj.hc;
			}

			/// <summary>
			/// Creates the one shared class reference in hg, then runs the
			/// TSignalVariableRateConverter static constructor so type-level setup is complete
			/// before the reference is used.
			/// </summary>
			static bn()
			{
				hg = new TSignalVariableRateConverter.bn();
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
