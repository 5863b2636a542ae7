using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Lets the user check items of a list; the checked items are returned.
	/// </summary>
	public class MultiSelectListDialog : Form
	{
		private CheckedListBox m_lstItems;

		public MultiSelectListDialog()
		{
			ClientSize = new Size(320, 0);
			m_lstItems = new CheckedListBox();
			m_lstItems.CheckOnClick = true;
			m_lstItems.SetBounds(8, 8, 304, 200);
			Controls.Add(m_lstItems);
			DialogButtons.Add(this, 216, new EventHandler(m_btnOK_Click));
		}

		/// <summary>
		/// The items: a list, or a list source such as a DataTable
		/// </summary>
		public object DataSource
		{
			set
			{
				m_lstItems.Items.Clear();
				IEnumerable items = value is IListSource ? ((IListSource)value).GetList() : (IEnumerable)value;
				if (items != null)
				{
					foreach (object item in items)
					{
						m_lstItems.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// The checked items
		/// </summary>
		public ArrayList SelectedCFIDs
		{
			get { return new ArrayList(m_lstItems.CheckedItems); }
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
	}
}
