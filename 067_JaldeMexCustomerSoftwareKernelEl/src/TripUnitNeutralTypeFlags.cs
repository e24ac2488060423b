namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Values of the catalogue's TU_NeutralTypeFlags column, compared as whole values. 1, 2 and 4
    /// are the ones ConvertToNeutralPhaseRatio reads (half, full and no neutral); 0 is a trip unit
    /// without a neutral.
    /// </summary>
    public enum TripUnitNeutralTypeFlags
    {
        None = 0,
        ProtectedNP = 1,
        FullNF = 2,
        UnProtectedNP = 4,
        FTFROSNFL = 8,
        FTFROSNN3 = 16
    }
}
