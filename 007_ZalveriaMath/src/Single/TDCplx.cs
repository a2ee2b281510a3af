using System.Runtime.InteropServices;

namespace Zalveria.Math.Single
{
    /// <summary>Double precision complex number (an accumulator for single precision sums; laid out as two doubles).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TDCplx
    {
        public double Re;
        public double Im;

        public TDCplx(double re, double im)
        {
            Re = re;
            Im = im;
        }
    }
}
