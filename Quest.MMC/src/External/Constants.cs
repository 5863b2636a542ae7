using System;

namespace Quest.MMC.External
{
    /// <summary>
    /// Holds the console's result codes, cookie values, item field masks, menu, column, toolbar and
    /// graphics flag values as plain numbers so they can be passed straight to native calls.
    /// </summary>
    public class Constants
    {
        //result codes
        public const int S_OK = (0);
        public const int S_FALSE = (1);
        /// <summary>
        /// Failure codes have the top bit set, so unchecked casts are needed to fit the unsigned
        /// hex values into a signed int without a compile-time overflow error.
        /// </summary>
        public const int E_NOTIMPL = (unchecked((int) 0x80004001));
        public const int DV_E_FORMATETC = unchecked((int) 0x80040064);
        /// <summary>
        /// The long suffix makes the literal a 64-bit value first, and the unchecked cast then
        /// keeps only the low 32 bits, giving the same negative failure code.
        /// </summary>
        public const int E_OUTOFMEMORY = unchecked(((int) 0x8007000EL));

        //MMC cookie constants
        public const int DOBJ_NULL = 0;
        /// <summary>
        /// Special data-object values are small negative numbers so they can never clash with a
        /// real object pointer.
        /// </summary>
        public const int DOBJ_CUSTOMOCX = -1;
        public const int DOBJ_CUSTOMWEB = -2;
        public const int DOBJ_NOCONSOLE = -3;
        /// <summary>
        /// Values from SPECIAL_DOBJ_MIN to SPECIAL_DOBJ_MAX inclusive are special, so the null
        /// value 0 falls inside the range.
        /// </summary>
        public const int SPECIAL_DOBJ_MIN = -10;
        public const int SPECIAL_DOBJ_MAX = 0;
        /// <summary>
        /// Special cookies stop at -1, so a cookie of 0 is an ordinary cookie and not a special
        /// one.
        /// </summary>
        public const int SPECIAL_COOKIE_MIN = -10;
        public const int SPECIAL_COOKIE_MAX = -1;

        /// <summary>
        /// This shares the value -2 with DOBJ_CUSTOMWEB, so which constant applies depends on
        /// whether a cookie or a data object is being tested.
        /// </summary>
        public const int MMC_MULTI_SELECT_COOKIE = -2;
        public const int MMC_WINDOW_COOKIE = -3;


        //fields used by RESULTDATAITEM structure and structures that embed it.
        public const uint RDI_STR = 0x0002;
        public const uint RDI_IMAGE = 0x0004;
        public const uint RDI_STATE = 0x0008;
        public const uint RDI_PARAM = 0x0010;
        public const uint RDI_INDEX = 0x0020;
        public const uint RDI_INDENT = 0x0040;

        //LVIS flags
        public const uint LVIS_FOCUSED = 0x0001;
        public const uint LVIS_SELECTED = 0x0002;
        public const uint LVIS_CUT = 0x0004;
        public const uint LVIS_DROPHILITED = 0x0008;
        public const uint LVIS_GLOW = 0x0010;
        public const uint LVIS_ACTIVATING = 0x0020;
        /// <summary>
        /// Masks select a multi-bit field rather than a single flag, so test them with AND and
        /// compare the result, not just against zero.
        /// </summary>
        public const uint LVIS_OVERLAYMASK = 0x0F00;
        public const uint LVIS_STATEIMAGEMASK = 0xF000;

        //fields used by SCOPEDATAITEM structure and structures that embed it.
        public const uint SDI_STR = 0x0002;
        public const uint SDI_IMAGE = 0x0004;
        public const uint SDI_OPENIMAGE = 0x0008;
        public const uint SDI_STATE = 0x0010;
        public const uint SDI_PARAM = 0x0020;
        public const uint SDI_CHILDREN = 0x0040;

        //fields used by HSCOPEITEM
        public const uint SDI_PARENT = 0;
        public const uint SDI_PREVIOUS = 0x10000000;
        public const uint SDI_NEXT = 0x20000000;
        public const uint SDI_FIRST = 0x08000000;

