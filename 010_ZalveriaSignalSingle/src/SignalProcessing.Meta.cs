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
		public new partial class ck: Zalveria.Signal.Single.TSignalList.ai {
			public static ck ia;
			/// <summary>
			/// Runs once, on first use of ck. It stores the single ck instance in ia before it
			/// forces TSignalEnvelopeDetectorList's own static constructor, so ia is already
			/// non-null while that constructor runs.
			/// </summary>
			static ck(){
				ia = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList.ck();
				// RunClassConstructor does nothing if the type initializer has already run.
				// Calling it here makes the component type's static state exist whenever its ck
				// instance does, whichever side is touched first.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalEnvelopeDetectorList).TypeHandle);
			}
			/// <summary>
			/// The base constructor runs first, and this one then overwrites the handle it set. A
			/// derived ck therefore always reports TSignalEnvelopeDetectorList, never the
			/// TSignalList type.
			/// </summary>
			public ck () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalEnvelopeDetectorList).TypeHandle;
				  // Reading TSignalList.ai.gd forces ai's static constructor to run first. This
				  // links the chain upward, one parent instance per level, so ai must never read
				  // ck.ia during its own initialization.
				  this.FClassParent = TSignalList.ai.gd;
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
			/// Overrides the owner-based factory that TSignalList.ai declares. Callers holding only
			/// an ai reference build the right list type through this overload. Like the others, it
			/// returns object, so callers must cast.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalEnvelopeDetectorList(AOwner);
				return rslt;
			}
		} // ck
	} // TSignalEnvelopeDetectorList
	[System.ComponentModel.ToolboxItem(true)]
	[System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalDemuxList), "TSignalDemuxList.bmp")]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public partial class TSignalDemuxList : Zalveria.Signal.Single.TSignalList {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cl: Zalveria.Signal.Single.TSignalList.ai {
			public static cl ib;
			/// <summary>
			/// Same rule as ck: ib is assigned before TSignalDemuxList's static constructor is
			/// forced, so ib is set during that initializer.
			/// </summary>
			static cl(){
				ib = new Zalveria.Signal.Single.TSignalDemuxList.cl();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDemuxList).TypeHandle);
			}
			public cl () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDemuxList).TypeHandle;
				  // Shares TSignalList.ai.gd as parent with the envelope detector list. Both lists
				  // are siblings in the class chain, not parent and child.
				  this.FClassParent = TSignalList.ai.gd;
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
			/// Owner overload. It must stay an override so that a call through the TSignalList.ai
			/// base reaches TSignalDemuxList.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalDemuxList(AOwner);
				return rslt;
			}
		} // cl
	} // TSignalDemuxList
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalProcessing")]
	[System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalMuxList), "TSignalMuxList.bmp")]
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[System.ComponentModel.ToolboxItem(true)]
	public partial class TSignalMuxList : Zalveria.Signal.Single.TSignalList {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cm: Zalveria.Signal.Single.TSignalList.ai {
			public static cm ic;
			/// <summary>
			/// ic is set first, then TSignalMuxList is initialized. Swapping the two lines would
			/// let the component's static constructor see ic as null.
			/// </summary>
			static cm(){
				ic = new Zalveria.Signal.Single.TSignalMuxList.cm();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalMuxList).TypeHandle);
			}
			public cm () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalMuxList).TypeHandle;
				  // The parent link again goes to TSignalList.ai.gd. Reading it triggers that
				  // class's initializer if it has not run yet.
				  this.FClassParent = TSignalList.ai.gd;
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
		} // cm
	} // TSignalMuxList
	public partial class TSignalDecimator : Zalveria.Signal.Single.TSignalMultiRate {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class bg: Zalveria.Signal.Single.TSignal.MetaTSignal {
			public static bg gz;
			static bg(){
				gz = new Zalveria.Signal.Single.TSignalDecimator.bg();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDecimator).TypeHandle);
			}
			public bg () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDecimator).TypeHandle;
				  this.FClassParent = TSignal.MetaTSignal.fy;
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
		} // bg
	} // TSignalDecimator
	public partial class TSignalRateConverter : Zalveria.Signal.Single.TSignal {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class bj: Zalveria.Signal.Single.TSignal.MetaTSignal {
			public static bj hc;
			static bj(){
				hc = new Zalveria.Signal.Single.TSignalRateConverter.bj();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalRateConverter).TypeHandle);
			}
			public bj () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalRateConverter).TypeHandle;
				  this.FClassParent = TSignal.MetaTSignal.fy;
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
		} // bj
	} // TSignalRateConverter
	public partial class TSignalDemodulator : Zalveria.Signal.Single.TSignalRateConverter {
	
		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class bk: Zalveria.Signal.Single.TSignalRateConverter.bj {
			public static bk hd;
			static bk(){
				hd = new Zalveria.Signal.Single.TSignalDemodulator.bk();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalDemodulator).TypeHandle);
			}
			public bk () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalDemodulator).TypeHandle;
				  this.FClassParent = TSignalRateConverter.bj.hc;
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
		} // bk
	} // TSignalDemodulator
} // Zalveria.Signal.Single
#pragma warning restore 109, 114, 219, 429, 168, 162
