/*
 * Describes one gathering task: a target server, a GUID-string ID and the outcome of its last run,
 * plus a flag for hiding it from users. IGatheringTask exposes these members to COM as a dual
 * interface; the class only stores the values it is given.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.SharePoint.Reporting
{
	

	[GuidAttribute("9B9FC0BD-7B7F-4c5a-9F85-E15369FAC6B3")]
	public enum GatheringTaskState: int
	{
		Unknown = 0,
		Success = 1,
		Error = 2,

		/// <summary>
		/// Unlike GatheringJobState, this enum has no Idle alias; Errored has the same value as
		/// Error (2).
		/// </summary>
		Errored = Error
	}

	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[GuidAttribute("02A6878A-56A1-4cf9-AAB3-7BC727CAD2D1")]
	public interface IGatheringTask
	{
		[DispId(1)]
		string ID{get; set;}

		[DispId(2)]
		IServer SharePointServer{get; set;}

		[DispId(3)]
		DateTime LastRunDate{get; set;}

		[DispId(4)]
		GatheringTaskState LastRunStatus{get; set;}

		[DispId(5)]
		string LastRunStatusDescription{get; set;}

		/// <summary>
		/// This member has no DispId attribute, so COM assigns its dispatch ID automatically
		/// instead of using a fixed one.
		/// </summary>
		bool IsHiddenFromUser{get; set;}
	}

	[GuidAttribute("85399EDF-681F-4bae-AA3C-F8647578B2A1")]
	public class GatheringTask: IGatheringTask
	{
		public GatheringTask()
		{
			m_IsHiddenFromUser = false;
			// Each new task gets a fresh GUID string as its ID; IsHiddenFromUser is set to false
			// explicitly, matching the field's default.
			m_ID = System.Guid.NewGuid().ToString();
		}

		#region IGatheringTask Members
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

		private IServer m_SharePointServer;
		public IServer SharePointServer
		{
			get
			{
				return m_SharePointServer;
			}
			set
			{
				m_SharePointServer = value;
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
		/// Starts as Unknown (0) until a caller records a run result.
		/// </summary>
		private GatheringTaskState m_LastRunStatus;
		public GatheringTaskState LastRunStatus
		{
			get
			{
				return m_LastRunStatus;
			}
			set
			{
				m_LastRunStatus = value;
			}
		}

		private string m_LastRunStatusDescritpion;

		public string LastRunStatusDescription
		{
			get
			{
				return m_LastRunStatusDescritpion;
			}
			set
			{
				m_LastRunStatusDescritpion = value;
			}
		}

		private bool m_IsHiddenFromUser;

		public bool IsHiddenFromUser
		{
			get
			{
				return m_IsHiddenFromUser;
			}
			set
			{
				m_IsHiddenFromUser = value;
			}
		}

		#endregion
	}
}
