/*
 * Byte-sized trigger placement choices: after, before, center and user, stored as 0 to 3.
 */
namespace Zalveria.Signal
{
    public enum TriggerPosition : byte
    {
        tpAfter = 0x0,
        tpBefore = 0x1,
        tpCenter = 0x2,
        tpUser = 0x3
    }
}
