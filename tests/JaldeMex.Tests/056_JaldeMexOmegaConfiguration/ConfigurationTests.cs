namespace JaldeMex.Tests.Configuration
{
    using System.IO;
    using JaldeMex.Omega.Configuration;
    using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
    using Xunit;

    // It sets the static edition flags that 054's and 059's IConfigSettings read.
    [Collection("ProcessEnvironment")]
    public class ConfigurationSettingsTests
    {
        [Fact]
        public void TrackingConfigIsReadDecryptedFromConfigFolder()
        {
            var folder = Path.Combine(Path.GetDirectoryName(typeof(ConfigSettings).Assembly.Location), ConfigSettings.ConfigFolderName);
            var file = Path.Combine(folder, ConfigSettings.TrackingConfigFileName);
            Directory.CreateDirectory(folder);
            File.Delete(file);
            try
            {
                Assert.Null(ConfigSettings.GetTrackingConnectionDic());

                File.WriteAllText(file, AESEncrypteDecrypte.EncrypteStringWithPassword("{\"Server\":\"db01\",\"Database\":\"events\"}", ConfigSettings.GlobalAESKey));
                var settings = ConfigSettings.GetTrackingConnectionDic();

                Assert.Equal("db01", settings["Server"]);
                Assert.Equal("events", settings["Database"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private class PanelViewModel
        {
        }

        // A service the host registered stays the one instance when a panel registers its view models later
        // (016's DiagnosticsView adds and removes its own while the configurator runs).
        [Fact]
        public void SingletonSurvivesLaterRegistrations()
        {
            DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
            var config = DIHelper.GetRequiredService<IConfigSettings>();
            DIHelper.AddSingleton<PanelViewModel>();
            try
            {
                var panel = DIHelper.GetRequiredService<PanelViewModel>();
                Assert.Same(config, DIHelper.GetRequiredService<IConfigSettings>());
                Assert.Same(panel, DIHelper.GetRequiredService<PanelViewModel>());
            }
            finally
            {
                DIHelper.Remove<PanelViewModel>();
            }
            Assert.Same(config, DIHelper.GetRequiredService<IConfigSettings>());
        }

        [Fact]
        public void EditionFlagsGiveProductAndMode()
        {
            try
            {
                Assert.Equal(SoftwareProduct.Lite, ConfigSettings.SoftwareProduct);
                ConfigSettings.IsCBusVersion = true;
                Assert.True(ConfigSettings.IsCBusOrIntegratorVersion);
                Assert.Equal(SoftwareProduct.Lite, ConfigSettings.SoftwareProduct);
                ConfigSettings.IsIntegratorVersion = true;
                Assert.Equal(SoftwareProduct.Expert, ConfigSettings.SoftwareProduct);
                ConfigSettings.SetApplicationMode(ApplicationMode.Draft);
                Assert.Equal(ApplicationMode.Draft, ConfigSettings.ApplicationMode);
            }
            finally
            {
                ConfigSettings.IsCBusVersion = false;
                ConfigSettings.IsIntegratorVersion = false;
                ConfigSettings.SetApplicationMode(ApplicationMode.Normal);
            }
        }
    }
}
