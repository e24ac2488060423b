using System;
using System.Collections.Generic;
using System.IO;
using JaldeMex.AppPreferences;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using JaldeMex.Omega.AppPreferences.Ets;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Ets;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using Newtonsoft.Json;
using Xunit;

namespace JaldeMex.Tests.AppPreferences
{
    // It points XDG_DATA_HOME, which the whole process reads, at a folder of its own: it runs alone.
    [CollectionDefinition("ProcessEnvironment", DisableParallelization = true)]
    public class ProcessEnvironmentCollection
    {
    }

    [Collection("ProcessEnvironment")]
    public class AppPreferencesPreferencesTests
    {
        // Save goes through TeacherMode/KonamiCode, whose key lists are WPF types, so on Linux the
        // encrypted file is written here the way Save writes it and Preferences reads it back.
        [Fact]
        public void EncryptedPreferencesFileIsReadBack()
        {
            string home = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            string previousHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            try
            {
                DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
                var config = (IConfigSettings)DIHelper.GetRequiredService<IConfigSettings>();
                Directory.CreateDirectory(config.UserDataFolder);

                var user = new PreferencesUser { UserName = "alice", CompanyName = "ACME" };
                var settings = new PreferencesBase { USERS = new List<PreferencesUser> { user } };
                string json = JsonConvert.SerializeObject(settings);
                string file = Path.Combine(config.UserDataFolder, config.PreferencesFileName);
                File.WriteAllText(file, JaldeMex.Omega.Modules.AESEncrypteDecrypte.AESEncrypteDecrypte.EncrypteStringWithPassword(json, config.GlobalAESKey));
                Assert.DoesNotContain("alice", File.ReadAllText(file));

                Preferences.Dispose();
                var preferences = Preferences.Instance;
                Assert.Equal("alice", preferences.Infos.UserName);
                Assert.Equal("ACME", preferences.Infos.CompanyName);
                Assert.Equal(user.UserId, preferences.Infos.UserId);
            }
            finally
            {
                Preferences.Dispose();
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousHome);
            }
        }

        [Fact]
        public void CultureMapsToLanguageAndRegion()
        {
            Assert.Equal("fr-FR", Language.GetLanguageFromCulture("fr-CA").ToCulture());
            Assert.Equal("en-US", Language.GetLanguageFromCulture("xx-YY").ToCulture());
            Assert.Equal(Region.Default, Region.GetRegionFromCulture("en-US"));
        }

        [Fact]
        public void EtsAddInsAreDiscoveredAndNamed()
        {
            var helper = new EtsHelper(new RegistryHelper());
            helper.ProgramData = Path.Combine(Path.GetTempPath(), "ets_" + Guid.NewGuid().ToString("N"));
            Assert.Empty(helper.GetEtsApps(EtsVersionEnum.ETS6));

            Directory.CreateDirectory(Path.Combine(helper.ProgramData, @"KNX\ETS6", "Apps", "AddIns", "M0064-A0171"));
            var apps = helper.GetEtsApps(EtsVersionEnum.ETS6);
            Assert.Equal(new[] { "M0064-A0171" }, apps);
            Assert.Equal("eConfigure Expert", helper.EtsAppIdToName(apps[0]));
            Assert.Throws<InvalidOperationException>(() => helper.GetEtsApps(EtsVersionEnum.None));
        }
    }
}
