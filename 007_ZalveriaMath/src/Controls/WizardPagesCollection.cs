/*
 * Holds a wizard's pages as a typed list and keeps the owning Wizard's SelectedIndex in step with
 * changes. Every insert, whether through Add, AddRange or Insert, selects the page just placed. A
 * removal moves the selection only when the removed page was the selected one.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Collections;

using Zalveria.Math.Single.Controls;

namespace Zalveria.Math.Controls
{
	public class WizardPagesCollection : System.Collections.CollectionBase
	{
		Wizard owner;
		internal WizardPagesCollection(Wizard owner) { this.owner = owner; }
		public WizardPage this[int index] {
			get { return (WizardPage) List[index]; }
			set { List[index] = value; }
		}
		public int Add(WizardPage value)
		{
			int index = List.Add(value);
			return index;
		}

		public void AddRange(WizardPage[] pages)
		{
			foreach (WizardPage page in pages) Add(page);
		}

		public int IndexOf(WizardPage value)
		{
			return List.IndexOf(value);
		}
		public void Insert(int index, WizardPage value)
		{
			List.Insert(index, value);
		}
		public void Remove(WizardPage value)
		{
			List.Remove(value);
		}
		public bool Contains(WizardPage value)
		{
			return List.Contains(value);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			owner.SelectedIndex = index;
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			// Example: with three pages and index 2 selected, removing it leaves two pages, so the
			// selection falls back to index 1. Removing the only page sets it to -1.
			if (owner.SelectedIndex == index)
			{
				if (index < InnerList.Count)
				{
					owner.SelectedIndex = index;
				}
				else
				{
					owner.SelectedIndex = InnerList.Count - 1;
				}
			}
		}
	}
}
