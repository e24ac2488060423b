namespace JaldeMex.SutBrick
{
    /// <summary>
    /// The host assigns the static hook. While it is null, messages are discarded without error.
    /// </summary>
    public static class Logger
    {
        public delegate void LogMethod(string msg);

        public static LogMethod ErrorLogger;

        internal static void LogError(string msg)
        {
            if (ErrorLogger != null)
            {
                ErrorLogger(msg);
            }
        }
    }
}
