/*
 * Defines a migration job as a COM-visible dual interface. It links source and target servers, an
 * AgentPair and a set of MigrationTasks under a MigrationJobTemplate, with a start time and a
 * schedule string. Commit progress is held in three JobState values: one overall and one for each
 * agent.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
    /// <summary>
    /// A fixed Guid with InterfaceIsDual lets COM clients bind early or late to a stable ID.
    /// </summary>
    [
    Guid("F8B09F7C-4840-4f11-BE6C-238AC5FFA615"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ]
	public interface IMigrationJob
	{
		// @ ID
		string ID
		{
			get;
			set;
		}

		// @ Enabled
		bool Enabled
		{
			get;
			set;
		}

		// @ Name
		string Name
		{
			get;
			set;
		}
        
        // @ Description
        string Description
        {
            get;
            set;
        }

        // @ SourceServer
        Quest.SharePoint.Server SourceServer
        {
            get;
            set;
        }

        // @ TargetServer
        Quest.SharePoint.Server TargetServer
        {
            get;
            set;
        }

		// @ MigrationTypeID
		string MigrationTypeID
		{
			get;
			set;
		}

		// @ StartTime
		DateTime StartTime
		{
			get;
			set;
		}

		// @ AgentPair
		AgentPair AgentPair
		{
			get;
			set;
		}

		// @ Tasks
		MigrationTasks Tasks
		{
			get;
			set;
		}

		// @ StateForSourceAgent
		JobState StateForSourceAgent
		{
			// This value is kept apart from StateForTargetAgent and State, so each agent's commit
			// state can differ from the other's.
			get;
			set;
		}

		// @ StateForTargetAgent
		JobState StateForTargetAgent
		{
			get;
			set;
		}

        // @ State
        JobState State
        {
            get;
            set;
        }

		// @ Template
		MigrationJobTemplate Template
		{
			get;
			set;
		}

		// @ NeedSyncAllContent
		bool NeedSyncAllContent
		{
			get;
			set;
		}

		// @ NeedSyncFolderContent
		bool NeedSyncFolderContent
		{
			get;
			set;
		}

		// @ Schedule
		string Schedule
		{
			// Schedule is a plain string, and the interface sets no format for it.
			get;
			set;
		}
    }
}
