/*
 * Declares a handler type that receives the sender, a line index and its ListView row.
 */
using System.Windows.Forms;

namespace Zalveria.Signal
{
    public delegate void LineDefinitionEventHandler(object Sender, int LineIndex, ListViewItem Item);
}
