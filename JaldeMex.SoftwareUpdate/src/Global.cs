namespace JaldeMex.SoftwareUpdate
{
    using System.IO;
    using System.Reflection;
    using log4net;
    using log4net.Config;

    /// <summary>
    /// The log of the program and where it runs from.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// The log; until a configuration is loaded it is log4net's unconfigured default.
        /// </summary>
        public static ILog Log = LogManager.GetLogger(typeof(Global));

        /// <summary>
        /// Configures log4net from the given file (when it exists) and logs through the named
        /// logger from then on.
        /// </summary>
        public static void UseNonDefaultLoggingConfig(string configFilePath, string loggerName)
        {
            if (File.Exists(configFilePath))
            {
                XmlConfigurator.ConfigureAndWatch(LogManager.GetRepository(typeof(Global).Assembly), new FileInfo(configFilePath));
            }

            Log = LogManager.GetLogger(typeof(Global).Assembly, loggerName);
        }

        /// <summary>
        /// Folder of the program's own assembly.
        /// </summary>
        public static string GetExecutingAssemblyDirectory()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            return Path.GetDirectoryName(assembly.Location);
        }
    }
}
