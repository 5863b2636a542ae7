/*
 * Edits a list of port numbers kept as strings. The caller fills and reads Items. Add accepts a
 * typed number from 1 to 65535 and skips duplicates, Remove drops the selected row, and OK closes
 * the dialog with an OK result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Edits the list of ports the search tries (port numbers as strings).
	/// </summary>
	public class PortsDialog : Form
	{
		private ListBox m_lstPorts;
		private TextBox m_txtPort;
		private Button m_btnAdd;
		private Button m_btnRemove;

		public PortsDialog()
		{
			ClientSize = new Size(260, 0);
			// The ampersand that marks the mnemonic in button text is removed, because a title bar
			// would show it literally.
			Text = Language.GetString("BTN_DEFINE_PORTS").Replace("&", "");
			m_txtPort = new TextBox();
			m_txtPort.SetBounds(8, 8, 150, 20);
			m_btnAdd = new Button();
			m_btnAdd.Text = Language.GetString("BTN_ADD");
			m_btnAdd.SetBounds(166, 7, 86, 23);
			m_btnAdd.Click += new EventHandler(m_btnAdd_Click);
			m_lstPorts = new ListBox();
			m_lstPorts.SetBounds(8, 36, 150, 120);
			m_btnRemove = new Button();
			m_btnRemove.Text = Language.GetString("BTN_REMOVE");
			m_btnRemove.SetBounds(166, 36, 86, 23);
			m_btnRemove.Click += new EventHandler(m_btnRemove_Click);
			Controls.AddRange(new Control[] { m_txtPort, m_btnAdd, m_lstPorts, m_btnRemove });
			DialogButtons.Add(this, 166, new EventHandler(m_btnOK_Click));
		}

		public ICollection Items
		{
			// Returns a new ArrayList copy, so changing the returned collection does not change
			// the list.
			get { return new ArrayList(m_lstPorts.Items); }
			set
			{
				m_lstPorts.Items.Clear();
				foreach (object port in value)
				{
					// Each value is stored as its ToString text. The value itself must not be
					// null.
					m_lstPorts.Items.Add(port.ToString());
				}
			}
		}

		private void m_btnAdd_Click(object sender, EventArgs e)
		{
			string text = m_txtPort.Text.Trim();
			int port;
			if (!int.TryParse(text, out port) || port < 1 || port > 65535)
			{
				DialogButtons.Warn(this, Language.GetString("ERR_INVALID_PORT"));
				return;
			}
			// The parsed number is stored, not the typed text, so '+080' becomes '80' and matches
			// an existing '80'. A duplicate is dropped silently, but the box is still cleared.
			if (!m_lstPorts.Items.Contains(port.ToString()))
			{
				m_lstPorts.Items.Add(port.ToString());
			}
			m_txtPort.Text = string.Empty;
		}

		private void m_btnRemove_Click(object sender, EventArgs e)
		{
			if (m_lstPorts.SelectedIndex >= 0)
			{
				m_lstPorts.Items.RemoveAt(m_lstPorts.SelectedIndex);
			}
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
	}
}
