using System;

namespace Zalveria.Math.Single.Units
{
    // Scalar routines in the double and int forms that the chart series (001/002) call.
    public static partial class Math387
    {
        /// <summary>Value clamped to the range [AMin, AMax].</summary>
        public static int EnsureRange(int AMin, int Value, int AMax)
        {
            return Value < AMin ? AMin : (Value > AMax ? AMax : Value);
        }

        public static double EnsureRange(double AMin, double Value, double AMax)
        {
            return Value < AMin ? AMin : (Value > AMax ? AMax : Value);
        }

        public static double Floor(double x) { return System.Math.Floor(x); }

        /// <summary>X as text in the .NET numeric format Format (general format when Format is empty).</summary>
        public static string FormatSample(string Format, double X)
        {
            return X.ToString(string.IsNullOrEmpty(Format) ? "G" : Format);
        }
    }

    public static partial class MtxVec
    {
        /// <summary>The values of a real vector or matrix as a new double array.</summary>
        public static void Enlist(TMtxVec a, ref double[] x)
        {
            a.CopyToArray(ref x);
        }

        public static void DismissIt(ref double[] x) { x = null; }
    }
}
