namespace Quest.WizardProcess.WizardApplication
{
	using Quest.WizardProcess.Wizard.UI;

	/// <summary>
	/// Represents an editor interface that shows the wizard
	/// </summary>
	public interface IEditor
	{
		/// <summary>
		/// Shows the wizard with a parent window
		/// </summary>
		/// <param name="hwnd">The value of the hWindow</param>
		/// <returns>Boolean value indicating if the wizard was successful</returns>
		bool ShowWizard(int hwnd);
	}
}
