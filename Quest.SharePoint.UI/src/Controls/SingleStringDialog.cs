/*
 * Asks for one line of text under a caption set by TextboxName. The caller may set UserText
 * beforehand and reads it back after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Asks for one string; OK keeps the dialog open while the validator rejects the text.
	/// </summary>
	public class SingleStringDialog : Form
	{
		private Label m_lblText;
		private TextBox m_txtText;
		private ISingleStringValidator m_Validator;

		public SingleStringDialog()
		{
			ClientSize = new Size(320, 0);
			// The caption label stays empty until TextboxName is set.
			m_lblText = DialogButtons.AddLabel(this, string.Empty, 8, 8, 304);
			m_txtText = new TextBox();
			m_txtText.SetBounds(8, 32, 304, 20);
			Controls.Add(m_txtText);
			DialogButtons.Add(this, 60, new EventHandler(m_btnOK_Click));
		}

		public string TextboxName
		{
			set { m_lblText.Text = value; }
		}

		public string UserText
		{
			get { return m_txtText.Text; }
			set { m_txtText.Text = value; }
		}

		public ISingleStringValidator Validator
		{
			set { m_Validator = value; }
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// With no validator set, any text is accepted, empty text included. The text is
			// checked as typed, without trimming.
			if (m_Validator != null && !m_Validator.IsValid(UserText))
			{
				DialogButtons.Warn(this, m_Validator.ErrorMessage);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
