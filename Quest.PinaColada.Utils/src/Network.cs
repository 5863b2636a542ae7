using System; 
using System.ComponentModel;
using System.Security;
using System.Runtime.InteropServices;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Summary description for Network.
	/// </summary>
	public class Network
	{

		#region declaration
		private const uint CONNECT_INTERACTIVE = 0x00000008;
		private const uint CONNECT_PROMPT = 0x00000010;
		private const uint USE_WILDCARD = 0xFFFFFFFF;

		[DllImport("Mpr.dll", SetLastError=true, 
			CharSet=CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int WNetAddConnection2
			(IntPtr /*NETRESOURCE*/ lpNetResource, string lpPassword, 
			string lpUsername, uint dwFlags);

		[DllImport("Mpr.dll", SetLastError=true, 
			CharSet=CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int WNetAddConnection3
			(IntPtr hwndOwner, IntPtr /*NETRESOURCE*/ lpNetResource, string lpPassword,
			string lpUserName, uint dwFlags);

		[DllImport("Mpr.dll", SetLastError=true, 
			CharSet=CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int WNetCancelConnection2
			(string lpName, uint dwFlags, bool fForce);

		[DllImport("netapi32", SetLastError=true, CharSet=CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int NetUseAdd(string UncServerName, int Level, IntPtr Buf, ref int ParmError);

		[DllImport("netapi32", SetLastError=true, CharSet=CharSet.Auto)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int NetUseDel(string UncServerName, string UseName, int ForceCond);

		[DllImport("netapi32.dll", ExactSpelling = true)]
		static extern int NetApiBufferFree(IntPtr bufptr);

		[DllImport("netapi32.dll", CharSet = CharSet.Auto)]
		static extern int DsGetDcName(
			string ComputerName,
			string DomainName,
			[In] GuidAsClass DomainGuid,
			string SiteName,
			int Flags,
			out IntPtr pDCI);


		#endregion

		private static AUTILSLib.aeLogClass st_log = null;
		private static ILogger st_logger = null;

		public Network()
		{
		}

		/// <summary>
		/// Resolves a domain controller name for the given computer and domain. When UserName is
		/// non-null, an IPC$ connection is opened first with those credentials and cancelled again
		/// before returning, so the lookup runs under them.
		/// </summary>
		public static string DsGetDcName(string ComputerName, string DomainName, string UserName, string Password)
		{
			string resource = string.Format(@"\\{0}\IPC$", ComputerName);
			if (UserName != null)
			{
				//connect to IPC$
				WNetLogin(resource, UserName, Password); 
			}

			//get DC
			DOMAIN_CONTROLLER_INFO info;
			IntPtr ptr = IntPtr.Zero;
			// The return code is not checked; if the call fails and ptr stays zero, PtrToStructure
			// below throws instead of reporting the Win32 error.
			DsGetDcName(ComputerName, DomainName, null, null, 0, out ptr);
			// The structure is copied into managed memory before the buffer is freed, so info
			// stays valid after NetApiBufferFree.
			info = (DOMAIN_CONTROLLER_INFO) Marshal.PtrToStructure(ptr, typeof(DOMAIN_CONTROLLER_INFO));
			NetApiBufferFree(ptr);
			ptr = IntPtr.Zero;
			// DomainControllerName comes back with a leading double backslash, which is stripped
			// here; for example "\\DC01" becomes "DC01".
			string res = info.DomainControllerName.Remove(0, 2);

			// If anything above throws, this disconnect is skipped and the IPC$ connection stays
			// open.
			if (UserName != null)
			{
				//disconnect from IPC$
				WNetLogoff(resource, true);
			}

			return res;
		}

		/// <summary>
		/// Connects to a UNC resource that requires authentication.
		/// If a connection could not be made an exception is thrown.
		/// </summary>
		/// <param name="resource"></param>
		/// <param name="user"></param>
		/// <param name="password"></param>
		/// <param name="domain"></param>
		public static void NetLogin(string resource, string user, string password, string domain)
		{
			// Level 2 tells NetUseAdd to read the buffer as a NET_USE_INFO_2 structure.
			int ParmError = 0;
			int level = 2;

			NET_USE_INFO_2 useInfo;
			useInfo = new NET_USE_INFO_2();
			IntPtr infoPtr = IntPtr.Zero;
			// Set to zero before the try so the FreeHGlobal in finally is harmless if AllocHGlobal
			// throws.
			useInfo.ui2_password = IntPtr.Zero;
			try
			{
				infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(useInfo));
				useInfo.ui2_local = null;			// Don't use a local path
				// for this connection
				useInfo.ui2_asg_type = USE_WILDCARD;	
				useInfo.ui2_remote = resource;
				// The password goes into unmanaged memory that this method owns, so finally must
				// free it on both success and failure.
				useInfo.ui2_password = Marshal.StringToHGlobalAuto(password); 
				useInfo.ui2_username = user;
				useInfo.ui2_domainname = domain;
				Marshal.StructureToPtr(useInfo, infoPtr, false);

				// A null server name adds the connection on the local computer.
				int result = NetUseAdd(null, level,
					infoPtr, ref ParmError);

				if (result != 0)			// Check for errors
				{
					// Only the message text of the Win32 error is kept; the error code is not
					// carried in the thrown exception.
					throw new System.Exception(new Win32Exception(Marshal.GetLastWin32Error()).Message);
				}
			}
			finally
			{
				// Clean up the unmanaged strings and pointers
				Marshal.FreeHGlobal(useInfo.ui2_password);
				Marshal.FreeHGlobal(infoPtr);
			}
		}

		public static void NetLogoff(string resource)
		{
			// A ForceCond of 2 is passed to NetUseDel; its return code is discarded, so a failed
			// delete goes unnoticed.
			NetUseDel(null, resource, 2);
		}

		/// <summary>
		/// Connects to a UNC resource that requires authentication.
		/// The network password is stored for future use if connection succeeds with windows credentials.
		/// If a connection could not be made an exception is thrown.
		/// The default provider is tried first, then attempts are
		/// made through the other providers for the computer if a
		/// connection is not made with the default provider.
		/// The order that the other network providers are tried
		/// depends on the order set in the Provider Order key in the
		/// registry of the current user.
		/// </summary>
		/// <param name="hwndOwner"></param>
		/// <param name="resource"></param>
		/// <param name="username"></param>
		/// <param name="password"></param>
		public static void WNetLogin(IntPtr hwndOwner, string resource, string username, string password)
		{
			int result;		//the result of the network connectio
			NETRESOURCE nr;
			nr = new NETRESOURCE();
			IntPtr nrPtr = IntPtr.Zero;

			try
			{
				nrPtr = Marshal.AllocHGlobal(Marshal.SizeOf(nr));
				nr.lpLocalName = null;	//we're not a local device
				nr.lpRemoteName = resource;
				nr.lpProvider = null;	//let the os decide what to connect to
				Marshal.StructureToPtr(nr, nrPtr, false);

				//make the connection
				result = WNetAddConnection3(hwndOwner, nrPtr, password, username, 0);

				//if the connection did not complete successfully
				//then throw an excption
				//with the last windows error message
				if (result != 0)
				{
					throw new System.Exception(new Win32Exception(Marshal.GetLastWin32Error()).Message);
				}
			}
			finally
			{
				//always cleanup unmanaged memory
				Marshal.FreeHGlobal(nrPtr);
			}
		}

		/// <summary>
		/// NetworkLogin
		/// </summary>
		/// <param name="resource">remote resource (UNC) you want to access </param>
		/// <param name="username"></param>
		/// <param name="password"></param>
		public static void WNetLogin(string resource, string username, string password)
		{
			int result;		//the result of the network connectio
			NETRESOURCE nr;
			nr = new NETRESOURCE();
			IntPtr nrPtr = IntPtr.Zero;

			try
			{
				nrPtr = Marshal.AllocHGlobal(Marshal.SizeOf(nr));
				nr.lpLocalName = null;	//we're not a local device
				nr.lpRemoteName = resource;
				nr.lpProvider = null;	//let the os decide what to connect to
				Marshal.StructureToPtr(nr, nrPtr, false);

				//make the connection
				result = WNetAddConnection2(nrPtr, password, username, 0);

				//if the connection did not complete successfully
				//then throw an excption
				//with the last windows error message
				if (result != 0)
				{
					throw new System.Exception(new Win32Exception(Marshal.GetLastWin32Error()).Message);
				}
			}
			finally
			{
				//always cleanup unmanaged memory
				Marshal.FreeHGlobal(nrPtr);
			}
		}


		/// <summary>
		/// Disconnects from a UNC resource.
		/// </summary>
		/// <param name="resource">the unc resource</param>
		/// <param name="force">true to force the disconnection</param>
		/// <returns>returns an error code ... 0 = true</returns>
		public static int WNetLogoff(string resource, bool force)
		{
			int result;			//the result of disconnecting
			//make the disconnection
			result = WNetCancelConnection2(resource,0,force);
			return result;
		}

		/// <summary>
		/// Formats the five error fields into one message and logs it at Medium severity. The
		/// logger instance is fetched again on every call.
		/// </summary>
		private static void st_log_OnError(string System, string Source, int Severity, int Error, string Description)
		{
			st_logger = Logger.Instances("Quest.PinaColada.Utils");
			string format = "System:{0}, Source:{1}, Severity:{2}, Error:{3}\r\n{4}";
			object[] args = new object[5];
			args[0] = System;
			args[1] = Source;
			args[2] = Severity;
			args[3] = Error;
			args[4] = Description;
			st_logger.LogError(new Exception(string.Format(format, args)), SeverityEnum.Medium);
		}
	}

	/// <summary>
	/// A Guid passed by reference, so that null can stand for no Guid.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class GuidAsClass
	{
		public Guid Value;
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal struct NET_USE_INFO_2
	{
		public string ui2_local;
		public string ui2_remote;
		public IntPtr ui2_password;
		public uint ui2_status;
		public uint ui2_asg_type;
		public uint ui2_refcount;
		public uint ui2_usecount;
		public string ui2_username;
		public string ui2_domainname;
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal struct NETRESOURCE
	{
		public int dwScope;
		public int dwType;
		public int dwDisplayType;
		public int dwUsage;
		public string lpLocalName;
		public string lpRemoteName;
		public string lpComment;
		public string lpProvider;
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal struct DOMAIN_CONTROLLER_INFO
	{
		public string DomainControllerName;
		public string DomainControllerAddress;
		public uint DomainControllerAddressType;
		public Guid DomainGuid;
		public string DomainName;
		public string DnsForestName;
		public uint Flags;
		public string DcSiteName;
		public string ClientSiteName;
	}
}
