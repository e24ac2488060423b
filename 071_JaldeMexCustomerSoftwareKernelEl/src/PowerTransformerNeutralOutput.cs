namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Earthed is 0 and therefore the default.
    /// </summary>
    public enum PowerTransformerNeutralOutput
    {
        Earthed=0,
        Isolated=1
    }
}
