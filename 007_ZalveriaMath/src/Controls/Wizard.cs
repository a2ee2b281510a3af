using System.ComponentModel;
using System.Windows.Forms;

namespace Zalveria.Math.Controls
{
	/// <summary>
	/// Control that shows one of its pages at a time: the page at SelectedIndex fills the control.
	/// </summary>
	public class Wizard : UserControl
	{
		private readonly WizardPagesCollection pages;
		private int selectedIndex = -1;

		public Wizard()
		{
			pages = new WizardPagesCollection(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WizardPagesCollection Pages
		{
			get { return pages; }
		}

		/// <summary>Index of the page shown; -1 shows none.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				WizardPage page = value >= 0 ? pages[value] : null;
				selectedIndex = value;
				SuspendLayout();
				Controls.Clear();
				if (page != null)
				{
					page.Dock = DockStyle.Fill;
					Controls.Add(page);
				}
				ResumeLayout();
			}
		}

		/// <summary>The page shown, or null.</summary>
		[Browsable(false)]
		public WizardPage SelectedPage
		{
			get { return selectedIndex >= 0 ? pages[selectedIndex] : null; }
		}
	}

	/// <summary>A page of a Wizard.</summary>
	public class WizardPage : Panel
	{
		[DefaultValue(WizardPageStyle.Standard)]
		public WizardPageStyle Style { get; set; }
	}
}
