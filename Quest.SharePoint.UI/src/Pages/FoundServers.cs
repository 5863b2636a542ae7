/*
 * Lists each failed result through SPSearchResultsFailureAdapter, with its reason and credentials,
 * and ties each row's checkbox to the adapter's Ignore flag. SPSearchResults and Ports must be set
 * before BindServers or Connect As are used. Connect As opens a credentials dialog for the
 * selected host, passing all results and ports, then rebuilds the list so any changes the dialog
 * made to the results show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.SharePoint.Core.Search;
using Quest.SharePoint.UI.Controls;

namespace Quest.SharePoint.UI.Pages
{
	/// <summary>
	/// The hosts the search could not configure, with the reason. The user may connect to one
	/// with other credentials (on success it moves to the found servers) or mark it ignored.
	/// </summary>
	public class FoundServers : WizardPageBase
	{
		private ListView m_lvServers;
		private Button m_btnConnect;
		private SPSearchResults m_SPSearchResults;
		private int[] m_Ports;
		/// <summary>
		/// True while BindServers fills the list, so checks set during filling are not written
		/// back.
		/// </summary>
		private bool m_Binding;

		public FoundServers()
		{
			BannerCaption = GetString("DSC_BANNER_CAP_FAILED");
			BannerText = GetString("DSC_BANNER_TXT_FAILED");
			m_lvServers = new ListView();
			m_lvServers.Name = "lvServers";
			m_lvServers.View = View.Details;
			m_lvServers.CheckBoxes = true;
			m_lvServers.FullRowSelect = true;
			m_lvServers.MultiSelect = false;
			m_lvServers.SetBounds(16, 16, 440, 170);
			m_lvServers.Columns.Add(GetString("LBL_COMPUTER_NAME"), 110, HorizontalAlignment.Left);
			m_lvServers.Columns.Add(GetString("LBL_FAILURE_RESON"), 200, HorizontalAlignment.Left);
			m_lvServers.Columns.Add(GetString("LBL_CREDENTIALS_TITLE"), 100, HorizontalAlignment.Left);
			m_lvServers.ItemChecked += new ItemCheckedEventHandler(m_lvServers_ItemChecked);
			m_btnConnect = new Button();
			m_btnConnect.Name = "btnConnect";
			m_btnConnect.Text = GetString("BTN_CONNECT_AS");
			m_btnConnect.SetBounds(16, 194, 120, 23);
			m_btnConnect.Click += new EventHandler(m_btnConnect_Click);
			Controls.Add(m_lvServers);
			Controls.Add(m_btnConnect);
		}

		public SPSearchResults SPSearchResults
		{
			set { m_SPSearchResults = value; }
		}

		public int[] Ports
		{
			set { m_Ports = value; }
		}

		/// <summary>
		/// Lists the failed results; a checked row is ignored
		/// </summary>
		public void BindServers()
		{
			m_Binding = true;
			m_lvServers.Items.Clear();
			foreach (SPSearchResultFailureAdapter failure in new SPSearchResultsFailureAdapter(m_SPSearchResults))
			{
				ListViewItem item = new ListViewItem(new string[] { failure.Server, failure.FailureReson, failure.Credentials });
				// Setting Checked here can raise ItemChecked, and m_Binding keeps that from
				// reaching the adapter.
				item.Checked = failure.Ignore;
				item.Tag = failure;
				m_lvServers.Items.Add(item);
			}
			m_Binding = false;
		}

		private void m_lvServers_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (!m_Binding)
			{
				((SPSearchResultFailureAdapter)e.Item.Tag).Ignore = e.Item.Checked;
			}
		}

		private void m_btnConnect_Click(object sender, EventArgs e)
		{
			// Only one row can be selected because MultiSelect is off; with none selected, nothing
			// happens.
			if (m_lvServers.SelectedItems.Count == 0)
			{
				return;
			}
			SPSearchResultFailureAdapter failure = (SPSearchResultFailureAdapter)m_lvServers.SelectedItems[0].Tag;
			CredentialsDialog dialog = new CredentialsDialog(failure.SPSearchResult, m_SPSearchResults, m_Ports);
			dialog.AccessHostName = failure.Server;
			dialog.ShowDialog(this);
			// The list is rebuilt whatever result the dialog returned.
			BindServers();
		}
	}
}
