namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    public enum MessageType
    {
        /// <summary>
        /// Default for messages built without an explicit type.
        /// </summary>
        Unknown,
        SizingMessage,
        Selectivity,
        Cascading,
        XmlImportation,
        ConfigurationError,
        CoordinationError,
        Error,
        Warning,
    }
}
