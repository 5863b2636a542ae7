using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Quest.PinaColada.Utils.NativeAPI;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Runs the calling thread under other credentials until Dispose. NetworkImpersonate logs on
	/// for network access only, as a net use with those credentials would.
	/// </summary>
	public class Impersonator : IDisposable
	{
		public enum LogonType : int
		{
			Interactive = 2,
			Network = 3,
			Batch = 4,
			Service = 5,
			NetworkCleartext = 8,
			NewCredentials = 9
		}

		public enum LogonProvider : int
		{
			Default = 0,
			WinNT35 = 1,
			WinNT40 = 2,
			WinNT50 = 3
		}

		public enum ImpersonationLevel : int
		{
			SecurityAnonymous = 0,
			SecurityIdentification = 1,
			SecurityImpersonation = 2,
			SecurityDelegation = 3
		}

		private WindowsImpersonationContext m_Context = null;

		public void NetworkImpersonate(string domain, string user, string password)
		{
			Impersonate(domain, user, password, LogonType.NewCredentials, LogonProvider.WinNT50);
		}

		private void Impersonate(string domain, string user, string password, LogonType logonType, LogonProvider provider)
		{
			IntPtr token = IntPtr.Zero;
			IntPtr duplicate = IntPtr.Zero;
			try
			{
				if (!Win32API.LogonUser(user, domain, password, logonType, provider, ref token))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				if (!Win32API.DuplicateToken(token, ImpersonationLevel.SecurityImpersonation, ref duplicate))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				m_Context = new WindowsIdentity(duplicate).Impersonate();
			}
			finally
			{
				if (token != IntPtr.Zero)
				{
					Win32API.CloseHandle(token);
				}
				if (duplicate != IntPtr.Zero)
				{
					Win32API.CloseHandle(duplicate);
				}
			}
		}

		public void Dispose()
		{
			if (m_Context != null)
			{
				m_Context.Undo();
				m_Context = null;
			}
		}
	}
}
