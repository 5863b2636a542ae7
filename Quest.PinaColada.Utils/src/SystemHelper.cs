using System;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Xml.Schema;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace Quest.PinaColada.Utils
{
	
	/// <summary>
	/// Summary description for SystemHelper.
	/// </summary>
	public class SystemHelper
	{
		private static string m_ConsoleInstallPath=null;
		private readonly static string PinaColadaRegKey = @"SOFTWARE\QUEST SOFTWARE\SharePoint Manager";
		private readonly static string ImportAgentARegKey = @"SOFTWARE\QUEST SOFTWARE\SharePoint Manager\SP PF Agents";
		private readonly static string PinaColadaConfigSetAgentKey = @"SOFTWARE\QUEST SOFTWARE\SharePoint Manager\ConfigSetAgent";		
		private readonly static string PinaColadaAgentConfigKey = @"SOFTWARE\QUEST SOFTWARE\SharePoint Manager\Agent Configurator";

		/// <summary>
		/// The server name fills both placeholders, so "SRV1" gives \\SRV1\PinaColada$SRV1$.
		/// </summary>
		public readonly static string AGENT_SHARE_FRM = @"\\{0}\PinaColada${0}$";
		public readonly static string INSTALLER_TEMPORARY_SHARE_NAME = @"\\{0}\ShanghaiMSI$";

		private const string m_gathJobHelpFileName = "New_Job_Wizard.chm";
		private const string m_DiscoverHelpFileName ="Search_Wizard.chm";
		private const string m_CommonHelpFileName = "Quest Discovery Wizard for Sharepoint.chm";

		private static string m_SPImportAgentInstallPath=null;
		private static string m_ExchangeDllsDirectoryPath=null;
		private static string m_AgentsConfiguratorInstallPath=null;
		private static string m_AgentConfiguratorID=null;
		private static string m_ACStorageMachineName=null;
		private static string m_ACStorageUserName=null;
		private static string m_ACStorageUserPsw=null;
		private static string m_ACStorageName=null;
		private static string m_DataStorageProvider=null;

		/// <summary>
		/// The same synchronized table is returned to every caller and overwritten on each read of
		/// ConfigSetAgentSettings.
		/// </summary>
		private static Hashtable s_Settings = Hashtable.Synchronized(new Hashtable());

		private static string s_sImportAgentFolder = @"SP PF Importing Agent";

		private SystemHelper()
		{
		}
		
		public static string SPImportAgentInstallPath
		{
			get
			{
				// Cached after the first successful read. A missing key or value is swallowed by
				// the catch and leaves the field null, so the registry is read again on the next
				// access. The same pattern is used by the properties below.
				if (m_SPImportAgentInstallPath == null)
				{
					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_SPImportAgentInstallPath = pinaRk.GetValue("SPImportAgentInstallPath").ToString();
					}
					catch
					{
					}
				}
				return m_SPImportAgentInstallPath;
			}
		}

		public static string AgentsConfiguratorInstallPath
		{
			get
			{
				if (m_AgentsConfiguratorInstallPath == null)
				{
					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaAgentConfigKey, false);
					try
					{
						m_AgentsConfiguratorInstallPath = pinaRk.GetValue("InstallPath").ToString();
					}
					catch
					{

					}
				}
				return m_AgentsConfiguratorInstallPath;
			}
		}

		public static string HelpPath
		{
			get
			{
				// Path.Combine throws if ConsoleInstallPath is still null because the registry
				// value is missing.
				return Path.Combine(ConsoleInstallPath, "Help");
			}
		}

		public static string CommonHelpFile
		{
			get
			{
				return Path.Combine(HelpPath, m_CommonHelpFileName);
			}
		}

		public static string GatheringJobHelpFile
		{
			get
			{
				return CommonHelpFile;
			}
		}

		public static string DiscoveryWizardHelpFile
		{
			get
			{
				return CommonHelpFile;
			}
		}

		public static string ImagesFolder
		{
			get
			{
				string strHtmlPath = Path.Combine(ConsoleInstallPath, "HTML");
				return Path.Combine(strHtmlPath, "Images");
			}
		}

		public static string ConsoleInstallPath
		{
			get
			{
				if (m_ConsoleInstallPath == null)
				{
					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_ConsoleInstallPath = pinaRk.GetValue("ConsoleInstallPath").ToString();
					}
					catch
					{
					}
				}
				return m_ConsoleInstallPath;

			}
		}

		public static string AgentConfiguratorID
		{
			get
			{
				if (m_AgentConfiguratorID == null)
				{
					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaAgentConfigKey, false);
					try
					{
						m_AgentConfiguratorID = pinaRk.GetValue("ConfiguratorID").ToString();
					}
					catch
					{
					}
				}
				return m_AgentConfiguratorID;
			}
		}

		public static string ACStorageMachineName
		{
			get
			{
				if (m_ACStorageMachineName == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_ACStorageMachineName = pinaRk.GetValue("StorageMachineName").ToString();
					}
					catch
					{
					}
				}
				return m_ACStorageMachineName;
			}
			// The key is opened writable under HKLM, which needs administrative rights. On any
			// failure the exception is swallowed and the cached value is left unchanged.
			set 
			{
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, true);
				try
				{
					pinaRk.SetValue("StorageMachineName",value);
					m_ACStorageMachineName = value;
				}
				catch(Exception e)
				{
					string ss = e.Message;
				}
			}
		}

		public static string ACStorageName
		{
			get
			{
				if (m_ACStorageName == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_ACStorageName = pinaRk.GetValue("StorageName").ToString();
					}
					catch
					{
					}
				}
				return m_ACStorageName;
			}
			set 
			{
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, true);
				try
				{
					pinaRk.SetValue("StorageName",value);
					m_ACStorageName = value;
				}
				catch
				{
				}
			}
		}

		public static string ACStorageUserName
		{
			get
			{
				if (m_ACStorageUserName == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_ACStorageUserName = pinaRk.GetValue("StorageUserName").ToString();
					}
					catch
					{
					}
				}
				return m_ACStorageUserName;
			}
			set 
			{
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, true);
				try
				{
					pinaRk.SetValue("StorageUserName",value);
					m_ACStorageUserName = value;
				}
				catch
				{
				}
			}
		}

		public static string ACStorageUserPsw
		{
			get
			{
				if (m_ACStorageUserPsw == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						using(CryptoWrapper cw = new CryptoWrapper())
						{
							m_ACStorageUserPsw = cw.DecryptString(pinaRk.GetValue("StorageUserPassword").ToString());
						}
					}
					catch
					{
					}
				}
				return m_ACStorageUserPsw;
			}
			set 
			{
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, true);
				try
				{
					using(CryptoWrapper cw = new CryptoWrapper())
					{
						pinaRk.SetValue("StorageUserPassword",cw.EncryptString(value));
						m_ACStorageUserPsw = value;
					}
				}
				catch
				{
				}
			}
		}

		public static string ExchangeDllsDirectoryPath
		{
			get
			{
				if (m_ExchangeDllsDirectoryPath == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_ExchangeDllsDirectoryPath = pinaRk.GetValue("ExchangeDllsDir").ToString();
					}
					catch
					{
					}
				}
				return m_ExchangeDllsDirectoryPath;
			}
		}

		public static Hashtable ConfigSetAgentSettings
		{
			get
			{
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaConfigSetAgentKey , false);
				// If the key is missing, values from an earlier read stay in the shared table;
				// only the share name is always set.
				if (pinaRk != null)
				{
					s_Settings["ID"] = pinaRk.GetValue("ID", string.Empty);
					s_Settings["Name"] = pinaRk.GetValue("Name", string.Empty);
					s_Settings["DataHost"] = pinaRk.GetValue("DataHost", string.Empty);
					s_Settings["StoreName"] = pinaRk.GetValue("StoreName", string.Empty);
					s_Settings["DataUserName"] = pinaRk.GetValue("DataUserName", string.Empty);
					s_Settings["DataPassword"] = pinaRk.GetValue("DataPassword", string.Empty);
					s_Settings["InstallPath"] = pinaRk.GetValue("InstallPath", string.Empty);
					s_Settings["ActivityLogsPath"] = pinaRk.GetValue("ActivityLogsPath", string.Empty);
				}

				s_Settings["ActivityLogsShareName"] = "ActivityLogs";
				return s_Settings;
			}
		}
		
		public static string CurrentDataStorageProvider
		{
			get
			{
				if (m_DataStorageProvider == null)
				{

					RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
					try
					{
						m_DataStorageProvider = pinaRk.GetValue("StorageProvider").ToString();
					}
					catch
					{
					}
				}
				// An empty or missing StorageProvider value falls back to "SQL", so this property
				// never returns null.
				if (m_DataStorageProvider == null || m_DataStorageProvider == string.Empty)
				{
					m_DataStorageProvider = "SQL";
				}
				return m_DataStorageProvider;
			}
		}

		public static byte DiscoveryThreadCount
		{
			get
			{
				byte count = 10;
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(PinaColadaRegKey, false);
				try
				{
					if (pinaRk != null)
						count = (byte)(int)pinaRk.GetValue("DiscoveryThreadCount");
				}
				catch
				{
				}
				return count;
			}
		}

		public static long ImportAgentSyncWaitPeriod
		{
			get
			{
				long period = 60000;
				RegistryKey pinaRk = Registry.LocalMachine.OpenSubKey(ImportAgentARegKey, false);
				try
				{
					if (pinaRk != null)
						period = (int)pinaRk.GetValue("SyncWaitPeriod") * 1000L;
				}
				catch
				{
				}
				return period;
			}
		}

		public static string ImportAgentFolder 
		{
			get 
			{
				return s_sImportAgentFolder;
			}
		}

        public static string GetSharePathByServerName(string name)
        {
            if (name == null || name.Length == 0)
            {
                throw new ArgumentException();
            }
            // Builds the same pattern as AGENT_SHARE_FRM but in lower case; share names are
            // matched case-insensitively.
            return String.Format(@"\\{0}\pinacolada${0}$", name);
        }

    }
}
