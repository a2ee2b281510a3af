namespace Zalveria.Stats.Single
{
    /// <summary>One-way ANOVA table: between groups (1), within groups (2) and total.</summary>
    public struct TANOVA1Result
    {
        public float SS1, SS2, SSTotal;
        public int Deg1, Deg2, DegTotal;
        public float MS1, MS2;
        /// <summary>F statistic and its critical value at the chosen alpha.</summary>
        public float FDist, FCrit;
    }

    /// <summary>
    /// Two-way ANOVA table: rows (1), columns (2), interaction (3, NaN without replications),
    /// error (4) and total.
    /// </summary>
    public struct TANOVA2Result
    {
        public float SS1, SS2, SS3, SS4, SSTotal;
        public float Deg1, Deg2, Deg3, Deg4, DegTotal;
        public float MS1, MS2, MS3, MS4;
        /// <summary>F statistics of rows, columns and interaction, and their critical values.</summary>
        public float FDist1, FDist2, FDist3, FCrit1, FCrit2, FCrit3;
    }
}
