using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	// @ A
	#region AgentStatus

	[Guid("FB5B1064-0E3A-42ff-B9E5-C4A19A09B695")]
	public enum AgentStatus
	{
        /// <summary>
        /// Error is 0, so an unset AgentStatus reads as Error rather than Stopped.
        /// </summary>
        Error,
        Started,
        Stopped,
	}
	#endregion

	// @ E
	#region ExcludeType

	[Guid("6E2C64B8-6397-455a-B6A0-1192AC1C9377")]
	public enum ExcludeType
	{
		/// <summary>
		/// Members take the default numbering 0, 1, 2, so the stored integer is the contract;
		/// inserting a member shifts the values after it.
		/// </summary>
		None, //0
		ThisOnly, //1
		WithChildren, //2
	}
	#endregion

	// @ I
	#region ItemFieldType

	public enum ItemFieldType
	{
        tInt,
        tString,
        tDateTime,
        tGuid,
        tHtmlText,
		tNA,
	}
	#endregion

	#region ItemsGroup

	/// <summary>
	/// Numbering starts at 1, so the default value 0 of an ItemsGroup matches no member.
	/// </summary>
	public enum ItemsGroup 
	{
		// @ AllItems
		AllItems = 1,

		// @ OwnItems
		OwnItems
	}
	#endregion

	// @ J
	#region JobState

	[Guid("79604818-8269-4b9c-B79D-6FF1EE622FC4")]
	public enum JobState
	{
		/// <summary>
		/// Commited is 0, so a fresh JobState with no value assigned reads as already committed.
		/// </summary>
		Commited,
		NeedToCommit,
		Commiting,
		FailedToCommit,
	}
	#endregion

	// @ S
	#region SPTypesEnum

	public enum SPTypesEnum
	{
		// @ DocumentsLibrary
		DocumentsLibrary = 1,
		
		// @ Discussions
		Discussions = 3,
		
		// @ List
		List = 0,
		
		// @ VirtualServer
		VirtualServer = 4,
		
		// @ Site
		Site = 5,
	}
	#endregion

	// @ U
	#region UserTypeEnum

	public enum UserTypeEnum
	{
		// @ Default (other)
		Default,
		
		// @ Anonymous 
		Anonymous,
        
        // @ Ordinary
        Ordinary,
	}
	#endregion

	// @ O
	#region OwnerType

	// @ The table an additional parameter belongs to (the store's TABLE_*_ID numbers)
	public enum OwnerType
	{
		Server = 2,
	}
	#endregion

} // namespace Quest.PinaColada
