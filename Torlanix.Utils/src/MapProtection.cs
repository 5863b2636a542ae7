/*
 * Flag set that combines page protection values with section attribute values for memory mappings.
 */
using System;
namespace Torlanix.Utils
{
	[Flags]
	public enum MapProtection
	{
		PageNone = 0x00000000,
		PageReadOnly = 0x00000002,
		PageReadWrite = 0x00000004,
		PageWriteCopy = 0x00000008,
		SecImage = 0x1000000,
		SecReserve = 0x04000000,
		SecCommit = 0x08000000,
		SecNoCache = 0x10000000
	}
}
