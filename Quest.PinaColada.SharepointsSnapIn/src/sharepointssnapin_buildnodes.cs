/*
 * Builds the part of the tree below a virtual server. A non-portal site node gets a
 * documents-and-lists container holding five typed list containers, plus a subsites container.
 * Typed containers keep an SPListsType in Tag, which their expand and refresh handlers use to pick
 * the collection to fetch. Site and list nodes keep their SPSite or SPList in Tag2, and navigation
 * helpers climb back to these objects. SaveLinksOptions reads the current tab from the generated
 * page's hidden input so the page can reopen on that tab later.
 */
using System;

using System.Windows.Forms;
using System.Security.Principal;

using System.ServiceProcess;

using System.Web.Services;

using Microsoft.Win32;
using Quest.MMC;
using Quest.MMC.Menu;
using Quest.MMC.Utils;

using mshtml;
using SHDocVw;

using Quest.PinaColada.Utils;
using Quest.PinaColada.ConfigurationStorage;

using Quest.SharePoint;
using Quest.SharePoint.Management;
using Quest.SharePoint.SnapinsShared;
using Quest.SharePoint.Core;
using Quest.SharePoint.Core.Browser;
using Quest.SharePoint.Core.Search;

using Quest.SharePoint.UI;
namespace Quest.PinaColada.SharepointsSnapIn
{
	public partial class SharepointsSnapin : SnapinBase
	{
		/// <summary>
		/// Creates the five typed containers without inserting them, so callers finish with
		/// InsertAll. Each one has IsPlus set, so its list nodes are fetched only when it is
		/// expanded.
		/// </summary>
		private void MakeDLLists(SnapinNode dlContainer)
		{
			SnapinHtmlNode dlNode = AddHtmlChild(dlContainer, GetString("XSLT_CFTAB_DISCUSSIONS"));
			// DLContainer_Expand and DLContainerContent_RefreshEvent cast this Tag back to
			// SPListsType to choose which site collection to fill or clear.
			dlNode.Tag = SPListsType.DISCUSSIONS;
			dlNode.IsPlus = true;
			SetImages(dlNode, ImageIndex16.DISCUSSION_LISTS);
			dlNode.Expand += new SnapinNode.ExpandHandler(DLContainer_Expand);
			dlNode.RefreshEvent += new SnapinNode.RefreshHandler(DLContainerContent_RefreshEvent);
			dlNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			SnapinHtmlNode dlbNode = AddHtmlChild(dlContainer, GetString("XSLT_CFTAB_DOCLIBS"));
			dlbNode.Tag = SPListsType.DOCUMENT_LIBRARIES;
			dlbNode.IsPlus = true;
			SetImages(dlbNode, ImageIndex16.DOCUMENT_LIBRARY_LISTS);
			dlbNode.Expand += new SnapinNode.ExpandHandler(DLContainer_Expand);
			dlbNode.RefreshEvent += new SnapinNode.RefreshHandler(DLContainerContent_RefreshEvent);
			dlbNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			SnapinHtmlNode gNode = AddHtmlChild(dlContainer, GetString("XSLT_CFTAB_GENERICLIST"));
			gNode.Tag = SPListsType.GENERIC_LIST;
			gNode.IsPlus = true;
			SetImages(gNode, ImageIndex16.GENERIC_LISTS);
			gNode.Expand += new SnapinNode.ExpandHandler(DLContainer_Expand);
			gNode.RefreshEvent += new SnapinNode.RefreshHandler(DLContainerContent_RefreshEvent);
			gNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			SnapinHtmlNode issNode = AddHtmlChild(dlContainer, GetString("XSLT_CFTAB_ISSUES"));
			issNode.Tag = SPListsType.ISSUES;
			issNode.IsPlus = true;
			SetImages(issNode, ImageIndex16.ISSUE_TRACKING_LISTS);
			issNode.Expand += new SnapinNode.ExpandHandler(DLContainer_Expand);
			issNode.RefreshEvent += new SnapinNode.RefreshHandler(DLContainerContent_RefreshEvent);
			issNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			SnapinHtmlNode surNode = AddHtmlChild(dlContainer, GetString("XSLT_CFTAB_SURVEYS"));
			surNode.Tag = SPListsType.SURVEYS;
			surNode.IsPlus = true;
			SetImages(surNode, ImageIndex16.SURVEYS);
			surNode.Expand += new SnapinNode.ExpandHandler(DLContainer_Expand);
			surNode.RefreshEvent += new SnapinNode.RefreshHandler(DLContainerContent_RefreshEvent);
			surNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);
		}
		
