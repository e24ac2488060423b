using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// The unit of a data item to which an object constructor has access.
    /// </summary>
    public interface IPersistentEntry
    {
        string Name { get; }

        DataFieldType Type { get; }

        /// <summary>
        /// Number of values in this entry, the valid range for the indexer.
        /// </summary>
        int Count { get; }

        object this[int index] { get; }

        IList GetValues();
    }
}
