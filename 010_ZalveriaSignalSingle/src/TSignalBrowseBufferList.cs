/*
 * Builds the class descriptor for TSignalBrowseBufferList, a TAnalysisList subclass that appears
 * in the toolbox with its own bitmap and is saved through ZalveriaControlSerializer. The static
 * constructor stores the single Instance and then forces the list's type initializer, and the
 * instance constructor links to MetaTAnalysisList. Three __n44d8890f883820620ec58307 overloads
 * each return a new list, built with no argument, an IContainer or an owning Component.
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
	[ToolboxBitmap(typeof(TSignalBrowseBufferList), "TSignalBrowseBufferList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSignalBrowseBufferList: TAnalysisList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalBrowseBufferList: TAnalysisList.MetaTAnalysisList
		{
			public static new MetaTSignalBrowseBufferList Instance;
			
			// Methods
			public MetaTSignalBrowseBufferList(){
				this.FInstanceTypeHandle = typeof(TSignalBrowseBufferList).TypeHandle;
				// Shares this parent with the saturation-warning and stats-buffer lists, which are
				// all TAnalysisList subclasses.
				this.FClassParent = TAnalysisList.MetaTAnalysisList.Instance;
			}
			
			static MetaTSignalBrowseBufferList(){
				Instance = new TSignalBrowseBufferList.MetaTSignalBrowseBufferList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalBrowseBufferList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalBrowseBufferList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalBrowseBufferList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalBrowseBufferList(AOwner);
			}
		}
	}
}
