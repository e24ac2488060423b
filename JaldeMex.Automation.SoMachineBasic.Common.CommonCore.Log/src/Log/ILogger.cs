namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// A named logger. The message is a composite format string ({0}, {1}, ...) filled with args.
    /// </summary>
    public interface ILogger
    {
        void LogDebug(string message, params object[] args);

        void LogInfo(string message, params object[] args);

        void LogWarn(string message, params object[] args);

        void LogError(string message, params object[] args);
    }
}
