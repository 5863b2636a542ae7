// Stand-in for the statistics collector (the store's CollectorPath), which is not part of this
// program: a gathering job's task starts it as "Collector.exe /jobid <job id>". It appends one line
// with the job id it was started with to Collector.log in the install folder, and exits.
using System;
using System.IO;

namespace Quest.Stubs.Collector
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int at = Array.IndexOf(args, "/jobid");
			string jobId = at >= 0 && at + 1 < args.Length ? args[at + 1] : "";
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Collector.log"),
				DateTime.Now.ToString("s") + " /jobid " + jobId + Environment.NewLine);
		}
	}
}
