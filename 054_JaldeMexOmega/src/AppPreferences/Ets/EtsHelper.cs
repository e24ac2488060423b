using JaldeMex.Omega.Ets;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using JaldeMex.AppPreferences;

namespace JaldeMex.Omega.AppPreferences.Ets
{
    public class EtsHelper : IEtsHelper
    {
        /// <summary>
        /// Base folder for the ETS data paths. The default is the machine-wide common application
        /// data folder, and it can be replaced.
        /// </summary>
        public string ProgramData { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        private IRegistryHelper registryHelper;

        public EtsHelper(IRegistryHelper registryHelper)
        {
            this.registryHelper = registryHelper;
        }

        /// <summary>
        /// Each subfolder name under ProgramData\KNX\ETSx\Apps\AddIns is taken as an add-in ID. A
        /// missing folder gives an empty list, not an error.
        /// </summary>
        public List<string> GetEtsApps(EtsVersionEnum etsVersion)
        {
            try
            {
                string _appDir = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");
                if (Directory.Exists(_appDir))
                {
                    return Directory.GetDirectories(_appDir)
                            .Select(_diretory => Path.GetFileName(_diretory))
                            .ToList();
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws for an ID that GetEtsAppAssembly does not know. Version.Parse also throws when
        /// the DLL has no FileVersion or one that does not parse.
        /// </summary>
        public Version GetEtsAppVersion(EtsVersionEnum etsVersion, string id)
        {
            return Version.Parse(FileVersionInfo.GetVersionInfo(GetEtsAppAssembly(etsVersion, id)).FileVersion);
        }

        /// <summary>
        /// Each add-in has two IDs that map to the same display name. Any other ID gives
        /// "&lt;unknown&gt;" rather than an exception.
        /// </summary>
        public string EtsAppIdToName(string appId)
        {
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return "eConfigure Expert";
                case "M0064-A009C":
                case "M0064-A0172":
                    return "eConfigure Student";
                case "M0064-A0058":
                case "M0064-A0191":
                    return "eConfigure remote configuration";
                default:
                    return "<unknown>";
            }
        }

        /// <summary>
        /// Checked through the Uninstall registry entries by DisplayName prefix. Enum values other
        /// than ETS5 and ETS6 throw.
        /// </summary>
        public bool EtsInstalled(EtsVersionEnum etsVersion)
        {
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return registryHelper.IsProductInstalled("KNX ETS5");
                case EtsVersionEnum.ETS6:
                    return registryHelper.IsProductInstalled("KNX ETS6");
                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        private string GetEtsDataPath(EtsVersionEnum etsVersion)
        {
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return Path.Combine(ProgramData, @"KNX\ETS5");
                case EtsVersionEnum.ETS6:
                    return Path.Combine(ProgramData, @"KNX\ETS6");
                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        /// <summary>
        /// Must list the same IDs as EtsAppIdToName. An ID present here but not there would show as
        /// "&lt;unknown&gt;"; one missing here makes GetEtsAppVersion throw.
        /// </summary>
        private string GetEtsAppAssembly(EtsVersionEnum etsVersion, string appId)
        {
            string _appDir = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return Path.Combine(_appDir, appId, "JaldeMex.eConfigure.KNXExpert.dll");
                case "M0064-A009C":
                case "M0064-A0172":
                    return Path.Combine(_appDir, appId, "JaldeMex.eConfigure.KNXStudent.dll");
                case "M0064-A0058":
                case "M0064-A0191":
                    return Path.Combine(_appDir, appId, "Omega.Core.Configuration.Ets.App.dll");
                default:
                    throw new InvalidOperationException($"Unknown ETS application ID {appId}!");
            }
        }
    }
}
