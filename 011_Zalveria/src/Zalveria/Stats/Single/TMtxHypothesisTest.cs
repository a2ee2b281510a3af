/*
 * Wraps a set of one-sample, two-sample and paired hypothesis tests as a component. Each setter
 * routes through Changed. Recalc dispatches on Method to one Statistics routine and stores its
 * verdict, p-value, returned value and confidence interval. Results stay stale, with Dirty set,
 * until Recalc runs, unless AutoUpdate is on and the component is not loading. Data1 and Data2 are
 * owned vectors: they receive copies of the assigned data and are freed by Destroy.
 */
using System;
using System.ComponentModel;
using Zalveria.Math.Single;
using Zalveria.Stats.Single.Units;

namespace Zalveria.Stats.Single
{
	/// <summary>
	/// Runs the hypothesis test chosen by Method on Data1 (and Data2 for the two-sample and paired
	/// tests). Mean is the hypothesised mean or median, Sigma the known or hypothesised standard
	/// deviation. Results are refreshed by Recalc.
	/// </summary>
	public partial class TMtxHypothesisTest : TMtxComponent
	{
		/// <summary>
		/// Owned vectors created in the constructor and destroyed in Destroy. The setters copy into
		/// them rather than replacing them.
		/// </summary>
		internal TVec FData1;
		internal TVec FData2;
		internal THypothesisMethod FMethod;
		internal THypothesisType FHypothesisType;
		internal float FAlpha;
		internal float FMean;
		internal float FSigma;
		internal THypothesisResult FResult;
		internal float FSignif;
		internal float FStatistic;
		/// <summary>
		/// A two-element [low, high] array after construction and after Recalc. Tests that give no
		/// interval leave both values NaN.
		/// </summary>
		internal float[] FConfInt;
		internal bool FDirty;
		internal bool FAutoUpdate;

		/// <summary>Marks the results out of date and recalculates when AutoUpdate is on.</summary>
		internal void Changed()
		{
			FDirty = true;
			// While IsLoading reports true, a property assignment only marks the results dirty, so
			// loading many settings does not run a test for each one.
			if (FAutoUpdate && !IsLoading())
				Recalc();
		}

