namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Enumerates the ids of the items in the set.
    /// </summary>
    public interface IPersistentItemSet : System.Collections.Generic.IEnumerable<long>, System.Collections.IEnumerable
    {
        /// <summary>
        /// The formats used by items in this set.
        /// </summary>
        System.Collections.Generic.ICollection<DataFormatId> FormatIds
        {
            get;
        }

        int Count
        {
            get;
        }
    }
}
