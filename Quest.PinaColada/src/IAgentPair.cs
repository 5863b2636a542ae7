/*
 * Groups a source Agent and a target Agent behind one COM-visible dual interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	[
	Guid("0C6EAFBA-DF2F-4d74-8B42-617D81EC3D70"),
	InterfaceType(ComInterfaceType.InterfaceIsDual),
	]
	public interface IAgentPair
	{
		// @ Source
		Agent SourceAgent{get; set;}

		// @ Target
		Agent TargetAgent{get; set;}
	}

}
