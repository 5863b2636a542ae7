using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// A scope (tree) item, fields in the native order. mask holds SDI flags; displayname is a
	/// UTF-16 string pointer or MMC_CALLBACK; ID is the item's handle, which the console writes
	/// on InsertItem.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SCOPEDATAITEM
	{
		public uint mask;
		public IntPtr displayname;
		public int nImage;
		public int nOpenImage;
		public uint nState;
		public int cChildren;
		public int lParam;
		public int relativeID;
		public int ID;
	}

	/// <summary>
	/// The RESULTDATAITEM.mask flags.
	/// </summary>
	public sealed class RDI
	{
		public const uint STR = Constants.RDI_STR;
		public const uint IMAGE = Constants.RDI_IMAGE;
		public const uint PARAM = Constants.RDI_PARAM;
	}
}
