/*
 * Wraps three statistics routines from Units.Regress as components: one- or two-way analysis of
 * variance over a matrix, nonlinear regression over X and Y vectors, and multiple linear
 * regression over a matrix and a vector. Each component keeps its inputs and settings in fields
 * behind property setters. Most scalar setters mark the component dirty and, when AutoUpdate is on
 * and the component is not loading, call Recalc at once. Recalc passes the stored state to the
 * matching Units.Regress routine, keeps the outputs in fields exposed by read-only properties, and
 * clears the dirty flag in a finally block. Vector and matrix inputs go into instances that each
 * component creates in its constructor and frees in Destroy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

//uses
using Zalveria;
using Zalveria.Math;
using Borland.Delphi.Units;
using Borland.Delphi;
using Zalveria.Stats.Single;
using Zalveria.Math.Single;

namespace Zalveria.Stats.Single
{
public partial class TMtxAnova : TMtxComponent
{
    /// <summary>
    /// Setters raise this when a setting differs from the stored one, and every Recalc clears it,
    /// even when the calculation throws.
    /// </summary>
    internal bool FDirty;
    internal bool FIsAnova1;
    internal bool FAutoUpdate;
    /// <summary>
    /// Passed to ANOVA2 only; SetReplications keeps it at 1 or more.
    /// </summary>
    internal int FReplications;
    /// <summary>
    /// Recalc does not read this, so changing it never starts a recalculation.
    /// </summary>
    internal string FFmtString;
    /// <summary>
    /// Created in the constructor and freed in Destroy; SetData fills it through Assign instead of
    /// replacing the reference.
    /// </summary>
    internal TMtx FData;
    internal float FAlpha;
    /// <summary>
    /// Filled by ANOVA1 and exposed as P; two-way runs leave it unchanged.
    /// </summary>
    internal float FP;
    /// <summary>
    /// Only the result for the mode last calculated is refreshed; the other keeps whatever an
    /// earlier run left there.
    /// </summary>
    internal TANOVA1Result A1Res;
    internal TANOVA2Result A2Res;
    /// <summary>
    /// Filled by ANOVA2 through out parameters; no property here exposes them.
    /// </summary>
    internal float pRows;
    internal float pCols;
    internal float pInt;
    /// <summary>
    /// The flag is ORed with the comparison, so while already dirty the setter stores and
    /// recalculates even an equal value. Example: Alpha 0.05 set to 0.01 marks dirty, stores 0.01
    /// and, with AutoUpdate on, reruns the test at the new level.
    /// </summary>
    internal void SetAlpha([In] float Value)
    {
        FDirty =  FDirty || !(Value == FAlpha);
        if (FDirty)
        {
            FAlpha = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    /// <summary>
    /// Turning AutoUpdate on runs Recalc immediately whether or not anything is dirty, unless the
    /// component is loading, so results catch up with settings changed while it was off; turning it
    /// off does nothing else.
    /// </summary>
    internal void SetAutoUpdate([In] bool Value)
    {
        FAutoUpdate = Value;
        if (FAutoUpdate && !IsLoading())
        {
            Recalc();
        }
    }

    /// <summary>
    /// The flag is replaced, not ORed, by a reference comparison: passing the component's own Data
    /// matrix gives false and clears any pending dirty state, while any other matrix counts as a
    /// change even with equal contents. A null value can set the flag but copies nothing and skips
    /// Recalc.
    /// </summary>
    internal void SetData([In] TMtx Value)
    {
        FDirty =  !object.Equals(FData, Value);
        if (!(Value == null) && FDirty)
        {
            FData.Assign(Value);
            if (FAutoUpdate && !IsLoading())
            {
                Recalc();
            }
        }
    }

    internal void SetDirty([In] bool Value)
    {
        FDirty = Value;
    }

    /// <summary>
    /// The flag is replaced rather than ORed, so setting an unchanged format clears a pending dirty
    /// state; no recalculation follows in either case.
    /// </summary>
    internal void SetFmtString([In] string Value)
    {
        FDirty =  !String.Equals(FFmtString, Value);
        if (FDirty)
        {
            FFmtString = Value;
        }
    }

    /// <summary>
    /// The mode is stored unconditionally; only the recalculation depends on whether it changed.
    /// </summary>
    internal void SetIsAnova1([In] bool Value)
    {
        FDirty =  FDirty || !(FIsAnova1 == Value);
        FIsAnova1 = Value;
        if (FDirty && FAutoUpdate && !IsLoading())
        {
            Recalc();
        }
    }

    /// <summary>
    /// Values below 2 are stored as 1. Dirty is judged against the requested value before clamping:
    /// with 1 stored, asking for 0 marks dirty and can recalculate though the stored value stays 1.
    /// </summary>
    internal void SetReplications([In] int Value)
    {
        FDirty =  FDirty || !(Value == FReplications);
        if (Value > 1)
        {
            FReplications = Value;
        }
        else
        {
            FReplications = 1;
        }
        if (FDirty && FAutoUpdate && !IsLoading())
        {
            Recalc();
        }
    }

    /// <summary>
    /// Holds the last one-way run; check Dirty to see whether settings changed since then.
    /// </summary>
    [Browsable(false)]
    public TANOVA1Result Anova1Res
    {
        get
        {
            TANOVA1Result result = A1Res;
            return result;
        }
    }

    [Browsable(false)]
    public TANOVA2Result Anova2Res
    {
        get
        {
            TANOVA2Result result = A2Res;
            return result;
        }
    }

    [Browsable(false)]
    public float P
    {
        get
        {
            float result = FP;
            return result;
        }
    }

    [Browsable(false)]
    public bool Dirty
    {
        get
        {
            bool result = FDirty;
            return result;
        }
        set
        {
            SetDirty(value);
        }
    }

    /// <summary>
    /// Runs only on a non-empty matrix: with 0 rows or 0 columns the product is 0 and earlier
    /// results stay. IsAnova1 picks ANOVA1, which fills A1Res and FP, or ANOVA2, which also takes
    /// Replications and fills A2Res and the three probabilities; both get Alpha.
    /// </summary>
    public void Recalc()
    {
        try
        {
            if (FData.Rows * FData.Cols > 0)
            {
                if (FIsAnova1)
                {
                    A1Res = Units.Regress.ANOVA1(FData,out FP, FAlpha);
                }
                else
                {
                    A2Res = Units.Regress.ANOVA2(FData,out pRows,out pCols,out pInt, FReplications, FAlpha);
                }
            }
        }
        finally
        {
            // Cleared even when the call throws, so after a failed run a setter given an equal
            // value computes false and does not retry.
            FDirty = false;
        }
    }

    /// <summary>
    /// Starts as one-way, alpha 0.05, one replication, empty data, clean and without automatic
    /// recalculation, so nothing runs until Recalc is called or AutoUpdate is turned on.
    /// </summary>
    public TMtxAnova(System.ComponentModel.Component AOwner) : base(AOwner)
    {
        FAutoUpdate = false;
        FAlpha = 0.05f;
        FIsAnova1 = true;
        FReplications = 1;
        FFmtString = "0.0000";
        FData = new TMtx();
        FDirty = false;
    }

    /// <summary>
    /// Chains through the parameterless constructor to the owner constructor with a null owner,
    /// then registers with the container.
    /// </summary>
    public TMtxAnova(System.ComponentModel.IContainer aContainer) : this()
    {
        aContainer.Add(this);
    }

    public TMtxAnova() : this((System.ComponentModel.Component)null)
    {
        this.Site = null;
    }

    /// <summary>
    /// The Disposed_ guard makes a second call do nothing; the owned matrix is freed before the
    /// base teardown.
    /// </summary>
    public override void Destroy()
    {
        if (!Disposed_)
        {
            FData.Destroy();
            base.Destroy();
            Disposed_ = true;
        }
    }

    [Browsable(true)]
    [Description("If true, any changes to component properties will trigger the Recalc method.")]
    [DefaultValue(false)]
    public bool AutoUpdate
    {
        get
        {
            bool result = FAutoUpdate;
            return result;
        }
        set
        {
            SetAutoUpdate(value);
        }
    }

    public TMtx Data
    {
        get
        {
            TMtx result = FData;
            return result;
        }
        set
        {
            SetData(value);
        }
    }

    /// <summary>
    /// Answers with AllowStreaming for the Data property.
    /// </summary>
    public bool stored_Data()
    {
        bool result = AllowStreaming();
        return result;
    }

    [Description("One or two-way ANOVA.")]
    [Category("Data")]
    [DefaultValue((short)(-1))]
    [Browsable(true)]
    public bool IsAnova1
    {
        get
        {
            bool result = FIsAnova1;
            return result;
        }
        set
        {
            SetIsAnova1(value);
        }
    }

    [Description("Number of observations per matrix cell.")]
    [DefaultValue(1)]
    [Browsable(true)]
    [Category("Data")]
    public int Replications
    {
        get
        {
            int result = FReplications;
            return result;
        }
        set
        {
            SetReplications(value);
        }
    }

    [Category("Report")]
    [Browsable(true)]
    [Description("Desired significance probability.")]
    public float Alpha
    {
        get
        {
            float result = FAlpha;
            return result;
        }
        set
        {
            SetAlpha(value);
        }
    }

    [Category("Report")]
    [Browsable(true)]
    [Description("Numeric format for ANOVA table cells.")]
    public string FmtString
    {
        get
        {
            string result = FFmtString;
            return result;
        }
        set
        {
            SetFmtString(value);
        }
    }

}

}

namespace Zalveria.Stats.Single
{
public partial class 
TMtxNonLinReg : TMtxComponent
{
    /// <summary>
    /// Handed to NLinRegress on every run; the setter stores the reference without marking dirty.
    /// </summary>
    internal TStrings FVerbose;
    internal TOptMethod FOptMethod;
    /// <summary>
    /// X, Y, Weights, B and YCalc are created in the constructor and freed in Destroy; the setters
    /// fill them through Assign.
    /// </summary>
    internal TVec FX;
    internal TVec FY;
    internal TVec FWeights;
    internal int FMaxIteration;
    internal TVec FB;
    internal float FGradTolerance;
    internal bool FDirty;
    internal bool FAutoUpdate;
    internal bool FUseWeights;
    /// <summary>
    /// The constructor leaves this null and Recalc passes it to NLinRegress as it is.
    /// </summary>
    internal TDeriveProc FDeriveProcedure;
    /// <summary>
    /// While this is null, Recalc computes nothing and only clears the dirty flag.
    /// </summary>
    internal TRegressFun FRegressFunction;
    /// <summary>
    /// Passed to NLinRegress on each run and exposed through YCalc.
    /// </summary>
    internal TVec FYCalc;
    internal TOptStopReason FStopReason;
    internal bool FSoftSearch;
    internal float FTolerance;
    /// <summary>
    /// Return value of the last NLinRegress call; keeps its previous value when no regression
    /// function is set or the call throws.
    /// </summary>
    public int Iterations;
    /// <summary>
    /// Unlike the other setters, the Verbose, DeriveProcedure and RegressFunction setters neither
    /// mark dirty nor recalculate, so assigning them with AutoUpdate on does not start a run.
    /// </summary>
    internal void SetVerbose([In] TStrings Value)
    {
        FVerbose = Value;
    }

    internal void SetOptMethod([In] TOptMethod Value)
    {
        FDirty =  FDirty || !(FOptMethod == Value);
        if (FDirty)
        {
            FOptMethod = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    internal void SetMaxIteration([In] int Value)
    {
        FDirty =  FDirty || !(FMaxIteration == Value);
        if (FDirty)
        {
            FMaxIteration = Value;
            if (FAutoUpdate && !IsLoading())
            {
                Recalc();
            }
        }
    }

    internal void SetGradTolerance([In] float Value)
    {
        FDirty =  FDirty || !(Value == FGradTolerance);
        if (FDirty)
        {
            FGradTolerance = Value;
            if (FAutoUpdate && !IsLoading())
            {
                Recalc();
            }
        }
    }

    internal void SetDirty([In] bool Value)
    {
        FDirty = Value;
    }

    internal void SetAutoUpdate([In] bool Value)
    {
        FAutoUpdate = Value;
        if (FAutoUpdate && !IsLoading())
        {
            Recalc();
        }
    }

    /// <summary>
    /// Dirty is replaced by a reference comparison, and the X, Y, Weights and B setters never call
    /// Recalc, even with AutoUpdate on. Example: after assigning a new X, setting MaxIteration to
    /// its current value still runs, because the flag stays set and is ORed.
    /// </summary>
    internal void SetX([In] TVec Value)
    {
        FDirty =  !object.Equals(FX, Value);
        if (FDirty && !(Value == null))
            FX.Assign(Value);
    }

    internal void SetY([In] TVec Value)
    {
        FDirty =  !object.Equals(FY, Value);
        if (FDirty && !(Value == null))
            FY.Assign(Value);
    }

    internal void SetWeights([In] TVec Value)
    {
        FDirty =  !object.Equals(FWeights, Value);
        if (FDirty && !(Value == null))
            FWeights.Assign(Value);
    }

    internal void SetB([In] TVec Value)
    {
        FDirty =  !object.Equals(FB, Value);
        if (FDirty && !(Value == null))
            FB.Assign(Value);
    }

    internal void SetUseWeights([In] bool Value)
    {
        FDirty =  FDirty || !(FUseWeights == Value);
        if (FDirty)
        {
            FUseWeights = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    internal void SetDeriveProcedure([In] TDeriveProc Value)
    {
        FDeriveProcedure = Value;
    }

    internal void SetRegressFunction([In] TRegressFun Value)
    {
        FRegressFunction = Value;
    }

    internal void SetSoftSearch([In] bool Value)
    {
        FDirty =  FDirty || !(FSoftSearch == Value);
        if (FDirty)
        {
            FSoftSearch = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    /// <summary>
    /// Goes through the Dirty property into SetDirty and replaces the flag instead of ORing it:
    /// setting an unchanged tolerance clears a pending dirty state and skips Recalc.
    /// </summary>
    internal void SetTolerance([In] float Value)
    {
        Dirty =  !(FTolerance == Value);
        if (FDirty)
        {
            FTolerance = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    [Browsable(false)]
    public TStrings Verbose
    {
        get
        {
            TStrings result = FVerbose;
            return result;
        }
        set
        {
            SetVerbose(value);
        }
    }

    /// <summary>
    /// Needs a regression function; without one nothing is computed. The two calls differ only in
    /// the weights argument: FWeights when UseWeights is on, otherwise null. The return value goes
    /// to Iterations, and the stop reason comes back through the out parameter.
    /// </summary>
    public void Recalc()
    {
        try
        {
            if (FRegressFunction != null)
            {
                if ( FUseWeights )
                    Iterations = Units.Regress.NLinRegress(FX, 
                            FY, 
                            FRegressFunction, 
                            FDeriveProcedure, 
                            FB, 
                            FOptMethod, 
                            out  FStopReason,  
                            FWeights, 
                            FYCalc, 
                            FSoftSearch, 
                            FMaxIteration, 
                            FTolerance, 
                            FGradTolerance, 
                            FVerbose 
                            ); 
            else
                Iterations = Units.Regress.NLinRegress(FX, 
                            FY, 
                            FRegressFunction, 
                            FDeriveProcedure, 
                            FB, 
                            FOptMethod, 
                            out  FStopReason,  
                            null, 
                            FYCalc, 
                            FSoftSearch, 
                            FMaxIteration, 
                            FTolerance, 
                            FGradTolerance, 
                            FVerbose 
                            ); 
            }
        }
        finally
        {
            // Cleared even if NLinRegress throws, in which case Iterations keeps the value from
            // the earlier run.
            FDirty = false;
        }
    }

    /// <summary>
    /// Defaults are BFGS, tolerance 1e-6, at most 500 iterations, soft search, no weights and no
    /// derivative procedure. The regression function is left unset, so Recalc computes nothing
    /// until one is assigned.
    /// </summary>
    public TMtxNonLinReg(System.ComponentModel.Component AOwner) : base(AOwner)
    {
        FAutoUpdate = false;
        FDirty = false;
        Iterations = 0;
        FStopReason = 0;
        FX = new TVec();
        FY = new TVec();
        FWeights = new TVec();
        FB = new TVec();
        FYCalc = new TVec();
        FOptMethod = TOptMethod.optBFGS;
        FTolerance = 0.000001f;
        FGradTolerance = 1.192093E-07f;
        FMaxIteration = 500;
        FUseWeights = false;
        FDeriveProcedure = null;
        FSoftSearch = true;
    }

    public TMtxNonLinReg(System.ComponentModel.IContainer aContainer) : this()
    {
        aContainer.Add(this);
    }

    public TMtxNonLinReg() : this((System.ComponentModel.Component)null)
    {
        this.Site = null;
    }

    /// <summary>
    /// The Disposed_ guard makes a repeated call do nothing; the five owned vectors are freed
    /// before the base teardown.
    /// </summary>
    public override void Destroy()
    {
        if (!Disposed_)
        {
            FX.Destroy();
            FY.Destroy();
            FWeights.Destroy();
            FB.Destroy();
            FYCalc.Destroy();
            base.Destroy();
            Disposed_ = true;
        }
    }

    /// <summary>
    /// Synchronized locks on the instance, so these accessors and the event accessors below
    /// serialize with each other but not with Recalc or the plain setters.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TRegressFun get_RegressFunction()
    {
        TRegressFun result = FRegressFunction;
        return result;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_RegressFunction([In] TRegressFun Value)
    {
        SetRegressFunction(Value);
    }

    /// <summary>
    /// Exposed as an event but holds one handler: add replaces whatever was stored, so a second
    /// subscription drops the first, and remove clears it only when given the handler currently
    /// stored.
    /// </summary>
    [Browsable(false)]
    public event TRegressFun RegressFunction
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            set_RegressFunction(value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            if (FRegressFunction == value)
                set_RegressFunction(null);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDeriveProc get_DeriveProcedure()
    {
        TDeriveProc result = FDeriveProcedure;
        return result;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_DeriveProcedure([In] TDeriveProc Value)
    {
        SetDeriveProcedure(Value);
    }

    /// <summary>
    /// Same single-handler behaviour as RegressFunction; removing a handler other than the stored
    /// one leaves it in place.
    /// </summary>
    [Browsable(false)]
    public event TDeriveProc DeriveProcedure
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            set_DeriveProcedure(value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            if (FDeriveProcedure == value)
                set_DeriveProcedure(null);
        }
    }

    [Browsable(false)]
    public TVec YCalc
    {
        get
        {
            TVec result = FYCalc;
            return result;
        }
    }

    /// <summary>
    /// Set through the out parameter of the last NLinRegress call; zero from the constructor before
    /// any run.
    /// </summary>
    [Browsable(false)]
    public TOptStopReason StopReason
    {
        get
        {
            TOptStopReason result = FStopReason;
            return result;
        }
    }

    [Browsable(false)]
    public bool Dirty
    {
        get
        {
            bool result = FDirty;
            return result;
        }
        set
        {
            SetDirty(value);
        }
    }

    [DefaultValue(false)]
    [Browsable(true)]
    [Description("If true, any changes to component properties will trigger the Recalc method.")]
    public bool AutoUpdate
    {
        get
        {
            bool result = FAutoUpdate;
            return result;
        }
        set
        {
            SetAutoUpdate(value);
        }
    }

    public TVec B
    {
        get
        {
            TVec result = FB;
            return result;
        }
        set
        {
            SetB(value);
        }
    }

    /// <summary>
    /// The stored_ methods for B, X, Y and Weights all answer with AllowStreaming, so the four
    /// vectors share one decision.
    /// </summary>
    public bool stored_B()
    {
        bool result = AllowStreaming();
        return result;
    }

    public TVec X
    {
        get
        {
            TVec result = FX;
            return result;
        }
        set
        {
            SetX(value);
        }
    }

    public bool stored_X()
    {
        bool result = AllowStreaming();
        return result;
    }

    public TVec Y
    {
        get
        {
            TVec result = FY;
            return result;
        }
        set
        {
            SetY(value);
        }
    }

    public bool stored_Y()
    {
        bool result = AllowStreaming();
        return result;
    }

    public TVec Weights
    {
        get
        {
            TVec result = FWeights;
            return result;
        }
        set
        {
            SetWeights(value);
        }
    }

    public bool stored_Weights()
    {
        bool result = AllowStreaming();
        return result;
    }

    [DefaultValue((short)1)]
    [Category("Settings")]
    [Description("Optimization method used.")]
    [Browsable(true)]
    public TOptMethod OptMethod
    {
        get
        {
            TOptMethod result = FOptMethod;
            return result;
        }
        set
        {
            SetOptMethod(value);
        }
    }

    [Description("Defines one of the conditions for terminating the regression coefficient calculation.")]
    [Category("Settings")]
    [DefaultValue(500)]
    [Browsable(true)]
    public int MaxIteration
    {
        get
        {
            int result = FMaxIteration;
            return result;
        }
        set
        {
            SetMaxIteration(value);
        }
    }

    [DefaultValue(0.00000001)]
    [Browsable(true)]
    [Description("Defines one of the conditions for terminating the regression coefficient calculation.")]
    [Category("Settings")]
    public float Tolerance
    {
        get
        {
            float result = FTolerance;
            return result;
        }
        set
        {
            SetTolerance(value);
        }
    }

    [Category("Settings")]
    [Description("Defines minimal allowed gradient C-Norm.")]
    [Browsable(true)]
    public float GradTolerance
    {
        get
        {
            float result = FGradTolerance;
            return result;
        }
        set
        {
            SetGradTolerance(value);
        }
    }

    [DefaultValue((short)0)]
    [Browsable(true)]
    [Category("Data")]
    [Description("Weighted non-linear regression.")]
    public bool UseWeights
    {
        get
        {
            bool result = FUseWeights;
            return result;
        }
        set
        {
            SetUseWeights(value);
        }
    }

    [DefaultValue(true)]
    [Category("Settings")]
    [Browsable(true)]
    [Description("Defines line search algorithm for Quasi-Newton and Conjugate methods.")]
    public bool SoftSearch
    {
        get
        {
            bool result = FSoftSearch;
            return result;
        }
        set
        {
            SetSoftSearch(value);
        }
    }

}

}

namespace Zalveria.Stats.Single
{
public partial class TMtxMulLinReg : TMtxComponent
{
    /// <summary>
    /// ValidSystem requires its length to equal the row count of A, and also the length of Weights
    /// when weights are used.
    /// </summary>
    internal TVec FY;
    internal TMtx FA;
    internal TVec FWeights;
    internal bool FConstant;
    internal bool FDirty;
    internal bool FAutoUpdate;
    internal bool FUseWeights;
    /// <summary>
    /// Created in the constructor, handed to CalculateRegResults on each run and disposed in
    /// Destroy.
    /// </summary>
    internal TRegStatsClass FRegressStatistics;
    /// <summary>
    /// Owned matrix handed to MulLinRegress and then to CalculateRegResults in the same run;
    /// nothing outside Recalc reads it.
    /// </summary>
    internal TMtx IV;
    /// <summary>
    /// Its B and YCalc members are the vectors passed to MulLinRegress, and CalculateRegResults is
    /// called on it afterwards.
    /// </summary>
    internal TRegResultClass FRegressResult;
    internal float FAlpha;
    internal TRegSolveMethod FSolveMethod;
    /// <summary>
    /// Constant, UseWeights, Alpha and SolveMethod share the ORed dirty pattern and recalculate on
    /// a change when AutoUpdate is on and the component is not loading.
    /// </summary>
    internal void SetConstant([In] bool Value)
    {
        FDirty =  FDirty || !(Value == FConstant);
        if (FDirty)
        {
            FConstant = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    internal void SetDirty([In] bool Value)
    {
        FDirty = Value;
    }

    internal void SetAutoUpdate([In] bool Value)
    {
        FAutoUpdate = Value;
        if (FAutoUpdate && !IsLoading())
        {
            Recalc();
        }
    }

    /// <summary>
    /// A, Y and Weights are compared by reference, replace the dirty flag and never trigger Recalc,
    /// as in the nonlinear component.
    /// </summary>
    internal void SetA([In] TMtx Value)
    {
        FDirty =  !object.Equals(FA, Value);
        if (FDirty && !(Value == null))
            FA.Assign(Value);
    }

    internal void SetY([In] TVec Value)
    {
        FDirty =  !object.Equals(FY, Value);
        if (FDirty && !(Value == null))
            FY.Assign(Value);
    }

    internal void SetWeights([In] TVec Value)
    {
        FDirty =  !object.Equals(FWeights, Value);
        if (FDirty && !(Value == null))
            FWeights.Assign(Value);
    }

    internal void SetUseWeights([In] bool Value)
    {
        FDirty =  FDirty || !(Value == FUseWeights);
        if (FDirty)
        {
            FUseWeights = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    internal void SetAlpha([In] float Value)
    {
        FDirty =  FDirty || !(FAlpha == Value);
        if (FDirty)
        {
            FAlpha = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    internal void SetSolveMethod([In] TRegSolveMethod Value)
    {
        FDirty =  FDirty || !(FSolveMethod == Value);
        if (FDirty)
        {
            FSolveMethod = Value;
            if (FAutoUpdate && !IsLoading())
                Recalc();
        }
    }

    /// <summary>
    /// Returns the editor class name as text; nothing else here uses it.
    /// </summary>
    public override string EditorClass()
    {
        string result = "TMulLinRegressEditor";
        return result;
    }

    /// <summary>
    /// Weights reach both the solve and the statistics only when UseWeights is on; otherwise the
    /// unweighted MulLinRegress overload runs and CalculateRegResults gets null. In each branch the
    /// solve runs first, then the statistics receive the same Y, IV and Constant, plus Alpha for
    /// the tests.
    /// </summary>
    public virtual void Recalc()
    {
        try
        {
            if (FUseWeights)
            {
                Units.Regress.MulLinRegress(FY,  FA,  FRegressResult.B, 
                FWeights,  FConstant,  FRegressResult.YCalc,  IV,  FSolveMethod);
                FRegressResult.CalculateRegResults(FY, IV, FRegressStatistics, 
                    FConstant, FWeights, FAlpha);
            }
            else
            {
                Units.Regress.MulLinRegress(FY, FA, FRegressResult.B, 
                FConstant, FRegressResult.YCalc, IV, FSolveMethod);
                FRegressResult.CalculateRegResults(FY, IV, FRegressStatistics, 
                    FConstant,null, FAlpha);
            }
        }
        finally
        {
            // Cleared even if the solve or the statistics call throws.
            FDirty = false;
        }
    }

    /// <summary>
    /// Example: A with 10 rows and 3 columns and Y of length 10 gives true; with UseWeights on,
    /// Weights of length 9 makes it false. An empty A fails first. Object.Equals boxes both ints
    /// and compares their values.
    /// </summary>
    public bool ValidSystem()
    {
        bool result = FA.Length > 0 && Object.Equals(FA.Rows , FY.Length);
        if (FUseWeights)
        {
            result = result && ( FWeights.Length == FY.Length );
        }
        return result;
    }

    [Browsable(false)]
    public TRegStatsClass RegressStatistics
    {
        get
        {
            TRegStatsClass result = FRegressStatistics;
            return result;
        }
    }

    [Browsable(false)]
    public bool Dirty
    {
        get
        {
            bool result = FDirty;
            return result;
        }
        set
        {
            SetDirty(value);
        }
    }

    [Browsable(false)]
    public TRegResultClass RegressResult
    {
        get
        {
            TRegResultClass result = FRegressResult;
            return result;
        }
    }

    /// <summary>
    /// Defaults are intercept on, no weights and alpha 0.05; SolveMethod keeps the enum's zero
    /// value because the constructor does not set it.
    /// </summary>
    public TMtxMulLinReg(System.ComponentModel.Component AOwner) : base(AOwner)
    {
        FAutoUpdate = false;
        FAlpha = 0.05f;
        FY = new TVec();
        FWeights = new TVec();
        FA = new TMtx();
        IV = new TMtx();
        FConstant = true;
        FUseWeights = false;
        FRegressStatistics = new TRegStatsClass();
        FRegressResult = new TRegResultClass();
        FDirty = false;
    }

    public TMtxMulLinReg(System.ComponentModel.IContainer aContainer) : this()
    {
        aContainer.Add(this);
    }

    public TMtxMulLinReg() : this((System.ComponentModel.Component)null)
    {
        this.Site = null;
    }

    /// <summary>
    /// Guarded like the other components; the statistics and result objects are released with
    /// Dispose, while the matrices and vectors use Destroy.
    /// </summary>
    public override void Destroy()
    {
        if (!Disposed_)
        {
            IV.Destroy();
            FY.Destroy();
            FWeights.Destroy();
            FA.Destroy();
            FRegressStatistics.Dispose();
            FRegressResult.Dispose();
            base.Destroy();
            Disposed_ = true;
        }
    }

    [DefaultValue(false)]
    [Description("If true, any changes to component properties will trigger the Recalc method.")]
    [Browsable(true)]
    public bool AutoUpdate
    {
        get
        {
            bool result = FAutoUpdate;
            return result;
        }
        set
        {
            SetAutoUpdate(value);
        }
    }

    [Category("Report")]
    [Description("Desired significant value for the statistical tests.")]
    [DefaultValue(0.05)]
    [Browsable(true)]
    public float Alpha
    {
        get
        {
            float result = FAlpha;
            return result;
        }
        set
        {
            SetAlpha(value);
        }
    }

    public TMtx A
    {
        get
        {
            TMtx result = FA;
            return result;
        }
        set
        {
            SetA(value);
        }
    }

    public bool stored_A()
    {
        bool result = AllowStreaming();
        return result;
    }

    public TVec Y
    {
        get
        {
            TVec result = FY;
            return result;
        }
        set
        {
            SetY(value);
        }
    }

    public bool stored_Y()
    {
        bool result = AllowStreaming();
        return result;
    }

    public TVec Weights
    {
        get
        {
            TVec result = FWeights;
            return result;
        }
        set
        {
            SetWeights(value);
        }
    }

    public bool stored_Weights()
    {
        bool result = AllowStreaming();
        return result;
    }

    [Browsable(true)]
    [Description("Use intercept term.")]
    [DefaultValue(true)]
    [Category("Data")]
    public bool Constant
    {
        get
        {
            bool result = FConstant;
            return result;
        }
        set
        {
            SetConstant(value);
        }
    }

    [DefaultValue((short)0)]
    [Category("Data")]
    [Browsable(true)]
    [Description("Use weights.")]
    public bool UseWeights
    {
        get
        {
            bool result = FUseWeights;
            return result;
        }
        set
        {
            SetUseWeights(value);
        }
    }

    [Browsable(true)]
    [DefaultValue((short)0)]
    [Description("Regression equation solve method.")]
    [Category("Data")]
    public TRegSolveMethod SolveMethod
    {
        get
        {
            TRegSolveMethod result = FSolveMethod;
            return result;
        }
        set
        {
            SetSolveMethod(value);
        }
    }

}

}
