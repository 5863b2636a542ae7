/*
 * Edits a store connection's account. Setting ConnectionInfo copies its settings into the
 * credentials control, and OK writes the choice back into that same object once the password is
 * confirmed. The agent checkbox is kept apart from the connection and is read through UseForAgent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Edits the account of a store connection, and whether the agent uses it too.
	/// </summary>
	public class UserCreds : Form
	{
		private Credentials m_Credentials;
		private CheckBox m_chkUseForAgent;
		private StorageConnectionInfo m_Info;

		public UserCreds()
		{
			ClientSize = new Size(346, 0);
			m_Credentials = new Credentials();
			m_Credentials.Location = new Point(8, 8);
			m_Credentials.FirstRadioText = Language.GetString("DLG_CRED_CURRENT_ACCOUNT");
			m_Credentials.SecondRadioText = Language.GetString("DLG_CRED_FOLLOWING_ACCOUNT");
			m_chkUseForAgent = new CheckBox();
			m_chkUseForAgent.Text = Language.GetString("LBL_USE_FOR_AGENT");
			m_chkUseForAgent.SetBounds(8, m_Credentials.Bottom + 6, 330, 20);
			Controls.AddRange(new Control[] { m_Credentials, m_chkUseForAgent });
			DialogButtons.Add(this, m_chkUseForAgent.Bottom + 8, new EventHandler(m_btnOK_Click));
		}

		/// <summary>
		/// The connection; OK writes the account into it
		/// </summary>
		public StorageConnectionInfo ConnectionInfo
		{
			get { return m_Info; }
			set
			{
				m_Info = value;
				// The value must not be null, and ConnectionInfo must be set before OK, which
				// writes into it.
				m_Credentials.UseCurrentCredentilas = value.UseCurrentCredentials;
				m_Credentials.UserName = value.DataUserName;
				m_Credentials.Password = value.DataPassword;
				// The stored password also fills the confirmation, so an unedited password counts
				// as confirmed.
				m_Credentials.PasswordConfirm = value.DataPassword;
			}
		}

		public bool UseForAgent
		{
			get { return m_chkUseForAgent.Checked; }
			set { m_chkUseForAgent.Checked = value; }
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			if (!m_Credentials.PasswordConfirmed)
			{
				DialogButtons.Warn(this, Language.GetString("COMMON_INCORRECT_PASSWORD"));
				return;
			}
			// Reached only after the check above, so a password mismatch leaves the connection
			// unchanged.
			m_Info.UseCurrentCredentials = m_Credentials.UseCurrentCredentilas;
			m_Info.DataUserName = m_Credentials.UserName;
			m_Info.DataPassword = m_Credentials.Password;
			DialogResult = DialogResult.OK;
		}
	}
}
