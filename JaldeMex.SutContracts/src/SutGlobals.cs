namespace JaldeMex.SutContracts
{
    using System;
    using System.IO;

    /// <summary>
    /// Folders of the usage-tracking service.
    /// </summary>
    public static class SutGlobals
    {
        /// <summary>
        /// Folder of the service's archive files.
        /// </summary>
        public static string ServiceDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JaldeMex", "SutService");

        /// <summary>
        /// Folder of the data collector's storage, one sub-folder per product code.
        /// </summary>
        public static string FncStorageFolder = Path.Combine(ServiceDataFolder, "Fnc");
    }
}
