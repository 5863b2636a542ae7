using System.IO;
using Quest.PinaColada.Utils;
using Xunit;

namespace Quest.Tests
{
	public class UtilsTests
	{
		[Fact]
		public void LoggerWritesRecordAtItsLevelAndDropsOneBelow()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			ILogger logger = Logger.Instances("Quest.Tests.Logger");
			try
			{
				Assert.Same(logger, Logger.Instances("Quest.Tests.Logger"));
				logger.Init(file, SeverityEnum.Information);
				logger.LogInfo("kept record", SeverityEnum.Warning);
				logger.LogInfo("dropped record", SeverityEnum.Debug);
				logger.LogError(new System.InvalidOperationException("kept error"));
				logger.Close();

				string text = File.ReadAllText(file);
				Assert.Contains("kept record", text);
				Assert.Contains("kept error", text);
				Assert.DoesNotContain("dropped record", text);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void CryptoWrapperRoundTripsPassword()
		{
			using (CryptoWrapper crypto = new CryptoWrapper())
			{
				string stored = crypto.EncryptString("s3cret pässword");
				Assert.NotEqual("s3cret pässword", stored);
				Assert.DoesNotContain("s3cret", stored);
				Assert.Equal("s3cret pässword", new CryptoWrapper().DecryptString(stored));
			}
		}
	}
}
