using System;
using System.Collections.Generic;
using System.Drawing;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>How PixelDownSample groups the samples into pixel columns.</summary>
    public enum TEquidistantSample
    {
        /// <summary>The spacing of the X values is not known: columns span equal X ranges.</summary>
        Unknown,
        /// <summary>The X values given set their own spacing: columns span equal X ranges.</summary>
        own,
        /// <summary>The X values are equidistant: columns hold equal numbers of samples.</summary>
        self,
        /// <summary>The samples are equidistant: Width equal groups of samples, each giving its largest and smallest sample.</summary>
        csUseFirst
    }

    /// <summary>Interpolation of TMtx.PixelResample.</summary>
    public enum TPixelDownSample { Bilinear }

    /// <summary>Rounding of values copied to integer arrays.</summary>
    public enum TRounding { rnTrunc }

    // Members the chart series (001/002 Zalveria.Math.Tee) call: data exchange with double and byte
    // arrays, views of other vectors, down-sampling for the screen and colour-map helpers.
    public abstract partial class TMtxVec
    {
        /// <summary>Copies the values to Dst, which is made Length long unless it already is.</summary>
        public void CopyToArray(ref double[] Dst)
        {
            CheckReal("CopyToArray");
            if (Dst == null || Dst.Length != FLength) Dst = new double[FLength];
            for (int i = 0; i < FLength; i++) Dst[i] = FSData[FOffset + i];
        }

        /// <summary>Copies Len values from Index on to Dst from DstIndex on, truncated and limited to 0..255.</summary>
        public void CopyToArray(ref byte[] Dst, TRounding Rounding, int DstIndex, int Index, int Len)
        {
            CheckReal("CopyToArray");
            CheckRange(Index, ref Len);
            if (Dst == null) Dst = new byte[DstIndex + Len];
            for (int i = 0; i < Len; i++) Dst[DstIndex + i] = (byte)System.Math.Max(0, System.Math.Min(255, System.Math.Truncate(FSData[FOffset + Index + i])));
        }

        public TMtxVec CopyFromArray(double[] Src, int ArrayIndex, int Index, int Len)
        {
            CheckReal("CopyFromArray");
            CheckRange(Index, ref Len);
            for (int i = 0; i < Len; i++) FSData[FOffset + Index + i] = (float)Src[ArrayIndex + i];
            return this;
        }

        /// <summary>Sizes to Src.Length and keeps Src as the integer values (IValues).</summary>
        public TMtxVec CopyBinaryFromArray(int[] Src)
        {
            SizeData(Src.Length, false);
            EnsureIData();
            Array.Copy(Src, 0, FIData, FOffset, Src.Length);
            return this;
        }

        /// <summary>The values truncated towards zero, into Dst (made Length long unless it already is).</summary>
        public void Trunc(ref int[] Dst)
        {
            CheckReal("Trunc");
            if (Dst == null || Dst.Length != FLength) Dst = new int[FLength];
            for (int i = 0; i < FLength; i++) Dst[i] = (int)System.Math.Truncate(FSData[FOffset + i]);
        }

        /// <summary>this[Indexes[i]] = Src[i]; Indexes holds integers (IsInteger) or whole numbers.</summary>
        public TMtxVec ScatterByIndexes(TMtxVec Src, TMtxVec Indexes)
        {
            for (int i = 0; i < Src.Length; i++)
                Values[Indexes.IsInteger ? Indexes.FIData[Indexes.FOffset + i] : (int)Indexes.Values[i]] = Src.Values[i];
            return this;
        }

        /// <summary>this[Index + i * Incr] = Src[i] for every element of Src.</summary>
        public TMtxVec ScatterByIncr(TMtxVec Src, int Incr, int Index)
        {
            for (int i = 0; i < Src.Length; i++) Values[Index + i * Incr] = Src.Values[i];
            return this;
        }

        public void MaxMin(out double AMax, out double AMin)
        {
            float max, min;
            MaxMin(out max, out min);
            AMax = max;
            AMin = min;
        }

        public TMtxVec Scale(double Factor) { return Mul((float)Factor); }

        public TMtxVec Normalize(TMtxVec Src, double SubValue, double DivValue) { return Normalize(Src, (float)SubValue, (float)DivValue); }

        /// <summary>(Src[SrcIndex + i] - SubValue) / DivValue into this[Index + i], for Len elements.</summary>
        public TMtxVec Normalize(TMtxVec Src, double SubValue, double DivValue, int SrcIndex, int Index, int Len)
        {
            return ApplyFrom(Src, x => (float)((x - SubValue) / DivValue), SrcIndex, Index, Len, "Normalize");
        }

        /// <summary>Src where Src > GTLevel becomes GTValue and where Src &lt; LTLevel becomes LTValue.</summary>
        public TMtxVec ThresholdGT_LT(TMtxVec Src, double GTLevel, double GTValue, double LTLevel, double LTValue)
        {
            return ApplyFrom(Src, x => x > GTLevel ? (float)GTValue : (x < LTLevel ? (float)LTValue : x), "ThresholdGT_LT");
        }

        /// <summary>Standard normal random values.</summary>
        public TMtxVec RandGauss() { return RandGauss(0, 1); }
    }

    public partial class TVec
    {
        private float[] ownSData;
        private TCplx[] ownCData;
        private bool ownComplex, viewing;

        public TVec Ramp() { return Ramp(0, 1); }

        public TVec Ramp(double Start, double Step) { return Ramp((float)Start, (float)Step); }

        /// <summary>Magnitudes of Src (its values when real).</summary>
        public TVec Mag(TVec Src)
        {
            Abs(Src);
            return this;
        }

        /// <summary>
        /// Makes this vector a view of all of Src's data: reading and writing it reads and writes Src,
        /// until SetFullRange (or SetSubRange()) gives the vector its own data back.
        /// </summary>
        public void SetSubRange(TMtxVec Src)
        {
            SetFullRange();
            SetSubRange(0, FLength);
            ownSData = FSData; ownCData = FCData; ownComplex = FComplex; viewing = true;
            FSData = Src.FSData; FCData = Src.FCData; FComplex = Src.FComplex;
            FOffset = Src.FOffset; FLength = Src.FLength;
        }

        protected override void RestoreFullState()
        {
            if (!viewing) return;
            FSData = ownSData; FCData = ownCData; FComplex = ownComplex;
            ownSData = null; ownCData = null; viewing = false;
        }

        /// <summary>
        /// Thins the pairs (X[i], Src[i]) for a plot Width pixels wide. The samples are split into
        /// Width / 2 columns, and each column keeps its smallest and its largest sample, so a line
        /// through the result covers the same range per column as the full data. With XDst the two
        /// are kept in the order they come (the X values ascend); without it the largest comes first,
        /// so the even and odd values are the high and low edges of the data's band (as
        /// SignalHighLowSeries reads them).
        /// This vector gets the kept values and XDst (when given) their X values, or their indexes when
        /// X is null. Columns hold equal numbers of samples when X is null or Mode is self, else equal
        /// spans of the (ascending) X values. Src is copied whole when it has no more than two samples
        /// per column. With csUseFirst (equidistant samples) Src is split into Width equal groups, each
        /// giving its largest and then its smallest sample: the high/low pairs of TSignalBrowse's peak
        /// files, which keep the extremes of the signal.
        /// </summary>
        public TVec PixelDownSample(int Width, TVec Src, TVec X, TVec XDst, TEquidistantSample Mode)
        {
            if (Mode == TEquidistantSample.csUseFirst)
            {
                TVec h = new TVec(), l = new TVec(), hx = new TVec(), lx = new TVec();
                h.PixelDownSampleGroups(Width, Src, X, hx, 1);
                l.PixelDownSampleGroups(Width, Src, X, lx, 2);
                Size(2 * h.Length, false);
                if (XDst != null) XDst.Size(2 * h.Length, false);
                for (int i = 0; i < h.Length; i++)
                {
                    Values[2 * i] = h.Values[i]; Values[2 * i + 1] = l.Values[i];
                    if (XDst != null) { XDst.Values[2 * i] = hx.Values[i]; XDst.Values[2 * i + 1] = lx.Values[i]; }
                }
                return this;
            }
            Src.CheckReal("PixelDownSample");
            int n = Src.Length, columns = System.Math.Max(Width / 2, 1);
            List<int> keep = new List<int>(2 * columns);
            if (n <= 2 * columns)
                for (int i = 0; i < n; i++) keep.Add(i);
            else
            {
                bool byIndex = X == null || Mode == TEquidistantSample.self;
                double x0 = byIndex ? 0 : X.Values[0], span = byIndex ? 0 : X.Values[n - 1] - x0;
                for (int c = 0, start = 0; c < columns && start < n; c++)
                {
                    int stop = (int)((long)(c + 1) * n / columns);
                    if (!byIndex)
                    {
                        double limit = x0 + span * (c + 1) / columns;
                        stop = start;
                        while (stop < n && (c == columns - 1 || X.Values[stop] < limit)) stop++;
                    }
                    if (stop <= start) continue;
                    int imin = start, imax = start;
                    for (int i = start + 1; i < stop; i++)
                    {
                        if (Src.Values[i] < Src.Values[imin]) imin = i;
                        if (Src.Values[i] > Src.Values[imax]) imax = i;
                    }
                    if (XDst != null && imin < imax) keep.Add(imin);
                    keep.Add(imax);
                    if (XDst == null || imin > imax) keep.Add(imin);
                    start = stop;
                }
            }
            float[] y = new float[keep.Count], x = new float[keep.Count];
            for (int i = 0; i < keep.Count; i++)
            {
                y[i] = Src.Values[keep[i]];
                x[i] = X == null ? keep[i] : X.Values[keep[i]];
            }
            Size(y.Length, false);
            CopyFromArray(y, 0, 0, y.Length);
            if (XDst != null)
            {
                XDst.Size(x.Length, false);
                XDst.CopyFromArray(x, 0, 0, x.Length);
            }
            return this;
        }
    }

    public partial class TMtx
    {
        /// <summary>
        /// Resamples the window SrcRect of this matrix (columns SrcRect.Left to Right and rows Top to
        /// Bottom, both ends included) onto all of Dst at Dst's size, by bilinear interpolation.
        /// </summary>
        public TMtx PixelResample(TMtx Dst, Rectangle SrcRect, TPixelDownSample Method)
        {
            CheckReal("PixelResample");
            for (int r = 0; r < Dst.Rows; r++)
            {
                double sy = SrcRect.Top + (Dst.Rows > 1 ? r * (double)SrcRect.Height / (Dst.Rows - 1) : 0);
                int y0 = System.Math.Min((int)sy, Rows - 1), y1 = System.Math.Min(y0 + 1, Rows - 1);
                for (int c = 0; c < Dst.Cols; c++)
                {
                    double sx = SrcRect.Left + (Dst.Cols > 1 ? c * (double)SrcRect.Width / (Dst.Cols - 1) : 0);
                    int x0 = System.Math.Min((int)sx, Cols - 1), x1 = System.Math.Min(x0 + 1, Cols - 1);
                    double fx = sx - x0, fy = sy - y0;
                    Dst.Values[r, c] = (float)((1 - fy) * ((1 - fx) * Values[y0, x0] + fx * Values[y0, x1]) + fy * ((1 - fx) * Values[y1, x0] + fx * Values[y1, x1]));
                }
            }
            return this;
        }
    }
}
