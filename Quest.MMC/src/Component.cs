/*
 * Answers the console's callbacks for a result pane, menus, property sheets and toolbar by turning
 * each data-object pointer or cookie into a SnapinNode and passing the event to that node.
 * Initialize must run first, because later handlers read the console references it stores. Cookie
 * 0 resolves to StaticNode and other cookies go through GetNodeByCookie. QueryDataObject sets the
 * shared MultiSelected flag, and while it is true, AddMenuItems, Command and ControlbarNotify
 * ignore the pointer they are given and rebuild a DataObject from the item GetSelectedItem
 * returns. SetControlbar creates the toolbar and fills it from the snap-in's toolbar definition.
 */
using System;
using System.Runtime.InteropServices;
using Quest.MMC.External;
using Quest.MMC.Utils;
using Quest.MMC.Toolbar;
using SHDocVw;

namespace Quest.MMC
{
	[GuidAttribute("307AC253-233C-41a1-A323-C42FAA404B9C")] 
    public class Component : IComponent, IExtendContextMenu, IExtendPropertySheet, IExtendControlbar
	{
		/// <summary>
		/// These are mask bits tested in GetDisplayInfo; for example, a mask of 0x6 has both bits
		/// set, so both the text and the image are filled.
		/// </summary>
		private const uint RDI_STR = 0x2;
		private const uint RDI_IMAGE = 0x4;

		/// <summary>
		/// The console, control bar, toolbar and help references are filled in by Initialize and
		/// SetControlbar and stay null until those calls run.
		/// </summary>
		private SnapinView m_snapin = null;
		private IConsole2 m_ipConsole = null;
		private IControlbar m_ipControlBar = null;
		private IToolbar m_ipToolBar = null;
		private IDisplayHelp m_ipDisplayHelp = null;
        /// <summary>
        /// Every QueryDataObject call resets this flag and sets it again only for the multi-select
        /// cookie, so it always reflects the most recent query.
        /// </summary>
        private bool MultiSelected = false;

		public Component( SnapinView snapin )
		{
			m_snapin = snapin;
		}
		public SnapinView SnapIn
		{
			get { return m_snapin; }
		}
		public IConsole2 ResultConsole 
		{
			get { return m_ipConsole; }
		}
		public IControlbar ControlBar
		{
			get { return m_ipControlBar; }
		}
		public IToolbar ToolBar
		{
			get { return m_ipToolBar; }
		}
		public IDisplayHelp DisplayHelp
		{
			get { return m_ipDisplayHelp; }
		}
	
		private DataObject GetOurDataObject()
		{
			return null;
		}
		//
		// IComponent
		//
		public void Initialize( object lpConsole )
		{
            // Both casts apply to the same console object; if it lacks either interface, the cast
            // throws InvalidCastException.
            m_ipConsole = (IConsole2)lpConsole;
			m_ipDisplayHelp = (IDisplayHelp)lpConsole;
		}

