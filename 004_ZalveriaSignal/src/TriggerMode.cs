/*
 * Byte-sized trigger condition choices: crossing, above/below and peak, stored as 0 to 2.
 */
namespace Zalveria.Signal
{
    public enum TriggerMode : byte
    {
        trCrossing = 0x0,
        trAboveBelow = 0x1,
        trPeak = 0x2
    }
}
