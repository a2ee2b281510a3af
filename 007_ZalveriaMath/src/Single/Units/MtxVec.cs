/*
 * Pairs creation with release. CreateIt puts new vectors or matrices into out variables, and
 * FreeIt destroys them and nulls the caller's variable. Enlist and DismissIt bracket direct
 * float-array work on real data: pass the array from Enlist to the DismissIt overload that takes
 * the same object, so edits made in a copy reach it. The multi-argument overloads repeat the
 * single form in argument order.
 */
using System;

namespace Zalveria.Math.Single.Units
{
    /// <summary>
    /// Creation and release of work vectors and matrices, and array access to vector data.
    /// Enlist hands out the values of a vector as a float array: the vector's own storage when it
    /// holds exactly the vector's elements, else a copy. DismissIt with a vector writes a copy back
    /// into the vector; every DismissIt clears the array reference.
    /// </summary>
    public static partial class MtxVec
    {
        public static void CreateIt(out TVec a) { a = new TVec(); }

        public static void CreateIt(out TVec a, out TVec b) { a = new TVec(); b = new TVec(); }

        public static void CreateIt(out TVec a, out TVec b, out TVec c) { a = new TVec(); b = new TVec(); c = new TVec(); }

        public static void CreateIt(out TVec a, out TVec b, out TVec c, out TVec d) { a = new TVec(); b = new TVec(); c = new TVec(); d = new TVec(); }

        public static void CreateIt(out TMtx a) { a = new TMtx(); }

        public static void CreateIt(out TMtx a, out TMtx b) { a = new TMtx(); b = new TMtx(); }

        public static void CreateIt(out TMtx a, out TMtx b, out TMtx c) { a = new TMtx(); b = new TMtx(); c = new TMtx(); }

        public static void CreateIt(out TMtx a, out TMtx b, out TMtx c, out TMtx d) { a = new TMtx(); b = new TMtx(); c = new TMtx(); d = new TMtx(); }

        private static void Release<T>(ref T a) where T : TMtxVecBase
        {
            // ?. skips null, so freeing an already freed variable does nothing; the ref lets it
            // clear the caller's variable.
            a?.Destroy();
            a = null;
        }

        public static void FreeIt(ref TVec a) { Release(ref a); }

        public static void FreeIt(ref TVec a, ref TVec b) { Release(ref a); Release(ref b); }

        public static void FreeIt(ref TVec a, ref TVec b, ref TVec c) { Release(ref a); Release(ref b); Release(ref c); }

        public static void FreeIt(ref TVec a, ref TVec b, ref TVec c, ref TVec d) { Release(ref a); Release(ref b); Release(ref c); Release(ref d); }

        public static void FreeIt(ref TMtx a) { Release(ref a); }

        public static void FreeIt(ref TMtx a, ref TMtx b) { Release(ref a); Release(ref b); }

        public static void FreeIt(ref TMtx a, ref TMtx b, ref TMtx c) { Release(ref a); Release(ref b); Release(ref c); }

        public static void FreeIt(ref TMtx a, ref TMtx b, ref TMtx c, ref TMtx d) { Release(ref a); Release(ref b); Release(ref c); Release(ref d); }

        public static void Enlist(TMtxVec a, ref float[] x)
        {
            a.CheckReal("Enlist");
            // Shares the storage only when the data spans the whole array from index 0, in which
            // case writes go straight into the vector. Offset 0 with length 8 in an 8-element
            // array shares; offset 2 copies instead.
            if (a.FOffset == 0 && a.FSData.Length == a.FLength) x = a.FSData;
            else
            {
                // The copy holds just the FLength elements starting at FOffset.
                x = new float[a.FLength];
                Array.Copy(a.FSData, a.FOffset, x, 0, a.FLength);
            }
        }

        public static void Enlist(TMtxVec a, TMtxVec b, ref float[] x, ref float[] y) { Enlist(a, ref x); Enlist(b, ref y); }

        public static void Enlist(TMtxVec a, TMtxVec b, TMtxVec c, ref float[] x, ref float[] y, ref float[] z) { Enlist(a, ref x); Enlist(b, ref y); Enlist(c, ref z); }

        public static void Enlist(TMtxVec a, TMtxVec b, TMtxVec c, TMtxVec d, ref float[] w, ref float[] x, ref float[] y, ref float[] z) { Enlist(a, ref w); Enlist(b, ref x); Enlist(c, ref y); Enlist(d, ref z); }

        /// <summary>
        /// Only drops the reference; edits made to a copied array are lost.
        /// </summary>
        public static void DismissIt(ref float[] x) { x = null; }

        public static void DismissIt(ref float[] x, ref float[] y) { x = null; y = null; }

        public static void DismissIt(ref float[] x, ref float[] y, ref float[] z) { x = null; y = null; z = null; }

        public static void DismissIt(TMtxVec a, ref float[] x)
        {
            // A shared array needs no write-back, and a null array does nothing. A copy is written
            // from its element 0 into FOffset, at most FLength values, so a longer array is cut
            // off and a shorter one fills only the start.
            if (x != null && !ReferenceEquals(x, a.FSData))
                Array.Copy(x, 0, a.FSData, a.FOffset, System.Math.Min(x.Length, a.FLength));
            // Cleared in every case, so the caller cannot keep editing an array that is no longer
            // written back.
            x = null;
        }

        public static void DismissIt(TMtxVec a, TMtxVec b, ref float[] x, ref float[] y) { DismissIt(a, ref x); DismissIt(b, ref y); }

        public static void DismissIt(TMtxVec a, TMtxVec b, TMtxVec c, ref float[] x, ref float[] y, ref float[] z) { DismissIt(a, ref x); DismissIt(b, ref y); DismissIt(c, ref z); }

        /// <summary>Mean of the elements.</summary>
        public static float Mean(TDenseMtxVec a) { return a.Mean(); }

        /// <summary>Smallest element.</summary>
        public static float Min(TDenseMtxVec a) { return a.Min(); }
    }
}
