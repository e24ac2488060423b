namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// LV distribution network context
    /// </summary>
    public enum LvFeederTypeofSourceEnumeration : int
    {
        /// <summary>
        /// PrivateFeeding is the default at zero.
        /// </summary>
        PrivateFeeding = 0,
        EDFFeeding = 1,
        Generator = 2,
        TrMvLv = 3,
        TransformerWithInsulatedEarth = 4,
        TransformerWithNeutralEarthed = 5,
        Ternary,
        EDF = 7,
        GridPowerSupply = 8,
        MV_Source = 9,
        TransformerSecondary = 10,
        UTILITY = 11
    }
}
