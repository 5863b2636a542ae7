/*
 * Supplies the about-box data that MMC requests through ISnapinAbout. The virtual properties
 * return empty strings, null images and a black mask by default, and subclasses override them. The
 * Get methods convert whatever the properties return into CoTaskMem strings and GDI handles for
 * the console.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Quest.MMC.External;
using Quest.MMC.Utils;

namespace Quest.MMC
{
	public class SnapinAbout : ISnapinAbout
	{
		public SnapinAbout()
		{
		}

		/// <summary>
		/// Override to supply text; the empty default still yields a valid allocated empty string.
		/// </summary>
		public virtual string Description
		{
			get
			{
				return "";
			}
		}

		public virtual string Company
		{
			get
			{
				return "";
			}
		}

		public virtual string Version
		{
			get
			{
				return "";
			}
		}

		public virtual Bitmap AboutImage
		{
			get
			{
				return null;
			}
		}

		public virtual Bitmap SmallImage
		{
			get
			{
				return null;
			}
		}

		public virtual Bitmap SmallImageOpen
		{
			get
			{
				return null;
			}
		}

		public virtual Bitmap LargeImage
		{
			get
			{
				return null;
			}
		}

		public virtual Color Mask
		{
			get
			{
				return Color.Black;
			}
		}

		public void GetSnapinDescription(out IntPtr lpDescription)
		{
			// Allocated with CoTaskMem, so under COM rules the receiving caller frees it.
			lpDescription = Marshal.StringToCoTaskMemUni(this.Description);
		}

		public void GetProvider(out IntPtr pName)
		{
			pName = Marshal.StringToCoTaskMemUni(this.Company);
		}

		public void GetSnapinVersion(out IntPtr lpVersion)
		{
			lpVersion = Marshal.StringToCoTaskMemUni(this.Version);
		}

		public void GetSnapinImage(out IntPtr hAppIcon)
		{
			hAppIcon = ImageLoader.GetGraphicObjectHandle(this.AboutImage);
		}

		public void GetStaticFolderImage(out IntPtr hSmallImage, out IntPtr hSmallImageOpen, out IntPtr hLargeImage, out uint cMask)
		{
			// Each image is converted separately, so overriding one leaves the others at their
			// defaults.
			hSmallImage = ImageLoader.GetCompatibleBitmap(this.SmallImage);
			hSmallImageOpen = ImageLoader.GetCompatibleBitmap(this.SmallImageOpen);
			hLargeImage = ImageLoader.GetCompatibleBitmap(this.LargeImage);

			// ToWin32 gives the COLORREF layout, so the default Color.Black gives cMask 0x00000000.
			cMask = (uint)ColorTranslator.ToWin32(Mask);
		}
	}
}
