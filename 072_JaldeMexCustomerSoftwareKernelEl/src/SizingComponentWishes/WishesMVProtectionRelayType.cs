namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// Kind of relay wished for a medium voltage protection.
    /// </summary>
    public enum WishesMVProtectionRelayType
    {
        /// <summary>
        /// None is zero, so an unset wish means no relay.
        /// </summary>
        None = 0,
        Generic = 1,
        VIP = 2,
        Vip = 3,
    }
}
