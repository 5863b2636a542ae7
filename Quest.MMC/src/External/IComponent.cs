using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Method order is the COM vtable order and must not change. PreserveSig methods return the
	/// HRESULT directly, so S_FALSE passes through. On the others, a failure HRESULT becomes an
	/// exception.
	/// </summary>
	[ComImport,
	Guid("43136EB2-D36C-11CF-ADBC-00AA00A80033"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IComponent
	{
		/// <summary>
		/// This method passes an IConsole pointer to the component. This method is
		/// called when a new view of the component is being created.  The IConsole
		/// interface should be AddRef()'d and stored as a member variable.
		/// </summary>
		void Initialize(
            [MarshalAs(UnmanagedType.Interface)]object lpConsole
            );

		/// <summary>
		/// Notifies the component that the user has selected a command to be performed
		/// that has pertinence to this component. This method is called to inform the
		/// component of the occurrence of the command.
		/// </summary>
        [PreserveSig]
		int Notify(
			IntPtr lpDataObject,	// [in] identifies item for which the event occurred.
			MMC_NOTIFY_TYPE aevent,	// [in] describes which viewmgr event has occurred.
			IntPtr arg,				// [in] event specific data.
			IntPtr param				// [in] event specific data.
			);

		/// <summary>
		/// Informs the component that it should release all references to
		/// the IConsole interface pointer that was given in the Initialize().
		/// </summary>
		void Destroy(int cookie);

		/// <summary>
		/// This method is called to obtain a specific data object type for a given
		/// cookie.
		/// </summary>
		void QueryDataObject(
			int cookie,	// [in] cookie identifying item being requested.
			uint type,	// [in] format of the data.
			out IDataObject ppDataObject	// [out] pointer to get the data object.
			);

		/// <summary>
		/// MMC calls GetResultViewType to determine view presentation information
		/// for the desired cookie/folder.
		///
		/// Note: The memory returned is to be allocated using CoTaskMemAlloc().
		/// </summary>
        [PreserveSig]
		int GetResultViewType(
			int cookie,				// [in] the cookie of the view desired
			out IntPtr ppViewType,	// [out] the view desired, OLE allocated
			out int pViewOptions	// [out] advanced view options available
			);

		/// <summary>
		/// This method is used to retrieve display information for a specified
		/// item in the result pane, such as display string, icon, etc.
		/// </summary>
		void GetDisplayInfo(
			ref RESULTDATAITEM ResultDataItem	// [in/out] nIndex and nCol members of
												// supplied to component - component
												// must supply all other members.
			);

		/// <summary>
		/// Compares two data objects to determine whether they refer to the same item.
		///	</summary>
        [PreserveSig]
		int CompareObjects(
			IntPtr lpDataObjectA,	// [in] pointer to first IDataObject
			IntPtr lpDataObjectB		// [in] pointer to second IDataObject
			);
	}
}
