/*
 * Declares oleaut32's SystemTimeToVariantTime, whose double result Task.LoadSettings passes to
 * DateTime.FromOADate, and the ResourceManager that Task and TaskScheduler read localized error
 * messages from.
 */
using System.Resources;
using System.Runtime.InteropServices;
using TaskSchedulerEngine;

namespace TaskSchedulerEngine.Internal
{
	internal class TaskSchedulerConsts
	{
		[DllImport ("oleaut32.dll", EntryPoint = "SystemTimeToVariantTime", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		public static extern int SystemTimeToVariantTime([In, MarshalAs(UnmanagedType.Struct)]
			ref SYSTEMTIME lpSystemTime, [MarshalAs(UnmanagedType.R8)] out double pvtime);

		static public ResourceManager s_ResMgr = new ResourceManager("TaskSchedulerEngine.Resource", typeof(TaskSchedulerConsts).Assembly);

		public static uint TASK_MAX_RUN_TIMES = 1440;
	}
}
