/*
 * Exercises the task scheduling library end to end: saving tasks with schedules, reading them
 * back, running, listing and deleting them, and its error cases. Each test uses several separate
 * TaskScheduler objects, so every value checked has gone through the saved tasks and not through
 * one object's memory. NewName gives each task a random suffix, so runs don't collide with tasks
 * that are already there.
 */
using System;
using System.Runtime.InteropServices;
using TaskSchedulerEngine;
using Xunit;
using Task = TaskSchedulerEngine.Task;

namespace Quest.Tests
{
	// TaskSchedulerEngine over the Task Scheduler stand-in (tasks kept under bin/Tasks/).
	public class TaskSchedulerTests
	{
		private static string NewName()
		{
			// Eight hex characters from a fresh GUID.
			return "TaskSchedulerTests " + Guid.NewGuid().ToString( "N" ).Substring( 0, 8 );
		}

		[Fact]
		public void TaskWithDailyAndWeeklyTriggersIsSavedReadBackRunAndDeleted()
		{
			string name = NewName();
			DateTime begin = DateTime.Today.AddDays( 1 );

			// Created and saved as the gathering-job wizard does it: one scheduler object creates,
			// another saves.
			TaskScheduler creator = new TaskScheduler();
			// Only the creator connects, to the lower-cased machine name; the other schedulers in
			// these tests are used without Connect.
			creator.Connect( @"\\" + Environment.MachineName.ToLower() );
			Task task = creator.CreateTask( name );
			task.Settings.ApplicationName = "/bin/sleep";
			task.Settings.Parameters = "30";

			TaskSchedule daily = task.CreateSchedule();
			daily.Settings.Type = TaskSchedule.ScheduleType.Daily;
			daily.Settings.BeginDate = begin;
			daily.Settings.StartHour = 3;
			daily.Settings.StartMinute = 15;
			TaskSchedule.Daily everyDay = new TaskSchedule.Daily();
			everyDay.DaysInterval = 1;
			daily.Settings.ScheduleUnion = everyDay;

			TaskSchedule weekly = task.CreateSchedule();
			weekly.Settings.Type = TaskSchedule.ScheduleType.Weekly;
			weekly.Settings.BeginDate = begin;
			weekly.Settings.StartHour = 22;
			TaskSchedule.Weekly monFri = new TaskSchedule.Weekly();
			monFri.WeeksInterval = 2;
			monFri.DaysOfTheWeek = (ushort)( TaskSchedule.DaysOfWeek.Monday | TaskSchedule.DaysOfWeek.Friday );
			weekly.Settings.ScheduleUnion = monFri;

			task.Settings.UserName = @"DOMAIN\collector";
			task.Settings.Password = "secret";
			// Saved through a different TaskScheduler than the one that created the task.
			new TaskScheduler().UpdateTask( task );

			// A third instance reads the task, so these values come back from storage.
			Task read = new TaskScheduler().Tasks[name];
			Assert.False( read.IsDeleted );
			Assert.Equal( "/bin/sleep", read.Settings.ApplicationName );
			Assert.Equal( "30", read.Settings.Parameters );
			Assert.Equal( @"DOMAIN\collector", read.Settings.UserName );
			Assert.Equal( 2, read.Schedules.Count );

			ScheduleSettings first = read.Schedules[0].Settings;
			Assert.Equal( TaskSchedule.ScheduleType.Daily, first.Type );
			Assert.Equal( 1, ( (TaskSchedule.Daily)first.ScheduleUnion ).DaysInterval );
			Assert.Equal( begin, first.BeginDate );
			Assert.Equal( 3, first.StartHour );
			Assert.Equal( 15, first.StartMinute );
			Assert.StartsWith( "At 3:15 AM every day", first.ScheduleString );

			ScheduleSettings second = read.Schedules[1].Settings;
			Assert.Equal( TaskSchedule.ScheduleType.Weekly, second.Type );
			Assert.Equal( 2, ( (TaskSchedule.Weekly)second.ScheduleUnion ).WeeksInterval );
			Assert.Equal( monFri.DaysOfTheWeek, ( (TaskSchedule.Weekly)second.ScheduleUnion ).DaysOfTheWeek );
			Assert.Equal( 22, second.StartHour );

			// The times come through oleaut32 SystemTimeToVariantTime (the native stand-in).
			Assert.Equal( begin.AddHours( 3 ).AddMinutes( 15 ), read.Settings.NextRunTime );
			// An OLE automation time of zero means the task has never run.
			Assert.Equal( DateTime.FromOADate( 0 ), read.Settings.MostRecentRunTime );
			Assert.NotEqual( Task.TaskStatus.Running, read.Status );

			// Backed off one second so the run time still falls in range under coarse clock
			// resolution.
			DateTime beforeRun = DateTime.Now.AddSeconds( -1 );
			read.Run();
			Assert.Equal( Task.TaskStatus.Running, read.Status );
			// Stops the 30-second sleep once the Running status has been seen.
			read.Terminate();

			TaskScheduler deleter = new TaskScheduler();
			// A fresh scheduler sees the run time that Run recorded.
			Assert.InRange( deleter.Tasks[name].Settings.MostRecentRunTime, beforeRun, DateTime.Now );
			deleter.DeleteTask( name );
			Assert.Null( new TaskScheduler().Tasks[name] );
		}

		[Fact]
		public void MoreThanTenTasksRunningAsSystemAreAllListedAlive()
		{
			string prefix = NewName();
			TaskScheduler scheduler = new TaskScheduler();

			try
			{
				// No user name is set: the tasks run as SYSTEM (an empty account).
				for( int i = 0; i < 12; ++i )
				{
					scheduler.UpdateTask( scheduler.CreateTask( prefix + " " + i ) );
				}

				int listed = 0;
				// Lists through a fresh scheduler and counts only this test's tasks, by name
				// prefix.
				foreach( Task task in new TaskScheduler().Tasks )
				{
					if( task.Name.StartsWith( prefix ) )
					{
						++listed;
						Assert.False( task.IsDeleted );
						// No schedule was created for these tasks, so they report NotScheduled.
						Assert.Equal( Task.TaskStatus.NotScheduled, task.Status );
					}
				}
				Assert.Equal( 12, listed );
			}
			finally
			{
				// Deletes all twelve by name even when an assertion above failed.
				TaskScheduler cleaner = new TaskScheduler();
				for( int i = 0; i < 12; ++i )
				{
					cleaner.DeleteTask( prefix + " " + i );
				}
			}
		}

		[Fact]
		public void UnknownDuplicateAndDeletedTasksFail()
		{
			TaskScheduler scheduler = new TaskScheduler();
			// Copying from a name that doesn't exist fails with an ArgumentException.
			ArgumentException unknown = Assert.Throws<ArgumentException>( () => scheduler.CopyTo( NewName(), NewName() ) );
			Assert.Equal( "The task does not exist.", unknown.Message );

			string name = NewName();
			Task task = scheduler.CreateTask( name );
			scheduler.UpdateTask( task );
			// SchedulingTaskHelper catches the COMException of a name already taken.
			COMException taken = Assert.Throws<COMException>( () => new TaskScheduler().CreateTask( name ) );
			Assert.Equal( unchecked( (int)0x80070050 ), taken.ErrorCode );

			// Deleted through the Task object; Run on that same stale object must then fail.
			scheduler.DeleteTask( task );
			InvalidOperationException deleted = Assert.Throws<InvalidOperationException>( () => task.Run() );
			Assert.Equal( "The task has been deleted.", deleted.Message );
		}
	}
}
