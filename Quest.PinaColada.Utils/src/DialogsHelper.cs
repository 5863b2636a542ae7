/*
 * Shows the native directory container browser, set up to pick an organizational unit. The
 * properties set the caption, title, dialog flags and the path format. BrowseForPrincipal copies
 * them into a DSBROWSEINFO structure, calls DsBrowseForContainer in Dsuiext.dll through the Native
 * class, and writes the chosen path back into its ref argument only when the dialog returns OK.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada.Utils
{
	public class DsBrowseForContainer
	{
		/// <summary>
		/// By default the chosen path comes back as an X.500 distinguished name, such as
		/// "OU=Sales,DC=corp,DC=example".
		/// </summary>
		private AdsFormatEnum m_AdsFormatEnum = AdsFormatEnum.ADS_FORMAT_X500_DN ;
		private DSBROWSEINFOFlags m_DsBrowseInfoFlags = 
			DSBROWSEINFOFlags.BIF_RETURN_ONLY_FS_DIRS	|
			DSBROWSEINFOFlags.BIF_NEW_DIALOG_STYLE		|
			DSBROWSEINFOFlags.BIF_RETURN_FSANCESTORS ;

		private string m_Caption ;
		private string m_Title ;

		public AdsFormatEnum	AdsFormatEnum
		{
			get 
			{
				return m_AdsFormatEnum ; 
			}
			set
			{
				m_AdsFormatEnum = value ;
			}
		}
		public DSBROWSEINFOFlags DsBrowseInfoFlags
		{
			get 
			{
				return m_DsBrowseInfoFlags ; 
			}
			set
			{
				m_DsBrowseInfoFlags = value ;
			}
		}

		public string Caption
		{
			get 
			{
				return m_Caption ; 
			}
			set
			{
				m_Caption = value ;
			}
		}
		public string Title
		{
			get 
			{
				return m_Title ; 
			}
			set
			{
				m_Title = value ;
			}
		}

		/// <summary>
		/// The dialog calls this for its events; returning 0 accepts the default handling for each
		/// one.
		/// </summary>
		private int BrowseCallback(IntPtr hwnd , uint uMsg , uint lParam , uint lpData)
		{
			return 0 ;
		}

		[STAThread]
		public bool BrowseForPrincipal(IntPtr hWnd , ref string ou )
		{
			bool bRetVal = false ;
			DSBROWSEINFO  info ; 
			info = new DSBROWSEINFO();
			info.hwndOwner = hWnd ;
			// The structure's marshalled size tells the native side which layout it has been
			// given.
			info.cbStruct = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(DSBROWSEINFO));
			info.pszCaption = Caption ;
			info.pszTitle = Title ;
			info.dwFlags = (uint)DsBrowseInfoFlags ;
			info.dwReturnFormat = (uint)AdsFormatEnum ;
			info.pfnCallback = new BFFCALLBACK ( BrowseCallback ) ;
			info.pszObjectClass = "organizationalUnit"; 
			// The native dialog writes the path into this preallocated buffer of 1024 characters,
			// so cchPath and the string length must stay equal.
			info.cchPath = 1024 ;
			info.pszPath = new String( new char[ (int)info.cchPath ] ) ;
			int lResult = Native.DsBrowseForContainer( ref info ) ;
			
			// IDOK (1) means a container was chosen; a cancel gives IDCANCEL (2), an error -1.
			if ( lResult == 1 ) 
			{
				// On any result other than OK, ou is left as the caller passed it and the method
				// returns false.
				ou = info.pszPath ;
				bRetVal = true ;
			}
			return bRetVal ;
		}
	}
}

namespace Quest.PinaColada.Utils
{
	internal sealed class Native
	{
		[System.Runtime.InteropServices.DllImport("Dsuiext.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		public static extern int DsBrowseForContainer([In, Out]
													  ref DSBROWSEINFO pInfo);
	}
}
