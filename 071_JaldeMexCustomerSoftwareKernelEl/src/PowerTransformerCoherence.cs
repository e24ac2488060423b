namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Calculated is 0 and therefore the default value.
    /// </summary>
    public enum PowerTransformerCoherence
    {
        Calculated = 0,
        Method1 = 1,
        Method2 = 2,
        Method3 = 3
    }
}
