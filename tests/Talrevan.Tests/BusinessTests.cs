/*
 * Tests two business-layer pieces that need no server: UserSettings written to a settings file and
 * read back, and the authentication model read from its application setting.
 */
using System;
using System.Configuration;
using System.IO;
using Xunit;

using Talrevan.Business.Configuration.Entities;
using Talrevan.Business.Security;

namespace Talrevan.Tests
{
	public class BusinessTests
	{
		[Fact]
		public void UserSettingsSurviveSerializeAndGoOnDelete()
		{
			// A new file name per run keeps a settings file left by another test or run from being
			// read back.
			AppSettings.Set("settingsFileName", Guid.NewGuid() + ".settings");
			UserSettings.Initialize();
			UserSettings settings = UserSettings.Instance;
			settings.IsOnline = true;
			settings.IsProxy = true;
			settings.ProxyServer = "127.0.0.1";
			settings.ProxyServerPort = "8118";
			settings.AuthenticationUser = new AuthenticationData();
			settings.AuthenticationUser.Users.Rows.Add(Guid.NewGuid(), "demo", "secret", "演示用户", "M1", "P1", "S1", "F1");
			settings.Serialize();

			UserSettings reloaded = UserSettings.Deserialize();
			Assert.True(reloaded.IsOnline);
			Assert.Equal("8118", reloaded.ProxyServerPort);
			Assert.Equal("演示用户", reloaded.AuthenticationUser.Users[0].FullName);

			UserSettings.Delete();
			Assert.Null(UserSettings.Deserialize());
		}

		[Fact]
		public void TheAuthenticationModelComesFromItsSetting()
		{
			AppSettings.Set("AuthenticationModel", "WSE");
			Assert.Equal(AuthenticationModelOptions.WSE, AuthenticationServices.AuthenticationModel);
			AppSettings.Set("AuthenticationModel", "Kerberos");
			Assert.Throws<ConfigurationException>(() => AuthenticationServices.AuthenticationModel);
			// Each Set changes the shared settings collection, so ending with null also removes
			// the key for the tests that follow.
			AppSettings.Set("AuthenticationModel", null);
			Assert.Equal(AuthenticationModelOptions.Windows, AuthenticationServices.AuthenticationModel);
		}
	}
}
