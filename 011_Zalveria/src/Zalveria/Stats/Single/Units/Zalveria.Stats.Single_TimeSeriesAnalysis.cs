/*
 * Fits, scores and forecasts single-precision time series: exponential smoothing, moving averages,
 * autocovariance and partial autocorrelation, AR fits by Durbin-Levinson, Yule-Walker and Burg
 * recursions, MA/ARMA fits by the innovations algorithm or a two-stage regression, ARMA
 * likelihood, ARMA/ARIMA forecasts by best linear prediction, ARAR memory shortening, simulation,
 * Box-Cox and Box-Ljung. The internal objectives share the TRealFunction shape (parameters, float
 * constants, object constants). Public wrappers call them once, or hand them to
 * Optimization.Simplex and re-evaluate at the optimum, so the caller-owned work vectors passed as
 * object constants end up holding the fitted series. Temporaries come from MtxVec.CreateIt and go
 * back through FreeIt in finally blocks.
 */
#pragma warning disable 109
namespace Zalveria.Stats.Single.Units {
  using System;
  using System.Runtime.InteropServices;

  using Borland.Delphi;
  using Zalveria.Math.Single;
  using Zalveria.Math.Single.Units;

  /// <summary>
  /// Every member is static. The class only groups the routines, and none of them keeps state
  /// between calls.
  /// </summary>
  public sealed class StatTimeSerAnalysis {

  // Yule-Walker and Burg standard errors: sqrt(diag(inv(Toeplitz(gamma))) * varEst / N)
  internal static void YWBurgStdErrs(Zalveria.Math.Single.TVec gamma, Zalveria.Math.Single.TVec StdErrs, float varEst, int N) {
    // Toep starts as the Toeplitz matrix of gamma and is inverted in place, so gamma must hold
    // exactly the lags 0..p-1 for p coefficients. ARYuleWalkerFit narrows its vector with
    // SetSubRange for this, and ARBurgFit asks AutoCov for p lags.
    TMtx Toep;

    MtxVec.CreateIt(out Toep);
    try {
      Toep.Toeplitz(gamma);
      Toep.Inv(TMtxType.mtSymmetric);
      // StdErrs receives the diagonal of the inverse, one entry per coefficient. The scale
      // varEst/N is computed in double, and the square root turns variances into standard errors.
      // For example, a diagonal entry of 4/3 with varEst 0.75 and N 100 gives sqrt(0.01) = 0.1.
      StdErrs.Diag(Toep, 0);
      ((TMtxVec)StdErrs).Mul(((float)(((double)(varEst)) / ((double)(N)))));
      ((TMtxVec)StdErrs).Sqrt();
    } finally {
      // The finally block returns Toep even when the inversion throws.
      MtxVec.FreeIt(ref Toep);
    }
  }  // YWBurgStdErrs

  // Best linear prediction
  internal static void Blip(Zalveria.Math.Single.TMtx Vxx, Zalveria.Math.Single.TMtx Vyx, Zalveria.Math.Single.TMtx Vyy, Zalveria.Math.Single.TMtx Vp, Zalveria.Math.Single.TVec mux, Zalveria.Math.Single.TVec muy, Zalveria.Math.Single.TVec x, Zalveria.Math.Single.TVec zh) {
    // Computes the best linear predictor zh = muy + Vyx * inv(Vxx) * (x - mux) and its error
    // covariance Vp = Vyy - Vyx * inv(Vxx) * Vyx', using one SVD solve for both inverse products.
    // In the forecasts Vp is the same matrix the Vxx, Vyx and Vyy blocks were copied from, so
    // callers must copy the blocks out before calling.
    Exception E;
    TMtx sig, P;
    TVec gu, se, B, svs;

    MtxVec.CreateIt(out sig, out P);
    MtxVec.CreateIt(out gu, out se, out B, out svs);
    try {
      ((TMtxVec)gu).Copy((TMtxVec)x);
      ((TDenseMtxVec)gu).Sub((TMtxVec)mux);
      // sig packs the right-hand sides side by side. Column 0 holds x - mux, and the next Vyx.Rows
      // columns receive Vyx transposed, which the sizes require. One solve then yields inv(Vxx)(x
      // - mux) and inv(Vxx)Vyx' together.
      sig.Size(((TMtxVecBase)x).Length, 1 + Vyx.Rows);
      sig.SetCol((TDenseMtxVec)gu, 0);
      sig.Copy(Vyx, 0, 0, 0, 1, Vyx.Rows, Vyx.Cols, true);
      try {
        // The last argument is single-precision machine epsilon, passed as SVDSolve's threshold
        // argument.
        Vxx.SVDSolve(sig, P, svs, 1.192093e-07f);
      } catch (Exception e) {
        // Any solver exception is re-raised with an ARIMA Forecast prefix, which callers of both
        // ARIMAForecast and ARMAForecast see.
        E = e;
        Math387.ERaise("ARIMA Forecast failed: " + E.Message);
      } // except
      B.GetCol(P, 0);
      // sig is resized to P without its first column, i.e. inv(Vxx)Vyx' (x.Length by Vyx.Rows).
      // Transposed, it becomes the gain Vyx inv(Vxx), which is used for both the mean and the
      // covariance.
      sig.Size(P.Rows, P.Cols - 1);
      sig.Copy(P, 0, 1, 0, 0, P.Rows, P.Cols - 1, false);
      ((TMtxVec)zh).Copy((TMtxVec)muy);
      sig.Transp();
      // gu is overwritten with gain * (x - mux), one prediction per row of Vyx, which is then
      // added to muy.
      gu.TensorProd(sig, gu, TMtxType.mtGeneral, TMtxOperation.opNone);
      ((TDenseMtxVec)zh).Add((TMtxVec)gu);
      // Vp first gets gain * Vyx'. Sign then flips every element, so adding Vyy leaves Vyy - gain
      // * Vyx', the prediction error covariance.
      Vp.Mul(sig, Vyx, TMtxOperation.opNone, TMtxOperation.opTran);
      ((TMtxVec)Vp).Sign();
      ((TDenseMtxVec)Vp).Add((TMtxVec)Vyy);
    } finally {
      // Both frees run in finally, so the scratch objects are returned even after the re-raised
      // solver error.
      MtxVec.FreeIt(ref sig, ref P);
      MtxVec.FreeIt(ref gu, ref se, ref B, ref svs);
    }
  }  // Blip

  // -2*ln(L)
  internal static float ARMALikeLQ(Zalveria.Math.Single.TVec Pars, [In] float[] Con, [In] params object[] OConst) {
    // Objective for ARMAMLE and ARMALogLike. It returns K ln(SS) + ln(det Z), which is -2 ln L up
    // to a constant with the noise variance and the mean profiled out. Z is the K-by-K
    // autocorrelation matrix of the model and K the data length. OConst holds the data followed by
    // seven caller-owned scratch objects in the order read below. phi and theta are overwritten by
    // intermediate results, and afterwards phi holds the whitened residuals.
    int s, I, J, K;
    // float.MaxValue is the penalty for a rejected parameter vector, so the simplex treats such a
    // point as worst.
    float Result = 3.402823e+38f;
    Zalveria.Math.Single.TVec Y = (Zalveria.Math.Single.TVec)OConst[0];
    Zalveria.Math.Single.TVec r = (Zalveria.Math.Single.TVec)OConst[2];
    Zalveria.Math.Single.TVec VarAI = (Zalveria.Math.Single.TVec)OConst[1];
    Zalveria.Math.Single.TVec phi = (Zalveria.Math.Single.TVec)OConst[3];
    Zalveria.Math.Single.TVec theta = (Zalveria.Math.Single.TVec)OConst[4];
    float SS, Det, S2;
    Zalveria.Math.Single.TMtx Z = (Zalveria.Math.Single.TMtx)OConst[5];
    Zalveria.Math.Single.TMtx SUpdate = (Zalveria.Math.Single.TMtx)OConst[6];
    Zalveria.Math.Single.TMtx DUpdate = (Zalveria.Math.Single.TMtx)OConst[7];

    // Con[0] is the AR order, and the remaining Pars entries are MA coefficients. For example,
    // Pars = [0.6, 0.3, 0.1] with Con[0] = 1 gives phi = [0.6] and theta = [0.3, 0.1].
    I = (int)System.Math.Round((double)Con[0]);
    J = ((TMtxVecBase)Pars).Length - 1 - I + 1;
    K = ((TMtxVecBase)Y).Length;
    phi.Size(I);
    theta.Size(J);
    for (s = 0; s <= I - 1; s++) {
      ((TMtxVec)phi).Values.set_Items(s, ((TMtxVec)Pars).get_DefaultArray(s));
    }  // s
    for (s = I; s <= ((TMtxVecBase)Pars).Length - 1; s++) {
      ((TMtxVec)theta).Values.set_Items(s - I, ((TMtxVec)Pars).get_DefaultArray(s));
    }  // s
    // A vector is scored only if it has at least one MA coefficient and passes CheckARMACoeffs
    // with Causality false, i.e. every MA root lies outside the unit circle. Otherwise the penalty
    // is returned. The AR part is not checked here; the first ARMAMLE overload bounds each AR
    // coefficient to [-1, 1] instead.
    if (J > 0 && CheckARMACoeffs(theta, false)) {
      // r receives the normalised model ACF for lags 0..K-1, so Z is the correlation matrix of K
      // consecutive observations. Cholesky leaves the lower factor L in Z. When it returns false,
      // the penalty is kept.
      ARMAAcf(phi, theta, K - 1, r, true);
      Z.Toeplitz(r);
      Z.TriangleForm = TTriangleForm.tfLower;
      if (Z.Cholesky()) {
        // SUpdate has two columns: the data in column 0 and ones in column 1, because SetVal fills
        // both and SetCol then overwrites column 0. Solving L * DUpdate = SUpdate whitens both at
        // once.
        SUpdate.Size(K, 2);
        ((TMtxVec)SUpdate).SetVal(1);
        SUpdate.SetCol((TDenseMtxVec)Y, 0);
        Z.LUSolve(SUpdate, DUpdate, TMtxType.mtTriangle, TMtxOperation.opNone);
        phi.GetCol(DUpdate, 0);
        theta.GetCol(DUpdate, 1);
        // det Z is the square of the product of L's diagonal, which is why ln(Det * Det) appears
        // in the result.
        VarAI.Diag(Z, 0);
        ((TMtxVec)VarAI).Product(out Det);
        // S2 is the generalised least-squares mean: the whitened data projected on the whitened
        // constant. Subtracting S2 times that column leaves the whitened residuals in phi, and
        // their mean square SS estimates the noise variance. For example, K = 4 with squares
        // summing to 2 gives SS = 0.5 and a first term of 4 ln 0.5 = -2.77.
        float _dot = ((TDenseMtxVec)phi).DotProd((TMtxVec)theta);
        double _norm = ((TDenseMtxVec)theta).NormL2();
        S2 = ((float)(_dot / (_norm * _norm)));
        ((TDenseMtxVec)phi).AddScaled((TMtxVec)theta, -S2);
        double _normRes = ((TDenseMtxVec)phi).NormL2();
        SS = ((float)(_normRes * _normRes / K));
        Result = ((float)((K * System.Math.Log(SS)) + System.Math.Log((double)Det * Det)));
      }  // Cholesky
    }  // if
    return Result;
  }  // ARMALikeLQ

  // Mean squared one-step prediction error
  internal static float SingleExpLike(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] PConstants) {
    // Objective for single exponential smoothing. PConstants holds, in order, the observations
    // (read through e), the vector Y that receives the levels, and DUpdate, which receives the
    // one-step errors. Callers size Y and DUpdate one shorter than the observations. Y[t] is the
    // level after observing e[t] and serves as the forecast of e[t + 1].
    int t;
    Zalveria.Math.Single.TVec Y;
    float F;
    int Init;
    Zalveria.Math.Single.TVec e;
    float Alpha;
    Zalveria.Math.Single.TVec DUpdate;

    // Constants[0] selects the start. A value of 1 uses the mean of the first four observations,
    // so at least four are needed. Any other value uses the first observation.
    Init = (int)System.Math.Round((double)Constants[0]);
    e = (Zalveria.Math.Single.TVec)PConstants[0];
    Y = (Zalveria.Math.Single.TVec)PConstants[1];
    DUpdate = (Zalveria.Math.Single.TVec)PConstants[2];
    Alpha = ((TMtxVec)Pars).get_DefaultArray(0);
    // Init. first value of Y[]
    switch (Init) {
      case 1: {
        ((TMtxVec)Y).Values.set_Items(0, ((TDenseMtxVec)e).Mean(0, 4));
        break;
      }
      default: {
        ((TMtxVec)Y).Values.set_Items(0, ((TMtxVec)e).Values.get_Items(0));
        break;
      }
    }  // switch
    // Prediction
    for (t = 1; t <= ((TMtxVecBase)Y).Length - 1; t++) {
      ((TMtxVec)Y).Values.set_Items(t, ((float)(((TMtxVec)Y).Values.get_Items(t - 1) + Alpha * (((TMtxVec)e).Values.get_Items(t) - ((TMtxVec)Y).Values.get_Items(t - 1)))));
    }  // t
    ((TDenseMtxVec)DUpdate).Sub((TMtxVec)e, (TMtxVec)Y, 1, 0, 0, ((TMtxVecBase)Y).Length);
    // Before this mean square, DUpdate[t] = e[t + 1] - Y[t] for every Y entry. For example, e =
    // [10, 12, 11] with Alpha 0.5 and start 0 gives Y = [10, 11], errors [2, 0] and a result of (4
    // + 0) / 2 = 2.
    F = ((float)((double)(((TDenseMtxVec)DUpdate).SumOfSquares()) / (double)(((TMtxVecBase)DUpdate).Length)));
    return F;
  }  // SingleExpLike

