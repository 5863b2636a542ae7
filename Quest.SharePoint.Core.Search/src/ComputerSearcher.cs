/*
 * Finds Active Directory computer objects that match a fixed filter, first in a starting LDAP
 * scope and then, recursively, in each trusted domain whose name falls under that scope, and
 * returns their cn values. Search calls InternalSearch, which queries hosts through GetSearcher,
 * finds child domains through GetScopes and IsChild, and recurses once per child. HostFound is
 * raised for each host as it is found, and HostCount is raised once with the total. When another
 * thread signals StopEvent, the search returns an empty list at the next check.
 */
using System;
using System.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Collections;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Data;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Core.Search
{
    //FUNCTION 	= to Search From the Scope of Domain.
    //Entry Point of Library
    //All  exposed functions
    //INPUTS  	= Scope	string	level of LDAP Domain.  . Should be in LDAPLevel Format.
    //Username
    //Password
    //OUTPUT 	= ArrayList of the Found Server Objects.
    public sealed class ComputerSearcher
    {
        #region Private members
        /// <summary>
        /// True only when the scope-only constructor is used; directory binds then use the current
        /// process identity, and the account and password stay null.
        /// </summary>
        private bool m_UseCurrCreds;
        private string m_Account;
        private string m_Password;
        private string m_Scope;
        /// <summary>
        /// Null unless assigned from inside the assembly; while it is null, CheckForStop never
        /// stops the search.
        /// </summary>
        internal ManualResetEvent StopEvent = null;
        // added method to Attach and DeAttach to a Server Found Event
        private event HasFoundHostEventHandler m_HostFound;
        private event HostCountEventHandler m_HostCount;
        #endregion
        #region Constructor
        public ComputerSearcher(string scope)
        {
            LogInfo(GetString("INFO_COMPSEARCHER_CONSTRUCTOR", scope));
            m_UseCurrCreds = true;
            m_Scope = scope;
        }

        public ComputerSearcher(string scope, string account, string password)
        {
            LogInfo(GetString("INFO_COMPSEARCHER_CONSTRUCTOR2", scope, account));
            m_Account = account;
            m_Password = password;
            m_Scope = scope;
        }
        #endregion
        #region Add and Remove Eventhandlers
        public event HasFoundHostEventHandler HostFound
        {
            add { m_HostFound += value; }
            remove { m_HostFound -= value; }
        }

        public event HostCountEventHandler HostCount
        {
            add { m_HostCount += value; }
            remove { m_HostCount -= value; }
        }
        #endregion
        /// <summary>
        /// Procedure stop. Could be invoked from another thread.
        /// </summary>
        private bool CheckForStop()
        {
            if (StopEvent != null)
            {
                // Blocks for up to 100 ms when the event exists but is unsignalled, so each check
                // in InternalSearch can add that delay for every host and every child domain.
                if (StopEvent.WaitOne(100, false))
                {
                    return true;
                }
            }
            return false;
        }

        private ArrayList InternalSearch(string scope)
        {

            ArrayList array = new ArrayList();

            string MyPath = string.Format("LDAP://{0}", scope);

            DirectoryEntry entry = null;
            if (m_UseCurrCreds)
            {
                entry = new DirectoryEntry(MyPath);
            }
            else
            {
                entry = new DirectoryEntry(MyPath, m_Account, m_Password);
            }

            DirectorySearcher search = this.GetSearcher(entry);

            SearchResultCollection results = search.FindAll();
            int i;
            string server;
            for (i = 0; i < results.Count; i++)
            {
                // Only cn was requested, so each result is reduced to its first cn value.
                server = results[i].GetDirectoryEntry().Properties["cn"][0].ToString();
                array.Add(server);

                // Checked after the host is added but before HostFound is raised, so on a stop the
                // last host is never reported and everything gathered at this level is discarded.
                if ( CheckForStop() )
                {
                    return new ArrayList();
                }
                OnHostFound(new HostEventArgs(server));
            }

            // Child domains are scanned only after all hosts of this scope, so the result lists
            // the parent's hosts first, in cn order, and then each child's hosts.
            ArrayList childList = this.GetScopes(entry);
            foreach (string child in childList)
            {
                try
                {
                    if ( CheckForStop() )
                    {
                        return new ArrayList();
                    }
                    LogInfo(string.Format(Language.GetString("INFO_SCAN_CHILD_DOMAIN"), child));
                    // Recursion goes as deep as the domain tree. A stopped child returns an empty
                    // list, and because a ManualResetEvent stays signalled, the next CheckForStop
                    // here ends this level too.
                    array.AddRange(this.InternalSearch(child));
                }
                catch ( SearcherStopException sStop )
                {
                    LogErrorInfo( sStop, SeverityEnum.FE );
                    throw sStop;
                }
                catch (Exception e)
                {
                    // Any other failure, such as an unreachable child domain, is logged and only
                    // that child is skipped; the remaining children are still searched.
                    LogErrorInfo(new Exception(string.Format(ComputerSearcher.GetString("ERR_CHILD_IS_DEATH"), child), e), SeverityEnum.Error);
                }
            }

            return array;
        }

        public ArrayList Search()
        {
            LogInfo(GetString("INFO_COMPSEARCHER_SEARCH_START"));

            ArrayList returnArray = this.InternalSearch(m_Scope);
            LogInfo(string.Format(GetString("INFO_SPSEARCHER_GET_COMPUTERS_IN_DOMAIN"), m_Scope, returnArray.Count));

            // Fires once, after the whole tree has been searched, and reports 0 after a stop.
            // Exceptions from the root scope's own query are not caught and reach the caller.
            this.OnHostCount(returnArray.Count);

            LogInfo(GetString("INFO_COMPSEARCHER_SEARCH_FINISH"));

            return returnArray;
        }

        private void OnHostFound(HostEventArgs e)
        {
            if(m_HostFound != null)
            {
                m_HostFound(this, e);
            }
        }

        private void OnHostCount(int count)
        {
            if(m_HostCount != null)
            {
                m_HostCount(this, count);
            }
        }

        //Setup the search object to return the Complete list of enabled Windows Server 2003 computers
        // and the desired properties of each
        private DirectorySearcher GetSearcher(DirectoryEntry entry)
        {
            DirectorySearcher search = new DirectorySearcher(entry);
            // A nonzero page size makes FindAll page through the results instead of stopping at
            // the server's size limit.
            search.PageSize = 500;

            // Matches computer objects whose operatingSystem contains 2003, that are not flagged
            // as deleted, and whose userAccountControl does not have the bit with value 2 set
            // under the bitwise-AND matching rule.
            search.Filter = "(&(&(&(objectcategory=computer)(operatingSystem=*2003*))(!(IsDeleted=TRUE)))(!(userAccountControl:1.2.840.113556.1.4.803:=2)))";
            search.Sort = new SortOption("cn", SortDirection.Ascending);
            search.PropertiesToLoad.Add("cn");

            return search;
        }

        //Setup the search object to return the Complete list of child scopes/domains
        // and the desired properties of each
        private ArrayList GetScopes(DirectoryEntry entry)
        {
            ArrayList array = new ArrayList();

            DirectorySearcher search = new DirectorySearcher(entry);
            search.PageSize = 500;

            // Reads trusted-domain objects under entry; their cn holds the trusted domain's dotted
            // name.
            search.Filter = "(&(objectcategory=trustedDomain)(objectClass=leaf))";
            search.Sort = new SortOption("cn", SortDirection.Ascending);
            search.PropertiesToLoad.Add("cn");

            SearchResultCollection searchResult = search.FindAll();
            array = new ArrayList();
            for (int i = 0; i < searchResult.Count; i++)
            {
                string child = searchResult[i].GetDirectoryEntry().Properties["cn"][0].ToString();
                // For example, a distinguishedName of DC=a,DC=b becomes a.b below, which splits to
                // [a,b]. A trust cn of x.a.b splits to [x,a,b] and is kept as a child, while a
                // sibling or parent trust is dropped.
                string parent = entry.Properties["distinguishedName"].Value.ToString();

                //Make parent's format same as child's.
                parent = parent.Replace("DC=", "").Replace(",", ".");

                string[] parts1 = parent.Split('.');

                string[] parts2 = child.Split('.');

                if (IsChild(parts1, parts2) == true)
                {
                    array.Add(searchResult[i].GetDirectoryEntry().Properties["cn"][0].ToString());
                }
            }
            return array;
        }

        //Check whether parent contains child.
        private bool IsChild(string[] parent, string[] child)
        {
            bool result = true;
            // A child must have strictly more labels than the parent, so equal names such as a.b
            // and a.b do not count as children.
            if (parent.Length >= child.Length)
            {
                result = false;
            }
            else
            {
            // For root parent there is no child ( "." for example ).
                for (int i = parent.Length - 1 ; i >= 0 ; i--)
                {
                    // Compares labels from right to left, ignoring case. For parent [a,b] and
                    // child [x,a,b], it checks b against child[2] and then a against child[1]; any
                    // mismatch returns false.
                    if (String.Compare(parent[i], child[child.Length - (parent.Length - i)], true) != 0)
                    {
                        result = false;
                        break;
                    }
                    result &= (String.Compare(parent[i], child[child.Length - (parent.Length - i)], true) == 0);
                }
            }
            return result;
        }

        private static readonly ILogger s_Logger = Logger.Instances("Quest.SharePoint.Core.Search");
        private static void LogInfo( string sText )
        {
 	        // Logging is skipped when Logger.Instances returned null.
 	        if ( s_Logger != null ) s_Logger.LogInfo( sText, SeverityEnum.VE );
        }
        private static void LogErrorInfo( Exception ex, SeverityEnum sev ) 
        {
            if ( s_Logger != null ) s_Logger.LogError( ex, sev, true );
        }

        private static string GetString( string sID )
        {
            return Language.GetString( sID );
        }

        /// <summary>
        /// Looks up a localized format string by id and fills it with args; a call that passes only
        /// an id binds to the private overload above instead.
        /// </summary>
        public static string GetString(string formatVal, params object[] args )
        {
            return string.Format( Language.GetString( formatVal ), args );
        }
    }
}
