namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// Undefined is the zero value; the WithCoupling variants also look through couplings, while
    /// plain Upstream and Downstream do not.
    /// </summary>
    public enum NetworkLookDirectionEnumeration
    {
        Undefined,

        AllDirection,

        Upstream,

        UpstreamWithCoupling,

        Downstream,

        DownstreamWithCoupling,

        UpstreamAndDownstream,
        Downward = 7,
        ShortCircuitFromLoad = 8,
        UpNetwork = 9
    }
}
