namespace Quest.WizardProcess.Wizard.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Various owner draw modes
	/// </summary>
	[ComVisible(false)]
	public enum OwnerDrawMode
	{
		/// <summary>
		/// Owner draws control area
		/// </summary>
		ControlArea,
		/// <summary>
		/// Owner draws full window area.
		/// </summary>
		FullWindow
	}
}
