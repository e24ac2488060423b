using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Represents a data format supported by a <see cref="PersistenceManager"/>.
    /// </summary>
    /// <remarks>A data format defines the fields that can be decoded
    /// in a serialized data; this format is used to identify any
    /// serialized data compatible with a version of this data format.</remarks>
    public sealed class DataFormat
    {
        private readonly DataFormatId id;
        private readonly DataFieldGroup fields;
        /// <summary>
        /// A read-only list of included IDs with no duplicates, kept in the order they were first
        /// seen.
        /// </summary>
        private readonly IList includedFormatIds;

        /// <summary>
        /// Gets the identifier of the format.
        /// </summary>
        /// <value>The identifier, that cannot be changed later.</value>
        public DataFormatId Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Gets the <see cref="DataFieldGroup"/>.
        /// </summary>
        /// <value>
        /// The data field list that define the persistable item this
        /// data format supports.
        /// </value>
        /// <remarks>You must give at least one field otherwise an <see cref="ArgumentException"/>
        /// will occure while trying to register this instance with a <see cref="DataFormatRegistry"/>.</remarks>
        public DataFieldGroup Fields
        {
            get
            {
                return fields;
            }
        }

        /// <summary>Gets the field for the given name.</summary>
        /// <param name="name">The name that identifies the field to look for.</param>
        /// <returns>
        /// The <see cref="DataField"/> that has the given <paramref name="name"/> if it is in the <see cref="Fields "/>;
        /// <c>null</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="name"/> cannot be <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The given name doesn't exist or is not supported by this data format.</exception>
        [Obsolete("Use the property Fields and an indexer on it")]
        public DataField this[string name]
        {
            get
            {
                if (name == null)
                {
                    throw new ArgumentNullException("name");
                }
                // Unlike Fields[name], a missing name throws here instead of returning null.
                if (!fields.Contains(name))
                {
                    throw new ArgumentOutOfRangeException("name");
                }
                return fields[name];
            }
        }

        /// <summary>
        /// Gets a list of <see cref="DataFormatId"/> included in the definition of this data format.
        /// </summary>
        /// <value>The included formats IDs.</value>
        public IList IncludedFormatIds
        {
            get
            {
                return includedFormatIds;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The format's identifier.</param>
        public DataFormat(DataFormatId id)
        {
            this.id = id;
            fields = new DataFieldGroup();
            // Passing null gives an empty read-only list.
            includedFormatIds = CheckIncludedFormatIds(id, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The format ID of this instance.</param>
        /// <param name="includedFormatIds">The IDs to include as fields definition.</param>
        [Obsolete("Use the (DataFormatId,IEnumerable<DataFormatId>) constructor instead", false)]
        public DataFormat(DataFormatId id, DataFormatId[] includedFormatIds)
            : this(id, (IEnumerable<DataFormatId>)includedFormatIds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The format ID of this instance.</param>
        /// <param name="includedFormatIds">The IDs to include as fields definition.</param>
        public DataFormat(DataFormatId id, IEnumerable<DataFormatId> includedFormatIds)
        {
            if (includedFormatIds == null)
            {
                throw new ArgumentNullException("includedFormatIds");
            }
            this.id = id;
            fields = new DataFieldGroup();
            this.includedFormatIds = CheckIncludedFormatIds(id, includedFormatIds);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The format's identifier.</param>
        /// <param name="fields">The list of fields supported.</param>
        public DataFormat(DataFormatId id, IEnumerable<DataField> fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            this.id = id;
            // Two fields whose names differ only in case throw ArgumentException from
            // DataFieldGroup.
            this.fields = new DataFieldGroup(fields);
            includedFormatIds = CheckIncludedFormatIds(id, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The format's identifier.</param>
        /// <param name="fields">The list of fields supported.</param>
        [Obsolete("Use the (DataFormatId,IEnumerable<DataField>) constructor instead", false)]
        public DataFormat(DataFormatId id, IEnumerable fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            this.id = id;
            this.fields = new DataFieldGroup(fields);
            includedFormatIds = CheckIncludedFormatIds(id, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormat"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="includedFormatIds">The included data format Ids.</param>
        public DataFormat(DataFormatId id, IEnumerable fields, IEnumerable includedFormatIds)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            if (includedFormatIds == null)
            {
                throw new ArgumentNullException("includedFormatIds");
            }
            this.id = id;
            this.fields = new DataFieldGroup(fields);
            this.includedFormatIds = CheckIncludedFormatIds(id, includedFormatIds);
        }

        private static IList CheckIncludedFormatIds(DataFormatId formatId, IEnumerable includedIds)
        {
            ArrayList all = new ArrayList();

            if (includedIds != null)
            {
                // Each element is cast to DataFormatId, so a null element or an element of another
                // type throws during the cast.
                foreach (DataFormatId id in includedIds)
                {
                    // This uses DataFormatId equality, so including the format's own ID in any
                    // letter case throws ArgumentException.
                    if (Equals(formatId, id))
                    {
                        throw new ArgumentException(
                            String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                            NonLocalizedResources.CannotIncludeSelf, formatId));
                    }
                    // Repeated IDs are dropped, compared with the same equality.
                    if (!all.Contains(id))
                    {
                        all.Add(id);
                    }
                }
            }
            // The read-only wrapper keeps IncludedFormatIds from being changed after construction.
            return ArrayList.ReadOnly(all);
        }

        /// <summary>
        /// Checks whether the given field name is supported by this format.
        /// </summary>
        /// <param name="name">The name of the field to look for.</param>
        /// <returns>
        /// 	<c>true</c> if this instance contains the given field; otherwise, <c>false</c>.
        /// </returns>
        [Obsolete("Use the property Fields and Contains method")]
        public bool Contains(string name)
        {
            return fields.Contains(name);
        }

        /// <summary>
        /// Retrieves a field using its name.
        /// </summary>
        /// <param name="name">The name of the field to look for.</param>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="name"/> cannot be <c>null</c>.</exception>
        [Obsolete("Use the property Fields and indexer")]
        public DataField GetField(string name)
        {
            // Returns null for a missing name, unlike the obsolete indexer above.
            return fields[name];
        }

        /// <summary>
        /// Determines whether the specified name is valid.
        /// </summary>
        /// <param name="name">The name to check.</param>
        /// <returns>Returns <c>true</c> if the specified name is valid; otherwise, <c>false</c>.</returns>
        public static bool IsValidName(string name)
        {
            // A name starts with a letter, then letters, digits and dots, and does not end with a
            // dot; case is ignored. Example: "a.b2" is valid; "2a", "a." and "a-b" are not.
            return name != null && name.Length > 0 && nameValidator.IsMatch(name);
        }

        private static Regex nameValidator = new Regex(@"^[a-z]([a-z0-9\.]*[a-z0-9])?$",
                                                       RegexOptions.Compiled | RegexOptions.Singleline |
                                                       RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
    }
}
