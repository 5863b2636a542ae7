/*
 * Describes one migration step from one ItemContainer to another as a COM-visible dual interface,
 * with a flag for including sub-containers.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	[
	Guid("A0887828-C0A8-4d37-B724-B3E8364AC052"),
	InterfaceType(ComInterfaceType.InterfaceIsDual),
	]
	public interface IMigrationTask
	{
		//ID
		string ID{get; set;}

        //MigrateSubItemContainers
		bool MigrateSubItemContainers{get; set;}

		//From
		ItemContainer From{get; set;}

		//To
		ItemContainer To{get; set;}
	}
}
