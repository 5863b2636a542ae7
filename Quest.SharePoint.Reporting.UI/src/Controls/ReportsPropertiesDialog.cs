using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Reporting.UI.Controls
{
	/// <summary>
	/// Asks for the address of the web reports.
	/// </summary>
	public class ReportsPropertiesDialog : Form
	{
		private TextBox txtURL;

		public ReportsPropertiesDialog()
		{
			Text = Language.GetString("DLG_RPTURL_CAPTION");
			txtURL = DialogLayout.AddField(this, Language.GetString("DLG_RPTURL_LBLURL"), 0, false);
			DialogLayout.AddButtons(this, 1);
		}

		public string URL
		{
			get { return txtURL.Text.Trim(); }
			set { txtURL.Text = value; }
		}
	}

	/// <summary>
	/// The plain layout of the small dialogs: a label above each field, OK and Cancel below.
	/// </summary>
	internal class DialogLayout
	{
		public static TextBox AddField(Form form, string caption, int row, bool password)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, 12 + row * 44, 336, 16);
			TextBox box = new TextBox();
			box.SetBounds(12, 30 + row * 44, 336, 20);
			if (password)
				box.PasswordChar = '*';
			form.Controls.Add(label);
			form.Controls.Add(box);
			return box;
		}

		public static Button AddButtons(Form form, int rows)
		{
			form.ClientSize = new Size(360, form.ClientSize.Height);
			Button ok = Quest.SharePoint.UI.Controls.DialogButtons.Add(form, 20 + rows * 44, null);
			ok.DialogResult = DialogResult.OK;
			return ok;
		}
	}
}
