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
        BTSInternal = 6,
        Btssb = 7,
        DeviceAlone = 8,
        External = 9,
        Fully_Tested = 10,
        Internal = 11,
        PartiallyTested = 12
    }
}
