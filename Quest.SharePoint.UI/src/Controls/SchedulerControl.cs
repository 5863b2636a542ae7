/*
 * Describes when a scheduled task runs. SchedulerTime pairs a start time with a period value and
 * advanced settings, and its StartTime setter ties the start time to Advanced.StartDate. Daily and
 * Once are small value holders for an interval count and a single date.
 */
using System;

namespace Quest.SharePoint.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial struct SchedulerTime
    {
        #region PublicData

        /// <summary>
        /// Typed as ValueType, so any struct can be stored here, boxed, and readers must cast it
        /// back to its actual type.
        /// </summary>
        public ValueType TimePeriod;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the given start time and settings as passed, without the StartTime setter, so the
        /// start time is not snapped to StartDate's day.
        /// </summary>
        public SchedulerTime(DateTime startT, ValueType timePeriod, AdvancedSettings s)
        {
            m_StartTime = startT;
            TimePeriod = timePeriod;
            m_Advanced = s;
            Advanced = s;            
        }

        /// <summary>
        /// Chaining to this() zero-fills every field first, which lets the constructor assign the
        /// members of m_Advanced one by one.
        /// </summary>
        public SchedulerTime(DateTime startT, ValueType timePeriod)
            : this()
        {
            m_StartTime = startT;
            TimePeriod = timePeriod;
            m_Advanced.EndDate = DateTime.Now;
            m_Advanced.Duration = 10;
            m_Advanced.IsEndDate = false;
            m_Advanced.IsRepeatTask = false;
            m_Advanced.RepeatTime = 5;
            m_Advanced.RepeatTimeIsMinutes = true;
            m_Advanced.StartDate = m_Advanced.EndDate;
            m_Advanced.StopIfStillRunning = false;
            Advanced = m_Advanced;
            // This runs after StartDate is set above because the setter takes its date from
            // StartDate.
            StartTime = m_StartTime;
        }

        #endregion

        #region Properties

        public DateTime StartTime
        {
            get { return m_StartTime; }
            set
            {
                // Keeps StartDate's calendar day but takes only the hour and minute from value.
                // For example, a value of 14:37:52 gives StartDate's day at 14:37:00.
                DateTime desiredT = new DateTime(
                       m_Advanced.StartDate.Year,
                       m_Advanced.StartDate.Month,
                       m_Advanced.StartDate.Day,
                       value.Hour,
                       value.Minute, 0);

                m_StartTime = desiredT;
                // StartTime and Advanced.StartDate then hold the same value before CheckDates
                // runs.
                m_Advanced.StartDate = desiredT;

                CheckDates();
            }

        }

        public AdvancedSettings Advanced
        {
            get
            {
                return m_Advanced;
            }
            set
            {
                m_Advanced = value;
            }
        }

        #endregion

        #region PrivateData

        private DateTime m_StartTime;
        private AdvancedSettings m_Advanced;

        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public struct Daily
    {
        #region PublicData

        public int Every;
       
        #endregion

        #region Constructors
        
        /// <summary>
        /// Every is stored as given; zero and negative counts are not rejected here.
        /// </summary>
        public Daily(int every)
        {
            Every = every;
        }
       
        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public struct Once
    {
        #region PublicData

        public DateTime Date;

        #endregion

        #region Constructors

        public Once(DateTime dt)
        {
            Date = dt;
        }

        #endregion
    }
}
