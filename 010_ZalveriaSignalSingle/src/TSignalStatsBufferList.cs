/*
 * Builds the class descriptor for TSignalStatsBufferList, a TAnalysisList subclass listed in the
 * toolbox with its own bitmap and serialized through ZalveriaControlSerializer. A static
 * constructor creates the single Instance and then forces the list's type initializer. The
 * instance constructor chains to MetaTAnalysisList, and three __n44d8890f883820620ec58307
 * overloads return a new list built with nothing, an IContainer or a Component owner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalStatsBufferList), "TSignalStatsBufferList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSignalStatsBufferList: TAnalysisList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalStatsBufferList: TAnalysisList.MetaTAnalysisList
		{
			public static new MetaTSignalStatsBufferList Instance;
			
			// Methods
			public MetaTSignalStatsBufferList(){
				this.FInstanceTypeHandle = typeof(TSignalStatsBufferList).TypeHandle;
				this.FClassParent = TAnalysisList.MetaTAnalysisList.Instance;
			}
			
			static MetaTSignalStatsBufferList(){
				Instance = new TSignalStatsBufferList.MetaTSignalStatsBufferList();
				// The descriptor is stored before the type initializer is forced, so that
				// initializer finds Instance already set.
				RuntimeHelpers.RunClassConstructor(typeof(TSignalStatsBufferList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalStatsBufferList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalStatsBufferList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalStatsBufferList(AOwner);
			}
		}
	}
}
