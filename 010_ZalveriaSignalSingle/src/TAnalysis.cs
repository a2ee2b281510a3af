/*
 * TAnalysis is one node in a pull-driven processing chain. Each node holds a collection of input
 * connectors, and each connector points to an upstream TAnalysis. A connector's Dirty flag is set
 * when that upstream node has produced data the node has not yet used. Pull goes through
 * InternalPull, which pulls upstream first and combines the input pipe states. It runs Update only
 * when the connected inputs all carry fresh data. Update checks the inputs and fires events around
 * the virtual InternalUpdate. It then marks downstream connectors found through Reference as
 * dirty, clears its own input flags and notifies listeners. Subclasses supply the work through
 * InternalUpdate, BeforeInternalUpdate, InternalParamUpdate and CreateInputs.
 */
using Borland.Delphi;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;

namespace Zalveria.Signal.Single
{
    [TUnitName("Zalveria.Signal.Single.SignalTools")]
    [ToolboxItem(false)]
    public partial class TAnalysis : TMtxComponent
    {
        internal TNotifyEvent FOnAfterUpdate;
        internal TNotifyEvent FOnBeforeUpdate;
        internal TNotifyEvent FOnParameterUpdate;
        internal bool FMultiChannel;
        /// <summary>
        /// Created in the constructor by CreateInputs. It stays null when the parameterless
        /// constructor is used, which is why SetInputs and InvalidateInputs test Inputs for null.
        /// </summary>
        internal TAnalysisConnectorsCollection FInputs;
        internal bool FAssignInputs;
        internal bool FUsesInputs;
        internal TNotifyEvent FOnNotifyUpdate;
        internal bool FContinuous;
        internal TNotifyEvent FOnDisplayUpdate;
        internal bool FSuspendNotifyUpdate;
        internal TNotifyEvent FOnGetInput;
        /// <summary>
        /// Set by Update from the InternalUpdate result, and by InternalPull when no update runs.
        /// InternalPull returns it, and downstream nodes read it through PipeState.
        /// </summary>
        internal TPipeState FPipeState;
        internal int FItemNumber;
        protected DesignerInvoker FDesignerInvoker;
        protected bool FPipeDirty;
        protected bool FActive;

        /// <summary>
        /// aStates must hold at least Inputs.Count entries. An upstream node is pulled only when
        /// its connector is not dirty. A dirty connector already has unused data, so its current
        /// PipeState is read without pulling again. An empty slot counts as pipeOK.
        /// </summary>
        internal void InternalPullInputs(ref TPipeState[] aStates)
        {
            int h = 0;
            checked
            {
                int endM = Inputs.Count - 1;
                TAnalysis temp;
                for (int i = h; (i <= endM); i++)
                {
                    temp = Inputs[i].Input;
                    if (temp != null)
                    {
                        if (!Inputs[i].Dirty)
                            temp.InternalPull();
                        aStates[i] = temp.PipeState;
                    }
                    else
                        aStates[i] = TPipeState.pipeOK;
                }
            }
        }

        /// <summary>
        /// Priority order: any pipeEnd wins, then any pipeStream. pipeBuffer is returned only when
        /// every input is pipeBuffer, otherwise pipeOK. Examples: [Stream, End] gives End, [OK,
        /// Stream] gives Stream, [Buffer, Buffer] gives Buffer, [Buffer, OK] gives OK.
        /// </summary>
        internal TPipeState ResolveInputStates([In] params TPipeState[] aStates)
        {
            int h = 0;
            checked
            {
                int endM = Inputs.Count - 1;
                for (int i = h; (i <= endM); i++)
                {
                    if (aStates[i] == TPipeState.pipeEnd)
                        return TPipeState.pipeEnd;
                }
                int temp2 = 0;
                int endM2 = Inputs.Count - 1;
                for (int i = temp2; (i <= endM2); i++)
                {
                    if (aStates[i] == TPipeState.pipeStream)
                        return TPipeState.pipeStream;
                }
                // i2 counts the pipeBuffer states. The loop returns early on the first state that
                // is not pipeBuffer, so reaching the count test means every input was pipeBuffer.
                int i2 = 0;
                int temp3 = 0;
                int endM3 = Inputs.Count - 1;
                for (int i = temp3; (i <= endM3); i++)
                {
                    if (aStates[i] != TPipeState.pipeBuffer)
                        return TPipeState.pipeOK;
                    else
                        i2++;
                }
                if (i2 == Inputs.Count)
                    return TPipeState.pipeBuffer;
                return TPipeState.pipeOK;
            }
        }

