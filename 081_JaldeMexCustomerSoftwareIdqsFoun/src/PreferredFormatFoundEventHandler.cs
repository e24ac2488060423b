namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Raised when a preferred data format is found during discovery.
    /// </summary>
    public delegate void PreferredFormatFoundEventHandler(object sender, PreferredFormatFoundEventArgs e);
}
