// Stand-in for the Internet Explorer interop assembly SHDocVw: the declarations that the snap-in
// framework and the snap-ins name, with the members they call. They are plain interfaces, so
// that a managed class can implement them: the browser object itself (the result-pane page that
// implements IWebBrowser2 and DWebBrowserEvents2_Event) comes with the console host stand-in.
namespace SHDocVw
{
	/// <summary>
	/// How far the browser has got with the current page.
	/// </summary>
	public enum tagREADYSTATE
	{
		READYSTATE_UNINITIALIZED = 0,
		READYSTATE_LOADING = 1,
		READYSTATE_LOADED = 2,
		READYSTATE_INTERACTIVE = 3,
		READYSTATE_COMPLETE = 4
	}

	/// <summary>
	/// The result-pane browser, as the console hands it out through IConsole2.QueryResultView.
	/// </summary>
	public interface IWebBrowser2
	{
		/// <summary>
		/// Reloads the current page.
		/// </summary>
		void Refresh();

		/// <summary>
		/// The page's document (an mshtml.IHTMLDocument2/IHTMLDocument3), or null before a page is loaded.
		/// </summary>
		object Document { get; }

		string LocationURL { get; }

		tagREADYSTATE ReadyState { get; }

		/// <summary>
		/// Goes to URL (a web address or a local file path); the other arguments may be Type.Missing.
		/// </summary>
		void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
	}

	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

	public delegate void DWebBrowserEvents2_DownloadCompleteEventHandler();

	/// <summary>
	/// The browser's events: DocumentComplete after a page is loaded (URL is its address), and
	/// DownloadComplete after each navigation or refresh ends.
	/// </summary>
	public interface DWebBrowserEvents2_Event
	{
		event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		event DWebBrowserEvents2_DownloadCompleteEventHandler DownloadComplete;
	}
}
