// Part of the SharePoint site stand-in (see Program.cs): the Windows authentication of IIS, which
// Mono's ASP.NET does not do (its WindowsAuthenticationModule sets no user). Every caller is taken
// to be the host's own user, a Windows identity as the web service's impersonation needs.
using System;
using System.Security.Principal;
using System.Web;

namespace Quest.Stubs.SharePoint
{
	public class WindowsUserModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.AuthenticateRequest += new EventHandler(OnAuthenticateRequest);
		}

		private void OnAuthenticateRequest(object sender, EventArgs e)
		{
			((HttpApplication)sender).Context.User = new WindowsPrincipal(WindowsIdentity.GetCurrent());
		}

		public void Dispose()
		{
		}
	}
}
