/*
 * Resolves Windows account names to SIDs through advapi32 and answers questions about them:
 * whether a token belongs to a role, the canonical "DOMAIN\name" form, and whether the account
 * exists. Every public method goes through Sid. Sid returns an unmanaged SID block that the caller
 * must free with FreeHGlobal, and each public method does so in a finally block. Failures never
 * throw out of these methods; they turn into false or an empty string.
 */
using System;
using System.Text;
using System.IO;
using Quest.PinaColada.Utils.NativeAPI;

namespace Quest.PinaColada.Utils
{
	public abstract class AccountHelper
	{
		/// <summary>
		/// Returns true only when the role name resolves to an accepted SID type and the token
		/// holds that SID. Any lookup or API failure gives false.
		/// </summary>
		public static bool CheckMembership(string role, IntPtr token)
		{
			bool memberOf = false;
			IntPtr sid = IntPtr.Zero;

			try
			{
				sid = Sid(role);

				if (sid == IntPtr.Zero)
				{
					throw new Exception();
				}

				AdvApi32.CheckTokenMembership(token, sid, ref memberOf);
			}
			catch 
			{
				memberOf = false;
			}
			finally
			{
				if (sid != IntPtr.Zero)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(sid);
				}
			}

			return memberOf;
		}

		public static string GetAccount(string account)
		{
			string retVal;
			IntPtr sid = IntPtr.Zero;

			try
			{
				sid = Sid(account);
			}
			catch 
			{
				retVal = String.Empty;
			}
			finally
			{
				if (sid != IntPtr.Zero)
				{
					retVal = GetAccountFromSid(sid);
					System.Runtime.InteropServices.Marshal.FreeHGlobal(sid);
				}
				else
				{
					retVal = String.Empty;
				}
			}

			return retVal;
		}

		/// <summary>
		/// True only when Sid resolves the name to one of the account types it accepts.
		/// </summary>
		public static bool IsExist(string account)
		{
			bool retVal;
			IntPtr sid = IntPtr.Zero;

			try
			{
				sid = Sid(account);
			}
			catch 
			{
				retVal = false;
			}
			finally
			{
				if (sid != IntPtr.Zero)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(sid);
					retVal = true;
				}
				else
				{
					retVal = false;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Makes two passes with LookupAccountSid. The first call, with null buffers, only reports
		/// the name and domain lengths in cchName and cchReferencedDomainName. The second call
		/// fills buffers of those sizes. A failed second lookup gives an empty string.
		/// </summary>
		private static string GetAccountFromSid(IntPtr SID)
		{
			int cchName = 0;
			int cchReferencedDomainName = 0;
			int peUse = 0;
			StringBuilder sb = new StringBuilder();
			StringBuilder accountName = null;
			StringBuilder domain = null;

			bool res = AdvApi32.LookupAccountSid(null, SID, accountName, ref cchName, domain, ref cchReferencedDomainName, ref peUse);

			if (res && System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 
				AdvApi32.ERROR_NO_MORE_ITEMS)
			{
				return String.Empty;
			}

			accountName = new StringBuilder(cchName);
			domain = new StringBuilder(cchReferencedDomainName);
			res = AdvApi32.LookupAccountSid(null, SID, accountName, ref cchName, domain, ref cchReferencedDomainName, ref peUse);

			if (res)
			{
				int index = accountName.ToString().IndexOf("@");
				if (index != -1)
				{
					sb.Append(accountName);
				}
				else
				{
					sb.Append(domain);
					sb.Append("\\");
					sb.Append(accountName);
				}

			}
			else
			{
				sb.Append(String.Empty);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns an AllocHGlobal SID block that the caller owns, or IntPtr.Zero on failure. The
		/// first LookupAccountName call only sizes the buffers and is expected to fail with
		/// ERROR_INSUFFICIENT_BUFFER. The domain buffer is always freed here, and the SID block is
		/// freed whenever it is rejected.
		/// </summary>
		private static IntPtr Sid(string account)
		{
			IntPtr pDomainName = IntPtr.Zero;
			int nDomainSize = 0;
			IntPtr pSID = IntPtr.Zero;
			int cbSID = 0;
			int snu = 0;
			IntPtr retVal = IntPtr.Zero;
			bool res;

			String sep = Path.DirectorySeparatorChar.ToString();
			
			try
			{
				// "Everyone" gets the directory separator prepended, which is "\Everyone" on
				// Windows, so the lookup goes through the empty-domain form.
				if (account.ToUpper() == "EVERYONE")
				{
					account = sep + account;
				}

				res = AdvApi32.LookupAccountName(null, account, pSID, ref cbSID, pDomainName, ref nDomainSize, ref snu);

				if (!res)
				{
					if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() != 
						AdvApi32.ERROR_INSUFFICIENT_BUFFER)
					{
						throw new Exception();
					}
				}

				pSID = System.Runtime.InteropServices.Marshal.AllocHGlobal(cbSID);
				if (pSID == IntPtr.Zero)
				{
					throw new Exception();
				}

				pDomainName = System.Runtime.InteropServices.Marshal.AllocHGlobal(nDomainSize);
				if (pDomainName == IntPtr.Zero)
				{
					throw new Exception();
				}

				res = AdvApi32.LookupAccountName(null, account, pSID, ref cbSID, pDomainName, ref nDomainSize, ref snu);

				bool found = false;
				if (GetAccountFromSid(pSID) != String.Empty)
				{
					// The SID_NAME_USE values accepted are user (1), group (2), alias (4) and
					// well-known group (5). Any other type, such as a domain (3), counts as not
					// found.
					if (snu == 1 || 
						snu == 2 ||
						snu == 5 ||
						snu == 4)
					{
						retVal = pSID;
						found = true;
					}
				}
				if (!found)
				{
					if (pSID != IntPtr.Zero)
					{
						System.Runtime.InteropServices.Marshal.FreeHGlobal(pSID);
					}
					retVal = IntPtr.Zero;
				}
			}
			catch
			{
				retVal = IntPtr.Zero;
			}
			finally
			{
				if (pDomainName != IntPtr.Zero)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pDomainName);
				}
			}

			return retVal;
		}
	}
}