		public void Recalc()
		{
			// Every result starts as NaN. A method without a case below, or a test that sets no
			// value, leaves NaN rather than the previous run's output.
			THypothesisResult hRes = THypothesisResult.hrNan;
			float Signif = Zalveria.Math.Single.Units.Math387.NAN;
			float[] ConfInt = new float[] { Zalveria.Math.Single.Units.Math387.NAN, Zalveria.Math.Single.Units.Math387.NAN };
			FStatistic = Zalveria.Math.Single.Units.Math387.NAN;
			// The normality tests expect their data sorted ascending; Data1 itself stays as set.
			TVec sorted;
			// This scratch vector is released in the finally block whether or not a test throws.
			Zalveria.Math.Single.Units.MtxVec.CreateIt(out sorted);
			try
			{
				// Only these three methods read the sorted copy; for every other method it stays
				// empty.
				if (FMethod == THypothesisMethod.hmShapiroFrancia || FMethod == THypothesisMethod.hmShapiroWilks || FMethod == THypothesisMethod.hmAndersonDarling)
				{
					sorted.Copy(FData1);
					sorted.SortAscend();
				}
				switch (FMethod)
				{
					case THypothesisMethod.hmSignTest:
						FStatistic = Statistics.SignTest(FData1, FMean, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmSignTestPaired:
						FStatistic = Statistics.SignTest(FData1, FData2, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmWilcoxonSign:
						FStatistic = Statistics.WilcoxonSign(FData1, FMean, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmWilcoxonSignPaired:
						FStatistic = Statistics.WilcoxonSign(FData1, FData2, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmZTest:
						FStatistic = Statistics.ZTest(FData1, FMean, FSigma, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmTTest1:
						FStatistic = Statistics.tTest(FData1, FMean, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmTTest2Pooled:
						FStatistic = Statistics.tTest(FData1, FData2, out hRes, out Signif, out ConfInt, false, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmTTest2Paired:
						FStatistic = Statistics.tTest(FData1, FData2, out hRes, out Signif, out ConfInt, true, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmChiSquareTest:
						// The return value is discarded, so FStatistic stays NaN. Here Sigma
						// serves as the hypothesised standard deviation.
						Statistics.ChiSquareTest(FData1, FSigma, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						FStatistic = Zalveria.Math.Single.Units.Math387.NAN;
						break;
					case THypothesisMethod.hmFTest:
						FStatistic = Statistics.FTest(FData1, FData2, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmMannWhitney:
						FStatistic = Statistics.MannWhitneyTest(FData1, FData2, out hRes, out Signif, out ConfInt, FHypothesisType, FAlpha);
						break;
					// These normality tests give no confidence interval, so ConfInt keeps its NaN
					// pair.
					case THypothesisMethod.hmShapiroFrancia:
						FStatistic = Statistics.ShapiroFrancia(sorted, out hRes, out Signif, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmShapiroWilks:
						FStatistic = Statistics.ShapiroWilks(sorted, out hRes, out Signif, FHypothesisType, FAlpha);
						break;
					case THypothesisMethod.hmAndersonDarling:
						FStatistic = Statistics.AndersonDarling(sorted, TDistribution.dsNormal, out hRes, out Signif, FAlpha);
						break;
				}
			}
			finally
			{
				Zalveria.Math.Single.Units.MtxVec.FreeIt(ref sorted);
				// Results are stored even when a test throws. Each value keeps what its local
				// held, which is NaN unless the test had already set it; Dirty is cleared, and the
				// exception still propagates.
				FResult = hRes;
				FSignif = Signif;
				// Guards against a test returning a null interval, so ConfInt is never null.
				FConfInt = ConfInt ?? new float[] { Zalveria.Math.Single.Units.Math387.NAN, Zalveria.Math.Single.Units.Math387.NAN };
				FDirty = false;
			}
		}

		/// <summary>
		/// FMean is left at 0, which matches its DefaultValue.
		/// </summary>
		public TMtxHypothesisTest(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			FData1 = new TVec();
			FData2 = new TVec();
			FMethod = THypothesisMethod.hmTTest1;
			FHypothesisType = THypothesisType.htTwoTailed;
			FAlpha = 0.05f;
			FSigma = 1;
			FResult = THypothesisResult.hrNan;
			FSignif = Zalveria.Math.Single.Units.Math387.NAN;
			FStatistic = Zalveria.Math.Single.Units.Math387.NAN;
			FConfInt = new float[] { Zalveria.Math.Single.Units.Math387.NAN, Zalveria.Math.Single.Units.Math387.NAN };
		}

		/// <summary>
		/// Chains through the parameterless constructor and the null-owner constructor before the
		/// component is added to the container.
		/// </summary>
		public TMtxHypothesisTest(System.ComponentModel.IContainer aContainer) : this()
		{
			aContainer.Add(this);
		}

		public TMtxHypothesisTest()
			: this((System.ComponentModel.Component)null)
		{
			Site = null;
		}

		public override void Destroy()
		{
			// The Disposed_ flag turns repeated calls into no-ops. The data vectors are destroyed
			// before the base class runs its own teardown.
			if (!Disposed_)
			{
				FData1.Destroy();
				FData2.Destroy();
				base.Destroy();
				Disposed_ = true;
			}
		}

		/// <summary>First sample; it is copied (null is ignored).</summary>
		public TVec Data1
		{
			// Returns the internal vector itself. Editing it in place changes the test data
			// without calling Changed, so neither Dirty nor AutoUpdate notices.
			get { return FData1; }
			// A null value keeps the current data but still marks the results dirty and may
			// trigger a recalculation.
			set { if (value != null) FData1.Copy(value); Changed(); }
		}

		/// <summary>Second sample of the two-sample and paired tests; it is copied.</summary>
		public TVec Data2
		{
			get { return FData2; }
			set { if (value != null) FData2.Copy(value); Changed(); }
		}

		[Category("Settings")]
		[DefaultValue(THypothesisMethod.hmTTest1)]
		[Description("Hypothesis test to perform.")]
		public THypothesisMethod Method
		{
			get { return FMethod; }
			set { FMethod = value; Changed(); }
		}

		[Category("Settings")]
		[DefaultValue(THypothesisType.htTwoTailed)]
		[Description("Two-tailed, right-tailed or left-tailed test.")]
		public THypothesisType HypothesisType
		{
			get { return FHypothesisType; }
			set { FHypothesisType = value; Changed(); }
		}

		[Category("Settings")]
		[DefaultValue(0.05f)]
		[Description("Significance level of the test.")]
		public float Alpha
		{
			get { return FAlpha; }
			set { FAlpha = value; Changed(); }
		}

		[Category("Settings")]
		[DefaultValue(0f)]
		[Description("Hypothesised mean (median for the sign and Wilcoxon tests).")]
		public float Mean
		{
			get { return FMean; }
			set { FMean = value; Changed(); }
		}

		[Category("Settings")]
		[DefaultValue(1f)]
		[Description("Known standard deviation (Z test) or hypothesised standard deviation (chi-square test).")]
		public float Sigma
		{
			get { return FSigma; }
			set { FSigma = value; Changed(); }
		}

		[DefaultValue(false)]
		[Description("If true, any changes to component properties will trigger the Recalc method.")]
		public bool AutoUpdate
		{
			get { return FAutoUpdate; }
			// Turning AutoUpdate on recalculates at once; turning it off leaves the results as
			// they are.
			set { FAutoUpdate = value; if (FAutoUpdate && !IsLoading()) Recalc(); }
		}

		[Browsable(false)]
		public bool Dirty
		{
			get { return FDirty; }
			// Writable from outside, so callers can set or clear the flag without recalculating.
			set { FDirty = value; }
		}

		/// <summary>Test result: reject, do not reject, or NaN when it could not be computed.</summary>
		[Browsable(false)]
		public THypothesisResult Result { get { return FResult; } }

		/// <summary>Significance probability (p-value).</summary>
		[Browsable(false)]
		public float Signif { get { return FSignif; } }

		/// <summary>
		/// Value the test function returned (the test statistic or estimate; for the pooled t test the
		/// confidence-interval half-width, and NaN for the chi-square test, which returns none).
		/// </summary>
		[Browsable(false)]
		public float Statistic { get { return FStatistic; } }

		/// <summary>Confidence interval [low, high] the test function returned.</summary>
		[Browsable(false)]
		public float[] ConfInt { get { return FConfInt; } }
	}
}
