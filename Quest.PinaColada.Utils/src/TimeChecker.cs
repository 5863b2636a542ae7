using System;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Summary description for TimeChecker.
	/// </summary>
	[Serializable]
	public class TimeChecker
	{
		/// <summary>
		/// Stored in whole seconds; any fraction of the assigned TimeSpan is dropped.
		/// </summary>
		int m_Interval;
		DateTime m_StartTime;

		///<summary>
		///Creates new object using current UTC time as StartTime
		///</summary>
		public TimeChecker()
		{
			m_StartTime = DateTime.UtcNow;
		}

		///<summary>
		///Interval property must be set before usage
		///</summary>
		///<exception cref="System.ArgumentOutOfRangeException">Thrown when value is zero</exception>
		public TimeSpan Interval
		{
			set
			{
				// Only an exact zero is rejected. A value under one second passes this check but
				// truncates to 0, and IsNow then divides by zero.
				if(value.TotalSeconds==0)
					throw new ArgumentOutOfRangeException();
				m_Interval = (int)value.TotalSeconds;
			}
			get
			{
				return new TimeSpan(0, 0, m_Interval);
			}
		}

		///<summary>
		///Can be set to time different from current time if needed
		///By default is set to object creation time 
		///
		///</summary>
		public DateTime StartTime
		{
			set
			{
				m_StartTime = value;
			}
			get
			{
				return m_StartTime;
			}
		}

		///<summary>
		///Returns true once per interval
		///
		///</summary>
		public Boolean IsNow()
		{
			return IsNow(DateTime.UtcNow);
		}

		///<summary>
		///Returns true once per iterval
		///
		///</summary>
		public Boolean IsNow(DateTime utcTime)
		{
			// Elapsed time is floored to whole seconds, so this returns true throughout each
			// matching second. For example, with a 60 s interval it returns true for 120.0 s
			// through 120.99 s, not just once.
			TimeSpan ts = (utcTime - m_StartTime);
			int ts_i = (int)ts.TotalSeconds;
			Decimal mod = Decimal.Remainder(ts_i, m_Interval);
			// Because ts_i is an integer, mod is a whole number here, so this test amounts to mod
			// == 0. Times before StartTime give a zero or negative remainder, and only the zero
			// case returns true.
			return mod>=0 && mod<=0.000001M;
		}
	}
}
