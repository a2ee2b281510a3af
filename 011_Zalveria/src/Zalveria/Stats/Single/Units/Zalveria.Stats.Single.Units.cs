using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single;
namespace Zalveria.Stats.Single.Units {








public sealed partial class Statistics 
{

  /// <summary>
  /// Lists the distinct values of Src in ascending order in Dst and, when Counts is given, how
  /// often each occurs. Dst and Counts end with the same length.
  /// </summary>
  public static void Unique(Zalveria.Math.Single.TMtxVec Src, Zalveria.Math.Single.TVec Dst, Zalveria.Math.Single.TVec Counts = null)
  {
    int K;
    int J;
    int I;
    Zalveria.Math.Single.TVec Copy;

    if (Src.Complex) Zalveria.Math.Single.Units.Math387.ERaise("Unique: Src.Complex");

    try
    {
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out Copy);
      try
      {
        // Sized for the worst case where every value is distinct, then trimmed to K at the end.
        Dst.Size(Src.Length);
        if (Counts != null) Counts.Size(Dst);
        Copy.Copy(Src);
        // Sorting groups equal values into runs, so one pass finds each boundary.
        Copy.SortAscend();
        Dst.Copy(Copy, 0, 0, 1);
        I = 1; K = 1;
        J = 0;
        while (I < Copy.Length)
          {
            // J counts the run that ends at index I-1. Its count is only written when a new value
            // starts.
            J++;
            if (!Zalveria.Math.Single.Units.Math387.Equal(Copy.Values[I - 1], Copy.Values[I]))
              {
                Dst.Values[K] = Copy.Values[I];
                // K-1 is the run that just closed. For example, with 1,1,2,2,2 it gets 2 when
                // index 2 is reached.
                if (Counts != null) Counts.Values[K - 1] = (float)J;
                J = 0; K++;
              }
            I++;
          }
        if (Counts != null)
        {
            // This is the default when all values fall in one run, since the backward walk never
            // meets a boundary.
            Counts.Values[K - 1] = (float)Copy.Length;
            // The final run has no following boundary, so it is counted by walking back from the
            // end. For 1,1,2,2,2 this gives 3.
            I = Copy.Length - 1;
            J = 0;
            if (I > 0)
              {
                do
                {
                  J++;
                  if (!Zalveria.Math.Single.Units.Math387.Equal(Copy.Values[I - 1], Copy.Values[I]))
                    {
                      Counts.Values[K - 1] = (float)J;
                      break;
                    }
                  I--;
                }
                while (!(I <= 0));
              }
        }

        Dst.Resize(K, false);
        Counts?.Resize(K, false);
      }
      finally
      {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Copy);
      }
    }
    catch (Exception E)
    {
      // Any failure is raised again with the routine name prefixed.
      Zalveria.Math.Single.Units.Math387.ERaise("Unique : " + E.Message);
    }
  }



  /// <summary>
  /// Rotates X toward simple structure and returns Y = X*R with R orthogonal. The result is true
  /// only if the tolerance was met within MaxIter iterations.
  /// </summary>
  public static bool OrthogonalRotation(Zalveria.Math.Single.TMtx X, Zalveria.Math.Single.TMtx Y, Zalveria.Math.Single.TMtx R, float Gamma = 1.0f, bool Normalize = true, float Tolerance = 0.000345266984f, int MaxIter = 200)
  {
    int I;
    int J;
    Zalveria.Math.Single.TMtx F, G, W, Z;
    Zalveria.Math.Single.TVec L, C, R1, A;
    int K;
    float Ta, Tb, Tc, Td;
    float Alpha, Beta;
    float LastS;
    bool Result = default(bool);

    if (X.Complex) Zalveria.Math.Single.Units.Math387.ERaise("OrthogonalRotation: X.Complex");

    //  Description:
    //  ============
    //  Given a "m by n" matrix X there exists a "n by n" orthogonal
    //  matrix R that brings X closer to a simple structure in some
    //  sense. One such solution R gives the "m by n" matrix Y = X * R that
    //  is called the orthogonal rotation of X towards simple structure.
    //  This procedure computes such a matrix R.

    try
    {
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out F, out G, out W, out Z);
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out L, out C, out R1, out A);
      try
      {
        F.Copy(X);

        L.Size(F.Rows, F.Complex);

        //  normalize to’ve unity
        if (Normalize)
          {
            for (I = 0; I <= F.Rows - 1; ++I)
              {
                // Each row is scaled to unit length. L keeps the lengths so Y can be scaled back
                // at the end.
                L.Values[I] = (float)System.Math.Sqrt(F.SumOfSquares(I * F.Cols, F.Cols));
                F.Mul((float)(1.0 / L.Values[I]), I * F.Cols, F.Cols);
              }
          }

        //  Initialize R and Y
        R.Eye(X.Cols, X.Cols, false);
        Y.Copy(F);

        // For Gamma from 0 to 1 the orthomax criterion is maximised by the SVD iteration. Gamma 1
        // is varimax and 0 is quartimax.
        if (Gamma >= 0f && Gamma <= 1f)
          {
            LastS = 0.0f;

            for (I = 0; I <= MaxIter - 1; ++I)
              {
                Ta = LastS;
                W.IntPower(Y, 2);
                W.SumCols(C);
                W.SetZero();
                W.Diag(C, 0);
                G.Mul(Y, W);
                G.Mul(-Gamma);
                W.IntPower(Y, 3);
                W.Mul((float)X.Rows);
                Z.Add(G, W);
                // Z holds the criterion gradient. R = U*V' from the SVD of F'*Z is the nearest
                // orthogonal matrix to it.
                G.Mul(F, Z, TMtxOperation.opTran, TMtxOperation.opNone);       //  G = F' x Z
                G.SVD(Z, C, W, true);
                R.Mul(Z, W, TMtxOperation.opNone, TMtxOperation.opTran);
                // The sum of singular values is the criterion value. Iteration stops when its
                // relative change drops below Tolerance.
                LastS = C.Sum();
                Y.Mul(F, R);
                Result = System.Math.Abs((double)(Ta - LastS)) / LastS < (double)Tolerance;
                if (Result) break;
              }
          }
        else
          {
            //  Used only when Gamma is outside the range 0..1
            for (I = 0; I <= MaxIter - 1; ++I)
              {
                LastS = 0.0f;

                // This is a sweep of planar rotations over every column pair J<K, applied to both
                // Y and R so that Y = F*R keeps holding.
                for (J = 0; J <= F.Cols - 2; ++J)
                  {
                    for (K = J + 1; K <= F.Cols - 1; ++K)
                      {
                        C.GetCol(Y, J);              //  col J of Y (A)
                        A.GetCol(Y, K);              //  col K of Y (B)
                        W.Size(Y.Rows, 2);
                        Z.Size(W);

                        //  place a,b into one matrix
                        W.SetCol(C, 0);
                        W.SetCol(A, 1);

                        R1.Mul(C, A);        //  products a'b
                        R1.Mul(2);

                        C.Sqr();             //  a's 2
                        A.Sqr();             //  b's 2
                        C.Sub(A);      //  corrected a's
                        Ta = C.Sum();
                        Tb = R1.Sum();

                        //  calc grad function
                        Tc = (float)(2 * (C.DotProd(R1) - (double)(Gamma * Ta * Tb) / F.Rows));
                        Td = (float)(C.DotProd(C) - R1.DotProd(R1) - Gamma * ((double)Ta * Ta - (double)Tb * Tb) / F.Rows);
                        // Alpha is the quarter-angle that optimises the criterion for this pair.
                        Alpha = (float)(0.25 * Zalveria.Math.Single.Units.Math387.ArcTan2(Tc, Td));
                        // LastS tracks the largest angle in this sweep. A sweep with only tiny
                        // rotations counts as converged.
                        LastS = Zalveria.Math.Single.Units.Math387.Max((float)System.Math.Abs(Alpha), LastS);

                        //  set G as rot mtx
                        G.SetIt(2, 2, false, new float[] {
                            (float)System.Math.Cos(Alpha), -(float)System.Math.Sin(Alpha),
                            (float)System.Math.Sin(Alpha), (float)System.Math.Cos(Alpha) });

                        //  rotate the 2 vectors in mtx Y
                        Z.Mul(W, G);
                        C.GetCol(Z, 0);              //  row 1 = col a
                        A.GetCol(Z, 1);              //  row 2 = col b
                        Y.SetCol(C, J);              //  insert as col vec
                        Y.SetCol(A, K);

                        //  now do the same to the matrix R
                        C.GetCol(R, J);
                        A.GetCol(R, K);
                        W.Size(R.Rows, 2);
                        Z.Size(W);
                        W.SetCol(C, 0);
                        W.SetCol(A, 1);
                        Z.Mul(W, G);
                        C.GetCol(Z, 0);              //  row 1 = col a
                        A.GetCol(Z, 1);              //  row 2 = col b
                        R.SetCol(C, J);              //  insert as col vec
                        R.SetCol(A, K);
                      }
                  }

                // Convergence here tests angles, not the relative criterion change used above.
                Result = LastS < (double)Tolerance;
                if (Result) break;
              }
          }

        // Restore lengths if normalized
        if (Normalize)
          for (I = 0; I <= Y.Rows - 1; ++I)
            Y.Mul(L.Values[I], I * Y.Cols, Y.Cols);
      }
      finally
      {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref L, ref C, ref R1, ref A);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref F, ref G, ref W, ref Z);
      }
    }
    catch (Exception E)
    {
      Zalveria.Math.Single.Units.Math387.ERaise("OrthogonalRotation : " + E.Message);
    }

    return Result;
  }




  public static void DoNothing()
  {
  }

 

}

}
