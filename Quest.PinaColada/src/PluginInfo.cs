/*
 * Describes one plugin entry as an implementation of IMigrationTypeInfo: an ID, name and
 * description, assembly, class and namespace strings, and agent info for the source and target
 * side. It does no work of its own; PluginInfos collects these entries and PluginInfosSerializer
 * writes and reads them as XML, where XmlSerializer uses the public read/write properties and
 * needs the public parameterless constructor.
 */
namespace Quest.PinaColada
{
	public class PluginInfo : IMigrationTypeInfo
	{
		private string  m_ID;
		private string  m_Name;
		private string  m_Description;
		private string  m_Assembly;
		private string  m_Class;
		private string  m_NameSpace;

		private AgentInfo m_SourceAgentInfo;
		private AgentInfo m_TargetAgentInfo;

				public AgentInfo SourceAgentInfo
		{
			get
			{
				return m_SourceAgentInfo;
			}
			set
			{
				m_SourceAgentInfo = value;
			}
		}
		public AgentInfo TargetAgentInfo
		{
			get
			{
				return m_TargetAgentInfo;
			}
			set
			{
				m_TargetAgentInfo = value;
			}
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

		public string Assembly
		{
			get
			{
				return m_Assembly ;
			}
			set
			{
				m_Assembly = value ; 
			}
		}

		public string Class
		{
			get
			{
				return m_Class ;
			}
			set
			{
				m_Class = value ; 
			}
		}


		public string NameSpace
		{
			get
			{
				return m_NameSpace ;
			}
			set
			{
				m_NameSpace = value ; 
			}
		}
		public PluginInfo()
		{
		}
	}
}
