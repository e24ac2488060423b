namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Fuse capacity type for use by standard busduct
    /// </summary>
    public enum FuseCapacityTypeOf : int
    {
        /// <summary>
        /// Zero is Undefined.
        /// </summary>
        Undefined = 0,
        BreakerDisconnectorWithFuse= 1,
        BreakerWithFuse = 2,
        DisconnectorWithFuse =3,
        BreakerDisconnectorFuse = 4,
        BreakerFuse = 5,
        DisconnectorFuse = 6,
    }
}
