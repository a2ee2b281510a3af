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
		public new partial class cn: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cn id;
			/// <summary>
			/// TBandRecord's factory derives straight from the runtime base class and has no parent
			/// list type. For that reason the constructor below sets no FClassParent.
			/// </summary>
			static cn(){
				id = new Zalveria.Signal.Single.TBandRecord.cn();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBandRecord).TypeHandle);
			}
			public cn () : base () {
				  // Only the instance type handle is recorded here. FClassParent keeps whatever
				  // the base constructor left in it.
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBandRecord).TypeHandle;
			}
			/// <summary>
			/// The only factory for TBandRecord takes no owner. Records made here are therefore not
			/// tied to any container.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TBandRecord();
				return rslt;
			}
		} // cn
	} // TBandRecord
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumBands : Zalveria.Signal.Single.TStreamedList {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class co: Zalveria.Signal.Single.TStreamedList.am {
			public static co ie;
			/// <summary>
			/// ie is set before TSpectrumBands is initialized, the same order as every other
			/// factory in this file.
			/// </summary>
			static co(){
				ie = new Zalveria.Signal.Single.TSpectrumBands.co();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumBands).TypeHandle);
			}
			public co () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumBands).TypeHandle;
				  // Links to the TStreamedList factory instance gg. Touching it runs
				  // TStreamedList.am's initializer first.
				  this.FClassParent = TStreamedList.am.gg;
			}
			/// <summary>
			/// The only way in is through a TSpectrumBandsAnalyzer owner; there is no parameterless
			/// or container form. Because this is a new virtual overload, not an override, a call
			/// through a TStreamedList.am reference will not reach it.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumBandsAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumBands(AOwner);
				return rslt;
			}
		} // co
	} // TSpectrumBands
	[System.Serializable]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumBandsAnalyzer : Zalveria.Signal.Single.TStreamTemplates {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cp: Zalveria.Signal.Single.TStreamTemplates.an {
			public static cp ig;
			static cp(){
				ig = new Zalveria.Signal.Single.TSpectrumBandsAnalyzer.cp();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumBandsAnalyzer).TypeHandle);
			}
			public cp () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumBandsAnalyzer).TypeHandle;
				  // Parent is TStreamTemplates.an.gh. The analyzer's class chain therefore runs
				  // through TStreamTemplates and not through TSpectrum.
				  this.FClassParent = TStreamTemplates.an.gh;
			}
			/// <summary>
			/// Owner-only factory. TSpectrumBandsAnalyzer is built only with a Component owner
			/// here.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumBandsAnalyzer(AOwner);
				return rslt;
			}
		} // cp
	} // TSpectrumBandsAnalyzer
	public partial class TStaticSpectrumAnalyzer : Zalveria.Signal.Single.TSpectrum {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cq: Zalveria.Signal.Single.TSpectrum.MetaTSpectrum {
			public static cq ih;
			/// <summary>
			/// TStaticSpectrumAnalyzer is hidden from the toolbox but still needs this factory.
			/// TCustomSpectrumAnalyzer's factory reads ih as its parent.
			/// </summary>
			static cq(){
				ih = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer.cq();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzer).TypeHandle);
			}
			public cq () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzer).TypeHandle;
				  // Parent is TSpectrum.MetaTSpectrum.ga, which puts this factory at the root of the spectrum
				  // analyzer chain shown below.
				  this.FClassParent = Zalveria.Signal.Single.TSpectrum.MetaTSpectrum.ga;
			}
			/// <summary>
			/// Overrides TSpectrum.MetaTSpectrum's owner factory. The parameterless and container forms below
			/// are new virtuals at this level.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzer(Container);
				return rslt;
			}
		} // cq
	} // TStaticSpectrumAnalyzer
	public partial class TSpectrumPeaksAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cr: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cr ii;
			static cr(){
				ii = new Zalveria.Signal.Single.TSpectrumPeaksAnalyzer.cr();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumPeaksAnalyzer).TypeHandle);
			}
			public cr () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumPeaksAnalyzer).TypeHandle;
			}
			/// <summary>
			/// Needs a TSpectrum owner. Any TSpectrum subclass is accepted, including the analyzers
			/// defined in this file.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrum AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumPeaksAnalyzer(AOwner);
				return rslt;
			}
		} // cr
	} // TSpectrumPeaksAnalyzer
	public partial class TSpectrumPeakInterpolation : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cs: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cs ij;
			static cs(){
				ij = new Zalveria.Signal.Single.TSpectrumPeakInterpolation.cs();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumPeakInterpolation).TypeHandle);
			}
			public cs () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumPeakInterpolation).TypeHandle;
			}
			/// <summary>
			/// Parameterless only. An interpolation object is created without reference to any
			/// spectrum.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumPeakInterpolation();
				return rslt;
			}
		} // cs
	} // TSpectrumPeakInterpolation
	public partial class TNormalizedFreq : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class ct: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static ct ik;
			static ct(){
				ik = new Zalveria.Signal.Single.TNormalizedFreq.ct();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TNormalizedFreq).TypeHandle);
			}
			public ct () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TNormalizedFreq).TypeHandle;
			}
			/// <summary>
			/// Both TNormalizedFreq and TNormalizedAmplt are built against a TSpectrum owner.
			/// Passing a null owner here goes straight to the constructor unchecked.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrum Aowner) {
				object rslt = new Zalveria.Signal.Single.TNormalizedFreq(Aowner);
				return rslt;
			}
		} // ct
	} // TNormalizedFreq
	public partial class TNormalizedAmplt : System.MarshalByRefObject {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cu: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cu il;
			static cu(){
				il = new Zalveria.Signal.Single.TNormalizedAmplt.cu();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TNormalizedAmplt).TypeHandle);
			}
			public cu () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TNormalizedAmplt).TypeHandle;
			}
			public virtual object __n44d8890f883820620ec58307( TSpectrum Aowner) {
				object rslt = new Zalveria.Signal.Single.TNormalizedAmplt(Aowner);
				return rslt;
			}
		} // cu
	} // TNormalizedAmplt
	public partial class TSpectrumAnalyzer : Zalveria.Signal.Single.TCustomSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cv: Zalveria.Signal.Single.TCustomSpectrumAnalyzer.cw {
			public static cv im;
			/// <summary>
			/// im is assigned before TSpectrumAnalyzer is initialized. TBiSpectrumAnalyzer's
			/// factory later reads im as its parent.
			/// </summary>
			static cv(){
				im = new Zalveria.Signal.Single.TSpectrumAnalyzer.cv();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumAnalyzer).TypeHandle);
			}
			public cv () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumAnalyzer).TypeHandle;
				  // Reading cw.io runs TCustomSpectrumAnalyzer.cw's static constructor. That in
				  // turn reads cq.ih, so the chain initializes top-down from
				  // TStaticSpectrumAnalyzer.
				  this.FClassParent = Zalveria.Signal.Single.TCustomSpectrumAnalyzer.cw.io;
			}
			/// <summary>
			/// Overrides the owner factory inherited through cw and cq. A call made through any of
			/// those base references creates a TSpectrumAnalyzer.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSpectrumAnalyzer(Container);
				return rslt;
			}
		} // cv
	} // TSpectrumAnalyzer
	public partial class TCustomSpectrumAnalyzer : Zalveria.Signal.Single.TStaticSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cw: Zalveria.Signal.Single.TStaticSpectrumAnalyzer.cq {
			public static cw io;
			/// <summary>
			/// io must be set before TCustomSpectrumAnalyzer's initializer runs. Both cv and dd use
			/// io as their parent link.
			/// </summary>
			static cw(){
				io = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer.cw();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCustomSpectrumAnalyzer).TypeHandle);
			}
			public cw () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCustomSpectrumAnalyzer).TypeHandle;
				  // Parent is TStaticSpectrumAnalyzer.cq.ih, which matches the class inheritance
				  // TCustomSpectrumAnalyzer : TStaticSpectrumAnalyzer.
				  this.FClassParent = Zalveria.Signal.Single.TStaticSpectrumAnalyzer.cq.ih;
			}
			/// <summary>
			/// Even though it is hidden from the toolbox, TCustomSpectrumAnalyzer can still be
			/// created directly through all three factory forms.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TCustomSpectrumAnalyzer(Container);
				return rslt;
			}
		} // cw
	} // TCustomSpectrumAnalyzer
	public partial class TSpectrumStats : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cx: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cx ip;
			static cx(){
				ip = new Zalveria.Signal.Single.TSpectrumStats.cx();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumStats).TypeHandle);
			}
			public cx () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumStats).TypeHandle;
			}
			/// <summary>
			/// The owner must be a TSpectrumAnalyzer, which is narrower than the TSpectrum accepted
			/// by the peak and normalization helpers.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumStats(AOwner);
				return rslt;
			}
		} // cx
	} // TSpectrumStats
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumCZT : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class cy: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cy iq;
			static cy(){
				iq = new Zalveria.Signal.Single.TSpectrumCZT.cy();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumCZT).TypeHandle);
			}
			public cy () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumCZT).TypeHandle;
			}
			/// <summary>
			/// TSpectrumCZT shares the TSpectrumAnalyzer owner rule with TSpectrumStats,
			/// TBiAnalyzer and TCrossAnalyzer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumCZT(AOwner);
				return rslt;
			}
		} // cy
	} // TSpectrumCZT
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumDescriptor : System.MarshalByRefObject {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class cz: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static cz ir;
			static cz(){
				ir = new Zalveria.Signal.Single.TSpectrumDescriptor.cz();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumDescriptor).TypeHandle);
			}
			public cz () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumDescriptor).TypeHandle;
			}
			/// <summary>
			/// Parameterless factory. A descriptor has no owner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumDescriptor();
				return rslt;
			}
		} // cz
	} // TSpectrumDescriptor
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Borland.Delphi.TUnitNameAttribute("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TSpectrumReport : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class da: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static da it;
			static da(){
				it = new Zalveria.Signal.Single.TSpectrumReport.da();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumReport).TypeHandle);
			}
			public da () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumReport).TypeHandle;
			}
			/// <summary>
			/// Accepts any TStaticSpectrumAnalyzer. Every analyzer derived from it in this file can
			/// own a report.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TStaticSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSpectrumReport(AOwner);
				return rslt;
			}
		} // da
	} // TSpectrumReport
	public partial class TSpectrumReportSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class db: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static db iu;
			static db(){
				iu = new Zalveria.Signal.Single.TSpectrumReportSet.db();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSpectrumReportSet).TypeHandle);
			}
			public db () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSpectrumReportSet).TypeHandle;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSpectrumReportSet();
				return rslt;
			}
		} // db
	} // TSpectrumReportSet
	public partial class TStaticSpectrumAnalyzerList : Zalveria.Signal.Single.TAnalysisList {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class dc: Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList {
			public static dc iv;
			static dc(){
				iv = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList.dc();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzerList).TypeHandle);
			}
			public dc () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStaticSpectrumAnalyzerList).TypeHandle;
				  // Parent is TAnalysisList.MetaTAnalysisList.Instance. This list type chains through TAnalysisList,
				  // not TSignalList like the lists in SignalProcessing.
				  this.FClassParent = Zalveria.Signal.Single.TAnalysisList.MetaTAnalysisList.Instance;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStaticSpectrumAnalyzerList();
				return rslt;
			}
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
		} // dc
	} // TStaticSpectrumAnalyzerList
	public partial class TStoredSpectrumAnalyzer : Zalveria.Signal.Single.TCustomSpectrumAnalyzer {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class dd: Zalveria.Signal.Single.TCustomSpectrumAnalyzer.cw {
			public static dd iw;
			static dd(){
				iw = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer.dd();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TStoredSpectrumAnalyzer).TypeHandle);
			}
			public dd () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TStoredSpectrumAnalyzer).TypeHandle;
				  // TStoredSpectrumAnalyzer is a sibling of TSpectrumAnalyzer. Both have cw.io as
				  // their parent.
				  this.FClassParent = Zalveria.Signal.Single.TCustomSpectrumAnalyzer.cw.io;
			}
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TStoredSpectrumAnalyzer(Container);
				return rslt;
			}
		} // dd
	} // TStoredSpectrumAnalyzer
	public partial class TSignalReportSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class de: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static de ix;
			static de(){
				ix = new Zalveria.Signal.Single.TSignalReportSet.de();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalReportSet).TypeHandle);
			}
			public de () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalReportSet).TypeHandle;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalReportSet();
				return rslt;
			}
		} // de
	} // TSignalReportSet
	public partial class TSignalReport : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class dg: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static dg iy;
			static dg(){
				iy = new Zalveria.Signal.Single.TSignalReport.dg();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalReport).TypeHandle);
			}
			public dg () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalReport).TypeHandle;
			}
			/// <summary>
			/// Reports here need a TSignalAnalyzer owner, unlike TSpectrumReport, which takes a
			/// TStaticSpectrumAnalyzer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSignalAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalReport(AOwner);
				return rslt;
			}
		} // dg
	} // TSignalReport
	public partial class TSignalAnalyzer : Zalveria.Signal.Single.TSignal {

		// constructor-destructor
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public new partial class dh: Zalveria.Signal.Single.TSignal.MetaTSignal {
			public static dh iz;
			static dh(){
				iz = new Zalveria.Signal.Single.TSignalAnalyzer.dh();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TSignalAnalyzer).TypeHandle);
			}
			public dh () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TSignalAnalyzer).TypeHandle;
				  // Links to TSignal.MetaTSignal.fy. The signal analyzer's chain is separate from the
				  // spectrum analyzers'.
				  this.FClassParent = TSignal.MetaTSignal.fy;
			}
			/// <summary>
			/// Overrides TSignal.MetaTSignal's owner factory so that base-level creation returns a
			/// TSignalAnalyzer.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TSignalAnalyzer(Container);
				return rslt;
			}
		} // dh
	} // TSignalAnalyzer
	public partial class TBiAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class di: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static di ja;
			static di(){
				ja = new Zalveria.Signal.Single.TBiAnalyzer.di();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBiAnalyzer).TypeHandle);
			}
			public di () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBiAnalyzer).TypeHandle;
			}
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TBiAnalyzer(AOwner);
				return rslt;
			}
		} // di
	} // TBiAnalyzer
	public partial class TBiSpectrumAnalyzer : Zalveria.Signal.Single.TSpectrumAnalyzer {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class dj: Zalveria.Signal.Single.TSpectrumAnalyzer.cv {
			public static dj jb;
			static dj(){
				jb = new Zalveria.Signal.Single.TBiSpectrumAnalyzer.dj();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TBiSpectrumAnalyzer).TypeHandle);
			}
			public dj () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TBiSpectrumAnalyzer).TypeHandle;
				  // Parent is TSpectrumAnalyzer.cv.im. Reading it initializes the whole chain from
				  // cq up to cv before jb is used.
				  this.FClassParent = Zalveria.Signal.Single.TSpectrumAnalyzer.cv.im;
			}
			/// <summary>
			/// The owner override reaches TBiSpectrumAnalyzer through any of the cv, cw or cq base
			/// references.
			/// </summary>
			public override object __n44d8890f883820620ec58307( System.ComponentModel.Component AOwner) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer(AOwner);
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer();
				return rslt;
			}
			public virtual object __n44d8890f883820620ec58307( System.ComponentModel.IContainer Container) {
				object rslt = new Zalveria.Signal.Single.TBiSpectrumAnalyzer(Container);
				return rslt;
			}
		} // dj
	} // TBiSpectrumAnalyzer
	public partial class TCrossAnalysisSet : System.MarshalByRefObject {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class dk: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static dk jc;
			static dk(){
				jc = new Zalveria.Signal.Single.TCrossAnalysisSet.dk();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCrossAnalysisSet).TypeHandle);
			}
			public dk () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCrossAnalysisSet).TypeHandle;
			}
			/// <summary>
			/// Parameterless factory. A cross analysis set is created unowned.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( ) {
				object rslt = new Zalveria.Signal.Single.TCrossAnalysisSet();
				return rslt;
			}
		} // dk
	} // TCrossAnalysisSet
	public partial class TCrossAnalyzer : System.MarshalByRefObject, System.IDisposable {

		// constructor-destructor
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public new partial class dl: Borland.Delphi.__na21253d601aa31a4612b438b {
			public static dl jd;
			static dl(){
				jd = new Zalveria.Signal.Single.TCrossAnalyzer.dl();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Zalveria.Signal.Single.TCrossAnalyzer).TypeHandle);
			}
			public dl () : base () {
				  this.FInstanceTypeHandle = typeof( Zalveria.Signal.Single.TCrossAnalyzer).TypeHandle;
			}
			/// <summary>
			/// Like TBiAnalyzer, TCrossAnalyzer is built only against a TSpectrumAnalyzer owner,
			/// through this single overload.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307( TSpectrumAnalyzer AOwner) {
				object rslt = new Zalveria.Signal.Single.TCrossAnalyzer(AOwner);
				return rslt;
			}
		} // dl
	} // TCrossAnalyzer
} // Zalveria.Signal.Single
#pragma warning restore 109, 114, 219, 429, 168, 162
