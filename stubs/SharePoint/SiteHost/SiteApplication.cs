// Part of the SharePoint site stand-in (see Program.cs): the object that lives in the ASP.NET
// application's domain and runs one request through HttpRuntime with a worker request.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Web;

namespace Quest.Stubs.SharePoint
{
	/// <summary>
	/// Runs one HTTP request inside the ASP.NET application's domain. Process builds a
	/// SiteWorkerRequest, passes it to HttpRuntime.ProcessRequest, and waits on Done until
	/// EndOfRequest has filled in the SiteResponse. The worker keeps the status, headers and body
	/// bytes in memory. SiteResponse is serializable, so it can be copied back to the listener's
	/// domain. SiteApplication is passed by reference, and its null lease keeps it alive for the
	/// life of the process.
	/// </summary>
	[Serializable]
	public class SiteResponse
	{
		public int Status = 200;
		public ArrayList HeaderNames = new ArrayList();
		public ArrayList HeaderValues = new ArrayList();
		public byte[] Body;
	}

	public class SiteApplication : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public SiteResponse Process(string verb, string path, string query, string rawUrl, string protocol,
			string[] headerNames, string[] headerValues, byte[] body, string remoteAddress, int remotePort, int localPort)
		{
			SiteWorkerRequest worker = new SiteWorkerRequest(verb, path, query, rawUrl, protocol,
				headerNames, headerValues, body, remoteAddress, remotePort, localPort);
			HttpRuntime.ProcessRequest(worker);
			worker.Done.WaitOne();
			return worker.Response;
		}
	}

	/// <summary>
	/// One request of the HttpListener as ASP.NET sees it. The file path is the URL up to the first
	/// segment with an extension (the page, such as /_vti_bin/QsSPProvider.asmx), the rest is the
	/// path info, and both map into the site folder.
	/// </summary>
	public class SiteWorkerRequest : HttpWorkerRequest
	{
		private string m_Verb, m_Path, m_Query, m_RawUrl, m_Protocol, m_RemoteAddress;
		private string m_FilePath, m_PathInfo;
		private string[] m_HeaderNames, m_HeaderValues;
		private byte[] m_Body;
		private int m_RemotePort, m_LocalPort;
		private MemoryStream m_Output = new MemoryStream();
		private SiteResponse m_Response = new SiteResponse();
		private ManualResetEvent m_Done = new ManualResetEvent(false);

		public SiteWorkerRequest(string verb, string path, string query, string rawUrl, string protocol,
			string[] headerNames, string[] headerValues, byte[] body, string remoteAddress, int remotePort, int localPort)
		{
			m_Verb = verb;
			m_Path = path;
			m_Query = query;
			m_RawUrl = rawUrl;
			m_Protocol = protocol;
			m_HeaderNames = headerNames;
			m_HeaderValues = headerValues;
			m_Body = body;
			m_RemoteAddress = remoteAddress;
			m_RemotePort = remotePort;
			m_LocalPort = localPort;
			m_FilePath = path;
			m_PathInfo = "";
			int end = path.IndexOf('.') < 0 ? -1 : path.IndexOf('/', path.IndexOf('.'));
			if (end >= 0)
			{
				m_FilePath = path.Substring(0, end);
				m_PathInfo = path.Substring(end);
			}
		}

		public ManualResetEvent Done
		{
			get { return m_Done; }
		}

		public SiteResponse Response
		{
			get { return m_Response; }
		}

		public override string GetUriPath() { return m_Path; }
		public override string GetQueryString() { return m_Query; }
		public override string GetRawUrl() { return m_RawUrl; }
		public override string GetHttpVerbName() { return m_Verb; }
		public override string GetHttpVersion() { return m_Protocol; }
		public override string GetRemoteAddress() { return m_RemoteAddress; }
		public override int GetRemotePort() { return m_RemotePort; }
		public override string GetLocalAddress() { return "127.0.0.1"; }
		public override int GetLocalPort() { return m_LocalPort; }
		public override string GetServerName() { return "127.0.0.1"; }
		public override string GetFilePath() { return m_FilePath; }
		public override string GetFilePathTranslated() { return MapPath(m_FilePath); }
		public override string GetPathInfo() { return m_PathInfo; }
		public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
		public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }

		public override string MapPath(string virtualPath)
		{
			return Path.Combine(HttpRuntime.AppDomainAppPath, virtualPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
		}

		public override string GetKnownRequestHeader(int index)
		{
			return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name)
		{
			for (int i = 0; i < m_HeaderNames.Length; i++)
			{
				if (string.Compare(m_HeaderNames[i], name, true) == 0)
				{
					return m_HeaderValues[i];
				}
			}
			return null;
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			ArrayList headers = new ArrayList();
			for (int i = 0; i < m_HeaderNames.Length; i++)
			{
				if (GetKnownRequestHeaderIndex(m_HeaderNames[i]) < 0)
				{
					headers.Add(new string[] { m_HeaderNames[i], m_HeaderValues[i] });
				}
			}
			return (string[][])headers.ToArray(typeof(string[]));
		}

		public override byte[] GetPreloadedEntityBody() { return m_Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

		public override void SendStatus(int statusCode, string statusDescription)
		{
			m_Response.Status = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			m_Response.HeaderNames.Add(name);
			m_Response.HeaderValues.Add(value);
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			m_Output.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (FileStream file = File.OpenRead(filename))
			{
				byte[] data = new byte[length < 0 ? file.Length - offset : length];
				file.Position = offset;
				file.Read(data, 0, data.Length);
				m_Output.Write(data, 0, data.Length);
			}
		}

		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			throw new NotSupportedException();
		}

		public override void FlushResponse(bool finalFlush)
		{
		}

		public override void EndOfRequest()
		{
			m_Response.Body = m_Output.ToArray();
			m_Done.Set();
		}
	}
}
