/*
 * Describes an agent that applies configuration sets: its identity, enabled flag, server, service
 * credentials and schedule. Schedule is an untyped value, and ScheduleType decides what it means.
 * GetScheduleString turns that pair into display text.
 */
using System;
namespace Quest.SharePoint.Management
{

	/// <summary>
	/// NotDefined is 0, so an agent whose type is never set reports "Not scheduled".
	/// </summary>
	public enum ScheduleTypeEnum
	{
		NotDefined,
		Hourly,
		Daily
	}

	public class ConfigSetAgent
	{
		private string m_ID;
		private string m_Name;
		private bool m_Enabled;
		private IServer m_Server;
		private bool m_bUseDefSchedule;
		private object m_Schedule;
		private ScheduleTypeEnum m_ScheduleType;
		private string m_ServiceAccount;
		private string m_ServicePassword;

		public ConfigSetAgent()
		{
			// New agents follow the default schedule until told otherwise.
			m_bUseDefSchedule = true;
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

		public bool Enabled
		{
			set
			{
				this.m_Enabled = value;
			}
			get
			{
				return this.m_Enabled;
			}
		}

		public IServer Server
		{
			set
			{
				this.m_Server = value;
			}
			get
			{
				return this.m_Server;
			}
		}

		public bool UseDefaultSchedule
		{
			set
			{
				this.m_bUseDefSchedule = value;
			}
			get
			{
				return m_bUseDefSchedule;
			}
		}

		public ScheduleTypeEnum ScheduleType
		{
			set
			{
				this.m_ScheduleType = value;
			}
			get
			{
				return this.m_ScheduleType;
			}
		}

		public object Schedule
		{
			set
			{
				this.m_Schedule = value;
			}
			get
			{
				return this.m_Schedule;
			}
		}

		public string ServiceAccount
		{
			set
			{
				this.m_ServiceAccount = value;
			}
			get
			{
				return this.m_ServiceAccount;
			}
		}

		public string ServicePassword
		{
			set
			{
				this.m_ServicePassword = value;
			}
			get
			{
				return this.m_ServicePassword;
			}
		}

		public string GetScheduleString()
		{
			string str;
			// Daily needs Schedule to hold a boxed DateTime and shows only its time of day, so a
			// value at 14:30 gives "Every day at 14:30:00". Hourly formats whatever Schedule
			// holds, so 4 gives "Every 4 hour(s)". Daily with a null or non-DateTime Schedule
			// throws on the cast.
			switch (ScheduleType)
			{
				case ScheduleTypeEnum.Daily:
					str = string.Format("Every day at {0}", ((DateTime)Schedule).TimeOfDay);
					break;
				case ScheduleTypeEnum.Hourly:
					str = string.Format("Every {0} hour(s)", Schedule);
					break;
				default:
					str = "Not scheduled";
					break;
			}
			return str;
		}
	}
}