        internal void SetPipeDirty([In] bool Value)
        {
            FPipeDirty = Value;
        }

        internal void SetMultiChannel([In] bool Value)
        {
            if (Value != FMultiChannel)
            {
                FMultiChannel = Value;
            }
        }

        internal void SetOnAfterUpdate([In] TNotifyEvent Value)
        {
            FOnAfterUpdate = Value;
        }

        internal void SetUsesInputs([In] bool Value)
        {
            FUsesInputs = Value;
        }

        internal void SetOnBeforeUpdate([In] TNotifyEvent Value)
        {
            FOnBeforeUpdate = Value;
        }

        internal void SetOnParameterUpdate([In] TNotifyEvent Value)
        {
            FOnParameterUpdate = Value;
        }

        internal void SetOnNotifyUpdate([In] TNotifyEvent Value)
        {
            FOnNotifyUpdate = Value;
        }

        internal void SetContinuous([In] bool Value)
        {
            FContinuous = Value;
        }

        internal void SetOnDisplayUpdate([In] TNotifyEvent Value)
        {
            FOnDisplayUpdate = Value;
        }

        internal void SetSuspendNotifyUpdate([In] bool Value)
        {
            FSuspendNotifyUpdate = Value;
        }

        internal void SetOnGetInput([In] TNotifyEvent Value)
        {
            FOnGetInput = Value;
        }

        internal void SetPipeState([In] TPipeState Value)
        {
            FPipeState = Value;
        }

        internal void SetItemNumber([In] int Value)
        {
            FItemNumber = Value;
        }

