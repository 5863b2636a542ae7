using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.SharePoint.Reporting.UI.Controls
{
	/// <summary>
	/// Two server lists side by side: the servers to choose from (Source) and the servers chosen
	/// (Target), with buttons that move the selected or all servers from one list to the other.
	/// A server is shown by its alias.
	/// </summary>
	public class TeeterTotterControl : UserControl, ITeeterTotterControl
	{
		private ListBox lstSource;
		private ListBox lstTarget;
		private Button btnAdd;
		private Button btnAddAll;
		private Button btnRemove;
		private Button btnRemoveAll;

		public TeeterTotterControl()
		{
			SuspendLayout();
			lstSource = NewList();
			lstTarget = NewList();
			btnAdd = NewButton(">", new EventHandler(btnAdd_Click));
			btnAddAll = NewButton(">>", new EventHandler(btnAddAll_Click));
			btnRemove = NewButton("<", new EventHandler(btnRemove_Click));
			btnRemoveAll = NewButton("<<", new EventHandler(btnRemoveAll_Click));
			this.Size = new Size(460, 200);
			ResumeLayout(false);
		}

		/// <summary>
		/// The servers not chosen. Setting it lists the given servers, less those already chosen.
		/// </summary>
		public Servers Source
		{
			get { return GetServers(lstSource); }
			set
			{
				lstSource.Items.Clear();
				if (value == null)
					return;
				foreach (Server server in value)
				{
					if (IndexOf(lstTarget, server) < 0)
						lstSource.Items.Add(new ListBoxItem(server.Alias, server));
				}
			}
		}

		/// <summary>
		/// The servers chosen; never null. Setting it also takes them out of the source list.
		/// </summary>
		public Servers Target
		{
			get { return GetServers(lstTarget); }
			set
			{
				lstTarget.Items.Clear();
				if (value == null)
					return;
				foreach (Server server in value)
				{
					int index = IndexOf(lstSource, server);
					if (index >= 0)
						lstSource.Items.RemoveAt(index);
					lstTarget.Items.Add(new ListBoxItem(server.Alias, server));
				}
			}
		}

		/// <summary>
		/// Moves every chosen server back to the source list.
		/// </summary>
		public void MoveAllTargetToSource()
		{
			Move(lstTarget, lstSource, true);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int buttonWidth = 40;
			int listWidth = (ClientSize.Width - buttonWidth - 16) / 2;
			lstSource.SetBounds(0, 0, listWidth, ClientSize.Height);
			lstTarget.SetBounds(ClientSize.Width - listWidth, 0, listWidth, ClientSize.Height);
			int left = listWidth + 8;
			Button[] buttons = new Button[] { btnAdd, btnAddAll, btnRemove, btnRemoveAll };
			for (int i = 0; i < buttons.Length; i++)
				buttons[i].SetBounds(left, 20 + i * 30, buttonWidth, 23);
		}

		private static Servers GetServers(ListBox list)
		{
			Servers servers = new Servers();
			foreach (ListBoxItem item in list.Items)
				servers.Add((Server)item.Tag);
			return servers;
		}

		/// <summary>
		/// The index of the server in the list, matched by alias, or -1.
		/// </summary>
		private static int IndexOf(ListBox list, Server server)
		{
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (((Server)((ListBoxItem)list.Items[i]).Tag).Alias == server.Alias)
					return i;
			}
			return -1;
		}

		private static void Move(ListBox from, ListBox to, bool all)
		{
			for (int i = from.Items.Count - 1; i >= 0; i--)
			{
				if (all || from.GetSelected(i))
				{
					to.Items.Add(from.Items[i]);
					from.Items.RemoveAt(i);
				}
			}
		}

		private ListBox NewList()
		{
			ListBox list = new ListBox();
			list.SelectionMode = SelectionMode.MultiExtended;
			list.IntegralHeight = false;
			Controls.Add(list);
			return list;
		}

		private Button NewButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Click += click;
			Controls.Add(button);
			return button;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			Move(lstSource, lstTarget, false);
		}

		private void btnAddAll_Click(object sender, EventArgs e)
		{
			Move(lstSource, lstTarget, true);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			Move(lstTarget, lstSource, false);
		}

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			MoveAllTargetToSource();
		}
	}
}
