/*
 * Declares the Win32 functions this library calls, grouped by DLL. Win32API covers edit control
 * styles and window-long access, logon and token handling with the Impersonator enums, and handle
 * closing. AdvApi32 covers account name and SID lookup and token membership, with the error codes
 * AccountHelper checks after the sizing calls. NetApi32 reads workstation information: GetDomain
 * asks NetWkstaGetInfo for level 100 data and returns the machine's domain or workgroup name.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada.Utils.NativeAPI
{
	public abstract class Win32API
	{
		public enum EditStyles : int
		{
			ES_LEFT         = 0x0000,
			ES_CENTER       = 0x0001,
			ES_RIGHT        = 0x0002,
			ES_MULTILINE    = 0x0004,
			ES_UPPERCASE    = 0x0008,
			ES_LOWERCASE    = 0x0010,
			ES_PASSWORD     = 0x0020,
			ES_AUTOVSCROLL  = 0x0040,
			ES_AUTOHSCROLL  = 0x0080,
			ES_NOHIDESEL    = 0x0100,
			ES_OEMCONVERT   = 0x0400,
			ES_READONLY     = 0x0800,
			ES_WANTRETURN   = 0x1000,
			/// <summary>
			/// ES_NUMBER limits an edit control to digit input.
			/// </summary>
			ES_NUMBER		= 0x2000
		} ;
		/// <summary>
		/// The window-long indexes and edit styles under the names the controls use; ES_NUMBER
		/// is an int so that it combines with a style read by GetWindowLong.
		/// </summary>
		public enum WindowLongParam : int
		{
			/// <summary>
			/// GWL_STYLE is the index -16, which selects the window style in GetWindowLong and
			/// SetWindowLong.
			/// </summary>
			GWL_STYLE		= (int)GWL_index.GWL_STYLE
		}
		public sealed class WindowStyleParam
		{
			public const int ES_NUMBER = (int)EditStyles.ES_NUMBER;
		}
		public enum GWL_index : int
		{
			GWL_WNDPROC		= (-4),
			GWL_HINSTANCE	= (-6),
			GWL_HWNDPARENT	= (-8),
			GWL_STYLE		= (-16),
			GWL_EXSTYLE		= (-20),
			GWL_USERDATA	= (-21),
			GWL_ID			= (-12)
		}

		/// <summary>
		/// To make an edit control accept digits only, read the style with GWL_STYLE, OR in
		/// ES_NUMBER, and write it back. For example, 0x0080 | 0x2000 gives 0x2080.
		/// SetLastError=true lets Marshal.GetLastWin32Error report why a call returned 0.
		/// </summary>
		[DllImport("user32.dll" , SetLastError=true , CharSet=CharSet.Auto , 
             CallingConvention=CallingConvention.StdCall)]
		public static extern int SetWindowLong(
			IntPtr hWnd, 
			int index, 
			int val);
		
		[DllImport("user32.dll" , SetLastError=true , CharSet=CharSet.Auto , 
             CallingConvention=CallingConvention.StdCall)]
		public static extern int GetWindowLong(
			IntPtr hWnd, 
			int index);

		[DllImport("kernel32.dll" , CharSet=CharSet.Auto , 
             CallingConvention=CallingConvention.StdCall)]
		public static extern void SetLastError (uint errCode);


		[DllImport("advapi32.dll", SetLastError=true)]
		public static extern bool LogonUser(
		string lpszUsername,
		string lpszDomain,
		string lpszPassword,
		Impersonator.LogonType dwLogonType ,
		Impersonator.LogonProvider dwLogonProvider ,
		ref IntPtr phToken );

		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		public static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// On success, the duplicated token handle is returned through the ref argument;
		/// CloseHandle releases it, like the handle from LogonUser.
		/// </summary>
		[DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool DuplicateToken(IntPtr ExistingTokenHandle , Impersonator.ImpersonationLevel level , ref IntPtr DuplicateTokenHandle );
	}

	abstract public class AdvApi32
	{
		/// <summary>
		/// 122 is the error expected from a sizing call made with buffers that are too small; 259
		/// means no more items.
		/// </summary>
		public const int ERROR_INSUFFICIENT_BUFFER = 122 ;
		public const int ERROR_NO_MORE_ITEMS = 259 ;

		/// <summary>
		/// Called with a null string for lpSystemName, which selects this overload, since null
		/// cannot convert to IntPtr. A null system name means the lookup runs on the local machine.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true)]
		public static extern bool LookupAccountName(
			   string lpSystemName,
			   string lpAccountName,
			   IntPtr pSID,
			   ref int cbSid,
			   IntPtr ReferencedDomainName,
			   ref int cchReferencedDomainName,
			   ref int peUse
			   );

		/// <summary>
		/// cbName and cbDomainName go in as buffer sizes in characters and come back as the lengths
		/// needed when the buffers are too small.
		/// </summary>
		[DllImport("advapi32", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool LookupAccountSid( 
			   string lpSystemName, 
			   IntPtr pSid,
			   [Out] System.Text.StringBuilder Account, 
			   ref int cbName, 
			   [Out] System.Text.StringBuilder DomainName, 
			   ref int cbDomainName, 
			   ref int peUse);

		[DllImport("advapi32.dll", SetLastError=true)]
		public static extern bool LookupAccountName(
			IntPtr lpSystemName,
			string lpAccountName,
			IntPtr pSID,
			ref int cbSid,
			IntPtr ReferencedDomainName,
			ref int cchReferencedDomainName,
			ref int peUse
			);

		/// <summary>
		/// Sets res to true when the SID is present in the token.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true)]
		public static extern bool CheckTokenMembership(IntPtr TokenHandle, IntPtr pSID, ref bool res);
	}

	public class NetApi32
	{
		[DllImport("netapi32.dll", ExactSpelling=true)]
		public static extern int NetApiBufferFree(IntPtr bufptr);

		[DllImport("netapi32.dll", CharSet=CharSet.Unicode, ExactSpelling=true)]
		public static extern int NetWkstaGetInfo(string servername, int level, out IntPtr bufptr);

		/// <summary>
		/// Matches the level-100 layout returned by NetWkstaGetInfo: platform id, computer name,
		/// LAN group (domain or workgroup), and major and minor OS version.
		/// </summary>
		public struct WKSTA_INFO_100
		{
			public int id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string computername;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string langroup;
			public int ver_major;
			public int ver_minor;
		}  
		public static string GetDomain()
		{
			string retVal = String.Empty;

			IntPtr bufptr;

			// Get info about the current machine
			NetWkstaGetInfo(null, 100, out bufptr);

			// Marshall the buffer into a WKSTA_INFO_100 structure
			WKSTA_INFO_100 machineInfo = 
				(WKSTA_INFO_100)Marshal.PtrToStructure(bufptr, typeof(WKSTA_INFO_100));

			// Free the buffer
			NetApiBufferFree(bufptr);

			// PtrToStructure has already copied the strings into managed strings, so reading
			// langroup after NetApiBufferFree uses no freed memory.
			retVal = machineInfo.langroup;
			bufptr = IntPtr.Zero;
			return retVal;
		}
	}
}
