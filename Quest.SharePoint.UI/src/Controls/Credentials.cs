/*
 * A user control that lets the user pick either the current account or a given user name with a
 * password and its confirmation. The current-account radio starts checked. Every switch of that
 * radio re-runs SetBoxesState, which enables the three text boxes only for the given account.
 * PasswordConfirmed lets a page check the two passwords before it uses them.
 */
using System;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Chooses between the current account and a given one (user name, password and its
	/// confirmation); the boxes are enabled only for the given account.
	/// </summary>
	public class Credentials : UserControl
	{
		private RadioButton m_rbCurrent;
		private RadioButton m_rbFollowing;
		private Label m_lblUser;
		private TextBox m_txtUser;
		private Label m_lblPassword;
		private TextBox m_txtPassword;
		private Label m_lblConfirm;
		private TextBox m_txtConfirm;

		public Credentials()
		{
			// Radios sit 24 pixels apart; each label is placed 2 pixels below its box so the texts
			// line up.
			m_rbCurrent = NewRadio(0);
			m_rbFollowing = NewRadio(24);
			m_lblUser = NewLabel(50, "LBL_USER_NAME");
			m_txtUser = NewText(48);
			m_lblPassword = NewLabel(76, "LBL_PASSWORD");
			m_txtPassword = NewText(74);
			m_txtPassword.PasswordChar = '*';
			m_lblConfirm = NewLabel(102, "LBL_CONFIRM_PASSWORD");
			m_txtConfirm = NewText(100);
			m_txtConfirm.PasswordChar = '*';
			Size = new System.Drawing.Size(330, 126);
			// Checked is set before the handler is attached, so the first box state is applied by
			// the explicit call below.
			m_rbCurrent.Checked = true;
			// Only this radio is watched; because the two radios exclude each other, every switch
			// changes its Checked state and fires this.
			m_rbCurrent.CheckedChanged += new EventHandler(m_rbCurrent_CheckedChanged);
			SetBoxesState();
		}

		public string FirstRadioText
		{
			set { m_rbCurrent.Text = value; }
		}

		public string SecondRadioText
		{
			set { m_rbFollowing.Text = value; }
		}

		public bool UseCurrentCredentilas
		{
			get { return m_rbCurrent.Checked; }
			set
			{
				// True checks the current-account radio and false the other; the text boxes follow
				// through CheckedChanged.
				m_rbCurrent.Checked = value;
				m_rbFollowing.Checked = !value;
			}
		}

		public string UserName
		{
			get { return m_txtUser.Text; }
			set { m_txtUser.Text = value; }
		}

		public string Password
		{
			get { return m_txtPassword.Text; }
			set { m_txtPassword.Text = value; }
		}

		public string PasswordConfirm
		{
			get { return m_txtConfirm.Text; }
			set { m_txtConfirm.Text = value; }
		}

		/// <summary>
		/// True when the current account is used or the password and its confirmation match.
		/// </summary>
		public bool PasswordConfirmed
		{
			// Example: with the given account, "abc" against "abd" gives false and two empty boxes
			// give true; with the current account it is true whatever is typed.
			get { return UseCurrentCredentilas || Password == PasswordConfirm; }
		}

		private void m_rbCurrent_CheckedChanged(object sender, EventArgs e)
		{
			SetBoxesState();
		}

		private void SetBoxesState()
		{
			// Only the text boxes change; the labels stay enabled.
			bool following = !m_rbCurrent.Checked;
			m_txtUser.Enabled = following;
			m_txtPassword.Enabled = following;
			m_txtConfirm.Enabled = following;
		}

		private RadioButton NewRadio(int top)
		{
			RadioButton rb = new RadioButton();
			rb.SetBounds(0, top, 320, 20);
			Controls.Add(rb);
			return rb;
		}

		private Label NewLabel(int top, string key)
		{
			Label lbl = new Label();
			lbl.SetBounds(16, top, 110, 20);
			lbl.Text = Language.GetString(key);
			Controls.Add(lbl);
			return lbl;
		}

		private TextBox NewText(int top)
		{
			TextBox txt = new TextBox();
			txt.SetBounds(130, top, 190, 20);
			Controls.Add(txt);
			return txt;
		}
	}
}
