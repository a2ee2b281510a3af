/*
 * Static helpers for real and complex TVec signals: a running integrator that carries its last
 * inputs and output across blocks in a TIntegrateState, channel interleaving, an in-place Hilbert
 * transform, Kaiser beta from attenuation or ripple, spectrum helpers (conjugate extension, band
 * flip, RMS of a spectrum, real cepstrum), and searches over real data for nearest values, means,
 * extrema and level crossings. Most methods reject complex input through Math387.ERaise, and
 * several take an Index/Len range where Len -1 means up to the end. The counting routines call the
 * single-step NextMaximum, NextMinimum and NextDCCrossing searches repeatedly, each call advancing
 * one shared offset. Temporary vectors come from MtxVec.CreateIt and are returned with FreeIt in
 * finally blocks.
 */
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using System;
using System.Runtime.InteropServices;

namespace Zalveria.Signal.Single.Units
{
    public sealed partial class SignalUtils
    {
        /// <summary>
        /// Each output adds (x[i-2] + 4*x[i-1] + x[i])*Dt/6 to the previous output. State supplies
        /// x[-2], x[-1] and y[-1], so passing the same State on every call integrates consecutive
        /// blocks as one stream. Example with Dt 6 (factor 1), a zero State and Src [1,1,1]: Dst is
        /// 1, then 0+4+1+1=6, then 1+4+1+6=12. State then leaves with SumR1 12, StartR2 1 and
        /// StartR1 1.
        /// </summary>
        public static void Integrate(TVec Src, TVec Dst, ref TIntegrateState State, float Dt)
        {
            float FT;
            int I;
            int TheStop;
            int TheStop_2;
            Dst.Size(Src);

            // An empty Src leaves State untouched.
            if (Src.Length != 0)
            {
                // The weighting factor is computed in double and stored as float.
                FT = (float)(Dt / ((double)6));

                if (Src.Complex)
                {
                    // The first two outputs reach into State because their three-sample window
                    // starts before Src[0]. Real and imaginary parts are integrated separately,
                    // each with its own state fields.
                    Dst.CValues[0] = Math387.Cplx((float)((State.StartR2 + (4d * State.StartR1) + Src.CValues[0].Re) * FT + State.SumR1), (float)((State.StartI2 + (4d * State.StartI1) + Src.CValues[0].Im) * FT + State.SumI1));
                    if (Src.Length > 1)
                        Dst.CValues[1] = Math387.Cplx((float)((State.StartR1 + (4d * Src.CValues[0].Re) + Src.CValues[1].Re) * FT + Dst.CValues[0].Re), (float)((State.StartI1 + (4d * Src.CValues[0].Im) + Src.CValues[1].Im) * FT + Dst.CValues[0].Im));
                    // From index 2 on, the window lies wholly inside Src.
                    I = 2;
                    TheStop = Src.Length - 1;

                    if (TheStop >= I)
                        do
                            Dst.CValues[I] = Math387.Cplx((float)((Src.CValues[I - 2].Re + (4d * Src.CValues[I - 1].Re) + Src.CValues[I].Re) * FT + Dst.CValues[I - 1].Re), (float)((Src.CValues[I - 2].Im + (4d * Src.CValues[I - 1].Im) + Src.CValues[I].Im) * FT + Dst.CValues[I - 1].Im));
                        while (++I <= TheStop);

                    // Saved state is read at Length-1 and Length-2; for a one-sample block the
                    // previous last sample moves into StartR2/StartI2.
                    State.SumR1 = Dst.CValues[Dst.Length - 1].Re;
                    State.StartR2 = Src.Length > 1 ? Src.CValues[Dst.Length - 2].Re : State.StartR1;
                    // Must follow the StartR2 assignment, which may still need the old StartR1.
                    State.StartR1 = Src.CValues[Dst.Length - 1].Re;
                    State.SumI1 = Dst.CValues[Dst.Length - 1].Im;
                    State.StartI2 = Src.Length > 1 ? Src.CValues[Dst.Length - 2].Im : State.StartI1;
                    State.StartI1 = Src.CValues[Dst.Length - 1].Im;
                }
                else
                {
                    // Real path, with the same windowing and state handling as the complex branch.
                    Dst[0] = (float)((State.StartR2 + (4d * State.StartR1) + Src[0]) * FT + State.SumR1);
                    if (Src.Length > 1)
                        Dst[1] = (float)((State.StartR1 + (4d * Src.Values[0]) + Src[1]) * FT + Dst[0]);
                    I = 2;
                    TheStop_2 = Src.Length - 1;

                    if (TheStop_2 >= I)
                        do
                            Dst[I] = (float)((Src[I - 2] + (4d * Src[I - 1]) + Src[I]) * FT + Dst[I - 1]);
                        while (++I <= TheStop_2);

                    State.SumR1 = Dst[Dst.Length - 1];
                    // Same order as the complex branch: for a one-sample block StartR2 takes the
                    // old StartR1 before StartR1 is replaced.
                    State.StartR2 = Src.Length > 1 ? Src[Src.Length - 2] : State.StartR1;
                    State.StartR1 = Src[Src.Length - 1];
                }
            }
        }


