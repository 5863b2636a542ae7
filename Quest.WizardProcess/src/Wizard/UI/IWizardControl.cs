namespace Quest.WizardProcess.Wizard.UI
{
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a interface for a wizard step
	/// </summary>
	[ComVisible(false)]
	public interface IWizardControl
	{
		/// <summary>
		/// The step name used for data binding
		/// </summary>
		string StepName				{ get; set; }
		
		/// <summary>
		/// Gets/Sets the index of the control
		/// </summary>
		int Index					{ get; set; }

		/// <summary>
		/// The text for the banner
		/// </summary>
		string BannerCaption		{ get; set; }

		/// <summary>
		/// Gets/Sets the caption displayed at the top left of the wizard frame. 
		/// </summary>
		/// <Value>If this value is null or empty , a default value indicating the action is shown</Value>
		string Caption				{ get; set; }

		/// <summary>
		/// The text for the body of the banner
		/// </summary>
		string BannerText			{ get; set; }

		/// <summary>
		/// The image for the top banner area of the control
		/// </summary>
		Image TopBanner				{ get; set; }
		
		/// <summary>
		/// Was the UI Changed?
		/// </summary>
		bool Changed				{ get; }

		/// <summary>
		/// Sets/Gets the enabled status of the control
		/// </summary>
		bool Enabled				{ get; set; }

		/// <summary>
		/// Sets/Gets the visibility of the Wizard control
		/// </summary>
		bool Visible				{ get; set; }

		/// <summary>
		/// Gets/Sets the value indicating the associated help file page
		/// </summary>
		string HelpPageName			{ get; set; }

		/// <summary>
		/// Access to the wizard form where this control has been added to.
		/// </summary>
		IWizardForm WizardForm		{ get; set; }

		/// <summary>
		/// The owner draw mode
		/// </summary>
		OwnerDrawMode OwnerDrawMode	{ get; }

		/// <summary>
		/// Gets a value indicating that this control is an ownerdrawn control
		/// </summary>
		bool OwnerDraw				{ get; }

		/// <summary>
		/// Gets a value indicating whether the control has a banner
		/// </summary>
		bool HasBanner				{ get; }

		/// <summary>
		/// Validates the control for checking against 
		/// and raises the ValidateControl event passing a 
		/// parameter of IsValid to the ValidateControl event.
		/// </summary>
		bool IsValid();

		/// <summary>
		/// Overrides IsValid
		/// </summary>
		/// <param name="validationMode">The validation mode</param>
		/// <returns>bool value indicating if the control is valid</returns>
		bool IsValid(ValidationMode validationMode);

		#region events
		/// <summary>
		/// Event is raised when the control is initialized
		/// </summary>
		event WizardControlEventHandler FirstSelect;

		/// <summary>
		/// Event is raised when the control is about to show
		/// </summary>
		event WizardControlEventHandler Selecting;

		/// <summary>
		/// Event is raised when the control has been displayed
		/// </summary>
		event WizardControlEventHandler Selected;

		/// <summary>
		/// Event is raised when the control is checking the validity of this control
		/// </summary>
		event WizardControlEventHandler ValidateControl;

		/// <summary>
		/// Event is raised when the control is changing its state
		/// </summary>
		event WizardControlEventHandler StateChanged;

		/// <summary>
		/// Event is raised when the control has changed and is used for wizard state management. 
		/// </summary>
		event WizardControlEventHandler StateChangedInternal;

		/// <summary>
		/// Event thrown when the control is deselecting
		/// </summary>
		event WizardControlEventHandler Deselecting;

		/// <summary>
		/// Event thrown when the control is deselected
		/// </summary>
		event WizardControlEventHandler Deselected;

		/// <summary>
		/// Method is called when the control is initialized.
		/// </summary>
		void OnFirstSelect();

		/// <summary>
		/// Method is called when the control has is about to show.
		/// </summary>
		void OnSelecting(WizardControlEventArgs e);

		/// <summary>
		/// Method is called when the control has been shown.
		/// </summary>
		void OnSelected(WizardControlEventArgs e);

		/// <summary>
		/// Method is called when wizard control is hiding
		/// </summary>
		void OnDeselecting(WizardControlEventArgs e);

		/// <summary>
		/// Method is called when wizard control has been hidden
		/// </summary>
		void OnDeselected(WizardControlEventArgs e);
		#endregion

		/// <summary>
		/// Focuses the first control in the control
		/// </summary>
		void SetFocus();
	}
}
