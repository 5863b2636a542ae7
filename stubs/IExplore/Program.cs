// Stand-in for Internet Explorer, a host program that is not part of this program: started with a
// page's path or URL (the discovery wizard's report), it shows a window with the page loaded by the
// console host's browser stand-in, as the console's result pane shows pages.
using System;
using System.Drawing;
using System.Windows.Forms;

using MmcHost;

namespace Quest.Stubs.IExplore
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			HostBrowser browser = new HostBrowser();
			PageView view = new PageView();
			Form form = new Form();
			form.Size = new Size(800, 600);
			form.Controls.Add(view);
			browser.DocumentComplete += delegate(object pDisp, ref object URL)
			{
				form.Text = browser.LocationURL;
				form.BeginInvoke(new MethodInvoker(delegate { view.Show(browser.Page); }));
			};
			form.Shown += delegate { browser.Navigate(args.Length > 0 ? args[0] : "about:blank"); };
			Application.Run(form);
		}
	}
}
