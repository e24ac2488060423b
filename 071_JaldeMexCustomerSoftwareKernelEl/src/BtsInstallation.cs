namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Busbar system usage
    /// </summary>
    public enum BtsInstallation : int
    {
        /// <summary>
        /// Standard is the default at zero.
        /// </summary>
        Standard = 0,
        OnTheSide = 1,
        Vertical = 2,
    }
}
