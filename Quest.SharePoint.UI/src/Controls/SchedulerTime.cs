using System;

namespace Quest.SharePoint.UI.Controls
{
    public partial struct SchedulerTime
    {
        /// <summary>
        /// Keeps the end date of the advanced settings on or after their start date.
        /// </summary>
        private void CheckDates()
        {
            if (m_Advanced.EndDate.Date < m_Advanced.StartDate.Date)
            {
                m_Advanced.EndDate = m_Advanced.StartDate;
            }
        }
    }
}
