namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// One line of a report: its level and its text.
    /// </summary>
    public class ReportMessage
    {
        public ReportMessage(DeviceMessageLevel level, string message, bool isVisible)
        {
            Level = level;
            Message = message;
        }

        public DeviceMessageLevel Level { get; private set; }

        public string Message { get; private set; }

        public override string ToString()
        {
            return Level + ": " + Message;
        }
    }
}
