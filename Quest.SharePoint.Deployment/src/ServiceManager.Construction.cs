using System;

using AEADMINLib;
using AUTILSLib;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Deployment
{
	/// <summary>
	/// Installs, updates, starts, stops and removes a service on the agent's server.
	/// </summary>
	public partial class ServiceManager
	{
		/// <summary>
		/// Creates the service object and the log whose errors m_log_OnError turns into exceptions.
		/// </summary>
		public ServiceManager()
		{
			m_logger = Logger.Instances("Quest.SharePoint.Deployment");
			m_log = new aeLogClass();
			m_log.OnError += new _IALogEvents_OnErrorEventHandler(m_log_OnError);
			m_Service = new aeServiceClass();
			m_Service.Log = m_log;
		}
	}
}
