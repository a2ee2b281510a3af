/* Stand-in for the native signal-processing library MtxVec.Spls5.dll: only the entry points that
   the project's code calls, each doing the real work. */

/* Counts Src[SrcIndex..SrcIndex+len) into HistoLen bins of width 1/InvBinWidth starting at
   MinValue, adding to Hist[HistIndex..]. Values below the first bin or at and above the last edge
   are counted in the end bins. */
void HistogramCount_Idx(const float *Src, int SrcIndex, float InvBinWidth, float MinValue,
                        int *Hist, int HistIndex, int HistoLen, unsigned int len)
{
    const float *x = Src + SrcIndex;
    int *h = Hist + HistIndex;
    for (unsigned int i = 0; i < len; i++) {
        float pos = (x[i] - MinValue) * InvBinWidth;
        int idx;
        if (!(pos >= 0)) idx = 0;
        else if (pos >= HistoLen) idx = HistoLen - 1;
        else idx = (int)pos;
        h[idx]++;
    }
}

/* ---- Signal-processing entry points of the 010 signal components ----
   Arrays come with an element offset (the *Index argument). Complex (32fc) data are interleaved
   float pairs and lengths count complex elements. The status returned is 0 when all went well,
   else a negative code: -6 a length or size out of range, -8 a null pointer, -9 no memory. */

#include <complex.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define STS_OK 0
#define STS_SIZE -6
#define STS_NULL -8
#define STS_MEM -9

typedef double complex cx;
static const double PI = 3.14159265358979323846;

static cx ld(const float *p, int cplx, int i) { return cplx ? CMPLX(p[2 * i], p[2 * i + 1]) : CMPLX(p[i], 0); }
static void st(float *p, int cplx, int i, cx v)
{
    if (cplx) { p[2 * i] = (float)creal(v); p[2 * i + 1] = (float)cimag(v); }
    else p[i] = (float)creal(v);
}

/* -- complex copies -- */
int ippsConj_32fc_I_Idx(float *pSrcDst, int pSrcDstIndex, int len)
{
    if (!pSrcDst) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    float *p = pSrcDst + 2 * pSrcDstIndex;
    for (int i = 0; i < len; i++) p[2 * i + 1] = -p[2 * i + 1];
    return STS_OK;
}

int ippsCopy_32fc_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int len)
{
    if (!pSrc || !pDst) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    memmove(pDst + 2 * pDstIndex, pSrc + 2 * pSrcIndex, sizeof(float) * 2 * (size_t)len);
    return STS_OK;
}

/* pDst[n] = conj(pSrc[len-1-n]) */
int ippsConjFlip_32fc_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int len)
{
    if (!pSrc || !pDst) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    const float *s = pSrc + 2 * pSrcIndex;
    float *d = pDst + 2 * pDstIndex;
    for (int i = 0, j = len - 1; i <= j; i++, j--) {
        float re = s[2 * i], im = s[2 * i + 1];
        d[2 * i] = s[2 * j]; d[2 * i + 1] = -s[2 * j + 1];
        d[2 * j] = re; d[2 * j + 1] = -im;
    }
    return STS_OK;
}

/* -- windows: symmetric, over len points, multiplying the data in place -- */
enum { W_HAMMING, W_HANN, W_BARTLETT, W_BLACKMAN, W_BLACKMAN_OPT };

static int window(float *p, int index, int len, int cplx, int kind, double alpha)
{
    if (!p) return STS_NULL;
    if (len < 3) return STS_SIZE;
    p += (cplx ? 2 : 1) * index;
    double m = len - 1;
    if (kind == W_BLACKMAN_OPT) alpha = -0.5 / (1 + cos(2 * PI / m));
    for (int n = 0; n < len; n++) {
        double c = cos(2 * PI * n / m), w;
        switch (kind) {
        case W_HAMMING: w = 0.54 - 0.46 * c; break;
        case W_HANN: w = 0.5 - 0.5 * c; break;
        case W_BARTLETT: w = 1 - fabs(2 * n / m - 1); break;
        default: w = (alpha + 1) / 2 - 0.5 * c - alpha / 2 * cos(4 * PI * n / m); break;
        }
        if (cplx) { p[2 * n] *= (float)w; p[2 * n + 1] *= (float)w; }
        else p[n] *= (float)w;
    }
    return STS_OK;
}

