/*
 * Groups the settings for migrating permissions: an on/off flag, three site group names, read and
 * write security values, a rule list and a hashtable of extra parameters. Everything starts at its
 * type default (false, null, 0) except AdditionalParameters, which starts as an empty Hashtable;
 * PermissionsMappingRules stays null until assigned, so readers must check it before enumerating.
 */
namespace Quest.PinaColada
{
	public class PermissionsMappingSettings
	{
		private bool m_MigratePermissions;

		private string m_SiteGroupForMigratingUsers;

		private string m_SiteGroupForDefaultUsers;

		private string m_SiteGroupForAnonymousUsers;

		private int    m_ReadSecurity;

		private int    m_WriteSecurity;

		private PermissionsMappingRules m_PermissionsMappingRules;

		/// <summary>
		/// Hashtable keys and values are untyped objects, so readers cast what they take out; a
		/// missing key reads back as null rather than throwing.
		/// </summary>
		private System.Collections.Hashtable m_AdditionalParameters = new System.Collections.Hashtable();



		public PermissionsMappingSettings()
		{
		}


		public bool MigratePermissions
		{
			get
			{
				return m_MigratePermissions;
			}
			set
			{
				m_MigratePermissions = value;
			}
		}



		public string SiteGroupForMigratingUsers
		{
			get
			{
				return m_SiteGroupForMigratingUsers;
			}
			set
			{
				m_SiteGroupForMigratingUsers = value;
			}
		}


		public string SiteGroupForDefaultUsers
		{
			get
			{
				return m_SiteGroupForDefaultUsers;
			}
			set
			{
				m_SiteGroupForDefaultUsers = value;
			}
		}

		public string SiteGroupForAnonymousUsers
		{
			get
			{
				return m_SiteGroupForAnonymousUsers;
			}
			set
			{
				m_SiteGroupForAnonymousUsers = value;
			}
		}



		public int ReadSecurity
		{
			get
			{
				return m_ReadSecurity;
			}
			set
			{
				m_ReadSecurity = value;
				
			}
		}
		public int WriteSecurity
		{
			get
			{
				return m_WriteSecurity;
			}
			set
			{
				m_WriteSecurity = value;
				
			}
		}

		public System.Collections.Hashtable AdditionalParameters
		{
			get
			{
				return m_AdditionalParameters;
			}
			set
			{
				m_AdditionalParameters = value;
			}
		}


		public PermissionsMappingRules PermissionsMappingRules
		{
			get
			{
				return m_PermissionsMappingRules;
			}
			set
			{
				m_PermissionsMappingRules = value;
			}
		}
	}
}
