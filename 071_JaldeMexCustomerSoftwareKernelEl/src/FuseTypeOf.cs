namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Fuse type
    /// </summary>
    public enum FuseTypeOf : int
    {
        /// <summary>
        /// Any is 100, apart from the sequential values.
        /// </summary>
        Undefined = 0,
        gG=1,
        aM=2,
        gM=3,
        EA_J=4,
        EA_T=5,
        HRC_T=6,
        Any = 100,
        AmUsageCoordinationWithDownstreamBreaker = 101,
        UnknownType = Any, // 067's filters take it as any type: a fuse whose type is left Any
    }
}