int ippsWinHamming_32f_I_Idx(float *p, int i, int len) { return window(p, i, len, 0, W_HAMMING, 0); }
int ippsWinHamming_32fc_I_Idx(float *p, int i, int len) { return window(p, i, len, 1, W_HAMMING, 0); }
int ippsWinHann_32f_I_Idx(float *p, int i, int len) { return window(p, i, len, 0, W_HANN, 0); }
int ippsWinHann_32fc_I_Idx(float *p, int i, int len) { return window(p, i, len, 1, W_HANN, 0); }
int ippsWinBartlett_32f_I_Idx(float *p, int i, int len) { return window(p, i, len, 0, W_BARTLETT, 0); }
int ippsWinBartlett_32fc_I_Idx(float *p, int i, int len) { return window(p, i, len, 1, W_BARTLETT, 0); }
/* Blackman family: (alpha+1)/2 - cos(2 pi n/(len-1))/2 - alpha/2 cos(4 pi n/(len-1)); alpha = -0.16
   is the classic Blackman window. The optimal one takes alpha = -0.5/(1 + cos(2 pi/(len-1))). */
int ippsWinBlackman_32f_I_Idx(float *p, int i, int len, float alpha) { return window(p, i, len, 0, W_BLACKMAN, alpha); }
int ippsWinBlackman_32fc_I_Idx(float *p, int i, int len, float alpha) { return window(p, i, len, 1, W_BLACKMAN, alpha); }
int ippsWinBlackmanOpt_32f_I_Idx(float *p, int i, int len) { return window(p, i, len, 0, W_BLACKMAN_OPT, 0); }
int ippsWinBlackmanOpt_32fc_I_Idx(float *p, int i, int len) { return window(p, i, len, 1, W_BLACKMAN_OPT, 0); }

/* -- tone and triangle generators; *pPhase (radians, [0, 2 pi)) gives the phase of the first
   sample and receives the phase of the sample after the last one, so blocks join without a jump -- */
static double next_phase(double phase, double rFreq, int len)
{
    double p = fmod(phase + 2 * PI * rFreq * len, 2 * PI);
    return p < 0 ? p + 2 * PI : p;
}

/* magn * cos(2 pi rFreq n + phase); the complex tone is magn * exp(j (2 pi rFreq n + phase)). */
static int tone(float *pDst, int index, int len, float magn, float rFreq, float *pPhase, int cplx)
{
    if (!pDst || !pPhase) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    double ph = *pPhase;
    for (int n = 0; n < len; n++) {
        double a = ph + 2 * PI * rFreq * n;
        st(pDst + (cplx ? 2 : 1) * index, cplx, n, magn * (cplx ? cexp(I * a) : cos(a)));
    }
    *pPhase = (float)next_phase(ph, rFreq, len);
    return STS_OK;
}

int ippsTone_Direct_32f_Idx(float *pDst, int pDstIndex, int len, float magn, float rFreq, float *pPhase, int hint)
{ (void)hint; return tone(pDst, pDstIndex, len, magn, rFreq, pPhase, 0); }
int ippsTone_Direct_32fc_Idx(float *pDst, int pDstIndex, int len, float magn, float rFreq, float *pPhase, int hint)
{ (void)hint; return tone(pDst, pDstIndex, len, magn, rFreq, pPhase, 1); }

/* The triangle counterpart of the cosine, of period 2 pi: 1 at a = 0, falling straight to -1 at
   a = pi + asym and rising back to 1 at 2 pi. The complex triangle takes as imaginary part the
   same wave delayed by (pi + asym)/2, the point where the real part falls through zero. */
static double tri(double a, double asym)
{
    double h = PI + asym;
    a = fmod(a, 2 * PI);
    if (a < 0) a += 2 * PI;
    return a < h ? 1 - 2 * a / h : -1 + 2 * (a - h) / (2 * PI - h);
}

