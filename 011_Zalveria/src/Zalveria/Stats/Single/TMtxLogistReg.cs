/*
 * Holds the inputs and outputs of a logistic regression and runs it through
 * Regress.LogisticRegress. The data objects A, Y, B, Theta and TBStdErr are created once in the
 * constructor and destroyed in Destroy. The public setters copy into them with Assign rather than
 * replacing them. Scalar settings mark the component dirty and, with AutoUpdate on and not
 * loading, rerun Recalc. Recalc stores the iteration count, FMin and StopReason, then clears
 * Dirty.
 */
using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Stats.Single.Units;
using Zalveria.Math.Single.Units;
namespace Zalveria.Stats.Single
{
	public partial class TMtxLogistReg : TMtxComponent
	{
		internal Boolean FDirty;
		internal Boolean FAutoUpdate;
		internal Boolean FAutoInitEstimates;
		internal Int32 FMaxIteration;
		internal float FTolerance;
		internal TMtx FA;
		internal TVec FB;
		internal TVec FY;
		internal TVec FTheta;
		internal TVec FTBStdErr;
		internal float FAlpha;
		/// <summary>
		/// Filled by Recalc: Iterations from the regression call's return value, FMin and
		/// StopReason from its out parameters.
		/// </summary>
		public Int32 Iterations;
		public float FMin;
		public TOptStopReason StopReason;

		internal void SetAutoUpdate([In] Boolean Value)
		{
			// Turning AutoUpdate on runs Recalc at once (unless loading), whether or not anything
			// is dirty. Turning it off only stores the flag.
			FAutoUpdate = Value;
			if (FAutoUpdate && !IsLoading())
			{
				Recalc(); 
			}
		}

		internal void SetDirty([In] Boolean Value)
		{
			FDirty = Value; 
		}

		internal void SetAutoInitEstimates([In] Boolean Value)
		{
			// Each scalar setter compares first, so assigning the current value does not mark the
			// component dirty; a flag raised earlier stays.
			FDirty = FDirty || FAutoInitEstimates != Value;
			if (FDirty)
			{
				FAutoInitEstimates = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetMaxIteration([In] Int32 Value)
		{
			FDirty = FDirty || FMaxIteration != Value;
			if (FDirty)
			{
				FMaxIteration = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetTolerance([In] float Value)
		{
			FDirty = FDirty || FTolerance != Value;
			if (FDirty)
			{
				FTolerance = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetA([In] TMtx Value)
		{
			// The matrix and vector setters replace the flag rather than OR-ing it. They never
			// call Recalc, even with AutoUpdate on, so Recalc must be called after assigning data.
			// A null Value sets Dirty but leaves FA untouched.
			FDirty = !Object.Equals(FA, Value);
			if ((FDirty) && (Value != null))
			{
				FA.Assign(Value); 
			}
		}

		internal void SetB([In] TVec Value)
		{
			FDirty = !Object.Equals(FB, Value);
			if ((FDirty) && (Value != null))
			{
				FB.Assign(Value); 
			}
		}

		internal void SetTheta([In] TVec Value)
		{
			FDirty = !Object.Equals(FTheta, Value);
			if ((FDirty) && (Value != null))
			{
				FTheta.Assign(Value); 
			}
		}

		internal void SetY([In] TVec Value)
		{
			FDirty = !Object.Equals(FY, Value);
			if ((FDirty) && (Value != null))
			{
				FY.Assign(Value); 
			}
		}

		internal void SetAlpha([In] float Value)
		{
			FDirty = FDirty || FAlpha != Value;
			if (FDirty)
			{
				FAlpha = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		[Browsable(false)]
		public Boolean Dirty
		{
			get { return FDirty; }
			set { SetDirty(value); }
		}

		[Browsable(false)]
		public TVec TBStdErr
		{
			get { return FTBStdErr; }
		}

		public void Recalc()
		{
			try
			{
				// Passes the owned objects themselves along with MaxIteration, Tolerance and
				// AutoInitEstimates.
				Iterations = Regress.LogisticRegress(FY, FA, FB, FTheta, FTBStdErr, out FMin, out StopReason, FMaxIteration, FTolerance, FAutoInitEstimates);
			}
			finally
			{
				// Runs even when the regression throws, so Dirty is cleared after every attempt.
				FDirty = false;
			}
		}

		public TMtxLogistReg(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			FAutoUpdate = false;
			FDirty = false;
			FAutoInitEstimates = true;
			FMaxIteration = 100;
			// These defaults match the DefaultValue attributes on MaxIteration and Tolerance.
			FTolerance = 0.000345267F;
			FA = new TMtx();
			FY = new TVec();
			FTheta = new TVec();
			FB = new TVec();
			FTBStdErr = new TVec();
		}

		public TMtxLogistReg(System.ComponentModel.IContainer aContainer) : this()
		{
			aContainer.Add(this);
		}

		public TMtxLogistReg()
			: this((System.ComponentModel.Component)null)
		{
			Site = null;
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				// Each owned object is destroyed here exactly once; Disposed_ turns repeated calls
				// into no-ops.
				FA.Destroy();
				FY.Destroy();
				FTheta.Destroy();
				FB.Destroy();
				FTBStdErr.Destroy();
				base.Destroy();
				Disposed_ = true; 
			}
		}

		[Description("Desired significant value for the statistical tests.")]
		[DefaultValue(0.05)]
		[Category("Report")]
		[Browsable(true)]
		public float Alpha
		{
			get { return FAlpha; }
			set { SetAlpha(value); }
		}

		[Description("If true, any changes to component properties will trigger the Recalc method.")]
		[DefaultValue(false)]
		[Browsable(true)]
		public Boolean AutoUpdate
		{
			get { return FAutoUpdate; }
			set { SetAutoUpdate(value); }
		}

		[Description("Automatically calculate initial estimates for regression coefficients.")]
		[Category("Settings")]
		[DefaultValue(true)]
		[Browsable(true)]
		public Boolean AutoInitEstimates
		{
			get { return FAutoInitEstimates; }
			set { SetAutoInitEstimates(value); }
		}

		[DefaultValue(100)]
		[Category("Settings")]
		[Description("Defines one of the conditions for terminating the regression coefficient calculation.")]
		[Browsable(true)]
		public Int32 MaxIteration
		{
			get { return FMaxIteration; }
			set { SetMaxIteration(value); }
		}

		[Browsable(true)]
		[Description("Defines one of the conditions for terminating the regression coefficient calculation.")]
		[DefaultValue(0.0003452670062)]
		[Category("Settings")]
		public float Tolerance
		{
			get { return FTolerance; }
			set { SetTolerance(value); }
		}

		public TVec Y
		{
			get { return FY; }
			set { SetY(value); }
		}

		/// <summary>
		/// The stored check for Y returns AllowStreaming(). B, Theta and A use the same rule.
		/// </summary>
		public Boolean stored_Y()
		{
			return AllowStreaming();
		}

		public TVec B
		{
			get { return FB; }
			set { SetB(value); }
		}

		public Boolean stored_B()
		{
			return AllowStreaming();
		}

		public TVec Theta
		{
			get { return FTheta; }
			set { SetTheta(value); }
		}

		public Boolean stored_Theta()
		{
			return AllowStreaming();
		}

		public TMtx A
		{
			get { return FA; }
			set { SetA(value); }
		}

		public Boolean stored_A()
		{
			return AllowStreaming();
		}
	}
}
