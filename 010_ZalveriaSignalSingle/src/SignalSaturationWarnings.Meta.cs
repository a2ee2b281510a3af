/*
 * Builds class descriptors for TSignalSaturationWarning, a TSignal subclass, and for
 * TSignalSaturationWarningList, a TAnalysisList subclass that appears in the toolbox with its own
 * bitmap and is saved through ZalveriaControlSerializer. Each nested Meta class keeps one
 * descriptor in its static Instance, created by a static constructor that then forces the
 * component's type initializer. The instance constructors record the component type and link to
 * the parent descriptor, which is MetaTSignal or MetaTAnalysisList. Each
 * __n44d8890f883820620ec58307 overload returns a new component built with no argument, an
 * IContainer or a Component owner.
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

namespace Zalveria.Signal.Single
{
	public partial class TSignalSaturationWarning: TSignal
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalSaturationWarning: TSignal.MetaTSignal
		{
			public static new MetaTSignalSaturationWarning Instance;
			
			// Methods
			public MetaTSignalSaturationWarning(){
				this.FInstanceTypeHandle = typeof(TSignalSaturationWarning).TypeHandle;
				this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			
			static MetaTSignalSaturationWarning(){
				Instance = new TSignalSaturationWarning.MetaTSignalSaturationWarning();
				// Instance is assigned before this call, so when the warning's static constructor
				// runs, its descriptor is already set.
				RuntimeHelpers.RunClassConstructor(typeof(TSignalSaturationWarning).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalSaturationWarning(AOwner);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalSaturationWarning();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalSaturationWarning(Container);
			}
		}
	}

	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalSaturationWarningList), "TSignalSaturationWarningList.bmp")]
	[DesignerSerializer(typeof(ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public partial class TSignalSaturationWarningList: TAnalysisList
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalSaturationWarningList: TAnalysisList.MetaTAnalysisList
		{
			public static new MetaTSignalSaturationWarningList Instance;
			
			// Methods
			public MetaTSignalSaturationWarningList(){
				this.FInstanceTypeHandle = typeof(TSignalSaturationWarningList).TypeHandle;
				// The list's parent is the analysis-list descriptor, not MetaTSignal, which
				// follows the TAnalysisList base of the component.
				this.FClassParent = TAnalysisList.MetaTAnalysisList.Instance;
			}
			
			static MetaTSignalSaturationWarningList(){
				Instance = new TSignalSaturationWarningList.MetaTSignalSaturationWarningList();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalSaturationWarningList).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(){
				return new TSignalSaturationWarningList();
			}
			
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalSaturationWarningList(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalSaturationWarningList(AOwner);
			}
		}
	}
}
