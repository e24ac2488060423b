namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Possibles usage types
    /// </summary>
    public enum UsageTypes
    {
        /// <summary>
        /// Used in domestic context
        /// </summary>
        Domestic,

        /// <summary>
        /// Used in industrial context
        /// </summary>
        Industrial
    }
}
