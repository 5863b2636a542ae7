/*
 * Wraps a COM-based task scheduler connection so that report tasks on a server can be created,
 * copied, renamed, deleted, run and queried, and converts schedule day and month bit masks to and
 * from the UI enums. The constructor connects to the server and keeps one user name and password,
 * which UpdateTask writes into every task it saves; CopyTask relies on that step. COM failures are
 * logged and passed to ExceptionHandler instead of being thrown, except in UpdateTask, which
 * rethrows. The static converters and Connect need no instance.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using Quest.PinaColada;
using Quest.PinaColada.Utils;
using System.DirectoryServices;
using TaskSchedulerEngine;
using System.Runtime.InteropServices;

using Quest.SharePoint.Reporting.UI;

namespace Quest.SharePoint.Reporting.UI
{
	/// <summary>
	/// scheduler task interface
	/// </summary>
	public class SchedulingTaskHelper
	{
		/// <summary>
		/// Logger shared by every instance method; all progress messages go out at DEBUG severity.
		/// </summary>
		private ILogger m_Logger = null;
		/// <summary>
		/// Connection used by every instance method; it is created and connected once in the
		/// constructor.
		/// </summary>
		TaskSchedulerEngine.TaskScheduler scheduler = null;
		/// <summary>
		/// Credentials written into each task by UpdateTask, so every task saved through this
		/// helper runs under the same account.
		/// </summary>
		private string m_usr = null;
		private string m_pwd = null;

		/// <summary>
		/// ctor of scheduler task interface
		/// </summary>
		public SchedulingTaskHelper(string server, string usr, string pwd)
			: this(server, usr, pwd, false)
		{
		}

		/// <summary>
		/// ctor of scheduler task interface
		/// connected to the scheduler service
		/// </summary>
		public SchedulingTaskHelper(string server, string usr, string pwd, bool decrypt)
		{
			// The logger is set up before the connection attempt so that a failure to connect can
			// still be logged.
			m_Logger = Logger.Instances("Quest.SharePoint.Reporting.UI");
			scheduler = new TaskSchedulerEngine.TaskScheduler();

			// A failed connect is logged and handed to ExceptionHandler, but construction still
			// completes, so later calls go to a scheduler that never connected.
			try
			{
				// try to connect
				m_Logger.LogInfo(GetString("INFO_RPT_SCHEDULER_CONNECTING_TO_SERVER", server , decrypt), SeverityEnum.DEBUG);
				scheduler.Connect( server );
			}
			catch (COMException e)
			{
				// The true argument is passed unchanged to the logger along with FATAL severity.
				m_Logger.LogError(e, SeverityEnum.FATAL, true);
				ExceptionHandler.HandleException(new UIException("", e));
			}

			// Both values are stored raw first, so if decryption fails below, m_pwd keeps the
			// password exactly as it was passed in.
			m_usr = usr;
			m_pwd = pwd;

			if (decrypt)
			{
				// try to decrypt password
				CryptoWrapper cr = new CryptoWrapper();
				// Any exception from DecryptString is logged and then ignored, which leaves the
				// raw password in m_pwd.
				try
				{
					m_pwd = cr.DecryptString(pwd);
					m_Logger.LogInfo(GetString("INFO_RPT_DECRYPTED", server, decrypt), SeverityEnum.DEBUG);
				}
				catch
				{
					m_Logger.LogInfo(GetString("INFO_RPT_DECRYPTION_FAILED"), SeverityEnum.DEBUG);
				}
				finally
				{
					// The helper is disposed in finally, so it is released whether or not
					// decryption succeeded.
					if (cr != null)
					{
						((IDisposable)cr).Dispose();
					}
				}
			}
		}

		/// <summary>
		/// check if task with this name exists on the scheduler service
		/// </summary>
		public bool TaskExists(string name)
		{
			// A task is treated as absent when the collection indexer returns null for its name.
			return (scheduler.Tasks[name] != null);
		}

		/// <summary>
		/// Gets TaskSchedulerEngine.Task
		/// </summary>
		public TaskSchedulerEngine.Task GetTask(string name)
		{
			// Returns the indexer's result unchanged, so an unknown name gives whatever the
			// collection returns for it (null, by the test in TaskExists).
			return scheduler.Tasks[name];
		}


		/// <summary>
		/// Copy a task
		/// </summary>
		public void CopyTask(string name, string newName, bool renameOnly)
		{
			// The copy runs in three steps: copy on the server, apply the stored credentials, then
			// delete the original only when renaming.
			TaskSchedulerEngine.Task task = null;

			try
			{
				m_Logger.LogInfo(GetString("INFO_RPT_COPING_TASK", name, newName), SeverityEnum.DEBUG);
				task = scheduler.CopyTo(name, newName);
				m_Logger.LogInfo(GetString("INFO_RPT_TASK_COPIED"), SeverityEnum.DEBUG);
			}
			catch (COMException e)
			{
				m_Logger.LogError(e, SeverityEnum.FATAL, true);
				ExceptionHandler.HandleException(new UIException("", e));
				// If the copy fails, the error is handled here and the method returns early,
				// leaving the original task untouched.
				return;
			}

			// Credentials are not carried by the copy, so UpdateTask writes them; if it throws,
			// the exception reaches the caller and the original is not deleted.
			UpdateTask(ref task);

			// The original is deleted only after the copy has been saved, so a rename never
			// removes the source before the new task exists.
			if (renameOnly) { DeleteTask(name); }
		}

		/// <summary>
		/// delete task from scheduler service
		/// </summary>
		public bool DeleteTask(string name)
		{
			// Stays false both when no task has that name and when deletion fails, so a caller
			// cannot tell these two cases apart from the result alone.
			bool result = false;

			m_Logger.LogInfo(GetString("INFO_RPT_LOOK_FOR_TASK_TO_DELETE", name), SeverityEnum.DEBUG);
			TaskSchedulerEngine.Task task = scheduler.Tasks[name];

			if (task != null)
			{
				m_Logger.LogInfo(GetString("INFO_RPT_TASK_FOUND", name), SeverityEnum.DEBUG);
				try
				{
					m_Logger.LogInfo(GetString("INFO_RPT_TASK_TERMINATING", name), SeverityEnum.DEBUG);

					m_Logger.LogInfo(GetString("INFO_RPT_TASK_DELETING", name), SeverityEnum.DEBUG);
					scheduler.DeleteTask(name);
					m_Logger.LogInfo(GetString("INFO_RPT_TASK_DELETED", name), SeverityEnum.DEBUG);
					result = true;
				}
				catch (Exception exc)
				{
					UIException ex = new UIException(GetString("ERR_RPT_TASK_DELETE_FAILED"), exc);
					m_Logger.LogError(ex, SeverityEnum.ERROR, true);
					ExceptionHandler.HandleException(ex);
				}
			}
			return result;
		}
		
		/// <summary>
		/// creates and registers new task
		/// </summary>
		/// <param name="name">name of new task</param>
		/// <returns>new task</returns>
		public TaskSchedulerEngine.Task CreateTask(string name)
		{
			// Only the bare task is created here; credentials are applied when the task is later
			// passed to UpdateTask.
			TaskSchedulerEngine.Task task = null;

			try
			{
				m_Logger.LogInfo(GetString("INFO_RPT_CREATING_TAKS", name), SeverityEnum.DEBUG);
				task = scheduler.CreateTask(name);
				m_Logger.LogInfo(GetString("INFO_RPT_CREATED_TAKS", name), SeverityEnum.DEBUG);
				return task;
			}
			catch (COMException e)
			{
				UIException ex = new UIException(GetString("ERR_RPT_TASK_CREATE_FAILED"), e);
				m_Logger.LogError(ex, SeverityEnum.FATAL, true);
				ExceptionHandler.HandleException(ex);
			}
			return null;
		}

		/// <summary>
		/// applies task settings
		/// </summary>
		public bool UpdateTask(ref TaskSchedulerEngine.Task task)
		{
			// The stored credentials are set on the task before the save, so they are part of what
			// UpdateTask sends to the server.
			task.Settings.UserName = m_usr;
			task.Settings.Password = m_pwd;

			try
			{
				m_Logger.LogInfo(GetString("INFO_RPT_UPDATING_TASK", task.Name, m_usr), SeverityEnum.DEBUG);
				scheduler.UpdateTask(task);
				m_Logger.LogInfo(GetString("INFO_RPT_UPDATED_TASK"), SeverityEnum.DEBUG);
			}
			catch (Exception e)
			{
				m_Logger.LogError(e, SeverityEnum.ERROR, true);
				scheduler.DeleteTask(task);
				task = null;
				throw;
			}
			// Only returns true; a failure is reported by the exception, never by a false result.
			return true;
		}

		/// <summary>
		/// starts a task
		/// </summary>
		public void Run(string task_name)
		{
			// An unknown name gives null here, which the overload below treats as nothing to run.
			TaskSchedulerEngine.Task task = scheduler.Tasks[task_name];
			Run(task);
		}

		/// <summary>
		/// starts a task
		/// </summary>
		public void Run(TaskSchedulerEngine.Task task)
		{
			// A null task is ignored without logging or error.
			if (task != null)
			{
				m_Logger.LogInfo(GetString("INFO_RPT_STARTING_TASK", task.Name), SeverityEnum.DEBUG);
				task.Run();
				m_Logger.LogInfo(GetString("INFO_RPT_STARTED_TASK"), SeverityEnum.DEBUG);
			}
		}

		/// <summary>
		/// Returns null when no task has this name; otherwise it returns a TaskInfo whose
		/// NextRunTime is filled only when the task has Settings.
		/// </summary>
		public TaskInfo GetTaskInfo(string taskName)
		{
			if (TaskExists(taskName))
			{
				// The task is looked up a second time after TaskExists has already looked it up
				// once.
				TaskSchedulerEngine.Task task = scheduler.Tasks[taskName];
				TaskInfo tInfo = new TaskInfo();

				if (task.Settings != null)
				{
					tInfo.NextRunTime = task.Settings.NextRunTime;
				}
				return tInfo;
			}
			return null;
		}
		#region String and localization helper funcs
		/// <summary>
		/// returns local string value from resource file using val as key
		/// </summary>
		private string GetString(string val)
		{
			// Looks up the localized text for the key, passing null as the second argument to
			// Language.GetString.
			return Language.GetString(val, null);
		}

		/// <summary>
		/// returns local formatted string value from resource file
		/// </summary>
		private string GetString(string formatVal, params object[] args)
		{
			// The localized text is used as a composite format string, so its placeholders such as
			// {0} are filled from args in order.
			return string.Format(Language.GetString(formatVal, null), args);
		}

		#endregion

		/// <summary>
		/// converts from days of week as it presented in the scheduler API, to 
		/// days of week as they presented in the UI
		/// </summary>
		public static DayOfWeek[] APIDaysToUIDays(ushort days)
		{
			// Each weekday flag is tested on its own, so the output is always ordered Monday
			// through Sunday whatever the bit values are; for example, a mask with the Friday and
			// Monday bits set gives [Monday, Friday], and 0 gives an empty array.
			ArrayList uiDays = new ArrayList();
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Monday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Monday)
			{
				uiDays.Add(DayOfWeek.Monday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Tuesday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Tuesday)
			{
				uiDays.Add(DayOfWeek.Tuesday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Wednesday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Wednesday)
			{
				uiDays.Add(DayOfWeek.Wednesday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Thursday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Thursday)
			{
				uiDays.Add(DayOfWeek.Thursday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Friday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Friday)
			{
				uiDays.Add(DayOfWeek.Friday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Saturday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Saturday)
			{
				uiDays.Add(DayOfWeek.Saturday);
			}
			if ((days & (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Sunday)
				== (ushort)TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Sunday)
			{
				uiDays.Add(DayOfWeek.Sunday);
			}

			// fill in array with result values
			DayOfWeek[] result = new DayOfWeek[uiDays.Count];
			// Copies the ArrayList into a typed array by unboxing each element to DayOfWeek.
			for (int i = 0; i < uiDays.Count; i++)
			{
				result[i] = (DayOfWeek)uiDays[i];
			}

			return result;
		}

		/// <summary>
		/// converts from days of week as they presented in the UI, to 
		/// days of week as it presented in the scheduler API
		/// </summary>
		public static ushort UIDaysToAPIDays(DayOfWeek[] days)
		{
			// Starts with no flags set, so an empty array returns 0.
			TaskSchedulerEngine.TaskSchedule.DaysOfWeek result = (TaskSchedulerEngine.TaskSchedule.DaysOfWeek)0;
			// Flags are combined with OR, so repeated days add nothing; for example, [Monday,
			// Monday, Sunday] gives the Monday and Sunday bits only.
			foreach (DayOfWeek day in days)
			{
				if (day == DayOfWeek.Monday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Monday;
				}
				else if (day == DayOfWeek.Tuesday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Tuesday;
				}
				else if (day == DayOfWeek.Wednesday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Wednesday;
				}
				else if (day == DayOfWeek.Thursday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Thursday;
				}
				else if (day == DayOfWeek.Friday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Friday;
				}
				else if (day == DayOfWeek.Saturday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Saturday;
				}
				else if (day == DayOfWeek.Sunday)
				{
					result |= TaskSchedulerEngine.TaskSchedule.DaysOfWeek.Sunday;
				}
			}
			// The combined flags are narrowed to ushort, the form APIDaysToUIDays accepts back.
			return (ushort)result;
		}

		/// <summary>
		/// converts from months as it presented in the scheduler API, to 
		/// months as they presented in the UI
		/// </summary>
		public static Quest.SharePoint.UI.Controls.Months[] APIMonthsToUIMonths(ushort months)
		{
			// Works like APIDaysToUIDays: each month bit is tested in turn, so the result is
			// ordered January through December and a mask of 0 gives an empty array.
			ArrayList uiMonths = new ArrayList();
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.January)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.January)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.January);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.February)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.February)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.February);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.March)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.March)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.March);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.April)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.April)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.April);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.May)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.May)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.May);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.June)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.June)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.June);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.July)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.July)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.July);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.August)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.August)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.August);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.September)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.September)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.September);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.October)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.October)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.October);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.November)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.November)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.November);
			}
			if ((months & (ushort)TaskSchedulerEngine.TaskSchedule.Months.December)
				== (ushort)TaskSchedulerEngine.TaskSchedule.Months.December)
			{
				uiMonths.Add(Quest.SharePoint.UI.Controls.Months.December);
			}

			// fill in array with result values
			Quest.SharePoint.UI.Controls.Months[] result = new Quest.SharePoint.UI.Controls.Months[uiMonths.Count];
			// Unboxes each stored element into the typed Months array.
			for (int i = 0; i < uiMonths.Count; i++)
			{
				result[i] = (Quest.SharePoint.UI.Controls.Months)uiMonths[i];
			}

			return result;
		}

		/// <summary>
		/// converts from months of year as they presented in the UI, to 
		/// months of year as it presented in the scheduler API
		/// </summary>
		public static ushort UIMonthsToAPIMonths(Quest.SharePoint.UI.Controls.Months[] months)
		{
			// Starts from 0, so an empty input gives 0, and any value that matches none of the
			// twelve months below adds no bit.
			TaskSchedulerEngine.TaskSchedule.Months result = (TaskSchedulerEngine.TaskSchedule.Months)0;
			foreach (Quest.SharePoint.UI.Controls.Months m in months)
			{
				if (m == Quest.SharePoint.UI.Controls.Months.January)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.January;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.February)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.February;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.March)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.March;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.April)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.April;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.May)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.May;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.June)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.June;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.July)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.July;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.August)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.August;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.September)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.September;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.October)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.October;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.November)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.November;
				}
				else if (m == Quest.SharePoint.UI.Controls.Months.December)
				{
					result |= TaskSchedulerEngine.TaskSchedule.Months.December;
				}
			}
			// Narrowed to ushort to match the parameter type of APIMonthsToUIMonths.
			return (ushort)result;
		}

		/// <summary>
		/// Try to connect to the scheduler service
		/// </summary>
		/// <param name="server">server's DNS name</param>
		public static bool Connect(string server)
		{
			// try to connect
			try
			{
				// A separate scheduler object is used only for this probe; it is not kept, and no
				// instance state is touched.
				TaskSchedulerEngine.TaskScheduler scheduler = new TaskSchedulerEngine.TaskScheduler();
				scheduler.Connect(server);
				return true;
			}
			catch { }
			return false;
		}

	}
}
