using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single.Units
{
    /// <summary>
    /// SignalAnalysis: helpers of the signal analysis unit (the spectrum analyzers' FFT, running
    /// extremes for the spectrum statistics, and the names used in reports).
    /// </summary>
    public sealed class SignalAnalysis
    {
        /// <summary>
        /// FFT of Vec in place, in the layout TSpectrumAnalyzer expects. Real data of n values gives
        /// the n/2 complex values of frequencies 0 .. Fs/2 - Fs/n (the Nyquist value is left out),
        /// or with ConjExtend all n values 0 .. Fs - Fs/n; complex data gives its n complex values.
        /// </summary>
        public static void InPlaceFFT(TVec Vec, bool ConjExtend)
        {
            if (Vec.Complex)
            {
                Vec.FFT(ConjExtend);
                return;
            }
            int n = Vec.Length;
            Vec.FFT(Vec, ConjExtend);
            if (!ConjExtend) Vec.Size(n / 2);
        }

        /// <summary>Running extremes: Max[i] = max(Max[i], Src[i]) and Min[i] = min(Min[i], Src[i]).</summary>
        public static void VectorMinMax(TVec Src, TVec Max, TVec Min)
        {
            for (int i = 0; i < Src.Length; i++)
            {
                float x = Src[i];
                if (x > Max[i]) Max[i] = x;
                if (x < Min[i]) Min[i] = x;
            }
        }

        public static string IntegrationToString(TIntegration Integration)
        {
            switch (Integration)
            {
                case TIntegration.inOnce: return "Integrate once";
                case TIntegration.inTwice: return "Integrate twice";
                case TIntegration.diffOnce: return "Differentiate once";
                case TIntegration.diffTwice: return "Differentiate twice";
                default: return "None";
            }
        }

        public static string TimeTransformToStr(TTimeTransform Transform)
        {
            switch (Transform)
            {
                case TTimeTransform.ttWindow: return "Window";
                case TTimeTransform.ttAutoCorr: return "Auto-correlation";
                case TTimeTransform.ttCrossCorr: return "Cross-correlation";
                case TTimeTransform.ttDct: return "DCT";
                case TTimeTransform.ttInverseDct: return "Inverse DCT";
                case TTimeTransform.ttRealCepstrum: return "Real cepstrum";
                case TTimeTransform.ttCplxCepstrum: return "Complex cepstrum";
                default: return "";
            }
        }

        public static string AutoCorrTypeToStr(TAutoCorrType AutoCorrType)
        {
            switch (AutoCorrType)
            {
                case TAutoCorrType.ctNormal: return "Normal";
                case TAutoCorrType.ctBiased: return "Biased";
                case TAutoCorrType.ctUnbiased: return "Unbiased";
                default: return "";
            }
        }
    }
}
