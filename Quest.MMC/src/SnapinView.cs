using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Quest.MMC.External;
using Quest.MMC.Images;
using Quest.MMC.Toolbar;
using Quest.MMC.Utils;

namespace Quest.MMC
{
	/// <summary>
	/// Root object the console creates for a snap-in. It owns the node table, passes console calls
	/// on to nodes and saves SnapinState into console files.
	/// </summary>
	[Guid("D7E6958C-903C-4cc3-8395-C57504B67461")]
	public class SnapinView : IComponentData, IExtendContextMenu,
	IExtendPropertySheet, IPersistStream, ISnapinHelp2
	{
		/// <summary>
		/// This delegate is for the event that fires when the snap-in deactivates.
		/// </summary>
		public delegate void DeactivateHandler();

		/// <summary>
		/// This delegate is for the event that fires when the console asks for the snap-in manager data object.
		/// </summary>
		public delegate void SnapinManagerHandler();

		/// <summary>
		/// This delegate is when a node is expanded.
		/// </summary>
		public delegate void NodeExpandHandler(SnapinNode node);

		/// <summary>
		/// This delegate is for the event that fires when the snap-in is loading.
		/// </summary>
		public delegate void LoadHandler();

		/// <summary>
		/// This delegate is for the event that fires after the browser is initialized.
		/// </summary>
		public delegate void BrowserInitializedHandler();

		/// <summary>
		/// This delegate is for the event that fires when the snap-in activates.
		/// </summary>
		public delegate void ActivateHandler();

		private object	m_browser;
		private	SnapinManagerHandler snapinManagerEvent;
		private NodeExpandHandler expandEvent;
		private LoadHandler loadEvent;
		private	BrowserInitializedHandler	browserInitializedEvent;
		private	DeactivateHandler	deactivateEvent;
		private ActivateHandler	activateEvent;
		private bool m_isDynamicImages = true;
		private bool m_browserInitialized = false;
		private bool m_windowOpened = false;
		private IConsole2 m_ipConsole = null;
		private IConsoleNameSpace2 m_ipConsoleNameSpace = null;
		/// <summary>
		/// Maps int keys from AddNode to nodes. Key 0 is never added, because cookie 0 stands for
		/// StaticNode instead.
		/// </summary>
		private HybridDictionary m_nodes = new HybridDictionary();
		private object m_defaultOpenImage = null;
		private object m_defaultCloseImage = null;
		private object m_defaultSmallImage = null;
		private object m_defaultLargeImage = null;
		private SnapinToolbar m_toolBar = null;
		private string m_helpFile = String.Empty;
		/// <summary>
		/// Starts at 1 and only grows, so keys are unique and a removed key is never handed out
		/// again.
		/// </summary>
		private int m_nextIndex = 1;

		protected SnapinState m_SnapinState;

		protected SnapinNode m_staticNode = null;

		/// <summary>
		/// Stays 0 until a node is selected. SelectedNode reads it as a key into m_nodes.
		/// </summary>
		private int	m_selectedCookie = 0;

		public SnapinView()
		{
			this.SnapinState = new SnapinState();
		}

		public bool IsDynamicImages
		{
			get
			{
				return m_isDynamicImages;
			}
			set
			{
				m_isDynamicImages = value;
			}
		}

		/// <summary>
		/// Works only after Initialize has stored the console. Before that ScopeConsole is null and
		/// this throws.
		/// </summary>
		public int ParentWindowHwnd
		{
			get
			{
				int hwnd = 0;
				ScopeConsole.GetMainWindow(ref hwnd);
				return hwnd;
			}
		}

		public object Browser
		{
			get
			{
				return m_browser;
			}
		}

		internal bool IsBrowserInitialized
		{
			get
			{
				return m_browserInitialized;
			}
		}

		internal bool IsWindowOpened
		{
			get
			{
				return m_windowOpened;
			}
		}

		/// <summary>
		/// The IConsole2 interface of the snap-in.
		/// </summary>
		public IConsole2 ScopeConsole
		{
			get
			{
				return m_ipConsole;		// IConsole2 : IConsole : IConsoleNameSpace
			}
		}

		public IConsoleNameSpace2 ConsoleNameSpace
		{
			get
			{
				return m_ipConsoleNameSpace;
			}
		}

		/// <summary>
		/// The GUID declared on the snap-in class.
		/// </summary>
		public Guid	GUID
		{
			get
			{
				// Read from the GuidAttribute on the runtime type. GetClassID reports this value,
				// so the id saved in console files follows the concrete class.
				object[] attrs = this.GetType().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true);
				if (attrs.Length == 0)
				{
					return new Guid();
				}

				return new Guid(((GuidAttribute)attrs[0]).Value);
			}
		}

