/*
 * Holds the settings and state of one migration job: source and target servers, the migration type
 * ID, an agent pair, the task list, excluded containers, a template reference, sync flags and a
 * schedule string. The constructor gives each job a new GUID as its ID, enables it, creates an
 * agent pair and sets both per-agent states to NeedToCommit, while the overall State, StartTime,
 * servers and template keep their type defaults until assigned. Tasks and ExcludedObjects start as
 * empty collections, so they are non-null unless replaced through their setters.
 */
using System;
using System.Runtime.InteropServices;
using Quest.SharePoint;

namespace Quest.PinaColada
{
	/// <summary>
	/// The Guid attribute fixes the class's GUID for COM interop, so changing it changes the
	/// identity COM clients see.
	/// </summary>
	[Guid("D470754C-1D99-406d-8981-0E2B465FC6E5")]
	public class MigrationJob: IMigrationJob
	{
		private string m_ID;
		private bool m_Enabled;
		private string m_Name;
		private string m_Description ;
	
		private Server m_SourceServer ;
		private Server m_TargetServer;

		private string       m_MigrationTypeID;
		private DateTime     m_StartTime;
		
		private AgentPair        m_AgentPair;
		private MigrationTasks   m_Tasks = new MigrationTasks();
		/// <summary>
		/// The overall state is kept apart from the two per-agent states; nothing here links them,
		/// so callers update each one on its own.
		/// </summary>
		private JobState         m_State;
		private JobState         m_StateForSourceAgent;
		private JobState         m_StateForTargetAgent;
		private MigrationJobTemplate m_Template;

		private bool			m_bNeedSyncAllContent;
		private bool			m_bNeedSyncFolderContent;

		private ItemContainers	m_Excludes = new ItemContainers();

		private string			m_sSchedule;

		public MigrationJob()
		{
			// Set through the ID property; a new GUID string per job gives new jobs distinct IDs.
			ID = System.Guid.NewGuid().ToString();
			m_StateForSourceAgent = JobState.NeedToCommit;
			m_StateForTargetAgent = JobState.NeedToCommit;
			this.Enabled = true;
			m_AgentPair = new AgentPair();
			m_bNeedSyncAllContent = false;
			m_bNeedSyncFolderContent = false;
			// Schedule starts as an empty string rather than null.
			m_sSchedule = string.Empty;

		}


		public string ID
		{
			get
			{
				return m_ID ;
			}
			set
			{
				m_ID = value ; 
			}
		}

		public string Name
		{
			get
			{
				return m_Name ;
			}
			set
			{
				m_Name = value ; 
			}
		}

		public string Description
		{
			get
			{
				return m_Description ;
			}
			set
			{
				m_Description = value ; 
			}
		}

		public bool Enabled
		{
			get
			{
				return m_Enabled ;
			}
			set
			{
				m_Enabled = value ; 
			}
		}

		public Server	SourceServer 
		{
			get
			{
				return m_SourceServer;
			}
			set
			{
				m_SourceServer = value;
			}
		}

		public Server TargetServer 
		{
			get
			{
				return m_TargetServer;
			}
			set
			{
				m_TargetServer = value;
			}
		}

		public string MigrationTypeID
		{
			get
			{
				return m_MigrationTypeID;
			}
			set
			{
				m_MigrationTypeID = value;
			}
		}
		

		public DateTime StartTime
		{
			get
			{
				return m_StartTime;
			}
			set
			{
				m_StartTime = value;
			}
		}

		public AgentPair AgentPair
		{
			get
			{
				return m_AgentPair;
			}
			set
			{
				m_AgentPair = value;
			}
		}


		
		public MigrationTasks Tasks
		{
			get
			{
				return m_Tasks;
			}
			set
			{
				m_Tasks = value;
			}
		}

		public JobState State
		{
			get
			{
				return m_State;
			}
			set
			{
				m_State = value;
			}
		}

		public JobState StateForSourceAgent
		{
			get
			{
				return m_StateForSourceAgent;
			}
			set
			{
				m_StateForSourceAgent = value;
			}
		}

		public JobState StateForTargetAgent
		{
			get
			{
				return m_StateForTargetAgent;
			}
			set
			{
				m_StateForTargetAgent = value;
			}
		}
		
		public MigrationJobTemplate Template
		{
			get
			{
				return m_Template;
			}
			set
			{
				m_Template = value;
			}
		}

		public ItemContainers ExcludedObjects
		{
			get
			{
				return m_Excludes;
			}
			set
			{
				m_Excludes = value;
			}
		}

		public bool NeedSyncAllContent
		{
			get
			{
				return m_bNeedSyncAllContent;
			}
			set
			{
				m_bNeedSyncAllContent = value;
			}
		}

		public bool NeedSyncFolderContent
		{
			get
			{
				return m_bNeedSyncFolderContent;
			}
			set
			{
				m_bNeedSyncFolderContent = value;
			}
		}


		public string Schedule
		{
            get
            {
				return m_sSchedule;
            }
            set
            {
				m_sSchedule = value;
            }
        }
	}
}
