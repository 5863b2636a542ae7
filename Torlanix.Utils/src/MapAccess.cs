/*
 * Access-right values for a file mapping view, named per right.
 */
namespace Torlanix.Utils
{
	public enum MapAccess
	{
		FileMapCopy = 0x0001,
		FileMapWrite = 0x0002,
		FileMapRead = 0x0004,
		FileMapAllAccess = 0x001f,
	}
}
