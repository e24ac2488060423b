namespace JaldeMex.CustomerSoftware.Kernel.Logging
{
    using log4net;

    /// <summary>
    /// The kernel's trace of its calculations: entries are indented by the nesting that Indent and
    /// Unindent give, and written to log4net only while logging is enabled.
    /// </summary>
    public static class Logger
    {
        private const string IndentString = "    ";

        private static readonly object SyncRoot = new object();

        private static int indentLevel;

        private static bool loggingEnabled = true;

        /// <summary>
        /// Starts writing entries.
        /// </summary>
        public static void EnableLogging()
        {
            loggingEnabled = true;
        }

        /// <summary>
        /// Stops writing entries until EnableLogging is called.
        /// </summary>
        public static void DisableLogging()
        {
            loggingEnabled = false;
        }

        /// <summary>
        /// Indents the entries that follow by one level.
        /// </summary>
        public static void Indent()
        {
            lock (SyncRoot)
            {
                indentLevel++;
            }
        }

        /// <summary>
        /// Takes back one level of indentation.
        /// </summary>
        public static void Unindent()
        {
            lock (SyncRoot)
            {
                if (indentLevel > 0)
                {
                    indentLevel--;
                }
            }
        }

        /// <summary>
        /// Writes an information entry to the logger of this class.
        /// </summary>
        public static void WriteInfoLogEntry(string message)
        {
            if (loggingEnabled)
            {
                LogManager.GetLogger(typeof(Logger)).Info(Format(message));
            }
        }

        /// <summary>
        /// Writes an information entry to the logger named after the module.
        /// </summary>
        public static void WriteInfoLogEntry(ModuleEnum module, string message)
        {
            if (loggingEnabled)
            {
                GetLog(module).Info(Format(message));
            }
        }

        /// <summary>
        /// Writes a warning entry to the logger of this class.
        /// </summary>
        public static void WriteWarnLogEntry(string message)
        {
            if (loggingEnabled)
            {
                LogManager.GetLogger(typeof(Logger)).Warn(Format(message));
            }
        }

        /// <summary>
        /// Writes a warning entry to the logger named after the module.
        /// </summary>
        public static void WriteWarnLogEntry(ModuleEnum module, string message)
        {
            if (loggingEnabled)
            {
                GetLog(module).Warn(Format(message));
            }
        }

        /// <summary>
        /// Writes an error entry to the logger named after the module.
        /// </summary>
        public static void WriteExceptionLogEntry(ModuleEnum module, string message)
        {
            if (loggingEnabled)
            {
                GetLog(module).Error(Format(message));
            }
        }

        private static ILog GetLog(ModuleEnum module)
        {
            return LogManager.GetLogger(typeof(Logger).Assembly, module.ToString());
        }

        private static string Format(string message)
        {
            lock (SyncRoot)
            {
                string indent = string.Empty;
                for (int i = 0; i < indentLevel; i++)
                {
                    indent += IndentString;
                }

                return indent + message;
            }
        }
    }
}
