using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Lays out the OK and Cancel buttons under a dialog's fields. OK runs the dialog's check
	/// and closes it with OK only when the check passes (with no check, the caller sets the
	/// button's DialogResult); Cancel closes it.
	/// </summary>
	public class DialogButtons
	{
		private DialogButtons()
		{
		}

		public static Button Add(Form form, int top, EventHandler okClick)
		{
			int width = form.ClientSize.Width;
			Button ok = new Button();
			ok.Text = Language.GetString("BTN_OK");
			ok.SetBounds(width - 164, top, 75, 23);
			ok.Click += okClick;
			Button cancel = new Button();
			cancel.Text = Language.GetString("BTN_CANCEL");
			cancel.SetBounds(width - 83, top, 75, 23);
			cancel.DialogResult = DialogResult.Cancel;
			form.Controls.AddRange(new Control[] { ok, cancel });
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.ClientSize = new Size(width, top + 31);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			return ok;
		}

		public static Label AddLabel(Control parent, string text, int left, int top, int width)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(left, top + 3, width, 20);
			parent.Controls.Add(label);
			return label;
		}

		public static void Warn(Form form, string text)
		{
			MessageBox.Show(form, text, Language.GetString("MSG_WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
