namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableArrangementTouchingCircuit : int
    {
        /// <summary>
        /// alone and not_supported sit after the spacings; keep numbers stable because they may be
        /// stored.
        /// </summary>
        cables_touching = 0,
        cables_spaced = 1,
        cables_spaced_of_0_dot_125m = 2,
        cables_spaced_of_0_dot_25m = 3,
        cables_spaced_of_0_dot_5m = 4,
        cables_spaced_of_1_diameter = 5,
        cables_spaced_of_1m = 6,
        alone = 7,
        not_supported = 8,
        NoNeighbourCircuit = 9,
        Spaced = 10,
        NA = 11,
        OnlyTwoTouching = 12,
        SingleRow = 13,
        MultiRow = 14,
        SingleLayer = 15,
        MultiLayer = 16,
        NoMoreThanTouching = 17,
    }
}
