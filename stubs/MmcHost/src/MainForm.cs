// Stand-in for the console window of mmc.exe: the scope tree, the result pane (the list of the
// selected item's children, or its page as the browser stand-in loaded it, in a PageView), the
// context menu of a scope item with the Refresh verb. Everything goes through ConsoleHost.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MmcHost
{
	/// <summary>
	/// Shows the console by rebuilding the whole scope tree and result pane from ConsoleHost after
	/// each host change or finished page load; Schedule folds repeated requests into one deferred
	/// UpdateView. Expanding, selecting and right-clicking in the tree, and double-clicking in the
	/// list, all go back to the host. m_updating keeps the rebuild's own tree selection from
	/// calling Select again. OnShown sets the host's main window handle before it loads the
	/// registered snap-ins.
	/// </summary>
	public class MainForm : Form
	{
		private ConsoleHost m_host;
		private TreeView m_tree = new TreeView();
		private ListView m_list = new ListView();
		private PageView m_page = new PageView();
		private ToolStripStatusLabel m_status = new ToolStripStatusLabel();
		private bool m_updating;
		private bool m_scheduled;
		private SplitContainer m_split;

		public MainForm(ConsoleHost host)
		{
			m_host = host;
			Text = "Console Root";
			Size = new Size(900, 600);
			SplitContainer split = new SplitContainer();
			split.Dock = DockStyle.Fill;
			m_split = split;
			m_tree.Dock = DockStyle.Fill;
			m_tree.HideSelection = false;
			m_list.Dock = DockStyle.Fill;
			m_list.View = View.List;
			split.Panel1.Controls.Add(m_tree);
			split.Panel2.Controls.Add(m_list);
			split.Panel2.Controls.Add(m_page);
			StatusStrip status = new StatusStrip();
			status.Items.Add(m_status);
			Controls.Add(split);
			Controls.Add(status);

			m_tree.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e)
			{
				ScopeItem item = e.Node.Tag as ScopeItem;
				if (item != null && !item.Expanded)
					m_host.Expand(item);
			};
			m_tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				if (!m_updating && e.Node.Tag is ScopeItem)
					m_host.Select((ScopeItem)e.Node.Tag);
			};
			m_tree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
			{
				ScopeItem item = e.Node.Tag as ScopeItem;
				if (e.Button == MouseButtons.Right && item != null)
				{
					if (m_host.Selected != item)
						m_host.Select(item);
					Menu(item).Show(m_tree, e.Location);
				}
			};
			m_list.DoubleClick += delegate
			{
				if (m_list.SelectedItems.Count > 0)
					m_host.Open((ScopeItem)m_list.SelectedItems[0].Tag);
			};
			m_host.Changed += delegate { Schedule(); };
			m_host.Browser.DocumentComplete += delegate(object pDisp, ref object URL) { Schedule(); };
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_split.SplitterDistance = 260;
			m_host.MainWindow = Handle.ToInt32();
			m_host.LoadRegistered();
			if (m_host.Roots.Count > 0)
				m_host.Select(m_host.Roots[0]);
			Schedule();
		}

		/// <summary>
		/// Shows the console's state once the current event is done.
		/// </summary>
		private void Schedule()
		{
			if (!m_scheduled && IsHandleCreated)
			{
				m_scheduled = true;
				BeginInvoke(new MethodInvoker(UpdateView));
			}
		}

		private void UpdateView()
		{
			m_scheduled = false;
			m_updating = true;
			m_tree.BeginUpdate();
			m_tree.Nodes.Clear();
			TreeNode top = m_tree.Nodes.Add("Console Root");
			foreach (ScopeItem root in m_host.Roots)
				Add(top.Nodes, root);
			top.Expand();
			m_tree.EndUpdate();
			m_updating = false;

			m_list.Items.Clear();
			m_page.Visible = m_host.IsWebView;
			m_list.Visible = !m_host.IsWebView;
			m_status.Text = m_host.IsWebView ? m_host.Browser.LocationURL : "";
			m_page.Show(m_host.IsWebView ? m_host.Browser.Page : null);
			if (!m_host.IsWebView && m_host.Selected != null)
			{
				foreach (ScopeItem child in m_host.Children(m_host.Selected))
					m_list.Items.Add(new ListViewItem(Label(child))).Tag = child;
			}
		}

		private void Add(TreeNodeCollection nodes, ScopeItem item)
		{
			TreeNode node = nodes.Add(Label(item));
			node.Tag = item;
			if (item == m_host.Selected)
				m_tree.SelectedNode = node;
			if (item.Expanded)
			{
				foreach (ScopeItem child in m_host.Children(item))
					Add(node.Nodes, child);
				node.Expand();
			}
			else if (item.HasChildren)
			{
				node.Nodes.Add("");
			}
		}

		/// <summary>
		/// The item's name, or the registered name of its snap-in for a root that has none.
		/// </summary>
		private static string Label(ScopeItem item)
		{
			string name = item.Name;
			if (name.Length == 0 && item.Parent == null)
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\MMC\SnapIns\" + item.Owner.GUID.ToString("B")))
					name = key == null ? "" : (string)key.GetValue("NameString", "");
			}
			return name;
		}

		private ContextMenuStrip Menu(ScopeItem item)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			System.Collections.Generic.Dictionary<int, ToolStripMenuItem> popups = new System.Collections.Generic.Dictionary<int, ToolStripMenuItem>();
			foreach (MenuItem entry in m_host.ContextMenu(item))
			{
				ToolStripItemCollection items = popups.ContainsKey(entry.InsertionPointID) ? popups[entry.InsertionPointID].DropDownItems : menu.Items;
				if (entry.IsSeparator)
				{
					items.Add(new ToolStripSeparator());
					continue;
				}
				ToolStripMenuItem menuItem = new ToolStripMenuItem(entry.Name);
				menuItem.ToolTipText = entry.Description;
				menuItem.Enabled = entry.Enabled;
				MenuItem command = entry;
				if ((entry.Flags & Quest.MMC.External.Constants.MF_POPUP) != 0)
					popups[entry.CommandID] = menuItem;
				else
					menuItem.Click += delegate { m_host.Command(command); };
				items.Add(menuItem);
			}
			// Only the Refresh verb gets a menu entry here, unlike MMC, which also lists other
			// enabled standard verbs such as Delete and Properties.
			if (item.Verbs.Contains(Quest.MMC.External.MMC_CONSOLE_VERB.MMC_VERB_REFRESH))
				menu.Items.Add("Refresh", null, delegate { m_host.Refresh(); });
			return menu;
		}
	}
}
