// Stand-in for the Delphi-style runtime (Borland.Delphi, Borland.Delphi.Units.System) that the
// project's code was written against. Only the members that the project calls are here, each doing
// the plain work its name says.
using System.Text;

namespace Borland.Delphi
{
    /// <summary>Names the Delphi unit a type was declared in.</summary>
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false)]
    public sealed class TUnitNameAttribute : System.Attribute
    {
        public TUnitNameAttribute(string unitName) { UnitName = unitName; }

        public string UnitName { get; }
    }

    /// <summary>The 32-bit Windows BOOL: any non-zero value is true.</summary>
    public struct LongBool
    {
        private int value;

        public static implicit operator bool(LongBool b) { return b.value != 0; }

        public static implicit operator LongBool(bool b) { return new LongBool { value = b ? -1 : 0 }; }
    }

    /// <summary>Marks a parameter or field that holds a Windows handle (HANDLE-sized integer).</summary>
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false)]
    public sealed class THandleAttribute : System.Attribute
    {
    }

    /// <summary>Delphi date-time: days since 30 December 1899, the time of day as the fraction.</summary>
    public struct TDateTime
    {
        public double Value;

        public static explicit operator TDateTime(System.DateTime d) { return new TDateTime { Value = d.ToOADate() }; }

        /// <summary>The difference in days.</summary>
        public static double operator -(TDateTime a, TDateTime b) { return a.Value - b.Value; }
    }

    /// <summary>The TObject methods that every class has in Delphi.</summary>
    public static class TObjectHelper
    {
        public static void Free(object obj)
        {
            if (obj is System.IDisposable d) d.Dispose();
        }

        public static string ClassName(object obj) { return obj.GetType().Name; }

        public static System.Type ClassType(object obj) { return obj?.GetType(); }
    }

    /// <summary>Base of the class-reference (meta class) objects: the class it creates and its parent's meta class.</summary>
    public class __na21253d601aa31a4612b438b
    {
        public System.RuntimeTypeHandle FInstanceTypeHandle;

        public __na21253d601aa31a4612b438b FClassParent;

        /// <summary>The most recently created meta class object; one slot shared by all meta classes.</summary>
        public static __na21253d601aa31a4612b438b Instance;

        /// <summary>Virtual constructor: creates an instance of the class this meta class stands for.</summary>
        public virtual object __n44d8890f883820620ec58307()
        {
            return System.Activator.CreateInstance(System.Type.GetTypeFromHandle(FInstanceTypeHandle));
        }
    }
}

namespace Borland.Delphi.Units
{
    /// <summary>The routines of Delphi's System unit.</summary>
    public static class System
    {
        private static readonly global::System.Random random = new global::System.Random();

        /// <summary>The exception object being handled.</summary>
        public static global::System.Exception __n27183e02080b4dd4d85181a9 { get; set; }

        /// <summary>Round: to the nearest integer, halves to even.</summary>
        public static long __nc995c433d07adee8dfab3c3e(double x) { return (long)global::System.Math.Round(x); }

        public static double Sqrt(double x) { return global::System.Math.Sqrt(x); }

        public static double Ln(double x) { return global::System.Math.Log(x); }

        public static double Exp(double x) { return global::System.Math.Exp(x); }

        public static double Sin(double x) { return global::System.Math.Sin(x); }

        public static double Cos(double x) { return global::System.Math.Cos(x); }

        public static double ArcTan(double x) { return global::System.Math.Atan(x); }

        public static long Trunc(double x) { return (long)global::System.Math.Truncate(x); }

        public static double Frac(double x) { return x - global::System.Math.Truncate(x); }

        /// <summary>1-based position of SubStr in S, 0 when absent.</summary>
        public static int Pos(string SubStr, string S) { return S.IndexOf(SubStr, global::System.StringComparison.Ordinal) + 1; }

        public static byte[] BytesOf(string S) { return Encoding.Default.GetBytes(S); }

        /// <summary>Uniform random number in [0, 1).</summary>
        public static double Random() { return random.NextDouble(); }
    }
}
