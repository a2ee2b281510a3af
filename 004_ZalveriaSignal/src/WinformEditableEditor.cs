using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Signal
{
    /// <summary>
    /// Designer of a signal component: the Edit verb and the default action call DisplayDialog,
    /// which a descendant overrides to open the dialog of the designed Component.
    /// </summary>
    public class WinformEditableEditor : MtxComponentEditor
    {
    }

    /// <summary>
    /// Designer of a list of signal components: its dialog edits the item at ItemIndex (ComponentItem).
    /// </summary>
    public class WinformEditableEditorList : WinformEditableEditor
    {
        /// <summary>Index of the list item the dialog edits.</summary>
        public int ItemIndex;

        /// <summary>The item at ItemIndex of the designed list; null when the list has no such item.</summary>
        public TMtxComponent ComponentItem()
        {
            TMtxComponentList list = Component as TMtxComponentList;
            return list != null && ItemIndex >= 0 && ItemIndex < list.Count ? list.Items[ItemIndex] : null;
        }
    }
}
