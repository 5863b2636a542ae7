/*
 * Lays out the native schedule records field for field. C# structs use sequential layout by
 * default, so declaration order and field widths decide the byte offsets the native trigger calls
 * read. TASK_TRIGGER embeds a union whose active member depends on its TriggerType.
 */
using System;
using System.Runtime.InteropServices;

namespace TaskSchedulerEngine.Internal
{
    struct DAILY
    {
        public UInt16 DaysInterval;
    }

    struct MONTHLYDATE
    {
        public UInt32 rgfDays;
        public UInt16 rgfMonths;
    }

    struct MONTHLYDOW
    {
        public UInt16 wWhichWeek;
        public UInt16 rgfDaysOfTheWeek;
        public UInt16 rgfMonths;
    }

    struct SYSTEMTIME
    {
        public UInt16 wYear;
        public UInt16 wMonth;
        public UInt16 wDayOfWeek;
        public UInt16 wDay;
        public UInt16 wHour;
        public UInt16 wMinute;
        public UInt16 wSecond;
        public UInt16 wMilliseconds;
    }

    /// <summary>
    /// cbTriggerSize holds the size of this whole structure in bytes, which Marshal.SizeOf
    /// provides. Moving or resizing any field shifts every offset after it.
    /// </summary>
    struct TASK_TRIGGER
    {
        public UInt16 cbTriggerSize;
        public UInt16 Reserved1;
        public UInt16 wBeginYear;
        public UInt16 wBeginMonth;
        public UInt16 wBeginDay;
        public UInt16 wEndYear;
        public UInt16 wEndMonth;
        public UInt16 wEndDay;
        public UInt16 wStartHour;
        public UInt16 wStartMinute;
        public UInt32 MinutesDuration;
        public UInt32 MinutesInterval;
        public UInt32 rgFlags;
        public TASK_TRIGGER_TYPE TriggerType;
        public TRIGGER_TYPE_UNION TypeUnion;
        public UInt16 Reserved2;
        public UInt16 wRandomMinutesInterval;
    }

    /// <summary>
    /// All four members start at offset 0, so they overlay one another and the union is as large as
    /// its biggest member. Writing Weekly with WeeksInterval 2 fills the same first two bytes that
    /// Daily.DaysInterval then reads as 2.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct TRIGGER_TYPE_UNION
    {
        [FieldOffset(0)]
        public DAILY Daily;
        [FieldOffset(0)]
        public WEEKLY Weekly;
        [FieldOffset(0)]
        public MONTHLYDATE MonthlyDate;
        [FieldOffset(0)]
        public MONTHLYDOW MonthlyDOW;
    }

    struct WEEKLY
    {
        public UInt16 WeeksInterval;
        public UInt16 rgfDaysOfTheWeek;
    }
}
