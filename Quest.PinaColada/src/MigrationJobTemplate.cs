/*
 * Holds a reusable job template: ID, name, description, a base flag, permission and field mapping
 * settings, and a container mapping keyed by source folder class. The constructor gives the
 * template a new GUID ID and seeds the container mapping with six default entries; permission and
 * field mapping settings stay null until set.
 */
using System;
using Quest.SharePoint;

using System.Runtime.InteropServices;


namespace Quest.PinaColada
{
	[Guid("D4025D2A-351D-4290-BB0F-1E137617F523")]

	public class MigrationJobTemplate: IMigrationJobTemplate
	{
		private string m_ID; 
		private string m_Name ;
		private SourceContainersMappingSettings m_FoldersMapping;
		private string m_Description ;

		
		private bool m_IsBase ;

		private PermissionsMappingSettings m_PermissionsMappingSettings;

		private FieldsMappingSettings m_FieldsMappingSettings;

		public MigrationJobTemplate()
		{
			m_ID = System.Guid.NewGuid().ToString();
			// The first three keys map to their own list names with true; the three others all map
			// to "Custom List" with false, and each entry repeats its key as its last argument.
			m_FoldersMapping = new SourceContainersMappingSettings(1);
			m_FoldersMapping["IPF.Contact"]= new SourceContainerMappingSetting("Contacts",true,"STS#0","IPF.Contact");
			m_FoldersMapping["IPF.Task"]= new SourceContainerMappingSetting("Tasks",true,"STS#0","IPF.Task");
			m_FoldersMapping["IPF.Appointment"]= new SourceContainerMappingSetting("Events",true,"STS#0","IPF.Appointment");
			m_FoldersMapping["IPF.Note"]= new SourceContainerMappingSetting("Custom List",false,"STS#0","IPF.Note");
			m_FoldersMapping["IPF.StickyNote"]= new SourceContainerMappingSetting("Custom List",false,"STS#0","IPF.StickyNote");
			m_FoldersMapping["IPF.Journal"]= new SourceContainerMappingSetting("Custom List",false,"STS#0","IPF.Journal");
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

		public bool IsBase 
		{
			get
			{
				return m_IsBase ;
			}
			set
			{
				m_IsBase = value ; 
			}
		}

		public PermissionsMappingSettings PermissionsMappingSettings
		{
			get
			{
				return m_PermissionsMappingSettings;
			}
			set
			{
				m_PermissionsMappingSettings = value;
			}
		}


		public FieldsMappingSettings FieldsMappingSettings
		{
			get
			{
				return m_FieldsMappingSettings;
			}
			set
			{
				m_FieldsMappingSettings = value;
			}
		}

		public SourceContainersMappingSettings SourceContainersMappingSettings
		{
			get
			{
				return m_FoldersMapping;
			}
			// Replacing the mapping drops the six seeded entries unless the new object carries
			// them.
			set
			{
				m_FoldersMapping = value;
			}
		}
	}




	
}
