// Stand-in for the SharePoint list object model (Microsoft.SharePoint): the List elements of a web
// and the ListTemplate elements of the farm (built-in) and of a Site (custom), from the site-tree
// file.
using System;
using System.Collections;
using System.Xml;

namespace Microsoft.SharePoint
{
	public enum SPBaseType
	{
		GenericList,
		DocumentLibrary,
		DiscussionBoard,
		Survey,
		Issue
	}

	/// <summary>
	/// A List element: title, baseType (an SPBaseType name, default GenericList), template (the
	/// base template's name, default the base type), hidden, viewUrl, id.
	/// </summary>
	public class SPList
	{
		private SPWeb m_Web;
		private XmlElement m_Element;

		internal SPList(SPWeb web, XmlElement element)
		{
			m_Web = web;
			m_Element = element;
		}

		public Guid ID
		{
			get { return SiteTree.Id(m_Element, m_Web.Url + "/" + Title); }
		}

		public string Title
		{
			get { return m_Element.GetAttribute("title"); }
		}

		public SPBaseType BaseType
		{
			get { return (SPBaseType)Enum.Parse(typeof(SPBaseType), SiteTree.Attribute(m_Element, "baseType", "GenericList"), true); }
		}

		public string BaseTemplate
		{
			get { return SiteTree.Attribute(m_Element, "template", BaseType.ToString()); }
		}

		public bool Hidden
		{
			get { return SiteTree.Flag(m_Element, "hidden"); }
		}

		/// <summary>
		/// Server-relative: viewUrl, else the usual place of the list's AllItems view.
		/// </summary>
		public string DefaultViewUrl
		{
			get
			{
				string folder = BaseType == SPBaseType.DocumentLibrary ? Title + "/Forms" : "Lists/" + Title;
				return SiteTree.Attribute(m_Element, "viewUrl", SiteTree.Combine(m_Web.ServerRelativeUrl, folder + "/AllItems.aspx"));
			}
		}
	}

	public class SPListCollection : IEnumerable
	{
		private SPWeb m_Web;

		internal SPListCollection(SPWeb web)
		{
			m_Web = web;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList lists = new ArrayList();
			foreach (XmlElement list in m_Web.Element.SelectNodes("List"))
			{
				lists.Add(new SPList(m_Web, list));
			}
			return lists.GetEnumerator();
		}

		/// <summary>
		/// Adds a list made from the template to the site-tree file and saves it.
		/// </summary>
		public Guid Add(string title, string description, SPListTemplate template)
		{
			XmlElement list = m_Web.Site.Tree.Add(m_Web.Element, "List");
			list.SetAttribute("title", title);
			list.SetAttribute("description", description);
			list.SetAttribute("baseType", template.BaseType);
			list.SetAttribute("template", template.Name);
			m_Web.Site.Tree.Save();
			return new SPList(m_Web, list).ID;
		}
	}

	/// <summary>
	/// A ListTemplate element: type (a number), name, baseType of the lists made from it.
	/// </summary>
	public class SPListTemplate
	{
		private XmlElement m_Element;

		internal SPListTemplate(XmlElement element)
		{
			m_Element = element;
		}

		public int Type
		{
			get { return int.Parse(SiteTree.Attribute(m_Element, "type", "100")); }
		}

		public string Name
		{
			get { return m_Element.GetAttribute("name"); }
		}

		internal string BaseType
		{
			get { return SiteTree.Attribute(m_Element, "baseType", "GenericList"); }
		}
	}

	public class SPListTemplateCollection : IEnumerable
	{
		private XmlNodeList m_Templates;

		internal SPListTemplateCollection(XmlNodeList templates)
		{
			m_Templates = templates;
		}

		public SPListTemplate this[string name]
		{
			get
			{
				foreach (XmlElement template in m_Templates)
				{
					if (string.Compare(template.GetAttribute("name"), name, true) == 0)
					{
						return new SPListTemplate(template);
					}
				}
				throw new ArgumentException("There is no list template named " + name + ".", "name");
			}
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList templates = new ArrayList();
			foreach (XmlElement template in m_Templates)
			{
				templates.Add(new SPListTemplate(template));
			}
			return templates.GetEnumerator();
		}
	}
}
