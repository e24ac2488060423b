namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// NotClosed is the default (0) for new entries.
    /// </summary>
    public enum ClosingStatus
    {
        NotClosed,
        Closed,
        CannotClose
    }
}
