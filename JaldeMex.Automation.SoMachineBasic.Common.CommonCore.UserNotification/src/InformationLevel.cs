namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The kind of a message shown to the user.
    /// </summary>
    public enum InformationLevel
    {
        None,
        Information,
        Question,
        Warning,
        Error,
        Denied
    }
}
