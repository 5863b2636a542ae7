using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Quest.Tests
{
	/// <summary>
	/// Test helper: starts the SharePoint site stand-in (stubs/SharePoint/site.sh) on a free
	/// loopback port, serving the farm that a site-tree text describes, with QsSPProvider deployed
	/// in it; Dispose stops it and removes its folder.
	/// </summary>
	public class SharePointSiteFixture : IDisposable
	{
		private int m_Port;
		private string m_Folder;

		private SharePointSiteFixture(int port, string folder)
		{
			m_Port = port;
			m_Folder = folder;
		}

		/// <summary>
		/// "{PORT}" in the text stands for the site's port, so a virtual server can be the site itself.
		/// </summary>
		public static SharePointSiteFixture Start(string siteXml)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string folder = Path.Combine(Path.GetTempPath(), "spsite-" + Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string siteFile = Path.Combine(folder, "site.xml");
			File.WriteAllText(siteFile, siteXml.Replace("{PORT}", port.ToString()));
			SharePointSiteFixture site = new SharePointSiteFixture(port, folder);
			string error = site.Script("start " + port + " \"" + siteFile + "\"");
			if (error != null)
			{
				Directory.Delete(folder, true);
				throw new InvalidOperationException("The SharePoint site did not start: " + error);
			}
			return site;
		}

		public int Port
		{
			get { return m_Port; }
		}

		/// <summary>
		/// http://127.0.0.1:port, the site's address without a trailing slash.
		/// </summary>
		public string Url
		{
			get { return "http://127.0.0.1:" + m_Port; }
		}

		/// <summary>
		/// The site-tree file the site serves (the object model saves its changes there).
		/// </summary>
		public string SiteFile
		{
			get { return Path.Combine(m_Folder, "site.xml"); }
		}

		public void Dispose()
		{
			Script("stop " + m_Port);
			Directory.Delete(m_Folder, true);
		}

		/// <summary>
		/// Runs site.sh; null when it succeeds, else what it wrote to stderr.
		/// </summary>
		private string Script(string arguments)
		{
			string root = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(root, "stubs/SharePoint/site.sh") + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["SPSITE_DIR"] = Path.Combine(m_Folder, "site");
			using (Process script = Process.Start(start))
			{
				string error = script.StandardError.ReadToEnd();
				script.WaitForExit();
				return script.ExitCode == 0 ? null : error;
			}
		}
	}
}
