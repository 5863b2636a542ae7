/*
 * Mirrors the OLE FORMATETC fields, kept in native order.
 */
using System;

namespace Quest.MMC.External
{
	public struct FORMATETC
	{
		public ushort cfFormat;
		public IntPtr ptd;
		public uint dwAspect;
		public int lindex;
		public uint tymed; 
	}
}
