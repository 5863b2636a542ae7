/*
 * Holds a named configuration set: an ID, a name, a description and the setting groups it carries.
 * ConfigSetLinks.GetSPSettingValue reaches these groups by group ID and then by setting ID.
 */
namespace Quest.SharePoint.Management
{
	public class ConfigSet
	{
		private string m_ID;
		private string m_Name;
		private string m_Description;
		/// <summary>
		/// Null until assigned, and GetSPSettingValue dereferences it, so a linked set needs its
		/// groups in place.
		/// </summary>
		private SPSettingsGroups m_SPSettingsGroups;

		public ConfigSet()
		{
		}

		public string ID
		{
			set
			{
				this.m_ID = value;
			}
			get
			{
				return this.m_ID;
			}
		}

		public SPSettingsGroups SPSettingsGroups
		{
			set
			{
				this.m_SPSettingsGroups = value;
			}
			get
			{
				return this.m_SPSettingsGroups;
			}
		}

		public string Name
		{
			set
			{
				this.m_Name = value;
			}
			get
			{
				return this.m_Name;
			}
		}

		public string Description
		{
			set
			{
				this.m_Description = value;
			}
			get
			{
				return this.m_Description;
			}
		}
	}
}
