using System;

namespace Quest.MMC.Utils
{
	/// <summary>
	/// The name under which a snap-in class is registered with the console (its NameString).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SnapinRegistrationAttribute : Attribute
	{
		private string m_name;

		public SnapinRegistrationAttribute(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}
	}

	/// <summary>
	/// Marks a SnapinAbout class as the About information of the snap-in whose CLSID it names.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AboutRegistrationAttribute : Attribute
	{
		private string m_snapinClsid;

		public AboutRegistrationAttribute(string snapinClsid)
		{
			m_snapinClsid = snapinClsid;
		}

		public string SnapinClsid
		{
			get { return m_snapinClsid; }
		}
	}
}
