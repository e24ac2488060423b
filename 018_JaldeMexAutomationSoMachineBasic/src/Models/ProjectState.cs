namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Idle is the default (0).
    /// </summary>
    public enum ProjectState
    {
        Idle,
        Busy
    }
}