		public int Notify(IntPtr lpDataObject, MMC_NOTIFY_TYPE aevent, IntPtr arg, IntPtr param)
		{
			// Starts as S_FALSE so a data object or node that cannot be resolved reports "not
			// handled"; it becomes S_OK only once a node is known.
			int hresult = Common.S_FALSE;

			// This is null for special data-object values and for pointers that do not wrap a
			// DataObject created by this code.
			DataObject dataObj = DataObject.GetDataObject(lpDataObject);
			if (dataObj == null)
			{
				return hresult;
			}
			SnapinNode node = dataObj.Node;
			if (node == null)
			{
				return hresult;
			}
			hresult = Common.S_OK;
			//first time we may be able to find IWebBrowser2
			if( ! SnapIn.IsBrowserInitialized )
			{
				// Any exception from the browser lookup is swallowed so it never stops the
				// notification; the lookup runs again on later notifications while
				// IsBrowserInitialized stays false.
				try
				{
					object browser;
					int hr = ResultConsole.QueryResultView(out browser);
					if(hr == Common.S_OK && (browser is IWebBrowser2))
					{
						SnapIn.SetBrowser(browser);
					}
						
				}catch {}
			}
			switch(aevent) 
			{
				case MMC_NOTIFY_TYPE.MMCN_ACTIVATE:
                    // Only deactivation is acted on; a nonzero arg means activation, which falls
                    // through and returns S_OK.
                    if ((int)arg == 0) //deactivate
					{
						SnapIn.OnDeactivate();
					}
					break;

				case MMC_NOTIFY_TYPE.MMCN_ADD_IMAGES:
					// arg carries the image list's interface pointer, and param is passed to the
					// node as an int.
					node.OnAddImage((IImageList)Marshal.GetObjectForIUnknown(arg), (int)param);
					break;

				case MMC_NOTIFY_TYPE.MMCN_SHOW:
                    bool fSelect = ((int)(arg) != 0);
                    node.OnShow(ResultConsole, fSelect, (int)(param));
					// The first MMCN_SHOW seen while IsWindowOpened is false triggers OnActivate.
					if( ! SnapIn.IsWindowOpened )
					{
						SnapIn.OnActivate();
					}
					break;

				case MMC_NOTIFY_TYPE.MMCN_SNAPINHELP:
					// S_FALSE tells the console that snap-in help is not handled here.
					hresult = Common.S_FALSE;
					break;

				case MMC_NOTIFY_TYPE.MMCN_CONTEXTHELP:
					hresult = node.OnShowContextHelp(DisplayHelp, SnapIn.HelpFile);
					break;

				case MMC_NOTIFY_TYPE.MMCN_DBLCLICK:
					hresult = node.OnDblClick();
					break;

				case MMC_NOTIFY_TYPE.MMCN_EXPAND:
                    node.OnExpand((int)(param));
					break;
				case MMC_NOTIFY_TYPE.MMCN_QUERY_PASTE:
					// S_FALSE declines the paste.
					hresult = Common.S_FALSE;
					break;
				case MMC_NOTIFY_TYPE.MMCN_REFRESH:
					node.OnRefresh(ResultConsole);
					break;
				case MMC_NOTIFY_TYPE.MMCN_DELETE:
					node.OnDelete(ResultConsole);
					break;
				case MMC_NOTIFY_TYPE.MMCN_RENAME:
                    // param points to the new name, which is read with the platform's default
                    // character set.
                    node.OnRename(ResultConsole, Marshal.PtrToStringAuto(param));
					break;
				case MMC_NOTIFY_TYPE.MMCN_SELECT:
                    // Scope flag comes from the low word and the select flag from the low word of
                    // the high word; for example, arg 0x00010001 gives scope true and select true.
                    bool bSelect = (Common.LOWORD(Common.HIWORD((int)arg)) != 0);
                    node.OnSelect(ResultConsole, (Common.LOWORD((int)arg) != 0), bSelect);
					break;

				default:
					// Events not listed above report S_FALSE.
					hresult = Common.S_FALSE;
					break;
			}
			return hresult;
		}

        public void Destroy(int cookie)
        {
        }

		public void QueryDataObject(int cookie, uint type, out IDataObject ppDataObject)
		{
			// The copy lets the multi-select case swap in the selected item's lParam while the
			// checks still test the original cookie.
			int cookie_ = cookie;
          
            MultiSelected = false;
            if ((Common.IS_SPECIAL_COOKIE(cookie) && (cookie == Common.MMC_MULTI_SELECT_COOKIE)))
            {
                cookie_ = SnapIn.GetSelectedItem(ResultConsole, -1).lParam;
                MultiSelected = true;
            }              
			// The type argument is not consulted, and if no node matches the cookie, the wrapper
			// holds a null Node, which callers of GetDataObject then reject.
			ppDataObject = new DataObject(cookie_ == 0 ? SnapIn.StaticNode : SnapIn.GetNodeByCookie(cookie_));
		}
        
		/// <summary>
		/// The view type string is allocated with CoTaskMem so that the console side can release
		/// it.
		/// </summary>
		public int GetResultViewType(int cookie, out IntPtr ppViewType, out int pViewOptions)
		{
			ppViewType = IntPtr.Zero;
			pViewOptions = 0;
			SnapinNode node = cookie == 0 ? SnapIn.StaticNode : SnapIn.GetNodeByCookie(cookie);
			if( node != null )
			{
				ppViewType = Marshal.StringToCoTaskMemUni(node.ViewType);
				pViewOptions = node.ViewOptions;
				return Common.S_OK;
			}
			// Returns S_FALSE when the cookie matches no node.
			return Common.S_FALSE;
		}
        
