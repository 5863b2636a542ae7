/*
 * Declares managed mirrors of Microsoft Management Console COM interfaces, structures and
 * constants so that snap-in code can call into the console and be called back by it through COM
 * interop. Structures use sequential layout so their fields sit in the same order as the native
 * ones. Interfaces are imported COM types based on IUnknown, so method order is the vtable order
 * and must not change. Methods marked PreserveSig hand back the raw HRESULT as an int; all other
 * methods turn a failing HRESULT into an exception. The last interface is purely managed and has
 * no COM identity.
 */
namespace Quest.MMC.External
{
  using System;
  using System.Runtime.InteropServices;

  #region TYPEDEFS ENUMERATIONS etc.
  /// <summary>
  /// Values count up from zero, so MENUBUTTON is 1 and COMBOBOXBAR is 2; IControlbar.Create and
  /// Attach take this type.
  /// </summary>
  public enum MMC_CONTROL_TYPE
  {
    TOOLBAR = 0,
    MENUBUTTON,
    COMBOBOXBAR
  }

  /// <summary>
  /// Three 32-bit ints in declaration order; reordering them would shift the offsets native code
  /// reads.
  /// </summary>
  [StructLayout( LayoutKind.Sequential )]
  public struct MENUBUTTONDATA
  {
    public int idCommand;
    public int x; // POINTL those are LONGs
    public int y;
  }

  /// <summary>
  /// Both strings marshal as pointers to null-terminated UTF-16 text, and the two Byte fields must
  /// stay one byte wide to keep the native offsets of the fields after them.
  /// </summary>
  [ StructLayout( LayoutKind.Sequential )]
  public struct MMCBUTTON
  {
    public Int32 nBitmap;
    public Int32 idCommand;
    public Byte fsState;
    public Byte fsType;
    [ MarshalAs( UnmanagedType.LPWStr )]
    public string lpButtonText;
    [ MarshalAs( UnmanagedType.LPWStr )]
    public string lpTooltipText;
  }

  /// <summary>
  /// Each value is a single bit, so states combine with OR; for example ENABLED | CHECKED is 0x3.
  /// The enum has no Flags attribute, so ToString on a combination prints the number.
  /// </summary>
  public enum MMC_BUTTON_STATE
  {
    ENABLED = 0x1,
    CHECKED = 0x2,
    HIDDEN = 0x4,
    INDETERMINATE = 0x8,
    BUTTONPRESSED = 0x10
  }

  /// <summary>
  /// PARENT is zero, so OR-ing it into a mask adds nothing; it is the case where none of the
  /// PREVIOUS, NEXT or FIRST bits is set.
  /// </summary>
  public enum SDI
  {
    STR = 0x0002,
    IMAGE = 0x0004,
    OPENIMAGE = 0x0008,
    STATE = 0x0010,
    PARAM = 0x0020,
    CHILDREN = 0x0040,
    PARENT = 0x000000,
    PREVIOUS = 0x10000000,
    NEXT = 0x20000000,
    FIRST = 0x08000000
  }

  /// <summary>
  /// pszText is a raw pointer, so the marshaller does not convert any text; code reading it must do
  /// so itself, for example with Marshal.PtrToStringUni.
  /// </summary>
  [ StructLayout( LayoutKind.Sequential )]
  public struct MMC_FILTERDATA
  {
    public IntPtr pszText;
    public int cchTextMax;
    public int lValue;
  }

