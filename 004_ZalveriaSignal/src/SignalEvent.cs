/*
 * Declares bool-returning buffer callbacks; the output one takes Length by ref, so handlers can
 * change it.
 */
using Zalveria.Math.Single;

namespace Zalveria.Signal
{
    public delegate bool BufferInEvent(object Sender);
    public delegate bool BufferOutEvent(object Sender, ref int Length);
}
