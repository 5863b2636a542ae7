/*
 * A modal form that asks for the collectors' default account and its password twice. DialogLayout
 * builds the three fields in rows 0 to 2 and the OK and Cancel buttons below them. On closing with
 * OK, the form stays open and warns the user when the two passwords differ.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Reporting.UI.Controls
{
	/// <summary>
	/// Asks for the default account of the collectors (domain\user) and its password, typed twice.
	/// OK is refused while the two passwords differ.
	/// </summary>
	public class CollectorAccount : Form
	{
		private TextBox txtUserName;
		private TextBox txtPassword;
		private TextBox txtConfirm;

		public CollectorAccount()
		{
			Text = Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR");
			txtUserName = DialogLayout.AddField(this, Language.GetString("RPS_WIZ_DESCR_DC_LBLUSER"), 0, false);
			txtPassword = DialogLayout.AddField(this, Language.GetString("RPS_WIZ_DESCR_DC_LBLPASSWORD"), 1, true);
			txtConfirm = DialogLayout.AddField(this, Language.GetString("RPS_WIZ_DESCR_DC_LBLCONFIRM"), 2, true);
			DialogLayout.AddButtons(this, 3);
		}

		public string UserName
		{
			// The user name is trimmed, but the passwords are compared exactly as typed.
			get { return txtUserName.Text.Trim(); }
			set { txtUserName.Text = value; }
		}

		public string Password
		{
			get { return txtPassword.Text; }
			set { txtPassword.Text = value; }
		}

		public string ConfirmPassword
		{
			get { return txtConfirm.Text; }
			set { txtConfirm.Text = value; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// DialogResult is OK only when the OK button closed the form. Cancel and the close box
			// skip the check. Example: "pw1" and "pw2" cancel the close, while two empty boxes
			// pass.
			if (DialogResult == DialogResult.OK && Password != ConfirmPassword)
			{
				e.Cancel = true;
				MessageBox.Show(this, Language.GetString("Wizard.GJ.WrongPassword"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
