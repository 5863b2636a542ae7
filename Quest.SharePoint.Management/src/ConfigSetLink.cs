/*
 * Ties one ConfigSet to a target, with a propagation flag and a priority. ConfigSetLinks holds
 * these links and searches them in list order.
 */
namespace Quest.SharePoint.Management
{
	public class ConfigSetLink
	{
		private string m_ID;
		private bool m_AllowPropagation;
		private ConfigSet m_ConfigSet;
		/// <summary>
		/// Only stored here; the lookups in ConfigSetLinks follow list position, not this value.
		/// </summary>
		private int m_Priority;

		public ConfigSetLink()
		{
		}

		public string ID
		{
			set
			{
				m_ID = value;
			}
			get
			{
				return m_ID;
			}
		}

		public bool AllowPropagation
		{
			set
			{
				m_AllowPropagation = value;
			}
			get
			{
				return m_AllowPropagation;
			}
		}

		public ConfigSet ConfigSet
		{
			set
			{
				m_ConfigSet = value;
			}
			get
			{
				return m_ConfigSet;
			}
		}

		public int Priority
		{
			set
			{
				m_Priority = value;
			}
			get
			{
				return m_Priority;
			}
		}
	}
}
