/*
 * Builds the class descriptor for TSpectrumStatsBufferList, a TAnalysisList subclass listed in the
 * toolbox with its own bitmap and saved through ZalveriaControlSerializer. Its static constructor
 * creates Instance and forces the list's type initializer, the instance constructor links to
 * MetaTAnalysisList, and each of three __n44d8890f883820620ec58307 overloads returns a new list.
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
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSpectrumStatsBufferList), "TSpectrumStatsBufferList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumStatsBufferList: TAnalysisList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSpectrumStatsBufferList: TAnalysisList.MetaTAnalysisList
		{
			public static new MetaTSpectrumStatsBufferList Instance;
			
			// Methods
			public MetaTSpectrumStatsBufferList(){
				this.FInstanceTypeHandle = typeof(TSpectrumStatsBufferList).TypeHandle;
				// This list descriptor chains to the analysis-list descriptor, while
				// TSpectrumStatsBuffer's own descriptor chains to MetaTStatsBuffer.
				this.FClassParent = TAnalysisList.MetaTAnalysisList.Instance;
			}
			
			static MetaTSpectrumStatsBufferList(){
				Instance = new TSpectrumStatsBufferList.MetaTSpectrumStatsBufferList();
				// Once this static constructor completes, both Instance and the list's static
				// state are initialized.
				RuntimeHelpers.RunClassConstructor(typeof(TSpectrumStatsBufferList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSpectrumStatsBufferList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSpectrumStatsBufferList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSpectrumStatsBufferList(AOwner);
			}
		}
	}
}
