namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum HVNetworkFeederNeutralConnection : int
    {
        /// <summary>
        /// Earthed is the default at zero.
        /// </summary>
        Earthed = 0,
        Isolated = 1,
    }
}
