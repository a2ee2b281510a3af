/* Stand-in for the native library MtxVec.lapack5s.dll: only the entry point that the project's
   code calls, doing the real work. */

#include <math.h>
#include <stdlib.h>

/* The Remez exchange of the Parks-McClellan equiripple FIR design (McClellan, Parks and Rabiner,
   "A computer program for designing optimum FIR linear phase digital filters", 1973), on a dense
   grid the caller has set up. Arrays are 1-based in the algorithm below; every pointer comes with
   the element offset of its first element.
   In:  GRID, DES, WT (NGRID points: frequency in cycles per sample, desired value, weight),
        IEXT (NFCNS+1 initial extremal grid positions, 1-based, held as doubles), NFCNS.
   Out: ALPHA (the NFCNS cosine coefficients of the best approximation), IEXT (the final
        extremals), AD, X, Y (the last interpolation data), DEV (signed deviation),
        ERR (|DEV|, the largest weighted error), IterCount (iterations used; ITRMAX + 1 when the
        exchange did not converge). A, P, Q are work arrays (NFCNS+2 elements). */

#define ITRMAX 50 /* the callers' OptimalFir.MaxIterations */

static const double PI2 = 6.28318530717958647692;
static double *ad, *x, *y, *grid, *des, *wt;

static double gee(int k, int n)
{
    double p = 0, d = 0, xf = cos(PI2 * grid[k]);
    for (int j = 1; j <= n; j++) {
        double c = xf - x[j];
        if (c == 0) return y[j];
        c = ad[j] / c;
        d += c;
        p += c * y[j];
    }
    return p / d;
}

static double dfun(int k, int n, int m)
{
    double d = 1, q = x[k];
    for (int l = 1; l <= m; l++)
        for (int j = l; j <= n; j += m)
            if (j != k) d = 2 * d * (q - x[j]);
    return 1 / d;
}

void REMEZ_Idx(double *AD, int ADIndex, double *DEV, double *X, int XIndex, double *Y, int YIndex,
               double *GRID, int GRIDIndex, double *DES, int DESIndex, double *WT, int WTIndex,
               double *ALPHA, int ALPHAIndex, double *IEXT, int IEXTIndex, int *NFCNS, int *NGRID,
               double *A, int AIndex, double *P, int PIndex, double *Q, int QIndex, double *ERR, int *IterCount)
{
    int nfcns = *NFCNS, ngrid = *NGRID;
    double *alpha = ALPHA + ALPHAIndex - 1, *a = A + AIndex - 1, *p = P + PIndex - 1, *q = Q + QIndex - 1;
    ad = AD + ADIndex - 1; x = X + XIndex - 1; y = Y + YIndex - 1;
    grid = GRID + GRIDIndex - 1; des = DES + DESIndex - 1; wt = WT + WTIndex - 1;
    int *iext = malloc(sizeof(int) * (nfcns + 3));
    if (!iext) { *IterCount = ITRMAX + 1; return; }
    for (int j = 1; j <= nfcns + 1; j++) iext[j] = (int)IEXT[IEXTIndex + j - 1];

    int nz = nfcns + 1, nzz = nfcns + 2, niter = 0;
    int j, k, l, jchnge = 0, k1, knz, klow, nu, nut, nut1 = 0, kup, luck = 0, jet;
    double dnum, dden, dtemp, dev = 0, devl = -1, comp = 0, y1 = 0, ynz = 0, err;

L100:
    iext[nzz] = ngrid + 1;
    niter++;
    if (niter > ITRMAX) goto L400;
    for (j = 1; j <= nz; j++) x[j] = cos(PI2 * grid[iext[j]]);
    jet = (nfcns - 1) / 15 + 1;
    for (j = 1; j <= nz; j++) ad[j] = dfun(j, nz, jet);
    dnum = 0; dden = 0; k = 1;
    for (j = 1; j <= nz; j++) {
        l = iext[j];
        dnum += ad[j] * des[l];
        dden += k * ad[j] / wt[l];
        k = -k;
    }
    dev = dnum / dden;
    nu = 1;
    if (dev > 0) nu = -1;
    dev = -nu * dev;
    k = nu;
    for (j = 1; j <= nz; j++) {
        l = iext[j];
        y[j] = des[l] + k * dev / wt[l];
        k = -k;
    }
    if (dev < devl) { niter = ITRMAX + 1; goto L400; } /* rounding errors stop the exchange */
    devl = dev;
    jchnge = 0;
    k1 = iext[1];
    knz = iext[nz];
    klow = 0;
    nut = -nu;
    j = 1;
    /* search for the extremal frequencies of the best approximation */
L200:
    if (j == nzz) ynz = comp;
    if (j >= nzz) goto L300;
    kup = iext[j + 1];
    l = iext[j] + 1;
    nut = -nut;
    if (j == 2) y1 = comp;
    comp = dev;
    if (l >= kup) goto L220;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L220;
    comp = nut * err;
L210:
    l++;
    if (l >= kup) goto L215;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L215;
    comp = nut * err;
    goto L210;
L215:
    iext[j] = l - 1;
    j++;
    klow = l - 1;
    jchnge++;
    goto L200;
L220:
    l--;
L225:
    l--;
    if (l <= klow) goto L250;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp > 0) goto L230;
    if (jchnge <= 0) goto L225;
    goto L260;
