namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// The functional level of a project: what of the controller's features it may use. The
    /// levels are ordered, the last being the highest.
    /// </summary>
    public enum ManagementLevel
    {
        None,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5
    }
}
