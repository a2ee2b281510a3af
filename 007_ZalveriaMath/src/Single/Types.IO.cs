namespace Zalveria.Math.Single
{
    /// <summary>Storage format of one value in a binary file, stream or buffer.</summary>
    public enum TPrecision : byte
    {
        /// <summary>64-bit floating point.</summary>
        prDouble,
        /// <summary>32-bit floating point.</summary>
        prSingle,
        /// <summary>32-bit signed integer.</summary>
        prInteger,
        /// <summary>16-bit signed integer.</summary>
        prSmallInt,
        /// <summary>8-bit signed integer.</summary>
        prShortInt,
        /// <summary>8-bit unsigned integer.</summary>
        prByte,
        /// <summary>24-bit signed integer (three bytes).</summary>
        prInt24,
        /// <summary>64-bit signed integer.</summary>
        prInt64,
    }

    /// <summary>Byte order of the values in a binary file, stream or buffer.</summary>
    public enum TEndianness : byte
    {
        boLittleEndian,
        boBigEndian,
    }
}
