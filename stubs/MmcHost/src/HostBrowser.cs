// Stand-in for the web browser control that the console puts in the result pane for a page node
// (handed to the snap-ins through IConsole2.QueryResultView). It loads a page file or URL into a
// small DOM (HostDocument), raises DownloadComplete and DocumentComplete after each navigation,
// and runs no scripts. The window shows the page's text, links and buttons.
using System;
using System.IO;
using System.Net;

using SHDocVw;

namespace MmcHost
{
	public class HostBrowser : IWebBrowser2, DWebBrowserEvents2_Event
	{
		private const string BLANK_PAGE = "about:blank";

		private string m_url = "";
		private tagREADYSTATE m_readyState = tagREADYSTATE.READYSTATE_UNINITIALIZED;
		private HostDocument m_document;

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
		public event DWebBrowserEvents2_DownloadCompleteEventHandler DownloadComplete;

		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Navigate((string)URL);
		}

		public void Refresh()
		{
			Navigate(m_url);
		}

		public string LocationURL
		{
			get { return m_url; }
		}

		public tagREADYSTATE ReadyState
		{
			get { return m_readyState; }
		}

		public object Document
		{
			get { return m_document; }
		}

		/// <summary>
		/// The loaded page, for the window and the tests.
		/// </summary>
		public HostDocument Page
		{
			get { return m_document; }
		}

		/// <summary>
		/// Loads a local page file, an http(s) URL or about:blank; a page that cannot be read gives
		/// an error page, as the control does.
		/// </summary>
		public void Navigate(string url)
		{
			m_url = url;
			m_readyState = tagREADYSTATE.READYSTATE_LOADING;
			string html = "";
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
					request.Timeout = 5000;
					using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
						html = reader.ReadToEnd();
				}
				else if (url != BLANK_PAGE)
				{
					html = File.ReadAllText(url.StartsWith("file:") ? new Uri(url).LocalPath : url);
				}
			}
			catch (Exception e)
			{
				html = "<p>The page cannot be displayed: " + System.Web.HttpUtility.HtmlEncode(url + " (" + e.Message + ")") + "</p>";
			}
			m_document = new HostDocument(this, html);
			m_readyState = tagREADYSTATE.READYSTATE_INTERACTIVE;
			if (DownloadComplete != null)
				DownloadComplete();
			m_readyState = tagREADYSTATE.READYSTATE_COMPLETE;
			object location = m_url;
			if (DocumentComplete != null)
				DocumentComplete(this, ref location);
		}

		/// <summary>
		/// Resolves a link of the page against the page's own location.
		/// </summary>
		internal string Resolve(string href)
		{
			if (href.Contains(":") || m_url.Length == 0)
				return href;
			if (m_url.StartsWith("http://") || m_url.StartsWith("https://"))
				return new Uri(new Uri(m_url), href).AbsoluteUri;
			return Path.Combine(Path.GetDirectoryName(m_url), href);
		}
	}
}
