namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    /// <summary>
    /// How the four buttons of a wireless switch are grouped.
    /// </summary>
    public enum FourButtonSwitchModes
    {
        Mixed,
        OneGroup,
        TwoGroups,
        FourGroups
    }
}
