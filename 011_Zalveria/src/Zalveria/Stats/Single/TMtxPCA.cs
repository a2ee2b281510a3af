/*
 * Runs principal component analysis on an owned data matrix through Statistics.PCA. The results go
 * into PC, ZScores, EigValues and TotalVarPct, objects created once in the constructor and
 * destroyed in Destroy. PCAMode selects which PCA overload Recalc calls. Changing it marks the
 * component dirty and, with AutoUpdate on and not loading, reruns Recalc. Data is copied in with
 * Assign and does not trigger Recalc by itself.
 */
using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Stats.Single.Units;
namespace Zalveria.Stats.Single
{
	public partial class TMtxPCA : TMtxComponent
	{
		internal TMtx FZScores;
		internal TMtx FData;
		internal TMtx FPC;
		internal TPCAMode FPCAMode;
		internal TVec FTotalVarPct;
		internal TVec FEigValues;
		internal Boolean FDirty;
		internal Boolean FAutoUpdate;
		internal TMtx tmpMtx;

		internal void SetData([In] TMtx Value)
		{
			// Replaces the flag rather than OR-ing it. A null Value marks dirty without touching
			// FData.
			FDirty = !Object.Equals(FData, Value);
			if ((FDirty) && (Value != null))
			{
				FData.Assign(Value); 
			}
		}

		internal void SetPCAMode([In] TPCAMode Value)
		{
			FDirty = FDirty || Value != FPCAMode;
			if (FDirty)
			{
				FPCAMode = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetAutoUpdate([In] Boolean Value)
		{
			// Turning AutoUpdate on runs Recalc immediately unless loading, even if nothing is
			// dirty.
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

		public void Recalc()
		{
			try
			{
				// Correlation and covariance modes call the overload without ZScores or the mode;
				// only raw-data mode passes both. Any other mode value computes nothing, though
				// Dirty is still cleared.
				switch (FPCAMode)
				{
					case TPCAMode.PCACorrMat:
					case TPCAMode.PCACovMat:
						Statistics.PCA(FData, FPC, FEigValues, FTotalVarPct);
						break;
					case TPCAMode.PCARawData:
						Statistics.PCA(FData, FPC, ZScores, FEigValues, FTotalVarPct, FPCAMode);
						break;
				}
			}
			finally
			{
				// Runs even if PCA throws, so Dirty never stays set after an attempt.
				FDirty = false;
			}
		}

		[Browsable(false)]
		public TMtx PC
		{
			get { return FPC; }
		}

		[Browsable(false)]
		public TMtx ZScores
		{
			get { return FZScores; }
		}

		[Browsable(false)]
		public TVec EigValues
		{
			get { return FEigValues; }
		}

		[Browsable(false)]
		public TVec TotalVarPct
		{
			get { return FTotalVarPct; }
		}

		[Browsable(false)]
		public Boolean Dirty
		{
			get { return FDirty; }
			set { SetDirty(value); }
		}

		public TMtxPCA(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			FAutoUpdate = false;
			FDirty = false;
			tmpMtx = new TMtx();
			FData = new TMtx();
			FPC = new TMtx();
			FZScores = new TMtx();
			FEigValues = new TVec();
			FTotalVarPct = new TVec();
			// Matches the DefaultValue attribute on PCAMode.
			FPCAMode = TPCAMode.PCACorrMat;
		}

		public TMtxPCA(System.ComponentModel.IContainer aContainer) : this()
		{
			aContainer.Add(this);
		}

		public TMtxPCA()
			: this((System.ComponentModel.Component)null)
		{
			Site = null;
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				tmpMtx.Destroy();
				FData.Destroy();
				FPC.Destroy();
				FZScores.Destroy();
				FEigValues.Destroy();
				FTotalVarPct.Destroy();
				base.Destroy();
				Disposed_ = true; 
			}
		}

		[DefaultValue(false)]
		[Description("If true, any changes to component properties will trigger the Recalc method.")]
		[Browsable(true)]
		public Boolean AutoUpdate
		{
			get { return FAutoUpdate; }
			set { SetAutoUpdate(value); }
		}

		public TMtx Data
		{
			get { return FData; }
			set { SetData(value); }
		}

		public Boolean stored_Data()
		{
			return AllowStreaming();
		}

		[Category("Settings")]
		[Browsable(true)]
		[DefaultValue(TPCAMode.PCACorrMat)]
		[Description("Defines type of PCA.")]
		public TPCAMode PCAMode
		{
			get { return FPCAMode; }
			set { SetPCAMode(value); }
		}
	}
}