static int triangle(float *pDst, int index, int len, float magn, float rFreq, float asym, float *pPhase, int cplx)
{
    if (!pDst || !pPhase) return STS_NULL;
    if (len <= 0 || asym < -PI || asym >= PI) return STS_SIZE;
    double ph = *pPhase;
    for (int n = 0; n < len; n++) {
        double a = ph + 2 * PI * rFreq * n;
        cx v = tri(a, asym);
        if (cplx) v += I * tri(a - (PI + asym) / 2, asym);
        st(pDst + (cplx ? 2 : 1) * index, cplx, n, magn * v);
    }
    *pPhase = (float)next_phase(ph, rFreq, len);
    return STS_OK;
}

int ippsTriangle_Direct_32f_Idx(float *pDst, int pDstIndex, int len, float magn, float rFreq, float asym, float *pPhase)
{ return triangle(pDst, pDstIndex, len, magn, rFreq, asym, pPhase, 0); }
int ippsTriangle_Direct_32fc_Idx(float *pDst, int pDstIndex, int len, float magn, float rFreq, float asym, float *pPhase)
{ return triangle(pDst, pDstIndex, len, magn, rFreq, asym, pPhase, 1); }

/* -- Goertzel: the Goertzel filter's output one step past the last sample,
   sum x[n] exp(j 2 pi freq (len - n)) = exp(j 2 pi freq len) * DFT(x)(freq); the caller turns it
   into the DFT value by the rotation exp(-j 2 pi freq len). -- */
static cx goertz(const float *pSrc, int index, int len, double freq, int cplx)
{
    const float *x = pSrc + (cplx ? 2 : 1) * index;
    double w = 2 * PI * freq, c = 2 * cos(w);
    cx s1 = 0, s2 = 0;
    for (int n = 0; n < len; n++) {
        cx s0 = ld(x, cplx, n) + c * s1 - s2;
        s2 = s1; s1 = s0;
    }
    return cexp(I * w) * s1 - s2;
}

static int goertz1(const float *pSrc, int index, int len, float *pVal, float freq, int cplx)
{
    if (!pSrc || !pVal) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    st(pVal, 1, 0, goertz(pSrc, index, len, freq, cplx));
    return STS_OK;
}

/* Val: two complex results; freq: two relative frequencies. */
static int goertz2(const float *pSrc, int index, int len, float *Val, const float *freq, int cplx)
{
    if (!pSrc || !Val || !freq) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    for (int k = 0; k < 2; k++) st(Val, 1, k, goertz(pSrc, index, len, freq[k], cplx));
    return STS_OK;
}

int ippsGoertz_32f_Idx(const float *pSrc, int pSrcIndex, int len, float *pVal, float freq)
{ return goertz1(pSrc, pSrcIndex, len, pVal, freq, 0); }
int ippsGoertz_32fc_Idx(const float *pSrc, int pSrcIndex, int len, float *pVal, float freq)
{ return goertz1(pSrc, pSrcIndex, len, pVal, freq, 1); }
int ippsGoertzTwo_32f_Idx(const float *pSrc, int pSrcIndex, int len, float *Val, const float *freq)
{ return goertz2(pSrc, pSrcIndex, len, Val, freq, 0); }
int ippsGoertzTwo_32fc_Idx(const float *pSrc, int pSrcIndex, int len, float *Val, const float *freq)
{ return goertz2(pSrc, pSrcIndex, len, Val, freq, 1); }

/* -- FIR filters, single-rate and multirate, with their delay line kept in the state --
   y[n] = sum_k taps[k] x[n-k]. The multirate filter works on the input up-sampled by upFactor
   (sample n at position n*upFactor + upPhase, zeros between), filters it and keeps every
   downFactor-th output starting at downPhase; an iteration takes downFactor input samples and
   gives upFactor outputs. pDlyLine (or NULL for zeros) holds the tapsLen past samples of the
   up-sampled input, the oldest first. */
typedef struct {
    int cplx, len, up, upPhase, down, downPhase;
    int pos, md;    /* newest delay slot; position in the up-sampled stream modulo down */
    cx *taps, *dly; /* dly has 2*len slots, each sample stored twice so the window is contiguous */
} FirState;

