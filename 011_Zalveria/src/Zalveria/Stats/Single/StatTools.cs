using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

using Zalveria.Stats.Single.Units;
namespace Zalveria.Stats.Single
{
	//------------------------------------------------------------------------------------------------
	// TMtxMDScaling
	//------------------------------------------------------------------------------------------------
	public partial class TMtxMDScaling : TMtxComponent
	{
		//internals
		internal bool FDirty;
		internal TMDScalingMethod FScalingMethod;
		internal bool FAutoUpdate;
		internal TMDDataFormat FDataFormat;
		internal TMtx FData;
		internal TMtx FY;
		internal TMtx FDHat;
		internal TVec FEigenValues;
		internal TMtx internalD;
		internal float FStress;
		internal int FDimensions;
		internal TPWDistMethod FDistanceMethod;
		//private decls
		internal void Similarity2Dissimilarity(TMtx S, TMtx D)
		{
		
			((TMtxVec) D).Size( (TMtxVecBase) S);

			for (int i = 0; i <= S.Rows - 1; i++)
			{
				for (int j = 0; j <= S.Cols - 1; j++)
				{
					// Converts similarity to dissimilarity as d(i,j) = sqrt(s(i,i) + s(j,j) - 2
					// s(i,j)), so S must be square. For example s(i,i)=4, s(j,j)=4, s(i,j)=3.5 gives
					// sqrt(1) = 1; a negative sum under the root gives no real result.
					D.Values[(int) i, (int) j] = (float) Borland.Delphi.Units.System.Sqrt(S.Values[(int) i, (int) i] + S.Values[(int) j, (int) j] - 2 * S.Values[(int) i, (int) j]);
					// The mirror write keeps D symmetric even when S is not, and the later pass
					// over (j,i) overwrites this entry.
					D.Values[(int) j, (int) i] = D.Values[(int) i, (int) j];
				}
			}
		}	
		//property methods
		internal void SetDirty([In] bool Value)
		{
		
			FDirty = Value;
		}
		internal void SetScalingMethod([In] TMDScalingMethod Value)
		{
		
			// A same-value set keeps a Dirty flag raised earlier.
			FDirty =  FDirty || Value != FScalingMethod;
			if (FDirty)
			{
			
				FScalingMethod = Value;
				// While the component is loading, recalculation is deferred so that half-read
				// properties are not used.
				if (FAutoUpdate &&  !IsLoading())
				{
				
					Recalc();
				}
			}
		}
		internal void SetAutoUpdate([In] bool Value)
		{
		
			FAutoUpdate = Value;
			// Switching AutoUpdate on recalculates at once, even if nothing changed.
			if (FAutoUpdate &&  !IsLoading())
			{
			
				Recalc();
			}
		}
		internal void SetDataFormat([In] TMDDataFormat Value)
		{
		
			FDirty =  FDirty || Value != FDataFormat;
			if (FDirty)
			{
			
				FDataFormat = Value;
				if (FAutoUpdate &&  !IsLoading())
				{
				
					Recalc();
				}
			}
		}
		internal void SetData([In] TMtx Value)
		{
		
			// object.Equals compares references here, so assigning the same matrix instance leaves
			// Dirty false.
			FDirty =  !object.Equals(FData, Value);
			if (FDirty &&  Value != null)
			{
			
				// FData is owned by the component, so the values are copied into it and the passed
				// matrix stays the caller's; this setter never triggers Recalc, even with
				// AutoUpdate on.
				FData.Assign( Value);
			}
		}	
		
