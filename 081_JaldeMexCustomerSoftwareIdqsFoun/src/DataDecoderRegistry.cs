using System;
using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>Represents an object able to give information about persistence codecs.</summary>
    /// <remarks>All methods in this class are not thread safe.</remarks>
    public class DataDecoderRegistry
    {
        /// <summary>
        /// Keyed by InfoKey(type, format), the same key as the encoder registry, although Add here
        /// takes the format first.
        /// </summary>
        private readonly IDictionary keyToInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDecoderRegistry"/> class.
        /// </summary>
        public DataDecoderRegistry()
        {
            keyToInfos = new Hashtable();
        }

        private void AddInfo(DataFormatId formatId, Type objectType, IPersistenceInfo info)
        {
            InfoKey key = new InfoKey(objectType, formatId);
            // A duplicate throws ArgumentException instead of overwriting. PersistenceManager
            // catches it to report a conflict.
            if (keyToInfos.Contains(key))
            {
                throw new ArgumentException(NonLocalizedResources.CodecAlreadyRegistered);
            }
            keyToInfos.Add(key, info);
        }

        /// <summary>Resolves the persistence info registered for the given type and format.</summary>
        /// <param name="objectType">The .Net type the info is registered with.</param>
        /// <param name="formatId">The format ID for which the info is being registered.</param>
        /// <returns>The registered <see cref="IPersistenceInfo"/> instance,
        /// <c>null</c> if none was found with the given parameters.</returns>
        public IPersistenceInfo GetDataDecoderInfo(Type objectType, DataFormatId formatId)
        {
            // The Hashtable indexer returns null for a missing key.
            return (IPersistenceInfo)keyToInfos[new InfoKey(objectType, formatId)];
        }

        /// <summary>Registers the persistence capacities of the given type.</summary>
        /// <param name="formatId">The format ID.</param>
        /// <param name="objectType">The object type.</param>
        /// <param name="reader">The reader.</param>
        /// <seealso cref="Add(DataFormatId,Type,IPersistenceInfo)"/>
        /// <exception cref="ArgumentNullException"><p><paramref name="objectType"/> is <c>null</c></p>-or-<p><paramref name="reader"/> is <c>null</c>.</p></exception>
        /// <exception cref="ArgumentException">The given type alreay supports the format.</exception>
        public void Add(DataFormatId formatId, Type objectType, IDataDecoder reader)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The decoder is wrapped in a PersistenceInfo that has no encoder.
            AddInfo(formatId, objectType, new PersistenceInfo(objectType, formatId, null, reader));
        }

        /// <summary>Registers the persistence capacities of the given type.</summary>
        /// <param name="formatId">The format ID.</param>
        /// <param name="objectType">The object type.</param>
        /// <param name="reader">The reader.</param>
        /// <seealso cref="Add(DataFormatId,Type,IDataDecoder)"/>
        /// <exception cref="ArgumentNullException"><p><paramref name="objectType"/> is <c>null</c></p>-or-<p><paramref name="reader"/> is <c>null</c>.</p></exception>
        /// <exception cref="ArgumentException">The object type already supports the format.</exception>
        public void Add(DataFormatId formatId, Type objectType, IPersistenceInfo reader)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // An info that does not declare it can decode this pair is rejected with
            // InconsistencyException before the duplicate check.
            if (!reader.CanDecode(formatId, objectType))
            {
                throw new InconsistencyException(string.Format(
                                                     System.Globalization.CultureInfo.CurrentUICulture,
                                                     NonLocalizedResources.DecoderCantDecode,
                                                     formatId.Name, formatId.Version));
            }
            AddInfo(formatId, objectType, reader);
        }

        /// <summary>Removes the format ID registered with the given type.</summary>
        /// <param name="formatId">The format ID where the info object was supplying for the given type to remove.</param>
        /// <param name="objectType">The .Net type where <paramref name="formatId"/> must be removed.</param>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="objectType"/> cannot be <c>null</c>.</exception>
        public void Remove(DataFormatId formatId, Type objectType)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            // Removing a pair that is not registered does nothing.
            keyToInfos.Remove(new InfoKey(objectType, formatId));
        }
    }
}