        /// <summary>
        /// Extracts one channel from interleaved data by passing ChannelCount and ChannelNr on to
        /// DownSample. A ChannelNr above ChannelCount-1 throws a plain Exception.
        /// </summary>
        public static void Demultiplex(TVec Src, TVec Dst, int ChannelCount, int ChannelNr)
        {
            if (ChannelNr > ChannelCount - 1)
            {
                throw new Exception("ChannelNumber > ChannelCount-1");
            }
            Dst.DownSample(Src, ChannelCount, ChannelNr);
        }


        /// <summary>
        /// Writes Src into one channel slot of an interleaved Dst. Dst is sized to
        /// Src.Length*ChannelCount with Src's complexity, then Scatter in increment mode with step
        /// ChannelCount and offset ChannelNr places Src[k] at ChannelNr+k*ChannelCount. Example: 4
        /// samples, 3 channels and ChannelNr 1 fill positions 1, 4, 7 and 10 of a 12-sample Dst.
        /// </summary>
        public static void Multiplex(TVec Src, TVec Dst, int ChannelCount, int ChannelNr)
        {
            Dst.Size(Src.Length * ChannelCount, Src.Complex);
            Dst.Scatter(Src, null, TIndexType.indIncrement, ChannelCount, ChannelNr);
        }


