using System;
using System.Globalization;

namespace Zalveria.Math.Single.Units
{
    /// <summary>Numbers as text: the grids, editors and text files of the library read and write them here, always with the invariant culture.</summary>
    public static partial class Math387
    {
        public const string MtxVecCopyright = "Copyright (c) Zalveria Research";

        /// <summary>Registry key (under HKEY_CURRENT_USER) of the settings the editors and dialogs keep.</summary>
        public const string MtxRegistryKey = "Software\\Zalveria Research\\MtxVec";

        /// <summary>Parses a real number; "inf", "-inf" and "nan" are accepted in any case.</summary>
        public static float StrToSample(string Value)
        {
            string s = Value.Trim();
            switch (s.ToLowerInvariant())
            {
                case "inf": case "+inf": return float.PositiveInfinity;
                case "-inf": return float.NegativeInfinity;
                case "nan": return float.NaN;
            }
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Parses a complex number written as "a", "a+bi", "a-bi", "bi" or "i" (j may stand for i; spaces are ignored).</summary>
        public static TCplx StrToCplx(string Value)
        {
            string s = Value.Replace(" ", "").Trim();
            if (s.Length == 0 || (s[s.Length - 1] != 'i' && s[s.Length - 1] != 'j')) return new TCplx(StrToSample(s), 0);
            s = s.Substring(0, s.Length - 1);
            // The imaginary part starts at the last sign that is neither leading nor an exponent sign.
            int k = -1;
            for (int j = s.Length - 1; j > 0; j--)
                if ((s[j] == '+' || s[j] == '-') && s[j - 1] != 'e' && s[j - 1] != 'E') { k = j; break; }
            string re = k < 0 ? "" : s.Substring(0, k), im = k < 0 ? s : s.Substring(k);
            float fim = (im == "" || im == "+") ? 1 : im == "-" ? -1 : StrToSample(im);
            return new TCplx(re == "" ? 0 : StrToSample(re), fim);
        }

        /// <summary>Value formatted with a .NET number format; an empty format gives the shortest exact text.</summary>
        public static string FormatSample(string Format, float Value)
        {
            return Value.ToString(string.IsNullOrEmpty(Format) ? "R" : Format, CultureInfo.InvariantCulture);
        }

        public static string FormatSample(float Value, string Format)
        {
            return FormatSample(Format, Value);
        }

        /// <summary>Real part formatted with ReFormat followed by the imaginary part formatted with ImFormat
        /// (which carries its sign and "i", e.g. "+0.###i;-0.###i"); an empty ImFormat gives "+bi" or "-bi".</summary>
        public static string FormatCplx(TCplx Value, string ReFormat, string ImFormat)
        {
            string im = string.IsNullOrEmpty(ImFormat)
                ? (Value.Im < 0 ? "-" : "+") + FormatSample("", System.Math.Abs(Value.Im)) + "i"
                : FormatSample(ImFormat, Value.Im);
            return FormatSample(ReFormat, Value.Re) + im;
        }
    }
}
