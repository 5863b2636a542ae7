// Stand-in for the service-control part of the AEADMINLib COM library (a remote Windows service
// control manager), which is not available here. Only the members ServiceManager calls.
// Each machine's services are kept in a plain file, <temp>/AEADMINLib/<MACHINE>.services, one
// service a line (tab-separated fields), so that install, start, stop, update and remove change
// what the next call, from any object or process, sees. Failures are reported as the COM class
// does: through the OnError event of the aeLogClass set as Log, with a Win32 error code.
using System;
using System.Collections;
using System.IO;
using System.Text;
using AUTILSLib;

namespace AEADMINLib
{
	public enum aeSERVICE_STATE
	{
		SERVICE_NOT_EXIST = 0,
		SERVICE_STOPPED = 1,
		SERVICE_START_PENDING = 2,
		SERVICE_RUNNING = 4
	}

	public enum aeSERVICE_START_TYPE
	{
		SERVICE_AUTO_START = 2,
		SERVICE_DEMAND_START = 3,
		SERVICE_DISABLED = 4
	}

	public enum aeSERVICE_TYPE
	{
		SERVICE_WIN32_OWN_PROCESS = 0x10
	}

	public enum aeSERVICE_CONTROL
	{
		SERVICE_CONTROL_STOP = 1
	}

	public enum aeSC_MANAGER_ACCESS_TYPE
	{
		SC_MANAGER_ENUMERATE_SERVICE = 0x4,
		SC_MANAGER_ALL_ACCESS = 0xF003F
	}

	public enum aeSERVICE_ACCESS_TYPE
	{
		SERVICE_QUERY_STATUS = 0x4,
		SERVICE_START = 0x10,
		SERVICE_STOP = 0x20,
		SERVICE_ALL_ACCESS = 0xF01FF
	}

	public interface IaeServiceRights
	{
		int SCmanagerRights { set; }
		int ServiceRights { set; }
	}

	/// <summary>
	/// One service of one machine: System picks the machine, ServiceName the service ("" = none).
	/// The descriptive properties are read from the machine's file when ServiceName is set or Get is
	/// called, and written back by Install or Put.
	/// </summary>
	public class aeServiceClass : IaeServiceRights
	{
		private const int ERROR_SERVICE_ALREADY_RUNNING = 1056;
		private const int ERROR_SERVICE_DISABLED = 1058;
		private const int ERROR_SERVICE_DOES_NOT_EXIST = 1060;
		private const int ERROR_SERVICE_NOT_ACTIVE = 1062;
		private const int ERROR_SERVICE_EXISTS = 1073;

		private string m_System = Environment.MachineName;
		private string m_ServiceName = string.Empty;
		private string[] m_Fields = new string[9];
		private aeLogClass m_Log = null;

		// field order in a line of the machine's file
		private const int NAME = 0, DISPLAY = 1, DESCRIPTION = 2, START = 3, PATH = 4, ACCOUNT = 5, PSW = 6, TYPE = 7, STATE = 8;

		public aeLogClass Log { get { return m_Log; } set { m_Log = value; } }

		public int SCmanagerRights { set { } }
		public int ServiceRights { set { } }

		public string System
		{
			get { return m_System; }
			set { m_System = (value == null || value.Trim('\\').Length == 0) ? Environment.MachineName : value.Trim('\\'); }
		}

		public string ServiceName
		{
			get { return m_ServiceName; }
			set
			{
				m_ServiceName = (value == null) ? string.Empty : value;
				string[] stored = m_ServiceName.Length > 0 ? Find(Load()) : null;
				m_Fields = (stored != null) ? stored : new string[] { m_ServiceName, "", "", "3", "", "", "", "16", "0" };
			}
		}

		public aeSERVICE_STATE ServiceState
		{
			get
			{
				string[] stored = Find(Load());
				return (stored == null) ? aeSERVICE_STATE.SERVICE_NOT_EXIST : (aeSERVICE_STATE)int.Parse(stored[STATE]);
			}
		}

		public string DisplayName { get { return m_Fields[DISPLAY]; } set { m_Fields[DISPLAY] = value; } }
		public string Description { get { return m_Fields[DESCRIPTION]; } set { m_Fields[DESCRIPTION] = value; } }
		public string PathToExecutable { get { return m_Fields[PATH]; } set { m_Fields[PATH] = value; } }
		public string LogonAccount { get { return m_Fields[ACCOUNT]; } set { m_Fields[ACCOUNT] = value; } }
		public string LogonPsw { set { m_Fields[PSW] = value; } }
		public bool AllowInteractWithDesktop { set { } }
		public int ServiceType { set { m_Fields[TYPE] = value.ToString(); } }