        // used by IResultData::InsertItem and IResultData::SetItem.
        public const int MMCLV_AUTO = -1;
        public const int MMCLV_NOPARAM = -2;
        public const int MMCLV_NOICON = -1;

        // CConsoleView::SetViewStyle accepted values
        public const int MMCLV_VIEWSTYLE_ICON = 0x0000;
        public const int MMCLV_VIEWSTYLE_SMALLICON = 0x0002;
        public const int MMCLV_VIEWSTYLE_LIST = 0x0003;
        /// <summary>
        /// The view style values are not in name order: report is 1 and small icon is 2.
        /// </summary>
        public const int MMCLV_VIEWSTYLE_REPORT = 0x0001;
        public const int MMCLV_VIEWSTYLE_FILTERED = 0x0004;

        // Legal values for RESULTDATAITEM::nState
        public const int MMCLV_NOPTR = 0;

        //Legal values for UpdateItems
        public const int MMCLV_UPDATE_NOINVALIDATEALL = 0x0001;
        public const int MMCLV_UPDATE_NOSCROLL = 0x0002;

        // menu item state flags
        public const int MF_ENABLED = 0x00000000;
        public const int MF_GRAYED = 0x00000001;
        public const int MF_DISABLED = 0x00000002;
        public const int MF_UNCHECKED = 0x00000000;
        public const int MF_CHECKED = 0x00000008;
        public const int MF_USECHECKBITMAPS = 0x00000200;

        // menu item type flags
        public const int MF_STRING = 0x00000000;
        public const int MF_BITMAP = 0x00000004;
        public const int MF_OWNERDRAW = 0x00000100;

        // popup and separator flags
        public const int MF_POPUP = 0x00000010;
        public const int MF_SEPARATOR = 0x00000800;

        public const int MMC_VIEW_OPTIONS_NONE = (0);
        public const int MMC_VIEW_OPTIONS_NOLISTVIEWS = (0x000000001);   //scope pane only; no list view visible
        public const int MMC_VIEW_OPTIONS_MULTISELECT = (0x000000002);   //multi-select list view
        public const int MMC_VIEW_OPTIONS_OWNERDATALIST = (0x000000004);   //owner data list view
        public const int MMC_VIEW_OPTIONS_FILTERED = (0x000000008);   //filtered list view
        public const int MMC_VIEW_OPTIONS_CREATENEW = (0x000000010);   //always create new view
        public const int MMC_VIEW_OPTIONS_USEFONTLINKING = (0x000000020);   //Consoles font linking support to control system mlang usage to choose fonts.  Used internally by mmc.  Do not use with SCOPEDATAITEM.
        public const int MMC_VIEW_OPTIONS_EXCLUDE_SCOPE_ITEMS_FROM_LIST = (0x000000040);  //Do not add SCOPEITEM entries to list view.
        public const int MMC_VIEW_OPTIONS_LEXICAL_SORT = (0x000000080);   //Sort scopepane items lexically

        // passed to InsertColumn or SetColWidth
        // to hide a normally shown column
        public const int HIDE_COLUMN = -4;

        // column alignment
        public const int LVCFMT_LEFT = 0x00000000;
        public const int LVCFMT_RIGHT = 0x00000001;
        public const int LVCFMT_CENTER = 0x00000002;
        public const int LVCFMT_JUSTIFYMASK = 0x00000003;

        // TOOLBAR AND TOOLBUTTONS STUFF
        //Toolbar button state flags
        public const int TBSTATE_CHECKED = 0x01;
        public const int TBSTATE_PRESSED = 0x02;
        public const int TBSTATE_ENABLED = 0x04;
        public const int TBSTATE_HIDDEN = 0x08;
        public const int TBSTATE_INDETERMINATE = 0x10;
        public const int TBSTATE_WRAP = 0x20;
        public const int TBSTATE_ELLIPSES = 0x40;
        public const int TBSTATE_MARKED = 0x0080;

