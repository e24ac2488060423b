namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Full is 0 and the default; NoUpstream is 3.
    /// </summary>
    public enum RcdSelectivity
    {
        Full = 0,
        Partial = 1,
        None = 2,
        NoUpstream = 3,
        FULL_SELECTIVITY = 4,
        NOT_INIT = 5,
        NOT_SELECTIV = 6,
        PARTIAL_SELECTIVITY = 7,
        G = 8,
        NS = 9,
        Normal = 10,
        Not = 11,
        Over = 12,
        S = 13,
        Selectivity2 = 14,
        Selectivity3 = 15,
        Unavailable = 16,
        Limited = 17,
        Total = 18,
        NonApplicable = 19,
    }
}
