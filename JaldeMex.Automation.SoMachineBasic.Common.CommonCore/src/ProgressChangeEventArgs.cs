using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Progress of a transfer with the controller, in percent.
    /// </summary>
    public class ProgressChangeEventArgs : EventArgs
    {
    }
}
