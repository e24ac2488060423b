namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Reads and writes a whole document at once, not single items.
    /// </summary>
    public interface IPersistentStore
    {
        PersistentDocument Read();
        void Write(PersistentDocument document);
    }
}
