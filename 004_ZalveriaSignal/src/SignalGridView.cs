/*
 * Shows the lines of the active template in ST as checkable rows of a details-mode ListView, with
 * a combo box choosing which template is active. Selecting a row raises OnUpdateEdits so host edit
 * fields can show it, and deselecting raises OnLineDefinition so the host can store that row. The
 * AutoUpdate flag gates this forwarding. Most methods save the flag through an out parameter and
 * put it back with MtxRestoreUpdate. Template add, copy and delete keep the combo box entries and
 * the templates in ST aligned by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Zalveria.Math.Single.Controls;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single;

namespace Zalveria.Signal
{
    public class SignalGridView: ListView
    {
        ComboBox templateBox;
        /// <summary>
        /// Backing field for ST. MtxNewTemplate checks it for null, while the other template
        /// methods use ST without a check.
        /// </summary>
        internal TStreamTemplates FST;
        /// <summary>
        /// When false, DoOnSelectItem returns without raising either event. It starts as true.
        /// </summary>
        public bool AutoUpdate;

        public event LineDefinitionEventHandler OnLineDefinition;

        public event LineDefinitionEventHandler OnUpdateEdits;

        public event EventHandler OnMtxDataIsDirty;

        public SignalGridView()
        {
            AutoUpdate = true;
            templateBox = null;

            CheckBoxes = true;
            GridLines = true;
            HideSelection = false;
            FullRowSelect = true;
            View = View.Details;
            MultiSelect = false;
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            DoOnSelectItem(e.Item, e.IsSelected);
        }

        /// <summary>
        /// Handlers run with AutoUpdate switched off, so selection changes they cause do not raise
        /// these events again. The previous value is restored afterwards.
        /// </summary>
        public void DoOnSelectItem(ListViewItem Item, bool Selected)
        {
            if (AutoUpdate == false)
            {
                return;
            }
            if (this.IsDisposed)
            {
                return;
            }
            bool Temp;
            // this is very important, we don't mess with the edit field update mechanism...
            MtxDisableUpdate(out Temp);
            if (Selected)
            {
                if (OnUpdateEdits != null) OnUpdateEdits(this, Item.Index, Item);
            }
            else
            {
                if (OnLineDefinition != null) OnLineDefinition(this, Item.Index, Item);
            }
            MtxRestoreUpdate(Temp);
        }

        public ComboBox ComboBox
        {
            get
            {
                return templateBox;
            }
            // Assigning a non-null box hooks its SelectedIndexChanged to DoComboChange, so picking
            // another template rebuilds the rows.
            set
            {
                templateBox = value;
                if (templateBox != null)
                    templateBox.SelectedIndexChanged += DoComboChange;
            }
        }

        /// <summary>
        /// With an empty combo box this does nothing and leaves the rows as they are. Otherwise it
        /// points ST at the selected template and adds one default row per template line without
        /// asking the host. Updates are forced on, so selecting the first row raises OnUpdateEdits
        /// for it. Example: a template of three lines yields three rows, and row 0 is selected.
        /// </summary>
        public void DoComboChange(object sender, EventArgs e)
        {
            if (ComboBox.Items.Count > 0)
            {
                Items.Clear();
                bool Temp;
                MtxEnableUpdate(out Temp); // we want updates here...

                ST.TemplateIndex = ComboBox.SelectedIndex;
                for (int i = 0; i < ST.Template.Count; i++)
                {
                    MtxAddNewLineInternal(false); // build list with defaults...
                }
                if (Items.Count > 0)
                    Items[0].Selected = true;
                OnMtxDataIsDirty?.Invoke(this, EventArgs.Empty);
                MtxRestoreUpdate(Temp);
            }
        }

        /// <summary>
        /// The prompt is prefilled with "Template 1". A name already in the combo box throws. The
        /// rows are cleared afterwards, so the new template starts with nothing shown.
        /// </summary>
        public void MtxNewTemplate()
        {
            if (templateBox != null && FST != null)
            {
                string s = "Template 1";
                if (InputQuery.Show("New template:", "Save this template as:", ref s))
                {
                    if (ComboBox.Items.IndexOf(s) != -1)
                    {
                        throw new Exception("Name already exists!");
                    }
                    ComboBox.SelectedIndex = ComboBox.Items.Add(s); //automatically select new item
                    ST.AddTemplate(s);
                    Items.Clear();
                }
            }
        }

        public void MtxAddNewLine()
        {
            MtxAddNewLineInternal(true);
        }

        /// <summary>
        /// Returns the previous flag through Temp so the caller can hand it to MtxRestoreUpdate.
        /// </summary>
        public void MtxDisableUpdate(out bool Temp)
        {
            Temp = AutoUpdate;
            AutoUpdate = false;
        }

        public void MtxEnableUpdate(out bool Temp)
        {
            Temp = AutoUpdate;
            AutoUpdate = true;
        }

        public void MtxRestoreUpdate(bool Temp)
        {
            AutoUpdate = Temp;
        }

        /// <summary>
        /// Throws when the combo box holds no template name. The new row is added checked. When
        /// GetFromInterface is true, OnLineDefinition lets the host define the row while updates
        /// are off. The final selection runs with the restored flag, so it can raise the selection
        /// events.
        /// </summary>
        protected internal void MtxAddNewLineInternal(bool GetFromInterface)
        {
            if (ComboBox.Items.Count == 0)
            {
                throw new Exception("Define template name first.");
            }
            bool Temp;
            ListViewItem item = new ListViewItem();
            item.Text = Math387.IntToStr(Items.Count);
            item.Checked = true;
            Items.Add(item);

            MtxDisableUpdate(out Temp);
            if (OnLineDefinition != null)
            {
                if (GetFromInterface)
                    OnLineDefinition(this, item.Index, item);
            }
            MtxRestoreUpdate(Temp);

            item.Selected = true;
            item.Focused = true;
        }

        [Browsable(false)]
        public TStreamTemplates ST
        {
            get
            {
                return FST;
            }
            set
            {
                FST = value;
            }
        }

        /// <summary>
        /// With no selection, the last row is selected first, and an empty list throws. The same
        /// index is removed from ST.Template and from the rows, and the rows are renumbered from 1.
        /// Example: deleting index 2 of three rows selects Min(2, 1) = 1. AutoUpdate is set back to
        /// true here, not to its earlier value.
        /// </summary>
        public void MtxDeleteLine()
        {
            if (SelectedItems.Count == 0)
            {
                if (Items.Count == 0)
                {
                    throw new Exception("Nothing to Delete");
                }
                else
                {
                    Items[Items.Count - 1].Selected = true;
                }
            }
            AutoUpdate = false;
            int I = SelectedIndices[0];
            ST.Template.Delete(I);
            Items.Remove(Items[I]);
            MtxRenumber();
            AutoUpdate = true;
            if (Items.Count > 0)
                Items[Math387.Min(I, Items.Count - 1)].Selected = true;
        }

        public void MtxRenumber() // renumber items
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Text = Math387.IntToStr(i + 1);
            }
        }

        /// <summary>
        /// When several templates exist, the selection is first moved off the one being deleted. It
        /// goes to entry 0, or to entry 1 when ST's index is already 0. ST.TemplateIndex is then
        /// re-read from the combo box. Deleting the only template clears the templates, the combo
        /// box and the rows. The final DoComboChange then returns at once because the combo box is
        /// empty.
        /// </summary>
        public void MtxDeleteTemplate()
        {
            AutoUpdate = false;
            if (ComboBox.Items.Count > 1) // maintain one entry...
            {
                int i = ComboBox.SelectedIndex;

                if (ST.TemplateIndex != 0) // see if we're not on zero already - if we don't change it - need to do it in combobox
                    ComboBox.SelectedIndex = 0;
                else
                    ComboBox.SelectedIndex = 1;

                ST.Delete(i); // delete desired template...
                ComboBox.Items.RemoveAt(i);

                ST.TemplateIndex = ComboBox.SelectedIndex;
            }
            else if (ComboBox.Items.Count == 1)
            {
                ST.Delete(0);
                ComboBox.Items.Clear();
                Items.Clear();
            }
            DoComboChange(ComboBox, EventArgs.Empty);
            AutoUpdate = true;
        }

        /// <summary>
        /// Rebuilds the row's cells: the text becomes its 1-based position, and each header follows
        /// as a sub item. Example: the row at index 2 given ("a", "b") shows "3", "a", "b". Headers
        /// are copied first, so later changes to the caller's array do not matter.
        /// </summary>
        public void MtxLineHeader(ListViewItem Item, bool Checked, params string[] Headers)
        {
            if (Headers != null) Headers = (string[])Headers.Clone();
            bool Temp;
            MtxDisableUpdate(out Temp);
            Item.SubItems.Clear();
            Item.Checked = Checked;
            Item.Text = Math387.IntToStr(Item.Index + 1);
            if (Headers != null)
            {
                for (int i = 0; i < Headers.Length; i++)
                {
                    Item.SubItems.Add(Headers[i]);
                }
            }
            MtxRestoreUpdate(Temp);
        }

        /// <summary>
        /// The prompt is prefilled with the current name. Cancelling or keeping the same name does
        /// nothing, and a name already listed throws. ST copies the current template under the new
        /// name before the combo entry is added and selected.
        /// </summary>
        public void MtxSaveAsTemplate()
        {
            string s = ComboBox.Text;
            if (InputQuery.Show("New template:", "Name:", ref s))
            {
                if (s != ComboBox.Text)
                {
                    if (ComboBox.Items.IndexOf(s) != -1)
                    {
                        throw new Exception("Name already exists!");
                    }

                    ST.AddCopyTemplate(s);
                    ComboBox.SelectedIndex = ComboBox.Items.Add(s);
                    DoComboChange(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raises OnUpdateEdits for every row. When a row is selected it goes last, so the edit
        /// fields end up showing it. Example: with four rows and index 1 selected, the order is 0,
        /// 2, 3, 1. Without a handler nothing happens.
        /// </summary>
        public void UpdateDisplay()
        {
            if (this.OnUpdateEdits == null)
                return;
            if (SelectedItems.Count == 0)
            {
                // This sets non-selected items to default
                for (int i = 0; i < Items.Count; i++)
                {
                    this.OnUpdateEdits(this, Items[i].Index, Items[i]);
                }
                return;
            }

            int J = SelectedIndices[0]; // position of selected channel will be updated last
            // items 0 - j will be set to defaults
            for (int i = 0; i < J; i++) // here we use the event (for example in rotation) to set parameters in edit.. - for update, we need to see all items!!!
            {
                this.OnUpdateEdits(this, Items[i].Index, Items[i]);
            }
            for (int i = J + 1; i < Items.Count; i++)
            {
                this.OnUpdateEdits(this, Items[i].Index, Items[i]);
            }
            this.OnUpdateEdits(this, Items[J].Index, Items[J]);
        }
    }
}
