/*
 * A node in an MMC snap-in's scope tree. It holds the node's display name, image indexes, four
 * context menus, verb flags and child nodes, and passes console notifications (select, expand,
 * show, rename, refresh, delete, double-click, help, toolbar) on to subscribed events. The public
 * constructor registers the node with its SnapinView through AddNode to get a cookie, and InsertTo
 * passes that cookie to the console as the scope item's lParam. OnExpand records the console
 * handle and inserts children that are not yet inserted, and Remove deletes the scope item and
 * unregisters the cookies of the node and its whole subtree. Menus are flattened recursively into
 * the console's IContextMenuCallback when OnAddMenuItems is called.
 */
using System;
using System.Runtime.InteropServices;
using Quest.MMC.External;
using Quest.MMC.Images;
using Quest.MMC.Menu;
using Quest.MMC.PropertySheets;
using Quest.MMC.Toolbar;
using Quest.MMC.Utils;

namespace Quest.MMC
{
	/// <summary>
	/// The Guid attribute gives this class a fixed identity for COM interop.
	/// </summary>
	[GuidAttribute("AC499C73-A608-466b-9B9A-048F2085A89A")]
	public class SnapinNode
	{
		/// <summary>
		/// HRESULT values returned by OnDblClick and OnShowContextHelp to tell the console whether
		/// the notification was handled.
		/// </summary>
		private const int S_OK = 0;
		private const int S_FALSE = 1;

		/// <summary>
		/// Bits tested against pInsertionAllowed in OnAddMenuItems; each bit lets one of the four
		/// menus be added.
		/// </summary>
		private const int CCM_INSERTIONALLOWED_TOP = 0x1;
		private const int CCM_INSERTIONALLOWED_NEW = 0x2;
		private const int CCM_INSERTIONALLOWED_TASK = 0x4;
		private const int CCM_INSERTIONALLOWED_VIEW = 0x8;

		/// <summary>
		/// Flags for CONTEXTMENUITEM.fFlags: a disabled item gets both GRAYED and DISABLED, and a
		/// separator also gets SEPARATOR.
		/// </summary>
		private const int MF_GRAYED = 0x1;
		private const int MF_DISABLED = 0x2;
		private const int MF_SEPARATOR = 0x800;

