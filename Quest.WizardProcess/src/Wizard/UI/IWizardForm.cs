namespace Quest.WizardProcess.Wizard.UI
{
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// The wizard frame as its pages and mediator see it. Its members may be called from any thread.
	/// </summary>
	[ComVisible(false)]
	public interface IWizardForm : IWin32Window
	{
		/// <summary>
		/// Raised when the user presses Finish; Cancel keeps the wizard open
		/// </summary>
		event WizardControlEventHandler Finishing;

		/// <summary>
		/// Jumps to a page, raising the move event of the page that is left but not validating it
		/// </summary>
		/// <param name="index">The index of the page in the wizard</param>
		void SelectStep(int index);

		/// <summary>
		/// Enables or disables a button until the next page is shown
		/// </summary>
		/// <param name="button">The button</param>
		/// <param name="enabled">True to enable it</param>
		void SetButtonEnabled(WizardButtonType button, bool enabled);

		/// <summary>
		/// Stops the user from leaving the page (Back, Next and Finish) until unlocked
		/// </summary>
		void LockSelectedControl();

		/// <summary>
		/// Lets the user leave the page again
		/// </summary>
		void UnlockSelectedControl();
	}
}
