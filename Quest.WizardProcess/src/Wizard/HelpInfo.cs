namespace Quest.WizardProcess.Wizard
{
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// The help file, and the keyword or topic in it, shown by the Help button of a wizard page
	/// </summary>
	[ComVisible(false)]
	public class HelpInfo
	{
		private string m_HelpFile;
		private string m_Keyword;
		private string m_Topic;

		/// <summary>
		/// Help that opens a help file (or folder) at its start
		/// </summary>
		/// <param name="helpFile">The help file</param>
		public HelpInfo(string helpFile) : this(helpFile, null, null)
		{
		}

		/// <summary>
		/// Help that opens a help file at a keyword or at a topic
		/// </summary>
		/// <param name="helpFile">The help file</param>
		/// <param name="keyword">The keyword to look up, or null</param>
		/// <param name="topic">The topic page in the help file, or null</param>
		public HelpInfo(string helpFile, string keyword, string topic)
		{
			m_HelpFile = helpFile;
			m_Keyword = keyword;
			m_Topic = topic;
		}

		/// <summary>
		/// The help file
		/// </summary>
		public string HelpFile
		{
			get { return m_HelpFile; }
		}

		/// <summary>
		/// Shows the help: the topic if there is one, else the keyword, else the file
		/// </summary>
		/// <param name="owner">The control that owns the help window</param>
		public virtual void Show(Control owner)
		{
			if (m_Topic != null)
			{
				Help.ShowHelp(owner, m_HelpFile, HelpNavigator.Topic, m_Topic);
			}
			else if (m_Keyword != null)
			{
				Help.ShowHelp(owner, m_HelpFile, m_Keyword);
			}
			else
			{
				Help.ShowHelp(owner, m_HelpFile);
			}
		}
	}
}
