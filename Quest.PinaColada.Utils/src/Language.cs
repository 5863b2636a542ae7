using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// The program's texts and pictures by key: the strings from Strings.resx, the images, icons
	/// and image lists from Images.resources, both embedded in this assembly.
	/// </summary>
	public sealed class Language
	{
		private static ResourceManager s_Strings = new ResourceManager("Quest.PinaColada.Utils.Strings", typeof(Language).Assembly);
		private static ResourceManager s_Images = new ResourceManager("Quest.PinaColada.Utils.Images", typeof(Language).Assembly);

		private Language()
		{
		}

		/// <summary>
		/// A key with no text gives the key itself, so callers that format it still get a string.
		/// </summary>
		public static string GetString(string key)
		{
			return GetString(key, null);
		}

		/// <summary>
		/// Looks the key up in the given assembly's own "Strings" table first, when an assembly
		/// is given, then in the program's table.
		/// </summary>
		public static string GetString(string key, Assembly assembly)
		{
			string text = null;
			if (assembly != null)
			{
				try
				{
					text = new ResourceManager(assembly.GetName().Name + ".Strings", assembly).GetString(key);
				}
				catch (MissingManifestResourceException)
				{
				}
			}
			if (text == null)
			{
				text = s_Strings.GetString(key);
			}
			return text != null ? text : key;
		}

		public static Image GetResImage(string key)
		{
			return (Image)s_Images.GetObject(key);
		}

		public static Icon GetResIcon(string key)
		{
			return (Icon)s_Images.GetObject(key);
		}

		public static ImageListStreamer GetImageStream(string key)
		{
			return (ImageListStreamer)s_Images.GetObject(key);
		}
	}
}
