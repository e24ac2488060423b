namespace JaldeMex.CustomerSoftware.Kernel.Logging
{
    using System;

    using log4net;

    /// <summary>
    /// Writes log entries to the log4net logger of the calling type.
    /// </summary>
    public static class Log4NetLogger
    {
        /// <summary>
        /// Writes an information entry to the logger of the given type.
        /// </summary>
        public static void Info(Type type, object message)
        {
            LogManager.GetLogger(type).Info(message);
        }
    }
}
