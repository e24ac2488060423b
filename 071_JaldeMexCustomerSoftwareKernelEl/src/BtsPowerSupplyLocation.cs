namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// The localisation of the power supply
    /// </summary>
    public enum BtsPowerSupplyLocation : int
    {
        /// <summary>
        /// Central is the default at zero.
        /// </summary>
        Central = 0,
        End = 1,
        DownStreamPlace = 2,
        UpStreamPlace = 3,
        Upstream = 4,
        Middle,
        Automatic = 6,
        Centralized = 7,
        LeftBranch = 8,
        MiddleBranch = 9
    }
}
