using System;

namespace Zalveria.Math.Single.Units
{
    // Delphi units of the core library. Unit start-up code forces their class constructors to run
    // (RuntimeHelpers.RunClassConstructor); they hold no routines of their own here.

    public static class AbstractMtxVec { }

    public static class MtxVecBase { }

    public static class MtxVecInt { }

    public static class MtxBaseComp { }

    public static class MtxStrings { }

    public static class Validation { }

    /// <summary>Numeric helpers.</summary>
    public static partial class MtxVecUtils
    {
        /// <summary>Rounds to the nearest integer, halves away from zero.</summary>
        public static int aRound(float x)
        {
            // Like Delphi, a result beyond the Integer range keeps its low 32 bits.
            return unchecked((int)(long)System.Math.Round(x, MidpointRounding.AwayFromZero));
        }
    }
}
