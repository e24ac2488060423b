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
