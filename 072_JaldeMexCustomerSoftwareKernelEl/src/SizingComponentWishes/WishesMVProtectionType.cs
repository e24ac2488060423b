namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// Kind of medium voltage protection wished.
    /// </summary>
    public enum WishesMVProtectionType
    {
        /// <summary>
        /// None is zero, so an unset wish means no protection.
        /// </summary>
        None = 0,
        Fuse = 1,
        Relay = 2
    }
}
