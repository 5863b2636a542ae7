using System;

using AEADMINLib;
using AERCMD2Lib;
using AUTILSLib;

using Quest.PinaColada.Utils;

using ILogger = Quest.PinaColada.Utils.ILogger;

namespace Quest.SharePoint.Deployment
{
	public partial class ServiceManager
	{   
		#region Private data members

		/// <summary>
		/// Agent (server data) that provide service data.
		/// </summary>
		private DeploymentAgentInfo m_Agent = null;

		/// <summary>
		/// Logging object
		/// </summary>
		private static ILogger m_logger = null;

		/// <summary>
		/// Service information.
		/// </summary>
		private ServiceInfo m_ServiceInfo = null;

		/// <summary>
		/// Service object.
		/// </summary>
		private aeServiceClass m_Service = null;

		/// <summary>
		/// Service logging object
		/// </summary>
		private aeLogClass m_log = null;

		private static string m_sServer;
		private static string m_sServiceName;

		/// <summary>
		/// Service control manager access rights used to start and stop a service.
		/// </summary>
		private const int ServiceControlManagerRights = 131101;

		#endregion

		/// <summary>
		/// Chains to this(), defined in another part of this partial class; m_Service must already
		/// exist there, since the body assigns m_Service.System straight after.
		/// </summary>
		public ServiceManager(DeploymentAgentInfo agent, ServiceInfo serviceInfo) : this()
		{
			// local agent
			m_Agent = agent;
			// set the server to manage
			m_Service.System = m_Agent.Server.ServerName;
			// service date
			m_ServiceInfo = serviceInfo;
		}

		#region Public Properties
		public DeploymentAgentInfo Agent
		{
			get { return m_Agent; }
			set
			{
				m_Agent = value;
				// Setting a new agent re-targets m_Service at that agent's server. Agent.Server
				// must not be null.
				m_Service.System = m_Agent.Server.ServerName;
			}
		}

		public ServiceInfo ServiceInfo
		{
			get
			{
                m_logger.LogInfo(string.Format(Language.GetString("INFO_SERVICE_MANAGER_GET_SERVICE_INFO"), m_ServiceInfo.Name), SeverityEnum.DebugVerbose);
                m_Service.ServiceName = m_ServiceInfo.Name;

                // A failed state read is swallowed, and m_ServiceInfo.State keeps whatever value
                // it had before. A stale state can therefore drive the existence check below.
                try
                {
                    m_ServiceInfo.State = m_Service.ServiceState;
                }
                catch
                {
                }
                 
                // proceed only of the service exists
                if (m_ServiceInfo.State != aeSERVICE_STATE.SERVICE_NOT_EXIST)
				{
                    // Get the service description
                    m_ServiceInfo.Description = m_Service.Description;

                    // Get the service displayname
                    m_ServiceInfo.DisplayName = m_Service.DisplayName;

                    // Get the service startup type
                    m_ServiceInfo.StartType = m_Service.StartupType;

                    // Get the service path to executable
                    m_ServiceInfo.PathToExecutable = m_Service.PathToExecutable;
                    
                    // The default stands unless m_Service.Get() succeeds and supplies the real
                    // logon account.
                    m_ServiceInfo.RunServiceAs = "LocalSystem";
                    if (m_Service.Get())
                    {
                        m_ServiceInfo.RunServiceAs = m_Service.LogonAccount;   
                    }
				}
               
				//  return the service info
				return m_ServiceInfo;
			}
			// Replacing the info changes the name used by later install, start, stop and update
			// calls.
			set { m_ServiceInfo = value; }
		}

		public aeSERVICE_STATE ServiceState
		{
			get
			{
				// Set the servicename to check
				m_Service.ServiceName = m_ServiceInfo.Name;
				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = Convert.ToInt32(aeSC_MANAGER_ACCESS_TYPE.SC_MANAGER_ENUMERATE_SERVICE);
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_QUERY_STATUS);
                
                // The state is copied into a local before disconnecting, because
                // DisconnectFromService clears the service name on m_Service.
                aeSERVICE_STATE serviceState = m_Service.ServiceState;
				DisconnectFromService();
				return serviceState;
			}
		}
		#endregion

		#region Public methods

