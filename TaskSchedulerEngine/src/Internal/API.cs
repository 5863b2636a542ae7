/*
 * Declares managed views of the Task Scheduler 1.0 COM interfaces so the engine can call the
 * native scheduler through runtime callable wrappers. A caller starts from ITaskScheduler, which
 * lists work items through IEnumWorkItems and creates or opens them as ITask objects. Each task
 * hands out ITaskTrigger objects for its schedules, and IPersistFile can be reached on the same
 * COM object by casting. Every interface is IUnknown-based, so calls go by vtable slot: the method
 * order in each declaration is the binary contract, and moving, adding or removing a member shifts
 * every later call onto the wrong native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace TaskSchedulerEngine.Internal
{
    /// <summary>
    /// The Guid attribute has to equal the native interface ID, because casting a wrapper to this
    /// interface makes the runtime query the COM object for exactly that ID.
    /// </summary>
    [ComImport]
    [Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IEnumWorkItems
    {
        /// <summary>
        /// Names come back as a raw pointer to an array of pceltFetched string pointers rather than
        /// as marshaled strings, so the caller reads each one with Marshal.PtrToStringUni and
        /// releases the strings and the array with CoTaskMemFree. Near the end of the list fewer
        /// than celt names arrive; asking for 10 with 3 left yields 3, and the S_FALSE that signals
        /// this is a success code, so it raises no exception.
        /// </summary>
        void Next(uint celt, out IntPtr rgpwszNames, out uint pceltFetched);
        void Skip(uint celt);
        void Reset();
        /// <summary>
        /// Produces a second, independent enumerator that starts at the current position.
        /// </summary>
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
    }

    /// <summary>
    /// The I4 marshaling on tpType sends the TASKPAGE value as a plain 4-byte integer, 0 to 2.
    /// </summary>
    [ComImport]
    [Guid("4086658a-cbbb-11cf-b604-00c04fd8d565")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IProvideTaskPage
    {
        /// <summary>
        /// phPage receives a native property sheet page handle, which stays unmanaged and is
        /// returned as an IntPtr.
        /// </summary>
        void GetPage(
            [In, MarshalAs(UnmanagedType.I4)] TASKPAGE tpType,
            [In] bool fPersistChanges,
            out IntPtr phPage);
    }

    /// <summary>
    /// Because this interface is declared inside this namespace, the name binds here rather than to
    /// the ComTypes IPersistFile brought in by the using directive. The two are separate managed
    /// types that describe the same native interface.
    /// </summary>
    [ComImport]
    [Guid("0000010b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IPersistFile
    {
        void GetClassID([MarshalAs(UnmanagedType.LPStruct)] out Guid pClassID);

        /// <summary>
        /// With PreserveSig the raw HRESULT is returned instead of being turned into an exception:
        /// 0 (S_OK) means there are unsaved changes, 1 (S_FALSE) means there are none, and neither
        /// value throws.
        /// </summary>
        [PreserveSig]
        uint IsDirty();

        /// <summary>
        /// dwMode carries STGM access flags that control how the file is opened.
        /// </summary>
        void Load([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, uint dwMode);

        /// <summary>
        /// Following the IPersistFile convention, a null file name saves to the current file, and
        /// fRemember decides whether a new name becomes the current one.
        /// </summary>
        void Save([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, bool fRemember);

        void SaveCompleted([MarshalAs(UnmanagedType.LPWStr)] string pszFileName);

        void GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
    }

    /// <summary>
    /// Holds the settings shared by all scheduled work items. These slots are also the first ones
    /// of ITask, which is why ITask repeats them in the same order.
    /// </summary>
    [ComImport]
    [Guid("a6b952f0-a4b1-11d0-997d-00aa006887ec")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IScheduledWorkItem
    {
        /// <summary>
        /// piNewTrigger receives the index of the new trigger, which is the value later passed to
        /// GetTrigger or DeleteTrigger.
        /// </summary>
        void CreateTrigger([Out] out UInt16 piNewTrigger,
            [Out, MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void DeleteTrigger(UInt16 iTrigger);
        void GetTriggerCount(out UInt16 pwCount);
        void GetTrigger(UInt16 iTrigger,
            [Out, MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void GetTriggerString(UInt16 iTrigger, [MarshalAs(UnmanagedType.LPWStr), Out]
            out string ppwszTrigger);
        /// <summary>
        /// pCount works in both directions: it goes in as the most run times wanted and comes back
        /// as the number found.
        /// </summary>
        void GetRunTimes([In, MarshalAs(UnmanagedType.Struct)] SYSTEMTIME pstBegin,
            [In, MarshalAs(UnmanagedType.Struct)] SYSTEMTIME pstEnd,
            [In, Out] ref UInt16 pCount,
            [Out, MarshalAs(UnmanagedType.Struct)] out SYSTEMTIME rgstTaskTimes);
        void GetNextRunTime(
            [MarshalAs(UnmanagedType.LPStruct), Out] out SYSTEMTIME pstNextRun);
        /// <summary>
        /// Both values are in minutes.
        /// </summary>
        void SetIdleWait(UInt16 wIdleMinutes, UInt16 wDeadlineMinutes);
        void GetIdleWait(out UInt16 pwIdleMinutes, out UInt16 pwDeadlineMinutes);
        void Run();
        void Terminate();
        void EditWorkItem(IntPtr hParent,
            UInt32 dwReserved); // This parameter is reserved for later use
        // and must be set to 0.
        void GetMostRecentRunTime([MarshalAs(UnmanagedType.LPStruct), Out]
            out SYSTEMTIME pstLastRun);
        /// <summary>
        /// phrStatus arrives as an HRESULT-style status code held in an unsigned value, not as an
        /// exception.
        /// </summary>
        void GetStatus(out UInt32 phrStatus);
        void GetExitCode(out UInt32 pdwExitCode);
        void SetComment(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszComment);
        void GetComment(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszComment);
        void SetCreator(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszCreator);
        void GetCreator(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszCreator);
        /// <summary>
        /// cbData gives the byte count of the data passed through the LPArray pointer, so it has to
        /// match the array's length.
        /// </summary>
        void SetWorkItemData(UInt16 cbData,
            [MarshalAs(UnmanagedType.LPArray), In]Array rgbData);
        void GetWorkItemData(out UInt16 pcbData,
            [MarshalAs(UnmanagedType.LPArray), Out]out Array prgbData);
        void SetErrorRetryCount(UInt16 wRetryCount);
        void GetErrorRetryCount(out UInt16 pwRetryCount);
        void SetErrorRetryInterval(UInt16 wRetryInterval);
        void GetErrorRetryInterval(out UInt16 pwRetryInterval);
        /// <summary>
        /// The value is a combination of TASK_FLAGS bits sent as a raw uint; for example
        /// DISABLED|HIDDEN is 0x4|0x200 = 0x204.
        /// </summary>
        void SetFlags(UInt32 dwFlags);
        void GetFlags(out UInt32 pdwFlags);
        /// <summary>
        /// The password crosses as a plain LPWStr string. GetAccountInformation returns only the
        /// account name and has no password parameter.
        /// </summary>
        void SetAccountInformation(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszAccountName,
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszPassword);
        void GetAccountInformation(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszAccountName);
    }

    /// <summary>
    /// .NET COM interop interfaces do not inherit vtable slots from a base interface, so the
    /// IScheduledWorkItem methods are declared again here first, in the same order. The
    /// task-specific methods only land on the right slots when all of those come before them.
    /// </summary>
    [ComImport]
    [Guid("148BD524-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface ITask
    {
        // ScheduledWorkItem methods
        void CreateTrigger([Out] out ushort piNewTrigger,
            [Out, MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void DeleteTrigger(ushort iTrigger);
        void GetTriggerCount(out ushort pwCount);
        void GetTrigger(ushort iTrigger,
            [Out, MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void GetTriggerString(ushort iTrigger,
            [Out, MarshalAs(UnmanagedType.LPWStr)] out string ppwszTrigger);
        void GetRunTimes(
            [In, MarshalAs(UnmanagedType.LPStruct)] SYSTEMTIME pstBegin,
            [In, MarshalAs(UnmanagedType.LPStruct)] SYSTEMTIME pstEnd,
            [In, Out] ref ushort pCount,
            [Out, MarshalAs(UnmanagedType.LPStruct)] out SYSTEMTIME rgstTaskTimes);
        void GetNextRunTime([MarshalAs(UnmanagedType.Struct), Out] out SYSTEMTIME pstNextRun);
        void SetIdleWait(ushort wIdleMinutes, ushort wDeadlineMinutes);
        void GetIdleWait(out ushort pwIdleMinutes, out ushort pwDeadlineMinutes);
        void Run();
        void Terminate();
        void EditWorkItem(IntPtr hParent, uint dwReserved);
        void GetMostRecentRunTime([MarshalAs(UnmanagedType.Struct), Out] out SYSTEMTIME pstLastRun);
        void GetStatus([MarshalAs(UnmanagedType.U4), Out] out uint phrStatus);
        void GetExitCode(out uint pdwExitCode);
        void SetComment([MarshalAs(UnmanagedType.LPWStr), In] string pwszComment);
        void GetComment([MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszComment);
        void SetCreator([MarshalAs(UnmanagedType.LPWStr), In] string pwszCreator);
        void GetCreator([MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszCreator);
        /// <summary>
        /// Work item data crosses here as byte[], the same type TaskSettings keeps it in.
        /// </summary>
        void SetWorkItemData(ushort cbData,
            [MarshalAs(UnmanagedType.LPArray), In] byte[] rgbData);
        void GetWorkItemData(out ushort pcbData,
            [MarshalAs(UnmanagedType.LPArray), Out] out byte[] prgbData);
        void SetErrorRetryCount(ushort wRetryCount);
        void GetErrorRetryCount(out ushort pwRetryCount);
        void SetErrorRetryInterval(ushort wRetryInterval);
        void GetErrorRetryInterval(out ushort pwRetryInterval);
        void SetFlags(uint dwFlags);
        void GetFlags(out uint pdwFlags);
        void SetAccountInformation(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszAccountName,
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszPassword);
        void GetAccountInformation([MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszAccountName);

        //Added ITask methods

        // Application information methods
        void SetApplicationName(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszApplicationName);
        void GetApplicationName(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszApplicationName);

        // Parameter methods
        void SetParameters(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszParameters);
        void GetParameters(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszParameters);

        // Directory method
        void SetWorkingDirectory(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszWorkingDirectory);
        void GetWorkingDirectory(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszWorkingDirectory);

        // Priority methods
        void SetPriority(uint dwPriority);
        void GetPriority(out uint pdwPriority);

        // Flag methods
        void SetTaskFlags(uint dwFlags); // TaskFlags
        void GetTaskFlags(out uint pdwFlags); // TaskFlags

        // Max run times methods
        void SetMaxRunTime(uint dwMaxRunTimeMS);
        /// <summary>
        /// The run-time limit is in milliseconds, the same unit as the TaskSettings default of
        /// 259,200,000 (3 days).
        /// </summary>
        void GetMaxRunTime(out uint pdwMaxRunTimeMS);
    }

    /// <summary>
    /// Works on work items by name: it names the target machine, enumerates items, and opens,
    /// creates, adds or deletes them.
    /// </summary>
    [ComImport]
    [Guid("148BD527-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface ITaskScheduler
    {
        // ScheduledWorkItems methods
        void SetTargetComputer(
            [MarshalAs(UnmanagedType.LPWStr), In] string pwszComputer);
        void GetTargetComputer(
            [MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszComputer);
        void Enum(
            [Out, MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
        /// <summary>
        /// LPStruct passes riid as a pointer to the Guid, as REFIID expects. The item comes back as
        /// IUnknown, and the caller casts it to the managed interface that riid names, such as
        /// ITask.
        /// </summary>
        void Activate([MarshalAs(UnmanagedType.LPWStr), In] string pwszName,
            [MarshalAs(UnmanagedType.LPStruct), In] Guid riid,
            [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        void Delete([MarshalAs(UnmanagedType.LPWStr), In] string pwszName);
        /// <summary>
        /// Needs both the class ID of the work item type and the interface ID wanted; both Guids go
        /// by pointer.
        /// </summary>
        void NewWorkItem([MarshalAs(UnmanagedType.LPWStr), In] string pwszTaskName,
            [MarshalAs(UnmanagedType.LPStruct), In] Guid rclsid,
            [MarshalAs(UnmanagedType.LPStruct), In] Guid riid,
            [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        /// <summary>
        /// Stores an item that was already built, under the given name.
        /// </summary>
        void AddWorkItem([MarshalAs(UnmanagedType.LPWStr), In] string pwszTaskName,
            [In, MarshalAs(UnmanagedType.Interface)] IScheduledWorkItem pWorkItem);
        void IsOfType([MarshalAs(UnmanagedType.LPWStr), In] string pwszName,
            [MarshalAs(UnmanagedType.LPStruct), In] Guid riid);
    }

    /// <summary>
    /// Reads and writes one trigger of a task as a whole TASK_TRIGGER block.
    /// </summary>
    [ComImport]
    [Guid("148BD52B-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface ITaskTrigger
    {
        /// <summary>
        /// The struct goes by reference so the native side reads the caller's copy, and its
        /// cbTriggerSize has to hold the structure's byte size before the call.
        /// </summary>
        void SetTrigger([MarshalAs(UnmanagedType.Struct), In] ref TASK_TRIGGER pTrigger);
        void GetTrigger([MarshalAs(UnmanagedType.Struct), Out] out TASK_TRIGGER pTrigger);
        void GetTriggerString([MarshalAs(UnmanagedType.LPWStr), Out] out string ppwszTrigger);
    }
}
