/*
 * Fills the menu item lists for the documents-and-lists container, the five typed list containers
 * and single list nodes. Most of them are a create item, a separator and a browse item, each bound
 * to that list kind's handler, which turns the command id into a page. The list-node menu adds
 * customize, general settings, permissions and delete items. Every method appends to an instance
 * list and runs when the Servers node expands, so ClearMenu has to empty the lists before they are
 * built again.
 */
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
		/// Creating a list leads to create.aspx, browsing to viewlsts.aspx and modifying content to
		/// mcontent.aspx, all through DocsAndListsMenu_Handler under the site's layouts path.
		/// </summary>
		private void CreateDocsAndListsMenu()
		{
			m_menuListsAndDocs.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_NEWFORM"), 
			GetString("MENU_SPSNAPIN_NEWFORM_DESCRIPTION") ,
			(int) DocsAndListsMenuCmd.IDC_CREATELIST,
			new SnapinMenuHandler(this.DocsAndListsMenu_Handler)));
			
			// Separates the create action from the viewing and editing actions.
			m_menuListsAndDocs.Add(new SnapinSeparatorMenuItem());
			
			m_menuListsAndDocs.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) DocsAndListsMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.DocsAndListsMenu_Handler)));
			m_menuListsAndDocs.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_EDITFORM"), 
				GetString("MENU_SPSNAPIN_EDITFORM_DESCRIPTION"),
				(int) DocsAndListsMenuCmd.IDC_MODIFYSITE,
						new SnapinMenuHandler(this.DocsAndListsMenu_Handler)));
		}
		
		/// <summary>
		/// DocLibMenu_Handler adds BaseType=1 to both create.aspx and viewlsts.aspx, so the pages
		/// open limited to document libraries.
		/// </summary>
		private void CreateDocLibMenu()
		{
			m_DocLibMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_CREATEDOCLIB"), 
			GetString("MENU_SPSNAPIN_CREATEDOCLIB_DESCRIPTION") ,
			(int) DocLibMenuCmd.IDC_CREATEDOCLIB,
			new SnapinMenuHandler(this.DocLibMenu_Handler)));
			
			m_DocLibMenu.Add(new SnapinSeparatorMenuItem());
			
			m_DocLibMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) DocLibMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.DocLibMenu_Handler)));
		}
		
		/// <summary>
		/// GenericListsMenu_Handler answers these items with BaseType=0 on create.aspx and
		/// viewlsts.aspx.
		/// </summary>
		private void CreateGenericListsMenu()
		{
			m_GenericListsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_CREATEGENLIST"), 
			GetString("MENU_SPSNAPIN_CREATEGENLIST_DESCRIPTION") ,
			(int) GenericListsMenuCmd.IDC_CREATE,
			new SnapinMenuHandler(this.GenericListsMenu_Handler)));
			
			m_GenericListsMenu.Add(new SnapinSeparatorMenuItem());
			
			m_GenericListsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) GenericListsMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.GenericListsMenu_Handler)));
		}
		
		/// <summary>
		/// DiscBoardsMenu_Handler answers create with new.aspx and a fixed
		/// ListTemplate/ListBaseType pair, and browse with viewlsts.aspx?BaseType=3.
		/// </summary>
		private void CreateDiscBoardsMenu()
		{
			m_DiscBoardsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_CREATEDISCBOARD"), 
			GetString("MENU_SPSNAPIN_CREATEDISCBOARD_DESCRIPTION") ,
			(int) DiscBoardsMenuCmd.IDC_CREATE,
			new SnapinMenuHandler(this.DiscBoardsMenu_Handler)));
			
			m_DiscBoardsMenu.Add(new SnapinSeparatorMenuItem());
			
			m_DiscBoardsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) DiscBoardsMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.DiscBoardsMenu_Handler)));
		}
		
		/// <summary>
		/// SurveysMenu_Handler answers create with new.aspx and its own ListTemplate/ListBaseType
		/// pair, and browse with viewlsts.aspx?BaseType=4.
		/// </summary>
		private void CreateSurveysMenu()
		{
			m_SurveysMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_CREATESURVEY"), 
			GetString("MENU_SPSNAPIN_CREATESURVEY_DESCRIPTION") ,
			(int) SurveysMenuCmd.IDC_CREATE,
			new SnapinMenuHandler(this.SurveysMenu_Handler)));
			
			m_SurveysMenu.Add(new SnapinSeparatorMenuItem());
			
			m_SurveysMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) SurveysMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.SurveysMenu_Handler)));
		}
		
		/// <summary>
		/// IssuesMenu_Handler answers create with new.aspx and its own ListTemplate/ListBaseType
		/// pair, and browse with viewlsts.aspx?BaseType=5.
		/// </summary>
		private void CreateIssuesMenu()
		{
			m_IssuesMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_CREATEISSUE"), 
			GetString("MENU_SPSNAPIN_CREATEISSUE_DESCRIPTION") ,
			(int) IssuesMenuCmd.IDC_CREATE,
			new SnapinMenuHandler(this.IssuesMenu_Handler)));
			
			m_IssuesMenu.Add(new SnapinSeparatorMenuItem());
			
			m_IssuesMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) IssuesMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.IssuesMenu_Handler)));
		}
		
		/// <summary>
		/// Menu for a single list node. SharedDocumentsMenu_Handler reads the SPList from the
		/// node's Tag2 to build list-specific URLs for every item.
		/// </summary>
		private void CreateSharedDocumentsMenu()
		{
			m_SharedDocumentsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_DISPLAYFORM"), 
				GetString("MENU_SPSNAPIN_DISPLAYFORM_DESCRIPTION"),
				(int) SharedDocsMenuCmd.IDC_BROWSE,
						new SnapinMenuHandler(this.SharedDocumentsMenu_Handler)));
			
			m_SharedDocumentsMenu.Add(new SnapinSeparatorMenuItem());
			
			// Customize, general settings and permissions put the list ID, wrapped in URL-encoded
			// braces, into their layouts page query.
			m_SharedDocumentsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SD_CUSTOMIZE"), 
				GetString("MENU_SPSNAPIN_SD_CUSTOMIZE_DESCRIPTION"),
				(int) SharedDocsMenuCmd.IDC_CUSTOMIZE,
						new SnapinMenuHandler(this.SharedDocumentsMenu_Handler)));
			m_SharedDocumentsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SD_CHANGEGS"), 
				GetString("MENU_SPSNAPIN_SD_CHANGEGS_DESCRIPTION"),
				(int) SharedDocsMenuCmd.IDC_CHANGEGS,
						new SnapinMenuHandler(this.SharedDocumentsMenu_Handler)));
			m_SharedDocumentsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SD_CHANGEPERM"), 
				GetString("MENU_SPSNAPIN_SD_CHANGEPERM_DESCRIPTION"),
				(int) SharedDocsMenuCmd.IDC_CHANGEPERM,
						new SnapinMenuHandler(this.SharedDocumentsMenu_Handler)));
			
			// Keeps delete apart from the other items. It is the only item here that changes data
			// instead of navigating.
			m_SharedDocumentsMenu.Add(new SnapinSeparatorMenuItem());
			
			// The handler asks for confirmation, deletes the list through the Lists web service
			// and removes the node, without opening a page.
			m_SharedDocumentsMenu.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SD_DELETE"), 
				GetString("MENU_SPSNAPIN_SD_DELETE_DESCRIPTION"),
				(int) SharedDocsMenuCmd.IDC_DELETE,
						new SnapinMenuHandler(this.SharedDocumentsMenu_Handler)));
		}	
	}

}
