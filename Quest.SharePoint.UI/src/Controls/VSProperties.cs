/*
 * Edits a virtual server's port, SSL flag and connection account. The caller sets the properties,
 * shows the dialog and reads them back after OK. The values live only in the controls, and the
 * port stays a string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// The properties of a virtual server: its port, whether SSL is used and the account the
	/// console connects with. OK needs a port number and a confirmed password.
	/// </summary>
	public class VSProperties : Form
	{
		private TextBox m_txtPort;
		private CheckBox m_chkSSL;
		private GroupBox m_grpConnectAs;
		private Credentials m_Credentials;

		public VSProperties()
		{
			ClientSize = new Size(360, 0);
			DialogButtons.AddLabel(this, Language.GetString("LBL_PORT"), 8, 8, 100);
			m_txtPort = new TextBox();
			m_txtPort.SetBounds(112, 8, 80, 20);
			m_chkSSL = new CheckBox();
			m_chkSSL.Text = Language.GetString("LBL_USE_SSL");
			m_chkSSL.SetBounds(8, 34, 340, 20);
			m_Credentials = new Credentials();
			m_Credentials.Location = new Point(10, 20);
			m_Credentials.FirstRadioText = Language.GetString("DLG_CRED_CURRENT_ACCOUNT");
			m_Credentials.SecondRadioText = Language.GetString("DLG_CRED_FOLLOWING_ACCOUNT");
			m_grpConnectAs = new GroupBox();
			m_grpConnectAs.Text = Language.GetString("DLG_CRED_CONNECTAS");
			// The credentials sit 20 pixels down inside the group, and the extra 30 pixels leave
			// 10 below them.
			m_grpConnectAs.SetBounds(8, 60, 344, m_Credentials.Height + 30);
			m_grpConnectAs.Controls.Add(m_Credentials);
			Controls.AddRange(new Control[] { m_txtPort, m_chkSSL, m_grpConnectAs });
			DialogButtons.Add(this, m_grpConnectAs.Bottom + 8, new EventHandler(m_btnOK_Click));
		}

		public string Caption
		{
			set { Text = value; }
		}

		public string Port
		{
			// Returned as typed; it is checked only when OK is pressed.
			get { return m_txtPort.Text; }
			set { m_txtPort.Text = value; }
		}

		public bool UseSSL
		{
			get { return m_chkSSL.Checked; }
			set { m_chkSSL.Checked = value; }
		}

		public bool UseCurrentCredentilas
		{
			get { return m_Credentials.UseCurrentCredentilas; }
			set { m_Credentials.UseCurrentCredentilas = value; }
		}

		public string UserName
		{
			get { return m_Credentials.UserName; }
			set { m_Credentials.UserName = value; }
		}

		/// <summary>
		/// The password; setting it fills the confirmation too.
		/// </summary>
		public string Password
		{
			get { return m_Credentials.Password; }
			set
			{
				m_Credentials.Password = value;
				m_Credentials.PasswordConfirm = value;
			}
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			int port;
			// A port must parse as an integer from 1 to 65535, so '0', '70000' and 'abc' are
			// refused.
			if (!int.TryParse(Port, out port) || port < 1 || port > 65535)
			{
				DialogButtons.Warn(this, Language.GetString("ERR_INVALID_PORT"));
			}
			else if (!m_Credentials.PasswordConfirmed)
			{
				// Checked only once the port is valid, so one warning is shown at a time. The
				// dialog stays open after either warning.
				DialogButtons.Warn(this, Language.GetString("COMMON_INCORRECT_PASSWORD"));
			}
			else
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
