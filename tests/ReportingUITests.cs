using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.SharePoint;
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.UI;
using Quest.SharePoint.Reporting.UI.Controls;
using Quest.SharePoint.Reporting.UI.Pages;
using Quest.SharePoint.UI.Controls;
using Quest.WizardProcess.Wizard.UI;
using Quest.WizardProcess.WizardApplication.Windows.UI;
using TaskSchedulerEngine;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The gathering-job wizard and the statistics-database dialog, opened through the reporting
	/// UI's UIManager as the extension snap-ins open them, on a fresh configuration store; the
	/// collector's scheduled tasks are those of the task scheduler stand-in on "localhost", the
	/// seeded collector's machine.
	/// </summary>
	public class ReportingUITests : IDisposable
	{
		/// <summary>
		/// A new job has no name: its task stands where the shipped job's task is, in the install
		/// folder. Each test removes it (the console host's install writes the shipped one again).
		/// </summary>
		public void Dispose()
		{
			TaskScheduler scheduler = new TaskScheduler();
			scheduler.Connect(@"\\localhost");
			string name = string.Format(Language.GetString("RPS_WIZ_SCHEDULING_TASK_NAME"), "");
			if (scheduler.Tasks[name] != null)
				scheduler.DeleteTask(name);
		}

		static IReportingConfigurationStore Store()
		{
			StorageConnectionInfo info = ConfigurationStoreTests.UseEmptyStore();
			IReportingConfigurationStore store = ConfigurationStores.GetInstanceForReportingActivity();
			store.Connect(info);
			return store;
		}

		/// <summary>
		/// Opens a modal dialog as the program does and works it from a timer once it is shown, as
		/// a user would. A second timer hands a dialog that the work opens to nested, and closes any
		/// other window that opens meanwhile (a message box), failing the test: no window is left
		/// waiting.
		/// </summary>
		internal static bool Drive<T>(Func<bool> open, Action<T> work, Action<Form> nested = null) where T : Form
		{
			Exception failure = null;
			string stray = null;
			bool started = false;
			DateTime deadline = DateTime.Now.AddSeconds(60);
			bool result;
			using (Timer worker = new Timer())
			using (Timer watchdog = new Timer())
			{
				worker.Interval = 50;
				worker.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (form is T && form.Visible && !started)
						{
							started = true;
							worker.Stop();
							try
							{
								work((T)form);
							}
							catch (Exception e)
							{
								failure = e;
							}
							if (failure != null || form.DialogResult == DialogResult.None)
								form.DialogResult = DialogResult.Cancel;
						}
					}
				};
				watchdog.Interval = 200;
				watchdog.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (form.Modal && !(form is T) && nested != null)
						{
							Action<Form> handle = nested;
							nested = null;
							handle(form);
						}
						else if (form.Modal && !(form is T))
						{
							stray = form.GetType().Name + ": " + form.Text;
							form.Close();
						}
						else if (form is T && DateTime.Now > deadline)
						{
							stray = "timed out";
							form.DialogResult = DialogResult.Cancel;
						}
					}
				};
				worker.Start();
				watchdog.Start();
				result = open();
			}
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
			Assert.True(stray == null, "A window was left open: " + stray);
			Assert.True(started, "The dialog was not shown");
			return result;
		}

		static DataEditorBase Current(WizardForm wizard)
		{
			return wizard.Pages[wizard.SelectedIndex];
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Takes a new job from the Welcome page to Finish as the SharePoints snap-in's NewJob
		/// opens it: the schedule given (or the default one), then the collector account; returns
		/// the job.
		/// </summary>
		static GatheringJob NewJob(IReportingConfigurationStore store, ICollection schedules)
		{
			GatheringJob job = new GatheringJob();
			bool finished = Drive<WizardForm>(delegate { return new UIManager().RunGatheringJobWizard(0, new ArrayList(new object[] { store, job })); }, delegate(WizardForm wizard)
			{
				wizard.Next();
				IScheduling scheduling = Assert.IsType<Scheduling>(Current(wizard));
				if (schedules != null)
					scheduling.Scheduler.Schedules = schedules;
				wizard.Next();
				IDataCollector collector = Assert.IsType<DataCollector>(Current(wizard));
				collector.Domain = "CORP";
				collector.UserName = "collector";
				collector.Password = "secret";
				wizard.Next();
				Assert.IsType<FinishUI>(Current(wizard));
				wizard.Finish();
			});
			Assert.True(finished);
			return job;
		}

		static Task TaskOf(IGatheringJob job)
		{
			TaskScheduler scheduler = new TaskScheduler();
			scheduler.Connect(@"\\" + job.DataCollector.Server.ServerName);
			return scheduler.Tasks[string.Format(Language.GetString("RPS_WIZ_SCHEDULING_TASK_NAME"), job.Name)];
		}

		[Fact]
		public void NewJobGetsAScheduledTaskThatRunsTheCollector()
		{
			IReportingConfigurationStore store = Store();
			GatheringJob job = NewJob(store, null);

			Assert.Equal("Local collector", job.DataCollector.Name);
			Assert.Equal(@"CORP\collector", job.CollectorAccountUserName);
			Task task = TaskOf(job);
			Assert.NotNull(task);
			Assert.Equal("Collector.exe", task.Settings.ApplicationName);
			Assert.Equal("/jobid " + job.ID, task.Settings.Parameters);
			Assert.Equal(@"CORP\collector", task.Settings.UserName);
			// The default schedule: every day at midnight.
			Assert.Equal(1, task.Schedules.Count);
			TaskSchedule schedule = task.Schedules[0];
			Assert.Equal(TaskSchedule.ScheduleType.Daily, schedule.Settings.Type);
			Assert.Equal(1, ((TaskSchedule.Daily)schedule.Settings.ScheduleUnion).DaysInterval);
			Assert.Equal(0, schedule.Settings.StartHour);
		}

		[Fact]
		public void EditedJobReloadsItsScheduleAsSaved()
		{
			IReportingConfigurationStore store = Store();
			DateTime start = DateTime.Today.AddDays(3).AddHours(6).AddMinutes(30);
			Weekly weekly = new Weekly();
			weekly.Days = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Friday };
			weekly.NumberOfWeek = 2;
			SchedulerTime first = new SchedulerTime(start, weekly);
			AdvancedSettings ends = first.Advanced;
			ends.StartDate = start;
			ends.IsEndDate = true;
			ends.EndDate = start.Date.AddDays(60);
			Monthly monthly = new Monthly();
			monthly.IsDate = true;
			monthly.DayNumber = 15;
			monthly.Months = new Months[] { Months.January, Months.July };
			SchedulerTime second = new SchedulerTime(start, monthly);
			AdvancedSettings repeats = second.Advanced;
			repeats.StartDate = start;
			repeats.IsRepeatTask = true;
			repeats.RepeatTime = 2;
			repeats.RepeatTimeIsMinutes = false;
			repeats.Duration = 600;
			GatheringJob job = NewJob(store, new SchedulerTime[] { new SchedulerTime(start, weekly, ends), new SchedulerTime(start, monthly, repeats) });
			store.Save(job);

			// As the reporting snap-in's EditJob: the job reloaded from the store, in edit mode.
			IGatheringJob saved = store.GetGatheringJobForUI(job.DataCollector, job);
			ArrayList loaded = null;
			ArrayList summaries = null;
			Drive<WizardForm>(delegate { return new UIManager().RunGatheringJobWizard(0, new ArrayList(new object[] { store, saved, true })); }, delegate(WizardForm wizard)
			{
				foreach (DataEditorBase page in wizard.Pages)
				{
					if (page is IScheduling)
					{
						loaded = new ArrayList(((IScheduling)page).Scheduler.Schedules);
						summaries = new ArrayList(((IScheduling)page).Scheduler.SchedulesStrings);
					}
				}
				wizard.Cancel();
			});

			Assert.Equal(2, loaded.Count);
			SchedulerTime back = (SchedulerTime)loaded[0];
			Weekly weeklyBack = Assert.IsType<Weekly>(back.TimePeriod);
			Assert.Equal(weekly.Days, weeklyBack.Days);
			Assert.Equal(2, weeklyBack.NumberOfWeek);
			Assert.Equal(start, back.StartTime);
			Assert.True(back.Advanced.IsEndDate);
			Assert.Equal(ends.EndDate, back.Advanced.EndDate.Date);
			back = (SchedulerTime)loaded[1];
			Monthly monthlyBack = Assert.IsType<Monthly>(back.TimePeriod);
			Assert.True(monthlyBack.IsDate);
			Assert.Equal(15, monthlyBack.DayNumber);
			Assert.Equal(monthly.Months, monthlyBack.Months);
			// The summary names the loaded months.
			Assert.Contains(" of Jan, Jul,", (string)summaries[1]);
			Assert.True(back.Advanced.IsRepeatTask);
			Assert.Equal(2, back.Advanced.RepeatTime);
			Assert.False(back.Advanced.RepeatTimeIsMinutes);
			Assert.Equal(600, back.Advanced.Duration);
			Assert.False(back.Advanced.IsEndDate);
		}

		[Fact]
		public void EditCancelledOnTheFinishPageKeepsTheJobsTask()
		{
			IReportingConfigurationStore store = Store();
			GatheringJob job = NewJob(store, null);
			store.Save(job);
			IGatheringJob saved = store.GetGatheringJobForUI(job.DataCollector, job);

			Drive<WizardForm>(delegate { return new UIManager().RunGatheringJobWizard(0, new ArrayList(new object[] { store, saved, true })); }, delegate(WizardForm wizard)
			{
				wizard.Next();
				// The schedule changed in the scheduling dialog, accepted as it is shown.
				Find<System.Windows.Forms.Button>(Current(wizard), "btnChange").PerformClick();
				Assert.True(((IScheduling)Current(wizard)).Changed);
				wizard.Next();
				wizard.Next();
				Assert.IsType<FinishUI>(Current(wizard));
				wizard.Cancel();
			}, delegate(Form dialog) { ((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick(); });

			Assert.NotNull(TaskOf(saved));
		}

		[Fact]
		public void CollectorPageGoesBackToTheDefaultAccount()
		{
			IReportingConfigurationStore store = Store();
			// The install's default account: the account the program runs under.
			MmcHost.ConsoleHost.Install(ConfigurationStoreTests.Bin);
			string account = Environment.UserDomainName + "\\" + Environment.UserName;
			GatheringJob job = new GatheringJob();
			Drive<WizardForm>(delegate { return new UIManager().RunGatheringJobWizard(0, new ArrayList(new object[] { store, job })); }, delegate(WizardForm wizard)
			{
				wizard.Next();
				wizard.Next();
				DataCollector page = Assert.IsType<DataCollector>(Current(wizard));
				Find<System.Windows.Forms.RadioButton>(page, "rbSpecified").Checked = true;
				Find<System.Windows.Forms.RadioButton>(page, "rbDefault").Checked = true;
				Assert.True(page.UseDefaultAccount);
				wizard.Next();
				wizard.Finish();
			});

			Assert.True(job.UseDefaultCollectorAccount);
			Assert.Equal(account, job.CollectorAccountUserName);
			Assert.Equal(account, TaskOf(job).Settings.UserName);
		}

		[Fact]
		public void StatisticsDatabaseDialogSavesItsSettingsIntoTheStore()
		{
			IReportingConfigurationStore store = Store();
			StatisticDbInfo info = store.GetStatisticDbInfo();
			bool changed;
			bool ok = Drive<StatsDBPropsDialog>(delegate { return new UIManager().RunStatsDBDialog(ref info, out changed); }, delegate(StatsDBPropsDialog dialog)
			{
				Find<CheckBox>(dialog, "chkAutoPurge").Checked = true;
				Find<NumericUpDown>(dialog, "udPeriodValue").Value = 3;
				Find<ComboBox>(dialog, "cbPeriod").SelectedIndex = 3;
				Find<NumericUpDown>(dialog, "udClenaupValue").Value = 12;
				Find<ComboBox>(dialog, "cbCleanup").SelectedIndex = 0;
				((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick();
			});
			Assert.True(ok);
			// As the reporting snap-in does when the dialog returns true.
			store.SaveStatisticDBInfo(info);

			info = store.GetStatisticDbInfo();
			Assert.True(info.EnableAutoPurgingData);
			Assert.Equal(3, info.PurgeDataOlderThanValue);
			Assert.Equal(TimeInterval.week, info.PurgeDataOlderThanValueType);
			Assert.Equal(12, info.RunCleanupEveryValue);
			Assert.Equal(TimeInterval.hour, info.RunCleanupEveryValueType);
		}
	}
}
