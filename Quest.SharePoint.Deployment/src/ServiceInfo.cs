/*
 * Holds the settings of one service by name, for ServiceManager to install and read back. Only
 * Name is set on construction. State starts as not existing and StartType as automatic start, and
 * the other strings stay null until set.
 */
using System;
using AEADMINLib;

namespace Quest.SharePoint.Deployment
{
	/// <summary>
	/// A service as ServiceManager installs it and reads it back.
	/// </summary>
	public class ServiceInfo
	{
		private string m_Name = null;
		/// <summary>
		/// This default says the service is not known to exist until a read fills it in.
		/// </summary>
		private aeSERVICE_STATE m_State = aeSERVICE_STATE.SERVICE_NOT_EXIST;
		private string m_Description = null;
		private string m_DisplayName = null;
		/// <summary>
		/// The start type is automatic unless the caller sets another.
		/// </summary>
		private aeSERVICE_START_TYPE m_StartType = aeSERVICE_START_TYPE.SERVICE_AUTO_START;
		private string m_PathToExecutable = null;
		private string m_RunServiceAs = null;

		public ServiceInfo(string name)
		{
			m_Name = name;
		}

		public string Name { get { return m_Name; } set { m_Name = value; } }
		public aeSERVICE_STATE State { get { return m_State; } set { m_State = value; } }
		public string Description { get { return m_Description; } set { m_Description = value; } }
		public string DisplayName { get { return m_DisplayName; } set { m_DisplayName = value; } }
		public aeSERVICE_START_TYPE StartType { get { return m_StartType; } set { m_StartType = value; } }
		public string PathToExecutable { get { return m_PathToExecutable; } set { m_PathToExecutable = value; } }
		public string RunServiceAs { get { return m_RunServiceAs; } set { m_RunServiceAs = value; } }
	}
}
