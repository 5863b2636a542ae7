/*
 * Lists the successful results of a search for the user to check. SPSearchResults must be set
 * before BindServers, which rebuilds the list from scratch and so resets any checks the user made.
 * SelectedServers then gives back the SPSearchResult objects of the checked rows.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI.Pages
{
	/// <summary>
	/// The SharePoint virtual servers the search found; the checked ones are added. Those already
	/// in the store are shown unchecked.
	/// </summary>
	public class DiscoveredServers : WizardPageBase
	{
		private ListView m_lvServers;
		private SPSearchResults m_SPSearchResults;

		public DiscoveredServers()
		{
			BannerCaption = GetString("DSC_BANNER_CAP_FOUND");
			BannerText = GetString("DSC_BANNER_TXT_FOUND");
			m_lvServers = new ListView();
			m_lvServers.Name = "lvServers";
			m_lvServers.View = View.Details;
			m_lvServers.CheckBoxes = true;
			m_lvServers.FullRowSelect = true;
			m_lvServers.SetBounds(16, 16, 440, 200);
			m_lvServers.Columns.Add(GetString("LBL_COMPUTER_NAME"), 110, HorizontalAlignment.Left);
			m_lvServers.Columns.Add(GetString("LBL_VIRTUAL_SERVERS_TITLE"), 150, HorizontalAlignment.Left);
			m_lvServers.Columns.Add(GetString("LBL_CONFIGURED"), 150, HorizontalAlignment.Left);
			Controls.Add(m_lvServers);
		}

		public SPSearchResults SPSearchResults
		{
			set { m_SPSearchResults = value; }
		}

		/// <summary>
		/// Lists the successful results, new servers checked
		/// </summary>
		public void BindServers()
		{
			m_lvServers.Items.Clear();
			foreach (SPSearchResult result in m_SPSearchResults)
			{
				if (!result.IsSuccess)
				{
					continue;
				}
				// A server counts as known when its lower-cased virtual server ID is in
				// ExistsServers. With no ExistsServers, every server counts as new.
				bool exists = ExistsServers != null && ExistsServers.Contains(result.SPServerInfo.SPVirtualServer.ID.ToLower());
				ListViewItem item = new ListViewItem(new string[] {
					((Server)result.SPServerInfo).ServerName,
					result.SPServerInfo.SPVirtualServer.Name,
					exists ? GetString("LBL_ALREADY_CONFIGURED") : string.Empty });
				item.Checked = !exists;
				// The result is kept on the row so SelectedServers can return it unchanged.
				item.Tag = result;
				m_lvServers.Items.Add(item);
			}
		}

		/// <summary>
		/// The checked results (SPSearchResult)
		/// </summary>
		public IEnumerable SelectedServers
		{
			get
			{
				// Builds a new list on each read, in row order, which is empty when nothing is
				// checked.
				ArrayList selected = new ArrayList();
				foreach (ListViewItem item in m_lvServers.Items)
				{
					if (item.Checked)
					{
						selected.Add(item.Tag);
					}
				}
				return selected;
			}
		}
	}
}