		public aeSERVICE_START_TYPE StartupType
		{
			get { return (aeSERVICE_START_TYPE)int.Parse(m_Fields[START]); }
			set { m_Fields[START] = ((int)value).ToString(); }
		}

		/// <summary>
		/// Adds the service, stopped, with the properties set so far; with no logon account it runs
		/// as LocalSystem, as Windows does. The flag is not used here.
		/// </summary>
		public bool Install(bool flag)
		{
			ArrayList services = Load();
			if (Find(services) != null)
				return Fail(ERROR_SERVICE_EXISTS, "The specified service already exists.");
			m_Fields[NAME] = m_ServiceName;
			if (m_Fields[ACCOUNT] == null || m_Fields[ACCOUNT].Length == 0)
				m_Fields[ACCOUNT] = "LocalSystem";
			m_Fields[STATE] = ((int)aeSERVICE_STATE.SERVICE_STOPPED).ToString();
			services.Add(m_Fields.Clone());
			Save(services);
			return true;
		}

		public bool Remove()
		{
			ArrayList services = Load();
			string[] stored = Find(services);
			if (stored == null)
				return Fail(ERROR_SERVICE_DOES_NOT_EXIST, "The specified service does not exist as an installed service.");
			services.Remove(stored);
			Save(services);
			return true;
		}

		public bool Get()
		{
			string[] stored = Find(Load());
			if (stored == null)
				return Fail(ERROR_SERVICE_DOES_NOT_EXIST, "The specified service does not exist as an installed service.");
			m_Fields = stored;
			return true;
		}

		public bool Put()
		{
			return Change(delegate(string[] stored) { string state = stored[STATE]; m_Fields.CopyTo(stored, 0); stored[NAME] = m_ServiceName; stored[STATE] = state; return 0; });
		}

		public bool Start(string args)
		{
			return Change(delegate(string[] stored)
			{
				if (stored[START] == ((int)aeSERVICE_START_TYPE.SERVICE_DISABLED).ToString())
					return ERROR_SERVICE_DISABLED;
				if (stored[STATE] == ((int)aeSERVICE_STATE.SERVICE_RUNNING).ToString())
					return ERROR_SERVICE_ALREADY_RUNNING;
				stored[STATE] = ((int)aeSERVICE_STATE.SERVICE_RUNNING).ToString();
				return 0;
			});
		}

		public bool SendServiceControl(int control)
		{
			return Change(delegate(string[] stored)
			{
				if (control != (int)aeSERVICE_CONTROL.SERVICE_CONTROL_STOP)
					return 0;
				if (stored[STATE] != ((int)aeSERVICE_STATE.SERVICE_RUNNING).ToString())
					return ERROR_SERVICE_NOT_ACTIVE;
				stored[STATE] = ((int)aeSERVICE_STATE.SERVICE_STOPPED).ToString();
				return 0;
			});
		}

		private delegate int Edit(string[] stored);

		/// <summary>
		/// Applies an edit to the stored service and saves it; the edit returns 0 or a Win32 error.
		/// </summary>
		private bool Change(Edit edit)
		{
			ArrayList services = Load();
			string[] stored = Find(services);
			int error = (stored == null) ? ERROR_SERVICE_DOES_NOT_EXIST : edit(stored);
			if (error != 0)
				return Fail(error, "Service control failed.");
			Save(services);
			return true;
		}

		private bool Fail(int error, string description)
		{
			if (m_Log != null)
				m_Log.LogError(m_System, "aeService " + m_ServiceName, 0, error, description);
			return false;
		}

		private string[] Find(ArrayList services)
		{
			foreach (string[] service in services)
				if (m_ServiceName.Length > 0 && string.Compare(service[NAME], m_ServiceName, true) == 0)
					return service;
			return null;
		}

		private string FileName
		{
			get
			{
				string folder = Path.Combine(Path.GetTempPath(), "AEADMINLib");
				Directory.CreateDirectory(folder);
				return Path.Combine(folder, m_System.ToUpperInvariant() + ".services");
			}
		}

		private ArrayList Load()
		{
			ArrayList services = new ArrayList();
			if (File.Exists(FileName))
				foreach (string line in File.ReadAllLines(FileName))
					if (line.Length > 0)
						services.Add(line.Split('\t'));
			return services;
		}

		private void Save(ArrayList services)
		{
			StringBuilder text = new StringBuilder();
			foreach (string[] service in services)
				text.AppendLine(string.Join("\t", service));
			File.WriteAllText(FileName, text.ToString());
		}
	}
}
