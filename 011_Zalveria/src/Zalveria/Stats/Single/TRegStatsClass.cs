using System;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Stats.Single.Units;

namespace Zalveria.Stats.Single
{
    /// <summary>F test of a regression: degrees of freedom, sums of squares, F and its significance.</summary>
    public struct TFStats
    {
        public int dFR, dFE;
        public float SSE, SSR, F, Signif;
    }

    /// <summary>Goodness of fit of a regression (Regress.RegressTest).</summary>
    public struct TRegStats
    {
        public float SSE, SSR, SST, R2, AdjustedR2, ResidualVar;
        public int dfE, dfT;
        public TFStats FStats;
    }

    /// <summary>Regression statistics of TMtxMulLinReg, filled by TRegResultClass.CalculateRegResults.</summary>
    public partial class TRegStatsClass
    {
        internal TRegStats FRegStats;

        public float SSE { get { return FRegStats.SSE; } }
        public float SSR { get { return FRegStats.SSR; } }
        public float SST { get { return FRegStats.SST; } }
        public float R2 { get { return FRegStats.R2; } }
        public float AdjustedR2 { get { return FRegStats.AdjustedR2; } }
        public float ResidualVar { get { return FRegStats.ResidualVar; } }
        public int dfE { get { return FRegStats.dfE; } }
        public int dfT { get { return FRegStats.dfT; } }
        /// <summary>F statistic of the regression and its significance probability.</summary>
        public float F { get { return FRegStats.FStats.F; } }
        public float Signif { get { return FRegStats.FStats.Signif; } }

        public void Dispose() { }
    }

    /// <summary>Results of TMtxMulLinReg: coefficients, fitted values, residuals, coefficient standard errors and confidence intervals.</summary>
    public partial class TRegResultClass
    {
        private readonly TVec FB = new TVec(), FYCalc = new TVec(), FResiduals = new TVec(), FBStdDev = new TVec(), FBConfLow = new TVec(), FBConfHigh = new TVec();

        public TVec B { get { return FB; } }
        public TVec YCalc { get { return FYCalc; } }
        public TVec Residuals { get { return FResiduals; } }
        public TVec BStdDev { get { return FBStdDev; } }
        /// <summary>Lower and upper limits of the (1 - Alpha) confidence intervals of B.</summary>
        public TVec BConfLow { get { return FBConfLow; } }
        public TVec BConfHigh { get { return FBConfHigh; } }

        /// <summary>
        /// From Y, the fitted YCalc and ATA = (A'A)^-1 of the solved regression: fills Stats, the
        /// residuals, the standard errors of B and their (1 - Alpha) confidence intervals.
        /// </summary>
        public void CalculateRegResults(TVec Y, TMtx ATA, TRegStatsClass Stats, bool Constant, TVec Weights, float Alpha)
        {
            Regress.RegressTest(Y, FYCalc, ATA, out Stats.FRegStats, FResiduals, FBStdDev, Constant, Weights);
            float t = Probabilities.StudentCDFInv(1 - 0.5f * Alpha, Stats.dfE);
            FBConfLow.Copy(FB);
            FBConfLow.AddScaled(FBStdDev, -t);
            FBConfHigh.Copy(FB);
            FBConfHigh.AddScaled(FBStdDev, t);
        }

        public void Dispose()
        {
            foreach (TVec v in new[] { FB, FYCalc, FResiduals, FBStdDev, FBConfLow, FBConfHigh }) v.Destroy();
        }
    }
}