		public HybridDictionary Nodes
		{
			get
			{
				return m_nodes;
			}
		}

		public SnapinNode StaticNode
		{
			get
			{
				// Built on first use as a SnapinHtmlNode, unless a derived class has already set
				// m_staticNode.
				if (m_staticNode == null)
				{
					// initialize the static node to an html node
					m_staticNode = new SnapinHtmlNode(this, 0);
				}

				return m_staticNode;
			}
		}

		/// <summary>
		/// The default open scope stock image
		/// </summary>
		public object DefaultOpenImage
		{
			get
			{
				return	m_defaultOpenImage;
			}
			set
			{
				m_defaultOpenImage = value;
			}
		}

		/// <summary>
		/// The default closed scope stock image
		/// </summary>
		public object DefaultCloseImage
		{
			get
			{
				return	m_defaultCloseImage;
			}
			set
			{
				m_defaultCloseImage = value;
			}
		}

		/// <summary>
		/// The default small result stock image
		/// </summary>
		public object DefaultSmallImage
		{
			get
			{
				return	m_defaultSmallImage;
			}
			set
			{
				m_defaultSmallImage = value;
			}
		}

		/// <summary>
		/// The default large result stock image
		/// </summary>
		public object DefaultLargeImage
		{
			get
			{
				return	m_defaultLargeImage;
			}
			set
			{
				m_defaultLargeImage = value;
			}
		}

		public SnapinToolbar ToolBar
		{
			get
			{
				if (m_toolBar == null)
					m_toolBar = new SnapinToolbar();

				return m_toolBar;
			}
		}

		public string HelpFile
		{
			get
			{
				return m_helpFile;
			}
			set
			{
				m_helpFile = value;
			}
		}

		public int AddNode(SnapinNode node)
		{
			// generate an index to the collection
			int	nIndex = m_nextIndex;
			// HybridDictionary.Add throws on a duplicate key. m_nextIndex never repeats a value,
			// so that cannot happen here.
			m_nodes.Add(nIndex, node);
			m_nextIndex++;

			// return the index
			return nIndex;
		}

		internal void RemoveNode(int cookie)
		{
			// Keys start at 1, so cookie 0 (the static node) and negative values are ignored.
			if (cookie > 0)
				m_nodes.Remove(cookie);
		}

		public void SelectNode()
		{

		}

		public SnapinNode SelectedNode
		{
			get
			{
				// A missing key gives null. This includes the initial 0, which is not redirected
				// to StaticNode.
				return (SnapinNode)m_nodes[m_selectedCookie];
			}
			set
			{
				// The console selection runs first. If it throws, the stored cookie stays
				// unchanged.
				ScopeConsole.SelectScopeItem(value.ScopeHandle);
				m_selectedCookie = value.Cookie;
			}
		}

		internal void SetSelectedNode(int cookie)
		{
			m_selectedCookie = cookie;
		}

		public SnapinNode GetNodeByCookie(int cookie)
		{
			// The lookup uses Common.LOWORD of the cookie, so keys from AddNode must come through
			// that conversion unchanged.
			return (SnapinNode)Nodes[Common.LOWORD(cookie)];
		}

		public SnapinNode GetScopeItem(int scopeHandle)
		{
			// The static node is not in m_nodes, so it is checked before the linear scan. Returns
			// null when no handle matches.
			if (StaticNode.ScopeHandle == scopeHandle)
				return StaticNode;

			SnapinNode	node = null;
			foreach (SnapinNode obj in Nodes.Values)
			{
				if (obj.ScopeHandle == scopeHandle)
				{
					node = obj;
					break;
				}
			}

			return node;
		}

