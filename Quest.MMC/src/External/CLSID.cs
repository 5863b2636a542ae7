/*
 * COM class identifier layout; Data4 is inlined, so the struct totals 16 bytes.
 */
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	public struct CLSID
	{
		public uint Data1;
		public ushort Data2;
		public ushort Data3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Data4;
	}
}