  /// <summary>
  /// The CharSet setting does not affect str, which is an IntPtr, so text behind it has to be
  /// allocated or read by hand.
  /// </summary>
  [ StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
  public struct RESULTDATAITEM
  {
    public uint mask;
    public int bScopeItem;
    public int itemID;
    public int nIndex;
    public int nCol;
    public IntPtr str;
    public int nImage;
    public uint nState;
    public int lParam;
    public int iIndent;
  }

  /// <summary>
  /// pUnkForRelease is marshalled as an IUnknown reference, and hGlobal is an untyped handle.
  /// </summary>
  [ StructLayout( LayoutKind.Sequential )]
  public struct STGMEDIUM
  {
    public uint tymed;
    public IntPtr hGlobal;
    [ MarshalAs( UnmanagedType.IUnknown )]
    public object pUnkForRelease;
  }
  #endregion TYPEDEFS ENUMERATIONS etc.

  #region MMC Interfaces
  /// <summary>
  /// None of these methods uses PreserveSig, so a failing HRESULT from the console surfaces as a
  /// COMException. Scope item handles travel as uint.
  /// </summary>
  [ ComImport, Guid( "255F18CC-65DB-11D1-A7DC-00C04FD8D565" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IConsoleNameSpace2
  {
    void InsertItem( ref SCOPEDATAITEM item );
    void DeleteItem( uint hItem, int fDeleteThis );
    void SetItem( ref SCOPEDATAITEM item );
    void GetItem( ref SCOPEDATAITEM item );
    void GetChildItem( uint item, ref uint pItemChild, ref int pCookie );
    void GetNextItem( uint item, ref uint pItemNext, ref int pCookie );
    void GetParentItem( uint item, ref uint pItemParent, ref int pCookie );
    // HRESULT Expand( [in] HSCOPEITEM hitem);
    void Expand( uint hItem );
    /// <summary>
    /// Passing the Guid by ref sends a pointer to it.
    /// </summary>
    void AddExtension( uint hItem, ref Guid lpClsid );
    //HRESULT AddExtension( [in] HSCOPEITEM hitem,[in] CLSID* lpClsid);
  }

  [ ComImport, Guid( "E49F7A60-74AF-11D0-A286-00C04FD8FE93" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IConsoleVerb
  {
    /// <summary>
    /// The queried state comes back through pState.
    /// </summary>
    void GetVerbState( MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState,
       ref int pState );

    void SetVerbState( MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, int bState );

    void SetDefaultVerb( MMC_CONSOLE_VERB eCmdID );

    void GetDefaultVerb( ref MMC_CONSOLE_VERB peCmdID );
  }

  /// <summary>
  /// The verbs run consecutively from 0x8000. FIRST and LAST alias OPEN and CUT, and MAX is one
  /// past LAST, so looping from FIRST through LAST visits nine verbs.
  /// </summary>
  public enum MMC_CONSOLE_VERB
  {
    MMC_VERB_NONE = 0,
    MMC_VERB_OPEN = 0x8000,
    MMC_VERB_COPY = 0x8001,
    MMC_VERB_PASTE = 0x8002,
    MMC_VERB_DELETE = 0x8003,
    MMC_VERB_PROPERTIES = 0x8004,
    MMC_VERB_RENAME = 0x8005,
    MMC_VERB_REFRESH = 0x8006,
    MMC_VERB_PRINT = 0x8007,
    MMC_VERB_CUT = 0x8008,
    MMC_VERB_MAX = 0x8009,
    MMC_VERB_FIRST = MMC_VERB_OPEN,
    MMC_VERB_LAST = MMC_VERB_CUT
  }

  [Guid( "43136EB7-D36C-11CF-ADBC-00AA00A80033" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), ComImport]
  public interface IContextMenuCallback
  {
    void AddItem( ref CONTEXTMENUITEM pItem );
  }


  [ ComImport, Guid( "69FB811E-6C1C-11D0-A2CB-00C04FD909DD" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IControlbar
  {
    /// <summary>
    /// The created control comes back as an interface pointer wrapped in a plain object.
    /// </summary>
    void Create( MMC_CONTROL_TYPE nType, IExtendControlbar pExtendControlbar,
       [ MarshalAs( UnmanagedType.Interface ), Out ] out object ppUnknown );

    void Attach( MMC_CONTROL_TYPE nType,
       [ MarshalAs( UnmanagedType.Interface )] object lpUnknown );

    void Detach( [ MarshalAs( UnmanagedType.Interface )] object lpUnknown );
  }

  /// <summary>
  /// Every method uses PreserveSig, so callers must check the returned HRESULT themselves because a
  /// failure does not throw. Most pointer arguments are IntPtr and need to be marshalled by hand.
  /// </summary>
  [ComImport, Guid( "0000010e-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )] //it is part of OLE Win32API in win32 world!!!
  public interface IDataObject
  {
    [ PreserveSig]
    int GetData( ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium );

    [ PreserveSig]
    int GetDataHere( ref FORMATETC pformatetc, ref STGMEDIUM pmedium );

    [ PreserveSig]
    int QueryGetData( IntPtr pformatetc );

    [ PreserveSig]
    int GetCanonicalFormatEtc( IntPtr pformatectIn,
       IntPtr pformatetcOut );

    [ PreserveSig]
    int SetData( IntPtr pformatetc, IntPtr pmedium, int fRelease );

    [ PreserveSig]
    int EnumFormatEtc( uint dwDirection, IntPtr ppenumFormatEtc );

    [ PreserveSig]
    int DAdvise( IntPtr pformatetc, uint advf, IntPtr pAdvSink,
       ref uint pdwConnection );

    [ PreserveSig]
    int DUnadvise( uint dwConnection );

    [ PreserveSig]
    int EnumDAdvise( IntPtr ppenumAdvise );
  }


  /// <summary>
  /// The values run consecutively from 0x8001 to 0x8023 and must match the numbers the console
  /// sends, for example to ControlbarNotify.
  /// </summary>
  public enum MMC_NOTIFY_TYPE
  {
    MMCN_ACTIVATE = 0x8001,
    MMCN_ADD_IMAGES = 0x8002,
    MMCN_BTN_CLICK = 0x8003,
    MMCN_CLICK = 0x8004,
    MMCN_COLUMN_CLICK = 0x8005,
    MMCN_CONTEXTMENU = 0x8006,
    MMCN_CUTORMOVE = 0x8007,
    MMCN_DBLCLICK = 0x8008,
    MMCN_DELETE = 0x8009,
    MMCN_DESELECT_ALL = 0x800A,
    MMCN_EXPAND = 0x800B,
    MMCN_HELP = 0x800C,
    MMCN_MENU_BTNCLICK = 0x800D,
    MMCN_MINIMIZED = 0x800E,
    MMCN_PASTE = 0x800F,
    MMCN_PROPERTY_CHANGE = 0x8010,
    MMCN_QUERY_PASTE = 0x8011,
    MMCN_REFRESH = 0x8012,
    MMCN_REMOVE_CHILDREN = 0x8013,
    MMCN_RENAME = 0x8014,
    MMCN_SELECT = 0x8015,
    MMCN_SHOW = 0x8016,
    MMCN_VIEW_CHANGE = 0x8017,
    MMCN_SNAPINHELP = 0x8018,
    MMCN_CONTEXTHELP = 0x8019,
    MMCN_INITOCX = 0x801A,
    MMCN_FILTER_CHANGE = 0x801B,
    MMCN_FILTERBTN_CLICK = 0x801C,
    MMCN_RESTORE_VIEW = 0x801D,
    MMCN_PRINT = 0x801E,
    MMCN_PRELOAD = 0x801F,
    MMCN_LISTPAD = 0x8020,
    MMCN_EXPANDSYNC = 0x8021,
    MMCN_COLUMNS_CHANGED = 0x8022,
    MMCN_CANPASTE_OUTOFPROC = 0x8023
  }

  [ComImport, Guid( "cc593830-b926-11d1-8063-0000f875a9ce" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IDisplayHelp
  {
    void ShowTopic( [ MarshalAs( UnmanagedType.LPWStr )] string pszHelpTopic );
  }

  [ ComImport, Guid( "4F3B7A4F-CFAC-11CF-B8E3-00C04FD8D5B0" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IExtendContextMenu
  {
    /// <summary>
    /// The data object arrives as a raw interface pointer rather than a typed reference.
    /// pInsertionAllowed is passed by ref, so its value can be both read and written back.
    /// </summary>
    void AddMenuItems( IntPtr piDataObject, IContextMenuCallback piCallback,
       ref int pInsertionAllowed );

    void Command( int lCommandID, IntPtr piDataObject );
  }


  [ ComImport, Guid( "49506520-6F40-11D0-A98B-00C04FD8D565" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IExtendControlbar
  {
    void SetControlbar( IControlbar pControlbar );

    /// <summary>
    /// The HRESULT is returned as an int instead of being thrown.
    /// </summary>
    [ PreserveSig]
    int ControlbarNotify( MMC_NOTIFY_TYPE aevent, IntPtr arg, IntPtr param );
  }

  [ ComImport, Guid( "85DE64DC-EF21-11cf-A285-00C04FD8DBE6" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IExtendPropertySheet
  {
    [ PreserveSig]
    int CreatePropertyPages( IPropertySheetCallback lpProvider, IntPtr handle, IntPtr lpIDataObject );

    [ PreserveSig]
    int QueryPagesFor( IntPtr lpDataObject );
  }

  [ComImport, Guid( "43136EB8-D36C-11CF-ADBC-00AA00A80033" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IImageList
  {
    void ImageListSetIcon( IntPtr pIcon, Int32 nLoc );
    void ImageListSetStrip( Int32 pBMapSm, Int32 pBMapLg, Int32 nStartLoc, Int32 cMask );
  }


  [ ComImport, Guid( "0000010c-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IPersist
  {
    void GetClassID( out Guid pClassID );
  }

  [ ComImport, Guid( "85DE64DD-EF21-11cf-A285-00C04FD8DBE6" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface IPropertySheetCallback
  {
    void AddPage( IntPtr hPage );

    void RemovePage( IntPtr hPage );
  }

  [ ComImport, Guid( "1245208C-A151-11D0-A7D7-00C04FD909DD" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface ISnapinAbout
  {
    /// <summary>
    /// Each result is a raw pointer with no string or handle marshalling, so the implementer must
    /// produce unmanaged memory or handles itself.
    /// </summary>
    void GetSnapinDescription( out IntPtr lpDescription );
    void GetProvider( out IntPtr pName );
    void GetSnapinVersion( out IntPtr lpVersion );
    void GetSnapinImage( out IntPtr hAppIcon );
    void GetStaticFolderImage( out IntPtr hSmallImage,
       out IntPtr hSmallImageOpen, out IntPtr hLargeImage, out uint cMask );
  }

  [ ComImport, Guid( "4861A010-20F9-11d2-A510-00C04FB6DD2C" ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
  public interface ISnapinHelp2
  {
    [ PreserveSig]
    int GetHelpTopic( out IntPtr lpCompiledHelpFile );

    [ PreserveSig]
    int GetLinkedTopics( out IntPtr lpCompiledHelpFiles );
  }
  #endregion MMC Interfaces

  #region MMC Interface Extentions
  /// <summary>
  /// This interface carries no COM attributes. It offers four untyped slots, so readers must cast
  /// each value to whatever type the writer stored.
  /// </summary>
  public interface IUserDataExchange
  {
    object DataField1 { get; set; }
    object DataField2 { get; set; }
    object DataField3 { get; set; }
    object DataField4 { get; set; }
  }
  #endregion MMC Interface Extentions
}
