using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Base of all vectors and matrices: the number of elements and the sub-range window. A sub-range
    /// (SetSubRange) makes the object work on Len elements of its own data starting at Index, until
    /// SetFullRange (or SetSubRange()) restores the full data. The index of a sub-range is always
    /// relative to the full data.
    /// </summary>
    public abstract partial class TMtxVecBase : IDisposable
    {
        internal int FLength;
        internal int FOffset;
        internal int[] FIData;
        private bool FSubRanged;
        private int FFullLength;
        private int FFullOffset;

        /// <summary>Number of elements.</summary>
        public int Length
        {
            get { return FLength; }
            set { SetLength(value); }
        }

        /// <summary>Changes the number of elements, keeping the values that fit.</summary>
        protected abstract void SetLength(int value);

        /// <summary>True while a sub-range is set.</summary>
        public bool IsSubRange { get { return FSubRanged; } }

        /// <summary>Fails when a sub-ranged object would have to change its size.</summary>
        internal void CheckResizable(int newLength)
        {
            if (FSubRanged && newLength != FLength)
                Math387.ERaise("Can not resize a vector or matrix while a sub-range is set");
        }

        /// <summary>Works on Len elements starting at Index of the full data.</summary>
        public virtual void SetSubRange(int Index, int Len)
        {
            if (!FSubRanged)
            {
                FFullLength = FLength;
                FFullOffset = FOffset;
                SaveFullState();
                FSubRanged = true;
            }
            if (Len < 0) Len = FFullLength - Index;
            if (Index < 0 || Index + Len > FFullLength)
                Math387.ERaise("SetSubRange: Index + Len exceeds the length of the data");
            FOffset = FFullOffset + Index;
            FLength = Len;
        }

        /// <summary>Restores the full data.</summary>
        public void SetSubRange()
        {
            SetFullRange();
        }

        /// <summary>Works on the elements from StartIndex to StopIndex, both included.</summary>
        public void SetSubIndex(int StartIndex, int StopIndex)
        {
            SetSubRange(StartIndex, StopIndex - StartIndex + 1);
        }

        /// <summary>Restores the full data after SetSubRange.</summary>
        public virtual void SetFullRange()
        {
            if (!FSubRanged) return;
            FLength = FFullLength;
            FOffset = FFullOffset;
            FSubRanged = false;
            RestoreFullState();
        }

        /// <summary>Lets a derived class keep more of its state (matrix dimensions) across a sub-range.</summary>
        protected virtual void SaveFullState() { }

        protected virtual void RestoreFullState() { }

        /// <summary>Resolves Len = -1 (to the end) and checks that Index..Index+Len-1 lies inside the data.</summary>
        internal void CheckRange(int Index, ref int Len)
        {
            if (Len < 0) Len = FLength - Index;
            if (Index < 0 || Index + Len > FLength)
                Math387.ERaise("Index out of range: Index = " + Index + ", Len = " + Len + ", Length = " + FLength);
        }

        /// <summary>Integer view of the elements (sort indexes, counts).</summary>
        public TIntValues IValues
        {
            get
            {
                EnsureIData();
                return new TIntValues(this);
            }
        }

        internal void EnsureIData()
        {
            int need = FOffset + FLength;
            if (FIData == null) FIData = new int[need];
            else if (FIData.Length < need) Array.Resize(ref FIData, need);
        }

        /// <summary>Releases the data.</summary>
        public virtual void Destroy()
        {
            SetFullRange();
            SetLength(0);
        }

        public void Dispose()
        {
            Destroy();
        }
    }

    /// <summary>Element access of a real vector or matrix: [i] in the data, [row, col] in a matrix.
    /// Of complex data, [i] reads and writes (and [row, col] writes along a row) the floats of the (re, im) pairs
    /// in turn: [0] is the real part of the first element (the 010 callers read a complex vector's first real
    /// part so, and GridServices fills complex data so).</summary>
    public sealed class TFloatValues
    {
        private readonly TMtxVec owner;

        internal TFloatValues(TMtxVec owner) { this.owner = owner; }

        public float this[int i]
        {
            get
            {
                if (owner.FComplex && i >= 0) { TCplx c = owner.FCData[owner.ElementIndex(i >> 1)]; return (i & 1) == 0 ? c.Re : c.Im; }
                return owner.FSData[owner.ElementIndex(i)];
            }
            set
            {
                if (owner.FComplex && i >= 0) { int k = owner.ElementIndex(i >> 1); if ((i & 1) == 0) owner.FCData[k].Re = value; else owner.FCData[k].Im = value; }
                else owner.FSData[owner.ElementIndex(i)] = value;
            }
        }

        public float this[int row, int col]
        {
            get { return owner.FSData[owner.ElementIndex(row, col)]; }
            set { if (!owner.FComplex) owner.FSData[owner.ElementIndex(row, col)] = value; else if ((col & 1) == 0) owner.FCData[owner.ElementIndex(row, col >> 1)].Re = value; else owner.FCData[owner.ElementIndex(row, col >> 1)].Im = value; }
        }

        public float get_Items(int i) { return this[i]; }

        public void set_Items(int i, float value) { this[i] = value; }

        public float get_Items(int row, int col) { return this[row, col]; }

        public void set_Items(int row, int col, float value) { this[row, col] = value; }
    }

    /// <summary>Element access of a complex vector or matrix.</summary>
    public sealed class TCplxValues
    {
        private readonly TMtxVec owner;

        internal TCplxValues(TMtxVec owner) { this.owner = owner; }

        public TCplx this[int i]
        {
            get { return owner.FCData[owner.ElementIndex(i)]; }
            set { owner.FCData[owner.ElementIndex(i)] = value; }
        }

        public TCplx this[int row, int col]
        {
            get { return owner.FCData[owner.ElementIndex(row, col)]; }
            set { owner.FCData[owner.ElementIndex(row, col)] = value; }
        }

        public TCplx get_Items(int i) { return this[i]; }

        public void set_Items(int i, TCplx value) { this[i] = value; }
    }

    /// <summary>Element access of the integer data.</summary>
    public sealed class TIntValues
    {
        private readonly TMtxVecBase owner;

        internal TIntValues(TMtxVecBase owner) { this.owner = owner; }

        private int Index(int i)
        {
            if ((uint)i >= (uint)owner.FLength) throw new IndexOutOfRangeException("Index " + i + " out of range, Length = " + owner.FLength);
            return owner.FOffset + i;
        }

        public int this[int i]
        {
            get { return owner.FIData[Index(i)]; }
            set { owner.FIData[Index(i)] = value; }
        }

        public int get_Items(int i) { return this[i]; }

        public void set_Items(int i, int value) { this[i] = value; }
    }
}
