namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Enumeration of the possible Ups connections.
    /// </summary>
    public enum UpsR1R2Connection
    {
        /// <summary>
        /// Separated is 0 and therefore the default.
        /// </summary>
        Separated = 0,
        Common = 1,
        Mutualized = 2,
        Dispersed,
        MUTUALIZED,
        NoLink = 5,
        PM = 6,
        Parallel = 8,
        R1R21 = 9,
        ExclusiveR1 = 10
    }
}
