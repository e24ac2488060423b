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
        CBC = 7,
        CBD = 8,
        CGBD = 9,
        MCB = 10,
        MDFC = 11,
        MDFD = 12,
        MGC = 13,
    }
}
