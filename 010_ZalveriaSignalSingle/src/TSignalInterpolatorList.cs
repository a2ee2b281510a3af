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

	public partial class TSignalInterpolatorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class cd : TSignalList.ai
		{
			public static cd ht;
			/// <summary>
			/// Binds this reference to TSignalInterpolatorList with the list parent gd.
			/// </summary>
			public cd()
			{
				FInstanceTypeHandle = typeof(TSignalInterpolatorList).TypeHandle;
				FClassParent = TSignalList.ai.gd;
			}

			/// <summary>
			/// Stores the one shared reference in ht, then runs the TSignalInterpolatorList static
			/// constructor so the class is initialized before the first instance is built.
			/// </summary>
			static cd()
			{
				ht = new TSignalInterpolatorList.cd();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalInterpolatorList).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalInterpolatorList bare, in a container, or with an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalInterpolatorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalInterpolatorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalInterpolatorList(AOwner);
				return result;
			}
		}
	}
}
