/*
 * Adds a link docked to the bottom of the finish page and turns its click into the
 * ShowReportClicked event. Showing the report is left to whoever subscribes.
 */
using System;
using System.Windows.Forms;
using Quest.PinaColada.Utils;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI.Pages
{
	/// <summary>
	/// The finish page of the discovery wizard, with a link that shows the search report.
	/// </summary>
	public class DiscoveryFinishUI : FinishUI
	{
		private LinkLabel m_lnkReport;

		public event EventHandler ShowReportClicked;

		public DiscoveryFinishUI()
		{
			m_lnkReport = new LinkLabel();
			m_lnkReport.Name = "lnkReport";
			m_lnkReport.Text = Language.GetString("LNK_SHOW_REPORT");
			m_lnkReport.Dock = DockStyle.Bottom;
			m_lnkReport.Height = 24;
			m_lnkReport.LinkClicked += new LinkLabelLinkClickedEventHandler(m_lnkReport_LinkClicked);
			Controls.Add(m_lnkReport);
		}

		private void m_lnkReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// With no subscriber, a click does nothing.
			if (ShowReportClicked != null)
			{
				ShowReportClicked(this, EventArgs.Empty);
			}
		}
	}
}
