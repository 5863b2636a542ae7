using System;

namespace Quest.MMC.External
{
	/// <summary>
	/// Context Menu Flags - Indicates which insertion points allow menu items.
	/// </summary>
	public enum CONTEXTMENUTYPE
	{
		/// <summary>
		/// Insertion point is available to insert menu items in the TOP group.
		/// </summary>
		CCM_INSERTIONALLOWED_TOP	= 0x00000001,
		/// <summary>
		/// Insertion point is available to insert menu items in the NEW group.
		/// </summary>
		CCM_INSERTIONALLOWED_NEW	= 0x00000002,
		/// <summary>
		/// Insertion point is available to insert menu items in the TASK group.
		/// </summary>
		CCM_INSERTIONALLOWED_TASK	= 0x00000004,
		/// <summary>
		/// Insertion point is available to insert menu items in the VIEW group.
		/// </summary>
		CCM_INSERTIONALLOWED_VIEW	= 0x00000008,
	}
}
