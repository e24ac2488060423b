namespace JaldeMex.SoftwareUpdate
{
    using System;
    using Microsoft.Win32;

    public static class RegistryUtilities
    {
        /// <summary>
        /// The product name Windows records for itself, else the runtime's description of the
        /// operating system.
        /// </summary>
        public static string GetFriendlyOperatingSystemName()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    object productName = key == null ? null : key.GetValue("ProductName");
                    if (productName != null)
                    {
                        return productName.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }

            return Environment.OSVersion.ToString();
        }
    }
}
