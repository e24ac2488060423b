namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Type of element.
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Custom element.
        /// </summary>
        Custom,
        /// <summary>
        /// Standard element.
        /// </summary>
        Standard,
        /// <summary>
        /// All element.
        /// </summary>
        All
    }
}
