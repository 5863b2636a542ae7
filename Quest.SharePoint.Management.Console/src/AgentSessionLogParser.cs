/*
 * Reads agent session logs, one XML session per file, and appends an AgentSessionData for each to
 * the Sessions collection. The array overload calls the single-file Parse for each entry, and that
 * call hands the file to AddSessionFromFile. Results accumulate across calls.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Quest.SharePoint.Management.Agent.Shared;

namespace Quest.SharePoint.Management.Console
{
	/// <summary>
	/// Summary description for AgentSessionLogParser.
	/// </summary>
	public class AgentSessionLogParser
	{

		AgentSessionDataCollection m_Sessions;
		public AgentSessionLogParser()
		{
			m_Sessions = new AgentSessionDataCollection();
		}
		
		public AgentSessionDataCollection Sessions {get {return m_Sessions;}}
		public void Parse(string file)
		{
			if (file == null || file.Length == 0)
				throw new ArgumentException("path");

			AddSessionFromFile(file);

		}
		public void Parse(string[] files)
		{
			if (files == null)
				throw new ArgumentException("files");
			// A null or empty entry throws partway through, after the earlier files have already
			// been added.
			foreach (string file in files)
			{
				Parse(file);
			}
		}
		private void AddSessionFromFile(string file)
		{
			// Passing true makes the reader detect the encoding from a byte order mark.
			using(StreamReader sr = new StreamReader(file, true))
			{
				XmlSerializer s = new XmlSerializer(typeof(XMLAgentSession));
				XMLAgentSession session = (XMLAgentSession)s.Deserialize(sr);
				AgentSessionData data = Convert(session);
				data.Source = file;
				this.Sessions.Add(data);
			}
		}
		private AgentSessionData Convert(XMLAgentSession session)
		{
			AgentSessionData data = new AgentSessionData();

			string error = session.Error;

			data.Date = session.ID;

			// An empty Error string counts as success, the same as null.
			if (error != null && error.Length > 0)
				data.Status = "*Failed: " + error;
			else
				data.Status = "*Success";

			return data;
		}
	}

}
