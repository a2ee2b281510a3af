/*
 * Wraps two 2x2 test tables together with settings that apply to both. The Paired and CIAlpha
 * setters push their value into each table's FPaired and FAlpha. That is how the tables learn the
 * mode and interval level their ratio and CI getters use. Setters raise Dirty when a value
 * changes, and call Recalc when AutoUpdate is on and the component isn't loading. Recalc itself
 * only clears Dirty.
 */
using System;
using Borland.Delphi;
using System.ComponentModel;
using Zalveria.Math.Single;
using System.Runtime.InteropServices;
using Zalveria.Math.Single.Units;
using Zalveria.Stats.Single.Units;
namespace Zalveria.Stats.Single
{
	public partial class TMtxBinaryTest : TMtxComponent
	{
		internal TBinaryTestType FTestType;
		internal TBinaryTestTable FTest2Table;
		internal TBinaryTestTable FTest1Table;
		internal float FCIAlpha;
		internal Boolean FDirty;
		internal float FHypAlpha;
		internal Boolean FAutoUpdate;
		internal Boolean FPaired;

		internal void SetTestType([In] TBinaryTestType Value)
		{
			// ORs with the current flag. Once dirty, even assigning the same value stores it and
			// may run Recalc again.
			FDirty = FDirty || FTestType != Value;
			if (FDirty)
			{
				FTestType = Value;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetTest1Table([In] TBinaryTestTable Value)
		{
			// Replaces the flag instead of OR-ing it, so assigning an equal table clears a pending
			// dirty state. The owned instance is kept and filled by Assign, which copies counts
			// only, so this table's paired mode and alpha stay as the component set them. A null
			// Value marks dirty but copies nothing.
			FDirty = !Object.Equals(FTest1Table, Value);
			if ((FDirty) && (Value != null))
			{
				FTest1Table.Assign(Value);
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetTest2Table([In] TBinaryTestTable Value)
		{
			FDirty = !Object.Equals(FTest2Table, Value);
			if ((FDirty) && (Value != null))
			{
				FTest2Table.Assign(Value);
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetCIAlpha([In] float Value)
		{
			// Both tables must receive the new level, because their CalcCI reads their own FAlpha,
			// not this field.
			FDirty = FDirty || FCIAlpha != Value;
			if (FDirty)
			{
				FCIAlpha = Value;
				FTest1Table.FAlpha = FCIAlpha;
				FTest2Table.FAlpha = FCIAlpha;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		internal void SetDirty([In] Boolean Value)
		{
			FDirty = Value; 
		}

		/// <summary>
		/// Unlike the AutoUpdate setters of the other components, turning it on here doesn't run
		/// Recalc.
		/// </summary>
		internal void SetAutoUpdate([In] Boolean Value)
		{
			FAutoUpdate = Value; 
		}

		internal void SetPaired([In] Boolean Value)
		{
			FDirty = FDirty || FPaired != Value;
			if (FDirty)
			{
				FPaired = Value;
				FTest1Table.FPaired = FPaired;
				FTest2Table.FPaired = FPaired;
				if (FAutoUpdate && !IsLoading())
				{
					Recalc(); 
				}
			}
		}

		/// <summary>
		/// Results come from the tables' own getters on each read, so there is nothing to compute
		/// here; this only resets Dirty.
		/// </summary>
		public void Recalc()
		{
			FDirty = false; 
		}

		[Browsable(false)]
		public Boolean Dirty
		{
			get { return FDirty; }
			set { SetDirty(value); }
		}

		public TMtxBinaryTest(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			FDirty = false;
			FAutoUpdate = false;
			FPaired = false;
			// The tables are created below and given this alpha and unpaired mode, so both start
			// in step with the component.
			FCIAlpha = 0.05F;
			FHypAlpha = 0.05F;
			FTest1Table = new TBinaryTestTable();
			FTest2Table = new TBinaryTestTable();
			FTest1Table.FAlpha = FCIAlpha;
			FTest2Table.FAlpha = FCIAlpha;
			FTest1Table.FPaired = false;
			FTest2Table.FPaired = false;
		}

		public TMtxBinaryTest(System.ComponentModel.IContainer aContainer) : this()
		{
			aContainer.Add(this);
		}

		/// <summary>
		/// Chains to the owner constructor with a null owner. The container constructor builds
		/// through this one and then adds the instance to the container.
		/// </summary>
		public TMtxBinaryTest()
			: this((System.ComponentModel.Component)null)
		{
			Site = null;
		}

		public override void Destroy()
		{
			// Disposed_ makes a second Destroy call do nothing instead of freeing the tables
			// again.
			if (!Disposed_)
			{
				TObjectHelper.Free(FTest1Table);
				TObjectHelper.Free(FTest2Table);
				base.Destroy();
				Disposed_ = true; 
			}
		}

		[Description("Defines if table is paired.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public Boolean Paired
		{
			get { return FPaired; }
			set { SetPaired(value); }
		}

		[DefaultValue(false)]
		[Description("If true, any changes to component properties will trigger the Recalc method.")]
		[Browsable(true)]
		public Boolean AutoUpdate
		{
			get { return FAutoUpdate; }
			set { SetAutoUpdate(value); }
		}

		[Description("Defines Se and Sp desired confidence level.")]
		[Browsable(true)]
		[DefaultValue(0.05)]
		public float CIAlpha
		{
			get { return FCIAlpha; }
			set { SetCIAlpha(value); }
		}

		[Description("Defines type of binary test")]
		[DefaultValue(TBinaryTestType.btOneSample)]
		[Browsable(true)]
		public TBinaryTestType TestType
		{
			get { return FTestType; }
			set { SetTestType(value); }
		}

		[Description("Defines first test 2x2 table")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public TBinaryTestTable Test1Table
		{
			get { return FTest1Table; }
			set { SetTest1Table(value); }
		}

		[Browsable(true)]
		[Description("Defines second test 2x2 table")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TBinaryTestTable Test2Table
		{
			get { return FTest2Table; }
			set { SetTest2Table(value); }
		}
	}
}
