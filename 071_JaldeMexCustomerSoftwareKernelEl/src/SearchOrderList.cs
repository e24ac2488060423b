namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values; UpstreamDownstream is 0 and the default.
    /// </summary>
    public enum SearchOrderList
    {
        UpstreamDownstream = 0,
        DownstreamUpstream = 1,
        Check = 2
    }
}
