using System;
using Zalveria.Math.Single;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
	/// <summary>
	/// Base class for the signal component editor dialogs.
	/// </summary>
	public abstract class CustomSignalDialog: MtxDialog
    {
    internal TAnalysisList FSourceList;
    internal int FSourceListIndex;
		
		/// <summary>
    /// Construction.
    /// </summary>
    /// <param name="AOwner"> An owner.</param>
    public CustomSignalDialog(System.ComponentModel.Component AOwner): base(AOwner)
      {
      }
	      
    /// <summary>
    ///Construction.
    /// </summary>
    public CustomSignalDialog(): base()
      {
      }
	  
    /// <summary>
    /// Gets the current source component.
    /// </summary>
    /// <returns>The current source component.</returns>
    public override TMtxComponent CurrentSource()
      {
      // ---
      if (SourceList != null)
        {
        // An index outside 0..Count-1, including any index when the list is empty, yields null
        // instead of throwing.
        if (Zalveria.Math.Single.Units.Math387.CheckRange(0, FSourceListIndex, SourceList.Count - 1))
          return (TMtxComponent)SourceList[FSourceListIndex];
        else
          return null;
        }
      // ---
      else
        return (TMtxComponent)GetSource();
      }

    /// <summary>
    /// Occurs on deletion of a component referenced by the Source or SourceList property.
    /// </summary>
    /// <param name="Sender"></param>
    public override void ReferenceRemoved(object Sender)
      {
      // ---
      if (object.Equals(Sender, ((object)Source)))
        base.SetSource(null);
      // Both checks run on purpose: the removed object is compared with the single source and with
      // the list, and whichever matches is cleared.
      if (object.Equals(Sender, SourceList))
        SourceList = null;
      }


    #region Properties

      /// <summary>
      /// Defines the TAnalysisList descendant whose items are to be edited.
      /// </summary>
    [System.ComponentModel.Description("Defines the TAnalysisList descendant whose items are to be edited."),
    System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data")]
    protected internal TAnalysisList SourceList
      {
      get {return GetSourceList();}
      set {SetSourceList(value);}
      }

      /// <summary>
      /// Defines the <see cref="TAnalysisList">SourceList</see>  index of the component to be edited.
      /// </summary>
    [System.ComponentModel.Description("Defines the sourceList index of the component to be edited."),
    System.ComponentModel.Category("Default")]
    protected internal int SourceListIndex
      {
      get {return FSourceListIndex;}
      set {SetSourceListIndex(value);}
      }
    #endregion

    #region Methods
    /// <summary>
    /// Gets the Source property.
    /// </summary>
    protected internal override TMtxComponent GetSource()
      {
      // ---
      if (SourceList != null)
        return null;
      else
        return base.GetSource();
      }

    /// <summary>
    /// Gets the SourceList property.
    /// </summary>
    protected internal TAnalysisList GetSourceList()
      {
      return FSourceList;
      }

    /// <summary>
    /// Sets the Source property.
    /// </summary>
    /// <param name="Value"> A property value.</param>
    protected internal override void SetSource(TMtxComponent Value)
      {
      // ---
      if (!object.Equals(Value, base.GetSource()))
        {
        base.SetSource(Value);
        // ---
        if ((Value != null) && (SourceList != null))
          {
          // A single source and a source list are mutually exclusive; setting a non-null source
          // drops this dialog from the list's references and clears the list.
          SourceList.Reference.RemoveWithoutNotify(this);
          SourceList = null;
          }
        }
      }

    /// <summary>
    /// Sets the SourceList property.
    /// </summary>
    /// <param name="Value"> A property value.</param>
    protected internal void SetSourceList(TAnalysisList Value)
      {
      // ---
      if (!object.Equals(Value, FSourceList))
        {
        // ---
        if ((FSourceList != null))
          Reference.RemoveWithoutNotify(FSourceList);
        // ---
        FSourceList = Value;
        // ---
        if ((FSourceList != null))
          {
          // Setting a list clears the single source first, then registers this dialog with the
          // list so it is told when the list is removed.
          base.SetSource(null);
          FSourceList.Reference.Add(this);
          }
        }
      }

    /// <summary>
    /// Sets the SourceListIndex property.
    /// </summary>
    /// <param name="Value"> A property value.</param>
    internal void SetSourceListIndex(int Value)
      {
      // ---
      if (SourceList != null)
        FSourceListIndex = Zalveria.Math.Single.Units.Math387.EnsureRange(0, Value, SourceList.Count - 1);
      else
        FSourceListIndex = 0;
      }

    /// <summary>
    /// Determines the SourceListIndex has to be serialized.
    /// </summary>
    protected internal bool StoredCheck()
      {
      // The single source is stored only while no source list is set, as the two are never used
      // together.
      return FSourceList == null;
      } 
    
    #region Events
    /// <summary>
    /// Represents the method that will handle the OnParameterUpdate event of the control.
    /// </summary>
    public event EventHandler OnParameterUpdate;

    /// <summary>
    /// Calls the OnParameterUpdate event handlers.
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="e"></param>
    public void DoParameterUpdate(object Sender, EventArgs e)
      {
      // ---
      if (OnParameterUpdate != null) OnParameterUpdate(Sender, e);
      }
    #endregion
    #endregion
  }
}
