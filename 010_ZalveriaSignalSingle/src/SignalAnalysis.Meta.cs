/*
 * Declares, for each signal-analysis component and helper class in the namespace, a nested factory
 * class that keeps one shared object of itself and builds new objects of its outer type. Each
 * factory's static constructor stores that shared object in Instance and then forces the outer
 * type's own type initializer, so touching either side brings up both. Each instance constructor
 * records the outer type's handle in FInstanceTypeHandle. Where the factory derives from another
 * factory, it also links FClassParent to that parent's Instance, which initializes parents before
 * children. The overloads named __n44d8890f883820620ec58307 differ only in the constructor
 * argument they pass on (none, an owner of a given type, a Component or an IContainer), and each
 * returns a newly allocated object typed as object. Overrides of the Component form let a call
 * through a parent factory reference build the most derived type.
 */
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
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TBandRecord {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTBandRecord: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Declared with new, so this is a separate static field from any Instance on the base
			/// class; each factory level keeps its own shared object.
			/// </summary>
			public static new MetaTBandRecord Instance;
			/// <summary>
			/// Runs once, before the first use of MetaTBandRecord. It creates the shared factory
			/// first and only then forces TBandRecord's type initializer, so code in that
			/// initializer can already read Instance.
			/// </summary>
			static MetaTBandRecord(){
				Instance = new Zalveria.Signal.Single.TBandRecord.MetaTBandRecord();
				// Passing the outer type's handle means that touching the factory alone is enough
				// to have TBandRecord's static constructor run.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBandRecord).TypeHandle);
			}
			public MetaTBandRecord () : base () {
				  // Only the type handle is written here. This body makes no FClassParent
				  // assignment, so that link keeps whatever value the base constructor leaves.
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBandRecord).TypeHandle;
			}
			/// <summary>
			/// Each call allocates a new TBandRecord and returns it typed as object, so the caller
			/// casts. Nothing is cached, and Instance is not the returned value.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TBandRecord();
				return rslt;
			}
		} // MetaTBandRecord
	} // TBandRecord
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumBands : Zalveria.Signal.Single.TStreamedList {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSpectrumBands: Zalveria.Signal.Single.TStreamedList.MetaTStreamedList {
			/// <summary>
			/// Hidden with new, so reading MetaTSpectrumBands.Instance gives this factory's own
			/// object and never the list factory held in MetaTStreamedList.Instance.
			/// </summary>
			public static new MetaTSpectrumBands Instance;
			/// <summary>
			/// Instance is set before TSpectrumBands is initialized, the same order as every other
			/// factory in this file.
			/// </summary>
			static MetaTSpectrumBands(){
				Instance = new Zalveria.Signal.Single.TSpectrumBands.MetaTSpectrumBands();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumBands).TypeHandle);
			}
			public MetaTSpectrumBands () : base () {
				  // Assigned after the base constructor has finished, so it replaces any handle
				  // MetaTStreamedList's constructor stored, and the factory reports
				  // TSpectrumBands.
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumBands).TypeHandle;
				  // Links to the TStreamedList factory instance MetaTStreamedList.Instance. Touching it runs
				  // TStreamedList.MetaTStreamedList's initializer first.
				  this.FClassParent = TStreamedList.MetaTStreamedList.Instance;
			}
			/// <summary>
			/// The only way in is through a TSpectrumBandsAnalyzer owner; there is no parameterless
			/// or container form. Because this is a new virtual overload, not an override, a call
			/// through a TStreamedList.MetaTStreamedList reference will not reach it.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumBandsAnalyzer AOwner) {
				// AOwner goes straight to the TSpectrumBands constructor, so any checks on the
				// owner, including on null, happen there.
				object rslt = new Zalveria.Signal.Single.TSpectrumBands(AOwner);
				return rslt;
			}
		} // MetaTSpectrumBands
	} // TSpectrumBands
	[System.Serializable]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumBandsAnalyzer : Zalveria.Signal.Single.TStreamTemplates {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumBandsAnalyzer: Zalveria.Signal.Single.TStreamTemplates.MetaTStreamTemplates {
			/// <summary>
			/// Separate from MetaTStreamTemplates.Instance. Code that wants the analyzer's factory
			/// must read it through this class, not through the base.
			/// </summary>
			public static new MetaTSpectrumBandsAnalyzer Instance;
			/// <summary>
			/// Same order as the other factories: Instance is stored first, then
			/// TSpectrumBandsAnalyzer's type initializer is forced, so Instance is non-null while
			/// that initializer runs.
			/// </summary>
			static MetaTSpectrumBandsAnalyzer(){
				Instance = new Zalveria.Signal.Single.TSpectrumBandsAnalyzer.MetaTSpectrumBandsAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumBandsAnalyzer).TypeHandle);
			}
			public MetaTSpectrumBandsAnalyzer () : base () {
				  // Written after base() returns, so the handle identifies TSpectrumBandsAnalyzer
				  // rather than TStreamTemplates.
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumBandsAnalyzer).TypeHandle;
				  // Parent is TStreamTemplates.MetaTStreamTemplates.Instance. The analyzer's class chain therefore runs
				  // through TStreamTemplates and not through TSpectrum.
				  this.FClassParent = TStreamTemplates.MetaTStreamTemplates.Instance;
			}
			/// <summary>
			/// Overrides MetaTStreamTemplates's Component-owner factory, so a caller holding this
			/// factory as a MetaTStreamTemplates still gets a TSpectrumBandsAnalyzer. Unlike
			/// MetaTSpectrumBands, whose owner must be the analyzer itself, any Component is
			/// accepted here.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumBandsAnalyzer(AOwner);
				return rslt;
			}
		} // MetaTSpectrumBandsAnalyzer
	} // TSpectrumBandsAnalyzer
	public partial class TStaticSpectrumAnalyzer : Zalveria.Signal.Single.TSpectrum {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTStaticSpectrumAnalyzer: Zalveria.Signal.Single.TSpectrum.MetaTSpectrum {
			/// <summary>
			/// MetaTCustomSpectrumAnalyzer's constructor reads this field. It holds null only until
			/// the static constructor below has assigned it.
			/// </summary>
			public static new MetaTStaticSpectrumAnalyzer Instance;
			/// <summary>
			/// TStaticSpectrumAnalyzer is hidden from the toolbox but still needs this factory.
			/// TCustomSpectrumAnalyzer's factory reads Instance as its parent.
			/// </summary>
			static MetaTStaticSpectrumAnalyzer(){
				Instance = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzer).TypeHandle);
			}
			public MetaTStaticSpectrumAnalyzer () : base () {
				  // Replaces the handle the MetaTSpectrum constructor set during base(), so this
				  // level reports TStaticSpectrumAnalyzer.
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzer).TypeHandle;
				  // Parent is TSpectrum.MetaTSpectrum.Instance, which puts this factory at the root of the spectrum
				  // analyzer chain shown below.
				  this.FClassParent = Zalveria.Signal.Single.TSpectrum.MetaTSpectrum.Instance;
			}
			/// <summary>
			/// Overrides TSpectrum.MetaTSpectrum's owner factory. The parameterless and container forms below
			/// are new virtuals at this level.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// MetaTCustomSpectrumAnalyzer, MetaTSpectrumAnalyzer, MetaTStoredSpectrumAnalyzer and
			/// MetaTBiSpectrumAnalyzer each declare their own parameterless form without override.
			/// A call made through a MetaTStaticSpectrumAnalyzer reference therefore still builds a
			/// TStaticSpectrumAnalyzer, even when the object is a derived factory.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer();
				return rslt;
			}
			/// <summary>
			/// The same hiding applies to the container form. Through a MetaTStaticSpectrumAnalyzer
			/// reference, Container is always passed to the TStaticSpectrumAnalyzer constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer(Container);
				return rslt;
			}
		} // MetaTStaticSpectrumAnalyzer
	} // TStaticSpectrumAnalyzer
	public partial class TSpectrumPeaksAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSpectrumPeaksAnalyzer: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumPeaksAnalyzer. Its base is
			/// Borland.Delphi.__na21253d601aa31a4612b438b, so no FClassParent link is set in this
			/// file.
			/// </summary>
			public static new MetaTSpectrumPeaksAnalyzer Instance;
			static MetaTSpectrumPeaksAnalyzer(){
				Instance = new Zalveria.Signal.Single.TSpectrumPeaksAnalyzer.MetaTSpectrumPeaksAnalyzer();
				// Forces TSpectrumPeaksAnalyzer's type initializer once Instance already holds the
				// factory.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumPeaksAnalyzer).TypeHandle);
			}
			public MetaTSpectrumPeaksAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumPeaksAnalyzer).TypeHandle;
			}
			/// <summary>
			/// The owner must be a TSpectrum. Every analyzer type built in this file derives from
			/// TSpectrum through TStaticSpectrumAnalyzer, so any of them can be passed.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrum AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumPeaksAnalyzer(AOwner);
				return rslt;
			}
		} // MetaTSpectrumPeaksAnalyzer
	} // TSpectrumPeaksAnalyzer
	public partial class TSpectrumPeakInterpolation : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumPeakInterpolation: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumPeakInterpolation. It is assigned in the static
			/// constructor before the outer type is initialized.
			/// </summary>
			public static new MetaTSpectrumPeakInterpolation Instance;
			static MetaTSpectrumPeakInterpolation(){
				Instance = new Zalveria.Signal.Single.TSpectrumPeakInterpolation.MetaTSpectrumPeakInterpolation();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumPeakInterpolation).TypeHandle);
			}
			public MetaTSpectrumPeakInterpolation () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumPeakInterpolation).TypeHandle;
			}
			/// <summary>
			/// The only creation form here takes no argument, so a peak interpolation object is
			/// built without an owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumPeakInterpolation();
				return rslt;
			}
		} // MetaTSpectrumPeakInterpolation
	} // TSpectrumPeakInterpolation
	public partial class TNormalizedFreq : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTNormalizedFreq: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TNormalizedFreq. It has no parent link, being based directly on
			/// Borland.Delphi.__na21253d601aa31a4612b438b.
			/// </summary>
			public static new MetaTNormalizedFreq Instance;
			static MetaTNormalizedFreq(){
				Instance = new Zalveria.Signal.Single.TNormalizedFreq.MetaTNormalizedFreq();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TNormalizedFreq).TypeHandle);
			}
			public MetaTNormalizedFreq () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TNormalizedFreq).TypeHandle;
			}
			/// <summary>
			/// Aowner is typed as TSpectrum, so the compiler rejects a plain Component. Any
			/// spectrum analyzer from this file is accepted.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrum Aowner) {
				object rslt = new Zalveria.Signal.Single.TNormalizedFreq(Aowner);
				return rslt;
			}
		} // MetaTNormalizedFreq
	} // TNormalizedFreq
	public partial class TNormalizedAmplt : System.MarshalByRefObject {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTNormalizedAmplt: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TNormalizedAmplt. It follows the same Instance-then-initializer
			/// order as TNormalizedFreq's factory.
			/// </summary>
			public static new MetaTNormalizedAmplt Instance;
			static MetaTNormalizedAmplt(){
				Instance = new Zalveria.Signal.Single.TNormalizedAmplt.MetaTNormalizedAmplt();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TNormalizedAmplt).TypeHandle);
			}
			public MetaTNormalizedAmplt () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TNormalizedAmplt).TypeHandle;
			}
			/// <summary>
			/// Mirrors the TNormalizedFreq factory: one overload, owner typed as TSpectrum, result
			/// returned as object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrum Aowner) {
				object rslt = new Zalveria.Signal.Single.TNormalizedAmplt(Aowner);
				return rslt;
			}
		} // MetaTNormalizedAmplt
	} // TNormalizedAmplt
	public partial class TSpectrumAnalyzer : Zalveria.Signal.Single.TCustomSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumAnalyzer: Zalveria.Signal.Single.TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer {
			/// <summary>
			/// Hidden with new, so MetaTSpectrumAnalyzer.Instance and
			/// MetaTCustomSpectrumAnalyzer.Instance are distinct fields holding distinct factories.
			/// </summary>
			public static new MetaTSpectrumAnalyzer Instance;
			/// <summary>
			/// Instance is assigned before TSpectrumAnalyzer is initialized. TBiSpectrumAnalyzer's
			/// factory later reads Instance as its parent.
			/// </summary>
			static MetaTSpectrumAnalyzer(){
				Instance = new Zalveria.Signal.Single.TSpectrumAnalyzer.MetaTSpectrumAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumAnalyzer).TypeHandle);
			}
			public MetaTSpectrumAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumAnalyzer).TypeHandle;
				  // Reading MetaTCustomSpectrumAnalyzer.Instance runs TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer's static constructor. That in
				  // turn reads MetaTStaticSpectrumAnalyzer.Instance, so the chain initializes top-down from
				  // TStaticSpectrumAnalyzer.
				  this.FClassParent = Zalveria.Signal.Single.TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer.Instance;
			}
			/// <summary>
			/// Overrides the owner factory inherited through MetaTCustomSpectrumAnalyzer and MetaTStaticSpectrumAnalyzer. A call made through any of
			/// those base references creates a TSpectrumAnalyzer.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// Hides rather than overrides MetaTCustomSpectrumAnalyzer's parameterless form. A call
			/// through a MetaTCustomSpectrumAnalyzer reference to this factory yields a
			/// TCustomSpectrumAnalyzer instead.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer();
				return rslt;
			}
			/// <summary>
			/// The container form is hidden the same way. Only a caller typed as
			/// MetaTSpectrumAnalyzer or below reaches this TSpectrumAnalyzer constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer(Container);
				return rslt;
			}
		} // MetaTSpectrumAnalyzer
	} // TSpectrumAnalyzer
	public partial class TCustomSpectrumAnalyzer : Zalveria.Signal.Single.TStaticSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTCustomSpectrumAnalyzer: Zalveria.Signal.Single.TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer {
			public static new MetaTCustomSpectrumAnalyzer Instance;
			/// <summary>
			/// Instance must be set before TCustomSpectrumAnalyzer's initializer runs. Both MetaTSpectrumAnalyzer and MetaTStoredSpectrumAnalyzer use
			/// Instance as their parent link.
			/// </summary>
			static MetaTCustomSpectrumAnalyzer(){
				Instance = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCustomSpectrumAnalyzer).TypeHandle);
			}
			/// <summary>
			/// Construction trace: base() first runs MetaTStaticSpectrumAnalyzer's body, which
			/// stores TStaticSpectrumAnalyzer's handle and MetaTSpectrum.Instance. The two
			/// assignments below then replace both, leaving TCustomSpectrumAnalyzer's handle and
			/// MetaTStaticSpectrumAnalyzer.Instance.
			/// </summary>
			public MetaTCustomSpectrumAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCustomSpectrumAnalyzer).TypeHandle;
				  // Parent is TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer.Instance, which matches the class inheritance
				  // TCustomSpectrumAnalyzer : TStaticSpectrumAnalyzer.
				  this.FClassParent = Zalveria.Signal.Single.TStaticSpectrumAnalyzer.MetaTStaticSpectrumAnalyzer.Instance;
			}
			/// <summary>
			/// The middle override of the owner chain. A MetaTStaticSpectrumAnalyzer reference that
			/// holds this factory builds a TCustomSpectrumAnalyzer, and MetaTSpectrumAnalyzer and
			/// MetaTStoredSpectrumAnalyzer override it again.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// Hides the parameterless form of MetaTStaticSpectrumAnalyzer, so dispatch through
			/// that base type does not reach this method.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer(Container);
				return rslt;
			}
		} // MetaTCustomSpectrumAnalyzer
	} // TCustomSpectrumAnalyzer
	public partial class TSpectrumStats : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumStats: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumStats. It is created in the static constructor below
			/// before TSpectrumStats is initialized.
			/// </summary>
			public static new MetaTSpectrumStats Instance;
			static MetaTSpectrumStats(){
				Instance = new Zalveria.Signal.Single.TSpectrumStats.MetaTSpectrumStats();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumStats).TypeHandle);
			}
			public MetaTSpectrumStats () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumStats).TypeHandle;
			}
			/// <summary>
			/// The owner is typed as TSpectrumAnalyzer, so a TBiSpectrumAnalyzer is accepted too.
			/// TStoredSpectrumAnalyzer and TCustomSpectrumAnalyzer are not, because they do not
			/// derive from TSpectrumAnalyzer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumStats(AOwner);
				return rslt;
			}
		} // MetaTSpectrumStats
	} // TSpectrumStats
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumCZT : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumCZT: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumCZT, which has no parent factory link.
			/// </summary>
			public static new MetaTSpectrumCZT Instance;
			static MetaTSpectrumCZT(){
				Instance = new Zalveria.Signal.Single.TSpectrumCZT.MetaTSpectrumCZT();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumCZT).TypeHandle);
			}
			public MetaTSpectrumCZT () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumCZT).TypeHandle;
			}
			/// <summary>
			/// Shares the owner type of the TSpectrumStats factory: only TSpectrumAnalyzer or
			/// TBiSpectrumAnalyzer objects can be passed.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumCZT(AOwner);
				return rslt;
			}
		} // MetaTSpectrumCZT
	} // TSpectrumCZT
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumDescriptor : System.MarshalByRefObject {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSpectrumDescriptor: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumDescriptor. It is assigned before the descriptor's type
			/// initializer is forced.
			/// </summary>
			public static new MetaTSpectrumDescriptor Instance;
			static MetaTSpectrumDescriptor(){
				Instance = new Zalveria.Signal.Single.TSpectrumDescriptor.MetaTSpectrumDescriptor();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumDescriptor).TypeHandle);
			}
			public MetaTSpectrumDescriptor () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumDescriptor).TypeHandle;
			}
			/// <summary>
			/// Builds a descriptor with no owner argument. Each call returns a separate object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumDescriptor();
				return rslt;
			}
		} // MetaTSpectrumDescriptor
	} // TSpectrumDescriptor
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumReport : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumReport: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumReport. It is assigned in the static constructor below.
			/// </summary>
			public static new MetaTSpectrumReport Instance;
			static MetaTSpectrumReport(){
				Instance = new Zalveria.Signal.Single.TSpectrumReport.MetaTSpectrumReport();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumReport).TypeHandle);
			}
			public MetaTSpectrumReport () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumReport).TypeHandle;
			}
			/// <summary>
			/// The owner type TStaticSpectrumAnalyzer is the root of the spectrum analyzer chain,
			/// so static, custom, stored, plain and bispectrum analyzers are all accepted here.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TStaticSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumReport(AOwner);
				return rslt;
			}
		} // MetaTSpectrumReport
	} // TSpectrumReport
	public partial class TSpectrumReportSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSpectrumReportSet: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSpectrumReportSet. It has no parent link.
			/// </summary>
			public static new MetaTSpectrumReportSet Instance;
			static MetaTSpectrumReportSet(){
				Instance = new Zalveria.Signal.Single.TSpectrumReportSet.MetaTSpectrumReportSet();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumReportSet).TypeHandle);
			}
			public MetaTSpectrumReportSet () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumReportSet).TypeHandle;
			}
			/// <summary>
			/// Takes no owner, unlike the TSpectrumReport factory, so a report set is built
			/// standalone.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumReportSet();
				return rslt;
			}
		} // MetaTSpectrumReportSet
	} // TSpectrumReportSet
	public partial class TStaticSpectrumAnalyzerList : Zalveria.Signal.Single.TAnalysisList {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTStaticSpectrumAnalyzerList: Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList {
			/// <summary>
			/// Hidden with new, so it is separate from MetaTAnalysisList.Instance, which this
			/// factory's constructor reads as its parent.
			/// </summary>
			public static new MetaTStaticSpectrumAnalyzerList Instance;
			static MetaTStaticSpectrumAnalyzerList(){
				Instance = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList.MetaTStaticSpectrumAnalyzerList();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzerList).TypeHandle);
			}
			public MetaTStaticSpectrumAnalyzerList () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzerList).TypeHandle;
				  // Parent is TAnalysisList.MetaTAnalysisList.Instance. This list type chains through TAnalysisList,
				  // not TSignalList like the lists in SignalProcessing.
				  this.FClassParent = Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList.Instance;
			}
			/// <summary>
			/// Of the three forms, only this one passes nothing, so the list is built by
			/// TStaticSpectrumAnalyzerList's parameterless constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList();
				return rslt;
			}
			/// <summary>
			/// Forwards Container unchanged to the list's IContainer constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList(Container);
				return rslt;
			}
			/// <summary>
			/// Owner override of TAnalysisList.MetaTAnalysisList's factory. The other two forms are new virtuals
			/// and are not reachable through ah.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList(AOwner);
				return rslt;
			}
		} // MetaTStaticSpectrumAnalyzerList
	} // TStaticSpectrumAnalyzerList
	public partial class TStoredSpectrumAnalyzer : Zalveria.Signal.Single.TCustomSpectrumAnalyzer {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTStoredSpectrumAnalyzer: Zalveria.Signal.Single.TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer {
			/// <summary>
			/// Shared factory for TStoredSpectrumAnalyzer. It is separate from
			/// MetaTSpectrumAnalyzer.Instance, although both factories derive from
			/// MetaTCustomSpectrumAnalyzer.
			/// </summary>
			public static new MetaTStoredSpectrumAnalyzer Instance;
			static MetaTStoredSpectrumAnalyzer(){
				Instance = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer.MetaTStoredSpectrumAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStoredSpectrumAnalyzer).TypeHandle);
			}
			/// <summary>
			/// Base chain: the bodies of MetaTStaticSpectrumAnalyzer and then
			/// MetaTCustomSpectrumAnalyzer each write FInstanceTypeHandle and FClassParent. This
			/// body writes last, so the final pair is TStoredSpectrumAnalyzer's handle and
			/// MetaTCustomSpectrumAnalyzer.Instance.
			/// </summary>
			public MetaTStoredSpectrumAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStoredSpectrumAnalyzer).TypeHandle;
				  // TStoredSpectrumAnalyzer is a sibling of TSpectrumAnalyzer. Both have MetaTCustomSpectrumAnalyzer.Instance as
				  // their parent.
				  this.FClassParent = Zalveria.Signal.Single.TCustomSpectrumAnalyzer.MetaTCustomSpectrumAnalyzer.Instance;
			}
			/// <summary>
			/// Because this overrides through MetaTCustomSpectrumAnalyzer, the owner form reached
			/// through a MetaTCustomSpectrumAnalyzer or MetaTStaticSpectrumAnalyzer reference
			/// builds a TStoredSpectrumAnalyzer when this factory is the object.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// Hides the parameterless forms above it in the chain. Only a
			/// MetaTStoredSpectrumAnalyzer-typed call reaches this constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer(Container);
				return rslt;
			}
		} // MetaTStoredSpectrumAnalyzer
	} // TStoredSpectrumAnalyzer
	public partial class TSignalReportSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSignalReportSet: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSignalReportSet. It is assigned before TSignalReportSet's
			/// initializer runs.
			/// </summary>
			public static new MetaTSignalReportSet Instance;
			static MetaTSignalReportSet(){
				Instance = new Zalveria.Signal.Single.TSignalReportSet.MetaTSignalReportSet();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalReportSet).TypeHandle);
			}
			public MetaTSignalReportSet () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalReportSet).TypeHandle;
			}
			/// <summary>
			/// Builds a signal report set with no owner. Each call allocates a new object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalReportSet();
				return rslt;
			}
		} // MetaTSignalReportSet
	} // TSignalReportSet
	public partial class TSignalReport : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTSignalReport: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TSignalReport. It has no parent factory link.
			/// </summary>
			public static new MetaTSignalReport Instance;
			static MetaTSignalReport(){
				Instance = new Zalveria.Signal.Single.TSignalReport.MetaTSignalReport();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalReport).TypeHandle);
			}
			public MetaTSignalReport () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalReport).TypeHandle;
			}
			/// <summary>
			/// The owner must be a TSignalAnalyzer, not a spectrum analyzer. Those belong to the
			/// separate TSpectrum chain and do not convert to this type.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSignalAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalReport(AOwner);
				return rslt;
			}
		} // MetaTSignalReport
	} // TSignalReport
	public partial class TSignalAnalyzer : Zalveria.Signal.Single.TSignal {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class MetaTSignalAnalyzer: Zalveria.Signal.Single.TSignal.MetaTSignal {
			/// <summary>
			/// Hidden with new, so it is separate from MetaTSignal.Instance, the parent this
			/// factory links to.
			/// </summary>
			public static new MetaTSignalAnalyzer Instance;
			static MetaTSignalAnalyzer(){
				Instance = new Zalveria.Signal.Single.TSignalAnalyzer.MetaTSignalAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalAnalyzer).TypeHandle);
			}
			/// <summary>
			/// base() runs MetaTSignal's constructor first. Whatever that constructor stores in
			/// these two fields is replaced in this body.
			/// </summary>
			public MetaTSignalAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalAnalyzer).TypeHandle;
				  // Links to TSignal.MetaTSignal.Instance. The signal analyzer's chain is separate from the
				  // spectrum analyzers'.
				  this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			/// <summary>
			/// Overrides TSignal.MetaTSignal's owner factory so that base-level creation returns a
			/// TSignalAnalyzer.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// Uses TSignalAnalyzer's no-argument constructor, so neither an owner nor a container
			/// is passed in.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer();
				return rslt;
			}
			/// <summary>
			/// Passes Container unchanged to TSignalAnalyzer's IContainer constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer(Container);
				return rslt;
			}
		} // MetaTSignalAnalyzer
	} // TSignalAnalyzer
	public partial class TBiAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTBiAnalyzer: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TBiAnalyzer. It is assigned in the static constructor before
			/// TBiAnalyzer is initialized.
			/// </summary>
			public static new MetaTBiAnalyzer Instance;
			static MetaTBiAnalyzer(){
				Instance = new Zalveria.Signal.Single.TBiAnalyzer.MetaTBiAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBiAnalyzer).TypeHandle);
			}
			public MetaTBiAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBiAnalyzer).TypeHandle;
			}
			/// <summary>
			/// The owner is typed as TSpectrumAnalyzer, so either a plain or a bispectrum analyzer
			/// can own the new TBiAnalyzer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TBiAnalyzer(AOwner);
				return rslt;
			}
		} // MetaTBiAnalyzer
	} // TBiAnalyzer
	public partial class TBiSpectrumAnalyzer : Zalveria.Signal.Single.TSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTBiSpectrumAnalyzer: Zalveria.Signal.Single.TSpectrumAnalyzer.MetaTSpectrumAnalyzer {
			/// <summary>
			/// The deepest factory in the spectrum chain. Its Instance is separate from every
			/// parent level's Instance.
			/// </summary>
			public static new MetaTBiSpectrumAnalyzer Instance;
			static MetaTBiSpectrumAnalyzer(){
				Instance = new Zalveria.Signal.Single.TBiSpectrumAnalyzer.MetaTBiSpectrumAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBiSpectrumAnalyzer).TypeHandle);
			}
			/// <summary>
			/// Trace for the base chain: the bodies of MetaTStaticSpectrumAnalyzer,
			/// MetaTCustomSpectrumAnalyzer and MetaTSpectrumAnalyzer run in that order, each
			/// writing both fields. This body is the fourth write, leaving TBiSpectrumAnalyzer's
			/// handle and MetaTSpectrumAnalyzer.Instance.
			/// </summary>
			public MetaTBiSpectrumAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBiSpectrumAnalyzer).TypeHandle;
				  // Parent is TSpectrumAnalyzer.MetaTSpectrumAnalyzer.Instance. Reading it initializes the whole chain from
				  // MetaTStaticSpectrumAnalyzer up to MetaTSpectrumAnalyzer before Instance is used.
				  this.FClassParent = Zalveria.Signal.Single.TSpectrumAnalyzer.MetaTSpectrumAnalyzer.Instance;
			}
			/// <summary>
			/// The owner override reaches TBiSpectrumAnalyzer through any of the MetaTSpectrumAnalyzer, MetaTCustomSpectrumAnalyzer or MetaTStaticSpectrumAnalyzer base
			/// references.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer(AOwner);
				return rslt;
			}
			/// <summary>
			/// Hides MetaTSpectrumAnalyzer's parameterless form. Called through a
			/// MetaTSpectrumAnalyzer reference, the same factory object returns a
			/// TSpectrumAnalyzer, not a TBiSpectrumAnalyzer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer();
				return rslt;
			}
			/// <summary>
			/// The container form is hidden the same way, so only a MetaTBiSpectrumAnalyzer-typed
			/// call builds a TBiSpectrumAnalyzer from a container.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer(Container);
				return rslt;
			}
		} // MetaTBiSpectrumAnalyzer
	} // TBiSpectrumAnalyzer
	public partial class TCrossAnalysisSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTCrossAnalysisSet: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TCrossAnalysisSet. It has no parent link.
			/// </summary>
			public static new MetaTCrossAnalysisSet Instance;
			static MetaTCrossAnalysisSet(){
				Instance = new Zalveria.Signal.Single.TCrossAnalysisSet.MetaTCrossAnalysisSet();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCrossAnalysisSet).TypeHandle);
			}
			public MetaTCrossAnalysisSet () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCrossAnalysisSet).TypeHandle;
			}
			/// <summary>
			/// Builds a cross analysis set with no owner argument. Each call returns a new object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TCrossAnalysisSet();
				return rslt;
			}
		} // MetaTCrossAnalysisSet
	} // TCrossAnalysisSet
	public partial class TCrossAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class MetaTCrossAnalyzer: Borland.Delphi.__na21253d601aa31a4612b438b {
			/// <summary>
			/// Shared factory for TCrossAnalyzer. It is assigned first, then TCrossAnalyzer's type
			/// initializer is forced.
			/// </summary>
			public static new MetaTCrossAnalyzer Instance;
			static MetaTCrossAnalyzer(){
				Instance = new Zalveria.Signal.Single.TCrossAnalyzer.MetaTCrossAnalyzer();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCrossAnalyzer).TypeHandle);
			}
			public MetaTCrossAnalyzer () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCrossAnalyzer).TypeHandle;
			}
			/// <summary>
			/// Like the TBiAnalyzer factory, it takes a TSpectrumAnalyzer owner, so a
			/// TStoredSpectrumAnalyzer cannot be passed even though it sits beside
			/// TSpectrumAnalyzer in the chain.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TCrossAnalyzer(AOwner);
				return rslt;
			}
		} // MetaTCrossAnalyzer
	} // TCrossAnalyzer
} // Zalveria.Signal.Single
#pragma warning restore 109, 114, 219, 429, 168, 162
