namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Type of block loaded at the loading of the document.
    /// </summary>
    internal enum BlockType
    {
        /// <summary>
        /// No block created only for data.
        /// </summary>
        Singular,
        /// <summary>
        /// Block created for conditionnal data.
        /// </summary>
        Conditional,
        /// <summary>
        /// Block created for iterations data.
        /// </summary>
        Loop,
        /// <summary>
        /// Block created for tabular data.
        /// </summary>
        Tabular,
        /// <summary>
        /// Block created for nested document data.
        /// </summary>
        Template
    }
}
