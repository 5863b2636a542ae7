/*
 * Starts impersonating the given Windows token when constructed and undoes it in Dispose, so a
 * using block limits the impersonation to its body.
 */
using System;
using std=System.Security.Principal;

namespace Quest.SharePoint.Core
{
    class AutoRevertImpersonation : IDisposable
    {
        private std.WindowsImpersonationContext m_Context;
        public AutoRevertImpersonation(IntPtr userToken)
        {
            m_Context = std.WindowsIdentity.Impersonate(userToken);
        }
        #region IDisposable Members

        public void Dispose()
        {
            m_Context.Undo();
        }

        #endregion
    }
}
