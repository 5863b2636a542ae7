/*
 * Saves and loads a PluginInfos list as XML in one file, with root element "Plugins"; a static
 * lock serializes every save and load in the process across all instances, whatever file each one
 * targets.
 */
using System.Xml.Serialization;
using System.IO;


namespace Quest.PinaColada
{
	public class PluginInfosSerializer
	{
		private static object m_lockFlag = new object();
		private string m_pluginFileName;

		public PluginInfosSerializer(string pluginFileName)
		{
			m_pluginFileName = pluginFileName;
		}


		public void SavePluginInfos(PluginInfos pInfos)
		{
			lock(m_lockFlag)
			{
				// FileMode.Create overwrites an existing file, while the load below uses
				// FileMode.Open, which throws FileNotFoundException when the file is absent.
				using(FileStream fs = new FileStream(m_pluginFileName, FileMode.Create))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(PluginInfos), new XmlRootAttribute("Plugins"));
					serializer.Serialize(fs, pInfos);
				}
			}
		}

		public PluginInfos LoadPluginInfos()
		{
			PluginInfos res = null;
			lock(m_lockFlag)
			{
				using(FileStream fs = new FileStream(m_pluginFileName, FileMode.Open))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(PluginInfos), new XmlRootAttribute("Plugins"));
					res = (PluginInfos)serializer.Deserialize(fs);
				}
			}
			return res;
		}
	}
}
