namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A text box for wizard pages
	/// </summary>
	[ComVisible(false)]
	public class TextBox : System.Windows.Forms.TextBox
	{
	}

	/// <summary>
	/// A button for wizard pages
	/// </summary>
	[ComVisible(false)]
	public class Button : System.Windows.Forms.Button
	{
	}

	/// <summary>
	/// A list box for wizard pages
	/// </summary>
	[ComVisible(false)]
	public class List : System.Windows.Forms.ListBox
	{
	}

	/// <summary>
	/// A list view for wizard pages
	/// </summary>
	[ComVisible(false)]
	public class ListView : System.Windows.Forms.ListView
	{
	}

	/// <summary>
	/// A radio button for wizard pages
	/// </summary>
	[ComVisible(false)]
	public class RadioButton : System.Windows.Forms.RadioButton
	{
	}
}
