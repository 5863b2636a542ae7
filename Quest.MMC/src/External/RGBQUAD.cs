using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// One colour of a bitmap's colour table.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct RGBQUAD
	{
		internal byte rgbBlue;
		internal byte rgbGreen;
		internal byte rgbRed;
		internal byte rgbReserved;
	}
}
