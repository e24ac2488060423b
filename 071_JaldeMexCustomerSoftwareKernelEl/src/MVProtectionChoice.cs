namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum MVProtectionChoice : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None = 0,
        MVSwitchgear =1,
        MVProtection = 2,
        CircuitBreaker = 3,
        Fuse = 4,
        FuseProtection = 5
    }
}