static int fir_init(void **pState, const float *pTaps, int tapsIndex, int tapsLen, int up, int upPhase,
                    int down, int downPhase, const float *pDlyLine, int dlyIndex, int cplx)
{
    if (!pState || !pTaps) return STS_NULL;
    if (tapsLen <= 0 || up < 1 || down < 1 || upPhase < 0 || upPhase >= up || downPhase < 0 || downPhase >= down)
        return STS_SIZE;
    FirState *s = calloc(1, sizeof(FirState));
    if (!s) return STS_MEM;
    s->taps = malloc(sizeof(cx) * tapsLen);
    s->dly = calloc(2 * (size_t)tapsLen, sizeof(cx));
    if (!s->taps || !s->dly) { free(s->taps); free(s->dly); free(s); return STS_MEM; }
    s->cplx = cplx; s->len = tapsLen; s->up = up; s->upPhase = upPhase; s->down = down; s->downPhase = downPhase;
    pTaps += (cplx ? 2 : 1) * tapsIndex;
    for (int k = 0; k < tapsLen; k++) s->taps[k] = ld(pTaps, cplx, k);
    if (pDlyLine) {
        pDlyLine += (cplx ? 2 : 1) * dlyIndex;
        for (int k = 0; k < tapsLen; k++) s->dly[k] = s->dly[k + tapsLen] = ld(pDlyLine, cplx, tapsLen - 1 - k);
    }
    *pState = s;
    return STS_OK;
}

static void fir_push(FirState *s, cx x)
{
    s->pos = (s->pos == 0 ? s->len : s->pos) - 1;
    s->dly[s->pos] = s->dly[s->pos + s->len] = x;
}

static cx fir_out(const FirState *s)
{
    const cx *d = s->dly + s->pos;
    cx acc = 0;
    for (int k = 0; k < s->len; k++) acc += s->taps[k] * d[k];
    return acc;
}

static int fir_run(const float *pSrc, int srcIndex, float *pDst, int dstIndex, int numIters, FirState *s, int cplx)
{
    if (!pSrc || !pDst || !s) return STS_NULL;
    if (numIters <= 0) return STS_SIZE;
    if (s->cplx && !cplx) return STS_SIZE;
    const float *x = pSrc + (cplx ? 2 : 1) * srcIndex;
    float *y = pDst + (cplx ? 2 : 1) * dstIndex;
    int nin = numIters * s->down, nout = 0;
    for (int i = 0; i < nin; i++) {
        cx v = ld(x, cplx, i);
        for (int j = 0; j < s->up; j++) {
            fir_push(s, j == s->upPhase ? v : 0);
            if (s->md == s->downPhase) st(y, cplx, nout++, fir_out(s));
            s->md = (s->md + 1) % s->down;
        }
    }
    return STS_OK;
}

static int fir_one(const float *src, float *pDstVal, FirState *s, int cplx)
{
    if (!src || !pDstVal || !s) return STS_NULL;
    if (s->up != 1 || s->down != 1 || (s->cplx && !cplx)) return STS_SIZE;
    fir_push(s, ld(src, cplx, 0));
    st(pDstVal, cplx, 0, fir_out(s));
    return STS_OK;
}

static int fir_free(void *pState)
{
    FirState *s = pState;
    if (!s) return STS_NULL;
    free(s->taps); free(s->dly); free(s);
    return STS_OK;
}

