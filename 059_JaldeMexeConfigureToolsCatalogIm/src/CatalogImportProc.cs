using System;
using System.IO;
using System.Linq;
using System.Text;
using NLog;
using JaldeMex.AppPreferences;
using JaldeMex.Omega.AppPreferences.Ets;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Ets;
using JaldeMex.Omega.Services.AppSettings.CatalogImport;
using Encoding = System.Text.Encoding;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    /// <summary>
    /// Checks and imports one catalog archive for ETS6; call CheckInstallationConditions before
    /// CheckCatalogDowngrade, CheckApplicationCompatibility and Import, since those use the archive
    /// path and import version it sets.
    /// </summary>
    public class CatalogImportProc
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private const EtsVersionEnum ETS_VERSION = EtsVersionEnum.ETS6;
        private string _catalogArchiveFile;

        private IConfigSettings configSettings;
        private IRegistryHelper registryHelper;
        private JaldeMex.Omega.AppPreferences.Ets.IEtsHelper etsHelper;

        /// <summary>
        /// The constructor reads the installed catalog version at once, so the DI services must be
        /// registered before this object is created.
        /// </summary>
        public CatalogImportProc(JaldeMex.Omega.AppPreferences.Ets.IEtsHelper etsHelper)
        {
            JaldeMex.Omega.Services.AppSettings.CatalogImport.CatalogImportHelper.Init();
            configSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as IConfigSettings;
            registryHelper = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.AppPreferences.IRegistryHelper>() as IRegistryHelper;
            this.etsHelper = etsHelper;
            var catalogVersionFile = Path.Combine(configSettings.CatalogFolderPath, configSettings.CatalogVersionFileName);
            CurrentCatalogVersion = CatalogImportHelper.GetCatalogVersion(catalogVersionFile);
        }

        public Version CurrentCatalogVersion { get; set; }

        public Version ImportCatalogVersion { get; set; }

        public void CheckInstallationConditions()
        {
            _catalogArchiveFile = GetCatalogArchiveFile();
            CatalogImportHelper.CheckCatalogArchiveFile(_catalogArchiveFile);
            ImportCatalogVersion = CatalogImportHelper.GetCatalogVersionFromFile(_catalogArchiveFile);
        }

        public void CheckCatalogDowngrade()
        {
            // CompareVersionsNewer compares only Major.Minor.Build, so an import that differs from
            // the installed catalog only in Revision is not treated as a downgrade, and an equal
            // version is allowed.
            if (CompareVersionsNewer(CurrentCatalogVersion, ImportCatalogVersion))
            {
                throw new CatalogImportException("Catalog downgrade is not allowed.", CatalogImportErrorCode.CatalogVersionError);
            }
        }

        public void CheckApplicationCompatibility()
        {
            // One compatible application is enough to pass, but any installed application that is
            // not compatible stops the import at once.
            int numberOfCompatibleInstalledApps = 0;

            // eConfigure Lite
            Version appVersion = registryHelper.GetInstalledProductVersion(String.Format("eConfigure KNX Lite for {0}", EtsVersionEnum.ETS6));
            if (appVersion == null)
            {
                _logger.Info(String.Format("eConfigure Lite for {0} is not installed.", EtsVersionEnum.ETS6));
            }
            else
            {
                if (IsCompatitibleVersion(appVersion, ImportCatalogVersion))
                {
                    numberOfCompatibleInstalledApps++;
                    _logger.Info(String.Format("Installed eConfigure Lite for {0} ({1}) is compatible.", EtsVersionEnum.ETS6, appVersion));
                }
                else
                {
                    throw new CatalogImportException(String.Format("Installed eConfigure Lite for {0} ({1}) is not compatible!", EtsVersionEnum.ETS6, appVersion), CatalogImportErrorCode.ApplicationIsNotCompatible); 
                }
            }

            // ETS eConfigure tools

            if (etsHelper.EtsInstalled(EtsVersionEnum.ETS6))
            {
                _logger.Info(String.Format("{0} is installed.", EtsVersionEnum.ETS6));

                var apps = etsHelper.GetEtsApps(EtsVersionEnum.ETS6);
                _logger.Info(String.Format("{0} application(s) found", apps.Count));
                foreach (var appId in apps)
                {
                    var appName = etsHelper.EtsAppIdToName(appId);

                    // Only these two application names are checked for version; every other ETS
                    // application is logged and skipped.
                    if (appName != "eConfigure Student" && appName != "eConfigure Expert")
                    {
                        _logger.Info("application: " + appName);
                        continue;
                    }

                    var appInstalledVersion = etsHelper.GetEtsAppVersion(EtsVersionEnum.ETS6, appId);
                    if (IsCompatitibleVersion(appInstalledVersion, ImportCatalogVersion))
                    {
                        numberOfCompatibleInstalledApps++;
                        _logger.Info(String.Format("\"{0}\" ({1}) installed in {2} is compatible.", appName, appInstalledVersion, EtsVersionEnum.ETS6));
                    }
                    else
                    {
                        throw new CatalogImportException(String.Format("Application \"{0}\" ({1}) installed in {2} is not compatible!", appName, appInstalledVersion, EtsVersionEnum.ETS6), CatalogImportErrorCode.ApplicationIsNotCompatible);
                    }
                }
            }
            else
            {
                _logger.Info(String.Format("{0} is not installed.", EtsVersionEnum.ETS6));
            }

            // Reached with zero when neither the Lite application nor any of the two named ETS
            // applications is installed.
            if (numberOfCompatibleInstalledApps == 0)
            {
                throw new CatalogImportException("No installed eConfigure application was found!", CatalogImportErrorCode.NoApplicationInstalled);
            }
        }

        /// <summary>
        /// Extracts first and writes the settings file only after extraction returns, so a failed
        /// extraction leaves the settings file unchanged.
        /// </summary>
        public void Import(CatalogImportHelper.ExtractProgress extractProgress = null, CatalogImportHelper.ExtractPart extractPart = null)
        {
            CatalogImportHelper.ExtractCatalogArchiveFromFile(_catalogArchiveFile, false, EtsVersionEnum.ETS6, extractProgress, extractPart);
            CreateRENRAVELSettingsFile(ImportCatalogVersion);
        }

        private string GetCatalogArchiveFile()
        {
            // Searches the current working directory, not the executable's folder. If more than
            // one .7z file is present, the first one returned is used, and Directory.GetFiles does
            // not guarantee any order.
            string[] catalogFiles = Directory.GetFiles(".", "*.7z");
            if (catalogFiles.Length == 0)
            {
                throw new CatalogImportException("Unable to find catalog archive file!");
            }
            return catalogFiles.First();
        }

        /// <summary>
        /// Only Major and Minor must match; Build is ignored. A Major of 9999 is treated as 1, so
        /// an app version of 9999.4.x matches catalog 1.4.y.
        /// </summary>
        private bool IsCompatitibleVersion(Version appVersion, Version importCatalogVersion)
        {
            appVersion = new Version(appVersion.Major == 9999 ? 1 : appVersion.Major, appVersion.Minor);
            return appVersion.Major == importCatalogVersion.Major && appVersion.Minor == importCatalogVersion.Minor;
        }

        /// <summary>
        /// True when v1 is strictly newer than v2 over the first fieldCount parts.
        /// Version.ToString(3) throws if a version has no Build part, for example "1.2".
        /// </summary>
        private static bool CompareVersionsNewer(Version v1, Version v2, int fieldCount = 3)
        {
            var version1 = new Version(v1.ToString(fieldCount));
            var version2 = new Version(v2.ToString(fieldCount));
            
            return version1.CompareTo(version2) > 0;
        }

        private void CreateRENRAVELSettingsFile(Version version)
        {
            // The XML declares utf-16, so the bytes are written with Encoding.Unicode (UTF-16 LE)
            // to match the declaration.
            const string content =
              @"<?xml version=""1.0"" encoding=""utf-16""?>
<Settings>
    <Product UpgradeCode=""{0}"" Name=""{1}"" Version=""{2}.{3}.{4}"" />
</Settings>";

            string filecontent = string.Format(content, "{35631373-4F9B-4E76-B889-FFE6E4243240}", "eConfigure ETS6 Catalog", version.Major, version.Minor, version.Build);

            string commonProgramFilesX86Path;
            // On a 64-bit OS the x86 Common Files folder is used, so the file is written to the
            // same place from either process bitness.
            if (Environment.Is64BitOperatingSystem)
            {
                commonProgramFilesX86Path = Environment.GetEnvironmentVariable("CommonProgramFiles(x86)");
            }
            else
            {
                commonProgramFilesX86Path = Environment.GetEnvironmentVariable("CommonProgramFiles");
            }

            _logger.Info("Common Program Files path: \"" + commonProgramFilesX86Path + "\"");

            string filepath = Path.Combine(commonProgramFilesX86Path, "JaldeMex Shared", "JaldeMex Software Update", "Config", "luSettingseConfigureEts6Catalog.xml");
            _logger.Info("Updating RENRAVEL settings file: \"" + filepath + "\"");
            // The Config folder must already exist; File.WriteAllBytes does not create
            // directories, and it overwrites any existing file.
            File.WriteAllBytes(filepath, Encoding.Unicode.GetBytes(filecontent));
            _logger.Info(String.Format("Updating RENRAVEL settings file updated to version: {0}", version));

            // REMOVE OLD ONE
            string filepath2 = Path.Combine(commonProgramFilesX86Path, "JaldeMex Shared", "JaldeMex Software Update", "Config", "luSettingseConfigureCatalog.xml");
            if (File.Exists(filepath2))
            {
                File.Delete(filepath2);
                _logger.Info("Old RENRAVEL settings file " + filepath2 + " was removed");
            }
        }
    }
}
