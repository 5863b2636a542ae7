using System;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
    public partial class RecurrenceScheduler
    {
        /// <summary>
        /// A sub-editor or the advanced settings changed: the summary is rebuilt and, unless the
        /// editor is being loaded, the selected list entry is rewritten from the screen, keeping
        /// its number, as a change of the schedule type does.
        /// </summary>
        private void CtrlValueChanged(object sender, EventArgs e)
        {
            if (m_IsInit)
            {
                return;
            }
            lblResult.Text = CreateBanner();
            if (0 != cmbMultiple.Items.Count && !m_IsLocking && cmbMultiple.SelectedIndex >= 0
                && cmbMultiple.Items[0] != (object)notSched)
            {
                int ind = cmbMultiple.SelectedIndex;
                m_schedules[ind] = new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced);
                // The entry is replaced in place; the selection event this may raise is suppressed.
                m_IsLocking = true;
                cmbMultiple.Items[ind] = (ind + 1).ToString() + ". " + CreateBanner();
                cmbMultiple.SelectedIndex = ind;
                m_IsLocking = false;
            }
            OnRecurrenceChanged(e);
        }

        /// <summary>
        /// The start time is part of the schedule shown.
        /// </summary>
        private void dtpStartTime_ValueChanged(object sender, EventArgs e)
        {
            CtrlValueChanged(sender, e);
        }
    }
}