		public virtual RESULTDATAITEM GetSelectedItem(IConsole2 resConsole, int nIndex)
		{
			RESULTDATAITEM item = new RESULTDATAITEM();
			// RDI_STATE with LVIS_SELECTED asks GetNextItem for the next selected row after
			// nIndex. The console writes the answer back into item.
			item.mask = Constants.RDI_STATE;
			item.nCol = 0;
			item.nIndex = nIndex;
			item.nState = Constants.LVIS_SELECTED;
			IResultData resultData = (IResultData)resConsole;
			resultData.GetNextItem(ref item);
			return item;
		}

		public void ReLoadScopeImages()
		{
			// Static images are loaded once in Initialize, so only dynamic images are reloaded
			// here. Nothing happens before Initialize.
			if (IsDynamicImages)
			{
				IImageList imageList = null;
				if (ScopeConsole != null)
				{
					ScopeConsole.QueryScopeImageList(out imageList);
					CommonImageLoader imageLoader = new ImageLoader(this, imageList);
					imageLoader.LoadScopeImages();
				}
			}
		}

		internal bool IsLargeIcons(IConsole2 console)
		{
			if (console != null)
			{
				IResultData resultData = console as IResultData;
				if (resultData != null)
				{
					int viewMode = 0;
					resultData.GetViewMode(out viewMode);
					// View mode 0 counts as large icons. A null console, or one without
					// IResultData, gives false.
					return viewMode == 0;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes the registry entries for the snap-in.
		/// </summary>
		public static void RegisterSnapIn(System.Type type)
		{
			Common.RegisterSnapin(type);
		}

		/// <summary>
		/// Removes the registry entries of the snap-in.
		/// </summary>
		public static void UnregisterSnapIn(System.Type type)
		{
			Common.UnregisterSnapin(type);
		}

		#region Events

		/// <summary>
		/// The event that fires when the node is expanding.
		/// </summary>
		public event NodeExpandHandler BeforeNodeExpanded
		{
			// Synchronized accessors lock on this instance while the delegate list changes.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				expandEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				expandEvent -= value;
			}
		}

		/// <summary>
		/// The event that fires when the snap-in is loading.
		/// </summary>
		public event LoadHandler OnLoad
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				loadEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				loadEvent -= value;
			}
		}

