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

	public partial class TSignalVariableRateConverterList : TSignalList
	{
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalVariableRateConverterList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalVariableRateConverterList Instance;

			/// <summary>
			/// Binds this reference to TSignalVariableRateConverterList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalVariableRateConverterList()
			{
				FInstanceTypeHandle = typeof(TSignalVariableRateConverterList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalVariableRateConverterList
			/// static constructor so the class is initialized before any instance is built.
			/// </summary>
			static MetaTSignalVariableRateConverterList()
			{
				Instance = new TSignalVariableRateConverterList.MetaTSignalVariableRateConverterList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalVariableRateConverterList).TypeHandle);
			}

			/// <summary>
			/// Overloads create a TSignalVariableRateConverterList bare, in a container, or owned
			/// by a component.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalVariableRateConverterList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalVariableRateConverterList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalVariableRateConverterList(AOwner);
				return result;
			}
		}
	}
}
