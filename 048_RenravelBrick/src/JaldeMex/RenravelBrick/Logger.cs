/*
 * Routes messages to four optional delegates set by the host, one per severity. A level with no
 * delegate drops its messages.
 */
namespace JaldeMex.RenravelBrick
{
    public static class Logger
    {
        /// <summary>
        /// Any method that takes a string fits. Because delegates are multicast, combining several
        /// with += sends each message to all of them.
        /// </summary>
        public delegate void LogMethod(string msg);

        public static LogMethod FatalLogger;
        public static LogMethod ErrorLogger;
        public static LogMethod WarnLogger;
        public static LogMethod InfoLogger;

        internal static void LogFatal(string msg)
        {
            if (FatalLogger != null)
            {
                FatalLogger(msg);
            }
        }

        internal static void LogError(string msg)
        {
            if (ErrorLogger != null)
            {
                ErrorLogger(msg);
            }
        }

        internal static void LogWarn(string msg)
        {
            if (WarnLogger != null)
            {
                WarnLogger(msg);
            }
        }

        internal static void LogInfo(string msg)
        {
            if (InfoLogger != null)
            {
                InfoLogger(msg);
            }
        }
    }
}
