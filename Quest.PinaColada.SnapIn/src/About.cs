/*
 * Supplies the About information MMC shows for the snap-in: an empty description, company and
 * version strings, icons and a mask colour. The AboutRegistration attribute holds the same GUID as
 * RootSnapin's Guid attribute, which ties this About object to that snap-in. Every image getter
 * wraps a loaded image in a new Bitmap on each call.
 */
using System;
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Runtime.InteropServices;

using Quest.MMC.Utils;

using Quest.MMC;
using Quest.MMC.Menu;
using Quest.MMC.External;
using Quest.PinaColada.Utils;
using mshtml;

using Quest.PinaColada.ConfigurationStorage;
using SHDocVw;


namespace Quest.PinaColada.SnapIn
{
	[
		Guid( "45E2C0B1-8DD0-4bf7-9426-F3A88E35ADB2" ),
		AboutRegistration( "2E556C42-A295-4b56-AFCF-813D0F8E1845" )
	]
	public class About : SnapinAbout
	{
		public About() {}

		public override string Description
		{
			get{ return "";}
		}
		public override string Company
		{
			get{ return "Quest Software";}
		}
		public override string Version
		{
			get{ return "1.0.106.0";}
		}

		/// <summary>
		/// The about image and the large image both use the same 32-pixel image. The two small
		/// images share one 16-pixel image, so the icon does not change when the node opens.
		/// </summary>
		public override Bitmap AboutImage
		{ 
			get
			{
                return new Bitmap((Image)SnapinImagesLoader.GetImage32(ImageIndex32.Shanghai180));
			}
		}

        public override Bitmap SmallImage
        { 
			get
			{
                return new Bitmap((Image)SnapinImagesLoader.GetImage16(ImageIndex16.Shanghai));
			}
		}
        public override Bitmap SmallImageOpen
        {
            get
            {
                return new Bitmap((Image)SnapinImagesLoader.GetImage16(ImageIndex16.Shanghai));
            }
        }

        public override Bitmap LargeImage
        { 
			get
			{
                return new Bitmap((Image)SnapinImagesLoader.GetImage32(ImageIndex32.Shanghai180));
			}
		}

		/// <summary>
		/// Black is the colour the console treats as transparent in these images.
		/// </summary>
		public override Color Mask
		{
			get { return Color.Black;}
		}
	}
}
