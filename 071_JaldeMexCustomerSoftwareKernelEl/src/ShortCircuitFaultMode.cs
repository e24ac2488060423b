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
        Max = 5,
        MaxValue = 6,
        Maximum = 7,
        Min = 8,
        MinValue = 9,
        Minimum = 10,
        RmsAsymmetry = 11,
        RmsSymmetry = 12,
        _MaximumCalculation = 13,
        _MinimumCalculation = 14
    }
}
