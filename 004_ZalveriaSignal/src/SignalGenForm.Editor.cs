using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public partial class SignalGenForm
    {
        /// <summary>
        /// Shows the generator Source: the combo lists its templates, with the current one chosen,
        /// and the grid its lines (the combo change fills them in and selects the first). With
        /// CreateBackup (when the editor opens) Backup takes the settings Cancel restores; after a
        /// load of settings only the display is rebuilt.
        /// </summary>
        public void UpdateEditor(TMtxComponent Source, bool CreateBackup)
        {
            SG = Source as TSignalGenerator;
            if (CreateBackup)
            {
                Backup.Assign(SG);
            }
            SG.set_OnDisplayUpdate(UpdateDisplay);
            signalBox.ST = SG.Sounds;
            int index = SG.Sounds.TemplateIndex;
            templateCombo.Items.Clear();
            for (int i = 0; i < SG.Sounds.Templates.Count; i++)
            {
                templateCombo.Items.Add(SG.Sounds.Templates.get_Strings(i));
            }
            if (templateCombo.Items.Count > 0)
            {
                templateCombo.SelectedIndex = Math387.EnsureRange(0, index, templateCombo.Items.Count - 1);
            }
            continuousToolStripMenuItem.Checked = SG.Continuous;
            UpdateDisplay(SG);
        }

        /// <summary>
        /// UpdateEditor fills and selects the rows before the form has its window, and Mono's
        /// ListView then keeps every row selected; with the window made they are built again, so
        /// one row is selected.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            signalBox.DoComboChange(null, e);
        }
    }
}
