namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    ///     This enumerator defines the level of warning associated to a value.
    /// </summary>
    public enum BusinessAnnotationWarningLevel
    {
        /// <summary>
        ///     Business annotation has no warning.
        /// </summary>
        None = 0,

        /// <summary>
        ///     Business annotation displays a warning.
        /// </summary>
        Warning = 1,

        /// <summary>
        ///     Business annotation displays an error.
        /// </summary>
        Error = 2
    }
}
