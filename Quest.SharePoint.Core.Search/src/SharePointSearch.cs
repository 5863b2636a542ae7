/*
 * Declares shared event argument types, the delegates for host, count, SharePoint-found and error
 * events, a stop exception and a certificate policy.
 */
#define RELEASEDEBUG
using System;
using System.Security;
using System.Security.Principal;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.DirectoryServices;
using System.Net;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Core.Search
{
    public class SharePointErrorEventArgs : EventArgs
    {
        private Exception m_Exception;
        public SharePointErrorEventArgs(Exception e)
        {
            m_Exception = e;
        }

        public Exception Exception
        {
            get { return m_Exception; }
        }
    }

    /// <summary>
    /// When this escapes a child domain search, ComputerSearcher.InternalSearch logs it and
    /// rethrows it; other exceptions there are logged and that child is skipped.
    /// </summary>
    public class SearcherStopException : Exception
    {
        public SearcherStopException() : base() { }
        public SearcherStopException(string message) : base( message ) { }
    }

    public class TrustAllCertificates : ICertificatePolicy
    {
        public  TrustAllCertificates() { }
        public bool CheckValidationResult( ServicePoint srvPoint,System.Security.Cryptography.X509Certificates.X509Certificate certificate,WebRequest request, int certificateProblem)
        {
            // Accepts a server certificate only when the reported problem code is zero; any
            // nonzero code rejects the connection.
            return certificateProblem == 0;
        }
    }
    /// <summary>
    /// Names the host a searcher has found or is about to process.
    /// </summary>
    public class HostEventArgs : EventArgs
    {
        private string m_Host;
        public HostEventArgs(string host)
        {
            m_Host = host;
        }

        public string Host
        {
            get { return m_Host; }
        }
    }

    public delegate void HasFoundHostEventHandler(object sender, HostEventArgs e);
    public delegate void HostProcessedEventHandler(object sender, HostEventArgs e);
    /// <summary>
    /// Receives the total number of hosts found; ComputerSearcher raises it once for each Search
    /// call.
    /// </summary>
    public delegate void HostCountEventHandler(object sender, int count);
    public delegate void HasFoundSPEventHandler(object sender, SharePointFoundEventArgs e);
    public delegate void HasErrorSPEventHandler(object sender, SharePointErrorEventArgs e);
}
