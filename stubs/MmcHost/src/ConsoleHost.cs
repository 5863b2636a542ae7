// Stand-in for the management console host (mmc.exe), which Mono lacks. It plays the installer
// and regasm where they have not run (the product's registry values, the browser stand-in's folder
// on the path, each snap-in's [ComRegisterFunction], the collectors' default account and the
// shipped job's task) and then the console: it reads the snap-in keys, creates the primary
// snap-ins, expands nodes (loading the namespace extensions registered for a node's type), shows
// result views, builds context menus and sends commands, in the order of calls that the console
// uses. The window (MainForm) and the tests drive the snap-ins through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Quest.MMC;
using Quest.MMC.External;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.SharePoint;
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.UI;
using TaskSchedulerEngine;

namespace MmcHost
{
	public class ConsoleHost
	{
		private const uint CCT_SCOPE = 0x8000;
		private const string SnapinsKey = @"Software\Microsoft\MMC\SnapIns";
		private const string NodeTypesKey = @"Software\Microsoft\MMC\NodeTypes";
		private const string ProductKey = @"SOFTWARE\QUEST SOFTWARE\SharePoint Manager";
		private const string StoreFile = "Configuration.mdb";

		/// <summary>
		/// The snap-in assemblies the installer runs regasm on.
		/// </summary>
		private static readonly string[] SnapinAssemblies = {
			"Quest.PinaColada.SnapIn.dll",
			"Quest.PinaColada.SharepointsSnapIn.dll",
			"Quest.SharePoint.ReportingSnapIn.dll" };

		private int m_nextHandle = 1;
		private Dictionary<int, ScopeItem> m_items = new Dictionary<int, ScopeItem>();
		private List<ScopeItem> m_roots = new List<ScopeItem>();
		private Dictionary<Guid, SnapinView> m_extensions = new Dictionary<Guid, SnapinView>();
		private Dictionary<SnapinView, HostConsole> m_consoles = new Dictionary<SnapinView, HostConsole>();
		private HostBrowser m_browser = new HostBrowser();
		private ScopeItem m_selected;
		private string m_viewType = "";

		/// <summary>
		/// Raised after the tree, the selection or the result view changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// The window that owns the snap-ins' dialogs (GetMainWindow); 0 without a window.
		/// </summary>
		public int MainWindow;

		/// <summary>
		/// The one result-pane browser, kept for the life of the console.
		/// </summary>
		public HostBrowser Browser
		{
			get { return m_browser; }
		}

		public IList<ScopeItem> Roots
		{
			get { return m_roots; }
		}

		public ScopeItem Selected
		{
			get { return m_selected; }
		}

		/// <summary>
		/// What GetResultViewType gave for the selected item: "" for the list of its children, a
		/// page file or URL for the browser, "{CLSID}" for a control.
		/// </summary>
		public string ViewType
		{
			get { return m_viewType; }
		}

		public bool IsWebView
		{
			get { return m_viewType.Length > 0 && !m_viewType.StartsWith("{"); }
		}

		#region Installer and regasm