		/// <summary>
		/// Set on every OnSelect to the console passed in.
		/// </summary>
		private IConsole2 m_console = null;
		private SnapinView m_snapin = null;
		private System.Object m_tag = null;
		private System.Object m_tag2 = null;
		private System.Collections.ArrayList m_childNodes = new System.Collections.ArrayList();
		/// <summary>
		/// Comes from SnapIn.AddNode or is given directly to the internal constructor, and is used
		/// as the lParam of this node's scope item.
		/// </summary>
		private int m_nCookie = 0;
		/// <summary>
		/// Stays Empty until GUID is first read.
		/// </summary>
		private Guid m_guid = Guid.Empty;
		private string m_displayName = "";
		/// <summary>
		/// Zero until the console supplies a handle through InsertTo or OnExpand; while it is zero,
		/// Remove does nothing.
		/// </summary>
		private int m_hScopeItem = 0;
		private bool m_expanded = false;
		private System.Object m_openImage = null;
		/// <summary>
		/// The default indexes are 1 for the open and large images and 0 for the closed and small
		/// images.
		/// </summary>
		private int m_openImageIndex = 1;
		private System.Object m_closeImage = null;
		private int m_closeImageIndex = 0;
		private System.Object m_smallImage = null;
		private int m_smallImageIndex = 0;
		private System.Object m_largeImage = null;
		private int m_largeImageIndex = 1;
		/// <summary>
		/// Each menu is created at construction with its insertion point; the getters below rebuild
		/// one only if it has become null.
		/// </summary>
		private SnapinMenu m_topMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_TOP);
        private SnapinMenu m_taskMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_TASK);
        private SnapinMenu m_newMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_NEW);
        private SnapinMenu m_viewMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_VIEW);
		private PropertyForm m_propForm = null;
		private SnapinNode m_parent = null;
		private bool m_showToolbar = false;
		private bool m_deleteable = false;
		private bool m_refreshable = false;
		private bool m_renameable = false;

		/// <summary>
		/// Set by InsertTo and checked by InsertAll, so a child is inserted into the console only
		/// once.
		/// </summary>
		private bool m_isInserted = false;
		/// <summary>
		/// When true, InsertTo reports children to the console even if ChildNodes is empty, so the
		/// expand plus sign shows.
		/// </summary>
		private bool m_isPlus = false;
		public delegate void SelectHandler2(object sender, bool select);
		/// <summary>
		/// Private backing delegates; the public event accessors below only add or remove handlers
		/// on them.
		/// </summary>
		private event SelectHandler2 m_SelectHandler2 = null;
		private event EventHandler m_toolbarCommandHandler = null;
		private event EventHandler m_SelectHandler = null;
		private event DblClickHandler m_dblClickEvent = null;
		private event ExpandHandler m_expandEvent = null;
		private event RenameHandler m_renameEvent = null;
		private event ShowHandler m_showEvent = null;
		private event RefreshHandler m_refreshEvent = null;
		private event DeleteHandler m_deleteEvent = null;
		private event ContextHelpHandler m_contextHelp = null;

		public delegate void ExpandHandler(SnapinNode node);
		public delegate void DblClickHandler(SnapinNode node);
		public delegate void RenameHandler(SnapinNode node, string newName);
		public delegate void ShowHandler(SnapinNode node, bool show, int scopeHandler);
		public delegate void RefreshHandler(SnapinNode node);
		public delegate void DeleteHandler(SnapinNode node);
		public delegate string ContextHelpHandler(SnapinNode node, string helpFile);

		public SnapinNode(SnapinView snapin)
		{
			m_snapin = snapin;
			// The cookie returned here is the key the snap-in uses to find this node again.
			m_nCookie = SnapIn.AddNode(this);
		}

		/// <summary>
		/// Takes a cookie that is already known and does not call AddNode.
		/// </summary>
		internal SnapinNode(SnapinView snapin, int cookie)
		{
			m_snapin = snapin;
			m_nCookie = cookie;
		}
		

		public SnapinView SnapIn
		{
			get { return m_snapin; }
		}

		public System.Collections.ArrayList ChildNodes
		{
			get { return m_childNodes; }
		}
		
		public int Cookie
		{
			get { return m_nCookie; }
		}
		public System.Object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}
		
		public System.Object Tag2
		{
			get { return m_tag2; }
			set { m_tag2 = value; }
		}

		/// <summary>
		/// A node gets a new random Guid on its first read and keeps it; assigning Guid.Empty makes
		/// the next read generate a new one.
		/// </summary>
		public Guid GUID
		{
			get 
			{
				if (m_guid == Guid.Empty)
				{
					m_guid = Guid.NewGuid();
				}
				return m_guid;
			}

			set { m_guid = value; }
		}

		public string DisplayName
		{
			get
			{
				return m_displayName;
			}
			set
			{
				m_displayName = value;
			}
		}

		public int ScopeHandle
		{
			get { return m_hScopeItem; }
			set { m_hScopeItem = value; }
		}

		public bool Expanded 
		{
			get { return m_expanded; }
			set { m_expanded = value; }
		}

		public System.Object OpenImage 
		{
			get { return m_openImage; }
			set { m_openImage = value; }
		}

		public int OpenImageIndex 
		{
			get { return m_openImageIndex; }
			set { m_openImageIndex = value; }
		}

		public System.Object CloseImage 
		{
			get { return m_closeImage; }
			set { m_closeImage = value; }
		}

		public int CloseImageIndex 
		{
			get { return m_closeImageIndex; }
			set { m_closeImageIndex = value; }
		}

		public System.Object SmallImage 
		{
			get { return m_smallImage; }
			set { m_smallImage = value; }
		}

		public int SmallImageIndex 
		{
			get { return m_smallImageIndex; }
			set { m_smallImageIndex = value; }
		}

		public System.Object LargeImage 
		{
			get { return m_largeImage; }
			set { m_largeImage = value; }
		}

		public int LargeImageIndex 
		{
			get { return m_largeImageIndex; }
			set { m_largeImageIndex = value; }
		}

		public SnapinMenu TopMenu
		{
			get 
			{
				if (m_topMenu == null)
				{
					m_topMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_TOP);
				}
				return m_topMenu; 
			}
		}

		public SnapinMenu TaskMenu
		{
			get 
			{
                if (m_taskMenu == null)
				{
                    m_taskMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_TASK);
				}
                return m_taskMenu; 
			}
		}

		public SnapinMenu NewMenu
		{
			get 
			{
                if (m_newMenu == null)
				{
                    m_newMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_NEW);
				}
                return m_newMenu; 
			}
		}

		public SnapinMenu ViewMenu
		{
			get 
			{
                if (m_viewMenu == null)
				{
                    m_viewMenu = new SnapinMenu(CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_VIEW);
				}
                return m_viewMenu; 
			}
		}

		public PropertyForm PropertyForm 
		{
			get 
			{
				return m_propForm;
			}
			set 
			{
				m_propForm = value;
			}
		}

		public bool ShowToolbar
		{
			set { m_showToolbar = value; }
			get { return m_showToolbar; }
		}

		public bool Deleteable
		{
			set { m_deleteable = value; }
			get { return m_deleteable; }
		}

		public bool Refreshable
		{
			set { m_refreshable = value; }
			get { return m_refreshable; }
		}

		public bool Renameable
		{
			set { m_renameable = value; }
			get { return m_renameable; }
		}

		public event EventHandler ToolbarCommand
		{
			add { m_toolbarCommandHandler += value; }
			remove { m_toolbarCommandHandler -= value; }
		}

		public event EventHandler Select 
		{
			add { m_SelectHandler += value; }
			remove { m_SelectHandler -= value; }
		}

		/// <summary>
		/// True only when PropertyForm, its PropertySheet and the sheet's Controls all exist and
		/// there is at least one control.
		/// </summary>
		private bool IsPropertyPages {
			get 
			{
				if (PropertyForm != null	&& PropertyForm.PropertySheet != null 
					&& PropertyForm.PropertySheet.Controls != null && PropertyForm.PropertySheet.Controls.Count > 0)
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Returns the inverse of IsPropertyPages: 0 when pages exist and 1 when they do not.
		/// OnSelect inverts it again, so when pages are present the properties verb gets 1.
		/// </summary>
		public int HasPropertySheets 
		{
			get 
			{
				return !IsPropertyPages ? 1 : 0;
			}
		}

		public event SelectHandler2 Select2 
		{
			add { m_SelectHandler2 += value; }
			remove { m_SelectHandler2 -= value; }
		}

		public event DblClickHandler DblClick 
		{
			add { m_dblClickEvent += value; }
			remove { m_dblClickEvent -= value; }
		}

		public event ExpandHandler Expand
		{
			add { m_expandEvent += value; }
			remove { m_expandEvent -= value; }
		}

		public event RenameHandler RenameEvent
		{
			add { m_renameEvent += value; }
			remove { m_renameEvent -= value; }
		}

		public event ShowHandler ShowEvent
		{
			add { m_showEvent += value; }
			remove { m_showEvent -= value; }
		}

		public event RefreshHandler RefreshEvent
		{
			add { m_refreshEvent += value; }
			remove { m_refreshEvent -= value; }
		}

		public event DeleteHandler DeleteEvent
		{
			add { m_deleteEvent += value; }
			remove { m_deleteEvent -= value; }
		}

		public event ContextHelpHandler ContextHelp
		{
			add { m_contextHelp += value; }
			remove { m_contextHelp -= value; }
		}

		internal bool IsInserted
		{
			get { return m_isInserted; }
			set { m_isInserted = value; }
		}

		public SnapinNode Parent
		{
			get { return m_parent; }
		}

		/// <summary>
		/// Returns the same name for every cell; subclasses override it to answer per column and
		/// row.
		/// </summary>
		public virtual string GetDisplayName(int nCol, int nRow)
		{
			return DisplayName;
		}

		/// <summary>
		/// Links the child to this node but does not show it in the console; InsertAll or OnExpand
		/// does that later.
		/// </summary>
		public void Add(SnapinNode node)
		{
			node.SetParent(this);
			m_childNodes.Add(node);
		}

		public int ChildrenCount
		{
			get 
			{
				if (m_childNodes != null)
				{
					return m_childNodes.Count;
				}
				else
				{
					return 0;
				}
			}
		}

		public bool IsPlus
		{
			get { return m_isPlus; }
			set { m_isPlus = value; }
		}

		public void Remove()
		{
			Remove(false);
		}

		/// <summary>
		/// Works only once the node has a scope handle. The second DeleteItem argument is 1 to
		/// delete this item as well and 0 to delete only its children. Every descendant's cookie is
		/// collected first, and this node's cookie is added only on a full removal. For example, a
		/// node with two children that each have one child unregisters five cookies. A full removal
		/// also detaches the node from Parent, so Parent must not be null.
		/// </summary>
		public void Remove(bool childrenOnly)
		{
			if (ScopeHandle != 0)
			{
				SnapIn.ConsoleNameSpace.DeleteItem((uint)ScopeHandle, childrenOnly ? 0 : 1);					
				System.Collections.ArrayList cookies = new System.Collections.ArrayList();
				CollectChildCookies(this, cookies);
				if (!childrenOnly)
				{
					cookies.Add(this.Cookie);
					Parent.ChildNodes.Remove(this);
				}
				foreach(int cookie in cookies)
				{
					SnapIn.RemoveNode(cookie);
				}
                m_childNodes.Clear();
			}
		}

		/// <summary>
		/// Depth-first and pre-order: each child's cookie is added before those of its own
		/// children.
		/// </summary>
		private void CollectChildCookies(SnapinNode parent, System.Collections.ArrayList cookies)
		{
			foreach(SnapinNode child in parent.ChildNodes)
			{
				cookies.Add(child.Cookie);
				if (child.ChildrenCount > 0)
				{
					CollectChildCookies(child, cookies);
				}
			}
		}

		/// <summary>
		/// Any exception from the namespace call is caught here and goes no further.
		/// </summary>
		public void AddExtension(Guid lpClsid)
		{
            try
            {
				SnapIn.ConsoleNameSpace.AddExtension((uint)ScopeHandle, ref lpClsid);
			}
			catch(Exception e)
			{
				string msg = e.Message;
			}
		}

		/// <summary>
		/// The parent must already have a scope handle, because it becomes relativeID. Because
		/// displayname is MMC_CALLBACK, the console asks for the name later. For cChildren, IsPlus
		/// gives 1, any child gives 1, and otherwise it is 0. InsertItem writes the new item ID
		/// back through the ref struct, and that ID becomes ScopeHandle.
		/// </summary>
		public void InsertTo(SnapinNode parent)
		{
			SCOPEDATAITEM scopeItem = new SCOPEDATAITEM();
			scopeItem.mask = (uint)(SDI.IMAGE | SDI.OPENIMAGE | SDI.PARENT | SDI.STR | SDI.PARAM | SDI.CHILDREN);
			scopeItem.nImage = CloseImageIndex;
			scopeItem.nOpenImage = OpenImageIndex;
			scopeItem.relativeID = parent.ScopeHandle;
			scopeItem.displayname = Constants.MMC_CALLBACK;
			scopeItem.lParam = Cookie;
			scopeItem.cChildren = IsPlus ? 1 : Convert.ToInt32(ChildNodes.Count > 0);
			SnapIn.ConsoleNameSpace.InsertItem(ref scopeItem);
			ScopeHandle = scopeItem.ID;
			IsInserted = true;
		}

		private void SetParent(SnapinNode node)
		{
			m_parent = node;
		}

		/// <summary>
		/// Delete, refresh and rename are enabled only when their flags are set and are never
		/// disabled here. After the verbs are set, this node is recorded as the snap-in's selected
		/// node. Select and Select2 exclude each other: Select2 fires only when Select has no
		/// subscribers.
		/// </summary>
		public virtual void OnSelect(IConsole2 console, bool bScope, bool bSelect)
		{
			m_console = console;

			IConsoleVerb pVerb;

			// QI for IConsoleVerb interface
			console.QueryConsoleVerb(out pVerb);

			int bHasPropSheets = HasPropertySheets != 0 ? 0 : 1;
			pVerb.SetVerbState(MMC_CONSOLE_VERB.MMC_VERB_PROPERTIES, 
				MMC_BUTTON_STATE.ENABLED, bHasPropSheets);

			if (Deleteable)
			{
				pVerb.SetVerbState(MMC_CONSOLE_VERB.MMC_VERB_DELETE, 
					MMC_BUTTON_STATE.ENABLED, 
					 1); //non-zero
			}
			
			if (Refreshable)
			{
				pVerb.SetVerbState(MMC_CONSOLE_VERB.MMC_VERB_REFRESH, 
					MMC_BUTTON_STATE.ENABLED, 
					 1); //non-zero
			}

			if (Renameable)
			{
				pVerb.SetVerbState(MMC_CONSOLE_VERB.MMC_VERB_RENAME, 
					MMC_BUTTON_STATE.ENABLED, 
					 1); //non-zero
			}

			SnapIn.SetSelectedNode(Cookie);

			if (m_SelectHandler != null)
			{
				m_SelectHandler(this, new EventArgs());
			}
			else if (m_SelectHandler2 != null)
			{
				m_SelectHandler2(this, bSelect);
			}
		}

		/// <summary>
		/// The console's callback and handle are not used; the node's own PropertyForm is shown
		/// modally if one is set.
		/// </summary>
		public void CreatePropertyPages(IPropertySheetCallback lpProvider, IntPtr handle)
		{
			if (PropertyForm != null)
			{
				PropertyForm.ShowModal();
			}
		}

		/// <summary>
		/// The Expand handlers run before the children are inserted, so children they add with Add
		/// are inserted by the InsertAll call below.
		/// </summary>
		internal void OnExpand(int hScopeItem)
		{
			if (m_expandEvent != null)
			{
				m_expandEvent(this);
			}
			ScopeHandle = hScopeItem;
			InsertAll(false);
		}

		/// <summary>
		/// Inserts under this node only the children not yet inserted, so calling it again adds
		/// just the newer children. This node's ScopeHandle must already be set.
		/// </summary>
		public void InsertAll(bool isReloadImages)
		{
			if (isReloadImages)
			{
				SnapIn.ReLoadScopeImages();
			}
			foreach(SnapinNode child in ChildNodes)
			{
				if (!child.IsInserted)
				{
					child.InsertTo(this);
				}
			}
		}

		/// <summary>
		/// The node whose images are loaded is looked up by hScopeItem and may not be this one. The
		/// loader type depends on SnapIn.IsDynamicImages.
		/// </summary>
		internal void OnAddImage(IImageList imageList, int hScopeItem)
		{
			SnapinNode node = SnapIn.GetScopeItem(hScopeItem);

			CommonImageLoader loader;
			if (!SnapIn.IsDynamicImages)
			{
				loader = new StaticImageLoader(imageList);
			}
			else
			{
				loader = new ImageLoader(SnapIn, imageList);
			}
			loader.LoadResultImages(node);
		}

		/// <summary>
		/// The root SnapinMenu is not a SnapinMenuItem, so only its descendants are added. An item
		/// with children becomes a popup, and its CommandID becomes the insertion point for its
		/// children. For example, a task item Tools with CommandID 5 that holds Run is added at
		/// TaskMenu.TypeID, and Run is added at 5.
		/// </summary>
		private void CreateMenuItems(IContextMenuCallback piCallback, SnapinMenu menu, int type)
		{
			if (menu is SnapinMenuItem)
			{
				SnapinMenuItem smi = menu as SnapinMenuItem;
				CONTEXTMENUITEM menuItem = new CONTEXTMENUITEM();
				menuItem.strName = smi.DisplayName;
				menuItem.strStatusBarText = smi.Description;
				menuItem.lCommandID = smi.CommandID;
                menuItem.lInsertionPointID = (uint)type;
                menuItem.fFlags = smi.Enabled ? 0 : (MF_GRAYED | MF_DISABLED);
				menuItem.fSpecialFlags = 0;

				if (smi is SnapinSeparatorMenuItem)
				{
                    menuItem.fFlags = menuItem.fFlags | MF_SEPARATOR;
                }
				else if (menu.Count > 0)
				{
					menuItem.fFlags = menuItem.fFlags | Constants.MF_POPUP;
					menuItem.fSpecialFlags = (int)CONTEXTMENUTYPE_SPECIAL.CCM_SPECIAL_SUBMENU;
					type = smi.CommandID;
				}
				piCallback.AddItem(ref menuItem);	
			}
			for (int i = 0; i < menu.Count; i++)
			{
				CreateMenuItems(piCallback, menu[i], type);
			}

		}

		/// <summary>
		/// Each menu is added only when the console's pInsertionAllowed has its bit set; the ref
		/// value is not changed.
		/// </summary>
		internal void OnAddMenuItems(IContextMenuCallback piCallback, ref int pInsertionAllowed)
		{
            if ((pInsertionAllowed & CCM_INSERTIONALLOWED_TOP) > 0)
			{
                CreateMenuItems(piCallback, TopMenu, (int)TopMenu.TypeID);
			}
            if ((pInsertionAllowed & CCM_INSERTIONALLOWED_TASK) > 0)
			{
                CreateMenuItems(piCallback, TaskMenu, (int)TaskMenu.TypeID);
			}
            if ((pInsertionAllowed & CCM_INSERTIONALLOWED_NEW) > 0)
			{
                CreateMenuItems(piCallback, NewMenu, (int)NewMenu.TypeID);
			}
            if ((pInsertionAllowed & CCM_INSERTIONALLOWED_VIEW) > 0)
			{
                CreateMenuItems(piCallback, ViewMenu, (int)ViewMenu.TypeID);
			}
		}

		/// <summary>
		/// Searches the static SnapinMenu.MenuItems list and stops at the first item with a
		/// matching CommandID. Its Click fires with this node in the event args, and if no item
		/// matches, nothing happens.
		/// </summary>
		internal void OnMenuCommand(int lCommandID, IntPtr piDataObject)
		{
			SnapinMenuItem smi = null;

			foreach(SnapinMenuItem item in SnapinMenu.MenuItems)
			{
				if (item.CommandID == lCommandID)
				{
					smi = item;
					break;
				}
			}

			if (smi != null)
			{
                smi.FireClick(smi, new SnapinMenuEventArgs(this));
			}
		}

		/// <summary>
		/// Sends only the two image indexes for the current ScopeHandle to the console; the name
		/// and children are not touched.
		/// </summary>
		public virtual void Update()
		{
			IConsoleNameSpace2 ns = SnapIn.ConsoleNameSpace;
			SCOPEDATAITEM item = new SCOPEDATAITEM();
			item.mask = (uint)(SDI.IMAGE | SDI.OPENIMAGE);
			item.nImage = CloseImageIndex;
			item.nOpenImage = OpenImageIndex;
			item.ID = ScopeHandle;
			ns.SetItem(ref item);
		}

		public virtual void OnShow(IConsole2 console, bool bShow, int scopeitem)
		{
			if (m_showEvent != null)
			{
				m_showEvent(this, bShow, scopeitem);
			}
		}

		/// <summary>
		/// Asks the console to select this node's scope item again.
		/// </summary>
		public void Refresh()
		{
			SnapIn.ScopeConsole.SelectScopeItem(ScopeHandle);
		}

		virtual internal void OnRename(IConsole2 console, string newName)
		{
			if (m_renameEvent != null)
			{
				m_renameEvent(this, newName);
			}
		}

		virtual internal void OnRefresh(IConsole2 console)
		{
			if (m_refreshEvent != null)
			{
				m_refreshEvent(this);
			}
		}

		virtual internal void OnDelete(IConsole2 console)
		{
			if (m_deleteEvent != null)
			{
				m_deleteEvent(this);
			}
		}

		/// <summary>
		/// Does nothing unless ShowToolbar is set. On selection the toolbar is attached and
		/// OnSelect runs again, so the verb states are set anew; on deselection the toolbar is
		/// detached.
		/// </summary>
		public virtual void OnSetToolbar(
			IConsole2 console,
			IControlbar pControlbar,
			IToolbar pToolbar,
			bool bScope,
			bool bSelect)
		{
			if (ShowToolbar)
			{
				if (bSelect)
				{
					pControlbar.Attach(MMC_CONTROL_TYPE.TOOLBAR, pToolbar);
					OnSelect(console, bScope, bSelect);
				}
				else
				{
					pControlbar.Detach(pToolbar);
				}
			}
		}

		internal void OnToolbarCommand(
			IConsole2 pConsole,
			IToolbar toolbar,
			MMC_CONSOLE_VERB verb)
		{
			// The verb is passed to subscribers as an int together with the toolbar that raised
			// it.
			m_toolbarCommandHandler(this, 
				new SnapinToolbarEventArgs((int)verb, toolbar));
			
		}

		/// <summary>
		/// Returns S_OK when a DblClick handler ran and S_FALSE when there was none.
		/// </summary>
		internal int OnDblClick()
		{
            if (m_dblClickEvent != null)
            {
                m_dblClickEvent(this);
                return S_OK;
            }
            return S_FALSE;
		}

		/// <summary>
		/// The handler returns a help topic. If it returns null or an empty string, or if there is
		/// no handler, the result is S_FALSE; otherwise the topic is shown and S_OK is returned.
		/// </summary>
		internal int OnShowContextHelp(IDisplayHelp pDisplayHelp, String helpFile)
		{
		 
            if (m_contextHelp != null)
            {
                string contextHelp = m_contextHelp(this, helpFile);
                if (contextHelp != null && contextHelp.Length > 0)
                {
                    pDisplayHelp.ShowTopic(contextHelp);
                    return S_OK;
                }
            }
            return S_FALSE;
		}

		/// <summary>
		/// The empty default is overridden by subclasses that show HTML, a control or a list.
		/// </summary>
		public virtual string ViewType 
		{
			get { return string.Empty; }
		}
		
		public virtual int ViewOptions 
		{
			get { return 0; }
		}
    }
}
