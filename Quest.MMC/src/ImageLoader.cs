using System;
using System.Drawing;
using Quest.MMC.External;
using Quest.MMC.Images;

namespace Quest.MMC
{
	/// <summary>
	/// The dynamic-images loader: puts the snap-in's default images and each node's own images
	/// into the console's image list and sets the node's image indexes to where they went.
	/// Indexes 0 and 1 hold the defaults (closed/open in the scope list, small/large in the result
	/// list), which are a node's default indexes; a node's own images follow from 2.
	/// </summary>
	public class ImageLoader : CommonImageLoader
	{
		private SnapinView m_snapin;
		private int m_nextIndex;

		public ImageLoader(SnapinView snapin, IImageList imageList) : base(imageList)
		{
			m_snapin = snapin;
		}

		public override void LoadScopeImages()
		{
			m_nextIndex = 2;
			LoadAt(m_snapin.DefaultCloseImage, 0);
			LoadAt(m_snapin.DefaultOpenImage, 1);
			LoadScopeImages(m_snapin.StaticNode);
			foreach (SnapinNode node in m_snapin.Nodes.Values)
			{
				LoadScopeImages(node);
			}
		}

		public override void LoadResultImages(SnapinNode scopeItem)
		{
			m_nextIndex = 2;
			LoadAt(m_snapin.DefaultSmallImage, 0);
			LoadAt(m_snapin.DefaultLargeImage, 1);
			foreach (SnapinNode node in scopeItem.ChildNodes)
			{
				if (node.SmallImage != null)
				{
					node.SmallImageIndex = LoadNext(node.SmallImage);
				}
				if (node.LargeImage != null)
				{
					node.LargeImageIndex = LoadNext(node.LargeImage);
				}
			}
		}

		/// <summary>
		/// The HBITMAP of a bitmap, for the console (About images, toolbar strips); zero for null.
		/// </summary>
		public static IntPtr GetCompatibleBitmap(Bitmap bitmap)
		{
			return bitmap == null ? IntPtr.Zero : bitmap.GetHbitmap();
		}

		private void LoadScopeImages(SnapinNode node)
		{
			if (node.CloseImage != null)
			{
				node.CloseImageIndex = LoadNext(node.CloseImage);
			}
			if (node.OpenImage != null)
			{
				node.OpenImageIndex = LoadNext(node.OpenImage);
			}
		}

		private void LoadAt(object image, int index)
		{
			if (image != null)
			{
				LoadImage(MMCImageList, image, index);
			}
		}

		private int LoadNext(object image)
		{
			LoadImage(MMCImageList, image, m_nextIndex);
			return m_nextIndex++;
		}
	}
}
