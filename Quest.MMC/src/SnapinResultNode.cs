/*
 * A scope node that fills the MMC result pane as a list from a ResultTable. OnShow stores the
 * console interfaces, inserts one header column per table column and one item per row, and gives
 * each item an lParam that combines the cookie with the row index shifted left 16 bits. Because
 * each item's text is MMC_CALLBACK, cell text comes later from GetDisplayName, which takes the row
 * back out with HIWORD. The node asks for the multiselect view option.
 */
using System;
using Quest.MMC.External;
using Quest.MMC.Utils;

namespace Quest.MMC
{
	public class SnapinResultNode : SnapinNode
	{
		private const int MMC_VIEW_OPTIONS_MULTISELECT = 0x2;

		private IConsole2 m_console = null;
		private IHeaderCtrl2 m_headerCtrl = null;
		private IResultData m_resultData = null;
		private ResultTable m_dataSource = null;
		private bool m_toolbarInScope = false;


		public SnapinResultNode(SnapinView snapin)
			: base(snapin)
		{
		}

		public IConsole2 ResultConsole
		{
			get { return m_console; }
		}

		public IHeaderCtrl2 HeaderCtrl
		{
			get { return m_headerCtrl; }
		}

		public IResultData DataCtrl
		{
			get { return m_resultData; }
		}

		public ResultTable DataSource
		{
			get { return m_dataSource; }
			set { m_dataSource = value; }
		}

		public bool ToolbarInScope
		{
			set { m_toolbarInScope = value; }
			get { return m_toolbarInScope; }
		}

		/// <summary>
		/// nRow arrives as the packed lParam; for cookie 7 and row 3 it is 7|(3&lt;&lt;16)=196615,
		/// and HIWORD gives 3. An index out of range or a failed lookup falls back to DisplayName.
		/// </summary>
		public override string GetDisplayName(int nCol, int nRow)
		{
            nRow = Common.HIWORD(nRow);
			string res = base.GetDisplayName(nCol, nRow);

			if (DataSource != null)
			{
				if (0 <= nRow && nRow < DataSource.Rows.Count 
					&& 0 <= nCol && nCol < DataSource.Columns.Count)
				{
					try
					{
						ResultRow row = (ResultRow)DataSource.Rows[nRow];
						ResultColumn column = (ResultColumn) DataSource.Columns[nCol];
						res = row[column.Title];
					}
					catch
					{}
				}
			}
			return res;
		}

		public virtual RESULTDATAITEM GetFirstSelectedItem()
		{
			return SnapIn.GetSelectedItem(ResultConsole, -1);
		}

		public virtual RESULTDATAITEM GetSelectedItem(int nIndex)
		{
			return SnapIn.GetSelectedItem(ResultConsole, nIndex);
		}

		/// <summary>
		/// lParam is the packed value given at insertion, and the lookup turns it into the item
		/// index that DeleteItem needs.
		/// </summary>
		public virtual void DeleteItem(int lParam)
		{
			uint nItem = 0;
			DataCtrl.FindItemByLParam(lParam, out nItem);
			DataCtrl.DeleteItem(nItem, 0);
		}

		public virtual void UpdateItem(int lParam)
		{
			uint nItem = 0;
			DataCtrl.FindItemByLParam(lParam, out nItem);
			DataCtrl.UpdateItem(nItem);
			
		}
		
		/// <summary>
		/// The interfaces are stored before bShow is checked, so DataCtrl and HeaderCtrl are also
		/// set when the view is hidden. On show, DataSource must not be null. The base ShowEvent is
		/// raised last, so its handlers see the filled pane.
		/// </summary>
		public override void OnShow(IConsole2 console, bool bShow, int scopeitem)
		{
			m_console = console;
			m_headerCtrl = (IHeaderCtrl2)ResultConsole;
			m_resultData = (IResultData)ResultConsole;
			if (!bShow)
			{
				base.OnShow(console, bShow, scopeitem);
				return;
			}
			for (int i = 0; i < DataSource.Columns.Count; i++)
			{
				ResultColumn column = (ResultColumn) DataSource.Columns[i];
				HeaderCtrl.InsertColumn(i, column.Title, column.Align, column.Width);
			}

			for (int j = 0; j < DataSource.Rows.Count; j++)
			{
				ResultRow row = (ResultRow) DataSource.Rows[j];
				RESULTDATAITEM resitem = new RESULTDATAITEM(); 
				resitem.mask = RDI.IMAGE | RDI.STR | RDI.PARAM;
                resitem.nImage = SnapIn.IsLargeIcons(ResultConsole) ? LargeImageIndex : SmallImageIndex;
				resitem.str = Constants.MMC_CALLBACK;
				resitem.nCol = 0;
				resitem.lParam = Cookie | (j << 16);
				DataCtrl.InsertItem(ref resitem);
			}

			base.OnShow(console, bShow, scopeitem);
		}

		/// <summary>
		/// Unless ToolbarInScope is set, only result-pane selections (bScope false) reach the base
		/// toolbar handling.
		/// </summary>
		public override void OnSetToolbar(
			IConsole2 console,
			IControlbar pControlbar,
			IToolbar pToolbar,
			bool bScope,
			bool bSelect)
		{
			if (!ToolbarInScope)
			{
				if (!bScope)
				{
					base.OnSetToolbar(console, pControlbar, pToolbar, bScope, bSelect);
				}
			}
			else
			{
				base.OnSetToolbar(console, pControlbar, pToolbar, bScope, bSelect);
			}
		}

		public override void OnSelect(IConsole2 console, bool bScope, bool bSelect)
		{
			base.OnSelect(console, bScope, bSelect);
		}

		public override int ViewOptions
		{
			get { return MMC_VIEW_OPTIONS_MULTISELECT; }
		}

		public override string ViewType
		{
			get { return base.ViewType; }
		}
	}
}
