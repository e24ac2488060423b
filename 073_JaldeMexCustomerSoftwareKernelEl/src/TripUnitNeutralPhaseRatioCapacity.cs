namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// How a trip unit's neutral rating may relate to its phase rating; Unknown, the default value,
    /// means not stated.
    /// </summary>
    public enum TripUnitNeutralPhaseRatioCapacity
    {
        Unknown,
        Equal,
        Reduced,
        EqualAndReduced,
        Oversized,
        EqualAndOversized
    }
}
