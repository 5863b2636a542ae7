// Stand-in for the Internet Explorer interop assembly mshtml: the page (DOM) declarations that
// the snap-ins name, with the members they call. They are plain interfaces, so that a managed
// class can implement them: the document and its elements come with the host's browser object.
using System.Collections;

namespace mshtml
{
	public interface IHTMLElement
	{
		/// <summary>
		/// The attribute's value, or null when the element has no such attribute.
		/// </summary>
		object getAttribute(string strAttributeName, int lFlags);
	}

	/// <summary>
	/// The elements of a page, in document order.
	/// </summary>
	public interface IHTMLElementCollection : IEnumerable
	{
		int length { get; }
	}

	public interface IHTMLDocument
	{
	}

	public interface IHTMLDocument2 : IHTMLDocument
	{
		IHTMLWindow2 parentWindow { get; }
	}

	public interface IHTMLDocument3
	{
		/// <summary>
		/// The element whose id is v, or null.
		/// </summary>
		IHTMLElement getElementById(string v);

		IHTMLElementCollection getElementsByTagName(string v);
	}

	public interface IHTMLWindow2
	{
		/// <summary>
		/// Runs a call of one of the page's script functions, such as "SwitchTab(2)".
		/// </summary>
		object execScript(string code, string language);
	}

	/// <summary>
	/// The event being handled; srcElement is the element that was clicked.
	/// </summary>
	public interface IHTMLEventObj
	{
		IHTMLElement srcElement { get; }
	}

	public interface DispHTMLButtonElement
	{
		object getAttribute(string strAttributeName, int lFlags);
	}

	/// <summary>
	/// An onclick handler; returning false cancels the element's default action.
	/// </summary>
	public delegate bool HTMLButtonElementEvents2_onclickEventHandler(IHTMLEventObj pEvtObj);

	public interface HTMLButtonElementEvents2_Event
	{
		event HTMLButtonElementEvents2_onclickEventHandler onclick;
	}

	/// <summary>
	/// A button of the page (a button element); a click raises onclick.
	/// </summary>
	public interface HTMLButtonElement : IHTMLElement, DispHTMLButtonElement, HTMLButtonElementEvents2_Event
	{
	}

	/// <summary>
	/// An input element; value is its text.
	/// </summary>
	public interface HTMLInputElement : IHTMLElement
	{
		string value { get; set; }
	}

	/// <summary>
	/// A select (drop-down list); value is the value of the chosen option.
	/// </summary>
	public interface HTMLSelectElement : IHTMLElement
	{
		string value { get; set; }
	}
}
