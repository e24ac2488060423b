namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The level of a report line about a device operation.
    /// </summary>
    public enum DeviceMessageLevel
    {
        Information,
        Warning,
        Error
    }
}
