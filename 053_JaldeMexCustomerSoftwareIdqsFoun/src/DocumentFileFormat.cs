namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Format of final document
    /// </summary>
    public enum DocumentFileFormat
    {
        /// <summary>
        /// Word
        /// </summary>
        Word,
        /// <summary>
        /// Pdf
        /// </summary>
        Pdf,
        /// <summary>
        /// Html
        /// </summary>
        Html,
        /// <summary>
        /// Xml
        /// </summary>
        Xml,
        /// <summary>
        /// Xps
        /// </summary>
        Xps
    }
}
