using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Progress of a transfer with the controller, in percent.
    /// </summary>
    public class ProgressChangeEventArgs : EventArgs
    {
        public ProgressChangeEventArgs(int percentage, string message)
        {
            Percentage = percentage;
            Message = message;
        }

        public int Percentage { get; private set; }

        public string Message { get; private set; }
    }
}
