using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External
{
	/// <summary>
	/// Declared in vtable order, which must not change. Initialize receives the console's IUnknown,
	/// which SnapinView casts to IConsole2 and IConsoleNameSpace2. PreserveSig on Notify and
	/// CompareObjects lets S_FALSE return as a normal value.
	/// </summary>
	[ComImport,
	Guid("955AB28A-5218-11D0-A985-00C04FD8D565"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IComponentData
	{
		/// <summary>
		/// Called the first time that snap-in is cause for creating a console (snap-in
		/// is being loaded at root, or not being loaded from .msc).	This method
		/// will not be called when the component is being displayed.
		/// </summary>
		void Initialize(
            [MarshalAs(UnmanagedType.Interface)]object pUnknown
			);

		/// <summary>
		/// Every view of the snap-in requires a different instance of
		/// IComponent so MMC will invoke this method for each new view
		/// that is presented by the snap-in.
		/// </summary>
		void CreateComponent(
			out IComponent ppComponent	// [out] interface pointer to hold new IComponent.
			);

		/// <summary>
		/// Notifies the component that the user has selected a command to be performed
		/// that has pertinence to this component. This method is called to inform the
		/// component of the occurrence of the command.
		/// </summary>
        [PreserveSig]
		int Notify(
			IntPtr lpDataObject,		// [in] identifies item for which the event occurred.
			MMC_NOTIFY_TYPE aevent,		// [in] describes which viewmgr event has occurred.
			IntPtr arg,					// [in] event specific data.
			IntPtr param				// [in] event specific data.
			);

		/// <summary>
		/// Informs the component data object that it should release all references to
		/// the console pointer that was passed into IComponentData::Initialize.
		/// </summary>
		void Destroy();

		/// <summary>
		/// Obtain a data object.
		/// </summary>
		void QueryDataObject(
			int cookie,	// cookie identifying item being requested
			uint type,	// format of the data
			out IDataObject ppDataObject	// attach point for the data object
			);

		/// <summary>
		/// This method is used to retrieve display information for a specified
		/// item in the scope pane. Such information includes display string, icon, etc.
		/// </summary>
		void GetDisplayInfo(
			ref SCOPEDATAITEM ResultDataItem	// [in/out] item for which the display
												// information is requested.
			);

        /// <summary>
        /// Compares two data objects to determine whether they refer to the same item.
        /// </summary>
        [PreserveSig]
        int CompareObjects(
			IntPtr lpDataObjectA,	// [in] pointer to first IDataObject
			IntPtr lpDataObjectB		// [in] pointer to second IDataObject
			);
	}
}
