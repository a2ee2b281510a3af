namespace Zalveria.Math.Controls
{
	/// <summary>
	/// Defines what the WizardPage should look like or do.
	/// </summary>
	public enum WizardPageStyle
	{
		/// <summary>
		/// Standard WizardPage
		/// </summary>
		Standard,
		/// <summary>
		/// The first page of the Wizard.
		/// </summary>
		Welcome,
		/// <summary>
		/// The last page of the Wizard.
		/// </summary>
		Finish,
		/// <summary>
		/// A user page
		/// </summary>
		Custom
	}
}
