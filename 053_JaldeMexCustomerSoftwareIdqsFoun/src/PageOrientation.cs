namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Defines the list of possible page orientation
    /// </summary>
    public enum PageOrientation
    {
        /// <summary>
        /// Portrait or Landscape accordingly to Word settings.
        /// </summary>
        Default,

        /// <summary>
        /// Portrait
        /// </summary>
        Portrait,

        /// <summary>
        /// Landscape
        /// </summary>
        Landscape
    }
}