		/// <summary>
		/// The event that fires when the snap-in deactivates.
		/// </summary>
		public event DeactivateHandler Deactivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				deactivateEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				deactivateEvent -= value;
			}
		}

		/// <summary>
		/// The event that fires after the browser is initialized.
		/// </summary>
		public event BrowserInitializedHandler BrowserInitialized
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				browserInitializedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				browserInitializedEvent -= value;
			}
		}

		/// <summary>
		/// The event that fires when the snap-in activates.
		/// </summary>
		public event ActivateHandler Activate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				activateEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				activateEvent -= value;
			}
		}

		/// <summary>
		/// The event that fires when the console asks for the snap-in manager data object.
		/// </summary>
		public event SnapinManagerHandler SnapinManager
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				snapinManagerEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				snapinManagerEvent -= value;
			}
		}

		internal void OnDeactivate()
		{
			if (deactivateEvent != null)
				deactivateEvent();
		}

		internal void OnActivate()
		{
			// Set before handlers run and never cleared in this class.
			m_windowOpened = true;

			if (activateEvent != null)
				activateEvent();
		}

		internal void SetBrowser(object browser)
		{
			// The browser and the flag are set before handlers run, so handlers can already read
			// Browser.
			m_browser = browser;
			m_browserInitialized = true;

			if (browserInitializedEvent != null)
				browserInitializedEvent();
		}

		#endregion

		#region Initialize

		/// <summary>
		/// Cache off the console interfaces and load the scope images.
		/// </summary>
		public void Initialize(object pUnknown)
		{
			// Both casts query the same console object. An InvalidCastException here means it
			// lacks that interface.
			m_ipConsole = (IConsole2)pUnknown;
			m_ipConsoleNameSpace = (IConsoleNameSpace2)pUnknown;

			// load scope icons
			IImageList imageList;
			ScopeConsole.QueryScopeImageList(out imageList);
			CommonImageLoader imageLoader = null;
			// The loader is chosen only here, so IsDynamicImages must be set before the console
			// calls Initialize.
			if (!IsDynamicImages)
				imageLoader = new StaticImageLoader(imageList);
			else
				imageLoader = new ImageLoader(this, imageList);

			imageLoader.LoadScopeImages();
		}

		#endregion

		#region IComponentData

		/// <summary>
		/// Create the component view.
		/// </summary>
		public void CreateComponent(out IComponent ppComponent)
		{
			// The console asks once per view, so each view gets its own Component over this shared
			// node table.
			ppComponent = new Component(this);
		}

		/// <summary>
		/// Handles the console notifications for scope items.
		/// </summary>
		public int Notify(IntPtr lpDataObject, MMC_NOTIFY_TYPE aevent, IntPtr arg, IntPtr param)
		{
            // S_FALSE is returned for an unknown data object, a missing node or an unhandled
            // event.
            int retval = Common.S_FALSE;

		    var dataObject = DataObject.GetDataObject(lpDataObject);

		    if (dataObject == null)
				return retval;

			var viewNode = dataObject.Node;
			if (viewNode == null)
				return retval;

			retval = Common.S_OK;

			switch (aevent)
			{
				case MMC_NOTIFY_TYPE.MMCN_EXPAND:
					// arg is nonzero when expanding and zero on collapse. param carries the scope
					// item handle passed to OnExpand.
					if (arg != IntPtr.Zero)
					{
						// Handlers run before OnExpand. Expanded is set only after OnExpand
						// returns without throwing.
						if (expandEvent != null)
							expandEvent(viewNode);

						viewNode.OnExpand(param.ToInt32());
						viewNode.Expanded = true;
					}
					break;

				case MMC_NOTIFY_TYPE.MMCN_RENAME:
					// param points to the text of the new name.
					viewNode.OnRename(ScopeConsole, Marshal.PtrToStringAuto(param));
					break;

				case MMC_NOTIFY_TYPE.MMCN_DESELECT_ALL:
					// not implemented
					retval = Common.S_FALSE;
					break;

				case MMC_NOTIFY_TYPE.MMCN_BTN_CLICK:
					break;

				case MMC_NOTIFY_TYPE.MMCN_DELETE:
					break;

				default:
					retval = Common.S_FALSE;
					break;
			}

            return retval;
        }

		public void Destroy()
		{
			;
		}

		public void QueryDataObject(int cookie, uint type, out IDataObject ppDataObject)
		{
			// The snap-in manager event fires before the data object is built, and a data object
			// is still returned.
			if (type == (uint)DATA_OBJECT_TYPES.CCT_SNAPIN_MANAGER)
			{
				// if this event exists, then fire it off
				if (snapinManagerEvent != null)
					snapinManagerEvent();
			}

			SnapinNode node;
			// Cookie 0 always means the static node, which has no key in m_nodes.
			if (cookie == 0)
				node = this.StaticNode;
			else
				node = GetNodeByCookie(cookie);

			ppDataObject = new DataObject(node);
		}

		public void GetDisplayInfo(ref SCOPEDATAITEM sdi)
		{
			SnapinNode node;
			if (sdi.lParam == 0)
				node = StaticNode;
			else
				node = GetNodeByCookie(sdi.lParam);

			// The name is allocated with CoTaskMemAlloc. Only the closed image index is reported,
			// whatever the item's state.
			if ((sdi.mask & Constants.SDI_STR) > 0)
				sdi.displayname = Marshal.StringToCoTaskMemUni(node.DisplayName);

			if ((sdi.mask & Constants.SDI_IMAGE) > 0)
				sdi.nImage = node.CloseImageIndex;
		}

		/// <summary>
		/// Compare the given objects.
		/// </summary>
		public int	CompareObjects(IntPtr lpDataObjectA, IntPtr lpDataObjectB)
		{
			DataObject dataA = DataObject.GetDataObject(lpDataObjectA);
			DataObject dataB = DataObject.GetDataObject(lpDataObjectB);

			// Only cookies are compared: S_OK for the same node, S_FALSE otherwise.
			if (dataA.Node.Cookie != dataB.Node.Cookie)
				return Common.S_FALSE;
			else
				return Common.S_OK;
		}

		#endregion

		#region IExtendContextMenu

		/// <summary>
		/// System requests to add menu items.
		/// </summary>
		public void AddMenuItems(IntPtr piDataObject, IContextMenuCallback piCallback, ref int pInsertionAllowed)
		{
			DataObject dataObject = DataObject.GetDataObject(piDataObject);
			// An unknown data object or a missing node adds no items and raises no error.
			if (dataObject == null)
				return;

			SnapinNode node = dataObject.Node;
			if (node == null)
				return;

			node.OnAddMenuItems(piCallback, ref pInsertionAllowed);
		}

		/// <summary>
		/// Context menu command handler.
		/// </summary>
		public void Command(int lCommandID, IntPtr piDataObject)
		{
			DataObject dataObject = DataObject.GetDataObject(piDataObject);
			if (dataObject == null)
				return;

			SnapinNode node = dataObject.Node;
			if (node == null)
				return;

			node.OnMenuCommand(lCommandID, piDataObject);
		}

		#endregion

		#region IExtendPropertySheet

		/// <summary>
		/// Add pages to the provider if specified.
		///
		/// The lpIDataObject supplied to CreatePropertyPages contains the context or result
		/// item for which the property sheet is being asked for. CreatePropertyPages is only
		/// called on snapins enabled for property sheet extension by calling back on
		/// QueryPagesFor.
		/// </summary>
		public int CreatePropertyPages(IPropertySheetCallback lpProvider, IntPtr handle, IntPtr lpIDataObject)
		{
			DataObject dataObject = DataObject.GetDataObject(lpIDataObject);
            if (dataObject != null)
            {
                var node = dataObject.Node;
                if (node != null)
                    node.CreatePropertyPages(lpProvider, handle);
            }
			return Common.S_FALSE;
		}

		/// <summary>
		/// Indicates whether a given DataObject supports property sheets.
		///
		/// If S_OK, snapins registered as property sheet extensions are called back on
		/// CreatePropertyPages.
		/// </summary>
		public int QueryPagesFor(IntPtr lpDataObject)
		{
            var dataObject = DataObject.GetDataObject(lpDataObject);
            if (dataObject != null)
            {
                var node = dataObject.Node;
                // The node's value is passed through as the HRESULT: 0 leads to
                // CreatePropertyPages, 1 means no pages.
                if (node != null)
                    return node.HasPropertySheets;
            }
			return Common.S_FALSE;
		}

		#endregion

		#region IPersistStream Members

		public SnapinState SnapinState
		{
			get { return this.m_SnapinState; }
			set { this.m_SnapinState = value; }
		}

		public void GetClassID(out Guid pClassID)
		{
			pClassID = this.GUID;
		}

		public int IsDirty()
		{
			int hr = -1;
			// 0 only when a state exists and is dirty.
			if (this.SnapinState != null)
				hr = this.SnapinState.IsDirty ? 0 : -1;

			return hr;
		}

		public void Load(System.Runtime.InteropServices.UCOMIStream pStm)
		{
			ComIStream stream = new ComIStream(pStm);
			// State is read before OnLoad fires, so handlers see the loaded values.
			this.SnapinState.GetState(stream);
			stream.Close();

			// Hook into snapin so it can perform steps after Load has been called
			if (loadEvent != null)
				loadEvent();
		}

		public void Save(System.Runtime.InteropServices.UCOMIStream pStm, [In, MarshalAs(UnmanagedType.Bool)] bool fClearDirty)
		{
			ComIStream stream = new ComIStream(pStm);
			// SetState clears the dirty flag whatever fClearDirty says.
			this.SnapinState.SetState(stream);
			stream.Close();
		}

		public void GetSizeMax(out long pcbSize)
		{
			pcbSize = 0;
		}

		#endregion

		#region ISnapinHelp2 Members

		public int GetHelpTopic(out IntPtr lpCompiledHelpFile)
		{
			// assume we don't have help
			int hr = Common.S_FALSE;
			lpCompiledHelpFile = IntPtr.Zero;

			// A null or empty HelpFile both mean no help.
			if (this.HelpFile != null && this.HelpFile.Length > 0)
			{
				// copy over the file name and set the return value
				lpCompiledHelpFile = Marshal.StringToCoTaskMemUni(this.HelpFile);
				hr = Common.S_OK;
			}

			return hr;
		}

		public int GetLinkedTopics(out IntPtr lpCompiledHelpFiles)
		{
			// Always S_FALSE with a null pointer, so there are never linked help files.
			int hr = Common.S_FALSE;
			lpCompiledHelpFiles = IntPtr.Zero;
			return hr;
		}

		#endregion
	}
}
