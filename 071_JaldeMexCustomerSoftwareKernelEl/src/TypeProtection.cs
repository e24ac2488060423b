namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Enumeration of electrical protection types
    /// </summary>
    public enum TypeProtection
    {
        /// <summary>
        /// Protection for disconnecting from neutral
        /// </summary>
        EarthProtection,
        /// <summary>
        /// Protection for disconnecting from phase
        /// </summary>
        PhaseProtection
    }
}
