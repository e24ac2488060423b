using System;
using System.IO;
using JaldeMex.AppPreferences;
using JaldeMex.eConfigure.Tools.CatalogImport;
using JaldeMex.Omega.AppPreferences.Ets;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.AppSettings.CatalogImport;
using Xunit;

namespace JaldeMex.Tests.CatalogImport
{
    [CollectionDefinition("CatalogImportCurrentDirectory", DisableParallelization = true)]
    public class CatalogImportCurrentDirectoryCollection
    {
    }

    // The installed-product lookup reads the Windows registry; on Linux it is answered here.
    public class CatalogImportRegistry : IRegistryHelper
    {
        public static Version LiteVersion;
        public Version GetInstalledProductVersion(string productName) => productName == "eConfigure KNX Lite for ETS6" ? LiteVersion : null;
        public bool IsProductInstalled(string productName) => false;
    }

    [Collection("CatalogImportCurrentDirectory")]
    public class CatalogImportProcTests
    {
        private static CatalogImportProc CheckCatalogInFolder()
        {
            DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
            DIHelper.AddSingleton<IRegistryHelper, CatalogImportRegistry>();
            var proc = new CatalogImportProc(new EtsHelper(new CatalogImportRegistry()));
            string folder = Path.Combine(Path.GetTempPath(), "catproc_" + Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(folder).FullName, "catalog.7z"),
                               Convert.FromBase64String(JaldeMex.Tests.ServicesAppSettings.CatalogImportHelperTests.CatalogArchive));
            string previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                proc.CheckInstallationConditions();
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
            return proc;
        }

        [Fact]
        public void CatalogIsCheckedForDowngradeAndCompatibility()
        {
            var proc = CheckCatalogInFolder();
            Assert.Equal(new Version(2, 3, 4), proc.ImportCatalogVersion);

            proc.CurrentCatalogVersion = new Version(2, 3, 4, 9);
            proc.CheckCatalogDowngrade();
            proc.CurrentCatalogVersion = new Version(2, 4, 0);
            Assert.Equal(CatalogImportErrorCode.CatalogVersionError,
                         Assert.Throws<CatalogImportException>(() => proc.CheckCatalogDowngrade()).Code);

            CatalogImportRegistry.LiteVersion = new Version(2, 3, 1);
            proc.CheckApplicationCompatibility();
            CatalogImportRegistry.LiteVersion = new Version(2, 3);
            proc.CheckApplicationCompatibility();
            CatalogImportRegistry.LiteVersion = new Version(2, 4, 0);
            Assert.Equal(CatalogImportErrorCode.ApplicationIsNotCompatible,
                         Assert.Throws<CatalogImportException>(() => proc.CheckApplicationCompatibility()).Code);
            CatalogImportRegistry.LiteVersion = null;
            Assert.Equal(CatalogImportErrorCode.NoApplicationInstalled,
                         Assert.Throws<CatalogImportException>(() => proc.CheckApplicationCompatibility()).Code);
        }

        [Fact]
        public void TheInstalledVersionIsTheCatalogueTheImportExtracted()
        {
            // 058's import extracts the archive's Catalog\Config.txt under Standalone6 of the common data folder.
            string standalone6 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"JaldeMex\eConfigure\Standalone6");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(standalone6, "Catalog")).FullName, "Config.txt"), "Version: 2.3.4");
            try
            {
                DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
                DIHelper.AddSingleton<IRegistryHelper, CatalogImportRegistry>();
                Assert.Equal(new Version(2, 3, 4), new CatalogImportProc(new EtsHelper(new CatalogImportRegistry())).CurrentCatalogVersion);
            }
            finally
            {
                Directory.Delete(standalone6, true);
            }
        }
    }
}
