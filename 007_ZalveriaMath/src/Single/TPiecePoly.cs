using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// Piecewise polynomial: piece i covers [Breaks[i], Breaks[i+1]) and is a polynomial in x - Breaks[i].
    /// Values left of the first break or right of the last one are extrapolated with the first or last piece.
    /// </summary>
    public class TPiecePoly
    {
        internal double[] Breaks = new double[0];
        // Coefficients of each piece, ascending powers of x - Breaks[i].
        internal double[][] Coeffs = new double[0][];

        /// <summary>True when the X passed to Evaluate(X, Y) is in ascending order, so the piece search can go forward only.</summary>
        public bool ValuesSorted { get; set; }

        /// <summary>Index of the piece that x belongs to; Guess is the piece of the previous (smaller) value.</summary>
        private int Piece(double x, int Guess)
        {
            int n = Coeffs.Length;
            if (ValuesSorted && x >= Breaks[Guess])
            {
                while (Guess < n - 1 && x >= Breaks[Guess + 1]) Guess++;
                return Guess;
            }
            int lo = 0, hi = n - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (Breaks[mid] <= x) lo = mid;
                else hi = mid - 1;
            }
            return lo;
        }

        private double Value(double x, int i)
        {
            double[] c = Coeffs[i];
            double t = x - Breaks[i], y = 0;
            for (int k = c.Length - 1; k >= 0; k--) y = y * t + c[k];
            return y;
        }

        private void CheckPieces()
        {
            if (Coeffs.Length == 0) Math387.ERaise("TPiecePoly.Evaluate: the piecewise polynomial has no pieces");
        }

        /// <summary>Value y at x.</summary>
        public void Evaluate(float x, ref float y)
        {
            CheckPieces();
            y = (float)Value(x, Piece(x, 0));
        }

        /// <summary>Y[i] = value at X[i]; Y is sized like X.</summary>
        public void Evaluate(TVec X, TVec Y)
        {
            CheckPieces();
            X.CheckReal("TPiecePoly.Evaluate");
            Y.Size(X.Length, false);
            int p = 0;
            for (int i = 0; i < X.Length; i++)
            {
                double x = X.Values[i];
                p = Piece(x, p);
                Y.Values[i] = (float)Value(x, p);
            }
        }

        /// <summary>Releases the breaks and coefficients.</summary>
        public void Destroy()
        {
            Breaks = new double[0];
            Coeffs = new double[0][];
        }
    }
}
