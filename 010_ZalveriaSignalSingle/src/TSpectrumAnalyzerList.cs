/*
 * Builds the class descriptor for TSpectrumAnalyzerList, a TSpectrumList subclass set up for the
 * designer with a string-named editor, a toolbox bitmap and ZalveriaControlSerializer. A static
 * constructor creates the single Instance and then forces the list's type initializer. The
 * instance constructor records the list type and links to MetaTSpectrumList, and three
 * __n44d8890f883820620ec58307 overloads return a new list from no argument, an IContainer or an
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
	[Designer("Zalveria.Signal.SpectrumAnalyzerListEditor,Zalveria")]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSpectrumAnalyzerList), "TSpectrumAnalyzerList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumAnalyzerList: TSpectrumList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSpectrumAnalyzerList: TSpectrumList.MetaTSpectrumList
		{
			public static new MetaTSpectrumAnalyzerList Instance;
			
			// Methods
			public MetaTSpectrumAnalyzerList(){
				this.FInstanceTypeHandle = typeof(TSpectrumAnalyzerList).TypeHandle;
				this.FClassParent = TSpectrumList.MetaTSpectrumList.Instance;
			}
			
			static MetaTSpectrumAnalyzerList(){
				Instance = new TSpectrumAnalyzerList.MetaTSpectrumAnalyzerList();
				RuntimeHelpers.RunClassConstructor(typeof(TSpectrumAnalyzerList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSpectrumAnalyzerList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSpectrumAnalyzerList(Container);
			}

			/// <summary>
			/// The owner overload is the one marked override; the other two are declared here as
			/// virtual.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSpectrumAnalyzerList(AOwner);
			}
		}
	}
}
