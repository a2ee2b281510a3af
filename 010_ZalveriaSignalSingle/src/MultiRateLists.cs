/*
 * Ten designer-facing list components share one pattern here, each deriving from TSignalList and
 * holding one kind of signal-processing element. Reads through the typed indexer go to GetItems,
 * which casts the entry of the inherited Alist at that index to the element type. Writes through
 * the indexer go to SetItems, which always throws ENoOperation, so no element can be replaced by
 * index. Items wraps the list in an MtxComponentCollection for the collection editor and code
 * serialization, and AddItem supplies a new ownerless element of the matching type. Each static
 * constructor makes the SignalProcessing unit's type initializer run first, and
 * TSignalEnvelopeDetectorList alone also surfaces the single Input link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Signal.Single
{
  /// <summary>
  /// TSignalDecBufferList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalDecBufferList), "TSignalDecBufferList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalDecBufferList : TSignalList {
    /// <summary>
    /// IndexerName makes the compiled indexer appear as a property named DefaultItems to reflection
    /// and other .NET languages, while C# callers still write list[i]. Browsable(false) keeps it
    /// out of the property grid, where Items is shown instead.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalDecBuffer this[int index] {
      // Reads delegate to GetItems, so list[0] returns Alist[0] cast to TSignalDecBuffer. The
      // outer cast repeats the one GetItems already made and cannot fail on its own.
      get {
        var Result = (TSignalDecBuffer)(GetItems(index));
        return Result;
      }
      // Assigning through the indexer never stores anything, because SetItems throws ENoOperation
      // for every index and value, null included.
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Typed view over this list, created only by the parameterless constructor. When an instance
    /// is built through the Component-owner constructor alone, this field stays null.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecBuffer> FItems;
    /// <summary>
    /// TSignalDecBuffer collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecBuffer> Items {
      // Returns the same collection object on every call, not a copy, so changes made through it
      // act on the one wrapper that was given this list at construction.
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Pass-through to the inherited Inputs. Redeclaring it here with Browsable(true) is what
      // shows it in the property grid for this class, and both null and non-null assignments are
      // handled entirely by the base setter.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Indexes the inherited Alist directly and casts the entry. An entry that is not a
    /// TSignalDecBuffer raises InvalidCastException, and a null entry comes back as null. Any range
    /// check comes from Alist itself.
    /// </summary>
    internal TSignalDecBuffer GetItems(int index) {
      var Result = (TSignalDecBuffer)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Always throws ENoOperation without looking at index or Value, which makes the indexer
    /// read-only in practice. Elements have to arrive through Items or the base list instead.
    /// </summary>
    internal void SetItems(int index, [In] TSignalDecBuffer Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Supplies a new TSignalDecBuffer with no owner component. This method only constructs it and
    /// leaves adding it to Alist to whatever calls the override.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalDecBuffer(default(Component));
      return Result;
    }

    /// <summary>
    /// Order matters here. The chained owner constructor first runs the base constructor with a
    /// null owner, then Site is cleared, and only then is FItems created around the fully built
    /// list.
    /// </summary>
    public TSignalDecBufferList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecBuffer>(this);
    }

    /// <summary>
    /// The form used by designer-generated code. this() runs first, so FItems exists before
    /// Container.Add registers the list and sites it. A null Container throws
    /// NullReferenceException, but only after construction has finished.
    /// </summary>
    public TSignalDecBufferList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    /// <summary>
    /// Only forwards the owner to TSignalList and does not create FItems, so Items returns null
    /// unless the parameterless constructor was the entry point.
    /// </summary>
    public TSignalDecBufferList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// RunClassConstructor runs the static initializer of Units.SignalProcessing, at most once per
    /// application domain, before any member of this class is first used. State prepared there is
    /// therefore ready before any element is created.
    /// </summary>
    static TSignalDecBufferList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalDecimatorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalDecimatorList), "TSignalDecimatorList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalDecimatorList : TSignalList {
    /// <summary>
    /// Gives the same read-only typed access as the other lists here. On a list holding three
    /// decimators, list[2] yields the third entry of Alist.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalDecimator this[int index] {
      get {
        var Result = (TSignalDecimator)(GetItems(index));
        return Result;
      }
      // Any assignment, for example list[0] = someDecimator, reaches SetItems and throws before
      // anything changes.
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Null until the parameterless constructor assigns it. The collection editor and the
    /// serializer reach the decimators through this wrapper.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecimator> FItems;
    /// <summary>
    /// TSignalDecimator collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecimator> Items {
      // Because Items is marked DesignerSerializationVisibility.Content, the designer writes out
      // the collection's contents rather than a reference to the collection object.
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// The cast is the only check made here. Indexing errors are whatever Alist reports for that
    /// index.
    /// </summary>
    internal TSignalDecimator GetItems(int index) {
      var Result = (TSignalDecimator)(Alist[index]);
      return Result;
    }

    internal void SetItems(int index, [In] TSignalDecimator Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Each call yields a distinct new TSignalDecimator, and nothing is cached or reused between
    /// calls.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalDecimator(default(Component));
      return Result;
    }

    /// <summary>
    /// Site is set to null after the base constructor has run, so a freshly made list starts
    /// unsited until a container adds it.
    /// </summary>
    public TSignalDecimatorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDecimator>(this);
    }

    /// <summary>
    /// Example: new TSignalDecimatorList(components) builds the list and FItems, then
    /// components.Add places the list in that container.
    /// </summary>
    public TSignalDecimatorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalDecimatorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Has the same type-initializer dependency on Units.SignalProcessing as every list in this
    /// file.
    /// </summary>
    static TSignalDecimatorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalInterpolatorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalInterpolatorList), "TSignalInterpolatorList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalInterpolatorList : TSignalList {
    /// <summary>
    /// The getter returns elements typed as TSignalInterpolator, and the setter exists only to
    /// report ENoOperation.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalInterpolator this[int index] {
      get {
        var Result = (TSignalInterpolator)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Built with this list as its constructor argument, which ties the editable collection to this
    /// one instance.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalInterpolator> FItems;
    /// <summary>
    /// TSignalInterpolator collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalInterpolator> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Returns exactly what base.Inputs holds, and a null value passes through unchanged.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Example: with Alist holding two interpolators, GetItems(1) returns the second and
    /// GetItems(0) the first.
    /// </summary>
    internal TSignalInterpolator GetItems(int index) {
      var Result = (TSignalInterpolator)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Rejects the write by throwing ENoOperation, whatever the arguments are.
    /// </summary>
    internal void SetItems(int index, [In] TSignalInterpolator Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Yields an ownerless TSignalInterpolator, since default(Component) is null.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalInterpolator(default(Component));
      return Result;
    }

    /// <summary>
    /// Builds the base, clears Site, then creates FItems. FItems is assigned last, so the base
    /// constructor always runs while FItems is still null.
    /// </summary>
    public TSignalInterpolatorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalInterpolator>(this);
    }

    /// <summary>
    /// A null container throws NullReferenceException at Container.Add, after the list itself is
    /// already fully built.
    /// </summary>
    public TSignalInterpolatorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalInterpolatorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Forces the static setup of the SignalProcessing unit to run ahead of first use of this type.
    /// </summary>
    static TSignalInterpolatorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalDemodulatorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalDemodulatorList), "TSignalDemodulatorList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalDemodulatorList : TSignalList {
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalDemodulator this[int index] {
      // Returns the entry at index as TSignalDemodulator, using the same cast that GetItems
      // already applied.
      get {
        var Result = (TSignalDemodulator)(GetItems(index));
        return Result;
      }
      // Always ends in ENoOperation from SetItems, so no demodulator is replaced by index.
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Typed collection handed to the designer. It is null when the list is constructed only
    /// through the owner constructor.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDemodulator> FItems;
    /// <summary>
    /// TSignalDemodulator collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDemodulator> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Because the entry of Alist is cast, a different element type in that slot surfaces as
    /// InvalidCastException here and not later.
    /// </summary>
    internal TSignalDemodulator GetItems(int index) {
      var Result = (TSignalDemodulator)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Rejects every write by throwing ENoOperation.
    /// </summary>
    internal void SetItems(int index, [In] TSignalDemodulator Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Creates a new TSignalDemodulator with a null owner, but does not insert it.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalDemodulator(default(Component));
      return Result;
    }

    public TSignalDemodulatorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalDemodulator>(this);
    }

    /// <summary>
    /// Container.Add runs after this() completes, so the container receives a list whose FItems is
    /// already set.
    /// </summary>
    public TSignalDemodulatorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalDemodulatorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Runs the static constructor of Units.SignalProcessing before this type is used.
    /// </summary>
    static TSignalDemodulatorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalModulatorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalModulatorList), "TSignalModulatorList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalModulatorList : TSignalList {
    /// <summary>
    /// Reading list[i] returns Alist[i] as a TSignalModulator, and writing list[i] throws.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalModulator this[int index] {
      get {
        var Result = (TSignalModulator)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Wraps this list for collection-editor access. It is assigned only in the parameterless
    /// constructor.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalModulator> FItems;
    /// <summary>
    /// TSignalModulator collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalModulator> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Hands back the base Inputs list unchanged, and the setter stores through the base as well.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// The direct cast means the inherited Alist must hold TSignalModulator objects for reads to
    /// succeed.
    /// </summary>
    internal TSignalModulator GetItems(int index) {
      var Result = (TSignalModulator)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Throws ENoOperation unconditionally, which makes the indexer setter unusable for modulators
    /// too.
    /// </summary>
    internal void SetItems(int index, [In] TSignalModulator Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Produces a new modulator whose owner argument is null.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalModulator(default(Component));
      return Result;
    }

    /// <summary>
    /// Site is cleared before FItems is created, so the collection wrapper is built around an
    /// unsited list.
    /// </summary>
    public TSignalModulatorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalModulator>(this);
    }

    public TSignalModulatorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    /// <summary>
    /// Passes only the owner to TSignalList, and Items stays null after this constructor alone.
    /// </summary>
    public TSignalModulatorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Ensures the SignalProcessing unit's static initialization precedes first access to this
    /// class.
    /// </summary>
    static TSignalModulatorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalBandpassList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalBandpassList), "TSignalIncBufferList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalBandpassList : TSignalList {
    /// <summary>
    /// Gives typed read access to bandpass elements, and assignment through this indexer throws
    /// ENoOperation.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalBandpass this[int index] {
      get {
        var Result = (TSignalBandpass)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Collection wrapper created with this list as its argument. It is not created by the
    /// Component-owner constructor.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalBandpass> FItems;
    /// <summary>
    /// TSignalBandpass collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalBandpass> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Thin forwarding to base.Inputs, kept so that the property is browsable on this type.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Example: GetItems(0) on a list whose first Alist entry is a TSignalBandpass returns that
    /// object itself, with no copy made.
    /// </summary>
    internal TSignalBandpass GetItems(int index) {
      var Result = (TSignalBandpass)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Every call throws ENoOperation, so nothing is stored at index.
    /// </summary>
    internal void SetItems(int index, [In] TSignalBandpass Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Returns a brand-new TSignalBandpass created without an owner.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalBandpass(default(Component));
      return Result;
    }

    /// <summary>
    /// The chain runs base(null), then clears Site, then creates the typed collection last.
    /// </summary>
    public TSignalBandpassList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalBandpass>(this);
    }

    /// <summary>
    /// Registers the list with Container only after the parameterless constructor has finished.
    /// </summary>
    public TSignalBandpassList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalBandpassList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Triggers the SignalProcessing unit's type initializer before this type is first used.
    /// </summary>
    static TSignalBandpassList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalRateConverterList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalRateConverterList), "TSignalRateConverterList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalRateConverterList : TSignalList {
    /// <summary>
    /// Read access is cast to TSignalRateConverter, and write access is refused by SetItems.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalRateConverter this[int index] {
      get {
        var Result = (TSignalRateConverter)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Holds the collection the designer edits and serializes. It is null if only the owner
    /// constructor ran.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalRateConverter> FItems;
    /// <summary>
    /// TSignalRateConverter collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalRateConverter> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Returns base.Inputs as is, and the setter writes back through base.Inputs.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Returns the Alist entry at index after casting it to TSignalRateConverter.
    /// </summary>
    internal TSignalRateConverter GetItems(int index) {
      var Result = (TSignalRateConverter)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Throws ENoOperation for any index and value.
    /// </summary>
    internal void SetItems(int index, [In] TSignalRateConverter Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Builds a new TSignalRateConverter with a null owner for the caller of this override to
    /// place.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalRateConverter(default(Component));
      return Result;
    }

    /// <summary>
    /// Builds the base list, then clears Site, then creates FItems around the finished list.
    /// </summary>
    public TSignalRateConverterList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalRateConverter>(this);
    }

    public TSignalRateConverterList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalRateConverterList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Forces Units.SignalProcessing to initialize first, as every list here does.
    /// </summary>
    static TSignalRateConverterList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalVariableRateConverterList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalVariableRateConverterList), "TSignalVariableRateConverterList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalVariableRateConverterList : TSignalList {
    /// <summary>
    /// The indexer yields variable-rate converters by position, and assigning to it always throws.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalVariableRateConverter this[int index] {
      get {
        var Result = (TSignalVariableRateConverter)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Typed wrapper over this list, assigned only by the parameterless constructor.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalVariableRateConverter> FItems;
    /// <summary>
    /// TSignalVariableRateConverter collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalVariableRateConverter> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// Like the other GetItems methods, it relies on Alist holding only
    /// TSignalVariableRateConverter entries. Any other type throws at the cast.
    /// </summary>
    internal TSignalVariableRateConverter GetItems(int index) {
      var Result = (TSignalVariableRateConverter)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Never stores Value. The call ends in ENoOperation.
    /// </summary>
    internal void SetItems(int index, [In] TSignalVariableRateConverter Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Each call returns a fresh TSignalVariableRateConverter constructed with a null owner.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalVariableRateConverter(default(Component));
      return Result;
    }

    /// <summary>
    /// FItems is created only after the base constructor and the Site reset have finished.
    /// </summary>
    public TSignalVariableRateConverterList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalVariableRateConverter>(this);
    }

    /// <summary>
    /// Example: new TSignalVariableRateConverterList(components) runs this() first, then
    /// components.Add(list).
    /// </summary>
    public TSignalVariableRateConverterList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    public TSignalVariableRateConverterList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Runs the SignalProcessing unit's static constructor before first use of this type.
    /// </summary>
    static TSignalVariableRateConverterList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TBandlimitedInterpolatorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TBandlimitedInterpolatorList), "TBandlimitedInterpolatorList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TBandlimitedInterpolatorList : TSignalList {
    /// <summary>
    /// Gives typed read-only indexing over bandlimited interpolators.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TBandlimitedInterpolator this[int index] {
      get {
        var Result = (TBandlimitedInterpolator)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Null unless the parameterless constructor assigned it. Items returns whatever this field
    /// holds.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TBandlimitedInterpolator> FItems;
    /// <summary>
    /// TBandlimitedInterpolator collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TBandlimitedInterpolator> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// The cast on the Alist entry is the only type check made on read.
    /// </summary>
    internal TBandlimitedInterpolator GetItems(int index) {
      var Result = (TBandlimitedInterpolator)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Throws ENoOperation every time, so no element is swapped in by index.
    /// </summary>
    internal void SetItems(int index, [In] TBandlimitedInterpolator Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Creates a new ownerless TBandlimitedInterpolator and does not add it to the list.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TBandlimitedInterpolator(default(Component));
      return Result;
    }

    /// <summary>
    /// Site is reset after the base constructor, and FItems is then built around this list.
    /// </summary>
    public TBandlimitedInterpolatorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TBandlimitedInterpolator>(this);
    }

    public TBandlimitedInterpolatorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    /// <summary>
    /// Forwards AOwner to the base and nothing more, so FItems is left null.
    /// </summary>
    public TBandlimitedInterpolatorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Ensures static initialization of Units.SignalProcessing runs before this class is first
    /// used.
    /// </summary>
    static TBandlimitedInterpolatorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }

  /// <summary>
  /// TSignalEnvelopeDetectorList
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(Zalveria.Signal.Single.TSignalEnvelopeDetectorList), "TSignalDemuxList.bmp")]
  [System.ComponentModel.ToolboxItem(true)]
  [System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(Zalveria.Math.Single.Controls.ZalveriaControlSerializer),  typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
  [Borland.Delphi.TUnitName("Zalveria.Signal.Single.SignalProcessing")]
  public partial class TSignalEnvelopeDetectorList : TSignalList {
    /// <summary>
    /// The getter casts each element to TSignalEnvelopeDetector, and the setter always fails with
    /// ENoOperation.
    /// </summary>
    [IndexerName("DefaultItems")]
    [System.ComponentModel.Browsable(false)]
    public TSignalEnvelopeDetector this[int index] {
      get {
        var Result = (TSignalEnvelopeDetector)(GetItems(index));
        return Result;
      }
      set {
        SetItems(index, value);
      }
    }
    /// <summary>
    /// Collection wrapper for the designer, created only on the parameterless path.
    /// </summary>
    internal Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalEnvelopeDetector> FItems;
    /// <summary>
    /// TSignalEnvelopeDetector collection. Can be edited in the Items collection editor, or programmatically.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Zalveria.Math.Single.Controls.ZalveriaSerializableList()]
    public Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalEnvelopeDetector> Items {
      get {
        var Result = FItems;
        return Result;
      }
    }
    /// <summary>
    /// List of TAnalysis inputs.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysisList Inputs {
      // Forwards to the inherited Inputs list without change.
      get {
        var Result = base.@Inputs;
        return Result;
      }
      set {
        base.@Inputs = value;
      }
    }
    /// <summary>
    /// TAnalysis input linkage.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TAnalysis Input {
      // The only list in this file that also redeclares the single Input link. Browsable(true)
      // shows it in the property grid, while the value lives in the base.
      get {
        var Result = base.@Input;
        return Result;
      }
      // Stores through base.Input, so null and non-null values follow the base setter's rules.
      set {
        base.@Input = value;
      }
    }
    /// <summary>
    /// Returns Alist[index] cast to TSignalEnvelopeDetector. A mismatched entry throws
    /// InvalidCastException.
    /// </summary>
    internal TSignalEnvelopeDetector GetItems(int index) {
      var Result = (TSignalEnvelopeDetector)(Alist[index]);
      return Result;
    }

    /// <summary>
    /// Unconditionally throws ENoOperation.
    /// </summary>
    internal void SetItems(int index, [In] TSignalEnvelopeDetector Value) {
      throw new Zalveria.Math.Single.ENoOperation();
    }

    /// <summary>
    /// Returns a new envelope detector whose owner is null.
    /// </summary>
    protected override Zalveria.Math.Single.TMtxComponent AddItem() {
      var Result = new TSignalEnvelopeDetector(default(Component));
      return Result;
    }

    /// <summary>
    /// Same order as the other lists: the base constructor runs, Site is cleared, then FItems is
    /// created.
    /// </summary>
    public TSignalEnvelopeDetectorList() : this(default(Component)) {
      this.Site = null;
      FItems = new Zalveria.Math.Single.Controls.MtxComponentCollection<TSignalEnvelopeDetector>(this);
    }

    /// <summary>
    /// FItems is already in place when Container.Add receives the list.
    /// </summary>
    public TSignalEnvelopeDetectorList(System.ComponentModel.IContainer Container) : this() {
      Container.Add(this);
    }

    /// <summary>
    /// Sets up only the base list from AOwner, and Items stays null after this constructor alone.
    /// </summary>
    public TSignalEnvelopeDetectorList(Component AOwner) : base(AOwner) {
    }

    /// <summary>
    /// Makes the SignalProcessing unit's type initializer run before this type is first used.
    /// </summary>
    static TSignalEnvelopeDetectorList() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
    }
  }
}
