/*
 * Describes one data-gathering job: its identity, which categories to collect, where results are
 * stored, which collector and account to use, its tasks, and its last and next run. The dual
 * IGatheringJob interface publishes part of this to COM under fixed DispIds, while members marked
 * ComVisible(false) stay visible only to .NET. GatheringJob stores whatever callers assign; the
 * only work it does itself is giving each new instance a fresh GUID string as its ID.
 */
using System;
using System.Runtime.InteropServices;
namespace Quest.SharePoint.Reporting
{
	
	/// <summary>
	/// Each primary member is a distinct bit (1, 2, 4, 8), so values can be OR-ed together, e.g.
	/// UserActivity | ContentStorage = 0x01 | 0x04 = 5; the last four names are aliases that share
	/// those same values.
	/// </summary>
	[GuidAttribute("46DB20FF-C053-4fa1-8115-EE0B80D8384C")]
	public enum GatheringJobCollectMaskFlags
	{
		UserActivity		= 0x01,
		ServerPerformance	= 0x02,
		ContentStorage		= 0x04,
		ConfigSetApplication= 0x08,

		/// <summary>
		/// Because aliases share values, calling ToString on a value such as 2 may return either
		/// ServerPerformance or Server.
		/// </summary>
		User				= UserActivity,
		Server				= ServerPerformance,
		Storage				= ContentStorage,
		Security			= ConfigSetApplication
	}

	[GuidAttribute("9CF6852B-1982-48c3-B346-5989C980AFBA")]
	public enum GatheringJobState: int
	{
		Unknown = 0,
		Success = 1,
		Error = 2,

		/// <summary>
		/// Idle and Errored carry the same numbers as Success and Error, so comparing against
		/// either name gives the same result.
		/// </summary>
		Idle = Success,
		Errored = Error
	}

	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[GuidAttribute("1CD1C507-4AA3-460c-9C75-EAAD946BB7C9")]
	public interface IGatheringJob
	{
		/// <summary>
		/// Fixed DispIds give late-bound COM callers stable dispatch numbers that do not depend on
		/// the order of members here.
		/// </summary>
		[DispId(1)]
		string ID{get; set;}

		[DispId(2)]
		string Name{get; set;}

		[DispId(3)]
		string Description{get; set;}

		/// <summary>
		/// Declared as a plain int rather than the flags enum, so any integer is accepted and
		/// nothing checks that only defined bits are set.
		/// </summary>
		[DispId(4)]
		int WhatToCollectMask{get; set;}

		[DispId(5)]
		IGatheringTasks GatheringTasks{get; set;}

		[ComVisible(false)]
		bool CollectFromAllServers{get; set;}


		[ComVisible(false)]
		bool RunNow{get; set;}


		[ComVisible(false)]
		IStorageConnectionInfo ReportingDBInfo{get; set;}

		[ComVisible(false)]
		ICollector DataCollector{get; set;}

		[ComVisible(false)]
		bool UseDefaultCollectorAccount{get; set;}

		[ComVisible(false)]
		string CollectorAccountUserName{get; set;}

		[ComVisible(false)]
		string CollectorAccountUserPassword{get; set;}


		[DispId(6)]
		GatheringJobState LastRunState{get; set;}

		[DispId(7)]
		DateTime LastRunDate{get; set;}

		[DispId(8)]
		bool PreConfigureSPServers{get; set; }

		[DispId(9)]
		DateTime NextRunTime{get; set; }
	}

	[GuidAttribute("81B1C6C0-6CEF-44f4-B61B-7D81009FE7F5")]
	public class GatheringJob: IGatheringJob
	{
		public GatheringJob ()
		{
			// Every job starts with a new GUID string, so freshly built jobs get distinct IDs
			// unless a caller assigns ID afterwards.
			m_ID = System.Guid.NewGuid().ToString();
		}

		#region IGatheringJob Members
		private string m_ID;
		public string ID
		{
			get
			{
				return m_ID;
			}
			set
			{
				m_ID = value;
			}
		}

		private string m_Name;
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		private string m_Description;
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}

		private IStorageConnectionInfo m_ReportingDBInfo;
		public IStorageConnectionInfo ReportingDBInfo
		{
			get
			{
				return m_ReportingDBInfo;
			}
			set
			{
				m_ReportingDBInfo = value;
			}
		}

		private int m_WhatToCollectMask;
		public int WhatToCollectMask
		{
			get
			{
				return m_WhatToCollectMask;
			}
			set
			{
				m_WhatToCollectMask = value;
			}
		}

		private bool m_CollectFromAllServers;
		public bool CollectFromAllServers
		{
			get
			{
				return m_CollectFromAllServers;
			}
			set
			{
				m_CollectFromAllServers = value;
			}
		}

		private bool m_RunNow;
		public bool RunNow
		{
			get
			{
				return m_RunNow;
			}
			set
			{
				m_RunNow = value;
			}
		}

		private ICollector m_DataCollector;
		public ICollector DataCollector
		{
			get
			{
				return m_DataCollector;
			}
			set
			{
				m_DataCollector = value;
			}
		}
		private bool m_UseDefaultCollectorAccount;

		public bool UseDefaultCollectorAccount
		{
			get
			{
				return m_UseDefaultCollectorAccount;
			}
			set
			{
				m_UseDefaultCollectorAccount = value;
			}
		}

		private string m_CollectorAccountUserName;

		public string CollectorAccountUserName
		{
			get
			{
				return m_CollectorAccountUserName;
			}
			set
			{
				m_CollectorAccountUserName = value;
			}
		}


		private string m_CollectorAccountUserPassword;
		public string CollectorAccountUserPassword
		{
			get
			{
				return m_CollectorAccountUserPassword;
			}
			set
			{
				m_CollectorAccountUserPassword = value;
			}
		}

		/// <summary>
		/// The constructor does not create this, so GatheringTasks stays null until a caller
		/// assigns a collection.
		/// </summary>
		private IGatheringTasks m_GatheringTasks;
		public IGatheringTasks GatheringTasks
		{
			get
			{
				return m_GatheringTasks;
			}
			set
			{
				m_GatheringTasks = value;
			}
		}

		private DateTime m_LastRunDate;
		public System.DateTime LastRunDate
		{
			get
			{
				return m_LastRunDate;
			}
			set
			{
				m_LastRunDate = value;
			}
		}

		/// <summary>
		/// Until assigned, this holds default(GatheringJobState), which is Unknown (0); LastRunDate
		/// and NextRunTime likewise start at DateTime.MinValue.
		/// </summary>
		private GatheringJobState m_LastRunState;
		public GatheringJobState LastRunState
		{
			get
			{
				return m_LastRunState;
			}
			set
			{
				m_LastRunState = value;
			}
		}

		private bool m_PreConfigureSPServers;
		public bool PreConfigureSPServers
		{
			get
			{
				return m_PreConfigureSPServers;
			}
			set
			{
				m_PreConfigureSPServers = value;
			}
		}

		private DateTime m_NextRunTime;
		public DateTime NextRunTime
		{
			get
			{
				return m_NextRunTime;
			}
			set
			{
				m_NextRunTime = value;
			}
		}

		#endregion
	}
}
