/*
 * Holds process-wide settings for the update component: environment keys, server addresses,
 * registry key and value names, local folders and product identifiers. The folder properties are
 * recomputed on every read. So FncStoragePath, which is built on RenravelLocalAppDataDirectory,
 * follows the current value of UseSpecialCharactersInAppDataDirectory.
 */
using System;
using System.IO;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Contains RENRAVEL external constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Production environment key.
        /// </summary>
        public const string ProdKey = "PROD";

        /// <summary>
        /// Preproduction environment key.
        /// </summary>
        public const string PreProdKey = "PREPROD";

        /// <summary>
        /// Preproduction environment.
        /// </summary>
        public const string PreProductionFncUrl =
            @"https://www.update-pp.dev.vendor.example";

        /// <summary>
        /// Production environment.
        /// </summary>
        public const string ProductionFncUrl =
            @"https://update.vendor.example";

        public const string CloudFrontBaseAddress =
            @"https://download.vendor.example/download";

        /// <summary>
        /// Registry key path relative to a hive, written with a trailing backslash.
        /// </summary>
        public const string FncUrlRegistryKeyName =
            @"Software\JaldeMex\Software Update\";

        public const string FncUrlRegistryValueName =
            @"ServerURL";

        public const string FncUrlRegistryContentForMockup =
            @"MOCKUP";

        public const string MockupDownloadSpeedRegistryValueName =
            @"MockupDownloadSpeed";

        /// <summary>
        /// Static, so the setting affects every later read of RenravelLocalAppDataDirectory and
        /// FncStoragePath in the process.
        /// </summary>
        private static bool _useSpecialChatacterInAppData = false;
        /// <summary>
        /// When set, a folder whose name holds special characters is appended to the local application data directory.
        /// </summary>
        public static bool UseSpecialCharactersInAppDataDirectory
        {
            get => _useSpecialChatacterInAppData;
            set => _useSpecialChatacterInAppData = value;
        }
        /// <summary>
        /// Resolves to the current user's local application data folder plus a JaldeMex subfolder.
        /// One more folder is appended when the special-characters setting is on.
        /// </summary>
        public static string RenravelLocalAppDataDirectory
        {
            get
            {
                string baseAppDataDirectory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "JaldeMex");

                if (UseSpecialCharactersInAppDataDirectory)
                {
                    baseAppDataDirectory = Path.Combine(baseAppDataDirectory, "#&'{[-_]}=æéàçè§ù^¨$*µ°²³·‡¹!:;/.§\\-_@&~#{([|`\\^)}$æéàçè§ù%µ*:;,¿_*-+&+%&#@");
                }

                return baseAppDataDirectory;
            }
        }

        public static string RenravelLocalDownloadDirectory
        {
            get
            {
                // Every "\Desktop" substring is removed from the common desktop path, with a
                // case-sensitive match, so a path ending in \Desktop yields its parent. The
                // forward slashes in the relative part are kept as written.
                string commondesktop = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
                return Path.Combine(
                    commondesktop.Replace(@"\Desktop", string.Empty),
                    "Downloads/JaldeMex/Software Update");
            }
        }

        public static string FncStoragePath
        {
            // A Features folder under RenravelLocalAppDataDirectory. ConnectionCache's
            // parameterless constructor roots its connection folders here.
            get { return Path.Combine(RenravelLocalAppDataDirectory, "Features"); }
        }

        /// <summary>
        /// These are readonly statics rather than const because a Guid cannot be a compile-time
        /// constant.
        /// </summary>
        public static readonly Guid ProductCodeFLM = new Guid("E7CE784B-7306-4C8C-B3C3-F8D13D93329A");
        public static readonly Guid ProductCodeRenravel = new Guid("1BF814F3-14EA-15A0-F2A0-14F8C340A674");
        public static readonly Guid ProductCodeUnitTestProduct1 = new Guid("10d04e5f-ff2c-4723-9c5c-da7227fea0f8");
        public static readonly string ProductNameUnitTestProduct1 = "SoftwareUpdate_UnitTest";
        public static readonly Guid ProductCodeGuiUnitTestProduct1 = new Guid("0de489e2-921c-4755-893a-c7dd889d4a53");

        public static readonly string ProductVersion_1_0 = "1.0.0.0";
    }
}
