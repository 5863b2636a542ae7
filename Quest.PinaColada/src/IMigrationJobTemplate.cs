/*
 * Describes a reusable job template as a COM-visible dual interface, carrying permissions, field
 * and source-container mapping settings.
 */
namespace Quest.PinaColada
{
	using System;
    using System.Runtime.InteropServices;

    [
    Guid("014E19DD-BD07-4492-A773-87EFF68C9410"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ]
	public interface IMigrationJobTemplate
	{
		// @ ID
		string ID 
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

		// @ IsBase
		bool IsBase
		{
			get;
			set;
		}
		

		// @ PermissionsMappingSettings
		PermissionsMappingSettings PermissionsMappingSettings
		{
			get;
			set;
		}

		// @ Mapping
		FieldsMappingSettings FieldsMappingSettings
		{
			get;
			set;
		}

		// @ SourceContainersMappingSettings
		SourceContainersMappingSettings SourceContainersMappingSettings
		{
			// This property is get-only, so a COM client cannot assign a different
			// mapping-settings object to a template.
			get;
		}
	}
}
