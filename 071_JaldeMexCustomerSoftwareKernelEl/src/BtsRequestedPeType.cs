namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum BtsRequestedPeType : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None = 0,
        CircuitBreaker = 1,
        Fuse = 2,
    }


}