		internal void SetDimensions([In] int Value)
		{
		
			FDirty =  FDirty || FDimensions != Value;
			if (FDirty)
			{
			
				FDimensions = Value;
				if (FAutoUpdate &&  !IsLoading())
				{
				
					Recalc();
				}
			}
		}
		internal void SetDistanceMethod([In] TPWDistMethod Value)
		{
		
			FDirty =  FDirty || FDistanceMethod != Value;
			if (FDirty)
			{
				FDistanceMethod = Value;
				if (FAutoUpdate &&  !IsLoading())
				{
					Recalc();
				}
			}
		}
		internal void SetDHat([In] TMtx Value)
		{
		
			FDirty =  !object.Equals(FDHat, Value);
			// User-supplied fitted distances are only accepted with the custom distance method,
			// because otherwise Recalc overwrites FDHat.
			if (FDirty &&  Value != null &&  FDistanceMethod == TPWDistMethod.pwdistCustom)
			{
			
				// The values are copied into the owned FDHat rather than replacing the reference.
				FDHat.Assign( Value);
			}
		}
		// Kruskal's non-metric scaling from the metric configuration in FY. The disparities are the
		// monotone (pool-adjacent-violators) regression of the configuration distances taken in
		// the order of the dissimilarities, scaled to the sum of squares of the starting
		// distances; the Guttman transform (SMACOF) then moves FY. Stops when stress-1 of the
		// distances against the disparities changes by less than 1e-6, or after 500 iterations,
		// and returns that stress.
		private float ScaleNonMetric()
		{
			int n = FY.Rows, m = n * (n - 1) / 2, k = 0;
			int[] ord = new int[m], pi = new int[m], pj = new int[m];
			float[] key = new float[m];
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++, k++)
				{
					pi[k] = i; pj[k] = j; ord[k] = k; key[k] = internalD.Values[i, j];
				}
			Array.Sort(key, ord);
			double[] sum = new double[m];
			int[] cnt = new int[m];
			TMtx d = new TMtx(), dh = new TMtx(), b = new TMtx(), y = new TMtx();
			Statistics.PairwiseDistance(FY, d, FDimensions);
			float scale = d.SumOfSquares(), stress, prev = float.MaxValue;
			for (int it = 0; ; it++)
			{
				Statistics.PairwiseDistance(FY, d, FDimensions);
				int nb = 0;
				foreach (int p in ord)
				{
					sum[nb] = d.Values[pi[p], pj[p]];
					cnt[nb++] = 1;
					while (nb > 1 && sum[nb - 2] / cnt[nb - 2] > sum[nb - 1] / cnt[nb - 1])
					{
						sum[nb - 2] += sum[nb - 1];
						cnt[nb - 2] += cnt[nb - 1];
						nb--;
					}
				}
				dh.Size(n, n, false, true);
				k = 0;
				for (int q = 0; q < nb; q++)
					for (int c = 0; c < cnt[q]; c++, k++)
						dh.Values[pi[ord[k]], pj[ord[k]]] = dh.Values[pj[ord[k]], pi[ord[k]]] = (float) (sum[q] / cnt[q]);
				dh.Mul((float) System.Math.Sqrt(scale / dh.SumOfSquares()));
				stress = Statistics.MDScaleStress(d, dh);
				if (System.Math.Abs(prev - stress) < 1e-6 || it == 500) break;
				prev = stress;
				// Guttman transform Y = B Y / n, b(i,j) = -dh(i,j)/d(i,j), b(i,i) = -sum of the others.
				b.Size(n, n, false, true);
				for (int i = 0; i < n; i++)
					for (int j = 0; j < n; j++)
						if (j != i && d.Values[i, j] > 0)
						{
							b.Values[i, j] = -dh.Values[i, j] / d.Values[i, j];
							b.Values[i, i] -= b.Values[i, j];
						}
				y.Mul(b, FY);
				FY.Copy(y);
				FY.Mul(1f / n);
			}
			d.Destroy(); dh.Destroy(); b.Destroy(); y.Destroy();
			return stress;
		}
		//public decls
		public void Recalc()
		{
	
			// Every format yields a dissimilarity matrix in internalD, which is then the input for
			// scaling.
			switch ( FDataFormat)
			{
				case TMDDataFormat.mdFormatDissimilarities:
					internalD.Copy( (TMtxVec) FData);
					break;
				case TMDDataFormat.mdFormatSimilarities:
					Similarity2Dissimilarity(FData, internalD);
					break;
				case TMDDataFormat.mdFormatRaw:
					// Raw rows are treated as points, with FData.Cols as their dimension, and are
					// turned into pairwise distances.
					Statistics.PairwiseDistance(FData, internalD, FData.Cols, FDistanceMethod);
					break;
			}
			if (FScalingMethod == TMDScalingMethod.mdScalingMetric)
			{
				Statistics.MDScaleMetric(internalD, FY, FEigenValues, FDimensions);
				// With the custom method, FDHat keeps whatever the user set through DHat.
				if (FDistanceMethod != TPWDistMethod.pwdistCustom)
				{
					Statistics.PairwiseDistance(FY, FDHat, FDimensions, FDistanceMethod);
				}
				// A custom DHat can differ in size from the dissimilarities, and stress is then
				// reported as NaN instead of comparing mismatched matrices.
				if (internalD.Rows == FDHat.Rows && internalD.Cols == FDHat.Cols)
				{
					FStress = Statistics.MDScaleStress(internalD, FDHat);
				}
				else
				{
					FStress = Math387.NAN;
				}
			}
			else
			{
				// Kruskal's non-metric scaling starts from the metric configuration; DHat holds
				// the distances of the configuration it ends with.
				Statistics.MDScaleMetric(internalD, FY, FEigenValues, FDimensions);
				FStress = ScaleNonMetric();
				if (FDistanceMethod != TPWDistMethod.pwdistCustom)
				{
					Statistics.PairwiseDistance(FY, FDHat, FDimensions, FDistanceMethod);
				}
			}
			
		}
		//properties
		[Browsable(false)]
		public bool Dirty
		{
		
			get
			{
			
				bool result = FDirty;
				return result;
			}
			[param: In]set
			{
			
				SetDirty( value);
			}
		}
		[Browsable(false)]
		public TMtx Configuration
		{
		
			get
			{
			
				TMtx result = FY;
				return result;
			}
		}		
		[Browsable(false)]
		public TVec EigenValues
		{
		
			get
			{
			
				TVec result = FEigenValues;
				return result;
			}
		}		
		[Browsable(false)]
		public float Stress
		{
		
			get
			{
				float result = FStress;
				return result;
			}
		}
		[Browsable(false)]
		public TMtx DHat
		{
		
			get
			{
			
				TMtx result = FDHat;
				return result;
			}
			[param: In]set
			{
			
				SetDHat( value);
			}
		}
		[Browsable(false)]
		public TMtx Dissimilarities
		{
			get
			{
				TMtx result = internalD;
				return result;
			}
		}
		//constructors/destructors
		public TMtxMDScaling(Component AOwner)
			: base( AOwner)
		{
			
			FDirty = false;
			FAutoUpdate = false;
			// The default dimension of 1 matches the DefaultValue on Dimensions.
			FDimensions = 1;
			FScalingMethod  = TMDScalingMethod.mdScalingMetric;
			// This matches the DefaultValue declared on DataFormat.
			FDataFormat  = TMDDataFormat.mdFormatDissimilarities;
			FDistanceMethod  = TPWDistMethod.pwdistEuclidian;
			FData = new TMtx();
			FDHat = new TMtx();
			FY = new TMtx();
			FEigenValues = new TVec();
			internalD = new TMtx();
		}
		public TMtxMDScaling(IContainer aContainer):this()
		{
			aContainer.Add(this);
		}
		/// <summary>
		/// The parameterless constructor passes a null owner and leaves the component unsited.
		/// </summary>
		public TMtxMDScaling() : this((Component) null)
		{
			
			Site = null;
		}
		public override void Destroy()
		{ 
			// The Disposed_ guard makes repeated Destroy calls free the owned matrices only once.
			if (!this.Disposed_) 
			{
				
				FData.Destroy();
				FDHat.Destroy();
				FY.Destroy();
				FEigenValues.Destroy();
				internalD.Destroy();
				base.Destroy();
				Disposed_ = true;
			}
		}
		//properties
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
			[param: In]set
			{
			
				SetAutoUpdate( value);
			}
		}
		[Category("Settings")]
		[DefaultValue(TMDScalingMethod.mdScalingMetric)]
		[Browsable(true)]
		[Description("Defines multidimensional scaling algorithm.")]
		public TMDScalingMethod ScalingMethod
		{
			get
			{
				TMDScalingMethod result = FScalingMethod;
				return result;
			}
			[param: In]set
			{
				SetScalingMethod( value);
			}
		}
		[Category("Data")]
		[DefaultValue(TMDDataFormat.mdFormatDissimilarities)]
		[Browsable(true)]
		[Description("Defines Data format.")]
		public TMDDataFormat DataFormat
		{
			get
			{
				TMDDataFormat result = FDataFormat;
				return result;
			}
			[param: In]set
			{
				SetDataFormat( value);
			}
		}
		public TMtx Data
		{
			get
			{
				TMtx result = FData;
				return result;
			}
			[param: In]set
			{
				SetData( value);
			}
		}
		public bool stored_Data() 
		{ 
			// Data is streamed only when the base component allows streaming.
			bool result = AllowStreaming(); 
			return result; 
		} 
		[Category("Settings")]
		[DefaultValue((byte) 1)]
		[Browsable(true)]
		[Description("Defines reduced dimension size.")]
		public int Dimensions
		{
		
			get
			{
				int result = FDimensions;
				return result;
			}
			[param: In]set
			{
			
				SetDimensions( value);
			}
		}
		[Category("Settings")]
		[DefaultValue(TPWDistMethod.pwdistEuclidian)]
		[Browsable(true)]
		[Description("Defines metric for distance calculation.")]
		public TPWDistMethod DistanceMethod
		{
			get
			{
				TPWDistMethod result = FDistanceMethod;
				return result;
			}
			[param: In]set
			{
				SetDistanceMethod(value);
			}
		}
	}
	
	//------------------------------------------------------------------------------------------------
	//  TMtxStepwiseReg
	//------------------------------------------------------------------------------------------------
	public partial class TMtxStepwiseReg : TMtxMulLinReg
	{
		//internals
		internal TStepwiseModel FModel;
		
		//property methods
		internal void SetModel([In] TStepwiseModel Value)
		{
		
			// FDirty and FAutoUpdate are the inherited regression fields, so the shared Dirty flag
			// is updated here.
			FDirty =  FDirty || FModel != Value;
			if (FDirty)
			{
				FModel = Value;
				if (FAutoUpdate &&  !IsLoading())
				{
					Recalc();
				}
			}
		}
		// Fits the base regression on the columns Cols of A (in that order) and returns its
		// residual variance.
		private float Fit(List<int> Cols)
		{
			TMtx all = FA;
			FA = new TMtx();
			FA.Size(all.Rows, Cols.Count);
			for (int k = 0; k < Cols.Count; k++) FA.Copy(all, 0, Cols[k], 0, k, all.Rows, 1);
			try
			{
				base.Recalc();
			}
			finally
			{
				FA.Destroy();
				FA = all;
			}
			return FRegressStatistics.ResidualVar;
		}
		// Two-sided t-test p-value of the coefficient B[i] of the last fit.
		private float PValue(int i)
		{
			float t = FRegressResult.B.Values[i] / FRegressResult.BStdDev.Values[i];
			return 2 * (1 - Probabilities.StudentCDF(System.Math.Abs(t), FRegressStatistics.dfE));
		}
		//public decls
		public override void Recalc()
		{
			int off = FConstant ? 1 : 0;
			bool mse = FModel == TStepwiseModel.swMSE;
			List<int> cols = new List<int>();
			for (int j = 0; FModel == TStepwiseModel.swBackward && j < FA.Cols; j++) cols.Add(j);
			float variance = mse ? Fit(cols) : 0;
			TStepwiseAction action;
			do
			{
				action = TStepwiseAction.swaUnchanged;
				int best = -1;
				float score = FAlpha;
				// Backward, and stepwise after an addition: the column with the largest p above
				// Alpha goes out.
				if ((FModel == TStepwiseModel.swBackward || FModel == TStepwiseModel.swStepwise) && cols.Count > 0)
				{
					Fit(cols);
					for (int k = 0; k < cols.Count; k++)
						if (PValue(off + k) > score) { score = PValue(off + k); best = cols[k]; }
				}
				if (best >= 0)
				{
					cols.Remove(best);
					action = TStepwiseAction.swaRemoved;
				}
				else if (FModel != TStepwiseModel.swBackward)
				{
					// Forward and stepwise: the left-out column with the smallest p below Alpha in
					// the enlarged fit comes in. swMSE: the column whose addition or removal gives
					// the lowest residual variance below the current one changes.
					score = mse ? variance : FAlpha;
					for (int j = 0; j < FA.Cols; j++)
					{
						List<int> trial = new List<int>(cols);
						if (trial.Remove(j) && !mse) continue;
						if (trial.Count == cols.Count) trial.Add(j);
						float s = Fit(trial);
						if (!mse) s = PValue(off + trial.Count - 1);
						if (s < score) { score = s; best = j; }
					}
					if (best >= 0)
					{
						action = cols.Remove(best) ? TStepwiseAction.swaRemoved : TStepwiseAction.swaAdded;
						if (action == TStepwiseAction.swaAdded) cols.Add(best);
						variance = score;
					}
				}
			} while (action != TStepwiseAction.swaUnchanged);
			// The result is the fit on the chosen columns, with B, its standard errors and limits
			// widened to one entry per column of A (after the intercept), 0 for a column left out.
			Fit(cols);
			TVec t = new TVec();
			foreach (TVec v in new[] { FRegressResult.B, FRegressResult.BStdDev, FRegressResult.BConfLow, FRegressResult.BConfHigh })
			{
				t.Copy(v);
				v.Size(off + FA.Cols);
				v.SetZero();
				v.Copy(t, 0, 0, off);
				for (int k = 0; k < cols.Count; k++) v.Values[off + cols[k]] = t.Values[off + k];
			}
			t.Destroy();
		}
		//constructors/destructors
		public TMtxStepwiseReg(Component AOwner) : base( AOwner)
		{
			FModel = TStepwiseModel.swMSE;
		}
		public TMtxStepwiseReg(IContainer aContainer) : this()
		{
			aContainer.Add(this);
		}
		public TMtxStepwiseReg() : this((Component) null)
		{
			Site = null;
		}
		public override void Destroy()
		{ 
			if (!this.Disposed_) 
			{
				base.Destroy();
				Disposed_ = true;
			}
		}	    
		//properties
		[DefaultValue(TStepwiseModel.swMSE)]
		[Browsable(true)]
		public TStepwiseModel Model
		{
			get
			{
				TStepwiseModel result = FModel;
				return result;
			}
			[param: In]set
			{
				SetModel( value);
			}
		}
	}
}