		public void GetDisplayInfo(ref RESULTDATAITEM rdi)
		{
			SnapinNode node = rdi.lParam == 0 ? SnapIn.StaticNode : SnapIn.GetNodeByCookie(rdi.lParam);
			// The two mask bits are checked independently, so a request may fill the text, the
			// image, both or neither.
			if ((rdi.mask & RDI_STR) > 0)
			{
                // Scope items always get DisplayName, while result items get text for the
                // requested column nCol.
                if (rdi.bScopeItem > 0)
                {
                    rdi.str = Marshal.StringToCoTaskMemUni(node.DisplayName);
                }
                else
                {
                    //must be unmanaged string- MMC will release this... 
                    rdi.str = Marshal.StringToCoTaskMemUni(node.GetDisplayName(rdi.nCol, rdi.lParam));
                }
			}
			if ((rdi.mask & RDI_IMAGE) > 0)
			{
				// The image index depends on whether IsLargeIcons reports large icons for the
				// current view.
				rdi.nImage = SnapIn.IsLargeIcons(ResultConsole) ? node.LargeImageIndex : node.SmallImageIndex;
			}

		}
        
		/// <summary>
		/// Two data objects count as the same item when their nodes share a cookie: this returns
		/// S_OK for equal cookies and S_FALSE otherwise.
		/// </summary>
		public int CompareObjects(IntPtr lpDataObjectA, IntPtr lpDataObjectB)
		{
			DataObject dataObjA = DataObject.GetDataObject(lpDataObjectA);
			DataObject dataObjB = DataObject.GetDataObject(lpDataObjectB);
			if (dataObjA.Node.Cookie != dataObjB.Node.Cookie) 
			{
				return Common.S_FALSE;
			}
			return Common.S_OK;
		}
		
		public void AddMenuItems( IntPtr piDataObject, IContextMenuCallback piCallback, ref int pInsertionAllowed)
		{
			DataObject dataObj = null;
            // After a multi-select query, the incoming pointer is not used, and the menu is built
            // for the item GetSelectedItem returns.
            if (MultiSelected)
            {
                RESULTDATAITEM rd = SnapIn.GetSelectedItem(ResultConsole, -1);
                SnapinNode node = (rd.lParam == 0? SnapIn.StaticNode: SnapIn.GetNodeByCookie(rd.lParam));
                dataObj = new DataObject(node);
            }
            else
            {
                dataObj = DataObject.GetDataObject(piDataObject);
            }

			if (dataObj == null)
			{
				return;
			}
			SnapinNode node1 = dataObj.Node;
			if (node1 == null)
			{
				return;
			}
			// pInsertionAllowed is passed by reference, so the node's changes reach the console.
			node1.OnAddMenuItems(piCallback, ref pInsertionAllowed);
		}

		public void Command(int lCommandID, IntPtr piDataObject)
		{
			DataObject dataObj = null;
            if (MultiSelected)
            {
                RESULTDATAITEM rd = SnapIn.GetSelectedItem(ResultConsole, -1);
                SnapinNode node = (rd.lParam == 0? SnapIn.StaticNode: SnapIn.GetNodeByCookie(rd.lParam));
                dataObj = new DataObject(node);
            }
            else
            {
                dataObj = DataObject.GetDataObject(piDataObject);
            }

			if (dataObj == null)
			{
				return;
			}
			SnapinNode node1 = dataObj.Node;
			if (node1 == null)
			{
				return;
			}
			// The original piDataObject pointer is forwarded even when the node came from the
			// multi-select path.
			node1.OnMenuCommand( lCommandID, piDataObject );
		}

		public int CreatePropertyPages(IPropertySheetCallback lpProvider, IntPtr handle, IntPtr lpIDataObject)
		{
			DataObject dataObj = DataObject.GetDataObject(lpIDataObject);
			if (dataObj != null)
			{
				SnapinNode node = dataObj.Node;
				if (node != null)
				{
					node.CreatePropertyPages(lpProvider, handle);
				}
			}
			// S_FALSE is returned whether or not the node added any pages.
			return Common.S_FALSE;
		}
        