  // Mean squared one-step prediction error
  internal static float DoubleExpLike(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] PConstants) {
    // Objective for double exponential smoothing with level Y and trend B. PConstants holds the
    // observations e, then Y, B and DUpdate, all sized like e by the callers. Pars holds Alpha and
    // then Gamma. The one-step forecast of e[t + 1] is Y[t] + B[t].
    int t;
    Zalveria.Math.Single.TVec Y, B, e;
    int Init;
    float F;
    Zalveria.Math.Single.TVec DUpdate;
    float Alpha, Gamma, MSE;

    // Y[0] always starts at the first observation; Constants[0] only picks the starting trend. A
    // value of 1 uses the slope over the first four observations, 2 uses the slope over the whole
    // series, and anything else the first difference. For example, e = [2, 5, 6, 8, 22] gives 2, 5
    // and 3 respectively.
    Init = (int)System.Math.Round((double)Constants[0]);
    e = (Zalveria.Math.Single.TVec)PConstants[0];
    Y = (Zalveria.Math.Single.TVec)PConstants[1];
    B = (Zalveria.Math.Single.TVec)PConstants[2];
    DUpdate = (Zalveria.Math.Single.TVec)PConstants[3];
    Alpha = ((TMtxVec)Pars).get_DefaultArray(0);
    Gamma = ((TMtxVec)Pars).get_DefaultArray(1);
    ((TMtxVec)Y).Values.set_Items(0, ((TMtxVec)e).Values.get_Items(0));
    switch (Init) {  // Init. first value of B[]
      case 1: {
        ((TMtxVec)B).Values.set_Items(0, ((float)((((TMtxVec)e).Values.get_Items(3) - ((TMtxVec)e).Values.get_Items(0)) / 3.0d)));
        break;
      }
      case 2: {
        ((TMtxVec)B).Values.set_Items(0, ((float)((double)(((TMtxVec)e).Values.get_Items(((TMtxVecBase)e).Length - 1) - ((TMtxVec)e).Values.get_Items(0)) / (double)(((TMtxVecBase)e).Length - 1))));
        break;
      }
      default: {
        ((TMtxVec)B).Values.set_Items(0, ((float)(((TMtxVec)e).Values.get_Items(1) - ((TMtxVec)e).Values.get_Items(0))));
        break;
      }
    }  // switch
    // Prediction
    for (t = 1; t <= ((TMtxVecBase)Y).Length - 1; t++) {
      ((TMtxVec)Y).Values.set_Items(t, ((float)(Alpha * ((TMtxVec)e).Values.get_Items(t) + (1.0d - Alpha) * (((TMtxVec)Y).Values.get_Items(t - 1) + ((TMtxVec)B).Values.get_Items(t - 1)))));
      ((TMtxVec)B).Values.set_Items(t, ((float)(Gamma * (((TMtxVec)Y).Values.get_Items(t) - ((TMtxVec)Y).Values.get_Items(t - 1)) + (1.0d - Gamma) * ((TMtxVec)B).Values.get_Items(t - 1))));
    }  // t
    ((TDenseMtxVec)DUpdate).Add((TMtxVec)Y, (TMtxVec)B);
    ((TDenseMtxVec)DUpdate).Sub((TMtxVec)e, 1, 0, ((TMtxVecBase)Y).Length - 1);
    // DUpdate now holds Y[t] + B[t] - e[t + 1]. Its last entry has no next observation, so the
    // sub-range leaves it out of the mean square, and the full range is restored because DUpdate
    // belongs to the caller. For example, e = [1, 2, 4] with Alpha = Gamma = 1 and the default
    // start gives Y = [1, 2, 4], B = [1, 1, 2], errors [0, -1] and a result of 0.5.
    DUpdate.SetSubRange(0, ((TMtxVecBase)e).Length - 1);
    MSE = ((float)((double)(((TDenseMtxVec)DUpdate).SumOfSquares()) / (double)(((TMtxVecBase)DUpdate).Length)));
    ((TMtxVecBase)DUpdate).SetSubRange();
    F = MSE;
    return F;
  }  // DoubleExpLike

  // Mean squared one-step prediction error
  internal static float TripleExpLike(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] PConstants) {
    // Objective for multiplicative seasonal smoothing with level Y, trend B and seasonal indices
    // L. PConstants holds the observations e, then Y, B, L and a work vector C. Callers size Y and
    // B to e.Length - Period and L to e.Length, and e.Length must be a multiple of Period. Pars
    // holds Alpha (level), Beta (seasonal) and Gamma (trend).
    int t;
    int Period = (int)System.Math.Round((double)Constants[0]);
    float Result;
    Zalveria.Math.Single.TVec e = (Zalveria.Math.Single.TVec)PConstants[0];
    Zalveria.Math.Single.TVec Y = (Zalveria.Math.Single.TVec)PConstants[1];
    Zalveria.Math.Single.TVec B = (Zalveria.Math.Single.TVec)PConstants[2];
    Zalveria.Math.Single.TVec L = (Zalveria.Math.Single.TVec)PConstants[3];
    Zalveria.Math.Single.TVec C = (Zalveria.Math.Single.TVec)PConstants[4];
    float Alpha = ((TMtxVec)Pars).get_DefaultArray(0);
    float Beta = ((TMtxVec)Pars).get_DefaultArray(1);
    float Gamma = ((TMtxVec)Pars).get_DefaultArray(2);
    float MSE;
    // M is the number of whole seasons. C first holds each season's mean and later the one-step
    // errors.
    int M = ((TMtxVecBase)e).Length / Period;
    int j, k;

    C.Size(M, false);
    for (t = 0; t <= M - 1; t++) {
      ((TMtxVec)C).Values.set_Items(t, ((TDenseMtxVec)e).Mean(t * Period, Period));
    }  // t
    ((TMtxVec)B).Values.set_Items(0, 0);
    // B[0] is the change between the first two seasons per step: the sum of e[t + Period] - e[t]
    // over one season, divided by Period squared. L[t] for the first season is the mean over all
    // seasons of each observation's ratio to its season's mean. For example, Period 2 and e = [2,
    // 4, 3, 5] give C = [3, 4], B[0] = 0.5, L[0] = 0.708 and L[1] = 1.292.
    for (t = 0; t <= Period - 1; t++) {
      ((TMtxVec)B).Values.set_Items(0, ((float)(((TMtxVec)B).Values.get_Items(0) + 1.0d / (Period * Period) * (((TMtxVec)e).Values.get_Items(t + Period) - ((TMtxVec)e).Values.get_Items(t)))));
      ((TMtxVec)L).Values.set_Items(t, 0);
      for (j = 0; j <= M - 1; j++) {
        ((TMtxVec)L).Values.set_Items(t, ((float)(((TMtxVec)L).Values.get_Items(t) + ((TMtxVec)e).Values.get_Items(t + j * Period) / ((double)(((TMtxVec)C).Values.get_Items(j)) * (double)(M)))));
      }  // j
    }  // t
    ((TMtxVec)Y).Values.set_Items(0, ((TDenseMtxVec)e).Mean(0, Period));
    // Step t consumes observation k = t + Period - 1 and deseasonalises it with L[t - 1], the
    // index of the same phase one season earlier. It then writes L[k]. Every L entry read later
    // has therefore already been set, either by the first-season initialisation or by an earlier
    // step.
    for (t = 1; t <= ((TMtxVecBase)Y).Length - 1; t++) {
      k = t + Period - 1;
      ((TMtxVec)Y).Values.set_Items(t, ((float)(Alpha * ((TMtxVec)e).Values.get_Items(k) / ((TMtxVec)L).Values.get_Items(t - 1) + (1.0d - Alpha) * (((TMtxVec)Y).Values.get_Items(t - 1) + ((TMtxVec)B).Values.get_Items(t - 1)))));
      ((TMtxVec)L).Values.set_Items(k, ((float)(Beta * ((TMtxVec)e).Values.get_Items(k) / ((TMtxVec)Y).Values.get_Items(t) + (1.0d - Beta) * ((TMtxVec)L).Values.get_Items(t - 1))));
      ((TMtxVec)B).Values.set_Items(t, ((float)(Gamma * (((TMtxVec)Y).Values.get_Items(t) - ((TMtxVec)Y).Values.get_Items(t - 1)) + (1.0d - Gamma) * ((TMtxVec)B).Values.get_Items(t - 1))));
    }  // t
    ((TDenseMtxVec)C).Add((TMtxVec)Y, (TMtxVec)B);
    ((TDenseMtxVec)C).Mul((TMtxVec)L, 0, 0, ((TMtxVecBase)Y).Length);
    ((TDenseMtxVec)C).Sub((TMtxVec)e, Period, 0, ((TMtxVecBase)Y).Length);
    // C[i] = (Y[i] + B[i]) * L[i] - e[i + Period], the error of forecasting e[i + Period] from the
    // state at step i and its phase's index a season earlier. The mean square runs over Y.Length
    // values.
    MSE = ((float)((double)(((TDenseMtxVec)C).SumOfSquares()) / (double)(((TMtxVecBase)C).Length)));
    Result = MSE;
    return Result;
  }  // TripleExpLike

  /// <summary>
  /// Objective for ShortenTimeSeries. With lag i = Constants[0], it returns the sum of squares of
  /// s[t] - Phi * s[t - i] over t &gt;= i, divided by the sum of squares of s over the same t,
  /// which makes it scale-free. OConstants holds the series and a work vector CC. For example, s =
  /// [1, 2, 3, 4] with i = 1 and Phi = 1 gives residuals [1, 1, 1] and a ratio of 3/29.
  /// </summary>
  internal static float ErrPhi1(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] OConstants) {
    int i;
    Zalveria.Math.Single.TVec s;
    int T;
    Zalveria.Math.Single.TVec CC;
    float Result;
    float Phi = ((TMtxVec)Pars).get_DefaultArray(0);

    i = (int)System.Math.Round((double)Constants[0]);
    s = (Zalveria.Math.Single.TVec)OConstants[0];
    CC = (Zalveria.Math.Single.TVec)OConstants[1];
    T = ((TMtxVecBase)s).Length;
    ((TMtxVec)CC).Copy((TMtxVec)s);
    // s[t] - Phi*s[t-i]
    ((TDenseMtxVec)CC).AddScaled((TMtxVec)s, -Phi, 0, i, T - i);
    Result = ((float)(((TDenseMtxVec)CC).SumOfSquares(i, T - i) / ((TDenseMtxVec)s).SumOfSquares(i, T - i)));
    return Result;
  }  // ErrPhi1

  /// <summary>
  /// Objective for the two-coefficient case. It returns the plain sum of squares of s[t] - Phi1 *
  /// s[t - 1] - Phi2 * s[t - 2] over t &gt;= 2, which is not divided by anything and so is not on
  /// ErrPhi1's ratio scale.
  /// </summary>
  internal static float ErrPhi12(Zalveria.Math.Single.TVec Pars, [In] float[] Constants, [In] params object[] OConstants) {
    Zalveria.Math.Single.TVec s, CC;
    int T;
    float Result;
    float Phi1 = ((TMtxVec)Pars).get_DefaultArray(0);
    float Phi2 = ((TMtxVec)Pars).get_DefaultArray(1);

    s = (Zalveria.Math.Single.TVec)OConstants[0];
    CC = (Zalveria.Math.Single.TVec)OConstants[1];
    T = ((TMtxVecBase)s).Length;
    ((TMtxVec)CC).Copy((TMtxVec)s);
    // s[t] - Phi1*s[t-1] - Phi2*s[t-2]
    ((TDenseMtxVec)CC).AddScaled((TMtxVec)s, -Phi1, 1, 2, T - 2);
    ((TDenseMtxVec)CC).AddScaled((TMtxVec)s, -Phi2, 0, 2, T - 2);
    Result = ((TDenseMtxVec)CC).SumOfSquares(2, T - 2);
    return Result;
  }  // ErrPhi12

  /// <summary>
  /// One memory-shortening step. For each lag 1..MaxTau it fits one coefficient with ErrPhi1 and
  /// keeps the lag with the smallest ratio. It then chooses one of three modes: 'L' gives S[t] =
  /// Y[t + tau] - phi * Y[t] and Phi = [-phi]; 'M' fits two coefficients with ErrPhi12, giving tau
  /// = 2 and Phi = [1, -phi1, -phi2]; 'S' leaves S = Y and tau = 0. S doubles as the objective's
  /// work vector during the searches. Phi is written only when it is not null.
  /// </summary>
  internal static char ShortenTimeSeries(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, int MaxTau, out int tau, Zalveria.Math.Single.TVec Phi) {
    int t;
    float _phi, Phi2;
    int T;
    char ShortMode = 'S';
    TOptStopReason StopReason;
    float ssq = 3.402823e+38f;
    float Result;
    float[] Pars = null;

    T = ((TMtxVecBase)Y).Length;
    _phi = 0;
    tau = 0;
    // optimization
    Array.Resize(ref Pars, 1);
    try {
      // Each lag restarts the simplex from 0.01 with at most 500 iterations and tolerance 1e-6.
      // Only a strictly smaller ratio replaces the current best, so on ties the smallest lag wins.
      for (t = 1; t <= MaxTau; t++) {
        Pars[0] = 0.01f;
        Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(ErrPhi1), ref Pars, new float[] {(float)t}, new object[] {Y, S}, out Result, out StopReason, 500, 1e-06f, null);
        if (Result < ssq) {
          ssq = Result;
          tau = t;
          _phi = Pars[0];
        }
      }  // t
    } finally {
      Array.Resize(ref Pars, 0);
    }  // try
    // The single-lag filter is kept when it leaves at most 8/T of the sum of squares, or when the
    // best lag exceeds 2 with a coefficient of at least 0.93. For example, T = 100 accepts a ratio
    // up to 0.08.
    if (ssq <= 8.0d / T || tau > 2 && _phi >= 0.93) {
      // Shift dataset |Y(t) - Phi*Y(t-tau)|
      S.Size(T - tau);
      ((TMtxVec)S).Copy((TMtxVec)Y, tau, 0, T - tau);
      ((TDenseMtxVec)S).AddScaled((TMtxVec)Y, -_phi, 0, 0, T - tau);
      if (Phi != null) {
        Phi.SetIt(false, new float[] {-_phi});
      }
      ShortMode = 'L';
    } else if (tau <= 2 && _phi >= 0.93) {
      Array.Resize(ref Pars, 2);
      try {
        // optimization
        Pars[0] = 0.01f;
        Pars[1] = 0.01f;
        Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(ErrPhi12), ref Pars, new float[0], new object[] {Y, S}, out ssq, out StopReason, 500, 1e-06f, null);
        _phi = Pars[0];
        Phi2 = Pars[1];
        if (Phi != null) {
          Phi.SetIt(false, new float[] {1, -_phi, -Phi2});
        }
        // Shift dataset |Y(t) - Phi1*Y(t-1) - Phi2*Y(t-2)|
        S.Size(T - 2);
        ((TMtxVec)S).Copy((TMtxVec)Y, 2, 0, T - 2);
        ((TDenseMtxVec)S).AddScaled((TMtxVec)Y, -_phi, 1, 0, T - 2);
        ((TDenseMtxVec)S).AddScaled((TMtxVec)Y, -Phi2, 0, 0, T - 2);
        tau = 2;
        ShortMode = 'M';
      } finally {
        Array.Resize(ref Pars, 0);
      }  // try
    } else if (_phi < 0.93) {
      ((TMtxVec)S).Copy((TMtxVec)Y);
      // With a weak best coefficient the series is passed through unchanged, and Phi is left as it
      // was.
      tau = 0;
      ShortMode = 'S';
    }
    return ShortMode;
  }  // ShortenTimeSeries

  // Shorten a time series by repeated memory-shortening filters
  public static void ShortenFilter(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec S, out int tau, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec Filter, [DefaultParameterValue(15)] int MaxTau) {
    // Applies ShortenTimeSeries up to three times, feeding each shortened series into the next
    // pass and summing the lags into tau. It stops early when a pass returns 'S' or when the
    // shortened series is shorter than MaxTau. S ends with the last shortened series. Filter, when
    // given, is rewritten by each pass and finally expanded or reset as below.
    char Mode;
    TVec Temp;
    int i, Lag;

    // MaxTau above the data length is rejected before any work vector is created.
    if (MaxTau > ((TMtxVecBase)Data).Length) {
      Math387.ERaise("MaxTau > Data.Length");
    }
    MtxVec.CreateIt(out Temp);
    try {
      ((TMtxVec)Temp).Copy((TMtxVec)Data);
      tau = 0;
      i = 3;
      do {
        Mode = ShortenTimeSeries(Temp, S, MaxTau, out Lag, Filter);
        if (Mode == 'S') {
          tau = tau + Lag;
          break;
        }
        ((TMtxVec)Temp).Copy((TMtxVec)S);
        tau = tau + Lag;
        if (((TMtxVecBase)Temp).Length < MaxTau) {
          break;
        }
        i--;
      } while (!(i == 0));
      // A single stored coefficient (the 'L' case) is expanded to tau + 1 entries with 1 first, so
      // ARARForecast can convolve it as a lag polynomial. When no pass shortened the series,
      // Filter becomes the identity [1].
      if (Filter is not null) {
        if (((TMtxVecBase)Filter).Length == 1 && tau >= 1) {
          Filter.Resize(tau + 1, true);
          Filter.Rotate(-1);
          ((TMtxVec)Filter).Values.set_Items(0, 1);
        }
        if (tau == 0) {
          Filter.SetIt(false, new float[] {1});
        }
      }
    } finally {
      MtxVec.FreeIt(ref Temp);
    }
  }  // ShortenFilter

  /// <summary>
  /// Extends Y by NumPred values with a linear recursion. Pred keeps Y in its first T entries, and
  /// each later entry is AddFactor - sum over s = 1..ub of Xi[s] * Pred[I - s], so forecasts feed
  /// later forecasts. Xi[0] is never read. For example, Xi = [1, -0.5], ub = 1, AddFactor 2 and
  /// last value 10 give 7 and then 5.5.
  /// </summary>
  internal static void ARARPredictors(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec Xi, Zalveria.Math.Single.TVec Pred, int NumPred, int ub, float AddFactor) {
    int s, I;
    float Temp;
    int T;

    T = ((TMtxVecBase)Y).Length;
    Pred.Size(T + NumPred);
    ((TMtxVec)Pred).Copy((TMtxVec)Y, 0, 0, T);
    for (I = T; I <= ((TMtxVecBase)Pred).Length - 1; I++) {
      Temp = 0;
      for (s = 1; s <= ub; s++) {
        Temp = ((float)(Temp + ((TMtxVec)Xi).Values.get_Items(s) * ((TMtxVec)Pred).Values.get_Items(((int)T) + (I - T) - s)));
      }  // for s
      ((TMtxVec)Pred).Values.set_Items(I, ((float)(-(double)Temp + AddFactor)));
    }  // for I
  }  // ARARPredictors

  // Autocovariance function values, biased estimate, mean removed
  public static void AutoCov(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst, [DefaultParameterValue(-1)] int Lags) {
    // Returns Lags values: the biased autocovariances at lags 0..Lags-1 of the mean-removed
    // series. An empty Src gives an empty Dst. A negative Lags uses ceil(10 log10 n), e.g. 20 for
    // n = 100. Only min(Lags, n) lags are computed; when Lags exceeds n, Dst is resized to Lags
    // entries, keeping the computed ones.
    int i;
    TVec Aux;

    if (((TMtxVecBase)Src).Length == 0) {
      ((TMtxVecBase)Dst).Length = 0;
    } else {
      MtxVec.CreateIt(out Aux);
      try {
        if (Lags < 0) {
          Lags = (int)Math387.Ceil((float)(10.0d * Math387.Log10((float)(double)(((TMtxVecBase)Src).Length))));
        }
        i = Math387.Min(Lags, ((TMtxVecBase)Src).Length);
        ((TMtxVec)Aux).Copy((TMtxVec)Src);
        ((TDenseMtxVec)Aux).Add((float)(-(double)MtxVec.Mean((TDenseMtxVec)Src)));
        Dst.AutoCorrBiased(Aux, i);
        if (Lags > i) {
          Dst.Resize(Lags, true);
        }
      } finally {
        MtxVec.FreeIt(ref Aux);
      }
    }  // else
  }  // AutoCov

  // Autocorrelation function
  // If Lags < 0 then Lags := Ceil(10 * Log10(Src.Length))
  public static void ACF(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst, [DefaultParameterValue(-1)] int Lags) {
    float Temp;

    // Dividing by the lag-0 value makes the first entry 1. An empty result is left as is.
    AutoCov(Src, Dst, Lags);
    if (((TMtxVecBase)Dst).Length > 0) {
      Temp = ((TMtxVec)Dst).Values.get_Items(0);
      ((TMtxVec)Dst).Mul((float)(1.0d / Temp));
    }
  }  // ACF

  // Partial Autocorrelation function by Durbin-Levinson recursion
  public static void PACF(Zalveria.Math.Single.TVec Acf, Zalveria.Math.Single.TVec Arp, Zalveria.Math.Single.TVec ParCorr, Zalveria.Math.Single.TVec Variance) {
    // Durbin-Levinson recursion over autocorrelations. With h = Acf.Length - 1, it fills Arp with
    // the order-h AR coefficients, ParCorr with the partial autocorrelations (the last coefficient
    // at each order), and Variance with the prediction error variance before each order, starting
    // at Acf[0].
    int i, m;
    float _sum;
    double _arpm;
    TVec phi;

    MtxVec.CreateIt(out phi);
    try {
      Arp.Size(((TMtxVecBase)Acf).Length - 1);
      ParCorr.Size(((TMtxVecBase)Acf).Length - 1);
      Variance.Size(((TMtxVecBase)Acf).Length - 1);
      ((TMtxVec)phi).Size((TMtxVecBase)Arp);
      ((TMtxVec)Variance).SetZero();
      ((TMtxVec)Variance).Values.set_Items(0, ((TMtxVec)Acf).Values.get_Items(0));
      // At each order the new coefficient is (Acf[m + 1] - sum of Arp[i] * Acf[m - i]) /
      // Variance[m]. The earlier coefficients are corrected through phi, because updating Arp in
      // place would read already-updated values in reverse order. For example, Acf = [1, 0.5,
      // 0.25] gives ParCorr = [0.5, 0] and Variance = [1, 0.75].
      for (m = 0; m <= ((TMtxVecBase)Arp).Length - 1; m++) {
        _sum = 0;
        for (i = 0; i <= m - 1; i++) {
          _sum = ((float)(_sum + ((TMtxVec)Arp).Values.get_Items(i) * ((TMtxVec)Acf).Values.get_Items(m - i)));
        }  // i
        ((TMtxVec)Arp).set_DefaultArray(m, ((float)((((TMtxVec)Acf).get_DefaultArray(m + 1) - _sum) / ((TMtxVec)Variance).get_DefaultArray(m))));
        ((TMtxVec)ParCorr).set_DefaultArray(m, ((TMtxVec)Arp).get_DefaultArray(m));
        for (i = 0; i <= m - 1; i++) {
          ((TMtxVec)phi).Values.set_Items(i, ((float)(((TMtxVec)Arp).Values.get_Items(i) - ((TMtxVec)Arp).Values.get_Items(m) * ((TMtxVec)Arp).Values.get_Items(m - 1 - i))));
        }  // i
        for (i = 0; i <= m - 1; i++) {
          ((TMtxVec)Arp).Values.set_Items(i, ((TMtxVec)phi).Values.get_Items(i));
        }  // i
        // The next order's variance is stored only while a slot remains, so Variance has h entries
        // and the variance after the last order is not kept.
        if (m < ((TMtxVecBase)Arp).Length - 1) {
          _arpm = ((TMtxVec)Arp).get_DefaultArray(m);
          ((TMtxVec)Variance).set_DefaultArray(m + 1, ((float)(((TMtxVec)Variance).get_DefaultArray(m) * (1.0d - _arpm * _arpm))));
        }
      }  // m
    } finally {
      MtxVec.FreeIt(ref phi);
    }
  }  // PACF

  // simple Acf based PACF
  public static void PACF(Zalveria.Math.Single.TVec Src, Zalveria.Math.Single.TVec Dst) {
    // Src is passed as the Acf argument, so it must already hold autocorrelations starting at lag
    // 0. Dst receives Src.Length - 1 partial autocorrelations, and the local Acf only collects the
    // AR coefficients. Fewer than two values give an empty Dst.
    TVec Acf, Variance;

    if (((TMtxVecBase)Src).Length < 2) {
      ((TMtxVecBase)Dst).Length = 0;
    } else {
      MtxVec.CreateIt(out Acf, out Variance);
      try {
        PACF(Src, Acf, Dst, Variance);
      } finally {
        MtxVec.FreeIt(ref Acf, ref Variance);
      }
    }  // else
  }  // PACF

  // Single exponential smoothing - returns smoothed data
  public static void SingleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, [In] float Alpha, out float MSE, [DefaultParameterValue(0)] int InitMethod) {
    // Smooths Y with a given Alpha and reports the mean squared one-step error. S receives
    // Y.Length - 1 levels, where S[t] is the forecast of Y[t + 1]. The error vector is a temporary
    // here, and any failure is re-raised with the routine name.
    Exception E;

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("SingleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("SingleExpSmooth: Y.Complex = true");
    }
    MSE = 0;
    try {
      TVec e = new TVec();
      TVec Scratch;

      MtxVec.CreateIt(out e, out Scratch);
      try {
        S.Size(((TMtxVecBase)Y).Length - 1, false);  // optional: S can be presized
        ((TMtxVec)e).Size((TMtxVecBase)S);
        Scratch.Size(1);
        ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
        // The order Y, S, e matches SingleExpLike's object constants: observations, levels,
        // errors.
        MSE = SingleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, S, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("SingleExpSmooth : " + E.Message);
    }  // except
  }  // SingleExpSmooth

  /// <summary>
  /// Estimates Alpha by a simplex bounded to [0, 1], starting from the passed Alpha, and writes the
  /// estimate back to Alpha. It returns the mean squared one-step error at the estimate. The
  /// objective is evaluated once more there so that S holds the levels for that Alpha, not for the
  /// simplex's last trial point.
  /// </summary>
  public static float SingleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, ref float Alpha, [DefaultParameterValue(0)] int InitMethod) {
    Exception E;
    float _result = default(float);

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("SingleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("SingleExpSmooth: Y.Complex = true");
    }
    try {
      TVec e;
      TVec Scratch;
      TOptStopReason StopReason = default(TOptStopReason);

      MtxVec.CreateIt(out e, out Scratch);
      ((TMtxVecBase)S).Length = ((TMtxVecBase)Y).Length - 1;  // optional: S can be presized
      ((TMtxVec)e).Size((TMtxVecBase)S);
      Scratch.Size(1);
      float[] Pars = new float[1];
      Pars[0] = Alpha;
      try {
        // The simplex runs at most 500 iterations with tolerance 1e-6. _result first receives the
        // value the simplex reports and is then replaced by the re-evaluation.
        Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(SingleExpLike), ref Pars, new float[] {((float)InitMethod)}, new object[] {Y, S, e}, new float[] {0}, new float[] {1}, ref _result, ref StopReason, 500, 1e-06f, null);
        Alpha = Pars[0];
        ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
        _result = SingleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, S, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("SingleExpSmooth : " + E.Message);
    }  // except
    return _result;
  }  // SingleExpSmooth

  /// <summary>
  /// Produces T - 1 values: first the in-sample levels, which are the one-step forecasts of Y[1..],
  /// then a constant level past the data. For example, Y of length 10 and T = 15 give 14 values:
  /// S[0..8], then five copies of S[8] + Alpha * (Y[9] - S[8]). If T - 1 does not exceed the number
  /// of levels, only the first T - 1 levels are copied.
  /// </summary>
  public static void SingleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, [In] float Alpha, int T, [DefaultParameterValue(0)] int InitMethod) {
    int i;
    TVec SS, e, Scratch;

    MtxVec.CreateIt(out SS, out e, out Scratch);
    try {
      T--;
      SS.Size(((TMtxVecBase)Y).Length - 1, false);  // optional: SS can be presized
      ((TMtxVec)e).Size((TMtxVecBase)SS);
      Scratch.Size(1);
      ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
      SingleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, SS, e);
      YHat.Size(T, false);
      i = Math387.Min(((TMtxVecBase)YHat).Length, ((TMtxVecBase)SS).Length);
      ((TMtxVec)YHat).Copy((TMtxVec)SS, 0, 0, i);
      // Beyond the fitted range the forecast stays flat at the level after the last observation.
      if (T > i) {
        ((TMtxVec)YHat).SetVal(((float)(((TMtxVec)SS).Values.get_Items(i - 1) + Alpha * (((TMtxVec)Y).Values.get_Items(i) - ((TMtxVec)SS).Values.get_Items(i - 1)))), i, T - i);
      }
    } finally {
      MtxVec.FreeIt(ref SS, ref e, ref Scratch);
    }
  }  // SingleExpForecast

  /// <summary>
  /// Fits Alpha with the estimating SingleExpSmooth, then forecasts with that Alpha. The forecast
  /// recomputes the levels itself, so the local S serves only the fit.
  /// </summary>
  public static void SingleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, ref float Alpha, int T, out float MSE, [DefaultParameterValue(0)] int InitMethod) {
    TVec S;

    MtxVec.CreateIt(out S);
    try {
      MSE = SingleExpSmooth(Y, S, ref Alpha, InitMethod);
      SingleExpForecast(Y, YHat, Alpha, T, InitMethod);
    } finally {
      MtxVec.FreeIt(ref S);
    }
  }  // SingleExpForecast

  /// <summary>
  /// Smooths with the given Alpha and Gamma. S and B receive Y.Length levels and trends, and MSE is
  /// the mean square of the Y.Length - 1 errors S[t] + B[t] - Y[t + 1].
  /// </summary>
  public static void DoubleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, Zalveria.Math.Single.TVec B, [In] float Alpha, [In] float Gamma, out float MSE, [DefaultParameterValue(0)] int InitMethod) {
    Exception E;

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("DoubleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("DoubleExpSmooth: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("DoubleExpSmooth: Y.Complex = true");
    }
    MSE = 0;
    try {
      TVec e, Scratch;

      MtxVec.CreateIt(out e, out Scratch);
      try {
        ((TMtxVec)S).Size((TMtxVecBase)Y);  // optional: S, B can be presized
        ((TMtxVec)B).Size((TMtxVecBase)S);
        ((TMtxVec)e).Size((TMtxVecBase)S);
        Scratch.Size(2);
        ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
        ((TMtxVec)Scratch).set_DefaultArray(1, Gamma);
        MSE = DoubleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, S, B, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("DoubleExpSmooth : " + E.Message);
    }  // except
  }  // DoubleExpSmooth

  /// <summary>
  /// Estimates Alpha and Gamma jointly by a simplex bounded to the unit square, starting from the
  /// passed values, and returns them through the ref parameters. It then re-evaluates at the
  /// estimate so that S and B match it.
  /// </summary>
  public static float DoubleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, Zalveria.Math.Single.TVec B, ref float Alpha, ref float Gamma, [DefaultParameterValue(0)] int InitMethod) {
    Exception E;
    float _result = default(float);

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("DoubleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("DoubleExpSmooth: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("DoubleExpSmooth: Y.Complex = true");
    }
    try {
      TVec e, Scratch;
      TOptStopReason StopReason = default(TOptStopReason);
      float[] Pars = new float[2];

      MtxVec.CreateIt(out e, out Scratch);
      ((TMtxVec)S).Size((TMtxVecBase)Y);  // optional: S, B can be presized
      ((TMtxVec)B).Size((TMtxVecBase)S);
      ((TMtxVec)e).Size((TMtxVecBase)S);
      Scratch.Size(2);
      try {
        Pars[0] = Alpha;
        Pars[1] = Gamma;
        Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(DoubleExpLike), ref Pars, new float[] {((float)InitMethod)}, new object[] {Y, S, B, e}, new float[] {0, 0}, new float[] {1, 1}, ref _result, ref StopReason, 500, 1e-06f, null);
        ((TMtxVec)Scratch).set_DefaultArray(0, Pars[0]);
        ((TMtxVec)Scratch).set_DefaultArray(1, Pars[1]);
        Alpha = Pars[0];
        Gamma = Pars[1];
        _result = DoubleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, S, B, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("DoubleExpSmooth : " + E.Message);
    }  // except
    return _result;
  }  // DoubleExpSmooth

  /// <summary>
  /// After checking the constants and T &gt;= 1, produces T - 1 values: first S[t] + B[t], the
  /// one-step forecasts of Y[1..], then past the data a straight line from the last level with the
  /// last trend. For example, Y of length 5 and T = 8 give entries 0..4 as S + B, then S[4] + 2 *
  /// B[4] and S[4] + 3 * B[4].
  /// </summary>
  public static void DoubleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, [In] float Alpha, [In] float Gamma, int T, [DefaultParameterValue(0)] int InitMethod) {
    int i, modj, j;
    TVec SS, BB, e, Scratch;

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("DoubleExpForecast: (Alpha>1) or (Alpha<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("DoubleExpForecast: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("DoubleExpForecast: Y.Complex = true");
    }
    if (T < 1) {
      Math387.ERaise("DoubleExpForecast: T<1");
    }
    MtxVec.CreateIt(out SS, out BB, out e, out Scratch);
    try {
      SS.Size(((TMtxVecBase)Y).Length);
      Scratch.Size(2);
      ((TMtxVec)BB).Size((TMtxVecBase)SS);
      ((TMtxVec)e).Size((TMtxVecBase)SS);
      T--;
      YHat.Size(T, false);
      ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
      ((TMtxVec)Scratch).set_DefaultArray(1, Gamma);
      DoubleExpLike(Scratch, new float[] {((float)InitMethod)}, Y, SS, BB, e);
      i = Math387.Min(T, ((TMtxVecBase)SS).Length);
      ((TDenseMtxVec)YHat).Add((TMtxVec)SS, (TMtxVec)BB, 0, 0, 0, i);
      if (T > i) {
        for (j = i; j <= T - 1; j++) {
          // modj counts steps past the last observation. Entry i is 2 steps ahead because entry i
          // - 1 already holds the 1-step forecast S[i - 1] + B[i - 1].
          modj = j - i + 2;
          ((TMtxVec)YHat).Values.set_Items(j, ((float)(((TMtxVec)SS).Values.get_Items(i - 1) + (double)(modj) * (double)(((TMtxVec)BB).Values.get_Items(i - 1)))));
        }  // j
      }
    } finally {
      MtxVec.FreeIt(ref SS, ref BB, ref e, ref Scratch);
    }
  }  // DoubleExpForecast

  /// <summary>
  /// Fits Alpha and Gamma, then forecasts with them. MSE is the fit's mean squared one-step error.
  /// </summary>
  public static void DoubleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, ref float Alpha, ref float Gamma, int T, out float MSE, [DefaultParameterValue(0)] int InitMethod) {
    TVec SS, BB;

    MtxVec.CreateIt(out SS, out BB);
    try {
      MSE = DoubleExpSmooth(Y, SS, BB, ref Alpha, ref Gamma, InitMethod);
      DoubleExpForecast(Y, YHat, Alpha, Gamma, T, InitMethod);
    } finally {
      MtxVec.FreeIt(ref SS, ref BB);
    }
  }  // DoubleExpForecast

  /// <summary>
  /// Estimates Alpha, Beta and Gamma by a simplex bounded to [0, 1] each, starting from the passed
  /// values, and returns the mean squared one-step error at the estimate. S and B get Y.Length -
  /// Period entries and L gets Y.Length. The checks run before the try block, so their errors carry
  /// no prefix, and Period = 0 fails in the modulo check.
  /// </summary>
  public static float TripleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, Zalveria.Math.Single.TVec B, Zalveria.Math.Single.TVec L, ref float Alpha, ref float Beta, ref float Gamma, [In] int Period) {
    Exception E;
    float _result = default(float);

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("TripleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (Beta > 1 || Beta < 0) {
      Math387.ERaise("TripleExpSmooth: (Beta>1) or (Beta<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("TripleExpSmooth: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("TripleExpSmooth: Y.Complex = true");
    }
    if (((TMtxVecBase)Y).Length % Period != 0) {
      Math387.ERaise("TripleExpSmooth: (Y.Length mod Period <> 0)");
    }
    try {
      TVec e, Scratch;
      TOptStopReason StopReason = default(TOptStopReason);
      float[] Pars = new float[3];

      MtxVec.CreateIt(out e, out Scratch);
      S.Size(((TMtxVecBase)Y).Length - Period, false);  // optional: S, B, L can be presized
      ((TMtxVec)B).Size((TMtxVecBase)S);
      L.Size(((TMtxVecBase)Y).Length, false);
      Scratch.Size(3);
      try {
        Pars[0] = Alpha;
        Pars[1] = Beta;
        Pars[2] = Gamma;
        // The only float constant is Period, and the order Y, S, B, L, e matches TripleExpLike's
        // object constants.
        Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(TripleExpLike), ref Pars, new float[] {((float)Period)}, new object[] {Y, S, B, L, e}, new float[] {0, 0, 0}, new float[] {1, 1, 1}, ref _result, ref StopReason, 500, 1e-06f, null);
        ((TMtxVec)Scratch).set_DefaultArray(0, Pars[0]);
        ((TMtxVec)Scratch).set_DefaultArray(1, Pars[1]);
        ((TMtxVec)Scratch).set_DefaultArray(2, Pars[2]);
        Alpha = Pars[0];
        Beta = Pars[1];
        Gamma = Pars[2];
        _result = TripleExpLike(Scratch, new float[] {((float)Period)}, Y, S, B, L, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("TripleExpSmooth : " + E.Message);
    }  // except
    return _result;
  }  // TripleExpSmooth

  /// <summary>
  /// Uses the same sizing and checks as the estimating overload, but evaluates TripleExpLike once
  /// with the given constants. MSE is the mean square of the Y.Length - Period one-step errors.
  /// </summary>
  public static void TripleExpSmooth(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec S, Zalveria.Math.Single.TVec B, Zalveria.Math.Single.TVec L, [In] float Alpha, [In] float Beta, [In] float Gamma, out float MSE, [In] int Period) {
    Exception E;

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("TripleExpSmooth: (Alpha>1) or (Alpha<0)");
    }
    if (Beta > 1 || Beta < 0) {
      Math387.ERaise("TripleExpSmooth: (Beta>1) or (Beta<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("TripleExpSmooth: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("TripleExpSmooth: Y.Complex = true");
    }
    if (((TMtxVecBase)Y).Length % Period != 0) {
      Math387.ERaise("TripleExpSmooth: (Y.Length mod Period <> 0)");
    }
    MSE = 0;
    try {
      TVec e, Scratch;

      MtxVec.CreateIt(out e, out Scratch);
      try {
        Scratch.Size(3);
        S.Size(((TMtxVecBase)Y).Length - Period, false);  // optional: S, B, L can be presized
        ((TMtxVec)B).Size((TMtxVecBase)S);
        L.Size(((TMtxVecBase)Y).Length, false);
        ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
        ((TMtxVec)Scratch).set_DefaultArray(1, Beta);
        ((TMtxVec)Scratch).set_DefaultArray(2, Gamma);
        MSE = TripleExpLike(Scratch, new float[] {((float)Period)}, Y, S, B, L, e);
      } finally {
        MtxVec.FreeIt(ref e, ref Scratch);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("TripleExpSmooth : " + E.Message);
    }  // except
  }  // TripleExpSmooth

  /// <summary>
  /// After the checks, which include T &gt;= Period, produces T - Period values: first (S + B) * L,
  /// the in-sample forecasts of Y[Period..], then seasonal extrapolation. For example, Y of length
  /// 8, Period 4 and T = 12 give 8 values. Entries 0..3 are fitted to Y[4..7], and entries 4..7
  /// extrapolate 1 to 4 steps, each using LL[4 + (j - 4) mod 4].
  /// </summary>
  public static void TripleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, [In] float Alpha, [In] float Beta, [In] float Gamma, int T, int Period) {
    int i, modj, j, k;
    float s, b;
    TVec SS, BB, LL, e, Scratch;

    if (Alpha > 1 || Alpha < 0) {
      Math387.ERaise("TripleExpForecast: (Alpha>1) or (Alpha<0)");
    }
    if (Beta > 1 || Beta < 0) {
      Math387.ERaise("TripleExpForecast: (Beta>1) or (Beta<0)");
    }
    if (Gamma > 1 || Gamma < 0) {
      Math387.ERaise("TripleExpForecast: (Gamma>1) or (Gamma<0)");
    }
    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("TripleExpForecast: Y.Complex = true");
    }
    if (((TMtxVecBase)Y).Length % Period != 0) {
      Math387.ERaise("TripleExpForecast: (Y.Length mod Period <> 0)");
    }
    if (T < Period) {
      Math387.ERaise("TripleExpForecast: T<Period");
    }
    MtxVec.CreateIt(out SS, out BB, out LL, out e);
    MtxVec.CreateIt(out Scratch);
    try {
      SS.Size(((TMtxVecBase)Y).Length - Period);
      ((TMtxVec)BB).Size((TMtxVecBase)SS);
      ((TMtxVec)LL).Size((TMtxVecBase)Y);
      Scratch.Size(3);
      T -= Period;
      YHat.Size(T, false);
      ((TMtxVec)Scratch).set_DefaultArray(0, Alpha);
      ((TMtxVec)Scratch).set_DefaultArray(1, Beta);
      ((TMtxVec)Scratch).set_DefaultArray(2, Gamma);
      TripleExpLike(Scratch, new float[] {((float)Period)}, Y, SS, BB, LL, e);
      i = Math387.Min(T, ((TMtxVecBase)SS).Length);
      ((TDenseMtxVec)YHat).Add((TMtxVec)SS, (TMtxVec)BB, 0, 0, 0, i);
      ((TDenseMtxVec)YHat).Mul((TMtxVec)LL, 0, 0, i);
      if (T > i) {
        // One more step of TripleExpLike's recursion gives the level s, trend b and seasonal index
        // after the last observation Y[i + Period - 1].
        s = ((float)(Alpha * ((TMtxVec)Y).Values.get_Items(i + Period - 1) / ((TMtxVec)LL).Values.get_Items(i - 1) + (1.0d - Alpha) * (((TMtxVec)SS).Values.get_Items(i - 1) + ((TMtxVec)BB).Values.get_Items(i - 1))));
        b = ((float)(Gamma * (s - ((TMtxVec)SS).Values.get_Items(i - 1)) + (1.0d - Gamma) * ((TMtxVec)BB).Values.get_Items(i - 1)));
        ((TMtxVec)LL).Values.set_Items(i + Period - 1, ((float)(Beta * ((TMtxVec)Y).Values.get_Items(i + Period - 1) / s + (1.0d - Beta) * ((TMtxVec)LL).Values.get_Items(i - 1))));
        for (j = i; j <= T - 1; j++) {
          k = j - i + 1;
          // Beyond the fitted range, that level and trend are extrapolated k steps. The result is
          // multiplied by the seasonal index of the same phase in the last season, cycling with Period.
          modj = (j - i) % Period;
          ((TMtxVec)YHat).Values.set_Items(j, ((float)((s + (double)(k) * (double)b) * ((TMtxVec)LL).Values.get_Items(i + modj))));
        }  // j
      }
    } finally {
      MtxVec.FreeIt(ref SS, ref BB, ref LL, ref e);
      MtxVec.FreeIt(ref Scratch);
    }
  }  // TripleExpForecast

  /// <summary>
  /// Estimates the three constants, then forecasts with them. MSE comes from the fit.
  /// </summary>
  public static void TripleExpForecast(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec YHat, ref float Alpha, ref float Beta, ref float Gamma, int T, out float MSE, int Period) {
    TVec SS, BB, LL;

    MtxVec.CreateIt(out SS, out BB, out LL);
    try {
      MSE = TripleExpSmooth(Y, SS, BB, LL, ref Alpha, ref Beta, ref Gamma, Period);
      TripleExpForecast(Y, YHat, Alpha, Beta, Gamma, T, Period);
    } finally {
      MtxVec.FreeIt(ref SS, ref BB, ref LL);
    }
  } //TripleExpForecast

  /// <summary>
  /// Plain moving average: M gets Y.Length - PLen + 1 values, with M[t] the mean of Y[t..t + PLen -
  /// 1]. For example, 6 values and PLen 3 give 4 means.
  /// </summary>
  internal static void MovAve(Zalveria.Math.Single.TVec Y, [In] int PLen, Zalveria.Math.Single.TVec M) {
    int t;
    int end;

    end = ((TMtxVecBase)Y).Length - PLen + 1;
    M.Size(end);
    for (t = 0; t <= ((TMtxVecBase)M).Length - 1; t++) {
      ((TMtxVec)M).Values.set_Items(t, ((TDenseMtxVec)Y).Mean(t, PLen));
    }  // t
  }  // MovAve

  // Moving Average
  // For Centered = False, the result is analogous to the VBA/Excel MovingAverage
  // The Index of the first value is returned
  // Result = MSE
  public static float MovingAverage(Zalveria.Math.Single.TVec Y, [In] int N, Zalveria.Math.Single.TVec M, out int Index, [DefaultParameterValue(true)] bool Centered) {
    // Returns the mean square of Y minus its moving average, over the positions where the average
    // exists, aligned at Index. Complex data and fewer than N values are rejected. Temp is shared:
    // for even N it first holds the width-N pass, and it is resized for the residuals only after M
    // no longer needs it.
    Exception E;
    TVec Temp;
    float _result = Math387.NAN;

    if (((TMtxVec)Y).Complex) {
      Math387.ERaise("SingleMovAve: Y.Complex");
    }
    if (((TMtxVecBase)Y).Length < N) {
      Math387.ERaise("SingleMovAve: Y.Length<N");
    }
    Index = 0;
    try {
      Temp = new TVec();
      try {
        if (!Centered) {
          MovAve(Y, N, M);  // Normal -> No Centering
          // Non-centred, the average of Y[t..t + N - 1] is aligned with the window's last element,
          // e.g. N = 3 gives Index 2.
          Index = N - 1;
        } else {
          // A centred average is aligned to the middle of the window: N = 5 gives Index 2, and N =
          // 4 (a window of 5 values) gives Index 2.
          Index = (int)(N / 2);
          if ((N & 1) != 0) {
            MovAve(Y, N, M);
          } else {
            // For even N, the 2xN average: a pass of width N and one of width 2 give weights
            // 1/(2N), 1/N, ..., 1/N, 1/(2N) over N + 1 values.
            MovAve(Y, N, Temp);
            MovAve(Temp, 2, M);
          }
        }
        ((TMtxVec)Temp).Size((TMtxVecBase)M);
        ((TDenseMtxVec)Temp).Sub((TMtxVec)Y, (TMtxVec)M, Index, 0, 0, ((TMtxVecBase)M).Length);
        // The residuals are Y[Index + t] - M[t] for every M entry. For example, Y = [1, 2, 3, 10]
        // with N = 3 centred gives Index 1, M = [2, 5], residuals [0, -2] and a result of 2.
        _result = ((float)((double)(((TDenseMtxVec)Temp).SumOfSquares()) / (double)(((TMtxVecBase)Temp).Length)));
      } finally {
        Temp.Destroy();
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("SingleMovAve : " + E.Message);
    }  // try
    return _result;
  }  // MovingAverage

  /// <summary>
  /// The array overload copies Pars into a work vector and applies the vector overload.
  /// </summary>
  public static bool CheckARMACoeffs([In] float[] Pars, [DefaultParameterValue(true)] bool Causality) {
    bool _result;
    TVec r;

    MtxVec.CreateIt(out r);
    try {
      r.SetIt(false, Pars);
      _result = CheckARMACoeffs(r, Causality);
    } finally {
      MtxVec.FreeIt(ref r);
    }
    return _result;
  }  // CheckARMACoeffs

  /// <summary>
  /// Tests whether every root of the lag polynomial built from the coefficients has modulus above
  /// 1. Work lists the coefficients from the last one down, with 1 appended at the end, and with
  /// Causality they are negated first. For example, [0.5] with Causality becomes Work = [-0.5, 1].
  /// The result is true only when the smallest root modulus exceeds 1.
  /// </summary>
  public static bool CheckARMACoeffs(Zalveria.Math.Single.TVec Coeffs, [DefaultParameterValue(true)] bool Causality) {
    bool _result;
    Zalveria.Math.Single.TVec Work;
    Zalveria.Math.Single.TVec Roots;

    MtxVec.CreateIt(out Work, out Roots);
    try {
      Work.Reverse((TMtxVec)Coeffs);
      if (Causality) {
        ((TMtxVec)Work).Sign();
      }
      Work.Resize(((TMtxVecBase)Work).Length + 1, false);
      ((TMtxVec)Work).Values.set_Items(((TMtxVecBase)Work).Length - 1, 1);
      Polynoms.PolyRoots(Roots, Work);
      ((TMtxVec)Roots).Abs();
      _result = MtxVec.Min((TDenseMtxVec)Roots) > 1;
    } finally {
      MtxVec.FreeIt(ref Work, ref Roots);
    }
    return _result;
  }  // CheckARMACoeffs

  /// <summary>
  /// Returns kappa(i, j), 1-based, with s = max(p, q). If both indices are at most s, the result is
  /// gamma at |i - j|. If one is at most s and the other lies in s + 1..2s, it is gamma(lag) - sum
  /// of Phi[m - 1] * gamma(|m - lag|). If both exceed s, it is the MA autocovariance maacvf at the
  /// lag, and any other pair gives 0. For example, p = q = 1, i = 1, j = 2 gives gamma(1) - Phi[0]
  /// * gamma(0).
  /// </summary>
  public static float ARMAKappa(Zalveria.Math.Single.TVec gamma, Zalveria.Math.Single.TVec maacvf, int i, int j, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta) {
    int s, lag;
    float _result;
    int l, p;

    p = Phi is not null ? ((TMtxVecBase)Phi).Length : 0;
    l = Theta is not null ? ((TMtxVecBase)Theta).Length : 0;
    s = Math387.Max(p, l);
    lag = System.Math.Abs(i - j);
    if (i <= s && j <= s) {
      _result = ((TMtxVec)gamma).Values.get_Items(lag);
    } else if (Math387.Min(i, j) <= s && s < Math387.Max(i, j) && Math387.Max(i, j) <= 2 * s) {
      _result = ((TMtxVec)gamma).Values.get_Items(lag);
      for (var m = 1; m <= p; m++) {
        _result = ((float)(_result - ((TMtxVec)Phi).Values.get_Items(m - 1) * ((TMtxVec)gamma).Values.get_Items(System.Math.Abs(m - lag))));
      }  // for
    } else if (Math387.Min(i, j) > s && lag < ((TMtxVecBase)maacvf).Length - 1) {
      // MA autocovariances are looked up only below the last stored lag. Pairs further apart fall
      // through to 0.
      _result = ((TMtxVec)maacvf).Values.get_Items(lag);
    } else {
      _result = 0;
    }  // else
    return _result;
  }  // ARMAKappa

  // Covariance matrix of the ARMA process
  public static void ARMAKappa(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta, Zalveria.Math.Single.TMtx Cov, int KappaSize) {
    // Fills Cov with kappa(a, b) for a, b = 1..KappaSize. ed holds the unnormalised ARMA
    // autocovariances up to lag 5 * max(p, q), and ep those of the MA part alone up to lag 2 *
    // max(p, q), both for unit noise variance.
    int a, b, szMAXn, szMAXp, sz;
    Zalveria.Math.Single.TVec ed, ep;

    MtxVec.CreateIt(out ed, out ep);
    try {
      szMAXp = Phi is not null ? ((TMtxVecBase)Phi).Length : 0;
      szMAXn = Theta is not null ? ((TMtxVecBase)Theta).Length : 0;
      sz = Math387.Max(szMAXp, szMAXn);
      ARMAAcf(Phi, Theta, 5 * sz, ed, false);
      ARMAAcf(null, Theta, 2 * sz, ep, false);
      Cov.Size(KappaSize, KappaSize, false, false);
      for (a = 1; a <= (int)KappaSize; a++) {
        for (b = 1; b <= (int)KappaSize; b++) {
          Cov.Values.set_Items(a - 1, b - 1, ARMAKappa(ed, ep, a, b, Phi, Theta));
        }  // for b
      }  // for a
    } finally {
      MtxVec.FreeIt(ref ed, ref ep);
    }
  }  // ARMAKappa

  // ARMA Autocovariance function
  public static void ARMAAcf(Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta, int n, Zalveria.Math.Single.TVec ResultACF, [DefaultParameterValue(true)] bool Normalize) {
    // Computes ARMA autocovariances at lags 0..n for unit noise variance, or autocorrelations when
    // Normalize is set. The first max(p, q) + 1 lags come from a linear system: a folds the AR
    // polynomial by lag, and the right-hand side comes from the MA coefficients and the psi
    // weights in r. Later lags follow gamma(i) = sum of Phi[k - 1] * gamma(i - k). With both
    // orders zero the result is empty, and n <= 0 is rejected.
    int i, j, s, sz, p, q;
    TVec fi, te, r, rfi;
    TMtx a;

    MtxVec.CreateIt(out fi, out te, out r, out rfi);
    MtxVec.CreateIt(out a);
    try {
      if (n <= 0) {
        Math387.ERaise("n <= 0");
      }
      p = Phi is not null ? ((TMtxVecBase)Phi).Length : 0;
      q = Theta is not null ? ((TMtxVecBase)Theta).Length : 0;
      if (p == 0 && q == 0) {
        ((TMtxVecBase)ResultACF).Length = 0;
      } else {
        // fi = [1, -Phi, zeros] and te = [1, Theta, zeros], both of length max(p, q) + 1. Phi thus
        // carries the sign of X[t] = sum of Phi[k - 1] X[t - k] + noise, and Theta enters with a
        // plus sign.
        sz = Math387.Max(p, q) + 1;
        fi.Size(sz);
        ((TMtxVec)te).Size((TMtxVecBase)fi);
        ((TMtxVec)fi).SetZero(p, ((TMtxVecBase)fi).Length - p);
        ((TMtxVec)te).SetZero(q, ((TMtxVecBase)te).Length - q);
        ((TMtxVec)fi).Values.set_Items(0, 1);
        if (Phi is not null) {
          ((TMtxVec)fi).Sign((TMtxVec)Phi, 0, 1, p);
        }
        ((TMtxVec)te).Values.set_Items(0, 1);
        if (Theta is not null) {
          ((TMtxVec)te).Copy((TMtxVec)Theta, 0, 1, q);
        }
        a.Size(sz, sz);
        ((TMtxVec)a).SetZero();
        // Row i gets fi[s] at column i - s for s < i and fi[i + j] at column j, which folds
        // gamma(-k) onto gamma(k). For example, Phi = [0.5] with no Theta gives a = [[1, -0.5],
        // [-0.5, 1]].
        for (i = 0; i <= a.Rows - 1; i++) {
          for (s = 0; s <= i - 1; s++) {
            a.Values.set_Items(i, ((int)(i - s)), ((float)(a.Values.get_Items(i, i - s) + ((TMtxVec)fi).Values.get_Items(s))));
          }  // for s
          for (j = 0; j <= a.Cols - 1 - i; j++) {
            a.Values.set_Items(i, j, ((float)(a.Values.get_Items(i, j) + ((TMtxVec)fi).Values.get_Items(i + j))));
          }  // for j
        }  // for i
        // r holds the psi weights: r[0] = 1, and r[i] = Theta[i - 1] + sum of Phi[i - k - 1] *
        // r[k] over k < i, read through the reversed fi.
        r.Size(sz);
        ((TMtxVec)r).Values.set_Items(0, 1);
        rfi.Reverse((TMtxVec)fi);
        for (i = 1; i <= ((TMtxVecBase)r).Length - 1; i++) {
          ((TMtxVec)r).Values.set_Items(i, ((float)(((TMtxVec)te).Values.get_Items(i) - ((TDenseMtxVec)rfi).DotProd((TMtxVec)r, 0, ((TMtxVecBase)r).Length - i - 1, i))));
        }  // for i
        // rfi is reused for the right-hand side, the cross-correlation of the psi weights with te.
        // RefineSolution asks LUSolve to refine the solved lags.
        rfi.CrossCorr(r, te, ((TMtxVecBase)r).Length - 1, 0);
        a.RefineSolution = true;
        a.LUSolve(rfi, ResultACF, TMtxType.mtGeneral, TMtxOperation.opNone);
        ResultACF.Resize(n + 1, true);
        // Lags from max(p, q) + 1 to n follow the AR recursion on the already solved lags, with fi
        // now holding the reversed Phi. Without an AR part no recursion runs.
        if (sz <= n && p > 0) {
          fi.Reverse((TMtxVec)Phi);
          for (i = ((TMtxVecBase)te).Length; i <= n; i++) {
            ((TMtxVec)ResultACF).Values.set_Items(i, ((TDenseMtxVec)ResultACF).DotProd((TMtxVec)fi, 0, i - ((TMtxVecBase)fi).Length, ((TMtxVecBase)fi).Length));
          }  // for i
        }
        // Normalising divides by gamma(0), so the first entry becomes 1.
        if (Normalize) {
          ((TMtxVec)ResultACF).Mul(((float)(1.0d / ((TMtxVec)ResultACF).Values.get_Items(0))));
        }
      }  // if
    } finally {
      MtxVec.FreeIt(ref fi, ref te, ref r, ref rfi);
      MtxVec.FreeIt(ref a);
    }
  }  // ARMAAcf

  /// <summary>
  /// Builds simplex bounds for the concatenated parameters: [-1, 1] for each AR coefficient in P
  /// and unbounded for each MA coefficient in T. It also clamps the current values into these
  /// bounds in place, e.g. an AR start of 1.3 becomes 1.
  /// </summary>
  internal static void SetARMABounds(Zalveria.Math.Single.TVec P, Zalveria.Math.Single.TVec T, ref float[] lBounds, ref float[] uBounds) {
    int i;
    int DefLen;

    DefLen = ((TMtxVecBase)P).Length + ((TMtxVecBase)T).Length;
    Array.Resize(ref lBounds, DefLen);
    Array.Resize(ref uBounds, DefLen);
    for (i = 0; i <= ((TMtxVecBase)P).Length - 1; i++) {
      uBounds[i] = 1;
      lBounds[i] = -uBounds[i];
      ((TMtxVec)P).set_DefaultArray(i, Math387.EnsureRange(lBounds[i], ((TMtxVec)P).get_DefaultArray(i), uBounds[i]));
    }  // i
    for (i = ((TMtxVecBase)P).Length; i <= DefLen - 1; i++) {
      uBounds[i] = Math387.INF;
      lBounds[i] = -uBounds[i];
      ((TMtxVec)T).set_DefaultArray(i - ((TMtxVecBase)P).Length, Math387.EnsureRange(lBounds[i], ((TMtxVec)T).get_DefaultArray(i - ((TMtxVecBase)P).Length), uBounds[i]));
    }  // i
  }  // SetARMABounds

  // Find max likelihood estimate of ARMA(p,q) - simplex optimization method
  public static int ARMAMLE(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec P, Zalveria.Math.Single.TVec T, Zalveria.Math.Single.TVec Residuals, out float MLE) {
    // Maximum-likelihood fit. P and T supply the orders and starting values, are clamped by
    // SetARMABounds, and receive the estimates. MLE receives the minimised -2 ln L from
    // ARMALikeLQ, and the integer result is whatever Optimization.Simplex returns. Residuals fills
    // the objective's phi slot, so afterwards it holds the whitened residuals of the last
    // evaluation. T must be non-empty for any point to score below the penalty.
    int _result;
    TVec ed, Phi, Theta;
    TVec PTPars;
    TOptStopReason StopReason = default(TOptStopReason);
    TMtx Work, SUpdate, DUpdate;
    float[] Pars = default(float[]);
    float[] lBounds = default(float[]);
    float[] uBounds = default(float[]);

    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARIMAMLE: (Data.Length=0) or (Data.Complex)");
    }
    MLE = 0;
    MtxVec.CreateIt(out ed, out Phi, out Theta);
    MtxVec.CreateIt(out Work, out SUpdate, out DUpdate);
    MtxVec.CreateIt(out PTPars);
    try {
      SetARMABounds(P, T, ref lBounds, ref uBounds);
      PTPars.Concat(new TVec[] {P, T});
      // Enlist exposes PTPars as the float array the simplex works on, and DismissIt in finally
      // gives it back. Split then distributes PTPars into P and T according to their lengths.
      MtxVec.Enlist((TMtxVec)PTPars, ref Pars);
      try {
        // The object constants fill ARMALikeLQ's slots in order: the data, then scratch for VarAI
        // (ed), r (Phi), phi (Residuals), theta (Theta), Z, SUpdate and DUpdate.
        _result = Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(ARMALikeLQ), ref Pars, new float[] {((TMtxVecBase)P).Length}, new object[] {Data, ed, Phi, Residuals, Theta, Work, SUpdate, DUpdate}, lBounds, uBounds, ref MLE, ref StopReason, 500, 1e-06f, null);
      } finally {
        MtxVec.DismissIt((TMtxVec)PTPars, ref Pars);
      }
      PTPars.Split(new TVec[] {P, T});
    } finally {
      MtxVec.FreeIt(ref ed, ref Phi, ref Theta);
      MtxVec.FreeIt(ref Work, ref SUpdate, ref DUpdate);
      MtxVec.FreeIt(ref PTPars);
    }
    return _result;
  }  // ARMAMLE

  // Find max likelihood estimate of ARMA(p,q) - simplex optimization method
  public static int ARMAMLE(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec P, Zalveria.Math.Single.TVec T, Zalveria.Math.Single.TVec PTLowB, Zalveria.Math.Single.TVec PTUpB, Zalveria.Math.Single.TVec Residuals, out float MLE) {
    // Same fit with caller bounds. PTLowB and PTUpB hold one bound per concatenated parameter, P
    // first and then T. Their lengths must match each other and P.Length + T.Length, and P and T
    // are not clamped beforehand.
    int _result;
    TVec ed, Phi, Theta;
    TVec PTPars;
    TOptStopReason StopReason = default(TOptStopReason);
    TMtx Work, SUpdate, DUpdate;
    float[] Pars = default(float[]);
    float[] lBounds = default(float[]);
    float[] uBounds = default(float[]);

    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARIMAMLE: (Data.Length=0) or (Data.Complex)");
    }
    if (((TMtxVecBase)PTLowB).Length != ((TMtxVecBase)PTUpB).Length) {
      Math387.ERaise("PTLowB.Length <> PTUpB.Length");
    }
    if (((TMtxVecBase)P).Length + ((TMtxVecBase)T).Length != ((TMtxVecBase)PTLowB).Length) {
      Math387.ERaise("P.Length + T.Length <> PTLowB.Length");
    }
    MLE = 0;
    MtxVec.CreateIt(out ed, out Phi, out Theta);
    MtxVec.CreateIt(out Work, out SUpdate, out DUpdate);
    MtxVec.CreateIt(out PTPars);
    try {
      PTPars.Concat(new TVec[] {P, T});
      MtxVec.Enlist((TMtxVec)PTPars, (TMtxVec)PTLowB, (TMtxVec)PTUpB, ref Pars, ref lBounds, ref uBounds);
      try {
        _result = Optimization.Simplex(new Zalveria.Math.Single.TRealFunction(ARMALikeLQ), ref Pars, new float[] {((TMtxVecBase)P).Length}, new object[] {Data, ed, Phi, Residuals, Theta, Work, SUpdate, DUpdate}, lBounds, uBounds, ref MLE, ref StopReason, 500, 1e-06f, null);
      } finally {
        MtxVec.DismissIt((TMtxVec)PTPars, (TMtxVec)PTLowB, (TMtxVec)PTUpB, ref Pars, ref lBounds, ref uBounds);
      }
      PTPars.Split(new TVec[] {P, T});
    } finally {
      MtxVec.FreeIt(ref ed, ref Phi, ref Theta);
      MtxVec.FreeIt(ref Work, ref SUpdate, ref DUpdate);
      MtxVec.FreeIt(ref PTPars);
    }
    return _result;
  }  // ARMAMLE

  // SIMULATION
  // simulates ARMA models by calculating signal sample with given parameters
  // p - AR coefficients
  // t - MA coefficients
  // n - number of samples
  // Result - Signal output
  // driven by a Gaussian random generator
  public static void ARMASimulate(Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec t, int n, Zalveria.Math.Single.TVec Result) {
    // Generates n samples driven by standard Gaussian noise Z: X[t] = sum of p[k - 1] * X[t - k] -
    // (Z[t] + sum of t[k - 1] * Z[t - k]). The recursion starts from P zeros, and Result is taken
    // from Outp index 200 on, so the zero start and the first generated values are dropped. With
    // both orders zero, the first branch yields negated white noise.
    int P, Q, i, j, N;
    TVec pr, tr, Noise, Outp;

    MtxVec.CreateIt(out pr, out tr, out Noise, out Outp);
    try {
      P = ((TMtxVecBase)p).Length;
      Q = ((TMtxVecBase)t).Length;
      j = 200;
      N = j + n;
      Noise.Size(N + Q);
      ((TMtxVec)Noise).RandGauss(0, 1);
      Outp.Size(N + P);
      ((TMtxVec)Outp).SetZero(0, P);
      Result.Size(n, false);
      // Reversing p and t lines the coefficients up with ascending sample indices. A dot product
      // of pr with Outp[i..i + P - 1] then gives the sum of p[k - 1] * Outp[i + P - k].
      pr.Reverse((TMtxVec)p);
      tr.Reverse((TMtxVec)t);
      if (P == 0) {  // MA of q
        for (i = 0; i <= N - 1; i++) {
          ((TMtxVec)Outp).Values.set_Items(i + P, ((float)(-(double)((TDenseMtxVec)tr).DotProd((TMtxVec)Noise, i, 0, Q) - ((TMtxVec)Noise).Values.get_Items(i + Q))));
        }  // for i
      } else if (Q == 0) {  // AR of p
        for (i = 0; i <= N - 1; i++) {
          ((TMtxVec)Outp).Values.set_Items(i + P, ((float)(((TDenseMtxVec)pr).DotProd((TMtxVec)Outp, i, 0, P) - ((TMtxVec)Noise).Values.get_Items(i + Q))));
        }  // for i
      } else {  // ARMA of p,q
        for (i = 0; i <= N - 1; i++) {
          ((TMtxVec)Outp).Values.set_Items(i + P, ((float)(((TDenseMtxVec)pr).DotProd((TMtxVec)Outp, i, 0, P) - ((TDenseMtxVec)tr).DotProd((TMtxVec)Noise, i, 0, Q) - ((TMtxVec)Noise).Values.get_Items(i + Q))));
        }  // for i
      }
      ((TMtxVec)Result).Copy((TMtxVec)Outp, j, 0, n);
    } finally {
      MtxVec.FreeIt(ref pr, ref tr, ref Noise, ref Outp);
    }
  }  // ARMASimulate

  /// <summary>
  /// Simulates the ARMA part, then, for d &gt; 0, integrates it with ResInit as the starting
  /// values. ResInit must hold exactly d values, such as those TimeSeriesIntInit builds.
  /// </summary>
  public static void ARIMASimulate(Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec t, int d, Zalveria.Math.Single.TVec ResInit, int n, Zalveria.Math.Single.TVec Result) {
    Exception E;

    if (d != ((TMtxVecBase)ResInit).Length) {
      Math387.ERaise("ARIMASimulate: d <> ResInit.Length");
    }
    try {
      ARMASimulate(p, t, n, Result);
      if (d > 0) {
        Result.Integrate(ResInit);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("ARIMASimulate : " + E.Message);
    }  // try
  }  // ARIMASimulate

  // Initial values for integrating a differenced time series
  public static void TimeSeriesIntInit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Init, int d, [DefaultParameterValue(true)] bool Future) {
    // Builds d starting values for Integrate. Init[0] is a level and Init[k] the k-th difference
    // at the first of d consecutive values, taken from the end of Data when Future is set and from
    // the start otherwise. For example, Future with d = 2 and Data ending 5, 8 gives Init = [5,
    // 3].
    int i;
    Exception E;
    float DC;
    TVec Diff;
    int n;

    if (((TMtxVec)Data).Complex || ((TMtxVecBase)Data).Length < d) {
      Math387.ERaise("TimeSeriesIntInit: (Data.Length<d) or (Data.Complex)");
    }
    try {
      n = ((TMtxVecBase)Data).Length;
      Init.Size(d, false);
      DC = 0;
      if (Future) {
        ((TMtxVec)Init).Values.set_Items(0, ((TMtxVec)Data).Values.get_Items(n - d));
      } else {
        ((TMtxVec)Init).Values.set_Items(0, ((TMtxVec)Data).Values.get_Items(d - 1));
      }
      if (d > 1) {
        MtxVec.CreateIt(out Diff);
        try {
          Diff.Size(d);
          if (Future) {
            ((TMtxVec)Diff).Copy((TMtxVec)Data, n - d, 0, d);
          } else {
            ((TMtxVec)Diff).Copy((TMtxVec)Data, 0, 0, d);
          }
          // Each pass differences Diff once, so after pass i its first entry is the (i - 1)-th
          // difference at the window start. DC is minus the sum of the first differences, i.e. the
          // window start minus the window end.
          for (i = 2; i <= d; i++) {
            Diff.Difference(1);
            if (i == 2) {
              DC = (float)(-(double)(((TMtxVec)Diff).Sum()));
            }
            ((TMtxVec)Init).Values.set_Items(i - 1, ((TMtxVec)Diff).Values.get_Items(0));
          }  // for i
        } finally {
          MtxVec.FreeIt(ref Diff);
        }
        // For the start of the series this moves Init[0] from Data[d - 1] back to Data[0]. For
        // example, Data starting 5, 8 with d = 2 gives 8 + (-3) = 5, matching the d = 1 case.
        if (!Future) {
          ((TMtxVec)Init).Values.set_Items(0, ((float)(((TMtxVec)Init).Values.get_Items(0) + DC)));
        }
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("TimeSeriesIntInit : " + E.Message);
    }  // try
  }  // TimeSeriesIntInit

  // ARIMA forecast by best linear prediction
  // d - order of differencing
  // n - number of forecast points
  public static void ARIMAForecast(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec t, int d, int n, Zalveria.Math.Single.TVec Result, Zalveria.Math.Single.TVec ResultStdDev) {
    // Forecasts n values: differences Data d times, centres it, and predicts the differences with
    // Blip from the model ACF. It then either re-adds the mean (d = 0) or integrates from the last
    // d observations. ResultStdDev is the root of the prediction covariance diagonal, scaled by
    // the RMS of the centred differences; for d >= 1 the covariance is first carried through the
    // integration weights.
    int i, ACFLag;
    TMtx c, cz, Zn, ni;
    TVec src, Acf, Mean, Mean2, RndRes, D, iz;
    float _stdevx, _rfx;
    TVec Init;

    MtxVec.CreateIt(out src, out Acf, out D, out iz);
    MtxVec.CreateIt(out Mean, out Mean2, out RndRes);
    MtxVec.CreateIt(out c, out Zn, out cz, out ni);
    try {
      ((TMtxVec)src).Copy((TMtxVec)Data);
      // ACFLag keeps the requested forecast count, and n is reused as the data length from here
      // on.
      ACFLag = n;
      n = ((TMtxVecBase)Data).Length;
      for (i = 1; i <= d; i++) {
        src.Difference(1);
      }  // for i
      // _stdevx holds the mean of the differenced series. It is removed here and added back only
      // for d = 0.
      _stdevx = ((TDenseMtxVec)src).Mean();
      ((TDenseMtxVec)src).Add((float)-(double)_stdevx);
      // _rfx is the RMS of the centred differenced data. It rescales the normalised prediction
      // standard deviations to data units.
      _rfx = ((TMtxVec)src).RMS();
      float _aver = ((float)0);
      // With N = n - d differences and h = ACFLag forecasts, c is the (N + h + 1)-square Toeplitz
      // correlation matrix. Zn is its leading N-by-N block, cz the h-by-N block below it, and ni
      // the h-by-h block after that. For example, 50 data, d = 1 and 5 forecasts give lags 0..54
      // and a 55-square c.
      ARMAAcf(p, t, n - d + ACFLag, Acf, true);
      c.Toeplitz(Acf);
      Zn.Size(n - d, n - d);
      Zn.Copy(c, 0, 0, 0, 0, n - d, n - d, false);
      cz.Size(ACFLag, n - d);
      cz.Copy(c, n - d, 0, 0, 0, ACFLag, n - d, false);  // cz
      ni.Size(ACFLag, ACFLag);
      ni.Copy(c, n - d, n - d, 0, 0, ACFLag, ACFLag, false);  // ni
      // Zero means are passed because src is already centred. Blip overwrites c with the h-by-h
      // prediction covariance.
      Mean.Size(n - d);
      ((TMtxVec)Mean).SetVal(_aver);
      Mean2.Size(ACFLag);
      ((TMtxVec)Mean2).SetVal(_aver);
      Blip(Zn, cz, ni, c, Mean, Mean2, src, RndRes);
      if (d < 1) {
        ((TMtxVec)Result).Copy((TMtxVec)RndRes);
        ResultStdDev.Diag(c, 0);
        ((TMtxVec)ResultStdDev).Sqrt();
        ((TMtxVec)ResultStdDev).Scale(_rfx);
        ((TDenseMtxVec)Result).Add(_stdevx);
      } else {
        // D = [1, 0, ...] and iz hold the integration weights: 2, 3, 4, ... for d = 2, the
        // coefficients of 1/(1 - z)^2, and ones for any other d. The Toeplitz matrix is flagged
        // unit lower triangular, and ni * c * ni' then carries the covariance of the differenced
        // forecasts over to the integrated ones.
        D.SetFullRange();
        D.Size(ACFLag);
        ((TMtxVec)D).SetZero();
        ((TMtxVec)D).Values.set_Items(0, 1);
        iz.Size(ACFLag - 1);
        if (d == 2) {
          iz.Ramp(2, 1);
        } else {
          ((TMtxVec)iz).SetVal(1);
        }  // else
        ni.Toeplitz(D, iz);
        ni.TriangleUnit = true;
        ni.TriangleForm = TTriangleForm.tfLower;
        cz.Mul(ni, c, TMtxType.mtTriangle, TMtxType.mtGeneral, TMtxOperation.opNone, TMtxOperation.opNone);
        c.Mul(cz, ni, TMtxType.mtGeneral, TMtxType.mtTriangle, TMtxOperation.opNone, TMtxOperation.opTran);
        ResultStdDev.Diag(c, 0);
        ((TMtxVec)ResultStdDev).Sqrt();
        ((TMtxVec)ResultStdDev).Scale(_rfx);
        // iz is reused as Init, and TimeSeriesIntInit resizes it to the last d values' level and
        // differences.
        Init = iz;
        TimeSeriesIntInit(Data, Init, d, true);
        Result.Integrate(RndRes, Init);
      }
    } finally {
      MtxVec.FreeIt(ref src, ref Acf, ref D, ref iz);
      MtxVec.FreeIt(ref Mean, ref Mean2, ref RndRes);
      MtxVec.FreeIt(ref c, ref Zn, ref cz, ref ni);
    }
  }  // ARIMAForecast

  /// <summary>
  /// Convenience form: takes the prediction covariance and the RMS of the centred data from the
  /// full overload and turns the diagonal into standard deviations in data units.
  /// </summary>
  public static void ARMAForecast(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec t, int n, Zalveria.Math.Single.TVec Result, Zalveria.Math.Single.TVec ResultStdDev) {
    TMtx V;

    MtxVec.CreateIt(out V);
    try {
      float stdevx;
      ARMAForecast(Data, p, t, n, Result, V, out stdevx);
      ResultStdDev.Diag(V, 0);
      ((TMtxVec)ResultStdDev).Sqrt();
      ((TMtxVec)ResultStdDev).Scale(stdevx);
    } finally {
      MtxVec.FreeIt(ref V);
    }
  }  // ARMAForecast

  // ARMA forecast by best linear prediction
  // n - number of forecast points
  // V - returns the prediction covariance matrix
  // stdevx - RMS of the centered data
  public static void ARMAForecast(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec p, Zalveria.Math.Single.TVec t, int n, Zalveria.Math.Single.TVec Result, Zalveria.Math.Single.TMtx V, out float stdevx) {
    // ARIMAForecast without differencing: centres Data, predicts n values with Blip from the
    // normalised model ACF, and re-adds the mean. V comes back as the n-by-n prediction covariance
    // in correlation units, and stdevx as the RMS of the centred data that rescales it.
    int i;
    float avg;
    TVec src, Acf, Mean, Mean2, RndRes;
    TMtx Zn, cz, ni;

    MtxVec.CreateIt(out src, out Acf, out Mean, out Mean2);
    MtxVec.CreateIt(out RndRes);
    MtxVec.CreateIt(out Zn, out cz, out ni);
    try {
      ((TMtxVec)src).Copy((TMtxVec)Data);
      i = n;
      n = ((TMtxVecBase)Data).Length;
      ((TMtxVec)src).Copy((TMtxVec)Data);
      avg = ((TDenseMtxVec)src).Mean();
      ((TDenseMtxVec)src).Add((float)-(double)avg);
      stdevx = ((TMtxVec)src).RMS();
      float _aver = ((float)0);
      // The three blocks are copied out of V before Blip, because Blip writes the prediction
      // covariance into V itself. For example, 50 data and 5 forecasts give lags 0..55, a
      // 56-square V, Zn 50 by 50, cz 5 by 50 and ni 5 by 5.
      ARMAAcf(p, t, n + i, Acf, true);
      V.Toeplitz(Acf);
      Zn.Size(n, n);
      Zn.Copy(V, 0, 0, 0, 0, n, n, false);  // Zn
      cz.Size(i, n);
      cz.Copy(V, n, 0, 0, 0, i, n, false);  // cz
      ni.Size(i, i);
      ni.Copy(V, n, n, 0, 0, i, i, false);  // ni
      Mean.Size(n);
      ((TMtxVec)Mean).SetVal(_aver);
      Mean2.Size(i);
      ((TMtxVec)Mean2).SetVal(_aver);
      Blip(Zn, cz, ni, V, Mean, Mean2, src, RndRes);
      ((TMtxVec)Result).Copy((TMtxVec)RndRes);
      ((TDenseMtxVec)Result).Add(avg);  // re-add the mean, which was removed at the beginning
    } finally {
      MtxVec.FreeIt(ref src, ref Acf, ref Mean, ref Mean2);
      MtxVec.FreeIt(ref RndRes);
      MtxVec.FreeIt(ref Zn, ref cz, ref ni);
    }
  }  // ARMAForecast

  // DLRecursion (Durbin-Levinson) - for calculating parameters of an autoregressive model
  // gamma[] - autocovariance values
  // Phi - AR vector results
  // Sigma2 - white noise variance, decreasing in each iteration
  // NumEvals - # of terms to be calculated
  // PhiVar - variance sequence - optional
  public static void DurbinLevinson(Zalveria.Math.Single.TVec gamma, Zalveria.Math.Single.TVec Phi, out float Sigma2, int NumEvals, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec PhiVar) {
    // Fits AR coefficients of increasing order from the autocovariances gamma. Afterwards
    // Phi[0..NumEvals - 2] holds the order NumEvals - 1 coefficients and Sigma2 its one-step
    // prediction variance. Phi is zeroed first and needs at least NumEvals - 1 entries. PhiVar,
    // when given, is sized like Phi and receives Sigma2 after each order.
    int i, s;
    float _sum, _phij;
    TVec phi;
    Exception E;

    if (((TMtxVecBase)gamma).Length == 0) {
      Math387.ERaise("DurbinLevinson: gamma.Length = 0");
    }
    if (((TMtxVecBase)Phi).Length == 0 || ((TMtxVec)Phi).Complex) {
      Math387.ERaise("DurbinLevinson: (Phi.Length=0) or (Phi.Complex)");
    }
    if (NumEvals > ((TMtxVecBase)gamma).Length) {
      Math387.ERaise("DurbinLevinson: NumEvals > gamma.Length");
    }
    Sigma2 = 0;
    try {
      MtxVec.CreateIt(out phi);
      try {
        ((TMtxVec)Phi).SetZero();
        ((TMtxVec)PhiVar)?.Size((TMtxVecBase)Phi);  // optional
        Sigma2 = ((TMtxVec)gamma).Values.get_Items(0);
        // At order i the new last coefficient is (gamma[i] - sum of Phi[s - 1] * gamma[i - s]) /
        // Sigma2. The older coefficients are corrected from the copy phi, and Sigma2 shrinks by
        // the factor 1 - coefficient squared. For example, gamma = [1, 0.5, 0.25] with NumEvals 3
        // gives Phi = [0.5, 0] and Sigma2 = 0.75.
        for (i = 1; i <= NumEvals - 1; i++) {
          _sum = 0;
          for (s = 1; s <= i - 1; s++) {
            _sum = ((float)(_sum + ((TMtxVec)Phi).Values.get_Items(s - 1) * ((TMtxVec)gamma).Values.get_Items(i - s)));
          }  // s
          _phij = ((float)((((TMtxVec)gamma).Values.get_Items(i) - _sum) / Sigma2));
          ((TMtxVec)Phi).Values.set_Items(i - 1, _phij);
          ((TMtxVec)phi).Copy((TMtxVec)Phi);
          for (s = 1; s <= i - 1; s++) {
            ((TMtxVec)Phi).Values.set_Items(s - 1, ((float)(((TMtxVec)phi).Values.get_Items(s - 1) - _phij * ((TMtxVec)phi).Values.get_Items(i - s - 1))));
          }  // s
          Sigma2 = ((float)(Sigma2 * (1.0d - (double)(_phij) * (double)(_phij))));
          if (PhiVar is not null) {
            ((TMtxVec)PhiVar).Values.set_Items(i - 1, Sigma2);
          }
        }  // i
      } finally {
        MtxVec.FreeIt(ref phi);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("DurbinLevinson : " + E.Message);
    }  // try
  }  // DurbinLevinson

  /// <summary>
  /// Yule-Walker AR fit of order p = Phi.Length: takes autocovariances at lags 0..p, runs
  /// Durbin-Levinson for Phi and Sigma2, and optionally computes standard errors.
  /// </summary>
  public static void ARYuleWalkerFit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, out float Sigma2, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec StdErrs) {
    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARYuleWalker: (Data.Length=0) or (Data.Complex)");
    }
    if (((TMtxVecBase)Phi).Length == 0) {
      Math387.ERaise("Phi.Length = 0");
    }
    Sigma2 = 0;
    try {
      TVec gamma = new TVec();
      try {
        int p = ((TMtxVecBase)Phi).Length;
        AutoCov(Data, gamma, p + 1);
        // StdErrs first serves as DurbinLevinson's per-order variance output. YWBurgStdErrs then
        // overwrites it, using only lags 0..p - 1 after SetSubRange.
        DurbinLevinson(gamma, Phi, out Sigma2, p + 1, StdErrs);
        if (StdErrs is not null) {
          gamma.SetSubRange(0, p);
          YWBurgStdErrs(gamma, StdErrs, Sigma2, ((TMtxVecBase)Data).Length);
        }
      } finally {
        gamma.Destroy();
      }
    } catch (Exception ex) {
      Exception E = ex;
      Math387.ERaise("ARYuleWalker : " + E.Message);
    }  // try
  }  // ARYuleWalkerFit

  /// <summary>
  /// Burg AR fit of order p = Phi.Length. StdErrs is required, since it is sized and used without a
  /// null check. During the loop it holds the error variance after each order, and its last entry
  /// becomes Sigma2. YWBurgStdErrs then replaces its contents with standard errors. The temporaries
  /// are plain TVec objects released with Destroy.
  /// </summary>
  public static void ARBurgFit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, out float Sigma2, Zalveria.Math.Single.TVec StdErrs) {
    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARBurg: (Data.Length=0) or (Data.Complex)");
    }
    if (((TMtxVecBase)Phi).Length == 0) {
      Math387.ERaise("Phi.Length = 0");
    }
    Sigma2 = 0;
    try {
      TVec gamma = new TVec();
      TVec ef = new TVec();
      TVec eb = new TVec();
      TVec arr = new TVec();
      try {
        int p = ((TMtxVecBase)Phi).Length;
        float r, _sum, rn, dp;
        int n = ((TMtxVecBase)Data).Length;
        ((TMtxVec)StdErrs).Size((TMtxVecBase)Phi);
        // gamma and ef start as the reversed data and act as the two prediction-error sequences.
        // Each order k updates them over entries k..n - 1.
        gamma.Reverse((TMtxVec)Data);
        ((TMtxVec)ef).Copy((TMtxVec)gamma);
        dp = ((float)((double)(((TDenseMtxVec)Data).SumOfSquares()) / (double)(n)));
        arr.Size(p * p, false);
        ((TMtxVec)arr).SetZero();
        for (int k = 1; k <= p; k++) {
          // The reflection coefficient is 2 * rn / r: twice the cross product of the two error
          // sequences over the sum of their squares. By the Cauchy-Schwarz inequality its
          // magnitude stays at most 1 whenever r is nonzero.
          rn = ((TDenseMtxVec)ef).DotProd((TMtxVec)gamma, k - 1, k, n - k);
          r = ((float)(((TDenseMtxVec)gamma).SumOfSquares(k - 1, n - k) + ((TDenseMtxVec)ef).SumOfSquares(k, n - k)));
          _sum = ((float)(2.0d * rn / r));
          ((TMtxVec)arr).Values.set_Items(p * (k - 1) + (k - 1), _sum);
          // arr is a p-by-p table indexed row * p + column, where column k - 1 holds the order-k
          // coefficients. The diagonal gets the reflection coefficient, and row s - 1 gets the
          // previous order's value minus the reflection coefficient times the mirrored one.
          for (int s = 1; s <= k - 1; s++) {
            ((TMtxVec)arr).Values.set_Items(k - 1 + p * (s - 1), ((float)(((TMtxVec)arr).Values.get_Items(k - 2 + p * (s - 1)) - _sum * ((TMtxVec)arr).Values.get_Items(k - 2 + p * (k - s - 1)))));
          }  // for s
          ((TMtxVec)eb).Copy((TMtxVec)gamma);
          ((TMtxVec)gamma).Copy((TMtxVec)ef, k, k, n - k);
          ((TMtxVec)gamma).Mul(-_sum, k, n - k);
          ((TDenseMtxVec)gamma).Add((TMtxVec)eb, k - 1, k, n - k);
          ((TDenseMtxVec)ef).AddScaled((TMtxVec)eb, -_sum, k - 1, k, n - k);
          dp = ((float)(dp * (1.0d - (double)(_sum) * (double)(_sum))));
          r = ((float)(((TDenseMtxVec)ef).SumOfSquares(k, n - k) + ((TDenseMtxVec)gamma).SumOfSquares(k, n - k)));
          ((TMtxVec)StdErrs).Values.set_Items(k - 1, ((float)(0.5d * (double)(r) / (n - k))));
        }  // for k

        // Indices that are multiples of p pick the last column, i.e. the order-p coefficients, in
        // row order. For example, p = 2 copies arr[1] and arr[3] into Phi[0] and Phi[1].
        for (int k = 1; k <= ((TMtxVecBase)arr).Length; k++) {
          if (k % p == 0) {
            ((TMtxVec)Phi).Values.set_Items(k / p - 1, ((TMtxVec)arr).Values.get_Items(k - 1));
          }
        }  // for k
        Sigma2 = ((TMtxVec)StdErrs).Values.get_Items(p - 1);
        // gamma is reused for the autocovariances at lags 0..p - 1 that YWBurgStdErrs needs.
        AutoCov(Data, gamma, p);
        YWBurgStdErrs(gamma, StdErrs, Sigma2, ((TMtxVecBase)Data).Length);
      } finally {
        gamma.Destroy();
        ef.Destroy();
        eb.Destroy();
        arr.Destroy();
      }
    } catch (Exception ex) {
      Exception E = ex;
      Math387.ERaise("ARBurg : " + E.Message);
    }  // try
  }  // ARBurgFit

  // -2*ln(L)
  public static float ARMALogLike(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta) {
    // Scores given coefficients with ARMALikeLQ. Phi and Theta are concatenated so that Phi.Length
    // can split them again, and the data and scratch objects fill the objective's slots. The
    // result is float.MaxValue when Theta is empty, when it fails the MA root check, or when the
    // Cholesky factorisation fails.
    float _result;
    TVec r, e, VarAI, phi, theta;
    TMtx Z, SUpdate, DUpdate;

    MtxVec.CreateIt(out r, out e, out VarAI, out phi);
    MtxVec.CreateIt(out theta);
    MtxVec.CreateIt(out Z, out SUpdate, out DUpdate);
    try {
      r.Concat(new TVec[] {Phi, Theta});
      _result = ARMALikeLQ(r, new float[] {((float)((TMtxVecBase)Phi).Length)}, Data, e, VarAI, phi, theta, Z, SUpdate, DUpdate);
    } finally {
      MtxVec.FreeIt(ref r, ref e, ref VarAI, ref phi);
      MtxVec.FreeIt(ref theta);
      MtxVec.FreeIt(ref Z, ref SUpdate, ref DUpdate);
    }
    return _result;
  }  // ARMALogLike

  /// <summary>
  /// Runs the innovations algorithm for NumEvals steps and returns the MA(q) estimate, with q =
  /// Theta.Length, as the first q coefficients of step NumEvals. Sigma2 is that step's innovation
  /// variance. ThetaVar gets the innovation variances of steps 1..q. SumSqr[i - 1] is 1 plus the
  /// sum of the squared first i - 1 coefficients of the last step; ARMAInnovationsFit turns these
  /// into standard errors.
  /// </summary>
  public static void Innovations(Zalveria.Math.Single.TDenseMtxVec kappa, Zalveria.Math.Single.TVec Theta, out float Sigma2, int NumEvals, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec ThetaVar, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec SumSqr) {
    int i, q;
    Exception E;
    TMtx Z;
    TVec Vars;

    if (((TMtxVecBase)Theta).Length == 0 || ((TMtxVec)Theta).Complex) {
      Math387.ERaise("Innovations: (Theta.Length=0) or (Theta.Complex)");
    }
    Sigma2 = 0;
    try {
      MtxVec.CreateIt(out Z);
      MtxVec.CreateIt(out Vars);
      try {
        q = ((TMtxVecBase)Theta).Length;
        Innovations(kappa, q, Z, Vars, NumEvals);
        Theta.GetRow(Z, NumEvals, 1, 0, q);
        Sigma2 = ((TMtxVec)Vars).Values.get_Items(NumEvals);
        if (ThetaVar is not null) {  // optional
          ((TMtxVec)ThetaVar).Size((TMtxVecBase)Theta);
          ((TMtxVec)ThetaVar).Copy((TMtxVec)Vars, 1, 0, q);
        }
        if (SumSqr is not null) {  // optional
          ((TMtxVec)SumSqr).Size((TMtxVecBase)Theta);
          for (i = 1; i <= (int)(q); i++) {
            ((TMtxVec)SumSqr).Values.set_Items(i - 1, ((TDenseMtxVec)Z).SumOfSquares(((TMtxVecBase)Z).Length - Z.Cols, i));
          }  // i
        }
      } finally {
        MtxVec.FreeIt(ref Z);
        MtxVec.FreeIt(ref Vars);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("Innovations : " + E.Message);
    }  // try
  }  // Innovations

  /// <summary>
  /// Innovations recursion on a covariance kappa. A TVec is read as a stationary autocovariance,
  /// kappa(i, k) = kappa[i - k]; a TMtx is read as the full covariance. Row i of ThetaMtx holds
  /// theta(i, 1..i) in columns 1..i, and Variances[i] holds the one-step prediction variance v(i).
  /// kappa must cover indices 0..NumEvals.
  /// </summary>
  public static void Innovations(Zalveria.Math.Single.TDenseMtxVec kappa, int q, Zalveria.Math.Single.TMtx ThetaMtx, Zalveria.Math.Single.TVec Variances, int NumEvals) {
    int j, i, k;
    float _sum;
    double _theta;
    bool dense;
    TVec dkappa;
    TMtx mkappa;
    Exception E;

    if (((TMtxVecBase)kappa).Length == 0) {
      Math387.ERaise("Innovations: gamma.Length = 0");
    }
    if (kappa is TVec && ((TMtxVecBase)kappa).Length < NumEvals) {
      Math387.ERaise("Innovations: kappa.Length < NumEvals");
    }
    if (kappa is TMtx && ((TMtx)kappa).Rows < NumEvals) {
      Math387.ERaise("Innovations: kappa.Rows < NumEvals");
    }
    try {
      dense = kappa is TVec;
      dkappa = null;
      mkappa = null;
      if (dense) {
        dkappa = (TVec)kappa;
      }
      if (!dense) {
        mkappa = (TMtx)kappa;
      }
      Variances.Size(NumEvals + 1);
      ThetaMtx.Size(NumEvals + 1, NumEvals + 1);
      ((TMtxVec)ThetaMtx).SetZero();
      ((TMtxVec)Variances).SetVal(1);
      // Column 0 becomes all ones by copying the all-ones Variances, before Variances[0] takes
      // kappa's first element.
      ThetaMtx.SetCol((TDenseMtxVec)Variances, 0);
      ((TMtxVec)Variances).Values.set_Items(0, ((TMtxVec)kappa).Values.get_Items(0));
      // theta(i, i - k) = (kappa(i, k) - sum over j < k of theta(k, k - j) * theta(i, i - j) *
      // v(j)) / v(k), and then v(i) = kappa(i, i) - sum of theta(i, i - j)^2 * v(j). For example,
      // an MA(1) with coefficient 0.5 and unit noise has kappa = [1.25, 0.5, 0, ...]. This gives
      // theta(1, 1) = 0.4, v(1) = 1.05, theta(2, 1) = 0.476 and v(2) = 1.012.
      for (i = 1; i <= NumEvals; i++) {
        for (k = 0; k <= i - 1; k++) {
          _sum = 0;
          for (j = 0; j <= k - 1; j++) {
            _sum = ((float)(_sum + ThetaMtx.Values.get_Items(k, k - j) * ThetaMtx.Values.get_Items(i, i - j) * ((TMtxVec)Variances).Values.get_Items(j)));
          }  // for j
          if (dense) {
            ThetaMtx.Values.set_Items(i, ((int)(i - k)), ((float)((((TMtxVec)dkappa).Values.get_Items(i - k) - _sum) / ((TMtxVec)Variances).Values.get_Items(k))));
          } else {
            ThetaMtx.Values.set_Items(i, ((int)(i - k)), ((float)((mkappa.Values.get_Items(i, k) - _sum) / ((TMtxVec)Variances).Values.get_Items(k))));
          }
        }  // for k
        _sum = 0;
        for (j = 0; j <= i - 1; j++) {
          _theta = ThetaMtx.Values.get_Items(i, i - j);
          _sum = ((float)(_sum + _theta * _theta * ((TMtxVec)Variances).Values.get_Items(j)));
        }  // for j
        if (dense) {
          ((TMtxVec)Variances).Values.set_Items(i, ((float)(((TMtxVec)dkappa).Values.get_Items(0) - _sum)));
        } else {
          ((TMtxVec)Variances).Values.set_Items(i, ((float)(mkappa.Values.get_Items(i, i) - _sum)));
        }  // else
      }  // for i
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("Innovations : " + E.Message);
    }  // try
  }  // Innovations

  /// <summary>
  /// MA fit by the innovations algorithm: autocovariances at lags 0..MaxLags, MaxLags steps, and
  /// Theta taken from the last step. The default MaxLags is ceil(10 log10 n), e.g. 20 for n = 100,
  /// and an explicit value must be at most n - 1. StdErrs, when given, receives sqrt((1 + sum of
  /// squared earlier coefficients) / n) for each coefficient.
  /// </summary>
  public static void ARMAInnovationsFit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Theta, out float Sigma2, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec StdErrs, [DefaultParameterValue(-1)] int MaxLags) {
    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("MAInnovations: (Data.Length=0) or (Data.Complex)");
    }
    if (((TMtxVecBase)Theta).Length == 0 || ((TMtxVec)Theta).Complex) {
      Math387.ERaise("MAInnovations: (Theta.Length=0) or (Theta.Complex)");
    }
    if (MaxLags > ((TMtxVecBase)Data).Length - 1) {
      Math387.ERaise("MAInnovations: MaxLags > Data.Length -1");
    }
    Sigma2 = 0;
    try {
      TVec Acf;

      MtxVec.CreateIt(out Acf);
      try {
        if (MaxLags < 0) {
          MaxLags = (int)Math387.Ceil((float)(10.0d * Math387.Log10((float)(double)(((TMtxVecBase)Data).Length))));
        }
        AutoCov(Data, Acf, MaxLags + 1);
        Innovations(Acf, Theta, out Sigma2, MaxLags, null, StdErrs);
        if (StdErrs is not null) {
          ((TMtxVec)StdErrs).Mul(((float)(1.0d / ((TMtxVecBase)Data).Length)));
          ((TMtxVec)StdErrs).Sqrt();
        }
      } finally {
        MtxVec.FreeIt(ref Acf);
      }
    } catch (Exception ex) {
      Exception E = ex;
      Math387.ERaise("MAInnovations : " + E.Message);
    }  // try
  }  // ARMAInnovationsFit

  /// <summary>
  /// ARMA(p, q) fit from the innovations estimates psi(1..p + q). The AR part solves the p
  /// equations psi(q + r) = sum of phi(k) * psi(q + r - k). Then theta(i) = psi(i) - sum over j
  /// &lt;= min(i, p) of phi(j) * psi(i - j). For example, p = q = 1 gives phi = psi(2) / psi(1) and
  /// theta = psi(1) - phi. PhiSE is filled with zeros, and ThetaSE(i) = sqrt((psi(0)^2 + ... +
  /// psi(i - 1)^2) / n).
  /// </summary>
  public static void ARMAInnovationsFit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta, out float Sigma2, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec PhiSE, [DefaultParameterValue(null)] Zalveria.Math.Single.TVec ThetaSE, [DefaultParameterValue(-1)] int MaxLags) {
    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARMAInnovations: (Data.Length=0) or (Data.Complex)");
    }
    if (((TMtxVecBase)Theta).Length == 0 || ((TMtxVec)Theta).Complex) {
      Math387.ERaise("ARMAInnovations: (Theta.Length=0) or (Theta.Complex)");
    }
    if (((TMtxVecBase)Phi).Length == 0 || ((TMtxVec)Phi).Complex) {
      Math387.ERaise("ARMAInnovations: (Phi.Length=0) or (Phi.Complex)");
    }
    if (MaxLags > ((TMtxVecBase)Data).Length - 1) {
      Math387.ERaise("ARMAInnovations: MaxLags > Data.Length -1");
    }
    Sigma2 = 0;
    try {
      int jd, p, q;
      float _sum;
      TMtx M;
      TVec vp, Acf;

      p = ((TMtxVecBase)Phi).Length;
      q = ((TMtxVecBase)Theta).Length;
      MtxVec.CreateIt(out vp, out Acf);
      MtxVec.CreateIt(out M);
      try {
        if (MaxLags < 0) {
          MaxLags = (int)Math387.Ceil((float)(10.0d * Math387.Log10((float)(double)(((TMtxVecBase)Data).Length))));
        }
        AutoCov(Data, Acf, MaxLags + 1);
        vp.Size(p + q, false);
        Innovations(Acf, vp, out Sigma2, MaxLags, null, null);
        M.Size(p, p);
        for (var i = 0; i <= p - 1; i++) {
          // Column i of M holds psi(q-i..q-i+p-1), psi0 = 1 and psi(j<0) = 0. Solving M * phi =
          // psi(q+1..q+p) gives the AR part.
          for (var r = 0; r <= p - 1; r++) M.Values[r, i] = q + r - i > 0 ? vp.Values[q + r - i - 1] : (q + r - i == 0 ? 1 : 0);
        }  // for i
        // vp is narrowed to psi(q + 1..q + p) as the right-hand side. It is then restored and
        // turned into psi(0..p + q), with psi(0) = 1 at index 0.
        vp.SetSubRange(q, p);
        M.LUSolve(vp, Phi, TMtxType.mtGeneral, TMtxOperation.opNone);
        if (PhiSE is not null) {
          PhiSE.Size(p, false);
          ((TMtxVec)PhiSE).SetZero();
        }
        ((TMtxVecBase)vp).SetSubRange();
        vp.Resize(p + q + 1, false);
        vp.Shift(1);
        ((TMtxVec)vp).Values.set_Items(0, 1);
        for (var i = 1; i <= (int)(q); i++) {
          jd = Math387.Min(i, p);
          _sum = 0;
          for (var j = 1; j <= (int)(jd); j++) {
            _sum = ((float)(_sum + ((TMtxVec)Phi).Values.get_Items(j - 1) * ((TMtxVec)vp).Values.get_Items(i - j)));
          }  // for j
          ((TMtxVec)Theta).Values.set_Items(i - 1, ((float)(((TMtxVec)vp).Values.get_Items(i) - _sum)));
        }  // for i
        if (ThetaSE is not null) {
          ThetaSE.Size(q, false);
          for (var i = 1; i <= (int)(q); i++) {
            ((TMtxVec)ThetaSE).Values.set_Items(i - 1, ((float)(System.Math.Sqrt((double)((TDenseMtxVec)vp).SumOfSquares(0, i) / (double)((TMtxVecBase)Data).Length))));
          }  // for i
        }
      } finally {
        MtxVec.FreeIt(ref M);
        MtxVec.FreeIt(ref vp, ref Acf);
      }
    } catch (Exception ex) {
      Exception E = ex;
      Math387.ERaise("ARMAInnovations : " + E.Message);
    }  // try
  }  // ARMAInnovationsFit

  /// <summary>
  /// Two-stage regression fit. First, a Yule-Walker AR of order m = max(p, q) + 1 gives residual
  /// estimates Xent for times m..n - 1. Then Data[t] for t &gt;= m + q is regressed by least
  /// squares on its p previous values and q previous residuals, and the coefficients are split into
  /// Phi and Theta. Sigma2 keeps the noise variance of the first-stage AR fit. Data's sub-range is
  /// changed while the regressors are built and restored in finally.
  /// </summary>
  public static void ARMAHannahFit(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta, out float Sigma2) {
    int m, i;
    TVec w, y, Xent;
    TMtx X, Xt;
    int p, q, n;
    Exception E;

    if (((TMtxVecBase)Data).Length == 0 || ((TMtxVec)Data).Complex) {
      Math387.ERaise("ARMAHannah: (Data.Length=0) or (Data.Complex)");
    }
    Sigma2 = 0;
    try {
      MtxVec.CreateIt(out w, out y, out Xent);
      MtxVec.CreateIt(out X, out Xt);
      try {
        p = ((TMtxVecBase)Phi).Length;
        q = ((TMtxVecBase)Theta).Length;
        n = ((TMtxVecBase)Data).Length;
        m = Math387.Max(p, q) + 1;
        Xent.Size(n - m, false);
        w.Size(m, false);
        ARYuleWalkerFit(Data, w, out Sigma2, null);
        w.Reverse();
        for (i = m; i <= n - 1; i++) {
          ((TMtxVec)Xent).Values.set_Items(i - m, ((float)(((TMtxVec)Data).Values.get_Items(i) - ((TDenseMtxVec)Data).DotProd((TMtxVec)w, 0, i - m, m))));
        }  // for i
        // X has n - m - q rows, one per target time m + q + r, and p + q columns. Column i < p is
        // Data lagged i + 1, and column p + i is Xent lagged i + 1.
        X.Size((int)(n - m - q), (int)(p + q), false, false);  // optional: X presized
        for (i = 0; i <= p - 1; i++) {
          Data.SetSubRange(m + q - 1 - i, X.Rows);
          X.SetCol((TDenseMtxVec)Data, i);
        }  // for i
        for (i = 0; i <= q - 1; i++) {
          Xent.SetSubRange(q - 1 - i, X.Rows);
          X.SetCol((TDenseMtxVec)Xent, i + p);
        }  // for i
        Data.SetSubRange(m + q, X.Rows);
        y.TensorProd(X, Data, TMtxType.mtGeneral, TMtxOperation.opTran);
        // The normal equations X'X w = X'y are formed explicitly and solved with LQRSolve, reusing
        // w for the solution.
        Xt.Mul(X, X, TMtxOperation.opTran, TMtxOperation.opNone);
        Xt.LQRSolve(y, w, (TMtx)null, TMtxOperation.opNone);
        w.Split(new TVec[] {Phi, Theta});
      } finally {
        ((TMtxVecBase)Data).SetSubRange();
        MtxVec.FreeIt(ref w, ref y, ref Xent);
        MtxVec.FreeIt(ref X, ref Xt);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("ARMAHannah : " + E.Message);
    }  // try
  }  // ARMAHannahFit

  /// <summary>
  /// Chooses, for the mean-removed S, the subset AR with lags 1, l1, l2 and l3 (1 &lt; l1 &lt; l2
  /// &lt; l3 &lt;= MaxLag) that has the smallest residual variance, solving its 4-by-4 Yule-Walker
  /// system on autocorrelations. Phi gets the four coefficients in lag order. It tries C(MaxLag -
  /// 1, 3) triples, e.g. 2300 solves for MaxLag 26. Below MaxLag 4 none is tried, leaving lags 2,
  /// 3, 4 and Sigma2 = float.MaxValue.
  /// </summary>
  public static void ARARFit(Zalveria.Math.Single.TVec S, Zalveria.Math.Single.TVec Phi, out int l1, out int l2, out int l3, out float Sigma2, int MaxLag) {
    int j, i, k;
    TVec x, Acf, y, _beta;
    TMtx X;
    float Rn, x2;
    Exception E;

    l1 = 0;
    l2 = 0;
    l3 = 0;
    Sigma2 = 0;
    try {
      MtxVec.CreateIt(out x, out Acf, out _beta, out y);
      MtxVec.CreateIt(out X);
      try {
        Phi.Size(4, false);
        ((TMtxVec)x).Copy((TMtxVec)S);
        ((TDenseMtxVec)x).Add((float)-(double)(((TDenseMtxVec)S).Mean()));
        AutoCov(x, Acf, MaxLag + 1);
        Rn = ((TMtxVec)Acf).Values.get_Items(0);
        ((TMtxVec)Acf).Mul(((float)(1.0d / Rn)));
        Sigma2 = 3.402823e+38f;
        l1 = 2;
        l2 = 3;
        l3 = 4;
        for (j = 2; j <= (int)(MaxLag - 2); j++) {  // l1
          for (i = j + 1; i <= (int)MaxLag - 1; i++) {  // l2
            for (k = i + 1; k <= (int)MaxLag; k++) {  // l3
              // The matrix holds the autocorrelations between lags 1, j, i and k, with Acf[|a -
              // b|] for each pair and 1 on the diagonal. The right-hand side holds their
              // autocorrelations with lag 0.
              X.SetIt(4, 4, false, new float[] {1, ((TMtxVec)Acf).Values.get_Items(j - 1), ((TMtxVec)Acf).Values.get_Items(i - 1), ((TMtxVec)Acf).Values.get_Items(k - 1), ((TMtxVec)Acf).Values.get_Items(j - 1), 1, ((TMtxVec)Acf).Values.get_Items(i - j), ((TMtxVec)Acf).Values.get_Items(k - j), ((TMtxVec)Acf).Values.get_Items(i - 1), ((TMtxVec)Acf).Values.get_Items(i - j), 1, ((TMtxVec)Acf).Values.get_Items(k - i), ((TMtxVec)Acf).Values.get_Items(k - 1), ((TMtxVec)Acf).Values.get_Items(k - j), ((TMtxVec)Acf).Values.get_Items(k - i), 1});
              _beta.SetIt(false, new float[] {((TMtxVec)Acf).Values.get_Items(1), ((TMtxVec)Acf).Values.get_Items(j), ((TMtxVec)Acf).Values.get_Items(i), ((TMtxVec)Acf).Values.get_Items(k)});
              X.LUSolve(_beta, y, TMtxType.mtSymmetric, TMtxOperation.opNone);
              // RMS error norm
              x2 = ((float)(Rn * (1.0d - ((TDenseMtxVec)y).DotProd((TMtxVec)_beta))));
              // x2 is the residual variance in autocovariance units. Only a strictly smaller value
              // replaces the best, so the first triple in loop order wins ties.
              if (x2 < Sigma2) {
                Sigma2 = x2;
                l1 = j;
                l2 = i;
                l3 = k;
                ((TMtxVec)Phi).Copy((TMtxVec)y);
              }
            }  // for k
          }  // for i
        }  // for j
      } finally {
        MtxVec.FreeIt(ref x, ref Acf, ref _beta, ref y);
        MtxVec.FreeIt(ref X);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("ARARFit : " + E.Message);
    }  // try
  }  // ARARFit

  /// <summary>
  /// Forecasts n values from a fitted ARAR model. alpha is the subset AR polynomial 1 - phi1 B -
  /// phi2 B^l1 - phi3 B^l2 - phi4 B^l3. It is convolved with the shortening Filter of length tau +
  /// 1, and the product drives ARARPredictors up to lag tau + l3, with constant (1 - sum of Phi) *
  /// SMean. StdErrs[j - 1] is the root of the sum of the first j squared inverse weights,
  /// multiplied by RMSE.
  /// </summary>
  public static void ARARForecast(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Filter, int tau, int l1, int l2, int l3, float SMean, int n, Zalveria.Math.Single.TVec Result, Zalveria.Math.Single.TVec StdErrs, out float RMSE) {
    int j, k;
    float _sum;
    TVec xcfs, alpha, beta;

    if (((TMtxVecBase)Filter).Length == 0) {
      Math387.ERaise("ARARForecast: Filter.Length = 0!");
    }
    MtxVec.CreateIt(out alpha, out xcfs, out beta);
    try {
      alpha.Size(l3 + 1);
      ((TMtxVec)alpha).SetZero();
      ((TMtxVec)alpha).Values.set_Items(0, 1);
      ((TMtxVec)alpha).Values.set_Items(1, (float)(-(double)(((TMtxVec)Phi).Values.get_Items(0))));
      ((TMtxVec)alpha).Values.set_Items(l1, (float)(-(double)(((TMtxVec)Phi).Values.get_Items(1))));
      ((TMtxVec)alpha).Values.set_Items(l2, (float)(-(double)(((TMtxVec)Phi).Values.get_Items(2))));
      ((TMtxVec)alpha).Values.set_Items(l3, (float)(-(double)(((TMtxVec)Phi).Values.get_Items(3))));
      float _rs = ((float)(1.0d - ((TMtxVec)Phi).Sum()));
      xcfs.Convolve(Filter, alpha);
      // alpha is reused as ARARPredictors' output, holding Data followed by n forecasts, and the
      // last n are copied to Result.
      ARARPredictors(Data, xcfs, alpha, n, tau + l3, (float)(_rs * (double)(SMean)));
      Result.Size(n, false);
      ((TMtxVec)Result).Copy((TMtxVec)alpha, ((TMtxVecBase)Data).Length, 0, n);
      RMSE = 1;
      beta.Size(n + 1, false);
      xcfs.Resize(n + 1, true);
      ((TMtxVec)beta).SetZero();
      ((TMtxVec)beta).Values.set_Items(0, 1);
      // beta holds the weights of 1 / xcfs: beta[0] = 1 and beta[j] = -sum over k < j of beta[k] *
      // xcfs[j - k]. xcfs is resized to n + 1 first so that every index read exists. For example,
      // xcfs = [1, -0.5] gives beta = 1, 0.5, 0.25 and StdErrs = 1, 1.118, 1.146 before scaling.
      for (j = 1; j <= ((TMtxVecBase)beta).Length - 1; j++) {
        _sum = 0;
        for (k = 0; k <= j - 1; k++) {
          _sum = ((float)(_sum + ((TMtxVec)beta).Values.get_Items(k) * ((TMtxVec)xcfs).Values.get_Items(j - k)));
        }  // for k
        ((TMtxVec)beta).Values.set_Items(j, ((float)-(double)(_sum)));
      }  // for j
      StdErrs.Size(n, false);
      ((TMtxVec)StdErrs).SetZero();
      for (j = 1; j <= (int)n; j++) {
        ((TMtxVec)StdErrs).Values.set_Items(j - 1, ((TDenseMtxVec)beta).SumOfSquares(0, j));
      }  // for j
      ((TMtxVec)StdErrs).Sqrt();
      ((TMtxVec)StdErrs).Mul(RMSE);
    } finally {
      MtxVec.FreeIt(ref alpha, ref xcfs, ref beta);
    }
  }  // ARARForecast

  // Box Cox power transform
  // Y = (U^lambda -1)/lambda
  // Lambda = 0 is accepted
  public static void BoxCox(Zalveria.Math.Single.TVec U, Zalveria.Math.Single.TVec Y, float Lambda) {
    // Rejects a negative Lambda. Lambda = 0 gives Y = ln U; otherwise Y = (U^Lambda - 1) / Lambda,
    // via Normalize with offset 1 and divisor Lambda. Temp collects only the entries of U that
    // pass the comparison (positive for 0, non-negative otherwise), so Y can be shorter than U.
    // For example, Lambda 0.5 and U = 4 give (2 - 1) / 0.5 = 2.
    Exception E;

    if (Lambda < 0) {
      Math387.ERaise("BoxCox : Lambda<0");
    }
    try {
      TVec Temp;

      MtxVec.CreateIt(out Temp);
      try {
        if (Lambda == 0) {
          Temp.FindAndGather((TMtxVec)U, ">", 0, null);
          ((TMtxVec)Y).Ln((TMtxVec)Temp);
        } else {
          Temp.FindAndGather((TMtxVec)U, ">=", 0, null);
          ((TMtxVec)Temp).Power(Lambda);
          ((TMtxVec)Y).Normalize((TMtxVec)Temp, 1, Lambda);
        }
      } finally {
        MtxVec.FreeIt(ref Temp);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("BoxCox : " + E.Message);
    }  // try
  }  // BoxCox

  /// <summary>
  /// Inverts BoxCox: U = exp(Y) for Lambda = 0, otherwise (Lambda * Y + 1)^(1 / Lambda). For
  /// example, Lambda 0.5 and Y = 2 give 2^2 = 4.
  /// </summary>
  public static void BoxCoxInv(Zalveria.Math.Single.TVec Y, Zalveria.Math.Single.TVec U, float Lambda) {
    Exception E;

    if (Lambda < 0) {
      Math387.ERaise("BoxCoxInv : Lambda<0");
    }
    try {
      if (Lambda == 0) {
        ((TMtxVec)U).Exp((TMtxVec)Y);
      } else {
        ((TMtxVec)U).Copy((TMtxVec)Y);
        ((TMtxVec)U).Mul(Lambda);
        ((TDenseMtxVec)U).Add(1);
        ((TMtxVec)U).Power((float)(1.0d / Lambda));
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("BoxCoxInv : " + E.Message);
    }  // try
  }  // BoxCoxInv

  // Box-Ljung statistic
  public static float BoxLjung(Zalveria.Math.Single.TVec X, int h) {
    // Returns Q = n (n + 2) * sum over k = 1..h of r(k)^2 / (n - k), where r is the sample ACF,
    // and h must be at most n - 1. e2 holds 1/(n - 1), ..., 1/(n - h), and ed is narrowed to lags
    // 1..h before squaring and restored afterwards. For example, n = 10, h = 2, r(1) = 0.3 and
    // r(2) = 0.1 give 120 * (0.01 + 0.00125) = 1.35.
    int n;
    Exception E;
    float _result = Math387.NAN;

    if (h > ((TMtxVecBase)X).Length - 1) {
      Math387.ERaise("BoxLjung : h > X.Length-1");
    }
    try {
      TVec ed, e2;

      MtxVec.CreateIt(out ed, out e2);
      try {
        n = ((TMtxVecBase)X).Length;
        ACF(X, ed, h + 1);
        e2.Size(h);
        e2.Ramp((float)(double)(n - 1), -1);
        ((TMtxVec)e2).Inv();
        ed.SetSubRange(1, h);
        ((TMtxVec)ed).Sqr();
        _result = ((float)((double)(n * (n + 2)) * (double)(((TDenseMtxVec)ed).DotProd((TMtxVec)e2))));
        ((TMtxVecBase)ed).SetSubRange();
      } finally {
        MtxVec.FreeIt(ref ed, ref e2);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("BoxLjung : " + E.Message);
    }  // try
    return _result;
  }  // BoxLjung

  /// <summary>
  /// One-step predictors of Data under the ARMA model, from the innovations algorithm on the (n +
  /// 1)-square kappa matrix with n = Data.Length. Predictors[0] = 0. Before max(p, q), each
  /// predictor sums theta(i, j) times earlier prediction errors. From max(p, q) on, AR terms on
  /// Data are added and only q MA terms are used. Predictors[n] forecasts the value after the data.
  /// Data is used uncentred, and r, when given, receives the unit-noise prediction variances.
  /// </summary>
  public static void ARMAPredictors(Zalveria.Math.Single.TVec Data, Zalveria.Math.Single.TVec Phi, Zalveria.Math.Single.TVec Theta, Zalveria.Math.Single.TVec Predictors, Zalveria.Math.Single.TVec r) {
    int i, j, k;
    TMtx Kappa, ThetaMtx;
    TVec Variances;
    Exception E;

    if (((TMtxVec)Data).Complex) {
      Math387.ERaise("ARMAPredictors : Data.Complex");
    }
    try {
      MtxVec.CreateIt(out Kappa, out ThetaMtx);
      MtxVec.CreateIt(out Variances);
      try {
        int p, q;

        p = Phi is not null ? ((TMtxVecBase)Phi).Length : 0;
        q = Theta is not null ? ((TMtxVecBase)Theta).Length : 0;
        ARMAKappa(Data, Phi, Theta, Kappa, ((TMtxVecBase)Data).Length + 1);
        Innovations(Kappa, q, ThetaMtx, Variances, ((TMtxVecBase)Data).Length);
        Predictors.Size(((TMtxVecBase)Data).Length + 1);
        ((TMtxVec)Predictors).SetZero();
        // k = max(p, q) is where the kappa matrix switches from the plain autocovariance to the
        // AR-filtered form, so the predictor formula switches there too.
        k = Math387.Max(p, q);
        for (i = 1; i <= k - 1; i++) {
          for (j = 1; j <= i; j++) {
            ((TMtxVec)Predictors).Values.set_Items(i, ((float)(((TMtxVec)Predictors).Values.get_Items(i) + ThetaMtx.Values.get_Items(i, j) * (((TMtxVec)Data).Values.get_Items(i - j) - ((TMtxVec)Predictors).Values.get_Items(i - j)))));
          }  // for j
        }  // for i
        for (i = k; i <= ((TMtxVecBase)Predictors).Length - 1; i++) {
          for (j = 1; j <= p; j++) {
            ((TMtxVec)Predictors).Values.set_Items(i, ((float)(((TMtxVec)Predictors).Values.get_Items(i) + ((TMtxVec)Phi).Values.get_Items(j - 1) * ((TMtxVec)Data).Values.get_Items(i - j))));
          }  // for j
          for (j = 1; j <= q; j++) {
            ((TMtxVec)Predictors).Values.set_Items(i, ((float)(((TMtxVec)Predictors).Values.get_Items(i) + ThetaMtx.Values.get_Items(i, j) * (((TMtxVec)Data).Values.get_Items(i - j) - ((TMtxVec)Predictors).Values.get_Items(i - j)))));
          }  // for j
        }  // for i
        ((TMtxVec)r)?.Copy((TMtxVec)Variances);
      } finally {
        MtxVec.FreeIt(ref Kappa, ref ThetaMtx);
        MtxVec.FreeIt(ref Variances);
      }
    } catch (Exception ex) {
      E = ex;
      Math387.ERaise("ARMAPredictors : " + E.Message);
    }  // try
  }  // ARMAPredictors
  }
}
