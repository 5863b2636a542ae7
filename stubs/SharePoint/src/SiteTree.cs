// Stand-in for the SharePoint server's configuration and content databases: the whole farm is one
// site-tree XML file, named by the environment variable SHAREPOINT_SITE_TREE (the site host sets
// it). Every object-model entry point reads the file afresh; the few writes save it back.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Microsoft.SharePoint
{
	internal class SiteTree
	{
		public const string FileVariable = "SHAREPOINT_SITE_TREE";
		private static readonly object m_SaveLock = new object();

		private string m_Path;
		private XmlDocument m_Document = new XmlDocument();

		private SiteTree(string path)
		{
			m_Path = path;
			m_Document.Load(path);
		}

		public static SiteTree Load()
		{
			string path = Environment.GetEnvironmentVariable(FileVariable);
			if (path == null || path.Length == 0)
			{
				throw new FileNotFoundException("The site-tree file is not set: " + FileVariable + " is empty.");
			}
			lock (m_SaveLock)
			{
				return new SiteTree(path);
			}
		}

		public XmlElement Farm
		{
			get { return m_Document.DocumentElement; }
		}

		public void Save()
		{
			lock (m_SaveLock)
			{
				m_Document.Save(m_Path);
			}
		}

		public XmlElement Add(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(m_Document.CreateElement(name));
		}

		public static string Attribute(XmlElement element, string name, string defaultValue)
		{
			return element.HasAttribute(name) ? element.GetAttribute(name) : defaultValue;
		}

		public static bool Flag(XmlElement element, string name)
		{
			return string.Compare(element.GetAttribute(name), "true", true) == 0;
		}

		/// <summary>
		/// The element's id attribute, else a GUID that stays the same for the same key (its URL),
		/// and its element name, so that an object keeps its ID from one request to the next.
		/// </summary>
		public static Guid Id(XmlElement element, string key)
		{
			if (element.HasAttribute("id"))
			{
				return new Guid(element.GetAttribute("id"));
			}
			using (MD5 md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(element.Name + ":" + key.ToLowerInvariant())));
			}
		}

		/// <summary>
		/// Whether path lies at or under the folder prefix (both server-relative, no trailing slash
		/// except the root "/").
		/// </summary>
		public static bool Under(string path, string prefix)
		{
			if (prefix == "/")
			{
				return true;
			}
			return string.Compare(path, prefix, true) == 0
				|| path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase);
		}

		public static string Combine(string serverRelative, string segment)
		{
			return serverRelative.TrimEnd('/') + "/" + segment.Trim('/');
		}
	}
}
