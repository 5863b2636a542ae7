/*
 * Managed mirror of the GDI BITMAP header, with fields in native order so sequential layout
 * matches the unmanaged struct.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// GDI bitmap header.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct BITMAP
	{
		internal int bmType;
		internal int bmWidth;
		internal int bmHeight;
		internal int bmWidthBytes;
		internal ushort bmPlanes;
		internal ushort bmBitsPixel;
		internal IntPtr bmBits;
	}
}
