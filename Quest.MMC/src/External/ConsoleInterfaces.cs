using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// The console's own interfaces that the framework calls, with MMC's interface ids. Only the
	/// members the framework calls are declared, in MMC's order: they are meant for a managed console
	/// host, which implements them in C# and calls the snap-in's classes directly.
	/// </summary>
	[ComImport, Guid("103D842A-AA63-11D1-A7E1-00C04FD8D565"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IConsole2
	{
		/// <summary>
		/// The object shown in the result pane (the browser for a web view); S_OK when there is one.
		/// </summary>
		[PreserveSig]
		int QueryResultView([MarshalAs(UnmanagedType.IUnknown)] out object pUnknown);

		void QueryScopeImageList(out IImageList ppImageList);

		void QueryConsoleVerb(out IConsoleVerb ppConsoleVerb);

		void SelectScopeItem(int hScopeItem);

		void GetMainWindow(ref int phwnd);
	}

	[ComImport, Guid("31DA5FA0-E0EB-11cf-9F21-00AA003CA9F6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IResultData
	{
		/// <summary>
		/// The console writes the new item's id into item.itemID.
		/// </summary>
		void InsertItem(ref RESULTDATAITEM item);

		void DeleteItem(uint itemID, int nCol);

		void FindItemByLParam(int lParam, out uint pItemID);

		/// <summary>
		/// With RDI_STATE and nIndex, finds the next item after nIndex (-1: from the start) in that
		/// state and writes its nIndex and lParam.
		/// </summary>
		void GetNextItem(ref RESULTDATAITEM item);

		void GetViewMode(out int lViewMode);

		void UpdateItem(uint itemID);
	}

	[ComImport, Guid("9757abb8-1b32-11d1-a7ce-00c04fd8d565"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHeaderCtrl2
	{
		void InsertColumn(int nCol, [MarshalAs(UnmanagedType.LPWStr)] string title, int nFormat, int nWidth);
	}

	[ComImport, Guid("43136EB9-D36C-11CF-ADBC-00AA00A80033"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IToolbar
	{
		void AddBitmap(int nImages, IntPtr hbmp, int cxSize, int cySize, int crMask);

		void InsertButton(int nIndex, ref MMCBUTTON lpButton);
	}

	[ComImport, Guid("00000109-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistStream
	{
		void GetClassID(out Guid pClassID);

		/// <summary>
		/// S_OK when there is state to save.
		/// </summary>
		[PreserveSig]
		int IsDirty();

		void Load(UCOMIStream pStm);

		void Save(UCOMIStream pStm, [MarshalAs(UnmanagedType.Bool)] bool fClearDirty);

		void GetSizeMax(out long pcbSize);
	}
}
