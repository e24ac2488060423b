using Microsoft.Win32;
using System;

namespace JaldeMex.AppPreferences
{
    public class RegistryHelper : IRegistryHelper
    {
        private readonly string KeyName;

        /// <summary>
        /// Picks the Uninstall key to scan from the OS and process bitness; only one of the two
        /// registry views is ever read.
        /// </summary>
        public RegistryHelper()
        {
            if (Environment.Is64BitOperatingSystem && Environment.Is64BitProcess)
            {
                KeyName = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            }
            else
            {
                KeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            }
        }

        /// <summary>
        /// True as soon as any Uninstall entry's DisplayName starts with productName. The match is
        /// a case-sensitive prefix, so "KNX ETS5" also matches "KNX ETS5 Professional".
        /// </summary>
        public bool IsProductInstalled(string productName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subKeyName))
                    {
                        string displayName = subkey.GetValue("DisplayName") as string;
                        if (displayName != null && displayName.StartsWith(productName))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the version of the first entry whose DisplayName starts with productName and
        /// that has a DisplayVersion string. Entries without DisplayVersion are passed over.
        /// </summary>
        public Version GetInstalledProductVersion(string productName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subKeyName))
                    {
                        string displayName = subkey.GetValue("DisplayName") as string;
                        if (displayName != null && displayName.StartsWith(productName))
                        {
                            string productVersion = subkey.GetValue("DisplayVersion") as string;
                            if (productVersion != null)
                            {
                                // A DisplayVersion that does not parse, such as "5.7 SP1", returns
                                // null straight away, without looking at later entries.
                                if (Version.TryParse(productVersion, out Version _result))
                                {
                                    return _result;
                                }

                                return null;
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
