/*
 * Fits and evaluates two-parameter curves (power, line, exponential, logarithm), multiple linear
 * models, rational functions and a four-parameter logistic curve on single-precision vectors. Each
 * model has three parts: a scalar Eval, vector Eval overloads, and a Fit that writes a coefficient
 * vector B in the layout its Eval reads. Most fits transform the data so that the model becomes
 * linear in its coefficients, then call Regress.LinRegress or Regress.MulLinRegress. Every TVec
 * overload of an Eval exposes B as a float array with MtxVec.Enlist, delegates to the array
 * overload, and returns the array with DismissIt in a finally block, so that release happens even
 * when evaluation throws.
 */
using System;using System.IO;using System.Text;using System.Collections;using System.Reflection;using System.Runtime.InteropServices;using System.Runtime.CompilerServices;using System.Collections.Specialized;using Borland.Delphi;using Borland.Delphi.Units;using Zalveria;using Zalveria.Math;using Zalveria.Math.Single;using Zalveria.Math.Single.Units;namespace Zalveria.Stats.Single.Units {
    public sealed class RegModels {
        /// <summary>
        /// Runs the class constructors of the listed units before this class is used, then calls
        /// InitializeRegModels.
        /// </summary>
        static RegModels() {
            RuntimeHelpers.RunClassConstructor(typeof(RegModels).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.Math387).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Regress).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.AbstractMtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Math.Single.Units.MtxVecBase).TypeHandle);
            InitializeRegModels();
        }
        /// <summary>
        /// Model y = B[0]·X^B[1].
        /// </summary>
        public static float PowerEval(float[] B, float X) {
            float Result = default;
            Result = ((float)(B[0] * Math387.Power(X, B[1])));
            return Result;
        }
        /// <summary>
        /// YHat receives a copy of X and is transformed in place, so X itself is left unchanged.
        /// </summary>
        public static void PowerEval(float[] B, TVec X, TVec YHat) {
            YHat.Copy(X);
            YHat.Power(B[1]);
            YHat.Mul(B[0]);
        }
        public static void PowerEval(TVec B, TVec X, TVec YHat) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                PowerEval(pB, X, YHat);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// Gradient with respect to the two power parameters; Y/Pars[0] equals X^b1 and Y·ln X
        /// equals the b1 derivative when Y holds the model value at X.
        /// </summary>
        public static void PowerDeriv(TRegressFun RegressFun, float X, float Y, float[] Pars, TVec Grad) {
            Grad.Size(2);
            Grad.Values[0] = ((float)(Y / Pars[0]));
            Grad.Values[1] = ((float)(Y * Borland.Delphi.Units.System.Ln(X)));
        }
        /// <summary>
        /// Fits y = b0·x^b1 as the straight line ln y = ln b0 + b1·ln x. For example, points (1,2)
        /// and (2,8) give logs (0, 0.693) and (0.693, 2.079), so the slope is 2 and the intercept
        /// is 0.693, which becomes B = [2, 2].
        /// </summary>
        public static void PowerFit(TVec B, TVec X, TVec Y, TVec Weights = default) {
            if (X.Length != Y.Length) {
                throw new Exception("X.Lenght <> Y.Length");
            }
            int I = 0;
            int iz = 0;
            TVec vX = null;
            TVec vY = null;
            TVec vW = null;
            TVec TX = null;
            TVec TY = null;
            MtxVec.CreateIt(out vX, out vY, out vW);
            MtxVec.CreateIt(out TX, out TY);
            vX.Size(X);
            vY.Size(X);
            vW.Size(X);
            try {
                iz = 0;
                // The logs are taken over all points, but only entries that pass the positivity
                // test below are read.
                TX.Ln(X);
                TY.Ln(Y);
                var ForEndI1 = X.Length - 1;
                for (I = 0; I <= ForEndI1; I++) {
                    // Logs exist only for positive values, so points where X or Y is zero or
                    // negative are dropped; iz counts the kept points and packs them to the front.
                    if ((X.Values[I] > 0.0f) & (Y.Values[I] > 0.0f)) {
                        vX.Values[iz] = TX.Values[I];
                        vY.Values[iz] = TY.Values[I];
                        // The weight y² offsets the log transform, since a change in ln y is about
                        // Δy/y; it is multiplied by any caller weight, and it is passed to the
                        // regression only when Weights is given.
                        vW.Values[iz] = (float)(Y.Values[I] * Y.Values[I]);
                        if (Weights != null) {
                            vW.Values[iz] = (float)(vW.Values[iz] * Weights.Values[I]);
                        }
                        iz++;
                    }
                }
                // The work vectors were sized to all of X and are trimmed to the kept count.
                vX.Resize(iz);
                vY.Resize(iz);
                vW.Resize(iz);
                // With no usable points, B is left untouched.
                if (iz > 0) {
                    if (Weights != null) {
                        Regress.LinRegress(vX, vY, B, true, vW, default, default);
                    } else {
                        Regress.LinRegress(vX, vY, B, true, null, default, default);
                    }
                    // Turns the fitted intercept ln b0 in B[0] back into b0; B[1] is already the
                    // exponent.
                    B.Exp(0, 1);
                }
            } finally {
                MtxVec.FreeIt(ref TX, ref TY);
                MtxVec.FreeIt(ref vX, ref vY, ref vW);
            }
        }
        public static float LineEval(float[] B, float X) {
            float Result = default;
            Result = ((float)(B[0] + B[1] * X));
            return Result;
        }
        public static void LineEval(float[] B, TVec X, TVec YHat) {
            YHat.Copy(X);
            YHat.Mul(B[1]);
            YHat.Add(B[0]);
        }
        public static void LineEval(TVec B, TVec X, TVec YHat) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                LineEval(pB, X, YHat);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// The line is linear in its parameters, so the gradient is [1, X] whatever Y is.
        /// </summary>
        public static void LineDeriv(TRegressFun RegressFun, float X, float Y, float[] Pars, TVec Grad) {
            Grad.Size(2);
            Grad.Values[0] = 1.0f;
            Grad.Values[1] = X;
        }
        /// <summary>
        /// Plain weighted or unweighted regression with an intercept; B comes out as [intercept,
        /// slope].
        /// </summary>
        public static void LineFit(TVec B, TVec X, TVec Y, TVec Weights = default) {
            Regress.LinRegress(X, Y, B, true, Weights, default, default);
        }
        public static float ExpEval(float[] B, float X) {
            float Result = default;
            Result = ((float)(B[0] * Borland.Delphi.Units.System.Exp(B[1] * X)));
            return Result;
        }
        /// <summary>
        /// YHat is first filled with X·B[1], so X is not modified.
        /// </summary>
        public static void ExpEval(float[] B, TVec X, TVec YHat) {
            YHat.Mul(X, B[1]);
            YHat.Exp();
            YHat.Mul(B[0]);
        }
        public static void ExpEval(TVec B, TVec X, TVec YHat) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                ExpEval(pB, X, YHat);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// Y/Pars[0] equals exp(b1·X), and Y·X is the b1 derivative, when Y holds the model value.
        /// </summary>
        public static void ExpDeriv(TRegressFun RegressFun, float X, float Y, float[] Pars, TVec Grad) {
            Grad.Size(2);
            Grad.Values[0] = ((float)(Y / Pars[0]));
            Grad.Values[1] = ((float)(Y * X));
        }
        /// <summary>
        /// Fits y = b0·exp(b1·x) as ln y = ln b0 + b1·x. For example, (0, 2) and (2, 2e) give logs
        /// 0.693 and 1.693, so the slope is 0.5 and the result is B = [2, 0.5].
        /// </summary>
        public static void ExpFit(TVec B, TVec X, TVec Y, TVec Weights = default) {
            TVec vX = null;
            TVec vY = null;
            TVec vW = null;
            TVec vIdx = null;
            if (X.Length != Y.Length) {
                Math387.ERaise("X.Length <> Y.Length");
            }
            MtxVec.CreateIt(out vX, out vY, out vW, out vIdx);
            try {
                // Keeps only Y > 0 (needed for ln) and records their indices in vIdx, so that X
                // and Weights can be gathered at the same positions.
                vY.FindAndGather(Y, ">", 0.0f, vIdx);
                vW.Sqr(vY);
                vX.GatherByIndex(X, vIdx);
                // With Weights, vW becomes w·y² for each kept point; without it, no weights reach
                // the regression.
                if (Weights != null) {
                    vW.GatherByIndex(Weights, vIdx);
                    vW.Mul(vY);
                    vW.Mul(vY);
                }
                // The log is taken only after vY has been used for the weights, because those need
                // the untransformed y.
                vY.Ln();
                if (vY.Length > 0) {
                    if (Weights != null) {
                        Regress.LinRegress(vX, vY, B, true, vW, default, default);
                    } else {
                        Regress.LinRegress(vX, vY, B, true, null, default, default);
                    }
                    // B[0] holds ln b0 after the regression and is turned back into b0 here.
                    B.Exp(0, 1);
                }
            } finally {
                MtxVec.FreeIt(ref vX, ref vY, ref vW, ref vIdx);
            }
        }
        /// <summary>
        /// X must be aligned index for index with B. With Constant, element 0 is the intercept and
        /// X.Values[0] is ignored; without it, B[0] multiplies X.Values[0] like the other terms.
        /// </summary>
        public static float MulLinEval(float[] B, TVec X, bool Constant = false) {
            int I = 0;
            float Result = 0;
            if (Constant) {
                Result = B[0];
            } else {
                Result = B[0] * X.Values[0];
            }
            // Terms from index 1 onward add B[I]·X[I]. For example, B = [1,2,3] and X = [9,4,5]
            // give 1+8+15 = 24 with Constant and 9+8+15 = 32 without it.
            var ForEndI1 = (B != null ? B.Length : 0) - 1;
            for (I = 1; I <= ForEndI1; I++) {
                Result = (float)(Result + B[I] * X.Values[I]);
            }
            return Result;
        }
        /// <summary>
        /// Computes YHat = X·B over all rows at once. With Constant, B needs one more element than
        /// X has columns, and B[0] is the intercept.
        /// </summary>
        public static void MulLinEval(float[] B, TMtx X, TVec YHat, bool Constant = false) {
            TVec vB = null;
            try {
                vB = new TVec();
                vB.SetIt(false, B);
                if (Constant) {
                    TMtx mX = null;
                    try {
                        mX = new TMtx();
                        mX.Size(X.Rows, X.Cols + 1);
                        // Every cell is first set to one; X is then copied in starting at column
                        // 1, so column 0 keeps the ones that carry the intercept.
                        mX.SetVal(1.0f);
                        mX.Copy(X, 0, 0, 0, 1, X.Rows, X.Cols);
                        YHat.TensorProd(mX, vB, TMtxType.mtGeneral, TMtxOperation.opNone);
                    } finally {
                        mX.Destroy();
                    }
                } else {
                    YHat.TensorProd(X, vB, TMtxType.mtGeneral, TMtxOperation.opNone);
                }
            } finally {
                vB.Destroy();
            }
        }
        /// <summary>
        /// Solves with the LQR method; the Weights overload is used only when weights are supplied.
        /// </summary>
        public static void MulLinFit(TVec B, TMtx X, TVec Y, bool Constant = false, TVec Weights = default) {
            if (Weights != null) {
                Regress.MulLinRegress(Y, X, B, Weights, Constant, default, default, TRegSolveMethod.regSolveLQR);
            } else {
                Regress.MulLinRegress(Y, X, B, Constant, default, default, TRegSolveMethod.regSolveLQR);
            }
        }
        /// <summary>
        /// Rational function with numerator B[0..DegNom] and denominator 1 + B[DegNom+1]·X +
        /// B[DegNom+2]·X² + …. For example, B = [1,2,3] with DegNom = 1 gives (1+2x)/(1+3x), which
        /// is 5/7 at x = 2. Constant is not read.
        /// </summary>
        public static float FracEval(float[] B, float X, int DegNom, bool Constant = false) {
            int I = 0;
            float Num = 0;
            float Den = 0;
            // Numerator by Horner's rule, from the highest coefficient down.
            Num = B[DegNom];
            for (I = DegNom - 1; I >= 0; I--) {
                Num = (float)(Num * X + B[I]);
            }
            Den = ((float)0.0f);
            // Each step multiplies by X after adding, so the denominator sum has no constant term;
            // the constant 1 is added at the division.
            for (I = B.Length - 1; I >= DegNom + 1; I--) {
                Den = (float)((Den + B[I]) * X);
            }
            float Result = default;
            Result = ((float)(Num / (1 + Den)));
            return Result;
        }
        public static void FracEval(float[] B, TVec X, TVec YHat, int DegNom, bool Constant = false) {
            YHat.Size(X);
            int ix = 0;
            var ForEndI = X.Length - 1;
            for (ix = 0; ix <= ForEndI; ix++) {
                YHat.Values[ix] = FracEval(B, X.Values[ix], DegNom, Constant);
            }
        }
        public static void FracEval(TVec B, TVec X, TVec YHat, int DegNom, bool Constant = false) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                FracEval(pB, X, YHat, DegNom, Constant);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// Linearises y·(1 + Σ d_j·x^j) = Σ n_i·x^i into y = Σ n_i·x^i − Σ d_j·y·x^j and solves it
        /// as one multiple linear regression. Each row holds powers x^1…x^DegNom, then
        /// −y·x^1…−y·x^DegDenom. For example, x = 2 and y = 3 with DegNom = 2 and DegDenom = 1 give
        /// the row [2, 4, −6].
        /// </summary>
        public static void FracFit(TVec B, TVec X, TVec Y, int DegNom, int DegDenom, bool Constant = false, TVec Weights = default) {
            int I = 0;
            TMtx mX = null;
            int J = 0;
            int DegFit = DegNom + DegDenom;
            if (X.Length != Y.Length) {
                Math387.ERaise("FracFit: X.Lenght <> Y.Length");
            }
            try {
                mX = new TMtx();
                mX.Size(X.Length, DegFit, false, false);
                mX.SetCol((TDenseMtxVec)X, 0);
                var ForEndI2 = mX.Rows - 1;
                for (I = 0; I <= ForEndI2; I++) {
                    var ForEndJ3 = DegNom - 1;
                    // Each numerator column is the previous one times x, so column J holds
                    // x^(J+1).
                    for (J = 1; J <= ForEndJ3; J++) {
                        mX.Values[I, J] = (float)(mX.Values[I, J - 1] * X.Values[I]);
                    }
                    if (DegDenom > 0) {
                        // The first denominator column is −x·y, and the ones after it multiply by
                        // x again, matching the denominator layout FracEval reads.
                        mX.Values[I, DegNom] = (float)(-(((float)X.Values[I])) * Y.Values[I]);
                        var ForEndJ4 = DegFit - 1;
                        for (J = DegNom + 1; J <= ForEndJ4; J++) {
                            mX.Values[I, J] = (float)(mX.Values[I, J - 1] * X.Values[I]);
                        }
                    }
                }
                if (Weights != null) {
                    Regress.MulLinRegress(Y, mX, B, Weights, Constant, default, default, TRegSolveMethod.regSolveLQR);
                } else {
                    Regress.MulLinRegress(Y, mX, B, Constant, default, default, TRegSolveMethod.regSolveLQR);
                }
                if (!Constant) {
                    // Without a constant, the coefficients move up one place and B[0] = 0 stands
                    // for the constant, so that the shared evaluation layout stays consistent.
                    B.Resize(B.Length + 1, false);
                    B.Shift(1);
                    B.Values[0] = 0.0f;
                }
            } catch (Exception E) {
                Math387.ERaise("FracFit : " + E.Message);
            } finally {
                mX.Destroy();
            }
        }
        /// <summary>
        /// B[0] and B[1] are the levels the curve runs between, B[2] sets the steepness and B[3]
        /// the shift; without Constant, the lower level is 0.
        /// </summary>
        public static float LogisticEval(float[] B, float X, bool Constant) {
            float Result = default;
            if (Constant) {
                Result = ((float)(B[0] + (B[1] - B[0]) / (1.0 + Borland.Delphi.Units.System.Exp(-(double)(((double)B[2]))*X + B[3]))));
            } else {
                Result = ((float)(B[1] / (1.0 + Borland.Delphi.Units.System.Exp(-(double)(((double)B[2]))*X + B[3]))));
            }
            return Result;
        }
        /// <summary>
        /// Den holds 1/(1 + exp(−B[2]·x + B[3])) for each x, a temporary that is freed in finally.
        /// </summary>
        public static void LogisticEval(float[] B, TVec X, TVec YHat, bool Constant) {
            TVec Den = null;
            MtxVec.CreateIt(out Den);
            try {
                Den.Copy(X);
                Den.Mul((float)(-(((float)B[2]))));
                Den.Add(B[3]);
                Den.Exp();
                Den.Add(1.0f);
                Den.Inv();
                if (Constant) {
                    YHat.Size(X);
                    YHat.SetVal(B[0]);
                    YHat.AddScaled(Den, (float)(B[1] - B[0]));
                } else {
                    YHat.Copy(Den);
                    YHat.Mul(B[1]);
                }
            } finally {
                MtxVec.FreeIt(ref Den);
            }
        }
        public static void LogisticEval(TVec B, TVec X, TVec YHat, bool Constant) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                LogisticEval(pB, X, YHat, Constant);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// A non-iterative estimate. The first and last Y give the two levels, and the remaining
        /// points are linearised as ln(c/(y − B[0]) − 1) = B[3] − B[2]·x with c = B[1] − B[0]. For
        /// example, with levels 0 and 10, y = 5 gives ln(10/5 − 1) = 0, which marks the midpoint x
        /// = B[3]/B[2].
        /// </summary>
        public static void LogisticFit(TVec B, TVec X, TVec Y, bool Constant = false, TVec Weights = default) {
            int n = 0;
            float c = 0;
            TVec vY1 = null;
            TVec vY1Lin = null;
            TVec vW = null;
            if (X.Length != Y.Length) {
                Math387.ERaise("LogisticFit: X.Lenght <> Y.Length");
            }
            try {
                MtxVec.CreateIt(out vY1, out vY1Lin, out vW);
                n = X.Length;
                B.Size(4);
                if (Constant) {
                    B.Values[0] = (float)Y.Values[0];
                } else {
                    B.Values[0] = 0.0f;
                }
                B.Values[1] = (float)Y.Values[n - 1];
                c = (float)(B.Values[1] - B.Values[0]);
                // Only interior points are fitted: at the first point y − B[0] is 0, and at the
                // last point c/(y − B[0]) − 1 is 0, so either one would make the log infinite.
                X.SetSubIndex(1, n - 2);
                Y.SetSubIndex(1, n - 2);
                Weights?.SetSubIndex(1, n - 2);
                vY1.Copy(Y);
                vY1.Add((float)(-(((float)B[0]))));
                // vW = ((y − B[1])·(y − B[0])/c)², the inverse squared slope of the transform, so
                // errors on the log scale count about as much as on the y scale. It is used only
                // when Weights is given.
                vW.Copy(Y);
                vW.Add((float)(-(((float)B[1]))));
                vW.Mul((float)(1.0 / c));
                vW.Mul(vY1);
                vW.Sqr();
                // Takes 1/(y − B[0]), scales it by c, subtracts 1 and takes the log, in that
                // order.
                vY1.Inv();
                vY1.Mul(c);
                vY1.Add(-1.0f);
                vY1.Ln();
                if (Weights != null) {
                    vW.Mul(Weights);
                    LineFit(vY1Lin, X, vY1, vW);
                } else {
                    LineFit(vY1Lin, X, vY1);
                }
                // The line's slope is −B[2] and its intercept is B[3].
                B.Values[2] = (float)(-(((float)vY1Lin.Values[1])));
                B.Values[3] = (float)vY1Lin.Values[0];
            } catch (Exception E) {
                Math387.ERaise("LogisticFit : " + E.Message);
            } finally {
                // Restores the full ranges on every path, including errors, so the caller's
                // vectors are not left narrowed to the interior points.
                X.SetSubRange();
                Y.SetSubRange();
                Weights?.SetSubRange();
                MtxVec.FreeIt(ref vY1, ref vY1Lin, ref vW);
            }
        }
        public static float LnEval(float[] B, float X) {
            float Result = default;
            Result = ((float)(B[0] + B[1] * Borland.Delphi.Units.System.Ln(X)));
            return Result;
        }
        /// <summary>
        /// YHat takes ln X in one step, so X is not modified.
        /// </summary>
        public static void LnEval(float[] B, TVec X, TVec YHat) {
            YHat.Ln(X);
            YHat.Mul(B[1]);
            YHat.Add(B[0]);
        }
        public static void LnEval(TVec B, TVec X, TVec YHat) {
            float[] pB = null;
            MtxVec.Enlist(B, ref pB);
            try {
                LnEval(pB, X, YHat);
            } finally {
                MtxVec.DismissIt(B, ref pB);
            }
        }
        /// <summary>
        /// y = b0 + b1·ln x is already linear in b0 and b1, so B needs no back-transform; only
        /// points with X &gt; 0 are used.
        /// </summary>
        public static void LnFit(TVec B, TVec X, TVec Y, TVec Weights = default) {
            TVec lnX = null;
            TVec vY = null;
            TVec vW = null;
            TVec vIdx = null;
            if (X.Length != Y.Length) {
                Math387.ERaise("X.Lenght <> Y.Length");
            }
            MtxVec.CreateIt(out lnX, out vY, out vW, out vIdx);
            try {
                lnX.FindAndGather(X, ">", 0.0f, vIdx);
                lnX.Ln();
                vY.GatherByIndex(Y, vIdx);
                // When Weights is given, vW is overwritten with the gathered caller weights alone;
                // without it, the regression gets no weights.
                vW.Sqr(vY);
                if (Weights != null) {
                    vW.GatherByIndex(Weights, vIdx);
                    // With no positive X, B is left untouched.
                    if (lnX.Length > 0) {
                        Regress.LinRegress(lnX, vY, B, true, vW, default, default);
                    }
                } else {
                    if (lnX.Length > 0) {
                        Regress.LinRegress(lnX, vY, B, true, null, default, default);
                    }
                }
            } finally {
                MtxVec.FreeIt(ref lnX, ref vY, ref vW, ref vIdx);
            }
        }
        /// <summary>
        /// Has an empty body; the static constructor calls it last.
        /// </summary>
        public static void InitializeRegModels() {
        }
    }
}
