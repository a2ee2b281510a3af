/*
 * Integer vector whose values sit in IData starting at FOffset. SetLength resizes the array and
 * records the length, Size chains SetLength and returns the vector, and SetZero clears FLength
 * elements from the offset.
 */
using System;

namespace Zalveria.Math.Single
{
    /// <summary>Vector of 32-bit integers (counts, indexes).</summary>
    public partial class TVecInt : TMtxVecBase
    {
        public TVecInt()
        {
            FIData = new int[0];
        }

        /// <summary>The integer data array; element i is at DataIndex(i).</summary>
        public int[] IData { get { return FIData; } }

        /// <summary>
        /// Maps logical to array index: with FOffset 2, element 0 is IData[2].
        /// </summary>
        public int DataIndex(int i) { return FOffset + i; }

        protected override void SetLength(int value)
        {
            if (value < 0) Units.Math387.ERaise("Length can not be negative: " + value);
            CheckResizable(value);
            Array.Resize(ref FIData, value);
            FLength = value;
        }

        public TVecInt Size(int ALength, TIntPrecision Precision)
        {
            SetLength(ALength);
            return this;
        }

        public TVecInt SetZero()
        {
            Array.Clear(FIData, FOffset, FLength);
            return this;
        }
    }
}
