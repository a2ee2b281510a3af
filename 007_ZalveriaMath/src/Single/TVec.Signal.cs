using System;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    // Vector members the signal-processing components (010) call: Fourier and cosine transforms,
    // polar and complex parts, spectra, views and parts of other vectors.
    //
    // FFT conventions (as numpy.fft): the forward transform is unscaled, X[k] = sum x[j] exp(-2 pi i j k / n);
    // the inverse is scaled by 1/n unless NoScale is set. The FFT of n real values is stored in CCS
    // form: the n/2 + 1 (floor) complex values of frequencies 0 .. n/2; with ConjugateExtend all n
    // values. FFTOddLength tells the transforms whether a CCS spectrum stands for an odd n.
    public partial class TVec
    {
        private bool subRangeDisabled;

        /// <summary>
        /// True when a CCS spectrum stands for an odd number of real values: IFFTToReal then gives
        /// 2 * (Length - 1) + 1 values instead of 2 * (Length - 1), and the in-place FFT of real data
        /// takes Length - 1 values instead of Length - 2.
        /// </summary>
        public bool FFTOddLength { get; set; }

        /// <summary>Storage of the FFT of real data; CCS is the one format.</summary>
        public TFFTStorageFormat FFTStorageFormat { get; set; }

        // ---- Fourier transforms ----

        /// <summary>The first n elements from Index of Src as double re and im parts.</summary>
        private static void Load(TMtxVec Src, int Index, int n, out double[] re, out double[] im)
        {
            re = new double[n];
            im = new double[n];
            for (int i = 0; i < n; i++)
            {
                TCplx c = Src.ComplexAt(Src.FOffset + Index + i);
                re[i] = c.Re;
                im[i] = c.Im;
            }
        }

        /// <summary>Makes this n complex values re[i] + i im[i], times Scale.</summary>
        private void StoreComplex(double[] re, double[] im, int n, double Scale)
        {
            SizeData(n, true);
            for (int i = 0; i < n; i++) FCData[FOffset + i] = new TCplx((float)(re[i] * Scale), (float)(im[i] * Scale));
        }

        /// <summary>Forward FFT of the first n real values of Src: CCS, or all n values when Extend.</summary>
        private void RealFFT(TMtxVec Src, int n, bool Extend)
        {
            if (n < 1) Math387.ERaise("FFT: no data to transform");
            double[] re, im;
            Load(Src, 0, n, out re, out im);
            Fft.Transform(re, im, false);
            StoreComplex(re, im, Extend ? n : n / 2 + 1, 1);
        }

        /// <summary>
        /// Forward FFT in place. Complex data keeps its length. Real data is the in-place real
        /// transform: the vector holds n real values plus the room their CCS spectrum needs, two
        /// more elements for an even n and one more for an odd n (FFTOddLength), and becomes the
        /// n / 2 + 1 complex values of the spectrum, or all n with ConjugateExtend.
        /// </summary>
        public TVec FFT(bool ConjugateExtend)
        {
            if (FComplex)
            {
                double[] re, im;
                Load(this, 0, FLength, out re, out im);
                Fft.Transform(re, im, false);
                StoreComplex(re, im, FLength, 1);
            }
            else RealFFT(this, FLength - (FFTOddLength ? 1 : 2), ConjugateExtend);
            return this;
        }

        public TVec FFT(TVec Src) { return FFT(Src, false); }

        /// <summary>
        /// Forward FFT of Src. A complex Src gives its full spectrum; a real Src of n values gives the
        /// CCS spectrum (n / 2 + 1 values, FFTOddLength set for an odd n), or all n with ConjugateExtend.
        /// </summary>
        public TVec FFT(TVec Src, bool ConjugateExtend)
        {
            if (Src.FComplex)
            {
                double[] re, im;
                Load(Src, 0, Src.FLength, out re, out im);
                Fft.Transform(re, im, false);
                StoreComplex(re, im, re.Length, 1);
            }
            else
            {
                int n = Src.FLength;
                RealFFT(Src, n, ConjugateExtend);
                FFTOddLength = (n & 1) != 0;
            }
            return this;
        }

        /// <summary>Inverse FFT of Src (complex result), scaled by 1/n unless NoScale.</summary>
        public TVec IFFT(TVec Src, bool NoScale)
        {
            int n = Src.FLength;
            double[] re, im;
            Load(Src, 0, n, out re, out im);
            Fft.Transform(re, im, true);
            StoreComplex(re, im, n, NoScale || n == 0 ? 1 : 1.0 / n);
            return this;
        }

        public TVec IFFTToReal(TVec Src) { return IFFTToReal(Src, false); }

        public TVec IFFTToReal(bool NoScale) { return IFFTToReal(this, NoScale); }

        /// <summary>
        /// Inverse FFT of the CCS spectrum Src to the n = 2 * (Src.Length - 1) real values (one more
        /// when Src.FFTOddLength), scaled by 1/n unless NoScale. The imaginary parts of the zero and
        /// (even n) the n/2 frequency do not enter the result. FFTOddLength is taken over from Src.
        /// </summary>
        public TVec IFFTToReal(TVec Src, bool NoScale)
        {
            if (!Src.FComplex) Math387.ERaise("IFFTToReal: the source must be a complex (CCS) spectrum");
            int m = Src.FLength;
            bool odd = Src.FFTOddLength;
            int n = 2 * (m - 1) + (odd ? 1 : 0);
            if (m < 1 || n < 1) Math387.ERaise("IFFTToReal: the spectrum is too short");
            double[] re = new double[n], im = new double[n];
            for (int k = 0; k < n; k++)
            {
                TCplx c = k < m ? Src.FCData[Src.FOffset + k] : Src.FCData[Src.FOffset + n - k];
                re[k] = c.Re;
                im[k] = k < m ? c.Im : -c.Im;
            }
            Fft.Transform(re, im, true);
            double s = NoScale ? 1 : 1.0 / n;
            SizeData(n, false);
            for (int i = 0; i < n; i++) FSData[FOffset + i] = (float)(re[i] * s);
            FFTOddLength = odd;
            return this;
        }

        /// <summary>Orthonormal DCT-II of the real values of Src.</summary>
        public TVec DCT(TVec Src)
        {
            return StoreReal(Fft.Dct(LoadReal(Src, "DCT")));
        }

        /// <summary>Orthonormal inverse DCT (DCT-III) of the real values of Src.</summary>
        public TVec IDCT(TVec Src)
        {
            return StoreReal(Fft.Idct(LoadReal(Src, "IDCT")));
        }

        private static double[] LoadReal(TVec Src, string name)
        {
            Src.CheckReal(name);
            double[] x = new double[Src.FLength];
            for (int i = 0; i < x.Length; i++) x[i] = Src.FSData[Src.FOffset + i];
            return x;
        }

        private TVec StoreReal(double[] x)
        {
            SizeData(x.Length, false);
            for (int i = 0; i < x.Length; i++) FSData[FOffset + i] = (float)x[i];
            return this;
        }

        /// <summary>
        /// Hilbert transform of the real values of Src: the imaginary part of the analytic signal,
        /// made by zeroing the negative frequencies of the spectrum (so sin for a whole number of
        /// periods of cos).
        /// </summary>
        public TVec Hilbert(TVec Src)
        {
            double[] x = LoadReal(Src, "Hilbert");
            int n = x.Length;
            double[] im = new double[n];
            Fft.Transform(x, im, false);
            for (int k = 1; k < n; k++)
            {
                double h = 2 * k < n ? 2 : (2 * k == n ? 1 : 0);
                x[k] *= h;
                im[k] *= h;
            }
            Fft.Transform(x, im, true);
            for (int i = 0; i < n; i++) im[i] /= n;
            return StoreReal(im);
        }

        // ---- complex parts and spectra ----

        /// <summary>Magnitudes of this (complex or real) into AmpltVec and phase angles (radians, -pi..pi) into PhaseVec.</summary>
        public TVec CartToPolar(TVec AmpltVec, TVec PhaseVec)
        {
            int n = FLength;
            float[] a = new float[n], p = new float[n];
            for (int i = 0; i < n; i++)
            {
                TCplx c = ComplexAt(FOffset + i);
                a[i] = (float)CplxOps.Abs(c);
                p[i] = (float)CplxOps.Arg(c);
            }
            AmpltVec.StoreValues(a);
            PhaseVec.StoreValues(p);
            return this;
        }

        /// <summary>The complex values AmpltVec * exp(i PhaseVec).</summary>
        public TVec PolarToCart(TVec AmpltVec, TVec PhaseVec)
        {
            AmpltVec.CheckReal("PolarToCart");
            PhaseVec.CheckReal("PolarToCart");
            if (AmpltVec.FLength != PhaseVec.FLength) Math387.ERaise("PolarToCart: Length mismatch");
            int n = AmpltVec.FLength;
            TCplx[] r = new TCplx[n];
            for (int i = 0; i < n; i++) r[i] = CplxOps.Scale(CplxOps.Expj(PhaseVec.FSData[PhaseVec.FOffset + i]), AmpltVec.FSData[AmpltVec.FOffset + i]);
            return SetCplx(r);
        }

        private void StoreValues(float[] r)
        {
            SizeData(r.Length, false);
            Array.Copy(r, 0, FSData, FOffset, r.Length);
        }

        /// <summary>Squared magnitudes of Src.</summary>
        public TVec PowerSpectrum(TVec Src)
        {
            return (TVec)ApplyComplex(Src, c => (float)((double)c.Re * c.Re + (double)c.Im * c.Im));
        }

        /// <summary>Phase angles of Src in radians (-pi..pi).</summary>
        public TVec PhaseSpectrum(TVec Src)
        {
            return (TVec)ApplyComplex(Src, c => (float)CplxOps.Arg(c));
        }

        /// <summary>The real parts of this into ReVec and the imaginary parts into ImVec.</summary>
        public TVec CplxToReal(TVec ReVec, TVec ImVec)
        {
            int n = FLength;
            float[] a = new float[n], b = new float[n];
            for (int i = 0; i < n; i++)
            {
                TCplx c = ComplexAt(FOffset + i);
                a[i] = c.Re;
                b[i] = c.Im;
            }
            ReVec.StoreValues(a);
            ImVec.StoreValues(b);
            return this;
        }

        /// <summary>Complex values ReVec + i ImVec.</summary>
        public TVec RealToCplx(TVec ReVec, TVec ImVec)
        {
            ReVec.CheckReal("RealToCplx");
            ImVec.CheckReal("RealToCplx");
            if (ReVec.FLength != ImVec.FLength) Math387.ERaise("RealToCplx: Length mismatch");
            TCplx[] r = new TCplx[ReVec.FLength];
            for (int i = 0; i < r.Length; i++) r[i] = new TCplx(ReVec.FSData[ReVec.FOffset + i], ImVec.FSData[ImVec.FOffset + i]);
            return SetCplx(r);
        }

        /// <summary>Makes this the complex values of Values.</summary>
        public TVec SetCplx(TCplx[] Values)
        {
            SizeData(Values.Length, true);
            Array.Copy(Values, 0, FCData, FOffset, Values.Length);
            return this;
        }

        /// <summary>Makes real data complex with the values as real parts; the imaginary parts are zero when Zeros is set, else copies of the real parts.</summary>
        public TVec ExtendToComplex(bool Zeros)
        {
            return ExtendToComplex(this, Zeros);
        }

        public TVec ExtendToComplex(TVec Src) { return ExtendToComplex(Src, true); }

        /// <summary>Src as complex values (see ExtendToComplex(bool)); a complex Src is copied.</summary>
        public TVec ExtendToComplex(TVec Src, bool Zeros)
        {
            if (Src.FComplex) { Copy(Src); return this; }
            TCplx[] r = new TCplx[Src.FLength];
            for (int i = 0; i < r.Length; i++)
            {
                float x = Src.FSData[Src.FOffset + i];
                r[i] = new TCplx(x, Zeros ? 0 : x);
            }
            return SetCplx(r);
        }

        /// <summary>exp(i x) of the real values, in place.</summary>
        public TVec Expj() { return Expj(this); }

        /// <summary>exp(i x) of the real values of Src.</summary>
        public TVec Expj(TVec Src)
        {
            Src.CheckReal("Expj");
            TCplx[] r = new TCplx[Src.FLength];
            for (int i = 0; i < r.Length; i++) r[i] = CplxOps.Expj(Src.FSData[Src.FOffset + i]);
            return SetCplx(r);
        }

        /// <summary>i times Src.</summary>
        public TVec MulI(TVec Src)
        {
            TCplx[] r = new TCplx[Src.FLength];
            for (int i = 0; i < r.Length; i++)
            {
                TCplx c = Src.ComplexAt(Src.FOffset + i);
                r[i] = new TCplx(-c.Im, c.Re);
            }
            return SetCplx(r);
        }

        /// <summary>A times the conjugate of B, element by element.</summary>
        public TVec ConjMul(TVec A, TVec B)
        {
            Combine(A, B, (x, y) => x * y, "ConjMul", (x, y) => CplxOps.Mul(x, CplxOps.Conj(y)));
            return this;
        }

        /// <summary>this[Index + i] times the conjugate of Vec[VecIndex + i], for Len elements.</summary>
        public TVec ConjMul(TVec Vec, int VecIndex, int Index, int Len)
        {
            Combine(Vec, (x, y) => x * y, VecIndex, Index, Len, "ConjMul", (x, y) => CplxOps.Mul(x, CplxOps.Conj(y)));
            return this;
        }

        /// <summary>f of every element of Src (real or complex) as real values.</summary>
        private TMtxVec ApplyComplex(TMtxVec Src, Func<TCplx, float> f)
        {
            float[] r = new float[Src.FLength];
            for (int i = 0; i < r.Length; i++) r[i] = f(Src.ComplexAt(Src.FOffset + i));
            StoreValues(r);
            return this;
        }

        // ---- parts of other vectors ----

        /// <summary>The differences Src[i + 1] - Src[i] (real or complex); one element shorter than Src.</summary>
        public TVec Difference(TVec Src)
        {
            if (ReferenceEquals(Src, this)) Src = (TVec)new TVec().Copy(this);
            int n = System.Math.Max(Src.FLength - 1, 0);
            if (!Src.FComplex)
            {
                Size(n, false);
                return Difference(Src, 0, 0, Src.FLength);
            }
            TCplx[] r = new TCplx[n];
            for (int i = 0; i < n; i++) r[i] = CplxOps.Sub(Src.FCData[Src.FOffset + i + 1], Src.FCData[Src.FOffset + i]);
            return SetCplx(r);
        }

        /// <summary>Every Factor-th element of Src from Phase on (e.g. one channel of interleaved data).</summary>
        public TVec DownSample(TVec Src, int Factor, int Phase)
        {
            if (Factor < 1 || Phase < 0) Math387.ERaise("DownSample: Factor must be positive and Phase not negative");
            int n = Src.FLength > Phase ? (Src.FLength - Phase + Factor - 1) / Factor : 0;
            TVec r = new TVec();
            r.SizeData(n, Src.FComplex);
            for (int i = 0; i < n; i++)
            {
                if (Src.FComplex) r.FCData[i] = Src.FCData[Src.FOffset + Phase + i * Factor];
                else r.FSData[i] = Src.FSData[Src.FOffset + Phase + i * Factor];
            }
            Copy(r);
            return this;
        }

        /// <summary>
        /// Writes the elements of Src into this: with indIncrement element i goes to Offset + i * Increment
        /// (e.g. one channel of interleaved data). Indexes is not used by indIncrement.
        /// </summary>
        public TVec Scatter(TVec Src, TVec Indexes, TIndexType IndexType, int Increment, int Offset)
        {
            if (Src.FComplex != FComplex) Math387.ERaise("Scatter: Complex properties do not match");
            for (int i = 0; i < Src.FLength; i++)
            {
                int j = ElementIndex(Offset + i * Increment);
                if (FComplex) FCData[j] = Src.FCData[Src.FOffset + i];
                else FSData[j] = Src.FSData[Src.FOffset + i];
            }
            return this;
        }

        /// <summary>A followed by B.</summary>
        public TVec Copy(TVec A, TVec B)
        {
            return Concat(A, B);
        }

        /// <summary>The first ALen elements into A and the rest into B.</summary>
        public void Split(TVec A, int ALen, TVec B)
        {
            if (ALen < 0 || ALen > FLength) Math387.ERaise("Split: ALen out of range");
            A.SizeData(ALen, FComplex);
            B.SizeData(FLength - ALen, FComplex);
            A.Copy(this, 0, 0, ALen);
            B.Copy(this, ALen, 0, FLength - ALen);
        }

        /// <summary>Src made Len long: its values, then zeros (ZeroIt is kept for callers).</summary>
        public TVec Resize(TVec Src, int Len, bool ZeroIt)
        {
            TVec r = new TVec();
            r.SizeData(Len, Src.FComplex);
            r.Copy(Src, 0, 0, System.Math.Min(Len, Src.FLength));
            Copy(r);
            return this;
        }

        /// <summary>Len elements of Src from SrcIndex written in reverse order from Index on.</summary>
        public TVec Reverse(TVec Src, int SrcIndex, int Index, int Len)
        {
            TVec r = new TVec();
            Src.CheckRange(SrcIndex, ref Len);
            r.SizeData(Len, Src.FComplex);
            r.Copy(Src, SrcIndex, 0, Len);
            r.Reverse();
            Copy(r, 0, Index, Len);
            return this;
        }

        /// <summary>Start + i * Step for Len elements from Index.</summary>
        public TVec Ramp(float Start, float Step, int Index, int Len)
        {
            CheckReal("Ramp");
            CheckRange(Index, ref Len);
            for (int i = 0; i < Len; i++) FSData[FOffset + Index + i] = (float)(Start + (double)i * Step);
            return this;
        }

        /// <summary>Complex Start + i * Step for every element (real data becomes complex).</summary>
        public TVec Ramp(TCplx Start, TCplx Step)
        {
            TCplx[] r = new TCplx[FLength];
            for (int i = 0; i < r.Length; i++) r[i] = new TCplx((float)(Start.Re + (double)i * Step.Re), (float)(Start.Im + (double)i * Step.Im));
            return SetCplx(r);
        }

        /// <summary>Sorts Len elements from Index ascending.</summary>
        public TVec SortAscend(int Index, int Len)
        {
            CheckReal("SortAscend");
            CheckRange(Index, ref Len);
            Array.Sort(FSData, FOffset + Index, Len);
            return this;
        }

        /// <summary>Shifts the Len elements from Index: element i moves to i + Offset inside the range; the elements shifted in are zero.</summary>
        public TVec Shift(int Offset, int Index, int Len)
        {
            CheckRange(Index, ref Len);
            if (FComplex) ShiftData(FCData, FOffset + Index, Len, Offset);
            else ShiftData(FSData, FOffset + Index, Len, Offset);
            return this;
        }

        private static void ShiftData<T>(T[] a, int o, int n, int offset)
        {
            T[] r = new T[n];
            for (int i = 0; i < n; i++)
            {
                int j = i + offset;
                if (j >= 0 && j < n) r[j] = a[o + i];
            }
            Array.Copy(r, 0, a, o, n);
        }

        private static void RotateData<T>(T[] a, int o, int n, int offset)
        {
            if (n == 0) return;
            T[] r = new T[n];
            for (int i = 0; i < n; i++) r[(int)(((i + (long)offset) % n + n) % n)] = a[o + i];
            Array.Copy(r, 0, a, o, n);
        }

        /// <summary>Row vector times matrix: V' * Operation(M).</summary>
        public TVec TensorProd(TVec V, TMtx M, TMtxType MtxType, TMtxOperation Operation)
        {
            return TensorProd(M, V, MtxType, Operation == TMtxOperation.opNone ? TMtxOperation.opTran : TMtxOperation.opNone);
        }

        // ---- correlation ----

        /// <summary>Auto-correlation for lags 0..Lags-1 without scaling: sum x[i] * x[i + lag].</summary>
        public TVec AutoCorrNormal(TVec Src, int Lags)
        {
            return AutoCorr(Src, Lags, (s, n, k) => s, "AutoCorrNormal");
        }

        /// <summary>Unbiased auto-correlation for lags 0..Lags-1: sum x[i] * x[i + lag] / (n - lag).</summary>
        public TVec AutoCorrUnBiased(TVec Src, int Lags)
        {
            return AutoCorr(Src, Lags, (s, n, k) => s / (n - k), "AutoCorrUnBiased");
        }

        private TVec AutoCorr(TVec Src, int Lags, Func<double, int, int, double> scale, string name)
        {
            Src.CheckReal(name);
            int n = Src.FLength;
            if (Lags > n) Math387.ERaise(name + ": more lags than values");
            float[] r = new float[Lags];
            for (int k = 0; k < Lags; k++)
            {
                double s = 0;
                for (int i = 0; i + k < n; i++) s += (double)Src.FSData[Src.FOffset + i] * Src.FSData[Src.FOffset + i + k];
                r[k] = (float)scale(s, n, k);
            }
            StoreValues(r);
            return this;
        }

        // ---- views and sub-ranges ----

        /// <summary>Makes this vector a view of Len elements of Src from Index (see SetSubRange(TMtxVec)).</summary>
        public void SetSubRange(TMtxVec Src, int Index, int Len)
        {
            Src.CheckRange(Index, ref Len);
            int n = FLength;
            SetSubRange(Src);
            FOffset = Src.FOffset + Index;
            FLength = Len;
            if (FLength != n) OnSetSize?.Invoke(this);
        }

        /// <summary>From now on SetSubRange and SetFullRange raise an error, so the range set stays, until EnableSubrange.</summary>
        public void DisableSubrange() { subRangeDisabled = true; }

        public void EnableSubrange() { subRangeDisabled = false; }

        private void CheckSubRangeEnabled()
        {
            if (subRangeDisabled) Math387.ERaise("The sub-range of this vector can not be changed (DisableSubrange)");
        }

        /// <summary>A sub-range (or the full range back) that changes Length raises OnSetSize, as a resize does.</summary>
        public override void SetSubRange(int Index, int Len)
        {
            CheckSubRangeEnabled();
            int n = FLength;
            base.SetSubRange(Index, Len);
            if (FLength != n) OnSetSize?.Invoke(this);
        }

        public override void SetFullRange()
        {
            CheckSubRangeEnabled();
            int n = FLength;
            base.SetFullRange();
            if (FLength != n) OnSetSize?.Invoke(this);
        }

        public override void Destroy()
        {
            subRangeDisabled = false;
            base.Destroy();
        }

        /// <summary>Empties the vector (see TMtxVec.Reset) and clears FFTOddLength and DisableSubrange.</summary>
        public override void Reset()
        {
            subRangeDisabled = false;
            FFTOddLength = false;
            base.Reset();
        }

        // ---- down-sampling of long signals ----

        /// <summary>Width equal groups of the samples of Src, each giving its largest sample (see PixelDownSampleGroups).</summary>
        public TVec PixelDownSampleHigh(int Width, TVec Src, TVec X, TVec XDst)
        {
            return PixelDownSampleGroups(Width, Src, X, XDst, 1);
        }

        /// <summary>Width equal groups of the samples of Src, each giving its smallest sample.</summary>
        public TVec PixelDownSampleLow(int Width, TVec Src, TVec X, TVec XDst)
        {
            return PixelDownSampleGroups(Width, Src, X, XDst, 2);
        }

        /// <summary>
        /// Splits the samples of Src into Width (at most Src.Length) groups of equal size and keeps one
        /// sample of each: Pick 0 the first, 1 the largest, 2 the smallest. XDst (when given) gets the
        /// X values of the kept samples, or their indexes when X is null. Width 0 gives no samples.
        /// </summary>
        internal TVec PixelDownSampleGroups(int Width, TVec Src, TVec X, TVec XDst, int Pick)
        {
            Src.CheckReal("PixelDownSample");
            int n = Src.FLength, w = System.Math.Max(0, System.Math.Min(Width, n));
            float[] y = new float[w], x = new float[w];
            for (int c = 0; c < w; c++)
            {
                int start = (int)((long)c * n / w), stop = (int)((long)(c + 1) * n / w), k = start;
                for (int i = start + 1; i < stop; i++)
                {
                    float v = Src.FSData[Src.FOffset + i], best = Src.FSData[Src.FOffset + k];
                    if (Pick == 1 ? v > best : Pick == 2 && v < best) k = i;
                }
                y[c] = Src.FSData[Src.FOffset + k];
                x[c] = X == null ? k : X.Values[k];
            }
            StoreValues(y);
            if (XDst != null) XDst.StoreValues(x);
            return this;
        }
    }
}
