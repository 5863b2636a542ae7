/*
 * Refresh handlers for each kind of node. When the node is expanded, each resets the view's
 * ConnectionCanceled flag, blanks the browser, drops the node's children and cached pages through
 * DoCleanupForRefresh, clears any model collections that would otherwise keep stale items, and
 * then rebuilds through the same code that expansion uses. Collapsed nodes are left alone because
 * they will build their content on their next expansion.
 */
using System;
using System.Collections;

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
	    #region REFRESH_HANDLERS

	    /// <summary>
	    /// Drops the node's subtree bookkeeping and cached pages, then calls Remove(true). Every
	    /// caller keeps using the same node afterwards and adds new children to it.
	    /// </summary>
	    private  void DoCleanupForRefresh(SnapinNode node) {
        	
		    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
		    try 
		    {
                CleanCacheBeforeRemove(node);
                node.Remove( true );
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;
	    }

		/// <summary>
		/// Empties every shared menu list, so the Create... calls in the next Servers expansion
		/// start from nothing instead of appending duplicates.
		/// </summary>
		private void ClearMenu(SnapinNode node)
		{
			m_menuAreas.Clear();
			
			m_menuCF_ESP.Clear();
			m_menuCF_SP.Clear();
			m_menuCF_VS.Clear();
			
			m_menuVirtualServers.Clear();
			m_menuSite.Clear();
									
			m_menuListsAndDocs.Clear();
			m_menuSitesParentNode.Clear();
			m_menuUsers.Clear();
			m_fullMenuUsers.Clear();
			m_menuPortalSite.Clear();

			m_DocLibMenu.Clear();
			m_SharedDocumentsMenu.Clear();
			m_GenericListsMenu.Clear();
			m_DiscBoardsMenu.Clear();
			m_SurveysMenu.Clear();
			m_IssuesMenu.Clear();
			m_menuPortalUsers.Clear();
		}

	    /// <summary>
	    /// The order matters. Menus and the node's own menu are cleared before
	    /// SharepointsSnapin_BeforeNodeExpanded rebuilds them, and the root Tag2 and uptime values
	    /// are reset before server nodes are recreated. The discovery wizard opens again only if
	    /// m_ShowWizard is still set. RootMenu_Handler also calls this after new servers are saved.
	    /// </summary>
	    private void servers_RefreshEvent(SnapinNode node) 
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try 
			{
				if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					ClearMenu(node);
					base.Navigate("about:blank");
                    
					node.TopMenu.Clear();
					DoCleanupForRefresh(node);
					EnterpriseSharePoint root = new EnterpriseSharePoint();
					root.Name = string.Empty;
					root.ID = null;

					node.Tag2 = root;

					if (base.Connect((ConfigurationStoreBase) m_RPConfigurator))
					{
						m_RPConfigurator.GetUptimeTrackingInfo(out m_UpInterval, out m_UpPath, out m_UpSize);
					}

					SharepointsSnapin_BeforeNodeExpanded(node);
					node.InsertAll(false);
					node.Refresh();
					base.Navigate(((SnapinHtmlNode) node).Href);
				}
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;
	    }

	    /// <summary>
	    /// Selecting the node first makes later page and tab logic apply to it. The cleanup removes
	    /// its GUID from m_VSConstructed, which lets OnVirtualServerExpand fetch the sites again.
	    /// </summary>
	    private void virtualServer_RefreshEvent(SnapinNode node) 
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try 
			{
				if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					base.SelectedNode = node;
					base.Navigate("about:blank");
					base.Navigate("about:blank");
					DoCleanupForRefresh(node);
					OnVirtualServerExpand(node);
					node.Refresh();
				}
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;
	    }

	    /// <summary>
	    /// The site keeps its SPSite. Its virtual server and config parent are set again and its
	    /// discussion, library and generic list collections are cleared before MakeSiteNode
	    /// rebuilds the containers in place. The node's own GUID stays in m_subscribedEvents, so
	    /// its handlers are not subscribed a second time.
	    /// </summary>
	    private void siteNode_RefreshEvent(SnapinNode node) 
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try {
                if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					m_menuCF_SP.Clear();
					CreateCFMenu_SP();
					base.Navigate("about:blank");
					DoCleanupForRefresh(node);
					SPSite currSP = (SPSite)node.Tag2;
					currSP.VirtualServer = FindVirtualServer(node);
					currSP.ParentConfigSetTarget = currSP.VirtualServer;
					currSP.Discussions.Clear();
					currSP.DocumentLibraries.Clear();
					currSP.Lists.Clear();
					MakeSiteNode(node, currSP, true);
                    node.InsertAll(false);
					node.Refresh();
                }
            }
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;

	    }

	    /// <summary>
	    /// Rebuilds the subsites by running the expand handler again on the emptied container.
	    /// </summary>
	    private void SContainer_RefreshEvent(SnapinNode node) 
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try {
                if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					base.Navigate("about:blank");
					DoCleanupForRefresh(node);
					SContainer_Expand(node);
                }
            }catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;
	    }

	    /// <summary>
	    /// The typed container's grandparent is the site node. Only the collection matching the Tag
	    /// type is emptied before DLContainer_Expand fills it again.
	    /// </summary>
	    private void DLContainerContent_RefreshEvent(SnapinNode node)
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
			{
                if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					base.Navigate("about:blank");
					DoCleanupForRefresh(node);
			    	SPSite DparentSite = (SPSite)node.Parent.Parent.Tag2;
					SPListsType type =(SPListsType) node.Tag;
					switch (type)
					{
						case SPListsType.DISCUSSIONS : 
							DparentSite.Discussions.Clear();
							break;
						case SPListsType.DOCUMENT_LIBRARIES : 
							DparentSite.DocumentLibraries.Clear();
							break;
						case SPListsType.GENERIC_LIST : 
							DparentSite.Lists.Clear();
							break;
						case SPListsType.ISSUES : 
							DparentSite.Issues.Clear();
							break;
						case SPListsType.SURVEYS : 
							DparentSite.Surveys.Clear();
							break;
					}

					DLContainer_Expand(node);
					
					node.Refresh();
                }
            }
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;

	    }
        
	    /// <summary>
	    /// The documents-and-lists container sits directly under the site node, so its parent's
	    /// Tag2 is the SPSite. The five typed containers are recreated empty and fetch their lists
	    /// on their next expansion.
	    /// </summary>
	    private void DLContainer_RefreshEvent(SnapinNode node) 
		{
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try 
			{
                if (node.Expanded) 
				{
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					DoCleanupForRefresh(node);
					base.Navigate("about:blank");
					SPSite DSparentSite = (SPSite)node.Parent.Tag2;
					DSparentSite.Discussions.Clear();
					DSparentSite.DocumentLibraries.Clear();
					DSparentSite.Lists.Clear();
					MakeDLLists(node);

					node.InsertAll(false);
					node.Refresh();
                }
            }
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
            System.Windows.Forms.Cursor.Current = Cursors.Default;

	    }

	    /// <summary>
	    /// Refreshes the node without rebuilding anything. Its page reloads from its Href.
	    /// </summary>
	    private void simple_RefreshEvent(SnapinNode node)
		{
			((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
			node.Refresh();
		}
		#endregion simple

	}
}
