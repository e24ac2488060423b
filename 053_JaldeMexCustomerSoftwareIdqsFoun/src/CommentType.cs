namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Type of data added in comment
    /// </summary>
    internal enum CommentType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        UnKnown,
        None = UnKnown,
        /// <summary>
        /// Text data
        /// </summary>
        Text,
        /// <summary>
        /// Image data
        /// </summary>
        Image,
        /// <summary>
        /// Table data
        /// </summary>
        Table,
        /// <summary>
        /// Header data
        /// </summary>
        Header,
        /// <summary>
        /// Template data
        /// </summary>
        Template,
        /// <summary>
        /// Start of code:if
        /// </summary>
        If,
        /// <summary>
        /// End of code:if
        /// </summary>
        EndIf,
        /// <summary>
        /// Start of code:else
        /// </summary>
        Else,
        /// <summary>
        /// Start of code:loop
        /// </summary>
        For,
        /// <summary>
        /// End of code:loop
        /// </summary>
        EndFor,
        /// <summary>
        /// Other Word file
        /// </summary>
        RichText,
        /// <summary>
        /// Header of column of the table
        /// </summary>
        HeaderColumn,
        /// <summary>
        /// Note (without semantic)
        /// </summary>
        Note
    }
}
