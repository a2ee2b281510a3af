/*
 * Byte-sized trigger type choices: none, single and auto, stored as 0 to 2.
 */
namespace Zalveria.Signal
{
    public enum TriggerType : byte
    {
        trNone = 0x0,
        trSingle = 0x1,
        trAuto = 0x2
    }
}