L230:
    comp = nut * err;
L235:
    l--;
    if (l <= klow) goto L240;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L240;
    comp = nut * err;
    goto L235;
L240:
    klow = iext[j];
    iext[j] = l + 1;
    j++;
    jchnge++;
    goto L200;
L250:
    l = iext[j] + 1;
    if (jchnge > 0) goto L215;
L255:
    l++;
    if (l >= kup) goto L260;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L255;
    comp = nut * err;
    goto L210;
L260:
    klow = iext[j];
    j++;
    goto L200;
L300:
    if (j > nzz) goto L320;
    if (k1 > iext[1]) k1 = iext[1];
    if (knz < iext[nz]) knz = iext[nz];
    nut1 = nut;
    nut = -nu;
    l = 0;
    kup = k1;
    comp = ynz * 1.00001;
    luck = 1;
L310:
    l++;
    if (l >= kup) goto L315;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L310;
    comp = nut * err;
    j = nzz;
    goto L210;
L315:
    luck = 6;
    goto L325;
L320:
    if (luck > 9) goto L350;
    if (comp > y1) y1 = comp;
    k1 = iext[nzz];
L325:
    l = ngrid + 1;
    klow = knz;
    nut = -nut1;
    comp = y1 * 1.00001;
L330:
    l--;
    if (l <= klow) goto L340;
    err = (gee(l, nz) - des[l]) * wt[l];
    if (nut * err - comp <= 0) goto L330;
    j = nzz;
    comp = nut * err;
    luck += 10;
    goto L235;
L340:
    if (luck == 6) goto L370;
    for (j = 1; j <= nfcns; j++) iext[nzz - j] = iext[nz - j];
    iext[1] = k1;
    goto L100;
L350:
    {
        int kn = iext[nzz];
        for (j = 1; j <= nfcns; j++) iext[j] = iext[j + 1];
        iext[nz] = kn;
    }
    goto L100;
L370:
    if (jchnge > 0) goto L100;

L400:
    /* the coefficients of the best approximation by the inverse discrete Fourier transform */
    {
        int nm1 = nfcns - 1, kkk = 0;
        double fsh = 1e-6, gtemp = grid[1], cn = 2 * nfcns - 1, delf = 1 / cn, aa = 0, bb = 0;
        x[nzz] = -2;
        l = 1;
        if ((grid[1] < 1e-7 && grid[ngrid] > 0.5 - 1e-7) || nfcns <= 3) kkk = 1;
        if (kkk != 1) {
            dtemp = cos(PI2 * grid[1]);
            dnum = cos(PI2 * grid[ngrid]);
            aa = 2 / (dtemp - dnum);
            bb = -(dtemp + dnum) / (dtemp - dnum);
        }
        for (j = 1; j <= nfcns; j++) {
            double ft = (j - 1) * delf, xt = cos(PI2 * ft), xe;
            if (kkk != 1) {
                xt = (xt - bb) / aa;
                ft = atan2(sqrt(1 - xt * xt), xt) / PI2;
            }
            for (;;) {
                xe = x[l];
                if (xt > xe) {
                    if (xt - xe < fsh) a[j] = y[l];
                    else { grid[1] = ft; a[j] = gee(1, nz); }
                    break;
                }
                if (xe - xt < fsh) { a[j] = y[l]; break; }
                l++;
            }
            if (l > 1) l--;
        }
        grid[1] = gtemp;
        dden = PI2 / cn;
        for (j = 1; j <= nfcns; j++) {
            dtemp = 0;
            dnum = (j - 1) * dden;
            for (k = 1; k <= nm1; k++) dtemp += a[k + 1] * cos(dnum * k);
            alpha[j] = 2 * dtemp + a[1];
        }
        for (j = 2; j <= nfcns; j++) alpha[j] = 2 * alpha[j] / cn;
        alpha[1] = alpha[1] / cn;
        if (kkk != 1) {
            p[1] = 2 * alpha[nfcns] * bb + alpha[nm1];
            p[2] = 2 * aa * alpha[nfcns];
            q[1] = alpha[nfcns - 2] - alpha[nfcns];
            for (j = 2; j <= nm1; j++) {
                if (j >= nm1) { aa = 0.5 * aa; bb = 0.5 * bb; }
                p[j + 1] = 0;
                for (k = 1; k <= j; k++) { a[k] = p[k]; p[k] = 2 * bb * a[k]; }
                p[2] += a[1] * 2 * aa;
                for (k = 1; k <= j - 1; k++) p[k] += q[k] + aa * a[k + 1];
                for (k = 3; k <= j + 1; k++) p[k] += aa * a[k - 1];
                if (j == nm1) break;
                for (k = 1; k <= j; k++) q[k] = -a[k];
                q[1] += alpha[nfcns - 1 - j];
            }
            for (j = 1; j <= nfcns; j++) alpha[j] = p[j];
        }
        if (nfcns <= 3) { alpha[nfcns + 1] = 0; alpha[nfcns + 2] = 0; }
    }
    for (j = 1; j <= nfcns + 1; j++) IEXT[IEXTIndex + j - 1] = iext[j];
    free(iext);
    *DEV = dev;
    *ERR = fabs(dev);
    *IterCount = niter;
}
