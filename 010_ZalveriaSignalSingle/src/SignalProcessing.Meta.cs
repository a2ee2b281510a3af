using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using System.Xml.Serialization;
#pragma warning disable 109, 114, 219, 429, 168, 162
namespace Zalveria.Signal.Single{
	using Zalveria.Math.Single;
	public partial class TSignalEnvelopeDetectorList : Zalveria.Signal.Single.TSignalList {
	
		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSignalEnvelopeDetectorList: Zalveria.Signal.Single.TSignalList.MetaTSignalList {
			public static new MetaTSignalEnvelopeDetectorList Instance;
			/// <summary>
			/// Runs once, on first use of MetaTSignalEnvelopeDetectorList. It stores the single MetaTSignalEnvelopeDetectorList instance in Instance before it
			/// forces TSignalEnvelopeDetectorList's own static constructor, so Instance is already
			/// non-null while that constructor runs.
			/// </summary>
			static MetaTSignalEnvelopeDetectorList(){
				Instance = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList.MetaTSignalEnvelopeDetectorList();
				// RunClassConstructor does nothing if the type initializer has already run.
				// Calling it here makes the component type's static state exist whenever its MetaTSignalEnvelopeDetectorList
				// instance does, whichever side is touched first.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalEnvelopeDetectorList).TypeHandle);
			}
			/// <summary>
			/// The base constructor runs first, and this one then overwrites the handle it set. A
			/// derived MetaTSignalEnvelopeDetectorList therefore always reports TSignalEnvelopeDetectorList, never the
			/// TSignalList type.
			/// </summary>
			public MetaTSignalEnvelopeDetectorList () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalEnvelopeDetectorList).TypeHandle;
				  // Reading TSignalList.MetaTSignalList.Instance forces MetaTSignalList's static constructor to run first. This
				  // links the chain upward, one parent instance per level, so MetaTSignalList must never read
				  // MetaTSignalEnvelopeDetectorList.Instance during its own initialization.
				  this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			/// <summary>
			/// Parameterless factory. Each call builds a new, unowned component, so no instance is
			/// cached or shared.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList();
				return rslt;
			}
			/// <summary>
			/// Container factory. The component is created through its IContainer constructor, so
			/// it joins that container and is disposed with it.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList(Container);
				return rslt;
			}
			/// <summary>
			/// Overrides the owner-based factory that TSignalList.MetaTSignalList declares. Callers holding only
			/// a MetaTSignalList reference build the right list type through this overload. Like the others, it
			/// returns object, so callers must cast.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList(AOwner);
				return rslt;
			}
		} // MetaTSignalEnvelopeDetectorList
	} // TSignalEnvelopeDetectorList
	[System.ComponentModel.ToolboxItem(true)]
	[System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalDemuxList), "TSignalDemuxList.bmp")]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public partial class TSignalDemuxList : Zalveria.Signal.Single.TSignalList {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalDemuxList: Zalveria.Signal.Single.TSignalList.MetaTSignalList {
			public static new MetaTSignalDemuxList Instance;
			/// <summary>
			/// Same rule as MetaTSignalEnvelopeDetectorList: Instance is assigned before TSignalDemuxList's static constructor is
			/// forced, so Instance is set during that initializer.
			/// </summary>
			static MetaTSignalDemuxList(){
				Instance = new Zalveria.Signal.Single.TSignalDemuxList.MetaTSignalDemuxList();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDemuxList).TypeHandle);
			}
			public MetaTSignalDemuxList () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDemuxList).TypeHandle;
				  // Shares TSignalList.MetaTSignalList.Instance as parent with the envelope detector list. Both lists
				  // are siblings in the class chain, not parent and child.
				  this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalDemuxList();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalDemuxList(Container);
				return rslt;
			}
			/// <summary>
			/// Owner overload. It must stay an override so that a call through the TSignalList.MetaTSignalList
			/// base reaches TSignalDemuxList.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalDemuxList(AOwner);
				return rslt;
			}
		} // MetaTSignalDemuxList
	} // TSignalDemuxList
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
	[System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalMuxList), "TSignalMuxList.bmp")]
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[System.ComponentModel.ToolboxItem(true)]
	public partial class TSignalMuxList : Zalveria.Signal.Single.TSignalList {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalMuxList: Zalveria.Signal.Single.TSignalList.MetaTSignalList {
			public static new MetaTSignalMuxList Instance;
			/// <summary>
			/// Instance is set first, then TSignalMuxList is initialized. Swapping the two lines would
			/// let the component's static constructor see Instance as null.
			/// </summary>
			static MetaTSignalMuxList(){
				Instance = new Zalveria.Signal.Single.TSignalMuxList.MetaTSignalMuxList();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalMuxList).TypeHandle);
			}
			public MetaTSignalMuxList () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalMuxList).TypeHandle;
				  // The parent link again goes to TSignalList.MetaTSignalList.Instance. Reading it triggers that
				  // class's initializer if it has not run yet.
				  this.FClassParent = TSignalList.MetaTSignalList.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalMuxList();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalMuxList(Container);
				return rslt;
			}
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalMuxList(AOwner);
				return rslt;
			}
		} // MetaTSignalMuxList
	} // TSignalMuxList
	public partial class TSignalDecimator : Zalveria.Signal.Single.TSignalMultiRate {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalDecimator: Zalveria.Signal.Single.TSignal.MetaTSignal {
			public static new MetaTSignalDecimator Instance;
			static MetaTSignalDecimator(){
				Instance = new Zalveria.Signal.Single.TSignalDecimator.MetaTSignalDecimator();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDecimator).TypeHandle);
			}
			public MetaTSignalDecimator () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDecimator).TypeHandle;
				  this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalDecimator();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalDecimator(Container);
				return rslt;
			}
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalDecimator(AOwner);
				return rslt;
			}
		} // MetaTSignalDecimator
	} // TSignalDecimator
	public partial class TSignalRateConverter : Zalveria.Signal.Single.TSignal {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalRateConverter: Zalveria.Signal.Single.TSignal.MetaTSignal {
			public static new MetaTSignalRateConverter Instance;
			static MetaTSignalRateConverter(){
				Instance = new Zalveria.Signal.Single.TSignalRateConverter.MetaTSignalRateConverter();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalRateConverter).TypeHandle);
			}
			public MetaTSignalRateConverter () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalRateConverter).TypeHandle;
				  this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalRateConverter();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalRateConverter(Container);
				return rslt;
			}
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalRateConverter(AOwner);
				return rslt;
			}
		} // MetaTSignalRateConverter
	} // TSignalRateConverter
	public partial class TSignalDemodulator : Zalveria.Signal.Single.TSignalRateConverter {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalDemodulator: Zalveria.Signal.Single.TSignalRateConverter.MetaTSignalRateConverter {
			public static new MetaTSignalDemodulator Instance;
			static MetaTSignalDemodulator(){
				Instance = new Zalveria.Signal.Single.TSignalDemodulator.MetaTSignalDemodulator();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDemodulator).TypeHandle);
			}
			public MetaTSignalDemodulator () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDemodulator).TypeHandle;
				  this.FClassParent = TSignalRateConverter.MetaTSignalRateConverter.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalDemodulator();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalDemodulator(Container);
				return rslt;
			}
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalDemodulator(AOwner);
				return rslt;
			}
		} // MetaTSignalDemodulator
	} // TSignalDemodulator
} // Zalveria.Signal.Single
#pragma warning restore 109, 114, 219, 429, 168, 162
