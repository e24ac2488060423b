namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Event handler for notification of data format inclusion as a result of parsing
    /// of IDQS attributes.
    /// </summary>
    public delegate void DataFormatFoundEventHandler(object sender, DataFormatEventArgs e);
}
