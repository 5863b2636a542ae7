/*
 * Carries an SPServerInfo to handlers of HasFoundSPEventHandler; the value is set once in the
 * constructor and exposed read-only.
 */
using System;
using System.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.DirectoryServices;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Core.Search
{
    public class SharePointFoundEventArgs : EventArgs
    {
        private Quest.SharePoint.SPServerInfo m_SPServerInfo;
        public SharePointFoundEventArgs(Quest.SharePoint.SPServerInfo spServerInfo)
        {
            m_SPServerInfo = spServerInfo;
        }

        public Quest.SharePoint.SPServerInfo SPServerInfo
        {
            get { return this.m_SPServerInfo; }
        }
    }
}