int ippsFIRInitAlloc_32f_Idx(void **pState, const float *pTaps, int pTapsIndex, int tapsLen, const float *pDlyLine, int pDlyLineIndex)
{ return fir_init(pState, pTaps, pTapsIndex, tapsLen, 1, 0, 1, 0, pDlyLine, pDlyLineIndex, 0); }
int ippsFIRInitAlloc_32fc_Idx(void **pState, const float *pTaps, int pTapsIndex, int tapsLen, const float *pDlyLine, int pDlyLineIndex)
{ return fir_init(pState, pTaps, pTapsIndex, tapsLen, 1, 0, 1, 0, pDlyLine, pDlyLineIndex, 1); }
int ippsFIRMRInitAlloc_32f_Idx(void **pState, const float *pTaps, int pTapsIndex, int tapsLen, int upFactor, int upPhase,
                               int downFactor, int downPhase, const float *pDlyLine, int pDlyLineIndex)
{ return fir_init(pState, pTaps, pTapsIndex, tapsLen, upFactor, upPhase, downFactor, downPhase, pDlyLine, pDlyLineIndex, 0); }
int ippsFIRMRInitAlloc_32fc_Idx(void **pState, const float *pTaps, int pTapsIndex, int tapsLen, int upFactor, int upPhase,
                                int downFactor, int downPhase, const float *pDlyLine, int pDlyLineIndex)
{ return fir_init(pState, pTaps, pTapsIndex, tapsLen, upFactor, upPhase, downFactor, downPhase, pDlyLine, pDlyLineIndex, 1); }
int ippsFIR_32f_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int numIters, void *pState)
{ return fir_run(pSrc, pSrcIndex, pDst, pDstIndex, numIters, pState, 0); }
int ippsFIR_32fc_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int numIters, void *pState)
{ return fir_run(pSrc, pSrcIndex, pDst, pDstIndex, numIters, pState, 1); }
int ippsFIROne_32f(float src, float *pDstVal, void *pState) { return fir_one(&src, pDstVal, pState, 0); }
int ippsFIROne_32fc(const float *src, float *pDstVal, void *pState) { return fir_one(src, pDstVal, pState, 1); }
int ippsFIRFree_32f_Idx(void *pState) { return fir_free(pState); }
int ippsFIRFree_32fc_Idx(void *pState) { return fir_free(pState); }

/* -- IIR filters: one direct-form section of any order (taps b0..bN, a0..aN) or a cascade of
   biquads (b0 b1 b2 a0 a1 a2 each), run in transposed direct form II with the state kept;
   coefficients are divided by a0. pDlyLine (or NULL for zeros) gives the initial state, order
   values per section. -- */
typedef struct {
    int cplx, nsec, order; /* nsec sections of the same order */
    cx *b, *a, *z;         /* (order+1) b and a and order states per section */
} IirState;

static int iir_init(void **pState, const float *pTaps, int tapsIndex, int nsec, int order,
                    const float *pDlyLine, int dlyIndex, int cplx)
{
    if (!pState || !pTaps) return STS_NULL;
    if (nsec <= 0 || order < 0) return STS_SIZE;
    int n = order + 1;
    pTaps += (cplx ? 2 : 1) * tapsIndex;
    for (int s = 0; s < nsec; s++)
        if (ld(pTaps, cplx, s * 2 * n + n) == 0) return STS_SIZE;
    IirState *s = calloc(1, sizeof(IirState));
    if (!s) return STS_MEM;
    s->b = malloc(sizeof(cx) * nsec * n);
    s->a = malloc(sizeof(cx) * nsec * n);
    s->z = calloc((size_t)nsec * n, sizeof(cx));
    if (!s->b || !s->a || !s->z) { free(s->b); free(s->a); free(s->z); free(s); return STS_MEM; }
    s->cplx = cplx; s->nsec = nsec; s->order = order;
    for (int q = 0; q < nsec; q++) {
        cx a0 = ld(pTaps, cplx, q * 2 * n + n);
        for (int k = 0; k < n; k++) {
            s->b[q * n + k] = ld(pTaps, cplx, q * 2 * n + k) / a0;
            s->a[q * n + k] = ld(pTaps, cplx, q * 2 * n + n + k) / a0;
        }
    }
    if (pDlyLine) {
        pDlyLine += (cplx ? 2 : 1) * dlyIndex;
        for (int q = 0; q < nsec; q++)
            for (int k = 0; k < order; k++) s->z[q * n + k] = ld(pDlyLine, cplx, q * order + k);
    }
    *pState = s;
    return STS_OK;
}

static cx iir_step(IirState *s, cx x)
{
    int n = s->order + 1;
    for (int q = 0; q < s->nsec; q++) {
        const cx *b = s->b + q * n, *a = s->a + q * n;
        cx *z = s->z + q * n;
        cx y = b[0] * x + (s->order > 0 ? z[0] : 0);
        for (int k = 0; k < s->order; k++) z[k] = b[k + 1] * x - a[k + 1] * y + (k + 1 < s->order ? z[k + 1] : 0);
        x = y;
    }
    return x;
}

