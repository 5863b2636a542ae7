// Stand-in for the browser's document object model (the mshtml objects the snap-ins read): the
// loaded page parsed by HtmlAgilityPack, with elements by id and tag, their attributes, input and
// select values, and the click handlers the snap-ins hook. A click runs those handlers; a link
// whose handlers do not cancel it navigates.
using System;
using System.Collections;
using System.Collections.Generic;

using HtmlAgilityPack;
using mshtml;

namespace MmcHost
{
	public class HostDocument : IHTMLDocument2, IHTMLDocument3
	{
		private HostBrowser m_browser;
		private HtmlDocument m_html = new HtmlDocument();
		private Dictionary<HtmlNode, HostElement> m_elements = new Dictionary<HtmlNode, HostElement>();

		public HostDocument(HostBrowser browser, string html)
		{
			m_browser = browser;
			m_html.LoadHtml(html);
		}

		public HostBrowser Browser
		{
			get { return m_browser; }
		}

		/// <summary>
		/// The parsed page, for the window that shows it.
		/// </summary>
		public HtmlNode Root
		{
			get { return m_html.DocumentNode; }
		}

		/// <summary>
		/// The one element object of a node of the page.
		/// </summary>
		public HostElement Element(HtmlNode node)
		{
			HostElement element;
			if (!m_elements.TryGetValue(node, out element))
			{
				switch (node.Name)
				{
					case "button": element = new HostButton(this, node); break;
					case "input": element = new HostInput(this, node); break;
					case "select": element = new HostSelect(this, node); break;
					default: element = new HostElement(this, node); break;
				}
				m_elements[node] = element;
			}
			return element;
		}

		public IHTMLElement getElementById(string v)
		{
			HtmlNode node = m_html.GetElementbyId(v);
			return node == null ? null : Element(node);
		}

		public IHTMLElementCollection getElementsByTagName(string v)
		{
			List<HostElement> elements = new List<HostElement>();
			foreach (HtmlNode node in m_html.DocumentNode.Descendants(v.ToLowerInvariant()))
				elements.Add(Element(node));
			return new HostElementCollection(elements);
		}

		/// <summary>
		/// The window of the page; it runs no scripts.
		/// </summary>
		public IHTMLWindow2 parentWindow
		{
			get { return new HostWindow(); }
		}
	}

	public class HostElementCollection : IHTMLElementCollection
	{
		private List<HostElement> m_elements;

		public HostElementCollection(List<HostElement> elements)
		{
			m_elements = elements;
		}

		public int length
		{
			get { return m_elements.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_elements.GetEnumerator();
		}
	}

	public class HostWindow : IHTMLWindow2
	{
		public object execScript(string code, string language)
		{
			return null;
		}
	}

	public class HostEventObj : IHTMLEventObj
	{
		private IHTMLElement m_source;

		public HostEventObj(IHTMLElement source)
		{
			m_source = source;
		}

		public IHTMLElement srcElement
		{
			get { return m_source; }
		}
	}

	public class HostElement : IHTMLElement
	{
		protected HostDocument m_document;
		protected HtmlNode m_node;

		public HostElement(HostDocument document, HtmlNode node)
		{
			m_document = document;
			m_node = node;
		}

		public object getAttribute(string strAttributeName, int lFlags)
		{
			HtmlAttribute attribute = m_node.Attributes[strAttributeName];
			return attribute == null ? null : HtmlEntity.DeEntitize(attribute.Value);
		}

		public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
		{
			m_node.SetAttributeValue(strAttributeName, Convert.ToString(AttributeValue));
		}

		public string innerText
		{
			get { return HtmlEntity.DeEntitize(m_node.InnerText).Trim(); }
		}

		/// <summary>
		/// A click: the hooked handlers run; unless one cancels it, a link navigates.
		/// </summary>
		public void click()
		{
			bool go = OnClick(new HostEventObj(this));
			string href = (string)getAttribute("href", 0);
			if (go && m_node.Name == "a" && href != null)
				m_document.Browser.Navigate(m_document.Browser.Resolve(href));
		}

		/// <summary>
		/// Runs the element's click handlers; false when one of them cancels the click.
		/// </summary>
		protected virtual bool OnClick(IHTMLEventObj e)
		{
			return true;
		}
	}

	public class HostInput : HostElement, HTMLInputElement
	{
		public HostInput(HostDocument document, HtmlNode node) : base(document, node) {}

		public string value
		{
			get { return (string)getAttribute("value", 0) ?? ""; }
			set { setAttribute("value", value, 0); }
		}

		public string type
		{
			get { return ((string)getAttribute("type", 0) ?? "text").ToLowerInvariant(); }
		}
	}

	public class HostSelect : HostElement, HTMLSelectElement
	{
		public HostSelect(HostDocument document, HtmlNode node) : base(document, node) {}

		/// <summary>
		/// The options of the list: value (or text) and text.
		/// </summary>
		public IList<KeyValuePair<string, string>> Options
		{
			get
			{
				List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();
				foreach (HtmlNode option in m_node.Descendants("option"))
				{
					string text = HtmlEntity.DeEntitize(option.InnerText).Trim();
					options.Add(new KeyValuePair<string, string>(option.GetAttributeValue("value", text), text));
				}
				return options;
			}
		}

		/// <summary>
		/// The value of the selected option, else of the first.
		/// </summary>
		public string value
		{
			get
			{
				HtmlNode chosen = null;
				foreach (HtmlNode option in m_node.Descendants("option"))
				{
					if (chosen == null || option.Attributes["selected"] != null)
						chosen = option;
				}
				return chosen == null ? "" : chosen.GetAttributeValue("value", HtmlEntity.DeEntitize(chosen.InnerText).Trim());
			}
			set
			{
				foreach (HtmlNode option in m_node.Descendants("option"))
				{
					option.Attributes.Remove("selected");
					if (option.GetAttributeValue("value", HtmlEntity.DeEntitize(option.InnerText).Trim()) == value)
						option.SetAttributeValue("selected", "selected");
				}
			}
		}
	}

	public class HostButton : HostElement, HTMLButtonElement, DispHTMLButtonElement, HTMLButtonElementEvents2_Event
	{
		public HostButton(HostDocument document, HtmlNode node) : base(document, node) {}

		public event HTMLButtonElementEvents2_onclickEventHandler onclick;

		protected override bool OnClick(IHTMLEventObj e)
		{
			bool go = true;
			if (onclick != null)
			{
				foreach (HTMLButtonElementEvents2_onclickEventHandler handler in onclick.GetInvocationList())
					go &= handler(e);
			}
			return go;
		}
	}
}
