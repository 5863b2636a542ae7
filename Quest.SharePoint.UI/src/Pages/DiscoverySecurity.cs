using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.SharePoint.UI.Controls;

namespace Quest.SharePoint.UI.Pages
{
	/// <summary>
	/// The account the search connects with: the current one or a given user name and password.
	/// Next from this page starts the search.
	/// </summary>
	public class DiscoverySecurity : WizardPageBase, IDiscoverySecurity
	{
		private Credentials m_Credentials;

		public DiscoverySecurity()
		{
			BannerCaption = GetString("DSC_BANNER_CAP_SECURITY");
			BannerText = GetString("DSC_BANNER_TXT_SECURITY");
			m_Credentials = new Credentials();
			m_Credentials.Name = "credentials";
			m_Credentials.Location = new Point(16, 16);
			m_Credentials.FirstRadioText = GetString("DLG_CRED_CURRENT_ACCOUNT");
			m_Credentials.SecondRadioText = GetString("DLG_CRED_FOLLOWING_ACCOUNT");
			Controls.Add(m_Credentials);
		}

		public bool UseCurrentCredentilas
		{
			get { return m_Credentials.UseCurrentCredentilas; }
			set { m_Credentials.UseCurrentCredentilas = value; }
		}

		public bool PasswordConfirmed
		{
			get { return m_Credentials.PasswordConfirmed; }
		}

		public string UserName
		{
			get { return m_Credentials.UserName; }
			set { m_Credentials.UserName = value; }
		}

		public string Password
		{
			get { return m_Credentials.Password; }
			set { m_Credentials.Password = value; }
		}

		/// <summary>
		/// The confirmation of the password
		/// </summary>
		public string PasswordConfirm
		{
			get { return m_Credentials.PasswordConfirm; }
			set { m_Credentials.PasswordConfirm = value; }
		}
	}
}
