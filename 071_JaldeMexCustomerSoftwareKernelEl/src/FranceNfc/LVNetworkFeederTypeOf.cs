namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
    /// <summary>
    /// PrivateStation is 0 and therefore the default.
    /// </summary>
    public enum LVNetworkFeederTypeOf
    {
        PrivateStation = 0,
        EdfArrival = 1
    }
}
