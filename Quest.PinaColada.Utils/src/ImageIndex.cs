/*
 * Maps names to integer positions in image lists. ImageIndex16 numbers its icons 0 to 40 in one
 * list and adds alias names that reuse those same numbers. ImageIndex32 indexes a second list.
 */
namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Each value is written out explicitly, so a new icon needs the next free number, 41, and a
	/// matching image at that position in the list.
	/// </summary>
	public enum ImageIndex16
	{
		DISCUSSION = 0,
		DISCUSSIONS = 1,
		DOCLIB = 2,
		DOCUMENT = 3,
		LIST = 4,
		LISTS = 5,
		VIRTUAL_SERVER = 6,
		SERVERS = 7,
		SITES = 8,
		SITE =9,
		PORTAL_SITE = 10,
		DOCLIBS = 11,
		ESP = 12,
		USERS = 13,
		SURVEYS = 14,
		SURVEY = 15,
		ISSUES = 16,
		ISSUE = 17,
		HOME = 18,
		ANNOUNCEMENTS = 19,
		CONTACTS = 20,
		EVENTS = 21,
		LINKS = 22,
		TASKS = 23,
		GatheringJobs = 24,
		WebReports = 25,
		Reporting = 26,
		Job = 27,
		Collectors = 28,
		Shanghai = 29,
		Agent = 30,
		Agents = 31,
		Excange_PF = 32,
	    Migration_Job = 33,
	    Migration_Jobs = 34,
	    Migration = 35,
	    Templates = 36,
	    Template = 37,
	    BaseTemplate = 38,
	    Toolbar = 39,
	    Unavailable_Agent = 40,

		// The names the snap-ins use for the same icons.
		DISCUSSION_LIST = DISCUSSION,
		DISCUSSION_LISTS = DISCUSSIONS,
		DOCUMENT_LIBRARY = DOCLIB,
		DOCUMENT_LIBRARIES = DOCLIBS,
		/// <summary>
		/// Aliases add no image slots: DOCUMENT_LIBRARIES and DOCUMENT_LIBRARY_LISTS both resolve
		/// to DOCLIBS, 11.
		/// </summary>
		DOCUMENT_LIBRARY_LISTS = DOCLIBS,
		GENERIC_LIST = LIST,
		GENERIC_LISTS = LISTS,
		ISSUE_TRACKING = ISSUE,
		ISSUE_TRACKING_LISTS = ISSUES,
		ANNOUNCEMENTS_LIST = ANNOUNCEMENTS,
		CONTACTS_LIST = CONTACTS,
		EVENTS_LIST = EVENTS,
		LINKS_LIST = LINKS,
		TASKS_LIST = TASKS,
		USERS_LIST = USERS,
		SUB_SITES = SITES,
		ENTERPRISE_SHAREPOINT = ESP,
		SnapIn = ESP,
		Document = DOCUMENT,
		ReportingServices = Reporting
	}

	/// <summary>
	/// Index into the separate 32-pixel image list: the root's icon and the SharePoint snap-in's.
	/// </summary>
	public enum ImageIndex32
	{
		Shanghai = 0,
		SnapIn32 = 1,
		/// <summary>
		/// Equal to Shanghai, so both names select image 0.
		/// </summary>
		Shanghai180 = Shanghai
	}
}
