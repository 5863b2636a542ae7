using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Device independent bitmap information.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	internal struct BITMAPINFO
	{
		/// <summary>
		/// Only one RGBQUAD follows the header, so there is no room for a larger color table.
		/// </summary>
		internal BITMAPINFOHEADER bmiHeader;
		internal RGBQUAD bmiColors;
	}
}
