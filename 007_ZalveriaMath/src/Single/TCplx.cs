/*
 * Plain value pair of floats with an implicit widening from a real number.
 */
using System.Globalization;

namespace Zalveria.Math.Single
{
    /// <summary>Single precision complex number.</summary>
    public struct TCplx
    {
        public float Re;
        public float Im;

        public TCplx(float re, float im)
        {
            Re = re;
            Im = im;
        }

        public static implicit operator TCplx(float re) { return new TCplx(re, 0); }

        public override string ToString()
        {
            // Uses the invariant culture; for example, (1.5, -2) gives "1.5-2i".
            return Re.ToString(CultureInfo.InvariantCulture) + (Im < 0 ? "-" : "+") + System.Math.Abs(Im).ToString(CultureInfo.InvariantCulture) + "i";
        }
    }
}
