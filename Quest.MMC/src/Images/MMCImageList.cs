using System;
using System.Collections;
using System.Drawing; //this should only be imported in classes which must do work with Icons
using Quest.MMC.External;

namespace Quest.MMC.Images
{
	/// <summary>
	/// Base class for loaders that copy images into a console image list by index.
	/// </summary>
	public abstract class CommonImageLoader
	{			

		private IImageList m_imageList = null;

		/// <summary>
		/// This is the default constructor.
		/// </summary>
		/// <param name="imageList">
		/// The actual live MMC IImageList object (or a simulation of it).
		/// </param>
		public CommonImageLoader(IImageList imageList)
		{
			m_imageList = imageList;
		}

		/// <summary>
		/// The actual live MMC IImageList object (or a simulation of it).
		/// </summary>
		public IImageList MMCImageList
		{
			get
			{
				return m_imageList;
			}
		}

		/// <summary>
		/// This method will load the specified image into the container at the 
		/// specified index.  This method will overwrite an image at the specified
		/// index if one already exists.
		/// </summary>
		/// <param name="imageList">The container in which the image will be stored.</param>
		/// <param name="obj">The image which will be stored.  
		///		This can currently be a System.Drawing.Icon or System.Drawing.Bitmap object.</param>
		/// <param name="index">The index at which the image will be stored.</param>
		protected void LoadImage(Quest.MMC.External.IImageList imageList, object obj, int index)
		{
			// A handle created from a Bitmap is destroyed after it is set, so this relies on the image list
			// keeping its own copy of the image.
			try
			{
				// For an Icon this is the handle owned by that Icon, so it is not destroyed here.
				System.IntPtr hIcon = GetGraphicObjectHandle(obj);
				imageList.ImageListSetIcon(hIcon, index);
			  if (obj is Bitmap)
			    External.GlobalFunctions.DestroyIcon(hIcon);
			}
			catch {} //eat it -- icon not found
		}

		/// <summary>
		/// This function takes a bitmap or an icon and returns the handle to the graphic object.
		/// </summary>
		/// <param name="obj">This is the bitmap or icon.</param>
		/// <returns>The handle to the graphic object, or IntPtr.Zero for any other type.</returns>
		public static System.IntPtr GetGraphicObjectHandle(object obj)
		{
			System.IntPtr returnVal = System.IntPtr.Zero;
			if(obj is Icon)
				returnVal = (obj as Icon).Handle;
			else if(obj is Bitmap)
				returnVal = (obj as Bitmap).GetHicon();
			return returnVal;
		}

    /// <summary>
    /// For a Bitmap this creates a new handle and then destroys it right away, so it frees nothing
    /// the Bitmap already held; for an Icon it destroys the Icon's own handle.
    /// </summary>
    public static void DeleteImages(object image)
    {
      if (image != null)
      {
        IntPtr ptr = CommonImageLoader.GetGraphicObjectHandle(image);
        if (ptr != IntPtr.Zero)
        {
          GlobalFunctions.DestroyIcon(ptr);
        }
      }

    }

		
		/// <summary>
		/// This function is used by derived classes to load the scope images into
		/// the appropriate IImageList in MMC
		/// </summary>
		public abstract void LoadScopeImages();

		/// <summary>
		/// This function is used by derived classes to load the result images into
		/// the appropriate IImageList in MMC
		/// </summary>
		/// <param name="scopeItem">The current scope item (SnapinNode).</param>
		public abstract void LoadResultImages(SnapinNode scopeItem);

	}

  /// <summary>
  /// This is the singleton container for the result and scope images.
  /// Only one instance of the images for a given type will be loaded at a time.
  /// To get the current instance of a set of images use the static properties ScopeImages
  /// and ResultImages.
  /// </summary>
  public sealed class SnapinImageList : System.Collections.CollectionBase
	{
		///////////////////
		// CONSTRUCTORS
		//

    /// <summary>
    /// This is the default constructor.
    /// </summary>
    public SnapinImageList()
    {
		}
		///////////////////
		// PUBLIC PROPERTIES
		//

    public object this[int i]
    {
      get
      {
        return InnerList[i];
      }
    }

