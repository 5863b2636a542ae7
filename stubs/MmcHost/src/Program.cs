// Stand-in for mmc.exe: starts the console window over the install folder it runs from (bin/).
using System;
using System.Windows.Forms;

namespace MmcHost
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			ConsoleHost.Install(AppDomain.CurrentDomain.BaseDirectory);
			Application.Run(new MainForm(new ConsoleHost()));
		}
	}
}
