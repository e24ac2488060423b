namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Event handler for notification of a duplicate data format definition.
    /// </summary>
    public delegate void DuplicateDataFormatDefinitionFoundEventHandler(object sender, DataFormatEventArgs e);
}
