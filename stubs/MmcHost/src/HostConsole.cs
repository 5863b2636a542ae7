// Stand-in for the console objects that mmc.exe hands a snap-in: one per snap-in, given to its
// IComponentData.Initialize (scope pane) and to its view's IComponent.Initialize (result pane).
// Only the members the snap-in framework calls do work; the others are never called.
using System;
using System.Collections.Generic;
using System.Drawing;

using Quest.MMC;
using Quest.MMC.External;

namespace MmcHost
{
	public class HostConsole : IConsole2, IConsoleNameSpace2, IConsoleVerb, IDisplayHelp, IResultData, IHeaderCtrl2
	{
		private ConsoleHost m_host;
		private SnapinView m_snapin;

		/// <summary>
		/// The snap-in's view, made by the host on first use.
		/// </summary>
		internal IComponent Component;

		/// <summary>
		/// The topic of the last help request.
		/// </summary>
		public string HelpTopic;

		/// <summary>
		/// The scope-pane icons the snap-ins loaded, by index.
		/// </summary>
		public static readonly HostImageList ScopeImages = new HostImageList();

		public HostConsole(ConsoleHost host, SnapinView snapin)
		{
			m_host = host;
			m_snapin = snapin;
		}

		#region IConsole2

		public int QueryResultView(out object pUnknown)
		{
			pUnknown = m_host.ResultView();
			return pUnknown != null ? Constants.S_OK : Constants.S_FALSE;
		}

		public void QueryScopeImageList(out IImageList ppImageList)
		{
			ppImageList = ScopeImages;
		}

		public void QueryConsoleVerb(out IConsoleVerb ppConsoleVerb)
		{
			ppConsoleVerb = this;
		}

		public void SelectScopeItem(int hScopeItem)
		{
			if (hScopeItem != 0)
				m_host.SelectHandle(hScopeItem);
		}

		public void GetMainWindow(ref int phwnd)
		{
			phwnd = m_host.MainWindow;
		}

		#endregion

		#region IConsoleNameSpace2

		public void InsertItem(ref SCOPEDATAITEM item)
		{
			m_host.Insert(m_snapin, ref item);
		}

		public void DeleteItem(uint hItem, int fDeleteThis)
		{
			m_host.Delete((int)hItem, fDeleteThis != 0);
		}

		public void SetItem(ref SCOPEDATAITEM item)
		{
		}

		public void GetItem(ref SCOPEDATAITEM item)
		{
			throw new NotImplementedException();
		}

		public void GetChildItem(uint item, ref uint pItemChild, ref int pCookie)
		{
			throw new NotImplementedException();
		}

		public void GetNextItem(uint item, ref uint pItemNext, ref int pCookie)
		{
			throw new NotImplementedException();
		}

		public void GetParentItem(uint item, ref uint pItemParent, ref int pCookie)
		{
			throw new NotImplementedException();
		}

		public void Expand(uint hItem)
		{
			throw new NotImplementedException();
		}

		public void AddExtension(uint hItem, ref Guid lpClsid)
		{
		}

		#endregion

		#region IConsoleVerb

		public void SetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, int bState)
		{
			ScopeItem item = m_host.Selected;
			if (item != null && nState == MMC_BUTTON_STATE.ENABLED && bState != 0 && !item.Verbs.Contains(eCmdID))
				item.Verbs.Add(eCmdID);
		}

		public void GetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, ref int pState)
		{
			throw new NotImplementedException();
		}

		public void SetDefaultVerb(MMC_CONSOLE_VERB eCmdID)
		{
			throw new NotImplementedException();
		}

		public void GetDefaultVerb(ref MMC_CONSOLE_VERB peCmdID)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IDisplayHelp

		public void ShowTopic(string pszHelpTopic)
		{
			HelpTopic = pszHelpTopic;
		}

		#endregion

		#region IResultData, IHeaderCtrl2 (result rows: no snap-in has any)

		public void GetViewMode(out int pViewMode)
		{
			pViewMode = 0;
		}

		public void GetNextItem(ref RESULTDATAITEM item)
		{
			item.nIndex = -1;
		}

		public void InsertItem(ref RESULTDATAITEM item)
		{
			throw new NotImplementedException();
		}

		public void FindItemByLParam(int lParam, out uint pItemID)
		{
			throw new NotImplementedException();
		}

		void IResultData.DeleteItem(uint itemID, int nCol)
		{
			throw new NotImplementedException();
		}

		public void UpdateItem(uint itemID)
		{
			throw new NotImplementedException();
		}

		public void InsertColumn(int nCol, string title, int nFormat, int nWidth)
		{
			throw new NotImplementedException();
		}

		#endregion
	}

	/// <summary>
	/// An image list the snap-ins fill through ImageListSetIcon; each icon is copied at once,
	/// because the caller destroys its handle right after.
	/// </summary>
	public class HostImageList : IImageList
	{
		public readonly Dictionary<int, Bitmap> Images = new Dictionary<int, Bitmap>();

		public void ImageListSetIcon(IntPtr pIcon, int nLoc)
		{
			Images[nLoc] = Icon.FromHandle(pIcon).ToBitmap();
		}

		public void ImageListSetStrip(int pBMapSm, int pBMapLg, int nStartLoc, int cMask)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Collects the items a snap-in adds to a context menu.
	/// </summary>
	public class HostMenu : IContextMenuCallback
	{
		private ScopeItem m_item;
		public readonly List<MenuItem> Items = new List<MenuItem>();

		public HostMenu(ScopeItem item)
		{
			m_item = item;
		}

		public void AddItem(ref CONTEXTMENUITEM pItem)
		{
			MenuItem item = new MenuItem();
			item.Item = m_item;
			item.Name = pItem.strName;
			item.Description = pItem.strStatusBarText;
			item.CommandID = pItem.lCommandID;
			item.InsertionPointID = (int)pItem.lInsertionPointID;
			item.Flags = pItem.fFlags;
			Items.Add(item);
		}
	}
}
