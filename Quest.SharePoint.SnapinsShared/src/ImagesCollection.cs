/*
 * Builds a shared table of 16x16 icons from a named image stream resource. The Icons getter fills
 * it on the first read while it is still null. A temporary ImageList decodes the stream and is
 * disposed once each image has been copied into the table.
 */
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.SnapinsShared
{
	public class ImagesCollection : Component
	{
        private static Hashtable images;

        public static Hashtable Icons
        {
            get
            {
                if (images == null)
                {
                    LoadImages();
                }
                return images;
            }
        }

		private static void LoadImages()
        {
            ImageList iml = new ImageList();

            iml.ImageSize = new Size(16, 16);
            iml.ImageStream = Language.GetImageStream("ESP.Images16.ImageStream");
            iml.TransparentColor = Color.Transparent;

            images = new Hashtable(iml.Images.Count);
            for (int i=0; i<iml.Images.Count; i++)
            {
                // Keys are boxed ints from 0 to Count-1, so lookups need an int key, e.g.
                // Icons[3].
                images.Add(i, iml.Images[i]);
            }

            iml.Dispose();
		}
	}
}