		private void MakeListNode(SnapinNode node, SPList list, SPListsType type)
		{
			SPVirtualServer vs = FindVirtualServer(node.Parent.Parent.Parent);
			SnapinHtmlNode listNode = AddHtmlChild(node, list.Name);
		    listNode.RefreshEvent+=new SnapinNode.RefreshHandler(simple_RefreshEvent);
			listNode.Href = vs.Url+list.ViewUrl;
			listNode.ShowEvent +=new SnapinNode.ShowHandler(simple_ShowEvent);
			listNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			listNode.Tag2 = list;
			//image
			switch (type)
			{
				case SPListsType.DISCUSSIONS :
					SetImages(listNode, ImageIndex16.DISCUSSION_LIST);
					break;

				case SPListsType.DOCUMENT_LIBRARIES :
					SetImages(listNode, ImageIndex16.DOCUMENT_LIBRARY);
					break;

				case SPListsType.GENERIC_LIST :
					SetImages(listNode, ImageIndex16.GENERIC_LIST);
					// Generic lists get a more specific icon chosen by BaseTemplateName compared
					// in lower case. Any other template name keeps the plain generic-list icon set
					// just above.
					if (list.BaseTemplateName.ToLower() == "announcements")
						SetImages(listNode, ImageIndex16.ANNOUNCEMENTS_LIST);
					else
						if (list.BaseTemplateName.ToLower() == "contacts")
						SetImages(listNode, ImageIndex16.CONTACTS_LIST);
					else
						if (list.BaseTemplateName.ToLower() == "events")
						SetImages(listNode, ImageIndex16.EVENTS_LIST);
					else
						if (list.BaseTemplateName.ToLower() == "links")
						SetImages(listNode, ImageIndex16.LINKS_LIST);
					else
						if (list.BaseTemplateName.ToLower() == "tasks")
						SetImages(listNode, ImageIndex16.TASKS_LIST);

					break;

				case SPListsType.ISSUES :
					SetImages(listNode, ImageIndex16.ISSUE_TRACKING);
					break;

				case SPListsType.SURVEYS :
					SetImages(listNode, ImageIndex16.SURVEY);
					break;

				default :
					break;
			}

		}

		/// <summary>
		/// The users page is the site's layouts user.aspx. The menu depends on two flags: sites
		/// with unique permissions get the full or the portal users menu, and all other sites get
		/// the disabled menu, where only the cross-site groups item stays enabled.
		/// </summary>
		private void AddUsersNode(SnapinNode siteNode, SPSite site)
		{
			SnapinHtmlNode usersNode = AddHtmlChild(siteNode, GetString("XSLT_CFTAB_USERS"));
			usersNode.RefreshEvent+=new SnapinNode.RefreshHandler(simple_RefreshEvent);
			usersNode.ShowEvent +=new SnapinNode.ShowHandler(simple_ShowEvent);
			usersNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

			usersNode.Href = string.Format("{0}/_layouts/{1}/{2}", site.Url, CODEPAGE,"user.aspx");
			SetImages(usersNode, ImageIndex16.USERS_LIST);
			if (site.IsPortalSite)
			{
				if (site.HasUniquePermissions) 
				{
					LogInfo(GetString("Info.ESP.HasUniquePerms", site.Name));
					FillPortalUsersMenu(usersNode.TopMenu);
				}
				else
					FillDisabledUsersMenu(usersNode.TopMenu);
			}
			else
			{
				if (site.HasUniquePermissions) 
				{
					LogInfo(GetString("Info.ESP.HasUniquePerms", site.Name));
					FillFullUsersMenu(usersNode.TopMenu);
				}
				else
					FillDisabledUsersMenu(usersNode.TopMenu);
			}
		}

		private void MakeSiteNode(SnapinNode node, SPSite site)
		{
			MakeSiteNode(node, site ,false);
		}
		/// <summary>
		/// With reuseNode set, the given node itself becomes the site node, which
		/// siteNode_RefreshEvent uses to rebuild in place. m_subscribedEvents keeps that reuse from
		/// subscribing the same handlers twice.
		/// </summary>
		private void MakeSiteNode(SnapinNode node, SPSite site, bool reuseNode)
		{
			LogInfo(GetString("Info.ESP.AssemblingSiteNode", site.Name, reuseNode));

			SnapinHtmlNode siteNode  = null;
			if (!reuseNode)
				siteNode = AddHtmlChild(node, site.Name, true);
			else 
				siteNode = (SnapinHtmlNode) node;

			siteNode.Tag2 = site;
			if (!m_subscribedEvents.Contains(siteNode.GUID))
			{
				siteNode.ShowEvent += new SnapinNode.ShowHandler(simple_ShowEvent);
				siteNode.Expand += new SnapinNode.ExpandHandler(siteNode_Expand);
				siteNode.RefreshEvent+= new SnapinNode.RefreshHandler(siteNode_RefreshEvent);
				siteNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);

				m_subscribedEvents.Add(siteNode.GUID);
			}