        /// <summary>
        /// Walks the components in Reference and sets Dirty on each connector whose Input is this
        /// node. This tells downstream nodes that new output is waiting, so their
        /// InternalPullInputs will not pull this node again before they use it.
        /// </summary>
        protected void NotifyDirty()
        {
            int h = 0;
            checked
            {
                int endM = Reference.Count() - 1;
                for (int i = h; (i <= endM); i++)
                {
                    if (Reference.get_Items(i).Component is TSignalConnectItem)
                    {
                        TSignalConnectItem temp = Reference.get_Items(i).Component as TSignalConnectItem;
                        if (object.ReferenceEquals(temp.Input, this))
                            temp.Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as NotifyDirty, but clears Dirty on the downstream connectors that point at
        /// this node.
        /// </summary>
        protected void NotifyResetDirty()
        {
            int h = 0;
            checked
            {
                int endM = Reference.Count() - 1;
                for (int i = h; (i <= endM); i++)
                {
                    if (Reference.get_Items(i).Component is TSignalConnectItem)
                    {
                        TSignalConnectItem temp = Reference.get_Items(i).Component as TSignalConnectItem;
                        if (object.ReferenceEquals(temp.Input, this))
                            temp.Dirty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the given collection's contents into the existing Inputs collection rather than
        /// replacing it.
        /// </summary>
        protected void SetInputs([In] TAnalysisConnectorsCollection Value)
        {
            if (Inputs != null)
                Inputs.Assign(Value);
        }

        /// <summary>
        /// A null value, or the node already connected, leaves Inputs unchanged, so this setter
        /// cannot disconnect the first input. If there is no connector yet, one is added first, and
        /// the value always goes into slot 0.
        /// </summary>
        protected virtual void SetInput([In] TAnalysis Value)
        {
            if (!object.ReferenceEquals(Input, Value) && Value != null)
            {
                if (Inputs.Count < 1)
                    Inputs.Add();
                Inputs[0].Input = Value;
            }
        }

        /// <summary>
        /// Returns the first connector's input, or null when there are no connectors.
        /// </summary>
        protected virtual TAnalysis GetInput()
        {
            TAnalysis result;
            if (Inputs.Count > 0)
                result = Inputs[0].Input;
            else
                result = null;
            return result;
        }

        protected virtual TAnalysisConnectorsCollection GetInputs()
        {
            TAnalysisConnectorsCollection result = FInputs;
            return result;
        }

        protected virtual void SetActive([In] bool Value)
        {
            FActive = Value;
        }

        protected virtual bool InputsStored()
        {
            // Inputs are stored unless BlockAssign is set. stored_Inputs and stored_Input both use
            // this test.
            bool result = !BlockAssign;
            return result;
        }

        /// <summary>
        /// Clears Dirty on this node's own input connectors, marking their pending data as used.
        /// </summary>
        protected void InvalidateInputs()
        {
            if (Inputs != null)
            {
                int h = 0;
                checked
                {
                    int endM = Inputs.Count - 1;
                    for (int i = h; (i <= endM); i++)
                        Inputs[i].Dirty = false;
                }
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply another connector collection. It is called from
        /// the constructor before the subclass constructor body runs.
        /// </summary>
        protected virtual TAnalysisConnectorsCollection CreateInputs()
        {
            TAnalysisConnectorsCollection result = new TSignalCollection(this);
            return result;
        }
        protected bool PipeDirty { get { bool result = FPipeDirty; return result; } [param: In] set { SetPipeDirty(value); } }
        protected TAnalysisConnectorsCollection Inputs { get { TAnalysisConnectorsCollection result = GetInputs(); return result; } [param: In] set { SetInputs(value); } }
        protected bool stored_Inputs() { bool result = InputsStored(); return result; }
        protected bool MultiChannel { get { bool result = FMultiChannel; return result; } [param: In] set { SetMultiChannel(value); } }

        protected virtual TPipeState InternalUpdate()
        {
            TPipeState result = TPipeState.pipeOK;
            return result;
        }

        protected virtual void InternalParamUpdate(object Sender)
        {
        }

        protected virtual void BeforeInternalUpdate()
        {
        }

        /// <summary>
        /// After the base reset, any input data still flagged as pending is dropped.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            InvalidateInputs();
        }

        public virtual void DetectChannelCount()
        {
        }

        /// <summary>
        /// Starts true and turns false as soon as one connected input is not dirty. Connectors with
        /// a null Input are ignored, so a node with no connected inputs reports true. Example:
        /// dirty flags [true, false] with both connected gives false.
        /// </summary>
        public bool InputsDirty()
        {
            int i;
            bool result = true;
            int h = 0;
            checked
            {
                int endM = Inputs.Count - 1;
                for (i = h; (i <= endM); i++)
                {
                    if (Inputs[i].Input != null && !Inputs[i].Dirty)
                        result = false;
                }
                return result;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ItemNumber { get { int result = FItemNumber; return result; } [param: In] set { SetItemNumber(value); } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TPipeState PipeState { get { TPipeState result = FPipeState; return result; } [param: In] set { SetPipeState(value); } }
        [Category("Behavior")]
        [Browsable(false)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Set this property to True, to prevent calling OnNotifyUpdate from the Update Method.")]
        public bool SuspendNotifyUpdate { get { bool result = FSuspendNotifyUpdate; return result; } [param: In] set { SetSuspendNotifyUpdate(value); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UsesInputs { get { bool result = FUsesInputs; return result; } [param: In] set { SetUsesInputs(value); } }
        
        /// <summary>
        /// Calls CustomEvent(this) on each TMtxCollectionItem found in Reference. Update and
        /// PullUntilEnd use this to tell dependent items that new output exists.
        /// </summary>
        public virtual void UpdateNotify()
        {
            int h = 0;
            checked
            {
                int endM = Reference.Count() - 1;
                for (int i = h; (i <= endM); i++)
                {
                    if (Reference.get_Items(i).Component is TMtxCollectionItem)
                    {
                        TMtxCollectionItem temp = Reference.get_Items(i).Component as TMtxCollectionItem;
                        temp.CustomEvent(this);
                    }
                }
            }
        }

        /// <summary>
        /// Marks downstream connectors dirty while clearing this node's own input flags.
        /// </summary>
        public void Invalidate()
        {
            NotifyDirty();
            InvalidateInputs();
        }

        public virtual TPipeState InternalPull()
        {
            TPipeState result;
            // An inactive node does no work and stops the pull here, returning pipeOK.
            if (!Active)
            {
                result = TPipeState.pipeOK;
                return result;
            }
            if (Continuous)
            {
                if (Inputs.Count > 0)
                {
                    // aStates is sized to one entry per connector before the inputs are pulled.
                    TPipeState[] aStates = default;
                    Array.Resize(ref aStates, Inputs.Count);
                    InternalPullInputs(ref aStates);
                    TPipeState result2 = ResolveInputStates(aStates);
                    // Update runs only when InputsDirty is true. Otherwise the node keeps the
                    // combined input state without recomputing.
                    if (InputsDirty())
                    {
                        switch (result2)
                        {
                            case TPipeState.pipeOK:
                                {
                                    Update();
                                    break;
                                }
                            // Buffered input: update once. Then, while this node reports
                            // pipeStream and the inputs stay pipeBuffer, pull the inputs again and
                            // update again. If the node ends at pipeOK, the combined input state
                            // (buffer, end or stream) is carried into PipeState.
                            case TPipeState.pipeBuffer:
                                {
                                    Update();
                                    while (PipeState == TPipeState.pipeStream && result2 == TPipeState.pipeBuffer)
                                    {
                                        InternalPullInputs(ref aStates);
                                        result2 = ResolveInputStates(aStates);
                                        Update();
                                    }
                                    if (PipeState == TPipeState.pipeOK && result2 == TPipeState.pipeBuffer)
                                        PipeState = TPipeState.pipeBuffer;
                                    if (PipeState == TPipeState.pipeOK && result2 == TPipeState.pipeEnd)
                                        PipeState = TPipeState.pipeEnd;
                                    if (PipeState == TPipeState.pipeOK && result2 == TPipeState.pipeStream)
                                        PipeState = TPipeState.pipeStream;
                                    break;
                                }
                            // For streaming or ended inputs, only the state is passed on and
                            // Update is not called.
                            case TPipeState.pipeStream:
                                {
                                    PipeState = TPipeState.pipeStream;
                                    break;
                                }
                            case TPipeState.pipeEnd:
                                {
                                    PipeState = TPipeState.pipeEnd;
                                    break;
                                }
                        }
                    }
                    else
                        PipeState = result2;
                }
                else
                    Update();
            }
            else
                Update();
            result = PipeState;
            return result;
        }

        public virtual TPipeState Update()
        {
            checked
            {
                int i;
                TPipeState result;
                try
                {
                    if (UsesInputs)
                    {
                        // Checks run only when UsesInputs is set. In single-channel mode only the
                        // first input is needed. In multi-channel mode every connector needs an
                        // input. An assigned OnGetInput handler satisfies both checks.
                        if (!MultiChannel)
                        {
                            if (Input == null && get_OnGetInput() == null)
                            {
                                throw new Exception("Input = nil!");
                            }
                        }
                        else
                        {
                            int h1 = 0;
                            int endM = Inputs.Count - 1;
                            for (i = h1; (i <= endM); i++)
                            {
                                if (Inputs[i].Input == null && get_OnGetInput() == null)
                                {
                                    throw new Exception("Inputs[" + Math387.IntToStr(i) + "] = nil!");
                                }
                            }
                        }
                    }
                    // Order of steps: OnGetInput, OnBeforeUpdate, BeforeInternalUpdate,
                    // InternalUpdate, then OnAfterUpdate with PipeState already set.
                    if (get_OnGetInput() != null)
                        get_OnGetInput().Invoke(this);
                    if (get_OnBeforeUpdate() != null)
                        get_OnBeforeUpdate().Invoke(this);
                    BeforeInternalUpdate();
                    result = InternalUpdate();
                    PipeState = result;
                    if (FOnAfterUpdate != null)
                        get_OnAfterUpdate().Invoke(this);
                    // Downstream connectors are flagged only for pipeOK or pipeBuffer. Stream and
                    // end states leave them unflagged, so downstream nodes pull again.
                    if (PipeState == TPipeState.pipeOK || PipeState == TPipeState.pipeBuffer)
                        NotifyDirty();
                    // Clears this node's input flags after they have been used, so the next
                    // InternalPull pulls the inputs again.
                    InvalidateInputs();
                    // OnDisplayUpdate fires only while EditorActive is true.
                    if (FOnDisplayUpdate != null && EditorActive)
                        get_OnDisplayUpdate().Invoke(this);
                    // While SuspendNotifyUpdate is set, neither OnNotifyUpdate nor UpdateNotify
                    // runs. PullUntilEnd uses this to notify only once at the end.
                    if (!SuspendNotifyUpdate)
                    {
                        if (PipeState == TPipeState.pipeBuffer || PipeState == TPipeState.pipeOK)
                        {
                            if (FOnNotifyUpdate != null)
                                get_OnNotifyUpdate().Invoke(this);
                            UpdateNotify();
                        }
                    }
                }
                catch (Exception E)
                {
                    // The new exception carries this node's Name in front of the message. Only the
                    // message text of the original exception is kept.
                    throw new Exception(Name + ": " + E.Message);
                }
                return result;
            }
        }

        public virtual TPipeState Pull()
        {
            TPipeState result = InternalPull();
            return result;
        }

        public void ParamUpdate(object Sender)
        {
            // Sender is not passed on. InternalParamUpdate and OnParameterUpdate both receive this
            // node.
            InternalParamUpdate(this);
            if (FOnParameterUpdate != null)
                get_OnParameterUpdate().Invoke(this);
        }

        /// <summary>
        /// Loops until Pull returns pipeEnd. With Active false, Pull returns pipeOK every time, so
        /// a chain that never reports pipeEnd keeps this loop running.
        /// </summary>
        public virtual void PullUntilEnd()
        {
            bool temp = SuspendNotifyUpdate;
            SuspendNotifyUpdate = true;
            TPipeState temp2;
            try
            {
                do
                {
                    temp2 = Pull();
                }

                while (temp2 != TPipeState.pipeEnd);
            }
            finally
            {
                // The caller's SuspendNotifyUpdate value is restored even when Pull throws.
                // UpdateNotify then runs once, and only if notifications were not suspended
                // before. OnNotifyUpdate is not fired here.
                SuspendNotifyUpdate = temp;
            }
            if (!SuspendNotifyUpdate)
                UpdateNotify();
        }

        public override void Assign(MarshalByRefObject Source)
        {
            // Copying between nodes is refused when their MultiChannel settings differ. A null
            // source or a source of another type goes straight to the base Assign.
            if (Source != null && Source is TAnalysis && MultiChannel != (Source as TAnalysis).MultiChannel)
                throw new Exception("MultiChannel <> TAnalysis(Source).MultiChannel!");
            base.Assign(Source);
        }

        public TAnalysis(Component AOwner) : base(AOwner)
        {

            // Defaults: active, continuous, single-channel, and no input check in Update.
            FActive = true;
            FUsesInputs = false;
            FAssignInputs = false;
            FMultiChannel = false;
            FInputs = CreateInputs();
            FContinuous = true;
            FDesignerInvoker = new DesignerInvoker(this);
        }

        public TAnalysis()
        {
        }

        public override void Destroy()
        {
            // Disposed_ guards against a second Destroy. The connector collection is freed and
            // cleared before the base teardown.
            if (!Disposed_)
            {
                Input = null;

                if (FInputs != null)
                {
                    FInputs.Free();
                    FInputs = null;
                }
                base.Destroy();
                Disposed_ = true;
            }
        }

        [DisplayName("Input")]
        [TypeConverter(typeof(TAnalysisInputConverter))]
        [Category("SignalChain")]
        [Browsable(true)]
        public TAnalysis Input { get { TAnalysis result = GetInput(); return result; } [param: In] set { SetInput(value); } }

        public bool stored_Input() { bool result = InputsStored(); return result; }

        [Category("Streaming")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Set active to false to suppress the propagation of the Pull request.")]
        public bool Active { get { bool result = FActive; return result; } [param: In] set { SetActive(value); } }
        [Description("If True, the component will pass on the udpate request to the connected component.")]
        [Category("Streaming")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool Continuous { get { bool result = FContinuous; return result; } [param: In] set { SetContinuous(value); } }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnAfterUpdate() { TNotifyEvent result = FOnAfterUpdate; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnAfterUpdate([In] TNotifyEvent Value) { SetOnAfterUpdate(Value); }
        [Category("Streaming")]
        [Description("The event is triggered after the call to the Update method.")]
        public event TNotifyEvent OnAfterUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnAfterUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnAfterUpdate(null); } }
        [MethodImpl(MethodImplOptions.Synchronized)]

        public TNotifyEvent get_OnBeforeUpdate() { TNotifyEvent result = FOnBeforeUpdate; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnBeforeUpdate([In] TNotifyEvent Value) { SetOnBeforeUpdate(Value); }
        [Category("Streaming")]
        [Description("The event is triggered before the call to the Update method.")]
        public event TNotifyEvent OnBeforeUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnBeforeUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnBeforeUpdate(null); } }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnParameterUpdate() { TNotifyEvent result = FOnParameterUpdate; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnParameterUpdate([In] TNotifyEvent Value) { SetOnParameterUpdate(Value); }
        [Category("Property Changed")]
        [Description("The event is triggered when ParamUpdate method is called.")]
        public event TNotifyEvent OnParameterUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnParameterUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnParameterUpdate(null); } }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDisplayUpdate() { TNotifyEvent result = FOnDisplayUpdate; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDisplayUpdate([In] TNotifyEvent Value) { SetOnDisplayUpdate(Value); }
        [Category("Default")]
        [Description("Use this event to update any associated charts or graphs or result tables.")]
        public event TNotifyEvent OnDisplayUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnDisplayUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnDisplayUpdate(null); } }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnGetInput() { TNotifyEvent result = FOnGetInput; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetInput([In] TNotifyEvent Value) { SetOnGetInput(Value); }
        
        
        [Category("Streaming")]
        [Description("If the Input property is not assigned, the component will call OnGetInput.")]
        public event TNotifyEvent OnGetInput { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnGetInput(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnGetInput(null); } }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnNotifyUpdate() { TNotifyEvent result = FOnNotifyUpdate; return result; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnNotifyUpdate([In] TNotifyEvent Value) { SetOnNotifyUpdate(Value); }
        
        

        public event TNotifyEvent OnNotifyUpdate { [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnNotifyUpdate(value); } [MethodImpl(MethodImplOptions.Synchronized)] remove { set_OnNotifyUpdate(null); } }

        static TAnalysis()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
        }
    }
}
