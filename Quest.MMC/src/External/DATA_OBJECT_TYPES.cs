using System;

namespace Quest.MMC.External
{
	/// <summary>
	/// Data object types passed to the QueryDataObject methods.
	/// </summary>
	public enum DATA_OBJECT_TYPES
	{
		/// <summary>
		/// Single select scope item.
		/// </summary>
		CCT_SCOPE			= unchecked((int)0x8000),
		/// <summary>
		/// Single select/multi-select. result view item.
		/// </summary>
		CCT_RESULT			= unchecked((int)0x8001),
		/// <summary>
		/// Data object for the snap-in manager.
		/// </summary>
		CCT_SNAPIN_MANAGER	= unchecked((int)0x8002),
		/// <summary>
		/// CCT_UNINITIALIZED is 0xFFFF. QueryDataObject receives these values as uint and compares
		/// them through a cast.
		/// </summary>
		CCT_UNINITIALIZED	= unchecked((int)0xFFFF),
	}
}
