namespace Quest.MMC.External
{
	/// <summary>
	/// Primary insertion point namespace definition.
	/// </summary>
	public enum CONTEXTMENUTYPE_PRIMARY
	{
		/// <summary>
		/// These values exceed int.MaxValue, so unchecked casts are required. The high bits mark
		/// the group, and the low five bits index a CCM_INSERTIONALLOWED flag.
		/// </summary>
		CCM_INSERTIONPOINTID_MASK_SPECIAL			= unchecked((int)0xFFFF0000),	// Special CCM_SPECIAL* values
		CCM_INSERTIONPOINTID_MASK_SHARED			= unchecked((int)0x80000000),	// Shared group
		CCM_INSERTIONPOINTID_MASK_CREATE_PRIMARY	= 0x40000000,	// Primary extension group
		CCM_INSERTIONPOINTID_MASK_ADD_PRIMARY		= 0x20000000,	// Primary extension group
		CCM_INSERTIONPOINTID_MASK_ADD_3RDPARTY		= 0x10000000,	// Third party extension group
		CCM_INSERTIONPOINTID_MASK_RESERVED			= 0x0FFF0000,	// Reserved
		CCM_INSERTIONPOINTID_MASK_FLAGINDEX			= 0x0000001F,	// index for CCM_INSERTIONALLOWED_ flags

		/// <summary>
		/// Shared 0x80000000 plus primary 0x20000000 gives 0xA0000000. The low bits 0..3 select
		/// TOP, NEW, TASK or VIEW, so NEW's index 1 matches flag 1&lt;&lt;1 = 0x2.
		/// </summary>
		CCM_INSERTIONPOINTID_PRIMARY_TOP			= unchecked((int)0xA0000000),	//!< Place holder for top item (add only)
		CCM_INSERTIONPOINTID_PRIMARY_NEW			= unchecked((int)0xA0000001),	//!< Place holder for new item (add only)
		CCM_INSERTIONPOINTID_PRIMARY_TASK			= unchecked((int)0xA0000002),	//!< Place holder for task item (add only)
		CCM_INSERTIONPOINTID_PRIMARY_VIEW			= unchecked((int)0xA0000003),	//!< Place holder for view item (add only)
		/// <summary>
		/// Shared plus third party gives the 0x90000000 base.
		/// </summary>
		CCM_INSERTIONPOINTID_3RDPARTY_NEW			= unchecked((int)0x90000001),	//!< Place holder for new item (add only)
		CCM_INSERTIONPOINTID_3RDPARTY_TASK			= unchecked((int)0x90000002),	//!< Place holder for task item (add only)

		CCM_INSERTIONPOINTID_ROOT_MENU				= unchecked((int)0x80000000),	//!< Place holder for root menu for extension snap-ins (add only)
	};
}
