/*
 * Describes one migration task: source and target item containers, whether sub-containers go too,
 * a site template name and a generation depth. The constructor gives each task a new ID, sets
 * depth to 2 and the site template to "default"; From and To stay null until assigned.
 */
using System;
using Quest.SharePoint;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	[Guid("EA773F17-93F1-4e12-B1E0-6617476EB404")]
	public class MigrationTask: IMigrationTask
	{
		private string         m_ID ;
		private bool           m_MigrateSubItemContainers; 
		private string         m_SiteTemplate;
		private short          m_Depth;
		private ItemContainer  m_From;
		private ItemContainer  m_To;
		private MigrationOptions m_MigrationOptions;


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

		public bool MigrateSubItemContainers
		{
			get
			{
				return m_MigrateSubItemContainers;
			}
			set
			{
				m_MigrateSubItemContainers = value ;
			}
		}


		public ItemContainer From
		{
			get
			{
				return m_From;
			}
			set
			{
				m_From = value; 
			}
	
		}

		public ItemContainer To
		{
			get
			{
				return m_To;
			}
			set
			{
				m_To = value;
			}
		}

		public string SiteTemplate
		{
			get
			{
				return m_SiteTemplate;
			}
			set
			{
				m_SiteTemplate = value;
			}

		}

		public short GenerationDepth
		{
			get
			{
				return m_Depth;
			}
			set
			{
				m_Depth = value;
			}
		}
	

		public MigrationTask()
		{
			// The ID must stay a parseable GUID string, because the string indexer of
			// MigrationTasks converts it with new Guid.
			ID = System.Guid.NewGuid().ToString() ;
			m_Depth = 2;
			m_SiteTemplate = "default";
		}
	}
}
