using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Quest.MMC;
using Quest.MMC.Utils;
using Quest.PinaColada.Utils;

namespace Quest.PinaColada.SharepointsSnapIn
{
	/// <summary>
	/// Responsible for "About" dialog. Gives information about snap-in.
	/// </summary>
	[GuidAttribute("56E13A39-1A2C-4fe8-A765-997A61D0F2AF")]
	[AboutRegistration("B219CFED-BAFC-4317-9C29-58970536C0EC")]
	public class About
		: SnapinAbout
	{
		/// <summary>
		/// Kept public and parameterless so the class can be created through its registered GUID
		/// without any arguments.
		/// </summary>
		public About()
		{
		}

		#region Overrides of SnapinAbout

		/// <summary>
		/// Snap-in provider
		/// </summary>
		public override string Company
		{
			get { return "Contoso Ltd"; }
		}

		/// <summary>
		/// Short description of snap-in.
		/// </summary>
		public override string Description
		{
			// Returns an empty string rather than null, so the dialog shows no description text.
			get { return ""; }
		}

		/// <summary>
		/// Version of snap-in 
		/// </summary>
		public override string Version
		{
			// The version is a fixed string that is not read from the assembly, so it must be
			// updated by hand at each release.
			get { return "1.0.106.0"; }
		}

		/// <summary>
		/// Snap-in icon in the About dialog box.
		/// </summary>
		public override Bitmap AboutImage
		{
			get { return (Bitmap)SnapinImagesLoader.GetImage32(ImageIndex32.SnapIn32); }
		}

		/// <summary>
		/// Large snap-in icon.
		/// </summary>
		public override Bitmap LargeImage
		{
			// Uses the same 32-pixel image as AboutImage, so changing the SnapIn32 entry changes
			// both icons.
			get { return (Bitmap)SnapinImagesLoader.GetImage32(ImageIndex32.SnapIn32); }
		}

		/// <summary>
		/// Small snap-in icon.
		/// </summary>
		public override Bitmap SmallImage
		{
			get { return (Bitmap)SnapinImagesLoader.GetImage16(ImageIndex16.SnapIn); }
		}

		/// <summary>
		/// Small snap-in icon used for open snap-in. Same picture as <see cref="SmallImage"/>.
		/// </summary>
		public override Bitmap SmallImageOpen
		{
			// Same 16-pixel image as SmallImage; the open and closed states look the same.
			get { return (Bitmap)SnapinImagesLoader.GetImage16(ImageIndex16.SnapIn); }
		}

		#endregion
	}

}