        // Toolbar buton style flags
        public const int TBSTYLE_BUTTON = 0x0000;
        public const int TBSTYLE_SEP = 0x0001;
        public const int TBSTYLE_CHECK = 0x0002;
        public const int TBSTYLE_GROUP = 0x0004;
        /// <summary>
        /// TBSTYLE_CHECKGROUP is just the group and check bits combined, 0x4 | 0x2 = 0x6.
        /// </summary>
        public const int TBSTYLE_CHECKGROUP = (TBSTYLE_GROUP | TBSTYLE_CHECK);
        public const int TBSTYLE_DROPDOWN = 0x0008;
        public const int TBSTYLE_AUTOSIZE = 0x0010; //automatically calculate the cx of the button
        public const int TBSTYLE_NOPREFIX = 0x0020; //if this button should not have accel prefix

        public const int TBSTYLE_TOOLTIPS = 0x0100;
        public const int TBSTYLE_WRAPABLE = 0x0200;
        public const int TBSTYLE_ALTDRAG = 0x0400;
        public const int TBSTYLE_FLAT = 0x0800;
        public const int TBSTYLE_LIST = 0x1000;
        public const int TBSTYLE_CUSTOMERASE = 0x2000;
        public const int TBSTYLE_REGISTERDROP = 0x4000;
        public const int TBSTYLE_TRANSPARENT = 0x8000;

        public const int TBSTYLE_EX_DRAWDDARROWS = 0x00000001;

        /// <summary>
        /// The BTNS names are aliases with the same values as the matching TBSTYLE flags.
        /// </summary>
        public const int BTNS_BUTTON = (TBSTYLE_BUTTON); 
        public const int BTNS_SEP = (TBSTYLE_SEP);
        public const int BTNS_CHECK = (TBSTYLE_CHECK);
        public const int BTNS_GROUP = (TBSTYLE_GROUP);
        public const int BTNS_CHECKGROUP = (TBSTYLE_CHECKGROUP);
        public const int BTNS_DROPDOWN = (TBSTYLE_DROPDOWN);
        public const int BTNS_AUTOSIZE = (TBSTYLE_AUTOSIZE);
        public const int BTNS_NOPREFIX = (TBSTYLE_NOPREFIX );

        // new for shell4.71
        public const int BTNS_SHOWTEXT = 0x00000040;
        public const int BTNS_WHOLEDROPDOWN = 0x00000080;

        #region GDI Constants

        public const int DIB_RGB_COLORS = 0;  // color table in RGBs 
        public const int DIB_PAL_COLORS = 1;  // color table in palette indices

        // device parameters for GetDeviceCaps()
        public const int DRIVERVERSION = 0;  // Device driver version 
        public const int TECHNOLOGY = 2;  // Device classification 
        public const int HORZSIZE = 4;  // Horizontal size in millimeters 
        public const int VERTSIZE = 6;  // Vertical size in millimeters 
        public const int HORZRES = 8;  // Horizontal width in pixels 
        public const int VERTRES = 10;  // Vertical width in pixels 
        public const int BITSPIXEL = 12;  // Number of bits per pixel 
        public const int PLANES = 14;  // Number of planes 
        public const int NUMBRUSHES = 16;  // Number of brushes the device has 
        public const int NUMPENS = 18;  // Number of pens the device has 
        public const int NUMMARKERS = 20;  // Number of markers the device has 
        public const int NUMFONTS = 22;  // Number of fonts the device has 
        public const int NUMCOLORS = 24;  // Number of colors the device supports 
        public const int PDEVICESIZE = 26;  // Size required for device descriptor 
        public const int CURVECAPS = 28;  // Curve capabilities 
        public const int LINECAPS = 30;  // Line capabilities 
        public const int POLYGONALCAPS = 32;  // Polygonal capabilities 
        public const int TEXTCAPS = 34;  // Text capabilities 
        public const int CLIPCAPS = 36;  // Clipping capabilities 
        public const int RASTERCAPS = 38;  // Bitblt capabilities 
        public const int ASPECTX = 40;  // Length of the X leg 
        public const int ASPECTY = 42;  // Length of the Y leg
        public const int ASPECTXY = 44;  // Length of the hypotenuse

        #endregion 

        //callbacks
        public static IntPtr MMC_CALLBACK = (IntPtr) ( - 1);
        
    }
}