        /// <summary>
        /// Replaces a real SrcDst with its Hilbert transform and returns the same object; complex
        /// input throws. The copy in a pooled temporary gives SrcDst.Hilbert a separate source, and
        /// the finally block returns the temporary even if the transform fails.
        /// </summary>
        public static TVec Hilbert(TVec SrcDst)
        {
            TVec Result = SrcDst;
            if (SrcDst.Complex)
            {
                throw new Exception("Complex = True");
            }
            TVec TempMtxVec;
            MtxVec.CreateIt(out TempMtxVec);
            try
            {
                TempMtxVec.Copy(SrcDst);
                SrcDst.Hilbert(TempMtxVec);
            }
            finally { MtxVec.FreeIt(ref TempMtxVec); }
            return Result;
        }
        /// <summary>
        /// Maps a stopband attenuation in dB to a Kaiser window beta with a piecewise formula: 0
        /// below 13.26, a power-law term from 13.26 to 60, and a linear term above 60. Example: Att
        /// 100 gives 0.12438*106.3, about 13.22, and Att 40 gives 0.76609*26.74^0.4 +
        /// 0.09834*26.74, about 5.48.
        /// </summary>
        public static float KaiserBetaWindowAtt(float Att)
        {
            // LimitRange writes the clamped value back into Att, so every branch below sees a
            // value between 13 and 300.
            Math387.LimitRange(13F, ref Att, 300F);
            float Result;
            if (Att < 13.26)
            {
                Result = 0;
            }
            else if ((13.26 <= Att) && (Att <= 60))
            {
                Result = (float)((0.76609 * Math387.Power((float)(Att - 13.26), 0.4F)) + (0.09834 * (Att - 13.26)));
            }
            else
            {
                Result = (float)(0.12438 * (Att + 6.3));
            }
            return Result;
        }
        /// <summary>
        /// Converts a linear ripple to an attenuation of -20*log10(Ripple) dB and maps that to
        /// beta. Ripple 0.01 gives 40 dB and a beta of about 5.48, while a ripple large enough to
        /// push the attenuation under 13.26 dB yields 0.
        /// </summary>
        public static float KaiserBetaWindow(float Ripple)
        {
            float Result;
            Result = KaiserBetaWindowAtt((float)(-20d * Math387.Log10(Ripple)));
            return Result;
        }
        /// <summary>
        /// Builds a conjugate-symmetric spectrum of length 2*(N-1) from the N bins in Src, which
        /// must be complex and of odd length. Example N 5: Dst gets 8 bins, with bins 0..4 copied
        /// from Src and bins 5..7 set to the conjugates of Src bins 3, 2 and 1.
        /// </summary>
        public static void ConjExtend(TVec Src, TVec Dst)
        {
            if (!Src.Complex)
            {
                Math387.ERaise("Src.Complex = false");
            }
            else
            {
                if ((Src.Length & 1) == 0)
                {
                    Math387.ERaise("Odd(Src.Length) = false");
                }

                Dst.Complex = true;
                Dst.Length = 2 * (Src.Length - 1);

                if (Src.Length != 0)
                {
                    // Bins Src.Length..Dst.Length-1 are the conjugates of bins Src.Length-2 down to 1.
                    Native.NativeProxies.ConjFlip(Src.CData, Src.CDataIndex(1), Dst.CData, Dst.CDataIndex(Src.Length), Src.Length - 2);
                    // Src bins 0..N-1 go unchanged into the first N slots, which the mirrored
                    // range starting at slot N does not overlap.
                    Native.NativeProxies.Copy(Src.CData, Src.CDataIndex(0), Dst.CData, Dst.CDataIndex(0), Src.Length);
                }
            }
        }
        /// <summary>
        /// Complex data is conjugated in place. Real data must have even length and is conjugated
        /// through its complex data view as X.Length/2 complex elements.
        /// </summary>
        public static void BandFlip(TVec X)
        {
            if (X.Complex)
            {
                X.Conj();
            }
            else
            {
                if ((X.Length & 1) != 0)
                {
                    Math387.ERaise("Odd(X.Length) = True!");
                }
                if (X.Length >= 2) { Native.NativeProxies.Conj(X.CData, X.CDataIndex(0), X.Length / 2); }
            }
        }
        /// <summary>
        /// Returns the RMS represented by Amplt[Index..Index+Len-1], according to how the spectrum
        /// is scaled. Squaring Amplt.RMS and multiplying by Len recovers the sum of squares. spRMS
        /// returns the square root of that sum, and spAmplt, which is also used for every type when
        /// SpcTypeAdjust is false, scales it by sqrt(2)/2. spPower sums the values directly before
        /// taking the square root and applying sqrt(2)/2. Example: one amplitude bin of 1 gives
        /// about 0.707.
        /// </summary>
        public static float RmsOfSpectrum(TVec Amplt, TSpectrumType SpectrumType, [Optional, DefaultParameterValue(true)] bool SpcTypeAdjust, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            float Result = 0;
            // Len -1 means up to the end; a Len of 0 returns 0 without any range check.
            if (Len == -1)
            {
                Len = Amplt.Length - Index;
            }
            if (Len != 0)
            {
                if ((Index + Len) > Amplt.Length)
                {
                    Math387.ERaise("(Index+Len) > Amplt.Length");
                }
                if (!SpcTypeAdjust)
                {
                    SpectrumType = TSpectrumType.spAmplt;
                }
                switch (SpectrumType)
                {
                    case TSpectrumType.spAmplt:
                        Result = (float)(System.Math.Sqrt(System.Math.Pow(Amplt.RMS(Index, Len), 2d) * Len) * Math387.SQRT2DIV2);
                        break;
                    case TSpectrumType.spRMS:
                        Result = (float)System.Math.Sqrt(System.Math.Pow(Amplt.RMS(Index, Len), 2d) * Len);
                        break;
                    case TSpectrumType.spPower:
                        float PowerSum;
                        Amplt.Sum(out PowerSum, Index, Len);
                        Result = (float)(System.Math.Sqrt(PowerSum) * Math387.SQRT2DIV2);
                        break;
                    case TSpectrumType.spPeakPeak:
                        // Peak-to-peak values are twice the peak, so they are scaled by sqrt(2)/4.
                        Result = (float)(System.Math.Sqrt(System.Math.Pow(Amplt.RMS(Index, Len), 2d) * Len) * Math387.SQRT2DIV2 / 2);
                        break;
                    case TSpectrumType.spComplex:
                    case TSpectrumType.spRealCepstrum:
                        // No RMS is defined for these types, so they are reported through ERaise.
                        Result = 0;
                        Math387.ERaise("RMS of complex or cepstrum SpectrumType not supported!");
                        break;
                }
            }

            return Result;
        }
        /// <summary>
        /// Returns the index of the sample closest in value to ASample, found as the position of
        /// the minimum of |ASample - Data[i]| in a pooled temporary. Example: Data [0, 5, 9] with
        /// ASample 6 gives distances [6, 1, 3] and index 1.
        /// </summary>
        public static int FindNearest(TVec Data, float ASample)
        {
            int Result;
            TVec TempVec;
            MtxVec.CreateIt(out TempVec);
            try
            {
                TempVec.Size(Data);
                // SetVal fills every element with ASample, so the following Sub yields ASample -
                // Data[i].
                TempVec.SetVal(ASample);
                TempVec.Sub(Data);
                TempVec.Abs();
                TempVec.Min(out _, out Result);
            }
            finally { MtxVec.FreeIt(ref TempVec); }
            return Result;
        }
        /// <summary>
        /// Averages Data over about window samples around Index, clipped to the data, and moves
        /// Index to the window start plus the half-width. The half-width is
        /// Math.Round((window-1)/2), which rounds halves to even: window 4 and window 6 both give
        /// 2, and window 2 gives 0. Example: with 10 samples, Index 1 and window 5, the half-width
        /// is 2, the range is 0..3, Mean covers 4 samples and Index becomes 2. Returns true only
        /// when the new Index is neither the first nor the last sample.
        /// </summary>
        public static bool NearestMean(TVec Data, ref int Index, int window, ref float Mean)
        {
            if (Data.Complex)
            {
                Math387.ERaise("NearestMean: Data.Complex = True");
            }
            if (window < 0)
            {
                Math387.ERaise("NearestMean: Window < 0");
            }
            int Start;
            int Stop;
            int Len;
            int IndexPresent = (int)System.Math.Round(((window) - (1)) / (double)2);
            Start = Math387.EnsureRange(0, Index - IndexPresent, Data.Length - 1);
            Stop = Math387.EnsureRange(0, Index + IndexPresent, Data.Length - 1);
            Len = Stop - Start + 1;
            if (Len > 0)
            {
                Mean = Data.Mean(Start, Len);
                // Index is taken from the clipped Start, so near the left edge it lands to the
                // right of the original position.
                Index = Math387.EnsureRange(0, Start + IndexPresent, Data.Length - 1);
            }
            else
            {
                Mean = Data[Start];
                Index = Start;
            }
            bool Result = (Index > 0) && (Index < (Data.Length - 1));
            return Result;
        }
        /// <summary>
        /// Finds the crossing of level DC nearest to Pos in the direction the signal is heading. At
        /// a rising or falling sample it searches forward if the sample is still on the near side
        /// of DC, and backward if it has already passed DC. Pos returns the crossing as a
        /// fractional position on the line through the bracketing samples, or as the index before
        /// the crossing when LinInterpolate is false; Y returns the level there.
        /// </summary>
        public static void NearestDCCrossing(TVec Data, ref float Pos, out float Y, float DC, [Optional, DefaultParameterValue(true)] bool LinInterpolate)
        {
            int Index;
            float Slopes;
            float Interc;
            float Index1;
            if (Data.Complex)
            {
                Math387.ERaise("Data.Complex = True");
            }
            // Math.Round rounds halves to even, so a Pos of 2.5 starts at sample 2.
            Index = (int)(long)System.Math.Round(Pos);
            if (Index < 0)
            {
                Index = 0;
            }
            // Data.Values[Index+1] is read here, so a Pos at or past the last sample starts from
            // the sample before it.
            if (Index > (Data.Length - 2))
            {
                Index = Data.Length - 2;
            }
            // Rising and at or below DC: step forward until Data[Index] <= DC <= Data[Index+1].
            if ((Data.Values[Index] <= DC) && (Data.Values[Index] < Data.Values[Index + 1]))
            {
                for (Index = Index; ((Index < (Data.Length - 1)) && ((Data.Values[Index] > DC) || (Data.Values[Index + 1] < DC))); Index++) ;
            }
            else
            {
                // Falling from at or above DC: step forward until Data[Index] >= DC >=
                // Data[Index+1].
                if ((Data.Values[Index] >= DC) && (Data.Values[Index] > Data.Values[Index + 1]))
                {
                    for (Index = Index; ((Index < (Data.Length - 1)) && ((Data.Values[Index] < DC) || (Data.Values[Index + 1] > DC))); Index++) ;
                }
                else
                {
                    // Rising but already at or above DC: step back to the upward crossing behind
                    // Pos.
                    if ((Data.Values[Index] >= DC) && (Data.Values[Index] < Data.Values[Index + 1]))
                    {
                        for (Index = Index; ((Index > 0) && ((Data.Values[Index] > DC) || (Data.Values[Index + 1] < DC))); Index--) ;
                    }
                    else
                    {
                        // Falling and at or below DC: step back to the downward crossing behind
                        // Pos. A flat pair matches none of the four cases and keeps Index.
                        if ((Data.Values[Index] <= DC) && (Data.Values[Index] > Data.Values[Index + 1]))
                        {
                            for (Index = Index; ((Index > 0) && ((Data.Values[Index] < DC) || (Data.Values[Index + 1] > DC))); Index--) ;
                        }
                    }
                }
            }
            // A forward search that runs to the end stops at Length-1; this restores a valid
            // sample pair for interpolation.
            if (Index >= (Data.Length - 1))
            {
                Index = Data.Length - 2;
            }
            if (LinInterpolate)
            {
                // The line passes through (Index, Data[Index]) and (Index+1, Data[Index+1]), and
                // solving it for DC gives the fractional position. Example: Data [-1, 1], DC 0 and
                // Pos 0 give slope 2, intercept -1, Pos 0.5 and Y 0.
                Slopes = (float)(Data.Values[Index + 1] - Data.Values[Index]);
                Interc = (float)(Data.Values[Index + 1] - ((double)Slopes * (Index + 1)));
                if (Slopes == 0)
                {
                    // A flat segment has no solution, so Pos becomes 0 and Y the segment's level.
                    Index1 = 0;
                }
                else
                {
                    Index1 = (float)((DC - Interc) / (Slopes));
                }
                Y = (float)((Slopes * Index1) + Interc);
                Pos = Index1;
            }
            else
            {
                Y = Data.Values[Index];
                Pos = Index;
            }

        }
        public static void NearestZeroCrossing(TVec Data, ref float Pos, out float Y, [Optional, DefaultParameterValue(true)] bool LinInterpolate)
        {
            // Same search with the level fixed at 0.
            NearestDCCrossing(Data, ref Pos, out Y, 0, LinInterpolate);
        }
        /// <summary>
        /// Climbs to a local maximum: it walks left while the left neighbour is higher and right
        /// while the right neighbour is higher, and takes the nearer of the two peaks in samples (the
        /// left one on a tie; a walk that does not move counts only when neither moves). Returns false
        /// when the peak sits on an edge sample.
        /// </summary>
        public static bool NearestMaximum(TVec Data, ref int Index)
        {
            int I;
            if (Data.Complex)
            {
                Math387.ERaise("Data.Complex = True");
            }
            I = Index;
            // An Index at or past the end starts from the last sample.
            if (I >= (Data.Length - 1))
            {
                I = Data.Length - 1;
            }
            int S = I, L = I;
            while ((L > 0) && (Data.Values[L - 1] > Data.Values[L]))
            {
                L += -1;
            }
            while ((I < (Data.Length - 1)) && (Data.Values[I + 1] > Data.Values[I]))
            {
                I += 1;
            }
            if ((L < S) && ((I == S) || (S - L <= I - S))) I = L;
            Index = I;
            bool Result = (I > 0) && (I < (Data.Length - 1));
            return Result;
        }
        /// <summary>
        /// Mirror of NearestMaximum for a local minimum, the nearer of the left and right descents.
        /// </summary>
        public static bool NearestMinimum(TVec Data, ref int Index)
        {
            int I;
            if (Data.Complex)
            {
                Math387.ERaise("Data.Complex = True");
            }
            I = Index;
            // An Index past the end starts from the last sample.
            if (I > (Data.Length - 1))
            {
                I = Data.Length - 1;
            }
            int S = I, L = I;
            while ((L > 0) && (Data.Values[L - 1] < Data.Values[L]))
            {
                L += -1;
            }
            while ((I < (Data.Length - 1)) && (Data.Values[I + 1] < Data.Values[I]))
            {
                I += 1;
            }
            if ((L < S) && ((I == S) || (S - L <= I - S))) I = L;
            Index = I;
            bool Result = (I > 0) && (I < (Data.Length - 1));
            return Result;
        }
        /// <summary>
        /// Counts local maxima in Src[Index..Index+Len-1] by hopping from maximum to maximum with
        /// NextMaximum. Result starts at -1 and rises before each hop, so it ends as the number of
        /// hops that landed before the range's last index; a Len of 0 or 1 gives -1. Example:
        /// [0,2,0,3,0] hops to 1, then 3, then 4, giving 2.
        /// </summary>
        public static int MaximumCount(TVec Src, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            int I;
            int TheStop;
            int Result;
            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            if (Len == -1)
            {
                Len = Src.Length - Index;
            }
            if ((Index + Len) > Src.Length)
            {
                Math387.ERaise("(Index+Len) > Src.Length");
            }
            I = Index;
            TheStop = Index + Len - 1;
            Result = -1;
            if (I < TheStop)
            {
                do
                {
                    Result += 1;
                    NextMaximum(Src, ref I);
                } while (I < TheStop);
            }
            return Result;
        }
        /// <summary>
        /// Counts like MaximumCount, but hops with NextMinimum.
        /// </summary>
        public static int MinimumCount(TVec Src, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            int I;
            int TheStop;
            int Result;
            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            if (Len == -1)
            {
                Len = Src.Length - Index;
            }
            if ((Index + Len) > Src.Length)
            {
                Math387.ERaise("(Index+Len) > Src.Length");
            }
            I = Index;
            TheStop = Index + Len - 1;
            Result = -1;
            if (I < TheStop)
            {
                do
                {
                    Result += 1;
                    NextMinimum(Src, ref I);
                } while (I < TheStop);
            }
            return Result;
        }
        /// <summary>
        /// Moves Offset to the next local maximum: first past any non-rising run, then up the
        /// following rising run to its top, with equal neighbours crossed as part of the climb.
        /// Starting on a peak therefore skips that peak. Returns false when the walk stops on the
        /// last sample.
        /// </summary>
        public static bool NextMaximum(TVec Src, ref int Offset)
        {
            int I;

            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            I = Offset;
            while ((I < (Src.Length - 1)) && (Src.Values[I + 1] <= Src.Values[I]))
            {
                I += 1;
            }
            for (I = I; ((I < (Src.Length - 1)) && (Src.Values[I + 1] >= Src.Values[I])); I++) ;
            Offset = I;
            bool Result = Offset != (Src.Length - 1);
            return Result;
        }
        /// <summary>
        /// Mirror of NextMaximum: past any non-falling run, then down the falling run to its
        /// bottom.
        /// </summary>
        public static bool NextMinimum(TVec Src, ref int Offset)
        {
            int I;

            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            I = Offset;
            while ((I < (Src.Length - 1)) && (Src.Values[I + 1] >= Src.Values[I]))
            {
                I += 1;
            }
            for (I = I; ((I < (Src.Length - 1)) && (Src.Values[I + 1] <= Src.Values[I])); I++) ;
            Offset = I;
            bool Result = Offset != (Src.Length - 1);
            return Result;
        }
        public static void NextZeroCrossing(TVec Src, ref int Offset)
        {
            NextDCCrossing(Src, ref Offset, 0);
        }
        /// <summary>
        /// Advances Offset to the first sample on the other side of DC. From a sample above DC it
        /// stops at the first sample below DC; otherwise, including a sample equal to DC, it stops
        /// at the first sample above. The walk ends at the last sample if no such sample follows.
        /// Example: [1, 0, -1, 5] from 0 stops at 2.
        /// </summary>
        public static void NextDCCrossing(TVec Src, ref int Offset, float DC)
        {
            int I;

            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            I = Offset;
            if (Src.Values[I] > DC)
            {
                for (I = I; ((I < (Src.Length - 1)) && (Src.Values[I] >= DC)); I++) ;
            }
            else
            {
                for (I = I; ((I < (Src.Length - 1)) && (Src.Values[I] <= DC)); I++) ;
            }
            Offset = I;

        }
        public static int ZeroCrossingCount(TVec Src, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            int Result = DCCrossingCount(Src, 0F, Index, Len);
            return Result;
        }
        /// <summary>
        /// Counts level crossings by hopping with NextDCCrossing over Src[Index..Index+Len-1], in
        /// the same way as MaximumCount: a hop landing at or past the range's last index is not
        /// added, and a Len of 0 or 1 gives -1.
        /// </summary>
        public static int DCCrossingCount(TVec Src, float DC, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            int I;
            int TheStop;
            int Result;
            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            if (Len == -1)
            {
                Len = Src.Length - Index;
            }
            if ((Index + Len) > Src.Length)
            {
                Math387.ERaise("(Index+Len) > Src.Length");
            }
            I = Index;
            TheStop = Index + Len - 1;
            Result = -1;
            while (I < TheStop)
            {
                Result += 1;
                NextDCCrossing(Src, ref I, DC);
            }
            return Result;
        }
        /// <summary>
        /// Counts entries into one side of DC: below it when Negative is true, otherwise above it.
        /// The comparisons are strict, so a sample equal to DC counts as outside. LastSampleHigher
        /// holds whether the previous sample was inside that side and is seeded from the first
        /// sample, so a range that starts inside is not counted. Example with Negative false and DC
        /// 0: [1, -1, 2, 0, 3] counts the entries at 2 and 3, giving 2; Len 0 gives 0.
        /// </summary>
        public static int DCCrossingCount(TVec Src, float DC, bool Negative, [Optional, DefaultParameterValue(0)] int Index, [Optional, DefaultParameterValue(-1)] int Len)
        {
            int I;
            int TheStop;
            bool LastSampleHigher;
            int Result = default;
            if (Src.Complex)
            {
                Math387.ERaise("Src.Complex = True");
            }
            if (Len == -1)
            {
                Len = Src.Length - Index;
            }
            if ((Index + Len) > Src.Length)
            {
                Math387.ERaise("(Index+Len) > Src.Length");
            }
            if (Len != 0)
            {
                TheStop = Index + Len - 1;
                LastSampleHigher = false;
                if (Negative)
                {
                    if (Src.Values[Index] < DC)
                    {
                        LastSampleHigher = true;
                    }
                }
                else
                {
                    if (Src.Values[Index] > DC)
                    {
                        LastSampleHigher = true;
                    }
                }
                Result = 0;
                I = Index;
                if (TheStop >= I)
                {
                    // Raised by one so that the do-while, which tests ++I != TheStop, also
                    // processes Index+Len-1.
                    TheStop += 1;
                    do
                    {
                        if (Negative)
                        {
                            if ((Src.Values[I] < DC) & !LastSampleHigher)
                            {
                                Result += 1;
                                LastSampleHigher = true;
                            }
                            else
                            {
                                if (Src.Values[I] >= DC)
                                {
                                    LastSampleHigher = false;
                                }
                            }
                        }
                        else if (Src.Values[I] > DC & !LastSampleHigher)
                        {
                            Result += 1;
                            LastSampleHigher = true;
                        }
                        else
                        {
                            if (Src.Values[I] <= DC)
                            {
                                LastSampleHigher = false;
                            }
                        }
                    } while (++I != TheStop);
                }
            }
            return Result;
        }
        /// <summary>
        /// Takes the log magnitude of Src's frequency response, optionally with RemoveDC applied to
        /// the signal and again to the log spectrum, and transforms it back. With Magnitude false,
        /// the log spectrum is extended to complex, inverse-transformed to real and cut to half its
        /// length. With Magnitude true, the log spectrum passes through FrequencyResponse once more
        /// and Dst takes the magnitude.
        /// </summary>
        public static void RealCepstrum(TVec Src, TVec Dst, [Optional, DefaultParameterValue(true)] bool DumpDC, [Optional, DefaultParameterValue(TSignalWindowType.wtHanning)] TSignalWindowType WindowType, [Optional, DefaultParameterValue(false)] bool Magnitude)
        {
            TVec SrcTmp = default;
            TVec TmpTmp = default;

            MtxVec.CreateIt(out SrcTmp);

            try
            {
                // The second temporary is created inside its own try, so a failure here returns
                // SrcTmp before the exception is rethrown; from then on the finally block frees
                // both.
                MtxVec.CreateIt(out TmpTmp);
            }
            catch
            {
                MtxVec.FreeIt(ref SrcTmp);

                throw;
            }
            try
            {
                SrcTmp.Copy(Src);
                if (DumpDC)
                {
                    RemoveDC(SrcTmp);
                }
                FrequencyResponse(SrcTmp, null, TmpTmp, 1, false, WindowType, 40);
                SrcTmp.Abs(TmpTmp);
                SrcTmp.Ln();
                // Entries matching NAN or INF are replaced by 0, so non-finite log values do not
                // reach the next transform.
                SrcTmp.Replace(Math387.NAN, 0, 0.0001F);
                SrcTmp.Replace(Math387.INF, 0, 0.0001F);
                if (DumpDC)
                {
                    RemoveDC(SrcTmp);
                }
                if (!Magnitude)
                {
                    TmpTmp.ExtendToComplex(SrcTmp, true);
                    TmpTmp.CValues[TmpTmp.Length - 1] = Math387.C_ZERO;
                    Dst.IFFTToReal(TmpTmp, false);
                    Dst.Resize(Dst.Length / 2, false);
                }
                else
                {
                    TmpTmp.Resize(SrcTmp, SrcTmp.Length - 1, false);
                    FrequencyResponse(TmpTmp, null, SrcTmp, 1, false, WindowType, 40);
                    Dst.Mag(SrcTmp);
                }
            }
            finally { MtxVec.FreeIt(ref SrcTmp, ref TmpTmp); }
        }
    }
}
