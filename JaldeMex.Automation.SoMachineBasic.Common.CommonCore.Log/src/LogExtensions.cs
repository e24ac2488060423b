using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// this.LogDebug(...) and the like: logs to the logger named after the caller's type.
    /// </summary>
    public static class LogExtensions
    {
        public static void LogDebug(this object source, string message, params object[] args)
        {
            LoggerManager.Get(source.GetType().FullName).LogDebug(message, args);
        }

        public static void LogInfo(this object source, string message, params object[] args)
        {
            LoggerManager.Get(source.GetType().FullName).LogInfo(message, args);
        }

        public static void LogWarn(this object source, string message, params object[] args)
        {
            LoggerManager.Get(source.GetType().FullName).LogWarn(message, args);
        }
    }
}
