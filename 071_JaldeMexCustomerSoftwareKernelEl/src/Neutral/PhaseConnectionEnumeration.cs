namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Enumération des connections phase possible.
    /// </summary>
    public enum PhaseConnectionEnumeration
    {
        /// <summary>
        /// Unknown is 0; Auto is last, 8, so new connections must go before it or shift its value.
        /// </summary>
        Unknown = 0,
        P1N,
        P2N,
        P3N,
        P1P2,
        P1P3,
        P2P3,
        P1P2P3,
        Auto
    }
}
