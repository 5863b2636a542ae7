/*
 * Mirrors the GDI DIBSECTION layout: the BITMAP header, then the DIB header, three bitfield masks,
 * the section handle and its offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Device independent bitmap section.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct DIBSECTION
	{
		internal BITMAP dsBm;
		internal BITMAPINFOHEADER dsBmih;
		internal uint dsBitfields0;
		internal uint dsBitfields1;
		internal uint dsBitfields2;
		internal IntPtr dshSection;
		internal uint dsOffset;
	}
}
