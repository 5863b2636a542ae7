/*
 * Extends the storage connection settings with data-retention options: whether old data is purged
 * automatically, how old it must be, and how often cleanup runs. Each option is held as an int
 * together with a TimeInterval. StatisticDbInfo stores these values as given and validates none of
 * them.
 */
using System.Runtime.InteropServices;

namespace Quest.SharePoint.Reporting
{
	[GuidAttribute("E2753ABA-4C37-47b5-8685-3FA45665B476")]
	public enum TimeInterval: int
	{
		/// <summary>
		/// none and Unknown share -1, while the default value 0 is min, so an interval that is
		/// never set reads as min rather than none.
		/// </summary>
		none = -1,
		Unknown = -1,
		min = 0,
		hour = 1,
		day = 2,
		week = 3,
		month = 4
	}

	[GuidAttribute("852A7ECF-F332-4086-A69F-1023BEBFA0F5")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	public interface IStatisticDbInfo: IStorageConnectionInfo
	{

		bool EnableAutoPurgingData
		{
			get;
			set;
		}

		int PurgeDataOlderThanValue
		{
			get;
			set;
		}

		TimeInterval PurgeDataOlderThanValueType
		{
			get;
			set;
		}

		int RunCleanupEveryValue
		{
			get;
			set;
		}

		TimeInterval RunCleanupEveryValueType
		{
			get;
			set;
		}
	}

	[GuidAttribute("AAA2C72A-2E5F-48af-9378-16529D7BD641")]
	public class StatisticDbInfo: StorageConnectionInfo, IStatisticDbInfo
	{
		/// <summary>
		/// Chains to StorageConnectionInfo's constructor; the retention fields start at false, 0
		/// and min (0).
		/// </summary>
		public StatisticDbInfo(): base()
		{
		}
		#region IStatisticDbInfo Members
		private bool m_EnableAutoPurgingData;
		public bool EnableAutoPurgingData
		{
			get
			{
				return m_EnableAutoPurgingData;
			}
			set
			{
				m_EnableAutoPurgingData = value;
			}
		}

		private int m_PurgeDataOlderThanValue;
		public int PurgeDataOlderThanValue
		{
			get
			{
				return m_PurgeDataOlderThanValue;
			}
			set
			{
				m_PurgeDataOlderThanValue = value;
			}
		}

		private TimeInterval m_PurgeDataOlderThanValueType;
		public TimeInterval PurgeDataOlderThanValueType
		{
			get
			{
				return m_PurgeDataOlderThanValueType;
			}
			set
			{
				m_PurgeDataOlderThanValueType = value;
			}
		}

		private int m_RunCleanupEveryValue;
		public int RunCleanupEveryValue
		{
			get
			{
				return m_RunCleanupEveryValue;
			}
			set
			{
				m_RunCleanupEveryValue = value;
			}
		}

		private TimeInterval m_RunCleanupEveryValueType;
		public TimeInterval RunCleanupEveryValueType
		{
			get
			{
				return m_RunCleanupEveryValueType;
			}
			set
			{
				m_RunCleanupEveryValueType = value;
			}
		}

		#endregion
	}
}