		///////////////////
		// PUBLIC METHODS
		//

    public int Add(object image)
    {
      return InnerList.Add(image);
		}

    public void Remove(int i)
    {
      InnerList.RemoveAt(i);
		}

		///////////////////
		// PROTECTED/PRIVATE STUFF
		//

    //local vars to hold 'static' copies of the scope and result images
    private static SnapinImageList s_scopeImages = null;
    private static SnapinImageList s_resultImages = null;

    /// <summary>
    /// This property returns the singleton instance of scope images
    /// </summary>
    public static SnapinImageList ScopeImages
    {
      get
      {
        // Lazily created and not thread-safe, so two threads reading this at the same time could
        // each create a separate list.
        if (s_scopeImages == null)
          s_scopeImages = new SnapinImageList();
        return s_scopeImages;
      }
    }

    /// <summary>
    /// This property returns the singleton instance of result images
    /// </summary>
    public static SnapinImageList ResultImages
    {
      get
      {
        if (s_resultImages == null)
          s_resultImages = new SnapinImageList();
        return s_resultImages;
      }
    }
  }

/////////////////////////////////////////////////
// class: StaticImageLoader
//

  /// <summary>
  /// This class represents a static contruct to load all images for a snapin
  /// into the MMC.
  /// Note: Due to the nature of the MMC IImageList object, images can only be loaded
  /// at one index.  This means that loading the same index again will overwrite
  /// the previous image at that index.
  /// </summary>
  public class StaticImageLoader : CommonImageLoader
  {
    private ArrayList m_indexList;

    /// <summary>
    /// This is the default constructor.
    /// </summary>
    /// <param name="imageList">The real MMC IImageList object.</param>
    public StaticImageLoader(IImageList imageList) : base(imageList)
    {
    }

    /// <summary>
    /// This method is responsible for stepping through all the scope images that
    /// were added to SnapinImageList.ScopeImages and loading them into the 
    /// actual MMC IImageList object.
    /// </summary>
    public override void LoadScopeImages()
    {
      // The scope list is loaded densely, so the image at position i goes to console index i.
      IndexList.Clear();
      SnapinImageList images = SnapinImageList.ScopeImages;

      //index used as current image count
      for (int i = 0; i < images.Count; i++)
      {
        LoadImage(MMCImageList, images[i], i);
      }
    }

    

    

    /// <summary>
    /// This method is responsible for loading the result images used by the child
    /// nodes of the given scope item from SnapinImageList.ResultImages into the 
    /// actual MMC IImageList object.  Each index is loaded only once.
    /// </summary>
    /// <param name="scopeItem">The container in which the result image resides.</param>
    public override void LoadResultImages(SnapinNode scopeItem)
    {
      // The index cache is reset on each call, so every call reloads the images for the current
      // node's children.
      IndexList.Clear();
      SnapinImageList images = SnapinImageList.ResultImages;

			foreach( SnapinNode node in scopeItem.ChildNodes )
			{
					// Small and large images share one index space, so the same index is loaded
					// only once per call.
					LoadResultImage(images, node.SmallImageIndex);
					LoadResultImage(images, node.LargeImageIndex);
			} //foreach
    }

    private void LoadResultImage(SnapinImageList images, int index)
    {
			if( !HasIndex(index) )
			{
				innerLoadResultImage(images, index);
				// The index is recorded even when no image exists at it, so it is not tried again
				// during the same call.
				this.IndexList.Add(index);
			}
    }

    private void innerLoadResultImage(SnapinImageList images, int index)
    {
      // An index outside the list has no image, so it is skipped.
      if ((images != null) && (index >= 0) && (index < images.Count) && (images[index] != null))
        LoadImage(MMCImageList, images[index], index);
    } 

    private ArrayList IndexList
    {
      get
      {
        if (m_indexList == null)
          m_indexList = new ArrayList();
        return m_indexList;
      }
    }

    /// <summary>
    /// This is a linear search, costing O(n) for each lookup.
    /// </summary>
    private bool HasIndex(int nIndex)
    {
      foreach (int i in IndexList)
        if (i == nIndex)
          return true;
      return false;
    }
  }
}
