using System;
using Microsoft.Win32;

namespace JaldeMex.RenravelBrick
{
    internal static class SharedBrickHelpers
    {
        /// <summary>
        /// True when the update settings in the registry ask to keep downloaded files whose
        /// signature is invalid; false when they do not say so or cannot be read.
        /// </summary>
        internal static bool KeepFilesWithBadSignature()
        {
            try
            {
                using (RegistryKey localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (RegistryKey key = localMachine.OpenSubKey(Constants.FncUrlRegistryKeyName, false))
                {
                    object value = key == null ? null : key.GetValue("KeepFilesWithBadSignature");
                    return value != null && (value.ToString() == "1" || value.ToString().Equals("true", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
