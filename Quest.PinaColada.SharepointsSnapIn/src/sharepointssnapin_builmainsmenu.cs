/*
 * Fills the remaining menu item lists: the config-set task submenus for the root, site and virtual
 * server levels, the virtual server menu, the site and portal site menus with their task submenus,
 * the areas menu, the subsites container menu and the three users menus. Each item pairs a
 * resource string, a command id and a handler delegate. The submenu parent items use fixed numbers
 * and CFMenu_Handler, while their children use enum ids and the handler that maps those ids to
 * pages.
 */
using System.Collections;

using System.ComponentModel;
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
		/// Root-level config-set submenu with create-and-link, link-existing and apply items. It is
		/// built only when IsManagementPersist is true.
		/// </summary>
		private void CreateCFMenu_ESP()
		{
			SnapinMenuItem cf = new SnapinMenuItem(GetString("MENU_SPSNAPIN_CFTASKS"), 
				GetString("MENU_SPSNAPIN_CFTASKS_DESCRIPTION"),
				11751,
				new SnapinMenuHandler(this.CFMenu_Handler));

			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKCREATED"), 
				GetString("MENU_SPSNAPIN_LINKCREATED_DESCRIPTION"),
				(int) CFCmd.CreateAndLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));
			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKEXIST"), 
				GetString("MENU_SPSNAPIN_LINKEXIST_DESCRIPTION"),
				(int) CFCmd.ExistingLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));
			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_APPLYCF"), 
				GetString("MENU_SPSNAPIN_APPLYCF_DESCRIPTION"),
				(int) CFCmd.Apply,
				new SnapinMenuHandler(this.CFMenu_Handler)));

			m_menuCF_ESP.Add(cf);
		}
		
		/// <summary>
		/// Site-level version of the config-set submenu, without the apply item.
		/// siteNode_RefreshEvent rebuilds it on every site refresh.
		/// </summary>
		private void CreateCFMenu_SP()
		{
			SnapinMenuItem cf = new SnapinMenuItem(GetString("MENU_SPSNAPIN_CFTASKS"), 
				GetString("MENU_SPSNAPIN_CFTASKS_DESCRIPTION"),
				11754,
				new SnapinMenuHandler(this.CFMenu_Handler));

			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKCREATED"), 
				GetString("MENU_SPSNAPIN_LINKCREATED_DESCRIPTION"),
				(int) CFCmd.CreateAndLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));
			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKEXIST"), 
				GetString("MENU_SPSNAPIN_LINKEXIST_DESCRIPTION"),
				(int) CFCmd.ExistingLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));

			m_menuCF_SP.Add(cf);
		}
		
		/// <summary>
		/// The last items depend on csAgentPresent. With an agent there is an apply item. Without
		/// one, the submenu ends as CreateAndLink, ExistingLink, separator, AgentInstall.
		/// </summary>
		private void CreateCFMenu_VS(bool csAgentPresent)
		{
			SnapinMenuItem cf = new SnapinMenuItem(GetString("MENU_SPSNAPIN_CFTASKS"), 
				GetString("MENU_SPSNAPIN_CFTASKS_DESCRIPTION"),
				11746,
				new SnapinMenuHandler(this.CFMenu_Handler));

			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKCREATED"), 
				GetString("MENU_SPSNAPIN_LINKCREATED_DESCRIPTION"),
				(int) CFCmd.CreateAndLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));
			cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_LINKEXIST"), 
				GetString("MENU_SPSNAPIN_LINKEXIST_DESCRIPTION"),
				(int) CFCmd.ExistingLink,
				new SnapinMenuHandler(this.CFMenu_Handler)));


			if (csAgentPresent)
			{
				cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_APPLYCF"), 
					GetString("MENU_SPSNAPIN_APPLYCF_DESCRIPTION"),
					(int) CFCmd.Apply,
					new SnapinMenuHandler(this.CFMenu_Handler)));
			}
			else
			{
				cf.Add(new SnapinSeparatorMenuItem());
				cf.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_INSTALL_CSAGENT"), 
					GetString("MENU_SPSNAPIN_INSTALL_CSAGENT_DESCRIPTION"),
					(int) CFCmd.AgentInstall,
					new SnapinMenuHandler(this.CFMenu_Handler)));
			}  
			
			m_menuCF_VS.Add(cf);
		}
		
		
		/// <summary>
		/// Every item here is bound to RootMenu_Handler, not VirtualServerMenu_Handler.
		/// virtualServer_ShowEvent clears the list and calls this on every show, so the list does
		/// not keep growing.
		/// </summary>
		private void CreateVirtualServerMenu()
		{
			m_menuVirtualServers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_REMOVESERVER"), 
				GetString("MENU_SPSNAPIN_REMOVESERVER_DESCRIPTION"),
				IDC_SERVERREMOVE,
				new SnapinMenuHandler(this.RootMenu_Handler)));
			m_menuVirtualServers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_VSPROPERTIES"), 
				GetString("MENU_SPSNAPIN_VSPROPERTIES_DESCRIPTION"),
				(int) VirtualServerMenuCmd.IDC_PROPERTIES,
				new SnapinMenuHandler(this.RootMenu_Handler)));
			m_menuVirtualServers.Add(new SnapinSeparatorMenuItem());
			m_menuVirtualServers.Add(new SnapinSeparatorMenuItem());
			m_menuVirtualServers.Add(new SnapinSeparatorMenuItem());
			m_menuVirtualServers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_VSINFO"), 
				GetString("MENU_SPSNAPIN_VSINFO_DESCRIPTION"),
				(int) VirtualServerMenuCmd.IDC_VSINFORMATION,
				new SnapinMenuHandler(this.RootMenu_Handler)));
			m_menuVirtualServers.Add(new SnapinSeparatorMenuItem());
     
		}

		
		private void CreateSPSTaskMenu()
		{}
		
		private void CreateSiteMenu()
		{
			// The home page item sits at the top level. The other site actions are grouped under a
			// tasks parent item below.
			m_menuSite.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MENU_HOMEPAGE"), 
				GetString("MENU_SPSNAPIN_MENU_HOMEPAGE_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_HOMEPAGE,
				new SnapinMenuHandler(this.SiteMenu_Handler)));

			// The parent item of the tasks submenu is bound to CFMenu_Handler, which takes no
			// action, while its children go to SiteMenu_Handler.
			SnapinMenuItem sp = new SnapinMenuItem(GetString("MENU_SPSNAPIN_SPTASKS"), 
				GetString("MENU_SPSNAPIN_SPTASKS_DESCRIPTION"),
				11752,
				new SnapinMenuHandler(this.CFMenu_Handler));

			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITE_SETTINGS"), 
				GetString("MENU_SPSNAPIN_SITE_SETTINGS_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_SITESET,
				new SnapinMenuHandler(this.SiteMenu_Handler)));
			sp.Add(new SnapinSeparatorMenuItem());
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITE_ADMIN"), 
				GetString("MENU_SPSNAPIN_SITE_ADMIN_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_SITEADMIN,
				new SnapinMenuHandler(this.SiteMenu_Handler)));
			sp.Add(new SnapinSeparatorMenuItem());
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITE_NEWLIST"), 
				GetString("MENU_SPSNAPIN_SITE_NEWLIST_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_NEWLIST,
				new SnapinMenuHandler(this.SiteMenu_Handler)));
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITE_NEWSUBSITE"), 
				GetString("MENU_SPSNAPIN_SITE_NEWSUBSITE_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_NEWSUBSITE,
				new SnapinMenuHandler(this.SiteMenu_Handler)));
			sp.Add(new SnapinSeparatorMenuItem());
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITE_DELETE"), 
				GetString("MENU_SPSNAPIN_SITE_DELETE_DESCRIPTION"),
				(int) SiteMenuCmd.IDC_SITE_DELETE,
				new SnapinMenuHandler(this.SiteMenu_Handler)));

			m_menuSite.Add(sp);
			
		}
		
		private void CreatePortalSiteMenu()
		{
			// Same layout as the site menu, with portal administration pages in the tasks submenu
			// and PortalSiteMenu_Handler on every child item.
			m_menuPortalSite.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MENU_HOMEPAGE"), 
				GetString("MENU_SPSNAPIN_MENU_HOMEPAGE_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_HOMEPAGE,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));

			SnapinMenuItem sp = new SnapinMenuItem(GetString("MENU_SPSNAPIN_SPTASKS"), 
				GetString("MENU_SPSNAPIN_SPTASKS_DESCRIPTION"),
				11767,
				new SnapinMenuHandler(this.CFMenu_Handler));

			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSSETTINGS"), 
				GetString("MENU_SPSNAPIN_PSSETTINGS_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_SITESET,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			sp.Add(new SnapinSeparatorMenuItem());
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSCONFIGSEARCH"), 
				GetString("MENU_SPSNAPIN_PSCONFIGSEARCH_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_CONFIGSEARCH_AND_INDEXING,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			sp.Add(new SnapinSeparatorMenuItem());
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSMANAGEPROFILEDB"), 
				GetString("MENU_SPSNAPIN_PSMANAGEPROFILEDB_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_MANAGEPROFILEDB,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSMANAGEAUDIENCES"), 
				GetString("MENU_SPSNAPIN_PSMANAGEAUDIENCES_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_MANAGEAUDIENCES,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSMANAGEPERSONALSITES"), 
				GetString("MENU_SPSNAPIN_PSMANAGEPERSONALSITES_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_MANAGEPERSONALSITES,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			sp.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_PSMANAGEALERTSETTINGS"), 
				GetString("MENU_SPSNAPIN_PSMANAGEALERTSETTINGS_DESCRIPTION"),
				(int) PortalSiteMenuCmd.IDC_MANAGEALERTSETTINGS,
				new SnapinMenuHandler(this.PortalSiteMenu_Handler)));
			
			
			m_menuPortalSite.Add(sp);
			
		}
		
		/// <summary>
		/// All area items go to AreasMenu_Handler, which sends each one to a layouts page on the
		/// owning site.
		/// </summary>
		private void CreateAreasMenu()
		{
			m_menuAreas.Add(new SnapinMenuItem(GetString("Menu.ESP.CreateSubarea"), 
				GetString("Menu.ESP.CreateSubarea.Description"),
				(int) AreasMenuCmd.CreateSubarea,
				new SnapinMenuHandler(this.AreasMenu_Handler)));
			m_menuAreas.Add(new SnapinMenuItem(GetString("Menu.ESP.AddListing"), 
				GetString("Menu.ESP.AddListing.Description"),
				(int) AreasMenuCmd.AddListing,
				new SnapinMenuHandler(this.AreasMenu_Handler)));
			
			m_menuAreas.Add(new SnapinSeparatorMenuItem());
			m_menuAreas.Add(new SnapinMenuItem(GetString("Menu.ESP.ChangeSettings"), 
				GetString("Menu.ESP.ChangeSettings.Description"),
				(int) AreasMenuCmd.ChangeSettings,
				new SnapinMenuHandler(this.AreasMenu_Handler)));
			m_menuAreas.Add(new SnapinMenuItem(GetString("Menu.ESP.ManageSecurity"), 
				GetString("Menu.ESP.ManageSecurity.Description"),
				(int) AreasMenuCmd.ManageSecirity,
				new SnapinMenuHandler(this.AreasMenu_Handler)));
			m_menuAreas.Add(new SnapinMenuItem(GetString("Menu.ESP.ManageContent"), 
				GetString("Menu.ESP.ManageContent.Description"),
				(int) AreasMenuCmd.ManageContent,
				new SnapinMenuHandler(this.AreasMenu_Handler)));
		

		}
		

		
		/// <summary>
		/// Both items open layouts pages of the site that owns the subsites container.
		/// </summary>
		private void CreateSitesParentNodeMenu()
		{
			m_menuSitesParentNode.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITES_MANAGEDSITES"), 
			GetString("MENU_SPSNAPIN_SITES_MANAGEDSITES_DESCRIPTION") ,
				(int) SitesParentNodeMenuCmd.IDC_MANAGESITES,
			new SnapinMenuHandler(this.SitesParentNodeMenu_Handler)));
			m_menuSitesParentNode.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_SITES_CREATESITE"), 
			GetString("MENU_SPSNAPIN_SITES_CREATESITE_DESCRIPTION") ,
				(int) SitesParentNodeMenuCmd.IDC_CREATESITE,
			new SnapinMenuHandler(this.SitesParentNodeMenu_Handler)));
		}
		
		/// <summary>
		/// Full users menu, used for non-portal sites with unique permissions.
		/// </summary>
		private void CreateFullUsersMenu()
		{
			CreateUsersMenu(m_fullMenuUsers);
		}
		/// <summary>
		/// Builds the standard users menu and then disables each item whose DisplayName differs
		/// from the cross-site groups text. The match is on the display string, so that item alone
		/// stays enabled.
		/// </summary>
		private void CreateDisabledUsersMenu()
		{
			CreateUsersMenu(m_menuUsers);
			string strCrs = GetString("MENU_SPSNAPIN_MANAGECROSSSITEGROUPS");
			foreach (SnapinMenuItem mi in m_menuUsers)
			{
				if (mi.DisplayName !=strCrs) {
					mi.Enabled =false;}
			}
		}
		/// <summary>
		/// Appends, in order: new user, new group, a separator, manage users, manage site groups,
		/// manage cross-site groups and anonymous access. It fills whichever list is passed in,
		/// which lets the full and the disabled menus share one definition.
		/// </summary>
		private void CreateUsersMenu(ArrayList holder)
		{
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_NEWSITEUSER"), 
				GetString("MENU_SPSNAPIN_NEWSITEUSER_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_NEWSITEUSER,
				new SnapinMenuHandler(this.UserMenu_Handler)));
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_NEWSITEGROUP"), 
				GetString("MENU_SPSNAPIN_NEWSITEGROUP_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_NEWSITEGROUP,
				new SnapinMenuHandler(this.UserMenu_Handler)));
			holder.Add(new SnapinSeparatorMenuItem());
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGEUSERS"), 
				GetString("MENU_SPSNAPIN_MANAGEUSERS_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_MANAGEUSERS,
				new SnapinMenuHandler(this.UserMenu_Handler)));
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGESITEGROUPS"), 
				GetString("MENU_SPSNAPIN_MANAGESITEGROUPS_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_MANAGESITEGROUPS,
				new SnapinMenuHandler(this.UserMenu_Handler)));
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGECROSSSITEGROUPS"), 
				GetString("MENU_SPSNAPIN_MANAGECROSSSITEGROUPS_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_MANAGECROSSSITEGROUPS,
				new SnapinMenuHandler(this.UserMenu_Handler)));
			holder.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGEANONYMOUSACCESS"), 
				GetString("MENU_SPSNAPIN_MANAGEANONYMOUSACCESS_DESCRIPTION"),
				(int) UsersMenuCmd.IDC_MANAGEANONYMOUSACCESS,
				new SnapinMenuHandler(this.UserMenu_Handler)));
		}
		
		/// <summary>
		/// Portal version of the users menu, with no cross-site groups item. Its handler builds
		/// URLs on the virtual server instead of on the site.
		/// </summary>
		private void CreatePortalUsersMenu()
		{
			m_menuPortalUsers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_NEWPORTALSITEUSER"), 
				GetString("MENU_SPSNAPIN_NEWPORTALSITEUSER_DESCRIPTION"),
				(int) PortalUsersMenuCmd.IDC_NEWSITEUSER,
				new SnapinMenuHandler(this.PortalUserMenu_Handler)));
			m_menuPortalUsers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_NEWPORTALSITEGROUP"), 
				GetString("MENU_SPSNAPIN_NEWPORTALSITEGROUP_DESCRIPTION"),
				(int) PortalUsersMenuCmd.IDC_NEWSITEGROUP,
				new SnapinMenuHandler(this.PortalUserMenu_Handler)));
			m_menuPortalUsers.Add(new SnapinSeparatorMenuItem());
			m_menuPortalUsers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGEPORTALUSERS"), 
				GetString("MENU_SPSNAPIN_MANAGEPORTALUSERS_DESCRIPTION"),
				(int) PortalUsersMenuCmd.IDC_MANAGEUSERS,
				new SnapinMenuHandler(this.PortalUserMenu_Handler)));
			m_menuPortalUsers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGEPORTALSITEGROUPS"), 
				GetString("MENU_SPSNAPIN_MANAGEPORTALSITEGROUPS_DESCRIPTION"),
				(int) PortalUsersMenuCmd.IDC_MANAGESITEGROUPS,
				new SnapinMenuHandler(this.PortalUserMenu_Handler)));
			m_menuPortalUsers.Add(new SnapinMenuItem(GetString("MENU_SPSNAPIN_MANAGEPOTRALANONYMOUSACCESS"), 
				GetString("MENU_SPSNAPIN_MANAGEPORTALANONYMOUSACCESS_DESCRIPTION"),
				(int) PortalUsersMenuCmd.IDC_MANAGEANONYMOUSACCESS,
				new SnapinMenuHandler(this.PortalUserMenu_Handler)));
		}


	}

}
