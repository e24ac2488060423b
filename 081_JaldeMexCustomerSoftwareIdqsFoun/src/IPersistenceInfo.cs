using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// The representation of an object that associates a type and a serialization format to relevant
    /// information for transforming objects from and to instances of this type.
    /// </summary>
    public interface IPersistenceInfo
    {
        /// <summary>
        /// The type and format pairs this info is registered under.
        /// </summary>
        IEnumerable Keys { get; }

        IObjectEncoder GetObjectEncoder(IPersistenceContext context);

        IDataDecoder GetDataDecoder(IPersistenceContext context);

        bool CanEncode(System.Type type, DataFormatId formatId);

        /// <summary>
        /// Argument order is format then type, the reverse of CanEncode.
        /// </summary>
        bool CanDecode(DataFormatId formatId, System.Type type);
    }
}
