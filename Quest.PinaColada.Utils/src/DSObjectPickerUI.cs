using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.Xml.XPath;


namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Interface IDSObjectPicker
	/// </summary>
	[ComImport(),
		Guid("0c87e64e-3b7a-11d2-b9e0-00c04fd8dbf7"),
		InterfaceType( ComInterfaceType.InterfaceIsIUnknown)] 
		interface IDSObjectPicker
	{
		/// <summary>
		/// Initialize the DSOP picker
		/// </summary>
		/// <param name="InitInfo">Dialog creation info structure.</param>
		void Initialize([In] ref dsopInitInfo InitInfo);

		/// <summary>
		/// Invoke the object picker UI, and get the user's selections.
		/// </summary>
		/// <param name="hwndParent">IN Parent window handle.</param>
		/// <param name="ppdoSelection">OUT The results of the dialog</param>
		void InvodeDialog(
			[In] IntPtr hwndParent,
			ref IDataObject ppdoSelection);
	}
	/// <summary>
	/// Enum ScopeFormat
	/// </summary>
	[Flags]
		public enum ScopeFormat: int 
	{
		/// <summary>
		/// Scope flags are single bits and are combined with OR. STARTING_SCOPE marks the scope the
		/// dialog opens in, so it belongs on one scope only.
		/// </summary>
		DSOP_SCOPE_FLAG_STARTING_SCOPE= 0x0001,
		/// <summary>
		/// The WANT_PROVIDER flags choose the form of the returned paths: WinNT, LDAP or global
		/// catalog.
		/// </summary>
		DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT = 0x00000002,
		DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP = 0x00000004,
		DSOP_SCOPE_FLAG_WANT_PROVIDER_GC = 0x00000008,
		/// <summary>
		/// This asks for SID-based paths instead of name-based ones.
		/// </summary>
		DSOP_SCOPE_FLAG_WANT_SID_PATH =  0x00000010,
		DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH = 0x00000020

	}

	/// <summary>
	/// Enum Options.
	/// </summary>
	[Flags]
		public enum Options : int
	{
		NONE = 0,
		/// <summary>
		/// Without MULTISELECT the user can pick only one object.
		/// </summary>
		DSOP_FLAG_MULTISELECT = 0x00000001,
		/// <summary>
		/// This skips the check of whether the target computer is a domain controller.
		/// </summary>
		DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002
	}

	/// <summary>
	/// Downlevel filter flags that identify specific types of Microsoft Windows NT 4.0 account objects that should be visible in the object picker.
	/// </summary>
	// These flags can be combined and passed to the Filter member of the DSOP_DOWNLEVEL_FILTER structure to specify downlevel object types that should be visible in the object picker.
	[Flags]
		public enum  DownlevelFilter: int 
	{
		/// <summary>
		/// Downlevel filter bits are ORed together; each one shows one kind of NT 4.0 account or
		/// well-known group. For example, USERS | GLOBAL_GROUPS = 0x80000005.
		/// </summary>
		DSOP_DOWNLEVEL_FILTER_USERS						=	unchecked((int)0x80000001),
		DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS				=	unchecked((int)0x80000002),
		DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS				=	unchecked((int)0x80000004),
		DSOP_DOWNLEVEL_FILTER_COMPUTERS					=	unchecked((int)0x80000008),
		DSOP_DOWNLEVEL_FILTER_WORLD						=	unchecked((int)0x80000010),
		DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER		=	unchecked((int)0x80000020),
		DSOP_DOWNLEVEL_FILTER_ANONYMOUS					=	unchecked((int)0x80000040),
		DSOP_DOWNLEVEL_FILTER_BATCH						=	unchecked((int)0x80000080),
		DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER				=	unchecked((int)0x80000100),
		DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP				=	unchecked((int)0x80000200),
		DSOP_DOWNLEVEL_FILTER_DIALUP					=	unchecked((int)0x80000400),
		DSOP_DOWNLEVEL_FILTER_INTERACTIVE				=	unchecked((int)0x80000800),
		DSOP_DOWNLEVEL_FILTER_NETWORK					=	unchecked((int)0x80001000),
		DSOP_DOWNLEVEL_FILTER_SERVICE					=	unchecked((int)0x80002000),
		DSOP_DOWNLEVEL_FILTER_SYSTEM					=	unchecked((int)0x80004000),
		/// <summary>
		/// This bit hides built-in groups instead of showing something, unlike its neighbours.
		/// </summary>
		DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS	=	unchecked((int)0x80008000),
		DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER			=	unchecked((int)0x80010000),
		/// <summary>
		/// This shows all well-known SIDs at once rather than one at a time.
		/// </summary>
		DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS		=	unchecked((int)0x80020000),
		DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE				=	unchecked((int)0x80040000),
		DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE			=	unchecked((int)0x80080000),
		DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON				=	unchecked((int)0x80100000)
	}

	/// <summary>
	/// Structure dsopFilter. Application defined filters for the picker dialog.
	/// </summary>
	internal struct dsopFilter
	{
		/// <summary>
		/// The UL filter
		/// </summary>
		public dsopUplevelFilter Uplevel;

		/// <summary>
		/// The down level filter
		/// </summary>
		public int flDownlevel;
	}

	/// <summary>
	/// Struct dsopScopeInitInfo.
	/// </summary>
	internal struct dsopScopeInitInfo
	{
		/// <summary>
		/// The size
		/// </summary>
		public int cbSize;

		/// <summary>
		/// The fl type
		/// </summary>
		public int flType;

		/// <summary>
		/// The fl scope
		/// </summary>
		public int flScope;

		/// <summary>
		/// The filter flags
		/// </summary>
		public dsopFilter FilterFlags;

		/// <summary>
		/// The PWZ dc name
		/// </summary>
		unsafe public Int16* pwzDcName;

		/// <summary>
		/// The PWZ ADZ path
		/// </summary>
		unsafe public Int16* pwzADZPath;

		/// <summary>
		/// The hr
		/// </summary>
		unsafe public void* hr;
	}

	/// <summary>
	/// Struct dsopUplevelFilter
	/// </summary>
	internal struct dsopUplevelFilter
	{
		/// <summary>
		/// The fl both modes
		/// </summary>
		public int flBothModes;

		/// <summary>
		/// The fl mixed mode only
		/// </summary>
		public int flMixedModeOnly;
		
		/// <summary>
		/// The fl native mode only
		/// </summary>
		public int flNativeModeOnly;
	}

	/// <summary>
	/// Struct dsopInitInfo.
	/// </summary>
	internal struct dsopInitInfo
	{
		/// <summary>
		/// Structure size of this structure, including all scopes.
		/// </summary>
		public int cbSize;

		/// <summary>
		/// Flags that specify the behavior of the IDsObjectPicker::InvokeDialog method
		/// </summary>
		public int flOptions;

		/// <summary>
		/// Number of scopes requested by caller.
		/// </summary>
		public int cAttributesToFetch;

		/// <summary>
		/// IN Pointer to an array of null-terminated strings arrProfileItems that contains the names of additional attributes for which the caller requests values for the selected objects. 
		/// </summary>
		unsafe public Int16* apwzAttributeNramesFetch;

		/// <summary>
		/// Flags that identify specific types of Microsoft Windows NT 4.0 account objects that should be visible in the object picker.
		/// Obsolete!
		/// </summary>
		public int flDownLevelFilter;

		/// <summary>
		/// The denumerated scopes
		/// </summary>
		public int cDenumertedScopes;

		/// <summary>
		/// The pwz denumerated scopes
		/// </summary>
		unsafe public Int16* pwzDenumeratedScopes;

		/// <summary>
		/// The start scope
		/// </summary>
		public int cStartScopes;

		/// <summary>
		/// IN Optional pointer to an array of DSOP_SCOPE_INIT_INFO structures that describe the base object used to define the starting scope
		/// </summary>
		unsafe public dsopScopeInitInfo* aStartScops;
	}
	#region Interface IDataObject

	/// <summary>
	/// Interface IDataObject.
	/// </summary>
	[ComImport(), Guid("0000010e-0000-0000-C000-000000000046"),
		InterfaceType( ComInterfaceType.InterfaceIsIUnknown)] 
		interface IDataObject
	{
		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <param name="pFormatc">The p format c.</param>
		/// <param name="pStg">The p STG.</param>
		void GetData(ref formatetc pFormatc, ref stgMedium pStg);
		
		/// <summary>
		/// Gets the data here.
		/// </summary>
		/// <param name="pFormatc">The p format c.</param>
		/// <param name="pStg">The p STG.</param>
		void GetDataHere(ref formatetc pFormatc, ref stgMedium pStg);
		
		/// <summary>
		/// Queries the get data.
		/// </summary>
		/// <param name="pFormatc">The p format c.</param>
		void QueryGetData(ref formatetc pFormatc);
		
		/// <summary>
		/// Gets the canonical format etc.
		/// </summary>
		/// <param name="pFormatcIn">The p format c in.</param>
		/// <param name="pFormatcOut">The p format c out.</param>
		void GetCanonicalFormatEtc(ref formatetc pFormatcIn, ref formatetc pFormatcOut);
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="pFormatc">The p format c.</param>
		/// <param name="pStg">The p STG.</param>
		/// <param name="fRelease">if set to <c>true</c> [f release].</param>
		void SetData(ref formatetc pFormatc, ref stgMedium pStg,
			bool fRelease);
		
		/// <summary>
		/// Enums the format etc.
		/// </summary>
		/// <param name="dwDirection">The dw direction.</param>
		/// <param name="ppEnumFormat">The pp enum format.</param>
		void EnumFormatEtc(int dwDirection, ref IntPtr ppEnumFormat);
		
		/// <summary>
		/// D the advise.
		/// </summary>
		/// <param name="pFormat">The p format.</param>
		/// <param name="advf">The advf.</param>
		/// <param name="pAdvSink">The p adv sink.</param>
		/// <param name="pdfConnection">The PDF connection.</param>
		void DAdvise(ref formatetc pFormat, int advf,
			ref IntPtr pAdvSink, ref int pdfConnection);
		
		/// <summary>
		/// D the unadvise.
		/// </summary>
		/// <param name="dwConnection">The dw connection.</param>
		void DUnadvise(int dwConnection);
		
		/// <summary>
		/// Enums the D advise.
		/// </summary>
		/// <param name="ppEnumAdvise">The pp enum advise.</param>
		void EnumDAdvise(ref IntPtr ppEnumAdvise);
	}
	#endregion

	#region structures for IDataObject methods

	/// <summary>
	/// Struct formatetc.
	/// </summary>
	internal struct formatetc
	{
		/// <summary>
		/// The cf format
		/// </summary>
		public int cfFormat;
		
		/// <summary>
		/// The PTD
		/// </summary>
		public IntPtr ptd;
		
		/// <summary>
		/// The dw aspect
		/// </summary>
		public int dwAspect;
		
		/// <summary>
		/// The lindex
		/// </summary>
		public int lindex;
		
		/// <summary>
		/// The tymed
		/// </summary>
		public int tymed;
	}

	/// <summary>
	/// Struct stgMedium.
	/// </summary>
	internal struct stgMedium
	{
		/// <summary>
		/// The tymed
		/// </summary>
		public int tymed;
		
		/// <summary>
		/// The h global
		/// </summary>
		public IntPtr hGlobal;
		
		/// <summary>
		/// The p unk
		/// </summary>
		public IntPtr pUnk;
	}
	#endregion

	/// <summary>
	/// Callback for the directory browse dialog.
	/// </summary>
	internal delegate int BFFCALLBACK(IntPtr hwnd, uint uMsg, uint lParam, uint lpData);

	/// <summary>
	/// Flags for SHBrowserForFolder. See also ReturnFormat.
	/// </summary>
	public enum DSBROWSEINFOFlags : int
	{
		/// <summary>
		/// The DSBI NOBUTTONS
		/// </summary>
		DSBI_NOBUTTONS		= 0x0001,

		/// <summary>
		/// The DSBI NOLINES
		/// </summary>
		DSBI_NOLINES		= 0x0002,

		/// <summary>
		/// The DSBI NOLINESATROOT
		/// </summary>
		DSBI_NOLINESATROOT  = 0x0004,
		
		/// <summary>
		/// The DSBI CHECKBOXES
		/// </summary>
		DSBI_CHECKBOXES		= 0x0100,
		
		/// <summary>
		/// The DSB i_ NOROOT
		/// </summary>
		DSBI_NOROOT			= 0x00010000,
		
		/// <summary>
		/// The DSBI INCLUDEHIDDEN
		/// </summary>
		DSBI_INCLUDEHIDDEN	= 0x00020000,
		
		/// <summary>
		/// The DSBI EXPANDONOPEN
		/// </summary>
		DSBI_EXPANDONOPEN	= 0x00040000,
		
		/// <summary>
		/// The DSB i_ ENTIREDIRECTORY
		/// </summary>
		DSBI_ENTIREDIRECTORY = (0x00080000 | DSBI_NOROOT),
		
		/// <summary>
		/// The DSBI RETURN FORMAT
		/// </summary>
		DSBI_RETURN_FORMAT = 0x00100000,
		
		/// <summary>
		/// The DSBI HASCREDENTIALS
		/// </summary>
		DSBI_HASCREDENTIALS = 0x00200000,
      
		/// <summary>
		/// The DSBI IGNORETREATASLEAF
		/// </summary>
		DSBI_IGNORETREATASLEAF = 0x00400000,
      
		/// <summary>
		/// The DSBI SIMPLEAUTHENTICATE
		/// </summary>
		DSBI_SIMPLEAUTHENTICATE = 0x00800000,
      
		/// <summary>
		/// The DSBI RETURNOBJECTCLASS
		/// </summary>
		DSBI_RETURNOBJECTCLASS = 0x01000000,	

		// The shell's folder-browser flags, which DsBrowseForContainer sets by default.
		BIF_RETURN_ONLY_FS_DIRS = 0x0001,
		BIF_RETURN_FSANCESTORS = 0x0008,
		BIF_NEW_DIALOG_STYLE = 0x0040,
	}

	/// <summary>
	/// The form of the path the container browser returns (ADS_FORMAT_ENUM).
	/// </summary>
	public enum AdsFormatEnum : int
	{
		ADS_FORMAT_X500_DN = 7
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct DSBROWSEINFO
	{
		public uint cbStruct;
		public IntPtr hwndOwner;
		public string pszCaption;
		public string pszTitle;
		public string pszRoot;
		public string pszPath;
		public uint cchPath;
		public uint dwFlags;
		public BFFCALLBACK pfnCallback;
		public IntPtr lParam;
		public uint dwReturnFormat;
		public string pszUserName;
		public string pszPassword;
		public string pszObjectClass;
		public uint cchObjectClass;
	}

	/// <summary>
	/// ReturnFormat
	/// </summary>
	public enum ReturnFormat: int 
	{
		/// <summary>
		/// Name - Use DsGetFriendlyName to extract the friendly name from the return string.
		/// </summary>
		Name        = 0,

		/// <summary>
		/// ADsPath - Use DsGetAdsPath to convert the ADS path into the friendly name.
		/// </summary>
		ADsPath     = 1,

		/// <summary>
		/// Class  - Use DsGetClass to convert the ADS path into the class (return value must be deallocated).
		/// </summary>
		Class       = 2,
				
		/// <summary>
		/// Object - Use DsGetObjectW/ANSI to convert the ADS path into class and name (return value must be deallocated).
		/// Uses DsGetObject
		/// </summary>
		Object       = 3,

        /// <summary>
        /// UPN - Different name for the same thing. Use DsGetFriendlyName to extract the friendly name from the return string.
        /// </summary>
        UPN         = 4,

		/// <summary>
		/// The object's pre-Windows 2000 name (a computer's host name, a user's account name).
		/// </summary>
		NtFormat    = 5,

		/// <summary>
		/// A path that binds to the object directly (its LDAP ADsPath).
		/// </summary>
		DIRECT_BIND_FAST_ATTRIBUTE = 6,
	}
}
