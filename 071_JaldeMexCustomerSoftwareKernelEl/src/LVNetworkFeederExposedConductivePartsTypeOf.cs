namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum LVNetworkFeederExposedConductivePartsTypeOf : int
    {
        /// <summary>
        /// Interconnected is the default at zero.
        /// </summary>
        Interconnected = 0,
        Distinct = 1,
        NotInterconnected = 2,
    }
}