		public int QueryPagesFor(IntPtr lpDataObject)
		{
			DataObject dataObj = DataObject.GetDataObject(lpDataObject);
			if( dataObj != null )
			{
				SnapinNode node = dataObj.Node;
				if (node != null)
				{
					// The node's HasPropertySheets value is returned unchanged as the result code.
					return node.HasPropertySheets;
				}
			}
			return Common.S_FALSE;
		}
		//
		// IExtendControlbar
		//
		public void SetControlbar(IControlbar pControlbar)
		{
			// Old references are dropped first, so a null pControlbar leaves both the control bar
			// and the toolbar null.
			if( m_ipToolBar != null )
			{
				m_ipToolBar = null;
			}
			if( m_ipControlBar != null )
			{
				m_ipControlBar = null;
			}
			if( pControlbar != null )
			{
				m_ipControlBar = pControlbar;
				object o = null;
				// Passing this as the extension object ties toolbar notifications to
				// ControlbarNotify.
				ControlBar.Create( MMC_CONTROL_TYPE.TOOLBAR,this, out o);
				m_ipToolBar = (IToolbar)o;

                // Buttons are added only when a definition with an image and at least one button
                // exists; otherwise the toolbar stays empty and ToolbarCtrl is not set.
                if (SnapIn != null && SnapIn.ToolBar != null 
                    && SnapIn.ToolBar.Image != null
                    && SnapIn.ToolBar.Buttons != null
                    && SnapIn.ToolBar.Buttons.Count > 0)
				{
					SnapIn.ToolBar.ToolbarCtrl = ToolBar;

					ToolBar.AddBitmap(
						SnapIn.ToolBar.Buttons.Count,  // number of buttons
						ImageLoader.GetCompatibleBitmap(SnapIn.ToolBar.Image), // access to underlying HBITMAP
						16,         // width of buttons
						16,         // height of buttons
						SnapIn.ToolBar.Mask.ToArgb());  // mask color to not show (ignored for 32-bit bmp!)
					// Each button is inserted at its own Index, not at its loop position.
					for( int i = 0; i < SnapIn.ToolBar.Buttons.Count; i++ )
					{
						ToolbarButton tButton = (ToolbarButton)SnapIn.ToolBar.Buttons[i];
						MMCBUTTON nativeButton = tButton.GetNative();
						ToolBar.InsertButton( tButton.Index, ref nativeButton );
					}
				}
			}
		}
        
		/// <summary>
		/// For MMCN_BTN_CLICK, arg is the data object and param the command; for MMCN_SELECT, param
		/// is the data object and arg holds the packed flags.
		/// </summary>
		public int ControlbarNotify(MMC_NOTIFY_TYPE aevent, IntPtr arg, IntPtr param)
		{ 
			switch(aevent) 
			{
				case MMC_NOTIFY_TYPE.MMCN_BTN_CLICK:
					{
						DataObject dataObj = null;
                        if (MultiSelected)
                        {
                            RESULTDATAITEM rd = SnapIn.GetSelectedItem(ResultConsole, -1);
                            SnapinNode node = (rd.lParam == 0? SnapIn.StaticNode: SnapIn.GetNodeByCookie(rd.lParam));
                            dataObj = new DataObject(node);
                        }
                        else
                        {
                            dataObj = DataObject.GetDataObject(arg);
                        }

						if (dataObj == null)
						{
							return Common.S_FALSE;
						}
						SnapinNode node1 = dataObj.Node;
						if (node1 == null)
						{
							return Common.S_FALSE;
						}
						// The param value is cast straight to MMC_CONSOLE_VERB and handed to the
						// node with the console and toolbar.
						node1.OnToolbarCommand(ResultConsole, ToolBar, (MMC_CONSOLE_VERB)param.ToInt32());
					}
					break;

				case MMC_NOTIFY_TYPE.MMCN_SELECT:
					{
						DataObject dataObj = null;
                        if (MultiSelected)
                        {
                            RESULTDATAITEM rd = SnapIn.GetSelectedItem(ResultConsole, -1);
                            SnapinNode node = (rd.lParam == 0? SnapIn.StaticNode: SnapIn.GetNodeByCookie(rd.lParam));
                            dataObj = new DataObject(node);
                        }
                        else
                        {
                            dataObj = DataObject.GetDataObject(param);
                        }
						if (dataObj == null)
						{
							return Common.S_FALSE;
						}
						SnapinNode node1 = dataObj.Node;
						if (node1 == null)
						{
							return Common.S_FALSE;
						}
						// Here the scope flag is the low word and the select flag the low word of
						// the high word, as in Notify's MMCN_SELECT.
						bool fScope = (Common.LOWORD(arg.ToInt32()) != 0);
						bool fSelect = (Common.LOWORD(Common.HIWORD(arg.ToInt32())) != 0);
						node1.OnSetToolbar( ResultConsole, ControlBar, ToolBar, fScope, fSelect )  ;
					}
					break;

				default:
					// Handled events reach the S_OK after the switch, and any other event returns
					// S_FALSE here.
					return Common.S_FALSE;
			}
			return Common.S_OK;
		}
	}
}
