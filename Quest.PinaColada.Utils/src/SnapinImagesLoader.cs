/*
 * Copies icon sets from the component's embedded resources into the shared SnapinImageList scope
 * and result collections and into a static table of 32x32 images. The static getters create a
 * temporary loader and call LoadImages the first time the shared storage is empty, so callers
 * never need to build an instance themselves. The 16x16 lists are appended in a fixed order, and
 * that order decides which position each image gets.
 */
using System.ComponentModel;
using System.Drawing;


namespace Quest.PinaColada.Utils
{
	using Quest.MMC.Images;

	/// <summary>
	/// Summary description for SnapinImagesLoader.
	/// </summary>
	public class SnapinImagesLoader : System.ComponentModel.Component
	{
		private System.Windows.Forms.ImageList imgESPSnap16;
		private System.Windows.Forms.ImageList imgReportSnap;
		private System.Windows.Forms.ImageList imgRootSnap;
		/// <summary>
		/// Static and shared by all instances; keys are boxed int positions in imgAllSnaps32, so
		/// GetImage32 casts its enum to int to look an image up.
		/// </summary>
		private static System.Collections.Hashtable images32;
		private System.Windows.Forms.ImageList imgMigrSnap16;
		private System.Windows.Forms.ImageList imgAllSnaps32;
		private System.ComponentModel.IContainer components;

		public SnapinImagesLoader(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public SnapinImagesLoader()
		{
			InitializeComponent();
		}

		// get method for 16x16 images
		public static object GetImage16(ImageIndex16 item)
		{
			// Loading happens only when both collections are empty; if anything else has already
			// put images into either one, this loader adds nothing.
			if ((SnapinImageList.ScopeImages.Count == 0) && (SnapinImageList.ResultImages.Count == 0))
			{
				SnapinImagesLoader sil = new SnapinImagesLoader();
				sil.LoadImages();
			}
			// The enum value is used directly as a position in ScopeImages. The lists are
			// concatenated ESP, Report, Root, Migr, so with 4 ESP images the first Report image
			// sits at position 4.
			return SnapinImageList.ScopeImages[(int)item];
		}

		// get method for 32x32 images
		public static object GetImage32(ImageIndex32 item)
		{
			// This also covers a table that exists but is empty; images32 is null until LoadImages
			// runs once.
			if ((images32 == null) || (images32.Count == 0))
			{
				SnapinImagesLoader sil = new SnapinImagesLoader();
				sil.LoadImages();
			}
			return images32[(int)item];
		}

		/// <summary>
		/// Appends to ScopeImages and ResultImages without clearing them, so each call adds a full
		/// extra copy; the getters call this only when the shared storage is empty.
		/// </summary>
		public void LoadImages()
		{
			for (int i = 0; i < imgESPSnap16.Images.Count; i ++)
			{
				SnapinImageList.ScopeImages.Add(imgESPSnap16.Images[i]);
				SnapinImageList.ResultImages.Add(imgESPSnap16.Images[i]);
			}
			for (int i = 0; i < imgReportSnap.Images.Count; i ++)
			{
				SnapinImageList.ScopeImages.Add(imgReportSnap.Images[i]);
				SnapinImageList.ResultImages.Add(imgReportSnap.Images[i]);
			}
			for (int i = 0; i < imgRootSnap.Images.Count; i ++)
			{
				SnapinImageList.ScopeImages.Add(imgRootSnap.Images[i]);
				SnapinImageList.ResultImages.Add(imgRootSnap.Images[i]);
			}
			for (int i = 0; i < imgMigrSnap16.Images.Count; i ++)
			{
				SnapinImageList.ScopeImages.Add(imgMigrSnap16.Images[i]);
				SnapinImageList.ResultImages.Add(imgMigrSnap16.Images[i]);
			}

			if (images32 == null)
			{
				images32 = new System.Collections.Hashtable();
			}
			
			// The 32x32 table is filled only once; later calls leave it as it is.
			if (images32.Count == 0)
			{
				for (int i = 0; i < imgAllSnaps32.Images.Count; i ++)
				{
					images32.Add(i, imgAllSnaps32.Images[i]);
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SnapinImagesLoader));
			this.imgESPSnap16 = new System.Windows.Forms.ImageList(this.components);
			this.imgReportSnap = new System.Windows.Forms.ImageList(this.components);
			this.imgRootSnap = new System.Windows.Forms.ImageList(this.components);
			this.imgMigrSnap16 = new System.Windows.Forms.ImageList(this.components);
			this.imgAllSnaps32 = new System.Windows.Forms.ImageList(this.components);
			// 
			// imgESPSnap16
			// 
			this.imgESPSnap16.ImageSize = new System.Drawing.Size(16, 16);
			this.imgESPSnap16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgESPSnap16.ImageStream")));
			this.imgESPSnap16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imgReportSnap
			// 
			this.imgReportSnap.ImageSize = new System.Drawing.Size(16, 16);
			this.imgReportSnap.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgReportSnap.ImageStream")));
			this.imgReportSnap.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imgRootSnap
			// 
			this.imgRootSnap.ImageSize = new System.Drawing.Size(16, 16);
			this.imgRootSnap.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgRootSnap.ImageStream")));
			this.imgRootSnap.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imgMigrSnap16
			// 
			this.imgMigrSnap16.ImageSize = new System.Drawing.Size(16, 16);
			this.imgMigrSnap16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMigrSnap16.ImageStream")));
			this.imgMigrSnap16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imgAllSnaps32
			// 
			this.imgAllSnaps32.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.imgAllSnaps32.ImageSize = new System.Drawing.Size(32, 32);
			this.imgAllSnaps32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgAllSnaps32.ImageStream")));
			this.imgAllSnaps32.TransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion
	}
}
