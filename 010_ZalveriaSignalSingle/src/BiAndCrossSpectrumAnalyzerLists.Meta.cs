/*
 * Builds class descriptors for two spectrum list components, TBiSpectrumAnalyzerList and
 * TCrossSpectrumAnalyzerList. Both derive from TSpectrumList and are set up for design-time use
 * with a designer named by string, a toolbox bitmap and ZalveriaControlSerializer for CodeDom
 * output. Each nested Meta class holds one shared descriptor in its static Instance, created by
 * its static constructor, which then forces the described component's own static constructor to
 * run. The instance constructor records the described type and links to the TSpectrumList
 * descriptor as its parent. Three __n44d8890f883820620ec58307 overloads each create a new
 * component through the constructor that takes nothing, an IContainer or a Component owner.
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
	[Designer("Zalveria.Signal.BiSpectrumAnalyzerListEditor,Zalveria")]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TBiSpectrumAnalyzerList), "TBiSpectrumAnalyzerList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TBiSpectrumAnalyzerList: TSpectrumList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTBiSpectrumAnalyzerList: TSpectrumList.MetaTSpectrumList
		{
			/// <summary>
			/// Declared new so it hides the inherited Instance with a field of this descriptor's
			/// own type; the static constructor below assigns it once.
			/// </summary>
			public static new MetaTBiSpectrumAnalyzerList Instance;
			
			// Methods
			public MetaTBiSpectrumAnalyzerList(){
				this.FInstanceTypeHandle = typeof(TBiSpectrumAnalyzerList).TypeHandle;
				// These assignments run after the base constructor, so they replace any values it
				// stored; reading the parent's Instance also makes sure that class is initialized
				// first.
				this.FClassParent = TSpectrumList.MetaTSpectrumList.Instance;
			}
			
			static MetaTBiSpectrumAnalyzerList(){
				Instance = new TBiSpectrumAnalyzerList.MetaTBiSpectrumAnalyzerList();
				// Instance is stored before the component's type initializer is forced, so that
				// initializer has run, and finds the descriptor already set, by the time this
				// static constructor returns.
				RuntimeHelpers.RunClassConstructor(typeof(TBiSpectrumAnalyzerList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TBiSpectrumAnalyzerList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TBiSpectrumAnalyzerList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TBiSpectrumAnalyzerList(AOwner);
			}
		}
	}

	[Designer("Zalveria.Signal.CrossSpectrumAnalyzerListEditor,Zalveria")]
	[DesignerCategory("Component")]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TCrossSpectrumAnalyzerList), "TCrossSpectrumAnalyzerList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TCrossSpectrumAnalyzerList: TSpectrumList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTCrossSpectrumAnalyzerList: TSpectrumList.MetaTSpectrumList
		{
			/// <summary>
			/// Follows the same pattern as the bi-spectrum descriptor above, bound to
			/// TCrossSpectrumAnalyzerList instead.
			/// </summary>
			public static new MetaTCrossSpectrumAnalyzerList Instance;
			
			// Methods
			public MetaTCrossSpectrumAnalyzerList(){
				this.FInstanceTypeHandle = typeof(TCrossSpectrumAnalyzerList).TypeHandle;
				this.FClassParent = TSpectrumList.MetaTSpectrumList.Instance;
			}
			
			static MetaTCrossSpectrumAnalyzerList(){
				Instance = new TCrossSpectrumAnalyzerList.MetaTCrossSpectrumAnalyzerList();
				RuntimeHelpers.RunClassConstructor(typeof(TCrossSpectrumAnalyzerList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TCrossSpectrumAnalyzerList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TCrossSpectrumAnalyzerList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCrossSpectrumAnalyzerList(AOwner);
			}
		}
	}
}
