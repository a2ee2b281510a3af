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

	public partial class TSignalModulatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalModulatorList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalModulatorList Instance;

			/// <summary>
			/// Binds this reference to TSignalModulatorList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalModulatorList()
			{
				FInstanceTypeHandle = typeof(TSignalModulatorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Stores the one shared reference in Instance, then runs the TSignalModulatorList static
			/// constructor so the class is ready before any instance is created.
			/// </summary>
			static MetaTSignalModulatorList()
			{
				Instance = new TSignalModulatorList.MetaTSignalModulatorList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalModulatorList).TypeHandle);
			}

			/// <summary>
			/// Overloads produce an unowned, container-hosted or owned TSignalModulatorList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalModulatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalModulatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalModulatorList(AOwner);
				return result;
			}
		}
	}
}
