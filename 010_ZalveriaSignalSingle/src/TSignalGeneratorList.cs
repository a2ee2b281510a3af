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

	public partial class TSignalGeneratorList : TSignalList
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaTSignalGeneratorList : TSignalList.MetaTSignalList
		{
			public static new MetaTSignalGeneratorList Instance;
			/// <summary>
			/// Binds this reference to TSignalGeneratorList, whose designer is the generator list
			/// editor, with MetaTSignalList.Instance as its parent.
			/// </summary>
			public MetaTSignalGeneratorList()
			{
				FInstanceTypeHandle = typeof(TSignalGeneratorList).TypeHandle;
				FClassParent = TSignalList.MetaTSignalList.Instance;
			}

			/// <summary>
			/// Keeps one shared reference in Instance, then runs the TSignalGeneratorList static
			/// constructor so type-level setup precedes any instance the designer builds.
			/// </summary>
			static MetaTSignalGeneratorList()
			{
				Instance = new TSignalGeneratorList.MetaTSignalGeneratorList();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalGeneratorList).TypeHandle);
			}

			/// <summary>
			/// Creates a TSignalGeneratorList bare, inside a container, or with an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalGeneratorList();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalGeneratorList(Container);
				return result;
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalGeneratorList(AOwner);
				return result;
			}
		}
	}
}
