/*
 * Logs on with the given credentials to get a token, duplicates it at impersonation level, and
 * impersonates the duplicate on the calling thread. The context is kept so that Dispose can undo
 * it.
 */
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
			/// <summary>
			/// With new-credentials logon the local identity stays, and the given credentials are
			/// used for outbound network connections.
			/// </summary>
			NewCredentials = 9
		}

		public enum LogonProvider : int
		{
			WinNT50 = 3
		}

		public enum ImpersonationLevel : int
		{
			SecurityImpersonation = 2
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
				// WindowsIdentity keeps its own copy of the token, so both handles are closed here
				// whether impersonation succeeded or threw.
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
			// When no impersonation took place, Undo is skipped; nulling the context makes a
			// second Dispose do nothing.
			if (m_Context != null)
			{
				m_Context.Undo();
				m_Context = null;
			}
		}
	}
}
