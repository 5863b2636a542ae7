// Stand-in for the web site of a SharePoint server (IIS with SharePoint's ISAPI extension), which
// these machines lack and Debian's xsp4 cannot replace (it does not start under this Mono). It
// hosts ASP.NET itself: an application at "/" on a site folder, fed by an HttpListener on
// 127.0.0.1:<port> (requests addressed to 127.0.0.1 or to localhost). GET /_vti_bin/owssvr.dll
// (the ISAPI extension the console probes) answers with the MicrosoftSharePointTeamServices
// header; every other request, such as the web service
// deployed as /_vti_bin/QsSPProvider.asmx with its assembly in the site's bin, goes to ASP.NET.
// The object model (Microsoft.SharePoint) reads the farm from the site-tree file.
// Usage: mono SharePointSite.exe <port> <site-tree file> <site folder>; prints "ready" once it
// listens, and serves until it is killed.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Hosting;

namespace Quest.Stubs.SharePoint
{
	public class Program
	{
		public const string TeamServicesVersion = "6.0.2.8117";

		// Windows authentication (WindowsUserModule): the web service impersonates its caller.
		private const string WebConfig = "<configuration><system.web><authentication mode=\"Windows\" />"
			+ "<httpModules><add name=\"WindowsUser\" type=\"Quest.Stubs.SharePoint.WindowsUserModule, SharePointSite\" />"
			+ "</httpModules><customErrors mode=\"Off\" /></system.web></configuration>";

		private static SiteApplication m_Application;

		public static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine("usage: SharePointSite.exe <port> <site-tree file> <site folder>");
				return 2;
			}
			string siteFolder = Path.GetFullPath(args[2]);
			Environment.SetEnvironmentVariable("SHAREPOINT_SITE_TREE", Path.GetFullPath(args[1]));
			PrepareSite(siteFolder);
			m_Application = (SiteApplication)ApplicationHost.CreateApplicationHost(typeof(SiteApplication), "/", siteFolder);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", int.Parse(args[0])));
			listener.Prefixes.Add(string.Format("http://localhost:{0}/", int.Parse(args[0])));
			listener.Start();
			Console.WriteLine("ready");
			while (true)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(Serve), listener.GetContext());
			}
		}

		/// <summary>
		/// The site's web.config, and in its bin what the server itself holds (the object model, and
		/// this assembly for the application host); the web service is deployed there by site.sh.
		/// </summary>
		private static void PrepareSite(string siteFolder)
		{
			string bin = Path.Combine(siteFolder, "bin");
			Directory.CreateDirectory(bin);
			Directory.CreateDirectory(Path.Combine(siteFolder, "_vti_bin"));
			File.WriteAllText(Path.Combine(siteFolder, "web.config"), WebConfig);
			string here = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string file in new string[] { "Microsoft.SharePoint.dll", "SharePointSite.exe" })
			{
				File.Copy(Path.Combine(here, file), Path.Combine(bin, file), true);
			}
		}

		private static void Serve(object state)
		{
			HttpListenerContext context = (HttpListenerContext)state;
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				if (string.Compare(request.Url.AbsolutePath, "/_vti_bin/owssvr.dll", true) == 0)
				{
					response.AddHeader("MicrosoftSharePointTeamServices", TeamServicesVersion);
					Send(response, 200, "text/xml", Encoding.UTF8.GetBytes("<Project Cmd=\"" + request.QueryString["Cmd"] + "\" />"));
					return;
				}
				byte[] body = new byte[0];
				if (request.HasEntityBody)
				{
					MemoryStream buffer = new MemoryStream();
					request.InputStream.CopyTo(buffer);
					body = buffer.ToArray();
				}
				string[] names = request.Headers.AllKeys;
				string[] values = new string[names.Length];
				for (int i = 0; i < names.Length; i++)
				{
					values[i] = request.Headers[names[i]];
				}
				SiteResponse answer = m_Application.Process(request.HttpMethod, request.Url.AbsolutePath,
					request.Url.Query.TrimStart('?'), request.RawUrl, "HTTP/" + request.ProtocolVersion,
					names, values, body, request.RemoteEndPoint.Address.ToString(), request.RemoteEndPoint.Port,
					request.LocalEndPoint.Port);
				string contentType = null;
				for (int i = 0; i < answer.HeaderNames.Count; i++)
				{
					string name = (string)answer.HeaderNames[i];
					if (string.Compare(name, "Content-Type", true) == 0)
					{
						contentType = (string)answer.HeaderValues[i];
					}
					else if (string.Compare(name, "Content-Length", true) != 0 && string.Compare(name, "Transfer-Encoding", true) != 0)
					{
						response.AddHeader(name, (string)answer.HeaderValues[i]);
					}
				}
				Send(response, answer.Status, contentType, answer.Body);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				try
				{
					Send(response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
				}
				catch (Exception)
				{
				}
			}
		}

		private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
		{
			response.StatusCode = status;
			if (contentType != null)
			{
				response.ContentType = contentType;
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
