using System;
using System.Runtime.InteropServices;
using Quest.MMC.Utils;

namespace Quest.MMC
{
	/// <summary>
	/// Extension snap-in base. The attributes below make regasm call these methods, which hide the
	/// inherited static methods of the same names.
	/// </summary>
	public class ExtensionSnapinView : SnapinView
	{
		public ExtensionSnapinView()
		{
		}

		/// ------------------------------------------------------------
		/// <summary>
		/// Called when regasm is run on the assembly this class is defined
		/// in.  Writes the registry entries for the extension snap-in.
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterSnapIn(System.Type type)
		{
			// Registers with SnapinType.Extension.
			Common.RegisterSnapin(type, SnapinType.Extension);
		}

		/// ------------------------------------------------------------
		/// <summary>
		/// Called when regasm /u is run on the assembly this class is defined
		/// in.  Removes the registry entries of the extension snap-in.
		/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterSnapIn(System.Type type)
		{
			Common.UnregisterSnapin(type, SnapinType.Extension);
		}
	}
}
