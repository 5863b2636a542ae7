using System;
using System.DirectoryServices ;
using System.Text;
using AEADMINLib ;

namespace Quest.PinaColada.Utils
{
	public class ADHelper
	{
        private ADHelper()
        {
        }

		/// <summary>
		/// Hands the SID text to the aeSid COM object, asks it to resolve the account, and joins
		/// its Domain and Account as "DOMAIN\account".
		/// </summary>
		public static string GetLoginNameBySID(string sid)
		{
			string loginName = null;
			AEADMINLib.aeSid aeSid = new AEADMINLib.aeSidClass() ;
			aeSid.Sid = sid;
			aeSid.SidToAccount() ;
			loginName = aeSid.Domain + "\\" + aeSid.Account ;
			return loginName ;
		}

		/// <summary>
		/// Returns the S-1-... string of the person whose legacyExchangeDN matches exactly, or null
		/// when the search finds nothing. A null userName binds with the current identity; an empty
		/// one is passed on as a credential.
		/// </summary>
		public static string GetSIDByLegacyExchangeDN(string legacyExchangeDN, string dcName, string userName, string password)
		{
			string adsPath = "LDAP://" + dcName + "/RootDSE" ;
			DirectoryEntry directoryEntryRoot = null ;

			if ( userName == null ) 
			{
				directoryEntryRoot = new DirectoryEntry(adsPath);
			} 
			else 
			{
				directoryEntryRoot = new DirectoryEntry(adsPath, userName, password) ;
			}

			string configationDN = null;
			configationDN = directoryEntryRoot.Properties["defaultNamingContext"].Value.ToString() ;

			if ( configationDN == null ) 
			{
				return null ;
			}

			directoryEntryRoot.Dispose();
			adsPath = "LDAP://" + dcName + "/" + configationDN ;
			DirectoryEntry directoryEntry = null ; 
			if ( userName == null ) 
			{
				directoryEntry = new DirectoryEntry( adsPath );
			} 
			else 
			{
				directoryEntry = new DirectoryEntry( adsPath, userName, password ) ;
			}
			string filterInfo = @"(&(objectcategory=person)(legacyExchangeDN={0}))";
			// The DN is escaped, so characters such as '(' or '*' in it are matched literally
			// instead of changing the filter.
			DirectorySearcher directorySearcher = new DirectorySearcher( directoryEntry , String.Format( filterInfo , EscapeLdapFilterValue( legacyExchangeDN ) ) ) ;
			directorySearcher.PropertiesToLoad.Add ("objectSid") ;
			SearchResult searchResult = directorySearcher.FindOne() ;
			directoryEntry.Dispose();

			if ( searchResult == null )
			{
				return null ;
			}

			// objectSid is single-valued and comes back as the raw binary SID, so the first value
			// is cast to a byte array.
			byte [] arrSID = (byte[])searchResult.Properties["objectSid"][0];
			return GetSIDStringFromArrBytes( arrSID ) ;
		}

		/// <summary>
		/// Returns the name of a global catalog server in the same site as the given server, or
		/// null when either search finds nothing. It finds the server object named like the
		/// argument under the configuration naming context. It then searches that object's parent
		/// container, so the name returned can belong to another server in that site when the given
		/// one is not a global catalog. An empty or null account binds with the current identity.
		/// </summary>
		private static string GetDcWithGC(string server, string account, string password)
		{
			string configurationNamingContext;
			DirectoryEntry directoryEntryRoot = null;
			DirectoryEntry directoryEntry = null;

			if (account == String.Empty || account == null)
			{
				directoryEntryRoot = new DirectoryEntry(String.Format("LDAP://{0}/RootDSE",server));
			}
			else {
				directoryEntryRoot = new DirectoryEntry(String.Format("LDAP://{0}/RootDSE",server),account,password);
			}

			using (directoryEntryRoot)
			{
				configurationNamingContext = directoryEntryRoot.Properties["configurationNamingContext"].Value.ToString();
			}

			if (account == String.Empty || account == null)
			{
				directoryEntry = new DirectoryEntry(String.Format("LDAP://{0}/{1}",server,configurationNamingContext));
			}
			else {
				directoryEntry = new DirectoryEntry(String.Format("LDAP://{0}/{1}",server,configurationNamingContext),account,password);
			}

			string server_Name;

			using (directoryEntry)
			{
				DirectorySearcher serverSearcher = new DirectorySearcher(directoryEntry,String.Format("(&(objectCategory=server)(name={0}))",EscapeLdapFilterValue(server)));
				SearchResult serverResult = serverSearcher.FindOne();
				if (serverResult == null)
				{
					return null;
				}

				// The OID is the directory's bitwise-AND matching rule, so this selects NTDS
				// settings objects whose options value has bit 1 set, the global catalog flag. The
				// name comes from that object's parent server.
				DirectorySearcher ntdsSearcher = new DirectorySearcher(serverResult.GetDirectoryEntry().Parent, String.Format("(&(objectCategory=ntdsDSA)(options:1.2.840.113556.1.4.803:=1))"));
				SearchResult ntdsResult = ntdsSearcher.FindOne();
				if (ntdsResult == null)
				{
					return null;
				}

				server_Name = ntdsResult.GetDirectoryEntry().Parent.Properties["name"].Value.ToString();
			}

			return server_Name;
		}

