// Stand-in for the AERCMD2Lib COM library (runs a command line on another Windows machine), which
// is not available here; a server that commands other machines is not rebuilt. Only the members
// GeneralAgentManager calls: Execute appends the command line to
// <temp>/AERCMD2Lib/<MACHINE>.commands and reports exit code 0, so the deployment code runs on.
using System;
using System.IO;

namespace AERCMD2Lib
{
	public class aeRemoteCommandClass
	{
		private string m_System = Environment.MachineName;
		private int m_ExitCode = 0;

		/// <summary>
		/// The machine to run on ("" = this one).
		/// </summary>
		public string System
		{
			get { return m_System; }
			set { m_System = (value == null || value.Trim('\\').Length == 0) ? Environment.MachineName : value.Trim('\\'); }
		}

		/// <summary>
		/// The exit code of the last command run.
		/// </summary>
		public int ExitCode { get { return m_ExitCode; } }

		public bool Execute(string commandLine)
		{
			string folder = Path.Combine(Path.GetTempPath(), "AERCMD2Lib");
			Directory.CreateDirectory(folder);
			File.AppendAllText(Path.Combine(folder, m_System.ToUpperInvariant() + ".commands"), commandLine + Environment.NewLine);
			m_ExitCode = 0;
			return true;
		}
	}
}
