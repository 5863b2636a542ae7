using System;

namespace Quest.SharePoint.Management.Agent.Shared
{
	/// <summary>
	/// One session of the policy agent, as the agent writes it to its session log: one XML document
	/// a file (XmlSerializer form). ID is the session's date and time; Error is empty when the
	/// session succeeded.
	/// </summary>
	public class XMLAgentSession
	{
		private string m_ID;
		private string m_Error;

		public string ID { get { return m_ID; } set { m_ID = value; } }
		public string Error { get { return m_Error; } set { m_Error = value; } }
	}
}
