namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Event handler for notification of a conflicting entry.
    /// </summary>
    public delegate void ConflictingEntryFoundEventHandler(
        object sender,
        PersistenceManagerErrorEventArgs e
    );
}
