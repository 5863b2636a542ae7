using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Field order mirrors the native menu item. Both strings are marshalled as wide-character
	/// pointers.
	/// </summary>
	public struct CONTEXTMENUITEM
	{
		/// <summary>
		/// Name to be displayed.
		/// </summary>
		[MarshalAs(UnmanagedType.LPWStr)]
		public string strName;

		/// <summary>
		/// Text shown in the status bar for this item.
		/// </summary>
		[MarshalAs(UnmanagedType.LPWStr)]
		public string strStatusBarText;

		/// <summary>
		/// For standard verbs, CCM_COMMANDID_STANDARD_VERB shifted CCM_COMMANDID_SHIFT.
		/// For snapin verbs, the command ID is specified here.
		/// </summary>
		public int lCommandID;

		/// <summary>
		/// The insertion point where the menu item should appear in a ascending order.
		/// </summary>
		public uint lInsertionPointID;

		/// <summary>
		/// Indicates whether a context menu item is enabled or disabled, optionally
		/// checked, etc.
		/// </summary>
		public int fFlags;

		/// <summary>
		/// Indicates whether an item is a submenu, a separator, a default item, or an
		/// insertion point for further extension.
		/// </summary>
		public int fSpecialFlags;
	};
}
