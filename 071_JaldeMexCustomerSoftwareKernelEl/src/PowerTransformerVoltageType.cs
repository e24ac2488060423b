namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// HVLV is 0 and therefore the default.
    /// </summary>
    public enum PowerTransformerVoltageType
    {
        HVLV=0,
        LVLV=1,
        MVLV=2
    }
}
