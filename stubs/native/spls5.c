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
