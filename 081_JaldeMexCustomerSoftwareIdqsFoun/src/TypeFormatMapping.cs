namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

    /// <summary>
    /// Represents a collection of <see cref="Type"/> to <see cref="DataFormatId"/> mappings managed by the persistence mechanism.
    /// </summary>
    public sealed class TypeFormatMapping
    {
        /// <summary>
        /// Maps each format id, default or secondary, to its type; several ids may point at one
        /// type, and each id belongs to at most one type.
        /// </summary>
        private readonly IDictionary formatIdToType;
        /// <summary>
        /// Holds only the default format id of each type, so a type has exactly one entry here even
        /// when several ids read back to it.
        /// </summary>
        private readonly IDictionary typeToFormatId;

        /// <summary>
        /// Relates an actual type to the type used in its place; kept apart from the format maps
        /// and not checked against them.
        /// </summary>
        private readonly IDictionary<Type, Type> typeToFallback;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeFormatMapping"/> class.
        /// </summary>
        public TypeFormatMapping()
        {
            this.formatIdToType = new Hashtable();
            this.typeToFormatId = new Hashtable();
            this.typeToFallback = new Dictionary<Type,Type>();
        }

        /// <summary>
        /// Determines whether this collection contains a mapping for the specified type.
        /// </summary>
        /// <param name="type">The type to search for.</param>
        /// <returns>
        ///     <b>true</b> if a mapping for the specified type is found; <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///		<paramref name="type"/> is <b>null</b>.
        /// </exception>
        public bool Contains(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            return this.typeToFormatId.Contains(type);
        }

        /// <summary>
        /// Determines whether this collection contains a mapping for the specified data format id.
        /// </summary>
        /// <param name="formatId">The data format id to look for.</param>
        /// <returns>
        /// <b>true</b> if a mapping for the specified data format is found; <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="formatId"/> is <b>null</b>.
        /// </exception>
        public bool Contains(DataFormatId formatId)
        {
            // Unlike the Type overload there is no null check here; a null id reaches the
            // Hashtable, which throws its own ArgumentNullException.
            return this.formatIdToType.Contains(formatId);
        }

        /// <summary>
        /// Gets the data format id of the specified type.
        /// </summary>
        /// <param name="type">The type to unequivocally map to a data format.</param>
        /// <returns>
        /// The <see cref="DataFormatId"/> of the specified type.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="type"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="MissingFormatException">
        ///     When a mapping for <paramref name="type"/> does not exist.
        /// </exception>
        public DataFormatId GetDataFormatId(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (!this.typeToFormatId.Contains(type))
            {
                throw new MissingFormatException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.NoFormatFound,
                        type));
            }
            return (DataFormatId)this.typeToFormatId[type];
        }

        /// <summary>
        /// Gets the type of the specified data format id.
        /// </summary>
        /// <param name="formatId">
        /// A <see cref="DataFormatId"/> instance that represents a data format.
        /// </param>
        /// <returns>
        /// The <see cref="Type"/> that corresponds to <paramref name="formatId"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="formatId"/> is <b>null</b>.
        /// </exception>
        public Type GetObjectType(DataFormatId formatId)
        {
            // A missing format yields null rather than the MissingFormatException thrown by
            // GetDataFormatId, so callers must test the result.
            if (!this.formatIdToType.Contains(formatId))
            {
                return null;
            }
            return (Type)this.formatIdToType[formatId];
        }

        /// <summary>
        /// Associates <see cref="Type"/> with <see cref="DataFormatId"/>, applying an optional protection rule.
        /// </summary>
        /// <param name="type">The type to be mapped.</param>
        /// <param name="defaultFormatId">
        /// A <see cref="DataFormatId"/> instance that describes the data format used to unequivocally represent objects of
        /// type <paramref name="type"/>.
        /// </param>
        /// <param name="secondaryFormatIds">
        /// A collection that represents a set of data formats given as valid alternatives for processing objects of 
        /// type <paramref name="type"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="type"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 	When attempting to map <paramref name="type"/> when it has already been mapped.
        /// </exception>
        public void Add(Type type, DataFormatId defaultFormatId, DataFormatId[] secondaryFormatIds)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (this.typeToFormatId.Contains(type))
            {
                throw new ArgumentException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.TypeAlreadyMapped,
                        type));
            }
            // Every id is checked before any entry is added, so a rejected call leaves both maps
            // unchanged rather than half filled.
            if (this.formatIdToType.Contains(defaultFormatId))
            {
                throw new ArgumentException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.DataFormatAlreadyMapped,
                        defaultFormatId.Name,
                        defaultFormatId.Version));
            }
			
            // A null array means no secondary ids; an empty array is also accepted and adds
            // nothing.
            if (secondaryFormatIds != null)
            {
                foreach (DataFormatId id in secondaryFormatIds)
                {
                    if (this.formatIdToType.Contains(id))
                    {
                        throw new ArgumentException(
                            String.Format(
                                System.Globalization.CultureInfo.CurrentUICulture,
                                NonLocalizedResources.DataFormatAlreadyMapped,
                                id.Name,
                                id.Version));
                    }
                }
            }
            this.typeToFormatId.Add(type, defaultFormatId);
            this.formatIdToType.Add(defaultFormatId, type);
            if (secondaryFormatIds != null)
            {
                foreach (DataFormatId id in secondaryFormatIds)
                {
                    // The default id is already in formatIdToType from the line above, so it is
                    // skipped here to avoid a duplicate key error. A secondary id repeated within
                    // the array is not skipped and makes Hashtable.Add throw after the default has
                    // been stored.
                    if (!id.Equals(defaultFormatId))
                    {
                        this.formatIdToType.Add(id, type);
                    }
                }
            }
        }

        /// <summary>
        /// Associates <see cref="Type"/> with <see cref="DataFormatId"/>.
        /// </summary>
        /// <param name="type">The type to be mapped.</param>
        /// <param name="defaultFormatId">
        /// A <see cref="DataFormatId"/> instance that describes the data format used to unequivocally represent objects of
        /// type <paramref name="type"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="type"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 	When attempting to map <paramref name="type"/> when it has already been mapped.
        /// </exception>
        public void Add(Type type, DataFormatId defaultFormatId)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (this.typeToFormatId.Contains(type))
            {
                throw new ArgumentException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.TypeAlreadyMapped,
                        type.Name));
            }
            if (this.formatIdToType.Contains(defaultFormatId))
            {
                throw new ArgumentException(
                    String.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.DataFormatAlreadyMapped,
                        defaultFormatId.Name,
                        defaultFormatId.Version));
            }
            this.typeToFormatId.Add(type, defaultFormatId);
            this.formatIdToType.Add(defaultFormatId, type);
        }

        /// <summary>
        /// Associates <see cref="Type"/> to a secondary collection of <see cref="DataFormatId"/>.
        /// </summary>
        /// <param name="type">The type to be mapped.</param>
        /// <param name="secondaryFormatIds">
        /// A collection that represents a set of data formats given as valid alternatives for processing objects of 
        /// type <paramref name="type"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="type"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// 	<paramref name="secondaryFormatIds"/> is <b>null</b>.
        /// </exception>
        public void Add(Type type, DataFormatId[] secondaryFormatIds)
        {
            // This overload adds reverse entries only; typeToFormatId is untouched, so
            // Contains(Type) and GetDataFormatId still fail for a type mapped this way alone.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (secondaryFormatIds == null)
            {
                throw new ArgumentNullException("secondaryFormatIds");
            }
            // All ids are validated before the first insert, so a clash leaves the map unchanged.
            // Duplicates inside the array itself pass this check and fail at Add midway through.
            foreach (DataFormatId id in secondaryFormatIds)
            {
                if (this.formatIdToType.Contains(id))
                {
                    throw new ArgumentException(
                        String.Format(
                            System.Globalization.CultureInfo.CurrentUICulture,
                            NonLocalizedResources.DataFormatAlreadyMapped,
                            id.Name,
                            id.Version));
                }
            }
            foreach(DataFormatId id in secondaryFormatIds)
            {
                this.formatIdToType.Add(id, type);
            }
        }

        /// <summary>
        /// Relates an actual type and a fallback type.
        /// </summary>
        /// <param name="actualType">the actual type</param>
        /// <param name="fallbackType">the fallback type</param>
        /// <exception cref="ArgumentNullException">if <paramref name="actualType"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">if <paramref name="fallbackType"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentException"><paramref name="actualType"/> already exists in <see cref="TypeFormatMapping"/></exception>
        internal void AddFallback(Type actualType, Type fallbackType)
        {
            if (actualType == null)
            {
                throw new ArgumentNullException("actualType");
            }
            if (fallbackType == null)
            {
                throw new ArgumentNullException("fallbackType");
            }
            // A type can have only one fallback; a second registration throws instead of replacing
            // the first.
            if (typeToFallback.ContainsKey(actualType))
            {
                throw new ArgumentException();
            }

            typeToFallback.Add(actualType, fallbackType);
        }

        /// <summary>
        /// Gets the fallback type for an actual one (if any)
        /// </summary>
        /// <param name="actualType">the actual type</param>
        /// <returns>the fallback type or <b>null</b> if there's no match</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="actualType"/> is <b>null</b>.</exception>
        internal Type GetFallback(Type actualType)
        {
            if (actualType == null)
            {
                throw new ArgumentNullException("actualType");
            }

            if (!typeToFallback.ContainsKey(actualType))
            {
                return null;
            }
            
            return typeToFallback[actualType];
        }

        /// <summary>
        /// Relates an actual type and a mapped type.
        /// </summary>
        /// <param name="originalType">the actual type</param>
        /// <param name="mappedType">the mapped type</param>
        [Obsolete("This mechanism needs to be revised. A replacement is not available yet.", true)]
        public void AddSpecialType(Type originalType, Type mappedType)
        {
            // Unlike AddFallback, bad or duplicate input is ignored silently, and a null
            // mappedType is stored as is.
            if (originalType == null)
            {
                return;
            }

            if (typeToFallback.ContainsKey(originalType))
            {
                return;
            }

            typeToFallback.Add(originalType, mappedType); 
        }
    }
}
