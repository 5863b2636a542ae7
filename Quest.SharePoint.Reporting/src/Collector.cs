/*
 * Holds one collector's ID, Name, CollectorPath and Server reference, and publishes them to COM
 * through the dual ICollector interface; the class only stores what callers assign and checks
 * nothing.
 */
using System.Runtime.InteropServices;
namespace Quest.SharePoint.Reporting
{
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[GuidAttribute("52DD4F65-706F-4587-A014-7F272415C5FF")]
	public interface ICollector
	{
		string ID{get; set;}
		string Name{get; set; }
		string CollectorPath{get; set; }
		/// <summary>
		/// ComVisible(false) keeps Server out of the COM-visible interface, so only .NET callers
		/// can read or set it.
		/// </summary>
		[ComVisible(false)]
		Server Server{get; set; }
	}

	[GuidAttribute("385D2F11-9D2C-49d4-9B33-D92B5A676E3F")]
	public class Collector : ICollector
	{
		private string m_ID;
		private string m_Name;
		private Server m_Server;
		private string m_CollectorPath;
		public Collector ()
		{
		}

		#region ICollector Members

		public string ID
		{
			get
			{
				return m_ID;
			}
			set
			{
				m_ID = value;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public Server Server
		{
			get
			{
				return m_Server;
			}
			set
			{
				m_Server = value;
			}
		}

		public string CollectorPath
		{
			get
			{
				return m_CollectorPath;
			}
			set
			{
				m_CollectorPath = value;
			}
		}

		#endregion
	}
}
