/*
 * Holds fixed GUID values as static members of nested structs, so the whole solution can read them
 * without creating an instance.
 */
using System;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// This is holder of SPF snapin specific identifiers, defined once for whole solution
	/// </summary>
	public class SnapinsSharedIdentifiers
	{
		/// <summary>
		/// These are bare strings without braces, while NodeGuids holds parsed Guid values.
		/// </summary>
		public struct SnapinGuid
		{
			public static string ESPSnapin = "B219CFED-BAFC-4317-9C29-58970536C0EC";
			public static string ReportingSnapin = "C77A46B8-57C7-425c-848C-00F75D01AD7A";
		}
		public struct NodeGuids
		{
			public static Guid Servers = new Guid(@"{cee0c942-3a28-4e8d-afa8-bec4fe0eb98a}");
			public static Guid Errors = new Guid(@"{e3e1254c-e14b-42bc-9c05-794b5b06804d}");
			public static Guid Reporting = new Guid(@"{489b9cfc-1153-46e5-bced-c96c707f40ca}");
			public static Guid GatheringJobs = new Guid(@"{78e1c6e8-deac-4967-acb4-26c30d2c2620}");
			public static Guid WebReports = new Guid(@"{500815e8-9a0f-4e79-a86b-13637078e8fe}");
			public static Guid Collectors = new Guid(@"{FDF9AD24-0A2D-49b2-83A7-710D07EE8E69}");
			/// <summary>
			/// Built from its numeric parts rather than parsed from text; the result is an ordinary
			/// Guid, just like the string-built ones above.
			/// </summary>
			public static Guid Report_Summary = new Guid(0x31f396e7, 0x8516, 0x4c3b, 0x9e, 0x79, 0x7a, 0x3b, 0x33, 0xa8, 0x96, 0x47);
			public static Guid Report_Details = new Guid(0x4ac92834, 0xb5ba, 0x4f90, 0xa3, 0x37, 0xfa, 0xa3, 0xd1, 0x8b, 0x36, 0x49);
		}
	}



}
