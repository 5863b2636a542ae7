namespace Quest.MMC.External
{
	public enum CONTEXTMENUTYPE_SPECIAL
	{
		/// <summary>
		/// Single bits, combined in fSpecialFlags.
		/// </summary>
		CCM_SPECIAL_SEPARATOR			= 0x00000001,	// Separator
		CCM_SPECIAL_SUBMENU				= 0x00000002,	// SubMenu
		CCM_SPECIAL_DEFAULT_ITEM		= 0x00000004,	// Default item
		CCM_SPECIAL_INSERTION_POINT		= 0x00000008,	// Item is an insertion point for further extensions
		CCM_SPECIAL_TESTONLY			= 0x00000010,	// Test only - don't actually add items
	}
}
