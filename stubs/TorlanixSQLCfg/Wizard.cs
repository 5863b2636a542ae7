// Stand-in for the SQL Server configuration wizard (the COM library TorlanixSQLCfg) that the
// statistics-database dialog (StatsDBPropsDialog) runs: the members it calls. Run shows a plain
// dialog that asks for the SQL Server, the database and the login (none for Windows
// authentication), and returns true when the user accepts it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorlanixSQLCfg
{
	public interface IWizard
	{
		string Product { get; set; }
		int Options { get; set; }
		string ServerName { get; set; }
		string DatabaseName { get; set; }
		string DSNName { get; set; }
		string User { get; set; }
		string Pwd { get; set; }
		bool Run(int hwnd, string reserved);
	}

	public class Wizard : IWizard
	{
		private string m_product = "";
		private int m_options;
		private string m_serverName = "";
		private string m_databaseName = "";
		private string m_dsnName = "";
		private string m_user = "";
		private string m_pwd = "";

		public string Product { get { return m_product; } set { m_product = value; } }
		public int Options { get { return m_options; } set { m_options = value; } }
		public string ServerName { get { return m_serverName; } set { m_serverName = value; } }
		public string DatabaseName { get { return m_databaseName; } set { m_databaseName = value; } }
		public string DSNName { get { return m_dsnName; } set { m_dsnName = value; } }
		public string User { get { return m_user; } set { m_user = value; } }
		public string Pwd { get { return m_pwd; } set { m_pwd = value; } }

		/// <summary>
		/// Asks for the server, database and login; true when the user pressed OK with a server
		/// and a database named.
		/// </summary>
		public bool Run(int hwnd, string reserved)
		{
			using (Form form = new Form())
			{
				form.Text = m_product;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(320, 170);
				TextBox server = Field(form, "SQL Server:", 0, m_serverName, false);
				TextBox database = Field(form, "Database:", 1, m_databaseName, false);
				TextBox user = Field(form, "Login (empty: Windows):", 2, m_user, false);
				TextBox pwd = Field(form, "Password:", 3, m_pwd, true);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(152, 138, 75, 23);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(235, 138, 75, 23);
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				form.AcceptButton = ok;
				form.CancelButton = cancel;

				Control owner = hwnd == 0 ? null : Control.FromHandle(new IntPtr(hwnd));
				if (form.ShowDialog(owner) != DialogResult.OK
					|| server.Text.Trim().Length == 0 || database.Text.Trim().Length == 0)
				{
					return false;
				}
				m_serverName = server.Text.Trim();
				m_databaseName = database.Text.Trim();
				m_user = user.Text.Trim();
				m_pwd = pwd.Text;
				return true;
			}
		}

		private static TextBox Field(Form form, string caption, int row, string value, bool password)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, 12 + row * 30, 130, 20);
			TextBox box = new TextBox();
			box.Text = value;
			box.SetBounds(145, 10 + row * 30, 165, 20);
			if (password)
				box.PasswordChar = '*';
			form.Controls.Add(label);
			form.Controls.Add(box);
			return box;
		}
	}
}
