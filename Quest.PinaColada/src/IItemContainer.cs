/*
 * Describes a container of migratable items as a COM-visible dual interface. Besides its own
 * metadata, it holds current and deleted items, field definitions and permissions. It refers to
 * its parent by ParentContainerID and to its children through the Childs object collection, so the
 * tree can be walked both ways; ExcludeType takes the None, ThisOnly or WithChildren value.
 */
namespace Quest.PinaColada
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Changing this Guid breaks COM clients built against the registered interface ID.
	/// </summary>
	[
	Guid("3682C178-4CDC-4b67-A5EE-A09C74353AB5"),
	InterfaceType(ComInterfaceType.InterfaceIsDual),
	]
	public interface IItemContainer
	{
		// @ ID
		string ID {get; set;}
		
		// @ Name
		string Name {get; set;}
		
		// @ Description
		string Description {get; set;}

		// @ TemplateName
		string TemplateName {get; set;}

		// @ Type
		string Type {get; set;}

		// @ Path
		string Path {get; set;}

		// @ ParentContainerID
		string ParentContainerID {get; set;}

		// @ Items
		ItemCollection Items {get; set;}
	  
		// @ DeletedItems
		ItemCollection DeletedItems {get; set;}
	  
		// @ Childs
		ItemContainers Childs {get; set;}

		// @ Fields
		ItemFields Fields {get; set;}

		// @ ACL
		Permissions ACL {get; set;}

		// @ ExcludedChildren
		ItemContainers ExcludedChildren {get; set;}

		// @ Available
		bool Available {get; set;}

		// @ Manual
		bool Manual {get; set;}

		// @ ExcludeType
		ExcludeType ExcludeType {get; set;}
		
		// @ IsSwitched
		bool IsSwitched {get; set;}
	}
}
