using System;
using System.Threading;
using System.Windows.Forms;
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI.Pages
{
	/// <summary>
	/// Shows the search as it runs: the hosts to search, the hosts processed (and the last one),
	/// the SharePoint servers found and the errors. Stop asks the search to end. The searcher's
	/// events come on worker threads and are shown on the page's own thread.
	/// </summary>
	public class DiscoveryProgress : WizardPageBase
	{
		private delegate void ShowHandler(Label label, string text);

		private Label m_lblHostCount;
		private Label m_lblHostProcessed;
		private Label m_lblHost;
		private Label m_lblFound;
		private Label m_lblErrors;
		private Button m_btnStop;
		private ManualResetEvent m_StopEvent;
		private int m_HostCount;
		private int m_HostProcessed;
		private int m_Found;
		private int m_Errors;

		public DiscoveryProgress()
		{
			BannerCaption = GetString("DSC_BANNER_CAP_PROGRESS");
			BannerText = GetString("DSC_BANNER_TXT_PROGRESS");
			m_lblHostCount = NewLine("LBL_HOST_COUNT", 16);
			m_lblHostProcessed = NewLine("LBL_HOSTS_PROCESSED", 40);
			m_lblHost = NewLine("LBL_CURRENT_HOST", 64);
			m_lblFound = NewLine("LBL_SP_FOUND", 88);
			m_lblErrors = NewLine("LBL_SP_ERRORS", 112);
			m_btnStop = new Button();
			m_btnStop.Name = "btnStop";
			m_btnStop.Text = GetString("BTN_STOP");
			m_btnStop.SetBounds(16, 144, 75, 23);
			m_btnStop.Enabled = false;
			m_btnStop.Click += new EventHandler(m_btnStop_Click);
			Controls.Add(m_btnStop);
		}

		/// <summary>
		/// The event that stops the search, or null when no search runs
		/// </summary>
		public ManualResetEvent StopEvent
		{
			set
			{
				m_StopEvent = value;
				Show(null, value != null ? "1" : null);
			}
		}

		/// <summary>
		/// The number of hosts processed by the last search
		/// </summary>
		public int HostProcessed
		{
			get { return m_HostProcessed; }
		}

		/// <summary>
		/// Starts a new search on the page: the counters are cleared
		/// </summary>
		public void Entry()
		{
			m_HostCount = m_HostProcessed = m_Found = m_Errors = 0;
			Show(m_lblHost, string.Empty);
		}

		public void ShowHostCount(int count)
		{
			m_HostCount = count;
			Show(m_lblHostCount, count.ToString());
		}

		public void ShowHostProcessed(int count)
		{
			m_HostProcessed = count;
			Show(m_lblHostProcessed, count.ToString());
		}

		public void ShowSharePointFound(int count)
		{
			m_Found = count;
			Show(m_lblFound, count.ToString());
		}

		public void ShowSharePointError(int count)
		{
			m_Errors = count;
			Show(m_lblErrors, count.ToString());
		}

		public void HostCountHandle(object sender, int count)
		{
			ShowHostCount(count);
		}

		public void HostProcessedHandle(object sender, HostEventArgs e)
		{
			Show(m_lblHostProcessed, Interlocked.Increment(ref m_HostProcessed).ToString());
			Show(m_lblHost, e.Host);
		}

		public void SharePointFoundHandle(object sender, SharePointFoundEventArgs e)
		{
			Show(m_lblFound, Interlocked.Increment(ref m_Found).ToString());
		}

		public void SharePointErrorHandle(object sender, SharePointErrorEventArgs e)
		{
			Show(m_lblErrors, Interlocked.Increment(ref m_Errors).ToString());
		}

		private void m_btnStop_Click(object sender, EventArgs e)
		{
			ManualResetEvent stopEvent = m_StopEvent;
			if (stopEvent != null)
			{
				stopEvent.Set();
			}
		}

		/// <summary>
		/// Sets a line's value, or with no label the Stop button's state, on the page's thread
		/// </summary>
		private void Show(Label label, string text)
		{
			if (InvokeRequired)
			{
				if (!IsDisposed)
				{
					BeginInvoke(new ShowHandler(Show), new object[] { label, text });
				}
				return;
			}
			if (label == null)
			{
				m_btnStop.Enabled = text != null;
			}
			else
			{
				label.Text = text;
			}
		}

		private Label NewLine(string key, int top)
		{
			Label caption = new Label();
			caption.Text = GetString(key);
			caption.SetBounds(16, top, 200, 20);
			Label value = new Label();
			value.Name = key;
			value.SetBounds(220, top, 240, 20);
			Controls.Add(caption);
			Controls.Add(value);
			return value;
		}
	}
}