		/// <summary>
		/// Writes what the installer and regasm would have written, where it is not there yet.
		/// </summary>
		public static void Install(string installPath)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey))
			{
				if (key.GetValue("ConsoleInstallPath") == null)
				{
					key.SetValue("ConsoleInstallPath", installPath);
					key.SetValue("StorageProvider", "Jet");
					key.SetValue("StorageName", Path.Combine(installPath, StoreFile));
				}
			}
			// The browser's install puts its folder on the path; here bin/ holds its stand-in.
			string programPath = Environment.GetEnvironmentVariable("PATH") ?? "";
			if (!programPath.StartsWith(installPath + Path.PathSeparator))
				Environment.SetEnvironmentVariable("PATH", installPath + Path.PathSeparator + programPath);
			foreach (string file in SnapinAssemblies)
			{
				string path = Path.Combine(installPath, file);
				if (File.Exists(path))
					Register(Assembly.LoadFrom(path));
			}
			InstallGatheringJob();
		}

		/// <summary>
		/// Where the store has none, the collectors' default account: the account the program runs
		/// under, kept in the store and as the data account of the collector's machine; then the
		/// task of the store's first gathering job, where it is missing, on the collector's machine,
		/// as the gathering-job wizard writes it on Finish with its default schedule.
		/// </summary>
		private static void InstallGatheringJob()
		{
			StorageConnectionInfo info = new StorageConnectionInfo();
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ProductKey))
				info.StoreName = (string)key.GetValue("StorageName");
			IReportingConfigurationStore store = ConfigurationStores.GetInstanceForReportingActivity();
			store.Connect(info);
			string user, password;
			store.GetDefaultCredentialsForCollectors(out user, out password);
			if (user == null)
			{
				user = Environment.UserDomainName + "\\" + Environment.UserName;
				password = "";
				store.SetDefaultCredentialsForCollector(user, password);
				// The collector's machine is a server of type 3 in the store, which no store call writes.
				OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + info.StoreName);
				connection.Open();
				foreach (ICollector collector in store.GetAllCollectors())
				{
					OleDbCommand command = new OleDbCommand("ShgUpdatePhisicalServer", connection);
					command.CommandType = CommandType.StoredProcedure;
					command.Parameters.Add("@Name", collector.Server.ServerName);
					command.Parameters.Add("@TypeId", 3);
					command.Parameters.Add("@Domain", collector.Server.Domain);
					command.Parameters.Add("@DataServerUserName", user);
					command.Parameters.Add("@DataServerUserPsw", DBNull.Value);
					command.Parameters.Add("@DataServerUseCurrentCredentials", true);
					command.ExecuteNonQuery();
				}
				connection.Close();
			}
			GatheringJobs jobs = store.LoadAllJobs();
			if (jobs.Count == 0)
				return;
			IGatheringJob job = jobs[0];
			string name = string.Format(Language.GetString("RPS_WIZ_SCHEDULING_TASK_NAME"), job.Name);
			SchedulingTaskHelper scheduler = new SchedulingTaskHelper(@"\\" + job.DataCollector.Server.ServerName, user, password);
			if (scheduler.TaskExists(name))
				return;
			Task task = scheduler.CreateTask(name);
			task.Settings.ApplicationName = job.DataCollector.CollectorPath;
			task.Settings.Parameters = @"/jobid " + job.ID;
			TaskSchedule schedule = task.CreateSchedule();
			schedule.Settings.BeginDate = DateTime.Today;
			schedule.Settings.Type = TaskSchedule.ScheduleType.Daily;
			TaskSchedule.Daily daily = new TaskSchedule.Daily();
			daily.DaysInterval = 1;
			schedule.Settings.ScheduleUnion = daily;
			scheduler.UpdateTask(ref task);
		}

		/// <summary>
		/// regasm: the COM class keys of each public class that carries a [Guid], then the
		/// [ComRegisterFunction] of the class or its base classes.
		/// </summary>
		private static void Register(Assembly assembly)
		{
			foreach (Type type in assembly.GetExportedTypes())
			{
				if (!type.IsClass || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null
					|| !type.IsDefined(typeof(GuidAttribute), false))
					continue;
				string clsid = "CLSID\\" + type.GUID.ToString("B");
				using (RegistryKey done = Registry.ClassesRoot.OpenSubKey(clsid))
				{
					if (done != null)
						continue;
				}
				using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsid + "\\InprocServer32"))
				{
					key.SetValue("", "mscoree.dll");
					key.SetValue("Class", type.FullName);
					key.SetValue("Assembly", assembly.FullName);
					key.SetValue("CodeBase", new Uri(assembly.Location).AbsoluteUri);
				}
				for (Type t = type; t != null; t = t.BaseType)
				{
					foreach (MethodInfo method in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (method.IsDefined(typeof(ComRegisterFunctionAttribute), false))
							method.Invoke(null, new object[] { type });
					}
				}
			}
		}

		/// <summary>
		/// CoCreateInstance of a registered managed class.
		/// </summary>
		private static object Create(Guid clsid)
		{
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\" + clsid.ToString("B") + "\\InprocServer32"))
			{
				Assembly assembly = Assembly.LoadFrom(new Uri((string)key.GetValue("CodeBase")).LocalPath);
				return assembly.CreateInstance((string)key.GetValue("Class"));
			}
		}

		#endregion

		#region Console

		/// <summary>
		/// Adds every registered stand-alone snap-in, as a console file that holds them all would.
		/// </summary>
		public void LoadRegistered()
		{
			using (RegistryKey snapins = Registry.LocalMachine.OpenSubKey(SnapinsKey))
			{
				if (snapins == null)
					return;
				foreach (string clsid in snapins.GetSubKeyNames())
				{
					using (RegistryKey standAlone = snapins.OpenSubKey(clsid + "\\StandAlone"))
					{
						if (standAlone != null)
							AddPrimary((SnapinView)Create(new Guid(clsid)));
					}
				}
			}
		}

		/// <summary>
		/// Initializes a primary snap-in, shows its root item and expands it, which loads the
		/// namespace extensions of the root's node type.
		/// </summary>
		public ScopeItem AddPrimary(SnapinView snapin)
		{
			snapin.Initialize(Console(snapin));
			ScopeItem root = new ScopeItem(this, snapin, 0, m_nextHandle++, null, 1);
			m_items[root.Handle] = root;
			m_roots.Add(root);
			Expand(root);
			return root;
		}

		/// <summary>
		/// First expansion of an item: its owner's MMCN_EXPAND, then the same for each namespace
		/// extension registered for the item's node type.
		/// </summary>
		public void Expand(ScopeItem item)
		{
			if (item.Expanded)
				return;
			item.Expanded = true;
			Guid nodeType = item.Node.GUID;
			Notify(item.Owner, item, MMC_NOTIFY_TYPE.MMCN_EXPAND, 1, item.Handle);
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(NodeTypesKey + "\\" + nodeType.ToString("B") + "\\Extensions\\NameSpace"))
			{
				if (key != null)
				{
					foreach (string name in key.GetValueNames())
						Notify(Extension(new Guid(name)), item, MMC_NOTIFY_TYPE.MMCN_EXPAND, 1, item.Handle);
				}
			}
			OnChanged();
		}

		public IList<ScopeItem> Children(ScopeItem item)
		{
			List<ScopeItem> children = new List<ScopeItem>();
			foreach (ScopeItem child in m_items.Values)
			{
				if (child.Parent == item)
					children.Add(child);
			}
			children.Sort(delegate(ScopeItem a, ScopeItem b) { return a.Handle.CompareTo(b.Handle); });
			return children;
		}

		/// <summary>
		/// The item a snap-in node was inserted as, or null.
		/// </summary>
		public ScopeItem Item(SnapinNode node)
		{
			ScopeItem item;
			m_items.TryGetValue(node.ScopeHandle, out item);
			return item != null && item.Node == node ? item : null;
		}

		/// <summary>
		/// Shows an item in the result pane: expands it if it never was, as the console does before
		/// it shows an item, hides the one shown before, asks for the view type, points the browser
		/// at a page, then MMCN_SHOW and MMCN_SELECT to the owner's component.
		/// </summary>
		public void Select(ScopeItem item)
		{
			Expand(item);
			if (m_selected != null && m_items.ContainsKey(m_selected.Handle))
				Notify(m_selected.Component, m_selected, MMC_NOTIFY_TYPE.MMCN_SHOW, 0, m_selected.Handle);
			m_selected = item;
			item.Verbs.Clear();
			IntPtr viewType;
			int options;
			item.Component.GetResultViewType(item.Cookie, out viewType, out options);
			m_viewType = viewType == IntPtr.Zero ? "" : Marshal.PtrToStringUni(viewType);
			Marshal.FreeCoTaskMem(viewType);
			if (IsWebView)
				m_browser.Navigate(m_viewType);
			Notify(item.Component, item, MMC_NOTIFY_TYPE.MMCN_SHOW, 1, item.Handle);
			Notify(item.Component, item, MMC_NOTIFY_TYPE.MMCN_SELECT, 0x10001, 0);
			OnChanged();
		}

		/// <summary>
		/// A double-click on a child in the list; what the snap-in leaves to the console selects it.
		/// </summary>
		public void Open(ScopeItem item)
		{
			if (Notify(item.Component, item, MMC_NOTIFY_TYPE.MMCN_DBLCLICK, 0, 0) != Constants.S_OK)
				Select(item);
		}

		/// <summary>
		/// The Refresh verb on the selected item, when the snap-in enabled it.
		/// </summary>
		public void Refresh()
		{
			if (m_selected != null && m_selected.Verbs.Contains(MMC_CONSOLE_VERB.MMC_VERB_REFRESH))
				Notify(m_selected.Component, m_selected, MMC_NOTIFY_TYPE.MMCN_REFRESH, 0, 0);
		}

		/// <summary>
		/// The items the item's owner adds to its context menu (scope pane), in order; a submenu's
		/// items follow it and name its command id as their insertion point.
		/// </summary>
		public IList<MenuItem> ContextMenu(ScopeItem item)
		{
			HostMenu menu = new HostMenu(item);
			int allowed = 0xF;
			IntPtr data = DataObject(item.Owner, item);
			try
			{
				((IExtendContextMenu)item.Owner).AddMenuItems(data, menu, ref allowed);
			}
			finally
			{
				Marshal.Release(data);
			}
			return menu.Items;
		}

		public void Command(MenuItem menuItem)
		{
			IntPtr data = DataObject(menuItem.Item.Owner, menuItem.Item);
			try
			{
				((IExtendContextMenu)menuItem.Item.Owner).Command(menuItem.CommandID, data);
			}
			finally
			{
				Marshal.Release(data);
			}
		}

		#endregion

		#region Called by the consoles

		internal ScopeItem Insert(SnapinView owner, ref SCOPEDATAITEM sdi)
		{
			ScopeItem parent;
			m_items.TryGetValue(sdi.relativeID, out parent);
			ScopeItem item = new ScopeItem(this, owner, sdi.lParam, m_nextHandle++, parent, sdi.cChildren);
			m_items[item.Handle] = item;
			sdi.ID = item.Handle;
			OnChanged();
			return item;
		}

		internal void Delete(int handle, bool deleteThis)
		{
			ScopeItem item;
			if (!m_items.TryGetValue(handle, out item))
				return;
			foreach (ScopeItem child in Children(item))
				Delete(child.Handle, true);
			if (deleteThis)
			{
				m_items.Remove(handle);
				m_roots.Remove(item);
			}
			OnChanged();
		}

		/// <summary>
		/// SelectScopeItem: the item is shown again even when it is the selected one, because the
		/// snap-ins rebuild a page that way.
		/// </summary>
		internal void SelectHandle(int handle)
		{
			ScopeItem item;
			if (m_items.TryGetValue(handle, out item))
				Select(item);
		}

		internal object ResultView()
		{
			return IsWebView ? m_browser : null;
		}

		internal HostConsole Console(SnapinView snapin)
		{
			HostConsole console;
			if (!m_consoles.TryGetValue(snapin, out console))
			{
				console = new HostConsole(this, snapin);
				m_consoles[snapin] = console;
			}
			return console;
		}

		#endregion

		private SnapinView Extension(Guid clsid)
		{
			SnapinView extension;
			if (!m_extensions.TryGetValue(clsid, out extension))
			{
				extension = (SnapinView)Create(clsid);
				extension.Initialize(Console(extension));
				m_extensions[clsid] = extension;
			}
			return extension;
		}

		internal IntPtr DataObject(object owner, ScopeItem item)
		{
			IDataObject data;
			if (owner is IComponent)
				((IComponent)owner).QueryDataObject(item.Cookie, CCT_SCOPE, out data);
			else
				((IComponentData)owner).QueryDataObject(item.Cookie, CCT_SCOPE, out data);
			return Marshal.GetIUnknownForObject(data);
		}

		/// <summary>
		/// Sends a notification about an item to a snap-in (IComponentData) or a view (IComponent).
		/// </summary>
		private int Notify(object target, ScopeItem item, MMC_NOTIFY_TYPE code, int arg, int param)
		{
			IntPtr data = DataObject(target is IComponent ? target : item.Owner, item);
			try
			{
				if (target is IComponent)
					return ((IComponent)target).Notify(data, code, (IntPtr)arg, (IntPtr)param);
				return ((IComponentData)target).Notify(data, code, (IntPtr)arg, (IntPtr)param);
			}
			finally
			{
				Marshal.Release(data);
			}
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A scope item of the console: its handle, the snap-in that inserted it, the snap-in's cookie.
	/// </summary>
	public class ScopeItem
	{
		private ConsoleHost m_host;
		private IComponent m_component;

		public readonly SnapinView Owner;
		public readonly int Cookie;
		public readonly int Handle;
		public readonly ScopeItem Parent;
		public readonly bool HasChildren;
		public bool Expanded;

		/// <summary>
		/// The console verbs the snap-in enabled when the item was selected.
		/// </summary>
		public readonly List<MMC_CONSOLE_VERB> Verbs = new List<MMC_CONSOLE_VERB>();

		internal ScopeItem(ConsoleHost host, SnapinView owner, int cookie, int handle, ScopeItem parent, int children)
		{
			m_host = host;
			Owner = owner;
			Cookie = cookie;
			Handle = handle;
			Parent = parent;
			HasChildren = children != 0;
		}

		public SnapinNode Node
		{
			get { return Cookie == 0 ? Owner.StaticNode : Owner.GetNodeByCookie(Cookie); }
		}

		/// <summary>
		/// The name the owner gives through GetDisplayInfo.
		/// </summary>
		public string Name
		{
			get
			{
				SCOPEDATAITEM sdi = new SCOPEDATAITEM();
				sdi.mask = (uint)SDI.STR;
				sdi.lParam = Cookie;
				Owner.GetDisplayInfo(ref sdi);
				string name = Marshal.PtrToStringUni(sdi.displayname);
				Marshal.FreeCoTaskMem(sdi.displayname);
				return name;
			}
		}

		/// <summary>
		/// The owner's view, made on first use (CreateComponent, Initialize).
		/// </summary>
		public IComponent Component
		{
			get
			{
				HostConsole console = m_host.Console(Owner);
				if (console.Component == null)
				{
					Owner.CreateComponent(out console.Component);
					console.Component.Initialize(console);
				}
				return console.Component;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A context-menu entry as the snap-in added it.
	/// </summary>
	public class MenuItem
	{
		public ScopeItem Item;
		public string Name;
		public string Description;
		public int CommandID;
		public int InsertionPointID;
		public int Flags;

		public bool Enabled
		{
			get { return (Flags & (Constants.MF_GRAYED | Constants.MF_DISABLED)) == 0; }
		}

		public bool IsSeparator
		{
			get { return (Flags & Constants.MF_SEPARATOR) != 0; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