static int iir_run(const float *pSrc, int srcIndex, float *pDst, int dstIndex, int len, IirState *s, int cplx)
{
    if (!pSrc || !pDst || !s) return STS_NULL;
    if (len <= 0) return STS_SIZE;
    if (s->cplx && !cplx) return STS_SIZE;
    const float *x = pSrc + (cplx ? 2 : 1) * srcIndex;
    float *y = pDst + (cplx ? 2 : 1) * dstIndex;
    for (int i = 0; i < len; i++) st(y, cplx, i, iir_step(s, ld(x, cplx, i)));
    return STS_OK;
}

static int iir_free(void *pState)
{
    IirState *s = pState;
    if (!s) return STS_NULL;
    free(s->b); free(s->a); free(s->z); free(s);
    return STS_OK;
}

int ippsIIRInitAlloc_32f_Idx(void **pState, const float *pTaps, int pTapsIndex, int order, const float *pDlyLine, int pDlyLineIndex)
{ return iir_init(pState, pTaps, pTapsIndex, 1, order, pDlyLine, pDlyLineIndex, 0); }
int ippsIIRInitAlloc_32fc_Idx(void **pState, const float *pTaps, int pTapsIndex, int order, const float *pDlyLine, int pDlyLineIndex)
{ return iir_init(pState, pTaps, pTapsIndex, 1, order, pDlyLine, pDlyLineIndex, 1); }
int ippsIIRInitAlloc_BiQuad_32f_Idx(void **pState, const float *pTaps, int pTapsIndex, int numBq, const float *pDlyLine, int pDlyLineIndex)
{ return iir_init(pState, pTaps, pTapsIndex, numBq, 2, pDlyLine, pDlyLineIndex, 0); }
int ippsIIRInitAlloc_BiQuad_32fc_Idx(void **pState, const float *pTaps, int pTapsIndex, int numBq, const float *pDlyLine, int pDlyLineIndex)
{ return iir_init(pState, pTaps, pTapsIndex, numBq, 2, pDlyLine, pDlyLineIndex, 1); }
int ippsIIR_32f_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int len, void *pState)
{ return iir_run(pSrc, pSrcIndex, pDst, pDstIndex, len, pState, 0); }
int ippsIIR_32fc_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int len, void *pState)
{ return iir_run(pSrc, pSrcIndex, pDst, pDstIndex, len, pState, 1); }
int ippsIIROne_32f(float src, float *pDstVal, void *pState) { return iir_run(&src, 0, pDstVal, 0, 1, pState, 0); }
int ippsIIROne_32fc(const float *src, float *pDstVal, void *pState) { return iir_run(src, 0, pDstVal, 0, 1, pState, 1); }
int ippsIIRFree_32f_Idx(void *pState) { return iir_free(pState); }
int ippsIIRFree_32fc_Idx(void *pState) { return iir_free(pState); }

/* -- median filter: the median of the maskSize samples centred on each one, samples outside the
   vector taken as 0; an even mask is shortened by one. -- */
static int cmp_float(const void *a, const void *b)
{
    float x = *(const float *)a, y = *(const float *)b;
    return (x > y) - (x < y);
}

int ippsFilterMedian_32f_Idx(const float *pSrc, int pSrcIndex, float *pDst, int pDstIndex, int len, int maskSize)
{
    if (!pSrc || !pDst) return STS_NULL;
    if (len <= 0 || maskSize <= 0) return STS_SIZE;
    if (maskSize % 2 == 0) maskSize--;
    int h = maskSize / 2;
    float *x = malloc(sizeof(float) * ((size_t)len + 2 * h)), *w = malloc(sizeof(float) * maskSize);
    if (!x || !w) { free(x); free(w); return STS_MEM; }
    memset(x, 0, sizeof(float) * ((size_t)len + 2 * h));
    memcpy(x + h, pSrc + pSrcIndex, sizeof(float) * len);
    for (int i = 0; i < len; i++) {
        memcpy(w, x + i, sizeof(float) * maskSize);
        qsort(w, maskSize, sizeof(float), cmp_float);
        pDst[pDstIndex + i] = w[h];
    }
    free(x); free(w);
    return STS_OK;
}

int ippsFilterMedian_32f_I_Idx(float *pSrcDst, int pSrcDstIndex, int len, int maskSize)
{
    return ippsFilterMedian_32f_Idx(pSrcDst, pSrcDstIndex, pSrcDst, pSrcDstIndex, len, maskSize);
}
