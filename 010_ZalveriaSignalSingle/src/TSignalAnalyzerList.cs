/*
 * Builds the class descriptor for TSignalAnalyzerList, a TSignalList subclass set up for the
 * designer with a string-named list editor, a toolbox bitmap and ZalveriaControlSerializer. A
 * static constructor stores the single Instance and then forces TSignalAnalyzerList's type
 * initializer. The instance constructor links to MetaTSignalList, and the
 * __n44d8890f883820620ec58307 overloads create a new list from no argument, an IContainer or an
 * owning Component.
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
	[DesignerCategory("Component")]
	[Designer("Zalveria.Signal.SignalAnalyzerListEditor,Zalveria")]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalAnalyzerList), "TSignalAnalyzerList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSignalAnalyzerList: TSignalList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalAnalyzerList: TSignalList.MetaTSignalList
		{
			public static new MetaTSignalAnalyzerList Instance;
			
			// Methods
			public MetaTSignalAnalyzerList(){
				this.FInstanceTypeHandle = typeof(TSignalAnalyzerList).TypeHandle;
				// Unlike the spectrum lists, whose parent is MetaTSpectrumList, this list chains
				// to the signal-list descriptor.
				this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			
			static MetaTSignalAnalyzerList(){
				Instance = new TSignalAnalyzerList.MetaTSignalAnalyzerList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalAnalyzerList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalAnalyzerList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalAnalyzerList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalAnalyzerList(AOwner);
			}
		}
	}
}
