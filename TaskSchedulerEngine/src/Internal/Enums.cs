/*
 * Mirrors the native Task Scheduler 1.0 constant sets as int-backed enums. Their numeric values
 * are what reach the COM calls and trigger structures, so changing any value changes what the
 * native scheduler receives.
 */
using System;

namespace TaskSchedulerEngine.Internal
{
    enum TASKPAGE : int
    {
        TASKPAGE_TASK = 0,
        TASKPAGE_SCHEDULE,
        TASKPAGE_SETTINGS
    }

    /// <summary>
    /// Each day has its own bit, so days combine with OR: Monday|Friday = 0x2|0x20 = 0x22. After a
    /// cast, the result fits the UInt16 day fields of WEEKLY and MONTHLYDOW.
    /// </summary>
    [Flags]
    enum TASK_DAY_OF_WEEK : int
    {
        TASK_SUNDAY = 0x1,
        TASK_MONDAY = 0x2,
        TASK_TUESDAY = 0x4,
        TASK_WEDNESDAY = 0x8,
        TASK_THURSDAY = 0x10,
        TASK_FRIDAY = 0x20,
        TASK_SATURDAY = 0x40,
    }

    [Flags]
    enum TASK_FLAGS : int
    {
        TASK_FLAG_INTERACTIVE = 0x1,
        TASK_FLAG_DELETE_WHEN_DONE = 0x2,
        TASK_FLAG_DISABLED = 0x4,
        TASK_FLAG_START_ONLY_IF_IDLE = 0x10,
        TASK_FLAG_KILL_ON_IDLE_END = 0x20,
        TASK_FLAG_DONT_START_IF_ON_BATTERIES = 0x40,
        TASK_FLAG_KILL_IF_GOING_ON_BATTERIES = 0x80,
        TASK_FLAG_RUN_ONLY_IF_DOCKED = 0x100,
        TASK_FLAG_HIDDEN = 0x200,
        TASK_FLAG_RUN_IF_CONNECTED_TO_INTERNET = 0x400,
        TASK_FLAG_RESTART_ON_IDLE_RESUME = 0x800,
        TASK_FLAG_SYSTEM_REQUIRED = 0x1000,
        TASK_FLAG_RUN_ONLY_IF_LOGGED_ON = 0x2000
    }

    /// <summary>
    /// The twelve months use bits 0x1 through 0x800, so any set of them fits the UInt16 rgfMonths
    /// fields.
    /// </summary>
    [Flags]
    enum TASK_MONTHS : int
    {
        TASK_JANUARY = 0x1,
        TASK_FEBRUARY = 0x2,
        TASK_MARCH = 0x4,
        TASK_APRIL = 0x8,
        TASK_MAY = 0x10,
        TASK_JUNE = 0x20,
        TASK_JULY = 0x40,
        TASK_AUGUST = 0x80,
        TASK_SEPTEMBER = 0x100,
        TASK_OCTOBER = 0x200,
        TASK_NOVEMBER = 0x400,
        TASK_DECEMBER = 0x800
    }

    [Flags]
    enum TASK_TRIGGER_FLAGS : int
    {
        TASK_TRIGGER_FLAG_HAS_END_DATE = 0x1,
        TASK_TRIGGER_FLAG_KILL_AT_DURATION_END = 0x2,
        TASK_TRIGGER_FLAG_DISABLED = 0x4
    }

    /// <summary>
    /// Counts up from 0, so ONCE is 0 and AT_LOGON is 7. DAILY, WEEKLY, MONTHLYDATE and MONTHLYDOW
    /// select the matching member of TRIGGER_TYPE_UNION.
    /// </summary>
    enum TASK_TRIGGER_TYPE : int
    {
        TASK_TIME_TRIGGER_ONCE,
        TASK_TIME_TRIGGER_DAILY,
        TASK_TIME_TRIGGER_WEEKLY,
        TASK_TIME_TRIGGER_MONTHLYDATE,
        TASK_TIME_TRIGGER_MONTHLYDOW,
        TASK_EVENT_TRIGGER_ON_IDLE,
        TASK_EVENT_TRIGGER_AT_SYSTEMSTART,
        TASK_EVENT_TRIGGER_AT_LOGON
    }

    /// <summary>
    /// Starts at 1 rather than 0, so FIRST is 1 and LAST is 5; this number is what goes into
    /// MONTHLYDOW.wWhichWeek.
    /// </summary>
    enum TASK_WEEK_NUMBER : int
    {
        TASK_FIRST_WEEK = 1,
        TASK_SECOND_WEEK,
        TASK_THIRD_WEEK,
        TASK_FOURTH_WEEK,
        TASK_LAST_WEEK
    }
}
