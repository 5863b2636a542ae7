/*
 * Managed mirror of the Win32 BITMAPINFOHEADER; Pack = 1 keeps out padding, so the fields total 40
 * bytes.
 */
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Device independent bitmap header.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	internal struct BITMAPINFOHEADER
	{
		/// <summary>
		/// Win32 readers expect biSize to hold this structure's size, 40.
		/// </summary>
		internal int biSize;
		internal int biWidth;
		internal int biHeight;
		internal ushort biPlanes;
		internal ushort biBitCount;
		internal uint biCompression;
		internal uint biSizeImage;
		internal int biXPelsPerMeter;
		internal int biYPelsPerMeter;
		internal uint biClrUsed;
		internal uint biClrImportant;
	}
}
