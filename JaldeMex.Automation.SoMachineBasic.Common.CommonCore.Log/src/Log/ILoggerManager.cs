namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// The logging back end that LoggerManager hands the calls to while it is active.
    /// </summary>
    public interface ILoggerManager
    {
        ILogger GetLogger(string name);
    }
}
