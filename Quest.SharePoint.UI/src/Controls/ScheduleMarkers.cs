using System;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// The schedule of a task run when the system starts; it has no settings.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public struct SystemStartup
	{
	}

	/// <summary>
	/// The schedule of a task run when a user logs on; it has no settings.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public struct Logon
	{
	}
}
