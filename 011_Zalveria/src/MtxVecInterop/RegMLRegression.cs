/*
 * Declares the shared types behind a set of single-precision statistics components: a native entry
 * point for counting values into histogram bins, small internal state records, byte-backed option
 * enums, two delegate signatures for regression routines, and one nested factory per component or
 * helper class. Every factory follows one pattern: its instance constructor records the type
 * handle of its enclosing class, its static constructor builds the singleton Instance and then
 * forces the enclosing class's static constructor to run, and its CreateInstance overloads each
 * return a new object of that class typed as Object. The component factories also set
 * FClassParent, and the stepwise regression factory links to the multiple linear regression
 * factory, following the class inheritance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Delphi;
using Zalveria.Math.Single;

namespace MtxVecInterop
{
	/// <summary>
	/// Holds only the native import; being internal, only code in this assembly can reach the entry
	/// point through it.
	/// </summary>
	internal sealed class HistogramNative
	{
		
		/// <summary>
		/// Uses the C calling convention, so the declared parameter list must match the native
		/// routine exactly. SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
		/// The float and int arrays are blittable, so the marshaler pins them and the native side
		/// works on the managed memory directly, which is how counts written to Hist become
		/// visible. The runtime knows nothing of how SrcIndex, len, HistIndex and HistoLen relate
		/// to the arrays, so no range check ties them to the array lengths.
		/// </summary>
		[DllImport("MtxVec.Spls5.dll", EntryPoint="HistogramCount_Idx", CharSet=CharSet.Auto, CallingConvention=CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		internal static extern void HistogramCount_Idx([In, Out] float[] Src, int SrcIndex, float InvBinWidth, float MinValue, [In, Out] int[] Hist, int HistIndex, int HistoLen, uint len);
	}
}

namespace Zalveria.Stats.Single
{
	using Borland.Delphi;
	using Zalveria.Math.Single;
	
	
	/// <summary>
	/// Auto layout lets the runtime order the fields freely, so this struct and the others declared
	/// with it cannot be marshaled to native code; they hold managed state only.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct DistributionState
	{
		
		public TDistribution dist;
	}
	
	/// <summary>
	/// Being a struct, this is copied on assignment, so a callee that receives it by value changes
	/// only its own copy of SortIndex, ItemCount and Delta.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct SortState
	{
		
		public int SortIndex;
		
		public TVec XSort;
		
		public int ItemCount;
		
		public float Delta;
	}
	
	/// <summary>
	/// Copying this struct copies the SRanks reference, not the array, so every copy shares the
	/// same rank elements while SumRanks and RankIndex diverge.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct RankState
	{
		
		public float SumRanks;
		
		public float[] SRanks;
		
		public TVec IndVec;
		
		public int RankIndex;
	}
	
	/// <summary>
	/// A default instance, like any zeroed struct, has Replications equal to 0.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct ReplicationOptions
	{
		public int Replications;
	}
	
	/// <summary>
	/// Byte-backed like the other enums here, so each value takes one byte and its number comes
	/// from declaration order: btOneSample is 0 and btTwoSample is 1. Inserting or reordering
	/// members changes those numbers for any code that stores or compares them as integers.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum TBinaryTestType : byte
	{
		
		btOneSample,
		
		btTwoSample,
	}
	
	/// <summary>
	/// The routine receives a regression function, one X and Y point and two vectors; it returns
	/// nothing, so any output has to leave through its arguments or other state.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.Regress")]
	public delegate void TDeriveProc(TRegressFun RegressFun, float X, float Y, TVec Pars, TVec Grad);
	
	// Type of Hotelling T2 test.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum THotellingT2Type : byte
	{
		
		/// <summary>
		/// Numbered 0 through 3 in the order listed, so htT2Heteroskedasticity is 3.
		/// </summary>
		htT2OneSample,
		
		htT2Paired,
		
		htT2Homoskedasticity,
		
		htT2Heteroskedasticity,
	}
	
	// Hypothesis test method.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum THypothesisMethod : byte
	{
		
		/// <summary>
		/// Fourteen methods follow, numbered 0 (hmSignTest) through 13 (hmAndersonDarling); a byte
		/// above 13 names no member, though a cast to this enum still accepts it.
		/// </summary>
		hmSignTest,
		
		hmSignTestPaired,
		
		hmWilcoxonSign,
		
		hmWilcoxonSignPaired,
		
		hmZTest,
		
		hmTTest1,
		
		hmTTest2Pooled,
		
		hmTTest2Paired,
		
		hmChiSquareTest,
		
		hmFTest,
		
		hmMannWhitney,
		
		hmShapiroFrancia,
		
		hmShapiroWilks,
		
		hmAndersonDarling,
	}
	
	// Hypothesis result.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum THypothesisResult : byte
	{
		
		/// <summary>
		/// hrNotReject is 0, which is also the value of an unassigned or zeroed result.
		/// </summary>
		hrNotReject,
		
		hrReject,
		
		/// <summary>
		/// A third outcome besides reject and not reject, so code reading this result as a yes/no
		/// decision must handle hrNan on its own.
		/// </summary>
		hrNan,
	}
	
	// Hypothesis type.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum THypothesisType : byte
	{
		
		/// <summary>
		/// htTwoTailed is 0 and therefore the value of any field of this type that is never
		/// assigned.
		/// </summary>
		htTwoTailed,
		
		htRightTailed,
		
		htLeftTailed,
	}
	
	/// <summary>
	/// Two members: lhcImproveNone at 0 and lhcImproveMinDist at 1.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum TLHCImprove : byte
	{
		
		lhcImproveNone,
		
		lhcImproveMinDist,
	}
	
	// Dissimilarity matrix data type.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum TMDDataFormat : byte
	{
		
		mdFormatDissimilarities,
		
		mdFormatSimilarities,
		
		/// <summary>
		/// mdFormatRaw is 2, after the dissimilarity and similarity values.
		/// </summary>
		mdFormatRaw,
	}
	
	// Dissimilarity Scaling Method.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum TMDScalingMethod : byte
	{
		
		mdScalingMetric,
		
		mdScalingNonMetric,
	}
	
	// Matrix rotation type.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum TMatrixRotation : byte
	{
		
		/// <summary>
		/// rotNone is 0, so an unset rotation field names no rotation.
		/// </summary>
		rotNone,
		
		rotVarimax,
		
		rotOrtomax,
		
		rotQuartimax,
		
		rotEquamax,
	}
	
	// Principal components analysis mode.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum TPCAMode : byte
	{
		
		PCACorrMat,
		
		PCACovMat,
		
		/// <summary>
		/// PCARawData is 2; PCACorrMat at 0 is the zero default.
		/// </summary>
		PCARawData,
	}
	
	// Pair-wise distance methods.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum TPWDistMethod : byte
	{
		
		pwdistEuclidian,
		
		pwdistCityBlock,
		
		pwdistChebychev,
		
		/// <summary>
		/// pwdistCustom is 3, the last of the four values.
		/// </summary>
		pwdistCustom,
	}
	
	// Percentile calculation methods.
	[TUnitName("Zalveria.Stats.Single.Statistics")]
	public enum TPercentileMethod : byte
	{
		
		/// <summary>
		/// Five methods numbered 0 through 4, with pctMethodNPlus as the zero default.
		/// </summary>
		pctMethodNPlus,
		
		pctMethodNMinus,
		
		pctMethodClosestN,
		
		pctMethodEDF,
		
		pctMethodEDFAve,
	}
	
	/// <summary>
	/// regSolveLQR is 0, regSolveSVD 1 and regSolveLU 2.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.Regress")]
	public enum TRegSolveMethod : byte
	{
		
		regSolveLQR,
		
		// Singular Value Decomposition
		regSolveSVD,
		
		regSolveLU,
	}
	
	// Regression function type.
	[TUnitName("Zalveria.Stats.Single.Regress")]
	public delegate float TRegressFun(TVec B, float X);
	
	/// <summary>
	/// Eight models numbered 0 (rmLine) through 7 (rmLn), stored in one byte.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.RegModels")]
	public enum TRegressionModel : byte
	{
		
		rmLine,
		
		rmPower,
		
		rmPoly,
		
		rmExp,
		
		rmMulLi,
		
		rmLogistic,
		
		rmFrac,
		
		rmLn,
	}
	
	/// <summary>
	/// Three actions, 0 through 2; swaUnchanged is the zero default.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum TStepwiseAction : byte
	{
		
		swaUnchanged,
		
		swaRemoved,
		
		swaAdded,
	}
	
	// Stepwise analysis models.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	public enum TStepwiseModel : byte
	{
		
		swForward,
		
		swBackward,
		
		swStepwise,
		
		/// <summary>
		/// swMSE is 3, the last of the four models.
		/// </summary>
		swMSE,
	}
	
	/// <summary>
	/// Five methods numbered 0 through 4; cfInitFixed is the zero default.
	/// </summary>
	[TUnitName("Zalveria.Stats.Single.StatTimeSerAnalysis")]
	public enum TcfInitMethod : byte
	{
		
		cfInitFixed,
		
		cfInitYW,
		
		cfInitBurg,
		
		cfInitInno,
		
		cfInitHannah,
	}
	
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(false)]
	public partial class TRegStatsClass : IDisposable
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TRegStatsClassFactory : __na21253d601aa31a4612b438b
		{
			/// <summary>
			/// Stores the runtime type handle of TRegStatsClass in FInstanceTypeHandle, tying this
			/// factory to the class it builds.
			/// </summary>
			public TRegStatsClassFactory()
			{
				FInstanceTypeHandle = typeof(TRegStatsClass).TypeHandle;
			}
			
			/// <summary>
			/// Runs once, before first use of this factory type. It builds the singleton Instance
			/// first and only then forces the static constructor of TRegStatsClass, so code in that
			/// constructor already finds Instance set; RunClassConstructor does nothing if that
			/// constructor has already run.
			/// </summary>
			static TRegStatsClassFactory()
			{
				Instance = new TRegStatsClass.TRegStatsClassFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TRegStatsClass).TypeHandle);
			}
			
			/// <summary>
			/// Each call makes a separate TRegStatsClass, returned as Object, so callers cast the
			/// result.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TRegStatsClass();
				return result;
			}
		}
	}
	
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(false)]
	public partial class TRegResultClass : IDisposable
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TRegResultClassFactory : __na21253d601aa31a4612b438b
		{
			/// <summary>
			/// Same pattern for TRegResultClass: only the type handle is recorded, with no
			/// FClassParent, unlike the component factories below.
			/// </summary>
			public TRegResultClassFactory()
			{
				FInstanceTypeHandle = typeof(TRegResultClass).TypeHandle;
			}
			
			/// <summary>
			/// Assigns Instance before forcing the TRegResultClass static constructor, the same
			/// order as the other factories.
			/// </summary>
			static TRegResultClassFactory()
			{
				Instance = new TRegResultClass.TRegResultClassFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TRegResultClass).TypeHandle);
			}
			
			/// <summary>
			/// Only a parameterless overload exists here, matching the argument-free construction
			/// of TRegResultClass.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TRegResultClass();
				return result;
			}
		}
	}
	
	// Hypothesis testing component.
	[ToolboxItem(true)]
	[DesignerCategory("Component")]
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxBitmap(typeof(TMtxHypothesisTest), "TMtxHypothesisTest.bmp")]
	[Designer("Zalveria.Stats.THypTestEditor,Zalveria.Stats")]
	public partial class TMtxHypothesisTest : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxHypothesisTestFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Besides the type handle, sets FClassParent to a value read from the base component
			/// factory type, linking this factory to its parent.
			/// </summary>
			public TMtxHypothesisTestFactory()
			{
				FInstanceTypeHandle = typeof(TMtxHypothesisTest).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxHypothesisTestFactory()
			{
				Instance = new TMtxHypothesisTest.TMtxHypothesisTestFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxHypothesisTest).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the base factory's Component overload, so a caller holding only the base
			/// factory type still gets a TMtxHypothesisTest, with AOwner passed to its constructor.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxHypothesisTest(AOwner);
				return result;
			}
			
			/// <summary>
			/// The container and parameterless overloads are new virtual members rather than
			/// overrides; each passes its argument, if any, straight to the matching constructor.
			/// </summary>
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxHypothesisTest(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxHypothesisTest();
				return result;
			}
		}
	}
	
	// Analysis of variance component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TMtxAnova), "TMtxAnova.bmp")]
	public partial class TMtxAnova : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxAnovaFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Same setup as the other component factories: the TMtxAnova type handle plus the
			/// shared FClassParent value.
			/// </summary>
			public TMtxAnovaFactory()
			{
				FInstanceTypeHandle = typeof(TMtxAnova).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			/// <summary>
			/// Instance is set before the TMtxAnova class constructor is forced to run.
			/// </summary>
			static TMtxAnovaFactory()
			{
				Instance = new TMtxAnova.TMtxAnovaFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxAnova).TypeHandle);
			}
			
			/// <summary>
			/// Reached through the base factory's overridable Component overload as well as
			/// directly.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxAnova(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxAnova(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxAnova();
				return result;
			}
		}
	}
	
	// Non-linear regression component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TMtxNonLinReg), "TMtxNonLinReg.bmp")]
	public partial class TMtxNonLinReg : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxNonLinRegFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Records the TMtxNonLinReg handle and the same parent value as its sibling factories.
			/// </summary>
			public TMtxNonLinRegFactory()
			{
				FInstanceTypeHandle = typeof(TMtxNonLinReg).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxNonLinRegFactory()
			{
				Instance = new TMtxNonLinReg.TMtxNonLinRegFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxNonLinReg).TypeHandle);
			}
			
			/// <summary>
			/// Returns a TMtxNonLinReg owned by AOwner, typed as Object.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxNonLinReg(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxNonLinReg(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxNonLinReg();
				return result;
			}
		}
	}
	
	// Multiple linear regression component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TMtxMulLinReg), "TMtxMulLinReg.bmp")]
	[DesignerCategory("Component")]
	[Designer("Zalveria.Stats.TMulLinRegEditor,Zalveria.Stats")]
	public partial class TMtxMulLinReg : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxMulLinRegFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// TMtxMulLinRegFactory is also the base of TMtxStepwiseRegFactory, so this constructor
			/// runs first whenever that factory is built, and both assignments are then overwritten
			/// there.
			/// </summary>
			public TMtxMulLinRegFactory()
			{
				FInstanceTypeHandle = typeof(TMtxMulLinReg).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			/// <summary>
			/// Once this runs, Instance is the object that the stepwise factory stores as its
			/// FClassParent.
			/// </summary>
			static TMtxMulLinRegFactory()
			{
				Instance = new TMtxMulLinReg.TMtxMulLinRegFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxMulLinReg).TypeHandle);
			}
			
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxMulLinReg(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxMulLinReg(aContainer);
				return result;
			}
			
			/// <summary>
			/// Builds a TMtxMulLinReg with no owner or container.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TMtxMulLinReg();
				return result;
			}
		}
	}
	
	// Principal Component Analysis (PCA) component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxBitmap(typeof(TMtxPCA), "TMtxPCA.bmp")]
	[ToolboxItem(true)]
	public partial class TMtxPCA : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxPCAFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Records the TMtxPCA handle and the shared parent value.
			/// </summary>
			public TMtxPCAFactory()
			{
				FInstanceTypeHandle = typeof(TMtxPCA).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxPCAFactory()
			{
				Instance = new TMtxPCA.TMtxPCAFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxPCA).TypeHandle);
			}
			
			/// <summary>
			/// Returns a TMtxPCA owned by AOwner; the other two overloads differ only in the
			/// constructor they call.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxPCA(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxPCA(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxPCA();
				return result;
			}
		}
	}
	
	// Logistic regression component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxBitmap(typeof(TMtxLogistReg), "TMtxLogistReg.bmp")]
	[ToolboxItem(true)]
	public partial class TMtxLogistReg : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxLogistRegFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Records the TMtxLogistReg handle and the shared parent value.
			/// </summary>
			public TMtxLogistRegFactory()
			{
				FInstanceTypeHandle = typeof(TMtxLogistReg).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxLogistRegFactory()
			{
				Instance = new TMtxLogistReg.TMtxLogistRegFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxLogistReg).TypeHandle);
			}
			
			/// <summary>
			/// Returns a TMtxLogistReg owned by AOwner, typed as Object.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxLogistReg(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxLogistReg(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxLogistReg();
				return result;
			}
		}
	}
	
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class TBinaryTestTable : MarshalByRefObject
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TBinaryTestTableFactory : __na21253d601aa31a4612b438b
		{
			/// <summary>
			/// TBinaryTestTable derives from MarshalByRefObject rather than the component base, so,
			/// like the first two factories, this one records only the type handle.
			/// </summary>
			public TBinaryTestTableFactory()
			{
				FInstanceTypeHandle = typeof(TBinaryTestTable).TypeHandle;
			}
			
			static TBinaryTestTableFactory()
			{
				Instance = new TBinaryTestTable.TBinaryTestTableFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TBinaryTestTable).TypeHandle);
			}
			
			/// <summary>
			/// The only overload here; each call returns a separate TBinaryTestTable.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TBinaryTestTable();
				return result;
			}
		}
	}
	
	// Binary hypothesis test component.
	[ToolboxBitmap(typeof(TMtxBinaryTest), "TMtxBinaryTest.bmp")]
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(true)]
	public partial class TMtxBinaryTest : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxBinaryTestFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Records the TMtxBinaryTest handle and the shared parent value.
			/// </summary>
			public TMtxBinaryTestFactory()
			{
				FInstanceTypeHandle = typeof(TMtxBinaryTest).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxBinaryTestFactory()
			{
				Instance = new TMtxBinaryTest.TMtxBinaryTestFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxBinaryTest).TypeHandle);
			}
			
			/// <summary>
			/// Returns a TMtxBinaryTest owned by AOwner, typed as Object.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxBinaryTest(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxBinaryTest(aContainer);
				return result;
			}
			
			public virtual Object CreateInstance()
			{
				Object result = new TMtxBinaryTest();
				return result;
			}
		}
	}
	
	// Multidimensional scaling component.
	[ToolboxBitmap(typeof(TMtxMDScaling), "TMtxMDScaling.bmp")]
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxItem(true)]
	public partial class TMtxMDScaling : TMtxComponent
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxMDScalingFactory : TMtxComponent.__n3af8200e0d8d4563fc0ee694
		{
			/// <summary>
			/// Records the TMtxMDScaling handle and the shared parent value.
			/// </summary>
			public TMtxMDScalingFactory()
			{
				FInstanceTypeHandle = typeof(TMtxMDScaling).TypeHandle;
				FClassParent = TMtxComponent.__n3af8200e0d8d4563fc0ee694.__nb235c1e93c71e7796b98d39c;
			}
			
			static TMtxMDScalingFactory()
			{
				Instance = new TMtxMDScaling.TMtxMDScalingFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxMDScaling).TypeHandle);
			}
			
			/// <summary>
			/// Returns a TMtxMDScaling owned by AOwner; callers cast the Object result.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxMDScaling(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxMDScaling(aContainer);
				return result;
			}
			
			/// <summary>
			/// Builds a TMtxMDScaling with no owner or container.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TMtxMDScaling();
				return result;
			}
		}
	}
	
	// Stepwise multiple linear regression component.
	[TUnitName("Zalveria.Stats.Single.StatTools")]
	[ToolboxBitmap(typeof(TMtxStepwiseReg), "TMtxStepwiseReg.bmp")]
	[ToolboxItem(true)]
	public partial class TMtxStepwiseReg : TMtxMulLinReg
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TMtxStepwiseRegFactory : TMtxMulLinReg.TMtxMulLinRegFactory
		{
			/// <summary>
			/// By now the base constructor has stored the TMtxMulLinReg handle and the shared
			/// FClassParent value; these two lines replace them with the TMtxStepwiseReg handle and
			/// the multiple linear regression factory's Instance. Reading that Instance runs the
			/// TMtxMulLinRegFactory static constructor first if it has not run yet.
			/// </summary>
			public TMtxStepwiseRegFactory()
			{
				FInstanceTypeHandle = typeof(TMtxStepwiseReg).TypeHandle;
				FClassParent = TMtxMulLinReg.TMtxMulLinRegFactory.Instance;
			}
			
			/// <summary>
			/// Sets this factory's Instance, then forces the TMtxStepwiseReg static constructor, in
			/// the same order as every other factory here.
			/// </summary>
			static TMtxStepwiseRegFactory()
			{
				Instance = new TMtxStepwiseReg.TMtxStepwiseRegFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TMtxStepwiseReg).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the multiple linear regression factory's Component overload, so a caller
			/// holding that base factory type gets a TMtxStepwiseReg.
			/// </summary>
			public override Object CreateInstance(System.ComponentModel.Component AOwner)
			{
				Object result = new TMtxStepwiseReg(AOwner);
				return result;
			}
			
			public virtual Object CreateInstance(System.ComponentModel.IContainer aContainer)
			{
				Object result = new TMtxStepwiseReg(aContainer);
				return result;
			}
			
			/// <summary>
			/// Returns a stepwise component created with no owner or container.
			/// </summary>
			public virtual Object CreateInstance()
			{
				Object result = new TMtxStepwiseReg();
				return result;
			}
		}
	}
}
