namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Enumeration of electrical protection situation
    /// </summary>
    public enum ProtectionSituation
    {
        /// <summary>
        /// Switchboard
        /// </summary>
        Switchboard,
        /// <summary>
        /// Bts: transformation station
        /// </summary>
        Bts,
        /// <summary>
        /// Any
        /// </summary>
        Any,
        downstream,
        Downstream,
        Upstream,
    }
}