		public static string GetSIDByObjectGuid(string objectGuid, string dcName, string userName, string password)
		{
			string SIDString = null;

			// Two ACL placeholder tokens map straight to the well-known SIDs for Authenticated
			// Users (S-1-5-11) and Anonymous Logon (S-1-5-7), with no directory access.
			if (objectGuid.ToUpper() == "ID_ACL_DEFAULT")
			{
				SIDString = "S-1-5-11";

				return SIDString;
			}
			else if (objectGuid.ToUpper() == "ID_ACL_ANONYMOUS")
			{
				SIDString = "S-1-5-7";

				return SIDString;
			}

			string _dcName = GetDcWithGC(dcName,userName,password);
			if (_dcName == null)
			{
				return null;
			}

			DirectoryEntry directoryEntry = null ;

			if ( userName == null || userName == String.Empty) 
			{
				directoryEntry = new DirectoryEntry( String.Format("GC://{0}",_dcName) );
			} 
			else 
			{
				directoryEntry = new DirectoryEntry( String.Format("GC://{0}",_dcName), userName, password ) ;
			}

			SearchResult searchResult = null ; 

			using (directoryEntry)
			{
				string filterInfo = @"(&(objectcategory=person)(distinguishedName=<GUID={0}>))";
            
				// Braces are stripped so that "{1234-...}" becomes "1234-..." inside the
				// <GUID=...> binding form, which the directory resolves to the object with that
				// objectGUID.
				filterInfo = String.Format(filterInfo, EscapeLdapFilterValue(objectGuid.Replace("{", String.Empty).Replace("}", String.Empty)));

				DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry, filterInfo);
            
				directorySearcher.PropertiesToLoad.Add ("objectSid") ;
				searchResult = directorySearcher.FindOne() ;
			}

			// When nothing matches, SIDString is still null here, so the method returns null.
			if (searchResult != null)
			{
				byte [] arrSID = (byte[])searchResult.Properties["objectSid"][0];
				SIDString = GetSIDStringFromArrBytes(arrSID);
			}

			return SIDString ;
		}


		/// <summary>
		/// Parses a binary SID starting at offset 0 and returns its text form, such as
		/// "S-1-5-21-...".
		/// </summary>
		public static string GetSIDStringFromArrBytes(byte[] arrSID)
		{
			System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(arrSID, 0);
			return sid.Value;
		}

		public static string GetPrincipalName(string cn, string distinguishedName)
		{
			string principalName = String.Empty;

			int dcStartIndex = distinguishedName.IndexOf("DC=");
			if(dcStartIndex != -1)
			{
				string domainName = distinguishedName.Substring(dcStartIndex, distinguishedName.Length - dcStartIndex);
				domainName = domainName.Replace("DC=", String.Empty).Replace(",", ".");
				principalName = String.Format("{0}@{1}", cn, domainName);
			}

			return principalName;
		}

		/// <summary>
		/// Escapes the LDAP filter metacharacters as backslash plus two hex digits, so "a*(b)"
		/// becomes "a\2a\28b\29". A null input stays null.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (value == null)
			{
				return null;
			}

			StringBuilder escaped = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\': escaped.Append(@"\5c"); break;
					case '*': escaped.Append(@"\2a"); break;
					case '(': escaped.Append(@"\28"); break;
					case ')': escaped.Append(@"\29"); break;
					case '\0': escaped.Append(@"\00"); break;
					default: escaped.Append(ch); break;
				}
			}

			return escaped.ToString();
		}
	}
}
