/*
 * Calls a SharePoint site's Lists web service over SOAP. The constructor points Url at the site's
 * Lists.asmx, and each method sends one operation with its arguments and returns the first result.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace Quest.SharePoint.Core.Search
{
	/// <summary>
	/// SOAP client of a SharePoint site's Lists web service (<c>/_vti_bin/Lists.asmx</c>).
	/// </summary>
	[WebServiceBinding(Name = "ListsSoap", Namespace = NS)]
	public class Lists : SoapHttpClientProtocol
	{
		private const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

		public Lists(string siteUrl)
		{
			// Trimming trailing slashes keeps a site URL that ends in "/" from producing a doubled
			// slash.
			this.Url = siteUrl.TrimEnd('/') + "/_vti_bin/Lists.asmx";
		}

		[SoapDocumentMethod(NS + "GetListCollection", RequestNamespace = NS, ResponseNamespace = NS)]
		public XmlNode GetListCollection()
		{
			return (XmlNode)Invoke("GetListCollection", new object[0])[0];
		}

		[SoapDocumentMethod(NS + "GetListItems", RequestNamespace = NS, ResponseNamespace = NS)]
		public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions)
		{
			// The arguments must follow the operation's parameter order; Invoke returns the
			// response values, and the first is the result XML.
			return (XmlNode)Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions })[0];
		}

		[SoapDocumentMethod(NS + "DeleteList", RequestNamespace = NS, ResponseNamespace = NS)]
		public void DeleteList(string listName)
		{
			Invoke("DeleteList", new object[] { listName });
		}
	}
}
