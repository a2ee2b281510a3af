/*
 * Holds the four counts of a 2x2 test table. From them it derives row, column and grand totals,
 * the sensitivity and specificity ratios, and confidence bounds for those ratios. Totals are
 * recomputed from the count fields on every read, so there is no cached state to keep in step.
 * FPaired and FAlpha are written by the owning TMtxBinaryTest. FPaired chooses which total each
 * ratio divides by, and FAlpha sets the interval width. Each Get…CI method pairs a ratio with the
 * same total it was computed over and passes both to CalcCI.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Zalveria.Math.Single;
using System.Runtime.InteropServices;
using Zalveria.Math.Single.Units;
namespace Zalveria.Stats.Single
{
	public partial class TBinaryTestTable : System.MarshalByRefObject
	{
		/// <summary>
		/// The four cell counts. Every total and ratio below is computed from them on read, and the
		/// setters store any value as given, including negatives.
		/// </summary>
		internal Int32 FF0;
		internal Int32 FF1;
		internal Int32 FT0;
		internal Int32 FT1;
		/// <summary>
		/// Written by TMtxBinaryTest, not by Assign. When true, Sp1 and Sp2 return NaN, and Se1 and
		/// Se2 divide by the grand total instead of a row or column total.
		/// </summary>
		protected internal Boolean FPaired;
		/// <summary>
		/// Two-sided level read by CalcCI and also written by the owner. At 0.05 the quantile used
		/// is the normal 0.975 point, about 1.96.
		/// </summary>
		protected internal float FAlpha;

		internal void SetF0([In] Int32 Value)
		{
			FF0 = Value; 
		}

		internal void SetF1([In] Int32 Value)
		{
			FF1 = Value; 
		}

		internal void SetT0([In] Int32 Value)
		{
			FT0 = Value; 
		}

		internal void SetT1([In] Int32 Value)
		{
			FT1 = Value; 
		}

		internal Int32 GetN1()
		{
			return FT1 + FT0; 
		}

		internal Int32 GetN0()
		{
			return FF1 + FF0; 
		}

		internal Int32 GetM1()
		{
			return FT1 + FF1; 
		}

		internal Int32 GetM0()
		{
			return FT0 + FF0; 
		}

		internal Int32 GetN()
		{
			return FT1 + FT0 + FF1 + FF0; 
		}

		/// <summary>
		/// Paired mode divides the first-row total by the grand total; unpaired mode divides T1 by
		/// the first-row total. The result starts as NaN, so an empty denominator returns NaN, e.g.
		/// unpaired with T1 = T0 = 0.
		/// </summary>
		internal float GetSe1()
		{
			var Result = Math387.NAN;
			if (FPaired)
			{
				if (N > 0)
				{
					Result = (float)N1 / N; 
				}
			}
			else
			{
				if (N1 > 0)
				{
					Result = (float)FT1 / N1; 
				}
			}
			return Result;
		}

		/// <summary>
		/// Same pattern as Se1 but over the first column: paired M1/N, otherwise T1/M1.
		/// </summary>
		internal float GetSe2()
		{
			var Result = Math387.NAN;
			if (FPaired)
			{
				if (N > 0)
				{
					Result = (float)M1 / N; 
				}
			}
			else
			{
				if (M1 > 0)
				{
					Result = (float)FT1 / M1; 
				}
			}
			return Result;
		}

		internal float GetSp1()
		{
			var Result = Math387.NAN;
			// Specificity is computed only for unpaired tables. Paired mode, or F1 = F0 = 0,
			// returns NaN.
			if ((!FPaired) && (N0 > 0))
			{
				Result = (float)FF0 / N0; 
			}
			return Result;
		}

		internal float GetSp2()
		{
			var Result = Math387.NAN;
			if ((!FPaired) && (M0 > 0))
			{
				Result = (float)FF0 / M0; 
			}
			return Result;
		}

		/// <summary>
		/// Wilson score interval. The centre is (s + u²/2n)/(1 + u²/n) and the half-width is
		/// u·sqrt((s(1−s) + u²/4n)/n)/(1 + u²/n), where u is the upper normal quantile for alpha/2.
		/// Example with s = 0.8, n = 100, u ≈ 1.96: the denominator is 1.0384 and the half-width
		/// term is 0.0807, giving about 0.711 to 0.867. A NaN s, or n = 0, gives NaN bounds.
		/// </summary>
		internal void CalcCI(float s, Int32 n, out float[] CI)
		{
			CI = new float[2];
			var uAlpha = Probabilities.NormalCDFInv((float)(1 - 0.5 * FAlpha), 0.0F, 1.0F);
			var denominator = (float)(1 + uAlpha * uAlpha / n);
			var halfWidth = (float)(uAlpha * System.Math.Sqrt((s * (1 - s) + 0.25 * (uAlpha * uAlpha) / n) / n)); 
			CI[1] = (float)((s + 0.5 * (uAlpha * uAlpha) / n + halfWidth) / denominator);
			CI[0] = (float)((s + 0.5 * (uAlpha * uAlpha) / n - halfWidth) / denominator);
		}

		/// <summary>
		/// Copies only the four counts, through the property setters. The target's FPaired and
		/// FAlpha are kept, and a Source of another type, or null, changes nothing.
		/// </summary>
		public void Assign(System.MarshalByRefObject Source)
		{
			if (Source is TBinaryTestTable)
			{
				T1 = (Source as TBinaryTestTable).T1;
				T0 = (Source as TBinaryTestTable).T0;
				F1 = (Source as TBinaryTestTable).F1;
				F0 = (Source as TBinaryTestTable).F0;
			}
		}

		[Description("Returns first row total (T1+T0).")]
		[Browsable(false)]
		public Int32 N1
		{
			get { return GetN1(); }
		}

		[Browsable(false)]
		[Description("Returns second row total (F1+F0).")]
		public Int32 N0
		{
			get { return GetN0(); }
		}

		[Browsable(false)]
		[Description("Returns first column total (T1+F1).")]
		public Int32 M1
		{
			get { return GetM1(); }
		}

		[Browsable(false)]
		[Description("Returns second column total (T0+F0).")]
		public Int32 M0
		{
			get { return GetM0(); }
		}

		[Description("Returns table grand total (T1+T0+F1+F0).")]
		[Browsable(false)]
		public Int32 N
		{
			get { return GetN(); }
		}

		[Description("Returns test sensitivity.")]
		[Browsable(false)]
		public float Se1
		{
			get { return GetSe1(); }
		}

		[Browsable(false)]
		[Description("Returns test sensitivity.")]
		public float Se2
		{
			get { return GetSe2(); }
		}

		[Description("Returns test specificity.")]
		[Browsable(false)]
		public float Sp1
		{
			get { return GetSp1(); }
		}

		[Description("Returns test specificity.")]
		[Browsable(false)]
		public float Sp2
		{
			get { return GetSp2(); }
		}

		/// <summary>
		/// Uses the same denominator Se1 divided by, so n matches the proportion: N when paired, N1
		/// otherwise.
		/// </summary>
		public void GetSe1CI([Out] out float Bottom, [Out] out float Top)
		{
			float[] CI;
			CI = new float[2];
			if (FPaired)
			{
				CalcCI(Se1, N, out CI); 
			}
			else
			{
				CalcCI(Se1, N1, out CI); 
			}
			Bottom = CI[0];
			Top = CI[1];
		}

		public void GetSe2CI([Out] out float Bottom, [Out] out float Top)
		{
			float[] CI;
			CI = new float[2];
			if (FPaired)
			{
				CalcCI(Se2, N, out CI); 
			}
			else
			{
				CalcCI(Se2, M1, out CI); 
			}
			Bottom = CI[0];
			Top = CI[1];
		}

		/// <summary>
		/// In paired mode Sp1 is NaN, so both bounds come out NaN.
		/// </summary>
		public void GetSp1CI([Out] out float Bottom, [Out] out float Top)
		{
			float[] CI;
			CI = new float[2];
			CalcCI(Sp1, N0, out CI);
			Bottom = CI[0];
			Top = CI[1];
		}

		public void GetSp2CI([Out] out float Bottom, [Out] out float Top)
		{
			float[] CI;
			CI = new float[2];
			CalcCI(Sp2, M0, out CI);
			Bottom = CI[0];
			Top = CI[1];
		}

		[Browsable(true)]
		[Description("Number of true positive values.")]
		public Int32 T1
		{
			get { return FT1; }
			set { SetT1(value); }
		}

		[Browsable(true)]
		[Description("Number of true negative values.")]
		public Int32 T0
		{
			get { return FT0; }
			set { SetT0(value); }
		}

		[Description("Number of false positive values.")]
		[Browsable(true)]
		public Int32 F1
		{
			get { return FF1; }
			set { SetF1(value); }
		}

		[Description("Number of false negative values.")]
		[Browsable(true)]
		public Int32 F0
		{
			get { return FF0; }
			set { SetF0(value); }
		}
	}
}
