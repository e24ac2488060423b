using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using NLog;
using ILogger = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log.ILogger;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.NLogUsage
{
    /// <summary>
    /// Sends LoggerManager's loggers to NLog (its configuration: NLog.config or LogManager.Configuration)
    /// from its creation until it is disposed; disposing flushes and ends the logging.
    /// </summary>
    public sealed class NLogLoggerManager : ILoggerManager, IDisposable
    {
        public NLogLoggerManager()
        {
            LoggerManager.Current = this;
        }

        public ILogger GetLogger(string name)
        {
            return new NLogLogger(LogManager.GetLogger(name));
        }

        public void Dispose()
        {
            if (LoggerManager.Current == this)
            {
                LoggerManager.Current = null;
            }
            LogManager.Shutdown();
        }

        private sealed class NLogLogger : ILogger
        {
            private readonly Logger _logger;

            public NLogLogger(Logger logger)
            {
                _logger = logger;
            }

            public void LogDebug(string message, params object[] args)
            {
                Write(LogLevel.Debug, message, args);
            }

            public void LogInfo(string message, params object[] args)
            {
                Write(LogLevel.Info, message, args);
            }

            public void LogWarn(string message, params object[] args)
            {
                Write(LogLevel.Warn, message, args);
            }

            public void LogError(string message, params object[] args)
            {
                Write(LogLevel.Error, message, args);
            }

            private void Write(LogLevel level, string message, object[] args)
            {
                if (!_logger.IsEnabled(level))
                {
                    return;
                }
                string text = message;
                if (args != null && args.Length > 0)
                {
                    try
                    {
                        text = string.Format(message, args);
                    }
                    catch (FormatException)
                    {
                        // A message that is no format string (an exception text, a path) is written as it is.
                    }
                }
                _logger.Log(level, text);
            }
        }
    }
}
