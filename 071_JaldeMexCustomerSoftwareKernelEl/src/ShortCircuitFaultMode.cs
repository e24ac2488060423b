namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Lower-case names as they stand; max is 0 and therefore the default.
    /// </summary>
    public enum ShortCircuitFaultMode
    {
        max = 0,
        min = 1,
        Bolted,
        Impedant,
        PhaseToNeutralFault,
    }
}
