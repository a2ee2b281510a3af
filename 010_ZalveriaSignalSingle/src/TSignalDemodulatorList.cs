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

	public partial class TSignalDemodulatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalDemodulatorList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalDemodulatorList Instance;

			/// <summary>
			/// Binds this reference to TSignalDemodulatorList with the list parent MetaTSignalList.Instance.
			/// </summary>
			public MetaTSignalDemodulatorList()
			{
				FInstanceTypeHandle = typeof(TSignalDemodulatorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalDemodulatorList static
			/// constructor so type initialization completes before instances are requested.
			/// </summary>
			static MetaTSignalDemodulatorList()
			{
				Instance = new TSignalDemodulatorList.MetaTSignalDemodulatorList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalDemodulatorList).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for a bare, container-hosted or owned TSignalDemodulatorList.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalDemodulatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalDemodulatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalDemodulatorList(AOwner);
				return result;
			}
		}
	}
}
