/*
 * Fits regression models and runs analysis-of-variance tests on single-precision vectors and
 * matrices. The models are ordinary and weighted least squares, straight-line, ridge,
 * principal-component, grouped binomial and ordinal logistic, Poisson and nonlinear regression,
 * and the file also computes fit statistics such as R², PRESS and F tests. Public methods check
 * lengths and complex flags, then either call internal solvers (MulLinRegressInt, PCRegressInt,
 * LogisticRegressInt) or hand callbacks to the Optimization routines. The callback pairs are
 * LogistLik/LogistGradHess, NLObjFun with NLGradProc or NLGradHessProc, and RidgeModelMSE.
 * Callbacks get their working data through an object array whose slot positions must match the
 * array the caller builds, and the gradient callbacks read values the objective left in those
 * slots. Temporaries come from CreateIt and go back through FreeIt in finally blocks, and
 * Enlist/DismissIt pairs bracket array views of vectors.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Zalveria.Math.Single.Units;

namespace Zalveria.Stats.Single.Units {

/// <summary>
/// Holds the routines as static methods only; no instance state exists, so everything a fit shares
/// lives in its temporaries and in the object arrays passed to callbacks.
/// </summary>
public sealed class Regress {
  /// <summary>
  /// Solves A·b ≈ Y by the chosen factorization, then optionally fills YCalc with A·b and ATA with
  /// (AᵀA)⁻¹. A is used exactly as given: callers add any intercept column or row weighting before
  /// calling. Y must have A.Rows entries.
  /// </summary>
  internal static void MulLinRegressInt(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, Zalveria.Math.Single.TVec YCalc, Zalveria.Math.Single.TMtx ATA, TRegSolveMethod Method) {
    switch (Method) {
    case TRegSolveMethod.regSolveLQR :
      {
        A.LQRSolve(Y, b, ATA, Zalveria.Math.Single.TMtxOperation.opNone);
      }
      break;
    case TRegSolveMethod.regSolveSVD :
      {
        Zalveria.Math.Single.TVec vec;
        Zalveria.Math.Single.Units.MtxVec.CreateIt(out vec);
        try {
          // vec is a temporary handed to SVDSolve with the 1E-09 tolerance and freed at once, so
          // nothing it receives leaves this method.
          A.SVDSolve(Y, b, vec, 1E-09f);
        }
        finally {
          Zalveria.Math.Single.Units.MtxVec.FreeIt(ref vec);
        }
      }
      break;
    case TRegSolveMethod.regSolveLU :
      {
        A.LUSolve(Y, b, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
      }
      break;
    }
    // YCalc = A·b is in the units of the Y passed in; weighted callers divide it back afterwards.
    if (YCalc != null) {
      YCalc.TensorProd(A, b, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
    }
    // ATA is rebuilt as (AᵀA)⁻¹ after the solve whatever LQRSolve wrote into it. RegressTest
    // scales its diagonal by the residual variance for standard errors, and PRESS uses it to form
    // the hat matrix.
    if (ATA != null) {
      ATA.Mul(A, A, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      ATA.Inv();
    }
  }

  /// <summary>
  /// Principal-component regression. It regresses Y on component scores, zeroes the last NumOmmit
  /// components, maps the coefficients back to the columns of A, and then undoes the column
  /// standardization. b ends as an intercept followed by A.Cols slopes. bse, when given, gets one
  /// standard error per column with no intercept entry.
  /// </summary>
  internal static void PCRegressInt(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, Zalveria.Math.Single.TVec bse, Zalveria.Math.Single.TVec YCalc, int NumOmmit) {
    float StdX;
    int j, last;
    Zalveria.Math.Single.TMtx fT, P;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out fT, out P);
    Zalveria.Math.Single.TVec EigVals, MYD;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out EigVals, out MYD);
    try {
      // Correlation-matrix mode works on standardized columns, which is why each coefficient is
      // later divided by its column's standard deviation.
      Statistics.PCA(A, fT, P, EigVals, null, TPCAMode.PCACorrMat);
      // SSE stays 1 when YCalc is null, so bse then uses a unit residual variance.
      float SSE = 1;
      // MYD must take the reciprocal eigenvalues before the next call, because MulLinRegressInt
      // writes the component coefficients into EigVals and the eigenvalues are lost.
      MYD.Inv(EigVals);
      MulLinRegressInt(Y, P, EigVals, YCalc, null, TRegSolveMethod.regSolveLQR);
      // Zeroing the last NumOmmit coefficients and reciprocal eigenvalues drops those components
      // from both the fit and the standard errors. For example, with 4 components and NumOmmit = 1
      // only index 3 is cleared.
      EigVals.SetZero(EigVals.Length - NumOmmit, NumOmmit);
      MYD.SetZero(MYD.Length - NumOmmit, NumOmmit);
      // b = fT·coefficients turns one coefficient per component into one per column of A, still in
      // standardized units.
      b.TensorProd(fT, EigVals, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
      // Growing b by one and shifting frees index 0 for the intercept, so b has A.Cols + 1 entries
      // from here on.
      b.Resize(b.Length + 1, false);
      b.Shift(1);
      b.Values[0] = Y.Mean();
      {
        // Converts each slope to original units by dividing by its column's standard deviation,
        // and subtracts slope·column mean from the intercept, so b[0] ends as mean(Y) − Σ
        // b_j·mean_j. Index j of b pairs with column j − 1 of A, and EigVals is reused as the
        // column buffer.
        j = 1;
        last = b.Length - 1;
        if (last >= j)
          do {
            EigVals.GetCol(A, j - 1);
            StdX = EigVals.StdDev();
            b.Values[j] /= StdX;
            b.Values[0] -= b.Values[j] * EigVals.Mean();
          } while (j++ != last);
      }
      if (YCalc != null) {
        // The sub-range hides the intercept so A·b uses only the slopes; SetSubRange() restores
        // the full vector before b[0] is read and added.
        b.SetSubRange(1, b.Length - 1);
        YCalc.TensorProd(A, b, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
        b.SetSubRange();
        YCalc.Add(b.Values[0]);
        EigVals.Sub(Y, YCalc);
        // EigVals now holds the residuals. Their sum of squares is divided by N − 1 − A.Cols +
        // NumOmmit, so 20 rows, 4 columns and NumOmmit = 1 give a divisor of 16.
        SSE = EigVals.SumOfSquares() / (EigVals.Length - 1 - A.Cols + NumOmmit);
      }
      if (bse != null) {
        // Squared loadings times SSE/(N − 1)/eigenvalue, summed per coefficient, give each
        // standardized coefficient's variance. Omitted components add nothing because their MYD
        // entries were zeroed.
        fT.Sqr();
        MYD.Mul(SSE / (Y.Length - 1));
        bse.TensorProd(fT, MYD, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
        bse.Sqrt();
        {
          // Rescales each standard error to original column units, as was done for the slopes.
          j = 0;
          last = b.Length - 2;
          if (last >= j)
            do {
              EigVals.GetCol(A, j);
              StdX = EigVals.StdDev();
              bse.Values[j] /= StdX;
            } while (j++ != last);
        }
      }
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref fT, ref P);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref EigVals, ref MYD);
    }
  }

  /// <summary>
  /// Fits a grouped binomial logistic model by iteratively reweighted least squares. y holds
  /// success counts out of n trials per row, A is the design and Offset is added to the linear
  /// predictor. b receives the coefficients, YCalc the fitted counts and BStd, when given, the
  /// coefficient standard errors. Iteration stops once the deviance changes by no more than
  /// Precision, and no iteration cap applies.
  /// </summary>
  internal static void LogisticRegressInt(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TVec n, Zalveria.Math.Single.TVec b, Zalveria.Math.Single.TMtx A, float Offset, Zalveria.Math.Single.TVec YCalc, Zalveria.Math.Single.TVec BStd, float Precision) {
    int i, j, last;
    Zalveria.Math.Single.TVec DY;
    float Diff, OldDiff;
    Zalveria.Math.Single.TVec p, L, rp;
    Zalveria.Math.Single.TVec Y, NMY;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out Y, out NMY, out L, out rp);
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out DY, out p);
    Zalveria.Math.Single.TMtx W, T, iV;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out W, out T, out iV);
    float[] YLow = null, YHigh = null;
    float[] YLHSArr = null, YRHSArr = null;
    try {
      // Starts the linear predictor L at the empirical logit ln((y + 0.5)/(n − y + 0.5)) − Offset;
      // the 0.5 terms keep the log finite at y = 0 or y = n. For example, y = 0 and n = 4 give
      // ln(0.5/4.5) ≈ −2.197 before Offset.
      Y.Normalize(y, -0.5F, 1);
      NMY.Sub(n, y);
      NMY.Add(0.5F);
      L.Divide(Y, NMY);
      L.Ln();
      L.Add(-Offset);
      // Pairs y, n, Y and NMY with YLow, YHigh, YLHSArr and YRHSArr in that order, so the loop
      // below rewrites Y and NMY through their arrays.
      Zalveria.Math.Single.Units.MtxVec.Enlist(y, n, Y, NMY, ref YLow, ref YHigh, ref YLHSArr, ref YRHSArr);
      {
        i = 0;
        last = y.Length - 1;
        if (last >= i)
          do {
            // After this pass Y holds y with zeros raised to 0.5, and NMY holds y with y = n
            // lowered by 0.5. That keeps Y and n − NMY positive inside the deviance logs; for
            // example, y = n = 4 gives NMY = 3.5 and n − NMY = 0.5.
            YLHSArr[i] = YLow[i];
            YRHSArr[i] = YLow[i];
            if (YLow[i] == 0)
              YLHSArr[i] += 0.5F;
            if (YLow[i] == YHigh[i])
              YRHSArr[i] -= 0.5F;
          } while (i++ != last);
      }
      Zalveria.Math.Single.Units.MtxVec.DismissIt(Y, NMY, ref YLHSArr, ref YRHSArr);
      Zalveria.Math.Single.Units.MtxVec.DismissIt(ref YLow, ref YHigh);
      // Diff and OldDiff start 1 apart, so the loop is entered only when Precision is below 1.
      Diff = 1000000;
      OldDiff = Diff + 1;
      while (System.Math.Abs(OldDiff - Diff) > Precision) {
        // Fitted counts μ = n·e^η/(1 + e^η) with η = L + Offset; rp holds 1 + e^η.
        YCalc.Normalize(L, -Offset, 1);
        YCalc.Exp();
        rp.Normalize(YCalc, -1, 1);
        YCalc.Divide(YCalc, rp);
        YCalc.Mul(YCalc, n);
        OldDiff = Diff;
        // Diff becomes the deviance 2·Σ[(n − y)·ln((n − NMY)/(n − μ)) + y·ln(Y/μ)], using the
        // adjusted Y and NMY so no log sees zero. DY and p serve as scratch here.
        DY.Sub(n, YCalc);
        p.Sub(n, NMY);
        p.Divide(p, DY);
        p.Ln();
        DY.Sub(n, y);
        p.Mul(p, DY);
        DY.Divide(Y, YCalc);
        DY.Ln();
        DY.Mul(DY, y);
        p.Add(p, DY);
        Diff = 2 * p.Sum();
        // DY becomes the binomial weight μ(n − μ)/n and p the working response (y − μ)/DY + L. DY
        // is still valid after the loop ends and is reused for BStd.
        DY.Sub(n, YCalc);
        DY.Mul(DY, YCalc);
        DY.Divide(DY, n);
        p.Sub(y, YCalc);
        p.Divide(p, DY);
        p.Add(p, L);
        // W is A with row i scaled by DY[i], so T = AᵀW is the weighted normal matrix. W is then
        // overwritten with Aᵀ to form the right side Aᵀ·(DY∘p).
        W.Size(DY.Length, A.Cols);
        {
          j = 0;
          last = A.Cols - 1;
          if (last >= j)
            do {
              W.SetCol(DY, j);
            } while (j++ != last);
        }
        W.MulElem(A);
        T.Mul(A, W, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
        W.Transp(A);
        p.Mul(p, DY);
        L.TensorProd(W, p, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
        // Solving T·b = Aᵀ(DY∘p) gives the next coefficients, and L = A·b becomes the next linear
        // predictor, without Offset.
        T.LQRSolve(L, b, null, Zalveria.Math.Single.TMtxOperation.opNone);
        L.TensorProd(A, b, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
      }
      // Standard errors are square roots of the diagonal of (Aᵀ·diag(DY)·A)⁻¹, using the weights
      // from the last pass before that pass's solve.
      if (BStd != null) {
        W.Size(DY.Length, A.Cols);
        {
          j = 0;
          last = A.Cols - 1;
          if (last >= j)
            do {
              W.SetCol(DY, j);
            } while (j++ != last);
        }
        W.MulElem(A);
        iV.Mul(A, W, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
        iV.Inv();
        BStd.Diag(iV, 0);
        BStd.Sqrt();
      }
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Y, ref NMY, ref L, ref rp);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref DY, ref p);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref W, ref T, ref iV);
    }
  }

  /// <summary>
  /// Objective for the ordinal logistic fit: returns −2·Σ ln P(observed category of row i). Each
  /// probability is the logistic value at the row's upper threshold minus the one at its lower
  /// threshold. Data comes from PConsts in the layout built by the ordinal LogisticRegress. PL, PH
  /// and their difference are left in slots 4, 5 and 6 for LogistGradHess, which relies on them
  /// being from the same Pars.
  /// </summary>
  internal static float LogistLik(Zalveria.Math.Single.TVec Pars, [In] float[] Consts, [In] params object[] PConsts) {
    int i, last;
    Zalveria.Math.Single.TVec PL, PH;
    Zalveria.Math.Single.TVec L = (Zalveria.Math.Single.TVec)PConsts[0];
    float Result;
    Zalveria.Math.Single.TMtx A;
    Zalveria.Math.Single.TMtx X = (Zalveria.Math.Single.TMtx)PConsts[1];
    Zalveria.Math.Single.TMtx Z = (Zalveria.Math.Single.TMtx)PConsts[2];
    Zalveria.Math.Single.TMtx W = (Zalveria.Math.Single.TMtx)PConsts[3];
    PL = (Zalveria.Math.Single.TVec)PConsts[4];
    PH = (Zalveria.Math.Single.TVec)PConsts[5];
    Zalveria.Math.Single.TVec rp = (Zalveria.Math.Single.TVec)PConsts[6];
    Zalveria.Math.Single.TVec Beta = (Zalveria.Math.Single.TVec)PConsts[7];
    Zalveria.Math.Single.TVec DenomInv = (Zalveria.Math.Single.TVec)PConsts[8];
    A = (Zalveria.Math.Single.TMtx)PConsts[11];
    // Names are used as they stand: Min1 is the largest value in L, the highest category, and Max0
    // the smallest.
    float Min1 = L.Max(), Max0 = L.Min();
    Beta.Copy(Pars);
    // X (slot 1) marks each row's upper-threshold column and W adds the scaled slope columns, so
    // [X W]·Beta is the upper linear predictor. Beta is laid out thresholds first, then slopes.
    if (W.Length > 0)
      A.ConcatHorz(X, W);
    else A.Copy(X);
    PL.TensorProd(A, Beta, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
    // PL becomes e^x/(1 + e^x); DenomInv briefly holds 1 + e^x.
    PL.Exp(PL);
    DenomInv.Normalize(PL, -1, 1);
    PL.Divide(PL, DenomInv);
    if (W.Rows * W.Cols > 0)
      A.ConcatHorz(Z, W);
    else A.Copy(Z);
    PH.TensorProd(A, Beta, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
    PH.Exp(PH);
    DenomInv.Normalize(PH, -1, 1);
    PH.Divide(PH, DenomInv);
    {
      i = 0;
      last = PL.Length - 1;
      if (last >= i)
        do {
          float numL;
          if (L.Values[i] == Min1)
            numL = 1;
          else numL = 0;
          float numH;
          if (L.Values[i] > Max0)
            numH = 1;
          else numH = 0;
          PL.Values[i] = Math387.Max(PL.Values[i], numL);
          PH.Values[i] = Math387.Min(PH.Values[i], numH);
        } while (i++ != last);
    }
    // rp keeps PL − PH for LogistGradHess; a zero difference makes the log, and so the result,
    // infinite.
    rp.Sub(PL, PH);
    DenomInv.Ln(rp);
    Result = -2 * DenomInv.Sum();
    return Result;
  }

  /// <summary>
  /// Writes Res = diag(vec)·Mtx entry by entry; in the row-major flat index i, i / Mtx.Cols is the
  /// row. For example, in a 2×3 matrix i = 4 uses vec[1]. vec needs at least Mtx.Rows entries, and
  /// Res is resized to match Mtx.
  /// </summary>
  internal static void ScaleRowsInto(Zalveria.Math.Single.TVec vec, Zalveria.Math.Single.TMtx Mtx, Zalveria.Math.Single.TMtx Res) {
    int i, last;
    Res.Size(Mtx);
    {
      i = 0;
      last = Mtx.Rows * Mtx.Cols - 1;
      if (last >= i)
        do {
          Res.Values1D[i] = vec.Values[i / Mtx.Cols] * Mtx.Values1D[i];
        } while (i++ != last);
    }
  }

  /// <summary>
  /// Gradient and Hessian of LogistLik for Marquardt. Probabilities are not recomputed: slots 4, 5
  /// and 6 must hold PL, PH and PL − PH from a LogistLik call at the same Pars. Slots 7–13 serve as
  /// scratch, and Fun, Pars and Consts are not read.
  /// </summary>
  internal static void LogistGradHess(Zalveria.Math.Single.TRealFunction Fun, Zalveria.Math.Single.TVec Pars, [In] float[] Consts, [In] object[] PConsts, Zalveria.Math.Single.TVec Grad, Zalveria.Math.Single.TMtx Hess) {
    int i, CA, last;
    Zalveria.Math.Single.TMtx fW, A;
    Zalveria.Math.Single.TMtx X = (Zalveria.Math.Single.TMtx)PConsts[1];
    Zalveria.Math.Single.TMtx Z = (Zalveria.Math.Single.TMtx)PConsts[2];
    fW = (Zalveria.Math.Single.TMtx)PConsts[3];
    Zalveria.Math.Single.TVec PL, PH;
    Zalveria.Math.Single.TVec L = (Zalveria.Math.Single.TVec)PConsts[4];
    Zalveria.Math.Single.TVec H = (Zalveria.Math.Single.TVec)PConsts[5];
    Zalveria.Math.Single.TVec DenomInv = (Zalveria.Math.Single.TVec)PConsts[6];
    PL = (Zalveria.Math.Single.TVec)PConsts[7];
    PH = (Zalveria.Math.Single.TVec)PConsts[8];
    Zalveria.Math.Single.TVec Px = (Zalveria.Math.Single.TVec)PConsts[9];
    Zalveria.Math.Single.TVec Pz = (Zalveria.Math.Single.TVec)PConsts[10];
    A = (Zalveria.Math.Single.TMtx)PConsts[11];
    Zalveria.Math.Single.TMtx CX = (Zalveria.Math.Single.TMtx)PConsts[12];
    Zalveria.Math.Single.TMtx XA = (Zalveria.Math.Single.TMtx)PConsts[13];
    // PL_i becomes L_i(1 − L_i)/(PL − PH)_i, the derivative of the upper logistic value over the
    // row probability; PH is formed the same way from H.
    PL.Normalize(L, 1, -1);
    PL.Mul(L);
    PL.Divide(PL, DenomInv);
    PH.Normalize(H, 1, -1);
    PH.Mul(H);
    PH.Divide(PH, DenomInv);
    // Row i of A is PL_i·X_i − PH_i·Z_i, the per-row gradient for the threshold parameters.
    A.Size(X);
    {
      i = 0;
      last = A.Rows * A.Cols - 1;
      if (last >= i)
        do {
          A.Values1D[i] = PL.Values[i / X.Cols] * X.Values1D[i] - PH.Values[i / X.Cols] * Z.Values1D[i];
        } while (i++ != last);
    }
    // Both thresholds share the slope columns fW, so their factor is PL_i − PH_i. They are
    // appended after the X.Cols threshold columns, matching the layout of Beta.
    if (fW.Length > 0) {
      CA = X.Cols;
      CX.Size(fW);
      {
        i = 0;
        last = CX.Rows * CX.Cols - 1;
        if (last >= i)
          do {
            CX.Values1D[i] = (PL.Values[i / fW.Cols] - PH.Values[i / fW.Cols]) * fW.Values1D[i];
          } while (i++ != last);
      }
      A.Resize(A.Rows, CA + fW.Cols);
      A.ConcatHorz(0, CA, CX);
    }
    // Grad is the column sum of the per-row gradients in A.
    A.SumCols(Grad);
    // Offset 0.5 with factor −0.5 turns L into 1 − 2L, so Px = (1 − 2L)·PL, and Pz is formed
    // likewise from H. These weight the second-derivative terms of the two logistic values.
    Px.Normalize(L, 0.5F, -0.5F);
    Px.Mul(Px, PL);
    Pz.Normalize(H, 0.5F, -0.5F);
    Pz.Mul(Pz, PH);
    // Hessian = [X fW]ᵀ·diag(Px)·[X fW] − AᵀA − [Z fW]ᵀ·diag(Pz)·[Z fW]. CX and XA are reused
    // buffers, so each product must be consumed by AddScaled before its buffer is written again.
    if (fW.Rows * fW.Cols > 0) {
      XA.ConcatHorz(X, fW);
      ScaleRowsInto(Px, XA, CX);
      Hess.Mul(XA, CX, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      CX.Mul(A, A, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      Hess.AddScaled(CX, -1);
      XA.ConcatHorz(Z, fW);
      ScaleRowsInto(Pz, XA, CX);
      A.Mul(XA, CX, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      Hess.AddScaled(A, -1);
    }
    else {
      // Without slope columns the same formula uses X and Z alone.
      ScaleRowsInto(Px, X, CX);
      Hess.Mul(X, CX, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      CX.Mul(A, A, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      Hess.AddScaled(CX, -1);
      ScaleRowsInto(Pz, Z, CX);
      XA.Mul(Z, CX, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
      Hess.AddScaled(XA, -1);
    }
  }

  /// <summary>
  /// Weighted residual sum of squares Σ w_i·(Y_i − f(Pars, X_i))² for the nonlinear fit. Slots, as
  /// built by NLinRegress, are: 0 X, 1 Y, 2 weights or null, 3 model function, 4 derivative
  /// procedure, 5 predictions, 6 residuals, 7 per-point gradient. Predictions stay in slot 5 for
  /// the gradient callbacks and for YCalc.
  /// </summary>
  internal static float NLObjFun(Zalveria.Math.Single.TVec Pars, [In] float[] Consts, [In] params object[] OConsts) {
    int i, last;
    {
      i = 0;
      last = ((Zalveria.Math.Single.TVec)OConsts[0]).Length - 1;
      if (last >= i)
        do {
          ((Zalveria.Math.Single.TVec)OConsts[5]).Values[i] = ((TRegressFun)OConsts[3]).Invoke(Pars, ((Zalveria.Math.Single.TVec)OConsts[0]).Values[i]);
          // A NaN prediction raises an error at once, with Pars and X in the message, instead of
          // letting NaN reach the sum.
          if (System.Single.IsNaN(((Zalveria.Math.Single.TVec)OConsts[5]).Values[i]))
            Math387.ERaise("The target function for optimization returned NAN for Pars = " + ((Zalveria.Math.Single.TVec)Pars).ComplexValues + ", and for Const = " + ((Zalveria.Math.Single.TVec)OConsts[0]).ComplexValues + ". " + "The target function needs to check internally for occurance of the NAN value! " + "This error is frequently an indication that the model is not applicable to the data.");
        } while (i++ != last);
    }
    ((Zalveria.Math.Single.TVec)OConsts[6]).Sub(((Zalveria.Math.Single.TVec)OConsts[1]), ((Zalveria.Math.Single.TVec)OConsts[5]));
    ((Zalveria.Math.Single.TVec)OConsts[6]).Sqr();
    // Null weights make every point count equally.
    if (OConsts[2] != null)
      ((Zalveria.Math.Single.TVec)OConsts[6]).Mul(((Zalveria.Math.Single.TVec)OConsts[2]));
    float Result = ((Zalveria.Math.Single.TVec)OConsts[6]).Sum();
    return Result;
  }

  /// <summary>
  /// Gradient −2·Σ w_i·(Y_i − f_i)·∂f/∂Pars. f_i comes from slot 5, so the result only matches Pars
  /// when NLObjFun was last evaluated there. The derivative procedure fills slot 7 for each point
  /// and receives f_i as its Y argument.
  /// </summary>
  internal static void NLGradProc(Zalveria.Math.Single.TRealFunction Func, Zalveria.Math.Single.TVec Pars, [In] float[] Consts, [In] object[] OConsts, Zalveria.Math.Single.TVec Grad) {
    int i, last;
    float DY;
    Grad.SetZero();
    {
      i = 0;
      last = ((Zalveria.Math.Single.TVec)OConsts[0]).Length - 1;
      if (last >= i)
        do {
          DY = ((Zalveria.Math.Single.TVec)OConsts[1]).Values[i] - ((Zalveria.Math.Single.TVec)OConsts[5]).Values[i];
          ((TDeriveProc)OConsts[4]).Invoke((TRegressFun)OConsts[3], ((Zalveria.Math.Single.TVec)OConsts[0]).Values[i], ((Zalveria.Math.Single.TVec)OConsts[5]).Values[i], Pars, ((Zalveria.Math.Single.TVec)OConsts[7]));
          if (OConsts[2] != null)
            DY = DY * ((Zalveria.Math.Single.TVec)OConsts[2]).Values[i];
          Grad.AddScaled((Zalveria.Math.Single.TVec)OConsts[7], -DY);
        } while (i++ != last);
    }
    // The factor 2 comes from differentiating the square.
    Grad.Mul(2);
  }

  /// <summary>
  /// Gauss–Newton gradient −Σ w_i·r_i·J_i and Hessian Σ w_i·J_i·J_iᵀ. J_i is the per-point
  /// derivative in slot 7, and r_i = Y_i − f_i uses the predictions NLObjFun left in slot 5. Both
  /// lack NLGradProc's factor 2, so their ratio, and thus a Newton step, matches that of the full
  /// objective.
  /// </summary>
  internal static void NLGradHessProc(Zalveria.Math.Single.TRealFunction Func, Zalveria.Math.Single.TVec Pars, [In] float[] Consts, [In] object[] OConsts, Zalveria.Math.Single.TVec Grad, Zalveria.Math.Single.TMtx Hess) {
    int i, last;
    float DY;
    Grad.SetZero();
    Hess.SetZero();
    {
      i = 0;
      last = ((Zalveria.Math.Single.TVec)OConsts[0]).Length - 1;
      if (last >= i)
        do {
          DY = ((Zalveria.Math.Single.TVec)OConsts[1]).Values[i] - ((Zalveria.Math.Single.TVec)OConsts[5]).Values[i];
          ((TDeriveProc)OConsts[4]).Invoke((TRegressFun)OConsts[3], ((Zalveria.Math.Single.TVec)OConsts[0]).Values[i], ((Zalveria.Math.Single.TVec)OConsts[5]).Values[i], Pars, ((Zalveria.Math.Single.TVec)OConsts[7]));
          // Slot 6 holds a copy of J_i scaled by the weight, so Hess receives w_i·J_i·J_iᵀ.
          if (OConsts[2] != null) {
            DY = DY * ((Zalveria.Math.Single.TVec)OConsts[2]).Values[i];
            ((Zalveria.Math.Single.TVec)OConsts[6]).Copy(((Zalveria.Math.Single.TVec)OConsts[7]));
            ((Zalveria.Math.Single.TVec)OConsts[6]).Mul(((Zalveria.Math.Single.TVec)OConsts[2]).Values[i]);
            Hess.AddTensorProd((Zalveria.Math.Single.TVec)OConsts[6], (Zalveria.Math.Single.TVec)OConsts[7], false);
          }
          else
            Hess.AddTensorProd((Zalveria.Math.Single.TVec)OConsts[7], (Zalveria.Math.Single.TVec)OConsts[7], false);
          Grad.AddScaled((Zalveria.Math.Single.TVec)OConsts[7], -DY);
        } while (i++ != last);
    }
  }

  /// <summary>
  /// Objective for RidgeOptimalk. It fits a ridge model with k = Pars[0] in original units, then
  /// returns the residual sum of squares divided by B.Length, the slope count plus the intercept.
  /// Roles follow positions: slot 0 is the design, 1 y, 2 coefficients, 3 predictions and 4
  /// residuals.
  /// </summary>
  internal static float RidgeModelMSE(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] ObjConst) {
    Zalveria.Math.Single.TVec YCalc, B;
    Zalveria.Math.Single.TMtx X;
    Zalveria.Math.Single.TVec Y;
    float Result;
    float K = Pars.get_DefaultArray(0);
    X = (Zalveria.Math.Single.TMtx)ObjConst[0];
    Y = (Zalveria.Math.Single.TVec)ObjConst[1];
    B = (Zalveria.Math.Single.TVec)ObjConst[2];
    YCalc = (Zalveria.Math.Single.TVec)ObjConst[3];
    Zalveria.Math.Single.TVec rp = (Zalveria.Math.Single.TVec)ObjConst[4];
    RidgeRegress(Y, X, K, B, false);
    // Hides the intercept so X·B uses the X.Cols slopes, then restores B and adds B[0] to every
    // prediction.
    B.SetSubRange(1, X.Cols);
    YCalc.TensorProd(X, B, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
    B.SetSubRange();
    YCalc.Add(B.Values[0]);
    rp.Sub(YCalc, Y);
    Result = rp.SumOfSquares() / B.Length;
    return Result;
  }

  /// <summary>
  /// Derivative of RegressFun with respect to each parameter at X, from central differences at
  /// three step sizes combined by extrapolation. Y is not read. V is a copy of Pars changed one
  /// entry at a time and restored, so each derivative sees the other parameters unchanged.
  /// </summary>
  public static void NumericDerive(TRegressFun RegressFun, float X, float Y, Zalveria.Math.Single.TVec Pars, Zalveria.Math.Single.TVec Grad) {
    int i, last;
    float StepSize, Step, StepH, D, DH, First, Second, Third;
    Zalveria.Math.Single.TVec V;
    float[] Values = new float[6];
    StepSize = Zalveria.Math.Single.Units.MtxIntDiff.GradStepSize;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out V);
    V.Copy(Pars);
    try {
      {
        i = 0;
        last = Pars.Length - 1;
        if (last >= i)
          do {
            // The step is relative, StepSize·|p|, except for parameters near zero, where the plain
            // StepSize keeps the step from vanishing.
            if (System.Math.Abs(V.get_DefaultArray(i)) < 1.192093E-07F) {
              Step = StepSize;
            }
            else Step = StepSize * System.Math.Abs(V.get_DefaultArray(i));
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) - Step);
            Values[1 - 1] = RegressFun.Invoke(V, X);
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) + Step);
            Values[2 - 1] = RegressFun.Invoke(V, X);
            Step = 2 * Step;
            StepH = Step;
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) - Step);
            Values[3 - 1] = RegressFun.Invoke(V, X);
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) + Step);
            Values[4 - 1] = RegressFun.Invoke(V, X);
            Step = (float)(2 * Step);
            DH = Step;
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) - Step);
            Values[5 - 1] = RegressFun.Invoke(V, X);
            V.set_DefaultArray(i, Pars.get_DefaultArray(i) + Step);
            Values[6 - 1] = RegressFun.Invoke(V, X);
            D = (float)(2 * Step);
            // First, Second and Third are central differences with half-widths h, 2h and 4h.
            First = (Values[2 - 1] - Values[1 - 1]) / StepH;
            Second = (Values[4 - 1] - Values[3 - 1]) / DH;
            Third = (Values[6 - 1] - Values[5 - 1]) / D;
            // After these lines Second = F − S and Third = F − 2S + T, giving F + 0.4·(F − S) + (F
            // − 2S + T)/45. For f = p³ at p = 0 the differences are h², 4h² and 16h², so the
            // estimate is h² − 1.2h² + 0.2h² = 0, the exact derivative.
            Third = Second - Third;
            Second = First - Second;
            Third = Second - Third;
            Grad.Values[i] = First + 0.4F * Second + Third / 45;
            V.set_DefaultArray(i, Pars.get_DefaultArray(i));
          } while (i++ != last);
      }
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref V);
    }
  }

  /// <summary>
  /// One-way ANOVA where each column of Data is a group of Data.Rows observations. Degrees of
  /// freedom are C − 1 between groups and C·(R − 1) within; for example, 4 rows and 3 columns give
  /// 2 and 9. p receives the upper-tail probability of F, and FCrit the F value at 1 − alpha.
  /// </summary>
  public static TANOVA1Result ANOVA1(Zalveria.Math.Single.TMtx Data, out float p, [DefaultParameterValue(0.05F)] float alpha) {
    int J;
    int I;
    float SS1, SS2;
    TANOVA1Result Result = new TANOVA1Result();
    p = 0;
    int R = Data.Rows;
    int C = Data.Cols;
    if (Data.Complex)
      Math387.ERaise("ANOVA1: Data.Complex");
    try {
      Zalveria.Math.Single.TVec Mean;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out Mean);
      try {
        Mean.Complex = Data.Complex;
        Data.MeanCols(Mean);
        I = C - 1;
        J = C * (R - 1);
        // With equal group sizes the mean of the column means is the grand mean, and SS1 =
        // R·Σ(column mean − grand mean)².
        float GMean = Mean.Mean();
        Mean.Add(-GMean);
        double Norm = Mean.NormL2();
        SS1 = (float)(Norm * Norm * R);
        // Copying the matrix into the vector flattens all observations, so the next norm gives the
        // total sum of squares about the grand mean.
        Mean.Copy(Data);
        Mean.Add(-GMean);
        Norm = Mean.NormL2();
        float STotal = (float)(Norm * Norm);
        SS2 = STotal - SS1;
        float FDist;
        // A zero between-group sum gives F = 0 and p = 1. A zero within-group sum with a nonzero
        // between-group sum gives infinite F and p = 0, so 0/0 never occurs.
        if (SS1 == 0) {
          FDist = 0;
          p = 1;
        }
        else if (SS2 != 0) {
          FDist = (float)((double)SS1 * (double)J / ((double)I * (double)SS2));
          p = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(FDist, I, J));
        }
        else {
          FDist = Math387.INF;
          p = 0;
        }
        Result.SS1 = SS1;
        Result.SS2 = SS2;
        Result.SSTotal = STotal;
        Result.Deg1 = I;
        Result.Deg2 = J;
        Result.DegTotal = I + J;
        Result.MS1 = (float)((double)SS1 / (double)I);
        Result.MS2 = (float)((double)SS2 / (double)J);
        Result.FDist = FDist;
        Result.FCrit = Zalveria.Math.Single.Units.Probabilities.FCDFInv((float)(1 - alpha), I, J);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Mean);
      }
    }
    catch (System.Exception E) {
      // Exceptions raised inside the try, including those from FCDF, come back with an ANOVA1
      // prefix.
      Math387.ERaise("ANOVA1 : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// One-way ANOVA on a flat Data vector, where GroupIndex gives each value's group, rounded to
  /// 0…D, with D the rounded largest index. Degrees of freedom are D between groups and N − D − 1
  /// within; for example, indices {0,0,1,2,2} give D = 2 and R = 2. Groups may differ in size.
  /// </summary>
  public static TANOVA1Result ANOVA1(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec GroupIndex, out float p, [DefaultParameterValue(0.05F)] float alpha) {
    float SS1, SS2;
    TANOVA1Result Result = new TANOVA1Result();
    p = 0;
    if (Data.Complex || GroupIndex.Complex)
      Math387.ERaise("ANOVA1: Data.Complex or GroupIndex.Complex");
    if (Data.Length != GroupIndex.Length)
      Math387.ERaise("ANOVA1: Data.Length <> GroupIndex.Length");
    int i, R, Group, last;
    try {
      int D = (int)System.Math.Round(GroupIndex.Max());
      R = Data.Length - D - 1;
      Zalveria.Math.Single.TVec Mean, Num, Prod;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out Mean, out Num, out Prod);
      Mean.Size(D + 1, Data.Complex);
      Num.Size(D + 1, false);
      Mean.SetZero();
      Num.SetZero();
      try {
        float GMean = Data.Mean();
        {
          i = 0;
          last = Data.Length - 1;
          if (last >= i)
            do {
              Group = (int)System.Math.Round(GroupIndex.Values[i]);
              // Accumulates per-group sums and counts; the division below turns the sums into
              // group means.
              Mean.Values[Group] = Mean.Values[Group] + Data.Values[i];
              Num.Values[Group] = Num.Values[Group] + 1;
            } while (i++ != last);
        }
        Mean.Divide(Num);
        Mean.Add(-GMean);
        // SS1 = Σ n_g·(mean_g − grand mean)², formed as the dot product of Num∘(mean − GMean) with
        // (mean − GMean).
        Prod.Mul(Num, Mean);
        SS1 = Prod.DotProd(Mean);
        // Mean is reused to hold Data − GMean for the total sum of squares.
        Mean.Normalize(Data, GMean, 1);
        double Norm = Mean.NormL2();
        float STotal = (float)(Norm * Norm);
        SS2 = STotal - SS1;
        float FDist;
        if (SS1 == 0) {
          FDist = 0;
          p = 1;
        }
        else if (SS2 != 0) {
          FDist = (float)((double)SS1 * (double)R / ((double)D * (double)SS2));
          p = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(FDist, D, R));
        }
        else {
          FDist = Math387.INF;
          p = 0;
        }
        Result.SS1 = SS1;
        Result.SS2 = SS2;
        Result.SSTotal = STotal;
        Result.Deg1 = D;
        Result.Deg2 = R;
        Result.DegTotal = D + R;
        Result.MS1 = (float)((double)SS1 / (double)D);
        Result.MS2 = (float)((double)SS2 / (double)R);
        Result.FDist = FDist;
        Result.FCrit = Zalveria.Math.Single.Units.Probabilities.FCDFInv((float)(1 - alpha), D, R);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Mean, ref Num, ref Prod);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("ANOVA1 : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// Collapses each block of Options.Replications consecutive rows of AData into one row of AY
  /// holding their column means. Row k goes to row k / Replications, so with 3 replications rows
  /// 0–2 form row 0. AY must already be sized AData.Rows / Replications by AData.Cols; it is zeroed
  /// first.
  /// </summary>
  internal static void AverageReplicationRows([In] ref ReplicationOptions Options, Zalveria.Math.Single.TMtx AData, Zalveria.Math.Single.TMtx AY) {
    int j, k, l, last, innerLast;
    AY.SetZero();
    {
      k = 0;
      last = AData.Rows - 1;
      if (last >= k)
        do {
          l = k / Options.Replications;
          {
            j = 0;
            innerLast = AData.Cols - 1;
            if (innerLast >= j)
              do {
                AY.set_DefArray(l, j, AY.get_DefArray(l, j) + AData.get_DefArray(k, j));
              } while (j++ != innerLast);
          }
        } while (k++ != last);
    }
    AY.Mul(1F / Options.Replications);
  }

  /// <summary>
  /// Two-way ANOVA with Data.Cols column levels and Data.Rows / Replications row levels, each cell
  /// stored as Replications consecutive rows. With one replication the interaction sum serves as
  /// the error term. With more, the interaction gets its own F test against the within-cell error.
  /// pRows, pCols and pInt are upper-tail probabilities.
  /// </summary>
  public static TANOVA2Result ANOVA2(Zalveria.Math.Single.TMtx Data, out float pRows, out float pCols, out float pInt, [DefaultParameterValue(1)] int Replications, [DefaultParameterValue(0.05F)] float alpha) {
    float tRows, tCols, tInt;
    float SSR, SSC, SSI;
    int R;
    int C;
    int rp;
    TANOVA2Result Result = new TANOVA2Result();
    ReplicationOptions Rec1 = new ReplicationOptions();
    int DTot;
    Rec1.Replications = Replications;
    pRows = 0;
    pCols = 0;
    pInt = 0;
    if (Replications <= 0)
      Math387.ERaise("ANOVA2: Replications <= 0");
    if (Data.Rows % Replications != 0)
      Math387.ERaise("ANOVA2: (Data.Rows mod Replications) <> 0");
    if (Data.Complex)
      Math387.ERaise("ANOVA2: Data.Complex = true");
    try {
      R = Data.Rows / Replications;
      C = Data.Cols;
      Zalveria.Math.Single.TMtx D, Sq;
      int DR = R - 1, DC = C - 1;
      Zalveria.Math.Single.TVec RF, CF;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out D, out Sq);
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out RF, out CF);
      try {
        // Example: 12 rows, 3 columns and 2 replications give R = 6, DR = 5, DC = 2, interaction
        // df rp = 10 and error df DTot = 18. Their sum, 5 + 2 + 10 + 18 = 35, equals DegTotal =
        // 12·3 − 1.
        if (Replications == 1) {
          D.Copy(Data);
          DTot = (C - 1) * (R - 1);
          rp = 0;
        }
        else {
          D.Size(R, C);
          AverageReplicationRows(ref Rec1, Data, D);
          DTot = (Replications - 1) * R * C;
          rp = (C - 1) * (R - 1);
        }
        // CF gets one mean per row of cell means and RF one per column; with balanced cells the
        // mean of RF is the grand mean.
        D.MeanRows(CF);
        D.MeanCols(RF);
        float GM = RF.Mean();
        RF.Add(-GM);
        CF.Add(-GM);
        // Column sum of squares = R·Replications·Σ(column mean − GM)², since each column holds
        // that many observations; the row sum uses C·Replications.
        double Norm = RF.NormL2();
        SSC = (float)(Norm * Norm);
        SSC = SSC * R * Replications;
        Norm = CF.NormL2();
        SSR = (float)(Norm * Norm);
        SSR = SSR * C * Replications;
        // CF2 = N·GM² is the correction term. SSTotal = ΣData² − CF2, and the interaction sum is
        // Replications·Σ(cell mean²) − CF2 − SSC − SSR.
        float CF2 = (float)(C * R * Replications * ((double)GM * (double)GM));
        Sq.Sqr(Data);
        float SSTotal = Sq.Sum();
        SSTotal = (float)(SSTotal - CF2);
        Sq.Sqr(D);
        float SSRC = Sq.Sum();
        SSRC = (float)((double)Replications * (double)SSRC - CF2 - SSC - SSR);
        tInt = 0;
        // With replications the error sum is what remains of the total after the column, row and
        // interaction sums; with one replication it is the interaction sum itself.
        if (Replications == 1)
          SSI = SSRC;
        else SSI = (float)(SSTotal - SSC - SSR - SSRC);
        float F;
        // F here is the error mean square. A zero error sum skips the division: each statistic
        // becomes 0 with p = 1 when its own sum is zero, and infinity with p = 0 otherwise.
        if (SSI != 0) {
          F = (float)((double)SSI / (double)DTot);
          tRows = (float)((double)SSR / (double)DR / (double)F);
          tCols = (float)((double)SSC / (double)DC / (double)F);
          pCols = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(tCols, DC, DTot));
          pRows = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(tRows, DR, DTot));
          if (Replications > 1) {
            tInt = (float)((double)SSRC / (double)rp / (double)F);
            pInt = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(tInt, rp, DTot));
          }
        }
        else {
          if (SSC == 0) {
            tCols = 0;
            pCols = 1;
          }
          else {
            tCols = Math387.INF;
            pCols = 0;
          }
          if (SSR == 0) {
            tRows = 0;
            pRows = 1;
          }
          else {
            tRows = Math387.INF;
            pRows = 0;
          }
          if (Replications > 1 && SSRC == 0) {
            tInt = 0;
            pInt = 1;
          }
          else if (Replications > 1) {
            tInt = Math387.INF;
            pInt = 0;
          }
        }
        // With one replication there is no separate interaction test, so the third result set is
        // NaN and tInt stays 0.
        if (Replications == 1) {
          Result.SS3 = Math387.NAN;
          Result.Deg3 = Math387.NAN;
          Result.MS3 = Math387.NAN;
          Result.FDist3 = Math387.NAN;
          Result.FCrit3 = Math387.NAN;
        }
        else {
          Result.SS3 = SSRC;
          Result.Deg3 = rp;
          Result.MS3 = (float)((double)SSRC / (double)rp);
          Result.FDist3 = tInt;
          Result.FCrit3 = Zalveria.Math.Single.Units.Probabilities.FCDFInv((float)(1 - alpha), rp, DTot);
        }
        Result.SS1 = SSR;
        Result.Deg1 = DR;
        Result.MS1 = (float)((double)SSR / (double)DR);
        Result.FDist1 = tRows;
        Result.FCrit1 = Zalveria.Math.Single.Units.Probabilities.FCDFInv((float)(1 - alpha), DR, DTot);
        Result.SS2 = SSC;
        Result.Deg2 = DC;
        Result.MS2 = (float)((double)SSC / (double)DC);
        Result.FDist2 = tCols;
        Result.FCrit2 = Zalveria.Math.Single.Units.Probabilities.FCDFInv((float)(1 - alpha), DC, DTot);
        Result.SS4 = SSI;
        Result.Deg4 = DTot;
        Result.MS4 = (float)((double)SSI / (double)DTot);
        Result.SSTotal = SSTotal;
        Result.DegTotal = Data.Rows * Data.Cols - 1;
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref D, ref Sq);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref RF, ref CF);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("ANOVA2 : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// Goodness-of-fit statistics from observed Y and fitted YCalc for a model with NumPars
  /// coefficients. With Constant, the total sum of squares is taken about the weighted or plain
  /// mean of Y; without it, about zero. Degrees of freedom are NumPars − 1 for regression, N −
  /// NumPars for error and N − 1 in total; for example, N = 10 and NumPars = 3 give 2, 7 and 9.
  /// </summary>
  public static void RegressTest(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YCalc, int NumPars, out TRegStats RegStat, [DefaultParameterValue(true)] bool Constant, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Weights) {
    RegStat = new TRegStats();
    if (Y.Length != YCalc.Length)
      Math387.ERaise("RegressTest: Y.Length <> YCalc.Length");
    if (Weights != null && Weights.Length != Y.Length)
      Math387.ERaise("RegressTest: Weights.Length <> Y.Length");
    int XtY = Y.Length;
    float mn;
    Zalveria.Math.Single.TVec dY;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out dY);
    try {
      if (Constant) {
        if (Weights != null) {
          dY.Copy(Weights);
          // Weighted mean Σw·Y / Σw.
          mn = dY.DotProd(Y) / Weights.Sum();
        }
        else mn = Y.Mean();
      }
      else mn = 0;
      dY.Normalize(Y, mn, 1);
      if (Weights != null) {
        dY.Sqr();
        RegStat.SST = dY.DotProd(Weights);
        // The residual's sign does not matter because it is squared next.
        dY.Sub(YCalc, Y);
        dY.Sqr();
        RegStat.SSE = dY.DotProd(Weights);
      }
      else {
        RegStat.SST = dY.SumOfSquares();
        dY.Sub(Y, YCalc);
        RegStat.SSE = dY.SumOfSquares();
      }
      RegStat.SSR = (float)(RegStat.SST - RegStat.SSE);
      // Sums smaller in magnitude than the fixed threshold are set to exactly 0 before the ratios
      // below are formed.
      if (System.Math.Abs(RegStat.SST) < 1.192093E-07F)
        RegStat.SST = 0;
      if (System.Math.Abs(RegStat.SSE) < 1.192093E-07F)
        RegStat.SSE = 0;
      if (System.Math.Abs(RegStat.SSR) < 1.192093E-07F)
        RegStat.SSR = 0;
      RegStat.FStats.dFR = NumPars - 1;
      RegStat.dfE = XtY - NumPars;
      RegStat.dfT = XtY - 1;
      RegStat.FStats.dFE = RegStat.dfE;
      RegStat.FStats.SSE = RegStat.SSE;
      RegStat.FStats.SSR = RegStat.SSR;
      // F = (SSR/dFR)/(SSE/dfE), and Signif is its upper-tail probability. The AdjustedR2 line
      // below uses 1 − (SSE/SST)·(dfT/dfE).
      RegStat.FStats.F = (float)(RegStat.FStats.SSR / RegStat.FStats.SSE * ((double)RegStat.FStats.dFE / (double)RegStat.FStats.dFR));
      RegStat.FStats.Signif = (float)(1 - Zalveria.Math.Single.Units.Probabilities.FCDF(RegStat.FStats.F, RegStat.FStats.dFR, RegStat.FStats.dFE));
      RegStat.ResidualVar = (float)((double)RegStat.SSE / (double)RegStat.dfE);
      RegStat.R2 = (float)(1 - RegStat.SSE / RegStat.SST);
      RegStat.AdjustedR2 = (float)(1 - RegStat.SSE / RegStat.SST * ((double)RegStat.dfT / (double)RegStat.dfE));
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref dY);
    }
  }

  /// <summary>
  /// Adds residuals and coefficient standard errors to the basic statistics, taking the parameter
  /// count from ATA.Cols. ATA must hold (AᵀA)⁻¹ as returned by LinRegress or MulLinRegress, and
  /// each standard error is sqrt(ATA[i,i]·ResidualVar). Temp keeps ATA itself unscaled.
  /// </summary>
  public static void RegressTest(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YCalc, Zalveria.Math.Single.TMtx ATA, out TRegStats RegStat, Zalveria.Math.Single.TVec Residuals, Zalveria.Math.Single.TVec BStdDev, [DefaultParameterValue(true)] bool Constant, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Weights) {
    Zalveria.Math.Single.TMtx Temp;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out Temp);
    try {
      RegressTest(Y, YCalc, ATA.Cols, out RegStat, Constant, Weights);
      Residuals.Sub(Y, YCalc);
      Temp.Copy(ATA);
      Temp.Mul(RegStat.ResidualVar);
      BStdDev.Diag(Temp, 0);
      BStdDev.Sqrt();
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Temp);
    }
  }

  /// <summary>
  /// Straight-line fit Y ≈ b0 + b1·X, or Y ≈ b0·X without Constant, from closed-form normal
  /// equations with optional weights. Example: X = {1,2,3} and Y = {2,4,6} without weights give S =
  /// 3, E = 6, SXX = 14, SXY = 12, Q = 28 and D = 6, so b0 = 0 and b1 = 2.
  /// </summary>
  public static void LinRegress(Zalveria.Math.Single.TVec X, Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec b, [DefaultParameterValue(true)] bool Constant, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Weights, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TMtx ATA) {
    if (X.Length != Y.Length)
      Math387.ERaise("LinRegress : X.Length <> Y.Length");
    if (X.Complex || Y.Complex)
      Math387.ERaise("LinRegress : X.Complex or Y.Complex or Weights.Complex");
    if (Weights != null) {
      if (Weights.Length != X.Length || Weights.Complex)
        Math387.ERaise("LinRegress : (Weights.Length <> X.Length) or Weights.Complex)");
    }
    try {
      if (Constant)
        b.Size(2);
      else b.Size(1);
      float Q, SXX, D, E, SXY, Cov;
      Zalveria.Math.Single.TVec RP;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out RP);
      try {
        float S;
        // Names are used as they stand: S is the weighted or plain count, E = Σx, SXX = Σx², SXY =
        // Σy and Q = Σxy, each weighted when Weights is given.
        if (Weights != null) {
          S = Weights.Sum();
          E = X.DotProd(Weights);
          RP.Sqr(X);
          SXX = RP.DotProd(Weights);
          SXY = Y.DotProd(Weights);
          RP.Mul(X, Y);
          Q = RP.DotProd(Weights);
        }
        else {
          S = X.Length;
          E = X.Sum();
          SXY = Y.Sum();
          SXX = X.SumOfSquares();
          Q = X.DotProd(Y);
        }
        // D is the determinant of [[S, E], [E, SXX]]; DetInv, Cov and the rescaled D are the
        // entries of its inverse, which also fill ATA. Identical X values make D zero.
        D = S * SXX - E * E;
        float DetInv = (float)(SXX / D);
        Cov = -E / D;
        D = S / D;
        if (Constant) {
          b.Values[0] = DetInv * SXY + Cov * Q;
          b.Values[1] = Cov * SXY + D * Q;
        }
        else b.Values[0] = Q / SXX;
        if (YCalc != null) {
          YCalc.Copy(X);
          if (Constant) {
            YCalc.Mul(b.get_DefaultArray(1));
            YCalc.Add(b.get_DefaultArray(0));
          }
          else YCalc.Mul(b.get_DefaultArray(0));
        }
        // ATA is the 2×2 inverse normal matrix, stored row-major.
        if (ATA != null) {
          ATA.Size(2, 2, false, false);
          ATA.Values1D[0] = DetInv;
          ATA.Values1D[1] = Cov;
          ATA.Values1D[2] = Cov;
          ATA.Values1D[3] = D;
        }
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref RP);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("LinRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Multiple linear regression of y on the columns of A. With Constant a column of ones is placed
  /// before A's columns, so b[0] is the intercept, b has A.Cols + 1 entries and ATA covers the
  /// intercept as well.
  /// </summary>
  public static void MulLinRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, [DefaultParameterValue(true)] bool Constant, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TMtx ATA, [DefaultParameterValue(TRegSolveMethod.regSolveLQR)] TRegSolveMethod Method) {
    if (y.Complex || A.Complex)
      Math387.ERaise("MulLinRegress: y.Complex or A.Complex");
    if (y.Length != A.Rows)
      Math387.ERaise("MulLinRegress: y.Length <> A.Rows");
    try {
      if (Constant) {
        int R = A.Rows, C = A.Cols;
        Zalveria.Math.Single.TMtx RA;
        Zalveria.Math.Single.Units.MtxVec.CreateIt(out RA);
        RA.Size(R, C + 1);
        try {
          RA.SetVal(1);
          // Copies A into columns 1…C of RA, leaving column 0 at 1.
          RA.Copy(A, 0, 0, 0, 1, R, C, false);
          MulLinRegressInt(y, RA, b, YCalc, ATA, Method);
        }
        finally {
          Zalveria.Math.Single.Units.MtxVec.FreeIt(ref RA);
        }
      }
      else MulLinRegressInt(y, A, b, YCalc, ATA, Method);
    }
    catch (System.Exception E) {
      Math387.ERaise("MulLinRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Weighted least squares by row scaling: y and each design row are multiplied by sqrt(w_i/Σw),
  /// the scaled problem is solved and the outputs are mapped back. Weights must have y.Length
  /// entries.
  /// </summary>
  public static void MulLinRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, Zalveria.Math.Single.TVec Weights, [DefaultParameterValue(true)] bool Constant, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TMtx ATA, [DefaultParameterValue(TRegSolveMethod.regSolveLQR)] TRegSolveMethod Method) {
    if (y.Complex || A.Complex)
      Math387.ERaise("MulLinRegress: Y.Complex or A.Complex");
    if (y.Length != Weights.Length)
      Math387.ERaise("MulLinRegress: Y.Length<>Weights.Length");
    try {
      int j, last;
      float SW;
      Zalveria.Math.Single.TVec dY, Aux;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out dY, out Aux);
      Zalveria.Math.Single.TMtx TA;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out TA);
      try {
        SW = Weights.Sum();
        // Aux_i = sqrt(w_i/Σw); for example, weights {1,3} give 0.5 and about 0.866.
        Aux.Normalize(Weights, 0, SW);
        Aux.Sqrt();
        dY.Mul(y, Aux);
        if (Constant) {
          Zalveria.Math.Single.TMtx RA;
          Zalveria.Math.Single.Units.MtxVec.CreateIt(out RA);
          try {
            RA.Size(A.Rows, A.Cols + 1);
            RA.SetVal(1);
            RA.Copy(A, 0, 0, 0, 1, A.Rows, A.Cols, false);
            TA.Size(RA);
            {
              j = 0;
              last = TA.Cols - 1;
              if (last >= j)
                do {
                  // Every column of TA is set to Aux and then multiplied element-wise by the
                  // design, which scales row i by Aux_i.
                  TA.SetCol(Aux, j);
                } while (j++ != last);
            }
            TA.MulElem(RA);
          }
          finally {
            Zalveria.Math.Single.Units.MtxVec.FreeIt(ref RA);
          }
        }
        else {
          TA.Size(A);
          {
            j = 0;
            last = TA.Cols - 1;
            if (last >= j)
              do {
                TA.SetCol(Aux, j);
              } while (j++ != last);
          }
          TA.MulElem(A);
        }
        MulLinRegressInt(dY, TA, b, YCalc, ATA, Method);
        // Dividing by Aux turns the scaled fitted values back into fitted values of y. Multiplying
        // ATA by 1/Σw turns Σw·(AᵀWA)⁻¹, the inverse of the scaled normal matrix, into (AᵀWA)⁻¹.
        YCalc?.Divide(Aux);
        ATA?.Mul(1 / SW);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref TA);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref dY, ref Aux);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("MulLinRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Public entry for the grouped binomial fit. A null A means an intercept-only model with one
  /// column of ones. When YCalc is null a temporary vector receives the fitted counts, because
  /// LogisticRegressInt always writes into it.
  /// </summary>
  public static void LogisticRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TVec n, Zalveria.Math.Single.TVec b, [DefaultParameterValue(null)] Zalveria.Math.Single.TMtx A, [DefaultParameterValue(0)] float Offset, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec BStd, [DefaultParameterValue(1.1920929E-07F)] float Tolerance) {
    if (y.Complex || n.Complex)
      Math387.ERaise("LogisticRegress: (y.Complex) or (n.Complex)");
    if (A != null && A.Rows != y.Length)
      Math387.ERaise("LogisticRegress: A.Rows <> y.Length");
    Zalveria.Math.Single.TVec rp;
    if (A != null) {
      if (YCalc != null)
        LogisticRegressInt(y, n, b, A, Offset, YCalc, BStd, Tolerance);
      else {
        Zalveria.Math.Single.Units.MtxVec.CreateIt(out rp);
        try {
          LogisticRegressInt(y, n, b, A, Offset, rp, BStd, Tolerance);
        }
        finally {
          Zalveria.Math.Single.Units.MtxVec.FreeIt(ref rp);
        }
      }
    }
    else {
      Zalveria.Math.Single.TMtx Ones;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out Ones);
      Ones.Size(y.Length, 1, false, false);
      Ones.SetVal(1);
      try {
        if (YCalc != null)
          LogisticRegressInt(y, n, b, Ones, Offset, YCalc, BStd, Tolerance);
        else {
          Zalveria.Math.Single.Units.MtxVec.CreateIt(out rp);
          try {
            LogisticRegressInt(y, n, b, Ones, Offset, rp, BStd, Tolerance);
          }
          finally {
            Zalveria.Math.Single.Units.MtxVec.FreeIt(ref rp);
          }
        }
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Ones);
      }
    }
  }

  /// <summary>
  /// Ordinal logistic regression: y holds integer categories from MinY to MaxY, and A holds the
  /// predictors without an intercept. Theta holds the thresholds and B one slope per column of A,
  /// and StdErr is laid out thresholds first, then slopes. Returns what Marquardt returns; FMin
  /// receives its final LogistLik value.
  /// </summary>
  public static int LogisticRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec B, Zalveria.Math.Single.TVec Theta, Zalveria.Math.Single.TVec StdErr, out float FMin, out Zalveria.Math.Single.TOptStopReason StopReason, [DefaultParameterValue(100)] int MaxIter, [DefaultParameterValue(0.000345267F)] float Tolerance, [DefaultParameterValue(true)] bool AutoInitEstimates) {
    int j, i, last, innerLast;
    int Result;
    int MinY = (int)System.Math.Round(y.Min());
    int MaxY = (int)System.Math.Round(y.Max());
    int NumPars = MaxY - MinY;
    int R = A.Rows;
    int C = A.Cols;
    int SampSize = y.Length;
    Result = 0;
    FMin = 0;
    StopReason = default(Zalveria.Math.Single.TOptStopReason);
    Zalveria.Math.Single.TVec V, SD, T, Temp;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out V, out SD, out T, out Temp);
    Zalveria.Math.Single.TVec NP;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out NP);
    Zalveria.Math.Single.TVec AuxP, AuxP1, AuxP2, AuxP3;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out AuxP, out AuxP1, out AuxP2, out AuxP3);
    Zalveria.Math.Single.TMtx YD, YHX, YHZ, T2;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out YD, out YHX, out YHZ, out T2);
    Zalveria.Math.Single.TMtx YDH, T1, W;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out YDH, out T1, out W);
    float[] RP = null;
    try {
      YD.Size(SampSize, NumPars, false, false);
      YDH.Size(SampSize, NumPars, false, false);
      {
        j = 0;
        last = SampSize * NumPars - 1;
        if (last >= j)
          do {
            // YD[i,j] = 1 when row i is category MinY + j, and YDH[i,j] = 1 when it is MinY + 1 +
            // j. With categories 1..3, y = 2 gives the YD row [0,1] and the YDH row [1,0]. The top
            // category has an all-zero YD row and the bottom one an all-zero YDH row.
            if (y.Values[j / NumPars] == MinY + j % NumPars)
              YD.Values1D[j] = 1;
            else YD.Values1D[j] = 0;
            if (y.Values[j / NumPars] == MinY + 1 + j % NumPars)
              YDH.Values1D[j] = 1;
            else YDH.Values1D[j] = 0;
          } while (j++ != last);
      }
      YHX.Rows = SampSize;
      YHX.Cols = 0;
      YHZ.Rows = SampSize;
      YHZ.Cols = 0;
      {
        // Columns that are zero in every row are dropped, so YHX and YHZ keep only the columns
        // that mark some observed row.
        j = 0;
        last = NumPars - 1;
        if (last >= j)
          do {
            V.GetCol(YD, j);
            {
              i = 0;
              innerLast = SampSize - 1;
              if (innerLast >= i)
                do {
                  if (V.Values[i] != 0) {
                    YHX.Resize(SampSize, YHX.Cols + 1);
                    YHX.SetCol(V, YHX.Cols - 1);
                    break;
                  }
                } while (i++ != innerLast);
            }
            V.GetCol(YDH, j);
            {
              i = 0;
              innerLast = SampSize - 1;
              if (innerLast >= i)
                do {
                  if (V.Values[i] != 0) {
                    YHZ.Resize(SampSize, YHZ.Cols + 1);
                    YHZ.SetCol(V, YHZ.Cols - 1);
                    break;
                  }
                } while (i++ != innerLast);
            }
          } while (j++ != last);
      }
      // YD is reused as −A with each column divided by its standard deviation; the fit works on
      // these scaled slopes, and B is divided by SD at the end.
      A.StdDevCols(SD);
      YD.Size(A);
      {
        j = 0;
        last = R * C - 1;
        if (last >= j)
          do {
            YD.Values1D[j] = -A.Values1D[j] / SD.Values[j % C];
          } while (j++ != last);
      }
      // Default start: thresholds are the logits of the cumulative category proportions, and
      // slopes are zero. For example, YHX column sums {2,3} over 10 rows give proportions 0.2 and
      // 0.5, so Theta = {ln 0.25, 0}.
      if (AutoInitEstimates) {
        YHX.SumCols(AuxP);
        AuxP.CumSum(0, -1);
        AuxP.Mul((float)(1 / (double)SampSize));
        V.Normalize(AuxP, 1, -1);
        Theta.Divide(AuxP, V);
        Theta.Ln();
        B.Size(C, false);
        B.SetZero();
      }
      else B.Mul(SD);
      // The optimizer's parameter vector is Theta followed by B, the order LogistLik and
      // LogistGradHess assume.
      V.Concat(Theta, B);
      Zalveria.Math.Single.Units.MtxVec.Enlist(V, ref RP);
      try {
        Zalveria.Math.Single.TRealFunction ObjFun = LogistLik;
        Zalveria.Math.Single.TGradHess GradHess = LogistGradHess;
        float[] NoConsts = new float[0];
        // The positions in this list define the slots LogistLik and LogistGradHess read, so
        // reordering it breaks both.
        object[] ObjConsts = { y, YHX, YHZ, YD, T, Temp, NP, AuxP, AuxP1, AuxP2, AuxP3, YDH, T1, W };
        Result = Zalveria.Math.Single.Units.Optimization.Marquardt(ObjFun, GradHess, ref RP, NoConsts, ObjConsts, ref FMin, T2, ref StopReason, MaxIter, Tolerance, Tolerance, 0.1F, null);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.DismissIt(V, ref RP);
      }
      // After DismissIt, V holds the optimized parameters. They are split back into Theta and B,
      // and B returns to unscaled predictor units.
      Theta.Copy(V, 0, 0, Theta.Length);
      B.Copy(V, Theta.Length, 0, B.Length);
      B.Divide(SD);
      T2.Sign();
      StdErr.Diag(T2, 0);
      StdErr.Sqrt();
      // The sub-index limits the division to the slope entries, matching B.Divide(SD);
      // SetFullRange restores the whole vector.
      StdErr.SetSubIndex(Theta.Length, StdErr.Length - 1);
      StdErr.Divide(SD);
      StdErr.SetFullRange();
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref V, ref SD, ref T, ref Temp);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref NP);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref AuxP, ref AuxP1, ref AuxP2, ref AuxP3);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref YD, ref YHX, ref YHZ, ref T2);
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref YDH, ref T1, ref W);
    }
    return Result;
  }

  /// <summary>
  /// Ridge regression by augmented least squares. Columns of A are centered and divided by their
  /// standard deviations, then [R; sqrt(k)·I]·b ≈ [y; 0] is solved, which minimizes |y − R·b|² +
  /// k·|b|². With Normalize, b stays in standardized units with A.Cols entries; otherwise it is
  /// rescaled and an intercept is placed first.
  /// </summary>
  public static void RidgeRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, float k, Zalveria.Math.Single.TVec b, [DefaultParameterValue(true)] bool Normalize) {
    if (y.Complex || A.Complex)
      Math387.ERaise("RidgeRegress: (y.Complex) or (A.Complex)");
    if (y.Length != A.Rows)
      Math387.ERaise("RidgeRegress: y.Length <> A.Rows");
    int j, mm, nn, last;
    Zalveria.Math.Single.TVec rp, av, dX;
    Zalveria.Math.Single.TMtx MM, NA, R;
    float avY;
    try {
      mm = A.Rows;
      nn = A.Cols;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out rp, out av, out dX);
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out MM, out NA, out R);
      try {
        A.MeanCols(av);
        A.StdDevCols(dX);
        {
          j = 0;
          last = dX.Length - 1;
          if (last >= j)
            do {
              // Columns whose standard deviation is below the fixed threshold are divided by 1
              // instead, so constant columns stay finite.
              if (System.Math.Abs(dX.Values[j]) < 0.000345267F)
                dX.Values[j] = 1;
            } while (j++ != last);
        }
        MM.Size(A);
        NA.Size(A);
        {
          j = 0;
          last = mm - 1;
          if (last >= j)
            do {
              MM.SetRow(av, j);
              NA.SetRow(dX, j);
            } while (j++ != last);
        }
        R.Sub(A, MM);
        NA.InvElem();
        R.MulElem(NA);
        // For example, A of 10 rows and 3 columns gives a 13×3 system with a right side of length
        // 13 whose last 3 entries are zero.
        MM.Eye(nn, nn, false);
        MM.Mul((float)Borland.Delphi.Units.System.Sqrt(k));
        NA.ConcatVert(R, MM);
        rp.Size(mm + nn);
        rp.SetZero();
        rp.Copy(y, 0, 0, y.Length);
        // The augmented matrix is square only when A has no rows; otherwise LQRSolve is used.
        if (NA.Quadratic)
          NA.LUSolve(rp, b, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
        else NA.LQRSolve(rp, b, null, Zalveria.Math.Single.TMtxOperation.opNone);
        if (!Normalize) {
          // Returns to original units: b_j/sd_j, then an intercept mean(y) − Σ mean_j·b_j stored
          // at index 0 after the shift.
          b.Divide(dX);
          avY = (float)(y.Mean() - av.DotProd(b));
          b.Resize(b.Length + 1, false);
          b.Shift(1);
          b.Values[0] = avY;
        }
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref rp, ref av, ref dX);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref MM, ref NA, ref R);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("RidgeRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Searches for the ridge parameter k that minimizes RidgeModelMSE with the simplex optimizer.
  /// The search starts at 1E-06, is bounded by a small positive value and infinity, and runs for at
  /// most 500 iterations. Stepsize is the one-element parameter array the optimizer updates; k is
  /// read from it in finally, so k is set even when the optimizer throws.
  /// </summary>
  public static void RidgeOptimalk(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, out float k) {
    Zalveria.Math.Single.TOptStopReason StopReason = default(Zalveria.Math.Single.TOptStopReason);
    float PFail = 0;
    float[] Stepsize = new float[1];
    Zalveria.Math.Single.TVec YCalc, V, B;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out YCalc, out V, out B);
    try {
      k = 0.000001F;
      Stepsize[5 - 5] = k;
      Zalveria.Math.Single.TRealFunction ObjFun = RidgeModelMSE;
      float[] NoConsts = new float[0];
      // Slot roles follow RidgeModelMSE's positions, not these local names: slot 2 receives
      // coefficients and slot 3 predictions.
      object[] ObjConsts = { A, y, YCalc, V, B };
      float[] LowerBound = { (float)(1.1920929E-07) };
      float[] UpperBound = { Math387.INF };
      Zalveria.Math.Single.Units.Optimization.Simplex(ObjFun, ref Stepsize, NoConsts, ObjConsts, LowerBound, UpperBound, ref PFail, ref StopReason, 500, 0.000001F, null);
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref YCalc, ref V, ref B);
      k = Stepsize[5 - 5];
    }
  }

  /// <summary>
  /// Principal-component regression by PCRegressInt: b receives an intercept followed by one
  /// coefficient per column, with NumOmmit components left out. Bse has no intercept entry.
  /// </summary>
  public static void PCRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Bse, [DefaultParameterValue(1)] int NumOmmit) {
    if (y.Complex || A.Complex)
      Math387.ERaise("PCRegress: y.Complex or A.Complex");
    if (y.Length != A.Rows)
      Math387.ERaise("PCRegress: y.Length <> A.Rows");
    try {
      PCRegressInt(y, A, b, Bse, YCalc, NumOmmit);
    }
    catch (System.Exception E) {
      Math387.ERaise("PCRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Weighted variant using the same sqrt(w/Σw) row scaling as the weighted MulLinRegress. YCalc is
  /// divided back to the scale of y, while b and Bse are taken from the scaled problem as they are.
  /// </summary>
  public static void PCRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec b, Zalveria.Math.Single.TVec Weights, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Bse, [DefaultParameterValue(1)] int NumOmmit) {
    if (y.Complex || A.Complex)
      Math387.ERaise("PCRegress: Y.Complex or A.Complex");
    if (y.Length != Weights.Length)
      Math387.ERaise("PCRegress: Y.Length<>Weights.Length");
    int j, last;
    float SW;
    try {
      Zalveria.Math.Single.TVec dY, Aux;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out dY, out Aux);
      Zalveria.Math.Single.TMtx TA;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out TA);
      try {
        SW = Weights.Sum();
        Aux.Normalize(Weights, 0, SW);
        Aux.Sqrt();
        dY.Mul(y, Aux);
        {
          TA.Size(A);
          j = 0;
          last = TA.Cols - 1;
          if (last >= j)
            do {
              TA.SetCol(Aux, j);
            } while (j++ != last);
        }
        TA.MulElem(A);
        PCRegressInt(dY, TA, b, Bse, YCalc, NumOmmit);
        YCalc?.Divide(Aux);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref TA);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref dY, ref Aux);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("PCRegress : " + E.Message);
    }
  }

  /// <summary>
  /// Nonlinear least squares: starting from the values in B, finds B minimizing Σ w_i·(Y_i −
  /// RegFun(B, X_i))² with the chosen optimizer. NumericDerive supplies derivatives when DeriveProc
  /// is null. Returns the optimizer's result, and YCalc receives the predictions from the most
  /// recent NLObjFun call.
  /// </summary>
  public static int NLinRegress(Zalveria.Math.Single.TVec X, Zalveria.Math.Single.TVec Y, TRegressFun RegFun, TDeriveProc DeriveProc, Zalveria.Math.Single.TVec B, Zalveria.Math.Single.TOptMethod Method, out Zalveria.Math.Single.TOptStopReason StopReason, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Weights, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(false)] bool SoftSearch, [DefaultParameterValue(500)] int MaxIter, [DefaultParameterValue(1E-06F)] float Tol, [DefaultParameterValue(1E-06F)] float GradTol, [DefaultParameterValue(null)] Zalveria.Math.Single.TStrings Verbose) {
    TDeriveProc Derive;
    int Result = 0;
    StopReason = default(Zalveria.Math.Single.TOptStopReason);
    if (X.Length != Y.Length)
      Math387.ERaise("NLinRegress: X.Length <> Y.Length");
    if (Weights != null && Weights.Length != Y.Length)
      Math387.ERaise("NLinRegress: Weights.Length <> Y.Length");
    float FMin = 0;
    object[] Consts = new object[8];
    float[] AuxP = null;
    try {
      Zalveria.Math.Single.TVec AuxV1, AuxV2, V;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out AuxV1, out AuxV2, out V);
      Zalveria.Math.Single.TMtx POpt;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out POpt);
      try {
        AuxV1.Size(Y);
        V.Size(B);
        // This layout must match NLObjFun, NLGradProc and NLGradHessProc: AuxV1 holds predictions,
        // AuxV2 residuals and V one derivative per parameter, which is why V is sized like B.
        Consts[0] = X;
        Consts[1] = Y;
        Consts[2] = Weights;
        Consts[3] = RegFun;
        if (DeriveProc != null)
          Derive = DeriveProc;
        else Derive = NumericDerive;
        Consts[4] = Derive;
        Consts[5] = AuxV1;
        Consts[6] = AuxV2;
        Consts[7] = V;
        // The optimizer works on AuxP, an array paired with B; DismissIt in finally puts the
        // result back into B.
        Zalveria.Math.Single.Units.MtxVec.Enlist(B, ref AuxP);
        try {
          // Simplex uses objective values only, and Marquardt pairs them with NLGradHessProc. BFGS
          // and DFP differ only in the boolean passed to BFGS, and the two conjugate-gradient
          // variants in the one passed to ConjGrad. A Method not listed leaves B unchanged and
          // returns 0.
          switch (Method) {
            case Zalveria.Math.Single.TOptMethod.optSimplex :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.Simplex(ObjFun, ref AuxP, NoConsts, Consts, out FMin, out StopReason, MaxIter, Tol, Verbose);
              }
              break;
            case Zalveria.Math.Single.TOptMethod.optMarquardt :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                Zalveria.Math.Single.TGradHess GradHess = NLGradHessProc;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.Marquardt(ObjFun, GradHess, ref AuxP, NoConsts, Consts, ref FMin, POpt, ref StopReason, MaxIter, Tol, GradTol, 0.01F, Verbose);
              }
              break;
            case Zalveria.Math.Single.TOptMethod.optBFGS :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                Zalveria.Math.Single.TGrad GradFun = NLGradProc;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.BFGS(ObjFun, GradFun, ref AuxP, NoConsts, Consts, ref FMin, POpt, ref StopReason, false, SoftSearch, MaxIter, Tol, GradTol, Verbose);
              }
              break;
            case Zalveria.Math.Single.TOptMethod.optDFP :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                Zalveria.Math.Single.TGrad GradFun = NLGradProc;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.BFGS(ObjFun, GradFun, ref AuxP, NoConsts, Consts, ref FMin, POpt, ref StopReason, true, SoftSearch, MaxIter, Tol, GradTol, Verbose);
              }
              break;
            case Zalveria.Math.Single.TOptMethod.optConjFR :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                Zalveria.Math.Single.TGrad GradFun = NLGradProc;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.ConjGrad(ObjFun, GradFun, ref AuxP, NoConsts, Consts, ref FMin, ref StopReason, true, SoftSearch, MaxIter, Tol, GradTol, Verbose);
              }
              break;
            case Zalveria.Math.Single.TOptMethod.optConjPR :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                Zalveria.Math.Single.TGrad GradFun = NLGradProc;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.ConjGrad(ObjFun, GradFun, ref AuxP, NoConsts, Consts, ref FMin, ref StopReason, false, SoftSearch, MaxIter, Tol, GradTol, Verbose);
              }
              break;
          }
        }
        finally {
          Zalveria.Math.Single.Units.MtxVec.DismissIt(B, ref AuxP);
        }
        YCalc?.Copy(AuxV1);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref AuxV1, ref AuxV2, ref V);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref POpt);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("NLinRegress : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// Same as the unbounded overload, with a lower and upper bound per parameter paired with arrays
  /// like B. Only optSimplex is handled; any other Method leaves B as given and returns 0.
  /// </summary>
  public static int NLinRegress(Zalveria.Math.Single.TVec X, Zalveria.Math.Single.TVec Y, TRegressFun RegFun, TDeriveProc DeriveProc, Zalveria.Math.Single.TVec B, Zalveria.Math.Single.TVec BLowerB, Zalveria.Math.Single.TVec BUpperB, Zalveria.Math.Single.TOptMethod Method, out Zalveria.Math.Single.TOptStopReason StopReason, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Weights, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(false)] bool SoftSearch, [DefaultParameterValue(500)] int MaxIter, [DefaultParameterValue(1E-06F)] float Tol, [DefaultParameterValue(1E-06F)] float GradTol, [DefaultParameterValue(null)] Zalveria.Math.Single.TStrings Verbose) {
    TDeriveProc Derive;
    int Result = 0;
    StopReason = default(Zalveria.Math.Single.TOptStopReason);
    if (X.Length != Y.Length)
      Math387.ERaise("NLinRegress: X.Length <> Y.Length");
    if (Weights != null && Weights.Length != Y.Length)
      Math387.ERaise("NLinRegress: Weights.Length <> Y.Length");
    float FMin = 0;
    object[] Consts = new object[8];
    float[] AuxP = null, Upper = null, Lower = null;
    try {
      Zalveria.Math.Single.TVec AuxV1, AuxV2, V;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out AuxV1, out AuxV2, out V);
      Zalveria.Math.Single.TMtx POpt;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out POpt);
      try {
        AuxV1.Size(Y);
        V.Size(B);
        Consts[0] = X;
        Consts[1] = Y;
        Consts[2] = Weights;
        Consts[3] = RegFun;
        if (DeriveProc != null)
          Derive = DeriveProc;
        else Derive = NumericDerive;
        Consts[4] = Derive;
        Consts[5] = AuxV1;
        Consts[6] = AuxV2;
        Consts[7] = V;
        Zalveria.Math.Single.Units.MtxVec.Enlist(B, ref AuxP);
        Zalveria.Math.Single.Units.MtxVec.Enlist(BLowerB, BUpperB, ref Lower, ref Upper);
        try {
          switch (Method) {
            case Zalveria.Math.Single.TOptMethod.optSimplex :
              {
                Zalveria.Math.Single.TRealFunction ObjFun = NLObjFun;
                float[] NoConsts = new float[0];
                Result = Zalveria.Math.Single.Units.Optimization.Simplex(ObjFun, ref AuxP, NoConsts, Consts, Lower, Upper, ref FMin, ref StopReason, MaxIter, Tol, Verbose);
              }
              break;
          }
        }
        finally {
          Zalveria.Math.Single.Units.MtxVec.DismissIt(B, ref AuxP);
          Zalveria.Math.Single.Units.MtxVec.DismissIt(BLowerB, BUpperB, ref Lower, ref Upper);
        }
        YCalc?.Copy(AuxV1);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref AuxV1, ref AuxV2, ref V);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref POpt);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("NLinRegress : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// Poisson log-linear regression by iteratively reweighted least squares, with log μ = A·Beta +
  /// Offset. A.Rows must equal y.Length, and A.Cols is the number of coefficients. It iterates
  /// until the deviance changes by no more than Tol or MaxIter passes have run, and returns the
  /// pass count; DF = N − A.Cols.
  /// </summary>
  public static int PoissonRegress(Zalveria.Math.Single.TVec y, Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec Beta, Zalveria.Math.Single.TVec BStdErr, out float Deviance, out int DF, [DefaultParameterValue(0)] float Offset, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec YCalc, [DefaultParameterValue(1E-06F)] float Tol, [DefaultParameterValue(500)] int MaxIter) {
    int Result;
    int i, j, last;
    Zalveria.Math.Single.TVec l, nu, NuT, W;
    int SampSize = y.Length;
    int NumPars = A.Rows;
    int R = A.Cols;
    Result = 0;
    Deviance = 0;
    DF = 0;
    if (SampSize != NumPars)
      Math387.ERaise("PoissonRegress: Y.Length <> A.Rows");
    try {
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out l, out nu, out NuT, out W);
      Zalveria.Math.Single.TMtx iV, S;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out S, out iV);
      try {
        // l is y with zeros raised to 0.5, so y·ln(l/μ) stays finite; for y = 0 that term is 0
        // anyway.
        l.Copy(y);
        {
          i = 0;
          last = y.Length - 1;
          if (last >= i)
            do {
              if (y.Values[i] == 0)
                l.Values[i] = l.Values[i] + 0.5F;
            } while (i++ != last);
        }
        // Start: η = ln(y + 0.5) − Offset, so the first μ is y + 0.5.
        nu.Copy(y);
        nu.Add(0.5F);
        nu.Ln();
        nu.Add(-Offset);
        // Deviance and OldDev start 1 apart, so a first pass runs whenever Tol is below 1 and
        // MaxIter is positive.
        Deviance = 0.001F;
        float OldDev;
        OldDev = Deviance + 1;
        Result = 0;
        while (System.Math.Abs(OldDev - Deviance) > Tol && Result < MaxIter) {
          Result = Result + 1;
          NuT.Copy(nu);
          NuT.Add(Offset);
          NuT.Exp();
          OldDev = Deviance;
          // Deviance = 2·Σ[y·ln(l/μ) − y + μ] for the current μ, before this pass updates Beta.
          W.Divide(l, NuT);
          W.Ln();
          W.Mul(y);
          W.Sub(y);
          W.Add(NuT);
          Deviance = 2 * W.Sum();
          // W becomes the working response z = (y − μ)/μ + η.
          W.Sub(y, NuT);
          W.Divide(NuT);
          W.Add(nu);
          // S = Aᵀ·diag(μ)·A, built by scaling the rows of A by μ.
          iV.Size(SampSize, R);
          {
            j = 0;
            last = iV.Cols - 1;
            if (last >= j)
              do {
                iV.SetCol(NuT, j);
              } while (j++ != last);
          }
          iV.MulElem(A);
          S.Mul(A, iV, Zalveria.Math.Single.TMtxOperation.opTran, Zalveria.Math.Single.TMtxOperation.opNone);
          // The right side is Aᵀ·(μ∘z); solving S·Beta = Aᵀ(μ∘z) gives the next Beta, and η =
          // A·Beta.
          nu.Mul(NuT, W);
          W.TensorProd(A, nu, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opTran);
          S.LUSolve(W, Beta, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
          nu.TensorProd(A, Beta, Zalveria.Math.Single.TMtxType.mtGeneral, Zalveria.Math.Single.TMtxOperation.opNone);
        }
        DF = SampSize - R;
        // Standard errors come from the diagonal of S⁻¹, which is built from μ at the start of the
        // last pass; YCalc receives that same μ.
        S.Inv();
        BStdErr.Diag(S, 0);
        BStdErr.Sqrt();
        YCalc?.Copy(NuT);
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref l, ref nu, ref NuT, ref W);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref S, ref iV);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("PoissonRegress : " + E.Message);
    }
    return Result;
  }

  /// <summary>
  /// Coefficient of determination 1 − SSE/SST with SST taken about the mean of Y; unlike
  /// RegressTest it takes no weights or parameter count.
  /// </summary>
  public static float R2(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YCalc) {
    float SSY, SSE;
    float Result;
    Zalveria.Math.Single.TVec dY;
    Zalveria.Math.Single.Units.MtxVec.CreateIt(out dY);
    try {
      dY.Normalize(Y, Y.Mean(), 1);
      SSY = dY.SumOfSquares();
      dY.Sub(YCalc, Y);
      SSE = dY.SumOfSquares();
      Result = (float)(1 - SSE / SSY);
    }
    finally {
      Zalveria.Math.Single.Units.MtxVec.FreeIt(ref dY);
    }
    return Result;
  }

  /// <summary>
  /// Prediction sum of squares Σ(e_i/(1 − h_ii))², where h_ii is the diagonal of the hat matrix
  /// TA·(TAᵀTA)⁻¹·TAᵀ for A with an intercept column added. The full N×N hat matrix is formed, so
  /// 1000 rows mean a million entries.
  /// </summary>
  public static float PRESS(Zalveria.Math.Single.TMtx A, Zalveria.Math.Single.TVec Y) {
    float Result = Math387.NAN;
    try {
      Zalveria.Math.Single.TMtx TA, Q, A_T, H;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out H, out Q, out A_T, out TA);
      Zalveria.Math.Single.TVec Beta, YCalc, DY;
      Zalveria.Math.Single.Units.MtxVec.CreateIt(out Beta, out YCalc, out DY);
      try {
        TA.Size(A.Rows, A.Cols + 1, false, false);
        TA.SetVal(1);
        TA.Copy(A, 0, 0, 0, 1, A.Rows, A.Cols, false);
        // The intercept column is already in TA, so Constant is false; Q receives (TAᵀTA)⁻¹.
        MulLinRegress(Y, TA, Beta, false, YCalc, Q, TRegSolveMethod.regSolveLQR);
        DY.Sub(Y, YCalc);
        A_T.Mul(Q, TA, Zalveria.Math.Single.TMtxOperation.opNone, Zalveria.Math.Single.TMtxOperation.opTran);
        H.Mul(TA, A_T);
        // Beta is reused to hold 1 − h_ii; a point with leverage 1 makes its term divide by zero.
        Beta.Diag(H, 0);
        Beta.SubFrom(1);
        DY.Divide(Beta);
        Result = DY.SumOfSquares();
      }
      finally {
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref Beta, ref YCalc, ref DY);
        Zalveria.Math.Single.Units.MtxVec.FreeIt(ref H, ref Q, ref A_T, ref TA);
      }
    }
    catch (System.Exception E) {
      Math387.ERaise("PRESS : " + E.Message);
    }
    return Result;
  }

  public static void InitializeTypes() {
  }
}

} // namespace
