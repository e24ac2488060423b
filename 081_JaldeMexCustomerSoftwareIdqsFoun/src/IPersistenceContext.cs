using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Describes the services provided by an object describing a persistent storage.
    /// </summary>
    public interface IPersistenceContext : IDataFormatProvider
    {
        /// <summary>
        /// Returns the native type (as opposed to type proxy) of an object.
        /// </summary>
        /// <param name="obj">The object of which to get the type.</param>
        /// <returns></returns>
        Type GetTypeForEncoding(object obj);

        /// <summary>
        /// Maps a type to the data format used when encoding it.
        /// </summary>
        DataFormatId GetDataFormatId(Type type);

        /// <summary>
        /// Resolves the runtime type to create for a stored item.
        /// </summary>
        Type GetObjectType(IPersistentItem item);

        /// <summary>
        /// Returns an encoder for a given type and format.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="formatId"></param>
        /// <returns></returns>
        IObjectEncoder GetObjectEncoder(Type objectType, DataFormatId formatId);

        /// <summary>
        /// Parameter order is format then type, the reverse of GetObjectEncoder, matching
        /// CanDecode.
        /// </summary>
        IDataDecoder GetDataDecoder(DataFormatId formatId, Type objectType);    }
}