		public bool ServiceInstall()
		{
			try
			{
				// Set the servicename to install
				m_Service.ServiceName = m_ServiceInfo.Name;

				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = Convert.ToInt32(aeSC_MANAGER_ACCESS_TYPE.SC_MANAGER_ALL_ACCESS);
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_ALL_ACCESS);

				if (m_ServiceInfo.Description != null)
				{
					// Set the service description
					m_Service.Description = m_ServiceInfo.Description;
				}

				if (m_ServiceInfo.DisplayName != null)
				{
					// Set the service displayname
					m_Service.DisplayName = m_ServiceInfo.DisplayName;  
				}
				
				// Set the service startup type
				m_Service.StartupType = m_ServiceInfo.StartType;
                // With no service account, an empty account is passed to Install (LocalSystem).
                if (m_Agent.ServiceAccount == null)
                {
                    m_Service.LogonAccount = String.Empty;      
                }
                else
                {
				    // Set the service account (run as user name) 
				    m_Service.LogonAccount = m_Agent.ServiceAccount;  
                }

                if (m_Agent.ServicePassword == null)
                {
                    m_Service.LogonPsw = String.Empty;  
                }
                else
                {
				    // Set the service password 
				    m_Service.LogonPsw = (m_Agent.ServicePassword.Trim().Length > 0) ? m_Agent.ServicePassword : "";
                } 

				// Set the allow interaction with desktop flag
				m_Service.AllowInteractWithDesktop = false;

				// Set the path to service executable (including command line switches)
				m_Service.PathToExecutable = m_ServiceInfo.PathToExecutable;
				
				// Create the new service
				return m_Service.Install(false);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Runs on success and on failure, so m_Service never stays bound to this service
				// name between calls.
				DisconnectFromService();
			}

		}

		public bool ServiceUninstall()
		{
			try
			{   // check the service state and stoped it if running.
				// A running or start-pending service is stopped before removal. This call opens
				// and closes its own connection, so the name and rights are set again below.
				CheckServiceStateAndStoppedItIfRunning();
				// Set the servicename to remove
				m_Service.ServiceName = m_ServiceInfo.Name;
				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = Convert.ToInt32(aeSC_MANAGER_ACCESS_TYPE.SC_MANAGER_ALL_ACCESS);
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_ALL_ACCESS);
                
                return m_Service.Remove();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				DisconnectFromService();
			}
		}

		public bool ServiceStop()
		{
			try
			{
				// Set the servicename to stop
				m_Service.ServiceName = m_ServiceInfo.Name;
				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = ServiceControlManagerRights;
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_STOP);

				// send the servicecontrolmanager the stop control signal.
				return m_Service.SendServiceControl(Convert.ToInt32(aeSERVICE_CONTROL.SERVICE_CONTROL_STOP));
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				DisconnectFromService();
			}
		
		}

		public bool ServiceStart()
		{
			try
			{
				// Set the servicename to start
				m_Service.ServiceName = m_ServiceInfo.Name;
				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = ServiceControlManagerRights;
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_START);
				// Starts with an empty argument string, so no start parameters reach the service.
				return m_Service.Start("");
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				DisconnectFromService();
			}

		}

		/// <summary>
		/// This function update the service credentials (username and password)
		/// </summary>
		public bool ServiceUpdate()
		{
			try
			{
				// Set the servicename to update
				m_Service.ServiceName = m_ServiceInfo.Name;

				// Set the servicecontrolmanager access rights  and service access rights
				((IaeServiceRights)m_Service).SCmanagerRights = Convert.ToInt32(aeSC_MANAGER_ACCESS_TYPE.SC_MANAGER_ALL_ACCESS);
				((IaeServiceRights)m_Service).ServiceRights = Convert.ToInt32(aeSERVICE_ACCESS_TYPE.SERVICE_ALL_ACCESS);

				// Get the service
				if (m_Service.Get())
				{
					// A disabled service is rejected before anything is written, and the startup
					// type is not changed from disabled here.
					if (m_Service.StartupType == aeSERVICE_START_TYPE.SERVICE_DISABLED)
					{
						Exception ex = new Exception(string.Format(Quest.PinaColada.Utils.Language.GetString("ERROR_SERVICE_MANAGER_STARTUP_IS_DISABLED"), m_ServiceInfo.Name));
						m_logger.LogError(ex, SeverityEnum.DebugInfo);
						throw ex;
					}

					// Set the service credentials 		
					m_Service.ServiceType = System.Convert.ToInt32(aeSERVICE_TYPE.SERVICE_WIN32_OWN_PROCESS);
					// Put writes all of these fields back together, so the startup type and path
					// are rewritten from m_ServiceInfo along with the credentials.
					m_Service.StartupType = m_ServiceInfo.StartType;  // normaly SERVICE_AUTO_START
					m_Service.LogonAccount = m_Agent.ServiceAccount;
					m_Service.LogonPsw = (m_Agent.ServicePassword.Trim().Length > 0) ? m_Agent.ServicePassword : "";   
					m_Service.AllowInteractWithDesktop = false;
					m_Service.PathToExecutable = m_ServiceInfo.PathToExecutable;
					if (!m_Service.Put())
					{
						Exception ex = new Exception(string.Format(Quest.PinaColada.Utils.Language.GetString("ERROR_SERVICE_MANAGER_UPDATE_CREDENTIALS"), m_ServiceInfo.Name, m_Agent.ServiceAccount));
						m_logger.LogError(ex, SeverityEnum.DebugInfo);
						throw ex;
					}
				}
				else
				{
					// The service could not be read (for example it is missing): nothing is updated.
					return false;
				}
				return true;
			}
			catch (System.Exception ex)
			{
				// Errors thrown inside the try were already logged before being thrown, so they
				// reach the log twice.
				m_logger.LogError(ex, SeverityEnum.DebugInfo);
				throw ex;
			}
			finally
			{
				DisconnectFromService();
			}

		}
		#endregion

		#region Private methods

		/// <summary>
		/// Handle "m_log.OnError" event. In case of Severity Error or Serious error, we will rose a exception,
		/// otherwize we will just log the message.
		/// </summary>
		private void m_log_OnError(string System, string Source, int Severity, int Error, string Description)
		{
			switch (Severity)
			{
				// Severity 0 and 4 are treated as failures and become exceptions. Every other
				// severity is only logged at verbose level.
				case 0: // Error Severity
				case 4: // Serious error
					{
						// Error occured
						Exception ex = new Exception(string.Format(Quest.PinaColada.Utils.Language.GetString("ERROR_SERVICE_MANAGER_LOG_ERROR_MESSAGE_PREFIX"), System, Source, Error, Description));
                        m_logger.LogError(ex, SeverityEnum.DebugError);
                        // ignore service doesn't exist error, which makes sense for DeleteService
						if (Error != 1060)
						{
							throw ex;
						}
						break;
					}
				default:
					{
						m_logger.LogInfo(string.Format(Quest.PinaColada.Utils.Language.GetString("INFO_SERVICE_MANAGER_LOG_ERROR_MESSAGE_STRUCT"), System, Source, Error, Description), (SeverityEnum.DebugVerbose));
						break;
					}
			}

		}

		private void CheckServiceStateAndStoppedItIfRunning()
		{
			m_logger.LogInfo(string.Format(Quest.PinaColada.Utils.Language.GetString("INFO_SERVICE_MANAGER_CHECK_STATE_AND_STOP"), m_ServiceInfo.Name), (SeverityEnum.DebugVerbose));

			// Reads the state through the ServiceState property, which also clears
			// m_Service.ServiceName, so ServiceUninstall sets the name again after this call
			// returns.
			aeSERVICE_STATE state = this.ServiceState;
			if ((state == aeSERVICE_STATE.SERVICE_RUNNING) || (state == aeSERVICE_STATE.SERVICE_START_PENDING))
				ServiceStop();
		}

		/// <summary>
		/// Disconnect from service
		/// </summary>
		private void DisconnectFromService()
		{
			// Relies on the static m_logger being set before any instance method runs. It is null
			// until assigned outside this file.
			m_logger.LogInfo(Quest.PinaColada.Utils.Language.GetString("INFO_SERVICE_MANAGER_DISCONNECT"), (SeverityEnum.DebugVerbose));

			// By setting this property to "empty" the service is disconnected
			m_Service.ServiceName = string.Empty;
		}
		#endregion
	}
	/// <summary>
	/// Separate contract for agent helpers. ServiceManager does not use it.
	/// </summary>
	public interface IAgentHelper
	{
		/// <summary>
		/// Returns the agent install package file name with extension (but without path)
		/// </summary>
		/// <returns>agent install package name</returns>
		string GetInstallPackageFileName();
		/// <summary>
		/// Returns the ArrayList of agent service names
		/// </summary>
		/// <returns>ArrayList of service names</returns>
		System.Collections.ArrayList GetAgentServiceNames();
		/// <summary>
		/// Returns the Product Code string from the adapter's installation package
		/// </summary>
		/// <returns>Product Code string</returns>
		string GetProductCode();
	}
}
