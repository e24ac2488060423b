namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// Gives named loggers. A logger may be taken before any back end exists (static fields): each
    /// call goes to the back end active at that moment, and is dropped while none is.
    /// </summary>
    public static class LoggerManager
    {
        private static volatile ILoggerManager _current;

        public static ILoggerManager Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public static ILogger Get(string name)
        {
            return new ManagedLogger(name);
        }

        private sealed class ManagedLogger : ILogger
        {
            private readonly string _name;

            public ManagedLogger(string name)
            {
                _name = name;
            }

            private ILogger Target
            {
                get
                {
                    ILoggerManager manager = _current;
                    return manager == null ? null : manager.GetLogger(_name);
                }
            }

            public void LogDebug(string message, params object[] args)
            {
                ILogger target = Target;
                if (target != null) target.LogDebug(message, args);
            }

            public void LogInfo(string message, params object[] args)
            {
                ILogger target = Target;
                if (target != null) target.LogInfo(message, args);
            }

            public void LogWarn(string message, params object[] args)
            {
                ILogger target = Target;
                if (target != null) target.LogWarn(message, args);
            }

            public void LogError(string message, params object[] args)
            {
                ILogger target = Target;
                if (target != null) target.LogError(message, args);
            }
        }
    }
}
