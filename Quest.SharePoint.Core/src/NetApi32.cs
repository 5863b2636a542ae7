/*
 * Declares the netapi32 calls and the record layout used to read workstation information:
 * NetWkstaGetInfo returns a system-allocated buffer, which the caller maps onto WKSTA_INFO_100 and
 * then releases with NetApiBufferFree.
 */
using System;
using System.Runtime.InteropServices; 

namespace Quest.SharePoint.Core 
{ 
	class NetApi32 
	{ 
		/// <summary>
		/// A sequential Unicode layout matches the native level-100 record, with each string field
		/// marshaled from a wide-string pointer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 
		public struct WKSTA_INFO_100 
		{ 
			public int id;            // platform_id 
			[MarshalAs(UnmanagedType.LPWStr)] public string computername;   // computer name 
			[MarshalAs(UnmanagedType.LPWStr)] public string langroup;  // lan group 
			public int ver_major;     // major version 
			public int ver_minor;     // minor version 
		}; 

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, 
			 SetLastError = false)] 
		public static extern int NetWkstaGetInfo( 
			string servername, 
			int level, 
			out IntPtr bufptr); 

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, 
			 SetLastError = false)] 
		public static extern int NetApiBufferFree(IntPtr bufptr); 
	} 
}
