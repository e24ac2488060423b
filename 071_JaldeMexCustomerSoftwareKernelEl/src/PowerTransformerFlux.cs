namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Free is 0 and therefore the default.
    /// </summary>
    public enum PowerTransformerFlux
    {
        Free=0,
        Forced=1
    }
}
