using System;
using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Represents the registry of object encoders. Up to one encoder can be associated to each type and format.
    /// </summary>
    /// <remarks>All methods in this class are not thread safe.</remarks>
    public class ObjectEncoderRegistry
    {
        /// <summary>
        /// Keyed by InfoKey of type and format, with at most one info per key.
        /// </summary>
        private readonly IDictionary keyToInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectEncoderRegistry"/> class.
        /// </summary>
        public ObjectEncoderRegistry()
        {
            keyToInfos = new Hashtable();
        }

        private void AddInfo(Type objectType, DataFormatId formatId, IPersistenceInfo info)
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

        /// <summary>Resolves an <see cref="IPersistenceInfo"/> instance.</summary>
        /// <param name="objectType">The .Net that must be in the info's supported types.</param>
        /// <param name="formatId">The format ID that must be in the info's provided formats.</param>
        /// <returns>
        /// The <see cref="IPersistenceInfo"/> instance if the parameters <paramref name="objectType"/> and
        /// <paramref name="formatId"/> can be resolved; <c>null</c> otherwise.
        /// </returns>
        public IPersistenceInfo GetObjectEncoderInfo(Type objectType, DataFormatId formatId)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            // The Hashtable indexer returns null for a missing key, so an unknown pair gives null
            // rather than throwing.
            return (IPersistenceInfo)keyToInfos[new InfoKey(objectType, formatId)];
        }

        /// <summary>Associates the given format ID to the given type.</summary>
        /// <param name="objectType">The .Net type to associate the object reader to.</param>
        /// <param name="formatId">The format ID the encoder is produced for.</param>
        /// <param name="writer">The object encoder to associate to the type and format.</param>
        /// <seealso cref="Add(Type,DataFormatId,IPersistenceInfo)"/>
        /// <exception cref="System.ArgumentNullException"><p><paramref name="objectType"/> is <c>null</c></p>-or-<p><paramref name="writer"/> is <c>null</c>.</p></exception>
        /// <exception cref="ArgumentException">The given type already supports the format.</exception>
        public void Add(Type objectType, DataFormatId formatId, IObjectEncoder writer)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // The encoder is wrapped in a PersistenceInfo that has no decoder.
            AddInfo(objectType, formatId, new PersistenceInfo(objectType, formatId, writer, null));
        }

        /// <summary>Associates the given format ID to the given type.</summary>
        /// <param name="objectType">The .Net type the object encoder is produced for.</param>
        /// <param name="formatId">The format ID to associate to the type.</param>
        /// <param name="writer">The object encoder registry to associate to the type and format.</param>
        /// <seealso cref="Add(Type,DataFormatId,IObjectEncoder)"/>
        /// <exception cref="ArgumentNullException"><p><paramref name="objectType"/> is <c>null</c></p>-or-<p><paramref name="writer"/> is <c>null</c>.</p></exception>
        /// <exception cref="ArgumentException">The given type already supports the format.</exception>
        public void Add(Type objectType, DataFormatId formatId, IPersistenceInfo writer)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // An info that does not declare this type and format is rejected before the duplicate
            // check.
            if (!writer.CanEncode(objectType, formatId))
            {
                throw new InconsistencyException(string.Format(
                                                     System.Globalization.CultureInfo.CurrentUICulture,
                                                     NonLocalizedResources.EncoderCantEncode,
                                                     formatId.Name, formatId.Version));
            }
            AddInfo(objectType, formatId, writer);
        }

        /// <summary>Removes the format ID registered with the given type.</summary>
        /// <param name="objectType">The .Net type where a format must be removed from.</param>
        /// <param name="formatId">The .Net type where reader was supplying for the given format to remove.</param>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="objectType"/> cannot be <c>null</c>.</exception>
        public void Remove(Type objectType, DataFormatId formatId)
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
