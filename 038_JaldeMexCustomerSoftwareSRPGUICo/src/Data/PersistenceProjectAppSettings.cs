namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Data
{
    using System;

    /// <summary>
    /// Simple Structure to store Application Settings
    /// </summary>
    [Serializable]
    public class PersistenceProjectAppSettings
    {
        /// <summary>
        /// Stores the application development version 0.1
        /// </summary>
        [NonSerialized]
        private const double AppDevVersion0x1 = 0.1;

        /// <summary>
        /// Gets or sets the AppLoadedVersion
        /// </summary>
        public static double AppLoadedVersion { get; private set; }

        /// <summary>
        /// Gets the AppDev Version
        /// </summary>
        public static double AppDevVersion
        {
            get
            {
                return AppDevVersion0x1;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceProjectAppSettings"/> class.
        /// </summary>
        public PersistenceProjectAppSettings()
        {
            AppLoadedVersion = PersistenceProjectAppSettings.AppDevVersion;
        }

        /// <summary>
        /// Checks the version compatibility.
        /// </summary>
        /// <returns>True if version compatibility</returns>
        public static bool CheckVersionCompatibility()
        {
            return PersistenceProjectAppSettings.AppLoadedVersion == PersistenceProjectAppSettings.AppDevVersion;
        }
    }
}
