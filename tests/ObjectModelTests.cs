/*
 * Saves a one-entry PluginInfos list to a temporary file and loads it back through a second
 * serializer, so the data travels only through the file; the name and assembly must survive, and
 * finally deletes the file.
 */
using System.IO;
using Quest.PinaColada;
using Xunit;

namespace Quest.Tests
{
	public class ObjectModelTests
	{
		[Fact]
		public void PluginInfosSaveAndLoadBack()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				PluginInfos infos = new PluginInfos();
				PluginInfo info = new PluginInfo();
				info.ID = "p1";
				info.Name = "Exchange";
				info.Assembly = "Quest.Plugin.dll";
				infos.Add(info);
				PluginInfosSerializer serializer = new PluginInfosSerializer(file);
				serializer.SavePluginInfos(infos);

				PluginInfos loaded = new PluginInfosSerializer(file).LoadPluginInfos();
				Assert.Single(loaded);
				Assert.Equal("Exchange", loaded[0].Name);
				Assert.Equal("Quest.Plugin.dll", loaded[0].Assembly);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
