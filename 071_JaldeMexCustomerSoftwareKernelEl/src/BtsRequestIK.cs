namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// RequestIk
    /// </summary>
    public enum BtsRequestIK : int
    {
        /// <summary>
        /// Standard is the default at zero.
        /// </summary>
        Standard = 0,
        Enhanced = 1,
        Reinforced = 2,
        Ik08 = 3,
        Ik10 = 4,
        None = 5,
    }
}
