namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// NA is 4, after Maximum, so an ordered comparison such as greater than High would also match
    /// NA.
    /// </summary>
    public enum RiskCategoryEnumeration
    {
        /// <summary>
        /// Low
        /// </summary>
        Low = 0,
        /// <summary>
        /// Medium
		/// </summary>
        Medium = 1,
        /// <summary>
        /// High
        /// </summary>
        High = 2,
        /// <summary>
        /// Maximum
        /// </summary>
        Maximum = 3,
        /// <summary>
        /// N/U
        /// </summary>
        NA = 4,
        On,
        None,
        LPL1 = 7,
        LPL2 = 8,
        LPL3 = 9,
        LPL4 = 10,
        NotDefined = 11
    }
}
