/*
 * Checks helpers from the utilities library: named logger instances with severity filtering,
 * localized strings and image lists, and password encryption, including the encrypted copy written
 * to the registry.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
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
			// Instances returns one shared logger per name, so asking again with the same name
			// gives the same object.
			ILogger logger = Logger.Instances("Quest.Tests.Logger");
			try
			{
				Assert.Same(logger, Logger.Instances("Quest.Tests.Logger"));
				// At Information level, a Warning record is written and a Debug record is dropped,
				// as the asserts below expect.
				logger.Init(file, SeverityEnum.Information);
				logger.LogInfo("kept record", SeverityEnum.Warning);
				logger.LogInfo("dropped record", SeverityEnum.Debug);
				logger.LogError(new System.InvalidOperationException("kept error"));
				// Close runs before the file is read; the finally block deletes the file whether
				// or not the asserts pass.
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
		public void LanguageGivesTextOfKeyAndImageList()
		{
			Assert.Equal("No valid license was found.", Language.GetString("ERR_LICENSE_NOTFOUND"));
			// An unknown key with a null second argument comes back as the key itself.
			Assert.Equal("NO_SUCH_KEY", Language.GetString("NO_SUCH_KEY", null));

			using (ImageList images = new ImageList())
			{
				images.ImageStream = Language.GetImageStream("ESP.Images16.ImageStream");
				// The stream must hold at least Unavailable_Agent + 1 images for that enum value
				// to be a valid index.
				Assert.True(images.Images.Count > (int)ImageIndex16.Unavailable_Agent);
			}
			Assert.NotNull(SnapinImagesLoader.GetImage16(ImageIndex16.Shanghai));
			Assert.NotNull(SnapinImagesLoader.GetImage32(ImageIndex32.SnapIn32));
		}

		[Fact]
		public void CryptoWrapperRoundTripsPassword()
		{
			using (CryptoWrapper crypto = new CryptoWrapper())
			{
				string stored = crypto.EncryptString("s3cret pässword");
				Assert.NotEqual("s3cret pässword", stored);
				Assert.DoesNotContain("s3cret", stored);
				// A new CryptoWrapper decrypts what another instance produced, so decryption needs
				// no state from the encrypting instance.
				Assert.Equal("s3cret pässword", new CryptoWrapper().DecryptString(stored));

				// Text that was not encrypted with the password is refused, not turned into garbage.
				System.ApplicationException refused = Assert.Throws<System.ApplicationException>(() => crypto.DecryptString("plain text"));
				Assert.Equal(Language.GetString("ERROR_CRYPTO_DECRYPT_STRING"), refused.Message);

				// The console store's password is kept in the registry encrypted.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\QUEST SOFTWARE\SharePoint Manager"))
				{
					// Setting ACStorageUserPsw stores the value encrypted under
					// StorageUserPassword in this key; CreateSubKey under LocalMachine needs write
					// access to that hive.
					SystemHelper.ACStorageUserPsw = "store-secret";
					Assert.Equal("store-secret", crypto.DecryptString((string)key.GetValue("StorageUserPassword")));
				}
			}
		}
	}
}