			siteNode.Href = site.Url;
		
			// Portal sites get their own icon and, further down, no children or expander. Only
			// non-portal sites get the document and subsite containers.
			SetImages(siteNode, (site.IsPortalSite) ? ImageIndex16.PORTAL_SITE : ImageIndex16.SITE);

			if (IsManagementPersist)
				AddCFMenu_SP(siteNode.TopMenu);

			if (!(site.IsPortalSite))
			{
				siteNode.IsPlus = true;
				SnapinHtmlNode docLibNode = AddHtmlChild(siteNode, GetString("XSLT_CFTAB_DOCSLISTS"));;
				// This container has a refresh handler but no expand handler, because MakeDLLists
				// creates its children right away.
				docLibNode.RefreshEvent+= new SnapinNode.RefreshHandler(DLContainer_RefreshEvent);
				docLibNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);
			
				docLibNode.IsPlus = true;
				SetImages(docLibNode, ImageIndex16.DOCUMENT_LIBRARIES);
				MakeDLLists(docLibNode);

				SnapinHtmlNode subSitesNode = AddHtmlChild(siteNode, GetString("XSLT_CFTAB_SITES"));
				subSitesNode.IsPlus = true;
				SetImages(subSitesNode, ImageIndex16.SUB_SITES);
				// Subsites are fetched lazily by SContainer_Expand. The container has IsPlus set
				// while it has no children yet.
				subSitesNode.Expand += new SnapinNode.ExpandHandler(SContainer_Expand);
				subSitesNode.RefreshEvent += new SnapinNode.RefreshHandler(SContainer_RefreshEvent);
				subSitesNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);
			}

		}


		/// <summary>
		/// Element ids and markers in the pages generated through links.xslt, read or written
		/// through the browser DOM by the tab and uptime code.
		/// </summary>
		const string BLOCK_INHERITANCE_CHECKBOX_NAME = "chkBlock";
		const string MMC_INTERNAL_PAGE_STARTS_WITH = "--mmc";
		
		const string INPUT_HIDDEN_SELECTED_LINKS_ORDER = "selectOrder";
		const string INPUT_HIDDEN_CURRENT_TAB_ID = "currentTab"; 
		const string HTML_SELECT_DIRECT_LINKS = "sel_direct";
		const string HTML_SELECT_INHERITED_LINKS = "sel_inherited";
		const string INPUT_TEXT_UPTIME_INTERVAL = "txtInterval";
		const string INPUT_TEXT_UPTIME_PATH = "txtPath";
		const string INPUT_TEXT_UPTIME_SIZE = "txtSize";
		/// <summary>
		/// Reads the hidden current-tab input of the page on screen. The value is stored only if
		/// the tab changed and the page belongs to the selected node, which is checked by matching
		/// the last segment of the browser URL, trimmed through CutTail at "#", against the end of
		/// the node's Href. For example, ".../vs1.htm" gives "vs1.htm".
		/// </summary>
		private void SaveLinksOptions(ref int currentTab)
		{
			// Does nothing before the browser is initialized or when the loaded document is not
			// HTML.
			if (m_sie != null && m_sie.Document is IHTMLDocument)
			{
				IHTMLDocument3 doc = m_sie.Document as IHTMLDocument3;
				HTMLInputElement hiddenOne = doc.getElementById(INPUT_HIDDEN_CURRENT_TAB_ID) as HTMLInputElement;
				if (hiddenOne != null)
				{
					int curTabId = Convert.ToInt32(hiddenOne.value);
					if (currentTab != curTabId)
					{
						string url = m_sie.LocationURL;
						string element = url.Substring(url.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
						if (((SnapinHtmlNode)base.SelectedNode).Href.EndsWith(CutTail(element, "#")))
							currentTab = curTabId;
					}
				}
			}
		}

		private void SaveUptimeTrackingOptions()
		{
		}

	}
}
