using System;
using System.Collections;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Provides a registry for encoders/decoders and, once given a set of registries, the ability
    /// to produce persistence contexts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public class PersistenceManager : IDisposable
    {
        /// <summary>Provides information about conflicting entries in the format/type mapper.</summary>
        public event ConflictingEntryFoundEventHandler ConflictingEntryFound;

        /// <summary>Raises the conflicting entry in format/type mapper event.</summary>
        /// <param name="e">The <see cref="PersistenceManagerErrorEventArgs"/> instance containing the event data.</param>
        protected virtual void OnConflictingEntryFound(PersistenceManagerErrorEventArgs e)
        {
            // Callers read MustInvalidate after this returns, so a handler decides whether a
            // conflict makes the manager invalid. With no handler attached, the flag keeps the
            // value the event args were created with.
            if (ConflictingEntryFound != null)
            {
                ConflictingEntryFound(this, e);
            }
        }

#pragma warning disable 1591
        /// <summary>
        /// Obsolete as an error, so any code using this property fails to compile; the registry is
        /// reached through DataFormatRegistry.Instance.
        /// </summary>
        [Obsolete("Use the static property 'DataFormatRegistry.Instance' instead.", true)]
        public DataFormatRegistry Formats
        {
            get
            {
                return DataFormatRegistry.Instance;
            }
        }
#pragma warning restore

        private readonly DataDecoderRegistry decoders;
        private readonly ObjectEncoderRegistry encoders;
        private readonly TypeFormatMapping defaultMapping;
        private AssemblyScanner scanner;
        private bool isValid;
        private bool disposed;

        /// <summary>
        /// The registry for data decoders
        /// </summary>
        public DataDecoderRegistry Decoders
        {
            get
            {
                return decoders;
            }
        }

        /// <summary>
        /// Returns the registry for object encoders
        /// </summary>
        public ObjectEncoderRegistry Encoders
        {
            get
            {
                return encoders;
            }
        }

        /// <summary>Gets the default mapping.</summary>
        /// <value>The default mapping.</value>
        public TypeFormatMapping DefaultMapping
        {
            get
            {
                return defaultMapping;
            }
        }

        /// <summary>Gets a value indicating whether this instance's state is valid.</summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                return isValid;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceManager"/> class.
        /// </summary>
        public PersistenceManager()
        {
            encoders = new ObjectEncoderRegistry();
            decoders = new DataDecoderRegistry();
            defaultMapping = new TypeFormatMapping();
            // Starts valid. Only a conflict flagged MustInvalidate or an attribute error turns it
            // false, and nothing in this class sets it back to true.
            isValid = true;
            // These are assignments on the codec types, so every manager constructed overwrites
            // them and the codecs use the most recently constructed one.
            GenericCollectionCodec.Manager = this;
            GenericDictionaryCodec.Manager = this;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PersistenceManager"/> class.
        /// </summary>
        ~PersistenceManager()
        {
            // Runs only if Dispose was never called, because Dispose(true) suppresses
            // finalization.
            Dispose(false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceManager"/> class.
        /// </summary>
        /// <param name="scanner">The scanner to use to fill encoder/decoder registries.</param>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="scanner"/> cannot be <c>null</c>.</exception>
        public PersistenceManager(AssemblyScanner scanner)
            : this()
        {
            // The this() call has already run, so the registries and default mapping exist before
            // any scanner content is added.
            if (scanner == null)
            {
                throw new ArgumentNullException("scanner");
            }
            this.scanner = scanner;
            // Everything the scanner already found is registered before preferred formats are
            // mapped. A conflict on one key is reported and does not stop the loop.
            foreach (IPersistenceInfo info in this.scanner.PersistenceInfos)
            {
                Add(info);
            }
            foreach (Type type in this.scanner.PreferredFormats.Keys)
            {
                try
                {
                    // The third argument is null when the scanner recorded no formats for the
                    // type. Mapping a type twice throws ArgumentException, which is handled below
                    // without writing anything.
                    defaultMapping.Add(type,
                    (DataFormatId)this.scanner.PreferredFormats[type],
                    this.scanner.FormatByType.ContainsKey(type) ? this.scanner.FormatByType[type].ToArray() : null);
                }
                catch (ArgumentException)
                {
                    // conflicting entry found in the default mapping
                    // we don't write anything
                    // we raise the events and update the flags accordingly
                    PersistenceManagerErrorEventArgs ep = new PersistenceManagerErrorEventArgs(type,
                        (DataFormatId)this.scanner.PreferredFormats[type]);
                    OnConflictingEntryFound(ep);
                    if (ep.MustInvalidate)
                    {
                        isValid = false;
                    }
                }
            }
            // Handlers are attached only after the content above has been copied. Content found
            // before this point is read from the scanner's collections; later findings arrive
            // through these events.
            scanner.ContentChanged += scanner_ContentChanged;
            scanner.AttributeErrorOccurred += scanner_AttributeErrorOccurred;
            scanner.Disposed += scanner_Disposed;
            scanner.PersistenceInfoFound += scanner_PersistenceInfoFound;
            scanner.PreferredFormatFound += scanner_PreferredFormatFound;
        }

        /// <summary>Creates the default context.</summary>
        /// <returns>
        /// The default persistence context, using the default type-format mapping.
        /// </returns>
        /// <seealso cref="CreateContext(TypeFormatMapping)"/>
        public IPersistenceContext CreateDefaultContext()
        {
            // Once a conflict or attribute error has invalidated the manager, no context can be
            // created.
            if (!isValid)
            {
                throw new InvalidOperationException(NonLocalizedResources.InvalidManager);
            }
            return CreateContext(defaultMapping);
        }

        /// <summary>Creates a persistence context.</summary>
        /// <param name="mapping">The mapping to use from type to data format.</param>
        /// <returns>
        /// A persistence context where each object will be written following the default data format for its type.
        /// </returns>
        /// <seealso cref="PersistenceManager(AssemblyScanner)"/>
        /// <seealso cref="CreateDefaultContext"/>
        public IPersistenceContext CreateContext(TypeFormatMapping mapping)
        {
            if (mapping == null)
            {
                throw new ArgumentNullException("mapping");
            }
            if (!isValid)
            {
                throw new InvalidOperationException(NonLocalizedResources.InvalidManager);
            }
            // This changes the caller's mapping itself, not a copy. It adds the non-generic
            // collection and dictionary formats unless the mapping already has ICollection or
            // IDictionary.
            AddCollectionToMapping(mapping);
            AddDictionaryToMapping(mapping);
            return new Context(this, mapping);
        }

        /// <summary>
        /// Disposes this instance and releases its resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes this instance and releases its resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if the call comes from <see cref="IDisposable.Dispose"/>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && scanner != null)
                {
                    scanner.Dispose();
                }
                disposed = true;
                if (disposing)
                {
                    // Only an explicit Dispose suppresses finalization; when called from the
                    // finalizer, the object is already being collected.
                    GC.SuppressFinalize(this);
                }
            }
        }

        private static void AddCollectionToMapping(TypeFormatMapping mapping)
        {
            Type type = typeof(ICollection);

            // If the caller already mapped ICollection, that entry and its fallbacks are left as
            // they are.
            if (mapping.Contains(type))
            {
                return;
            }
            mapping.Add(type, GenericCollectionCodec.CollectionDataFormat.Id);
            // These fallbacks make arrays and these non-generic collections encode with the
            // ICollection format. GetTypeForEncoding reduces every array type to Array first, so
            // this one entry covers all arrays.
            mapping.AddFallback(typeof(Array), type);
            mapping.AddFallback(typeof(ArrayList), type);
            mapping.AddFallback(typeof(Queue), type);
            mapping.AddFallback(typeof(Stack), type);
        }

        private static void AddDictionaryToMapping(TypeFormatMapping mapping)
        {
            Type type = typeof(IDictionary);

            if (mapping.Contains(type))
            {
                return;
            }
            mapping.Add(type, GenericDictionaryCodec.DictionaryDataFormat.Id);
            // Same for the non-generic dictionaries, which are routed to the IDictionary format.
            mapping.AddFallback(typeof(Hashtable), type);
            mapping.AddFallback(typeof(System.Collections.Specialized.HybridDictionary), type);
            mapping.AddFallback(typeof(System.Collections.Specialized.ListDictionary), type);
            mapping.AddFallback(typeof(SortedList), type);
        }

        private void Add(IPersistenceInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Each key goes only into the registries the info can serve, so an info that only
            // decodes gets no encoder entry.
            foreach (InfoKey key in info.Keys)
            {
                try
                {
                    if (info.CanDecode(key.FormatId, key.Type))
                    {
                        // If the decoder registration conflicts, the exception leaves the try
                        // block, and the encoder for the same key is not registered.
                        decoders.Add(key.FormatId, key.Type, info);
                    }
                    if (info.CanEncode(key.Type, key.FormatId))
                    {
                        encoders.Add(key.Type, key.FormatId, info);
                    }
                }
                catch (ArgumentException)
                {
                    // conflicting entry found
                    PersistenceManagerErrorEventArgs ep = new PersistenceManagerErrorEventArgs(key.Type, info);
                    OnConflictingEntryFound(ep);
                    if (ep.MustInvalidate)
                    {
                        isValid = false;
                    }
                }
            }
        }

        private void scanner_PreferredFormatFound(object sender, PreferredFormatFoundEventArgs e)
        {
            try
            {
                // Called for formats the scanner finds after construction. Conflicts take the same
                // path as in the constructor.
                defaultMapping.Add(e.Type, e.FormatId);
            }
            catch (ArgumentException)
            {
                // conflicting entry found in the default mapping
                // we don't write anything
                // we raise the events and update the flags accordingly
                PersistenceManagerErrorEventArgs ep = new PersistenceManagerErrorEventArgs(e.Type, e.FormatId);
                OnConflictingEntryFound(ep);
                if (ep.MustInvalidate)
                {
                    isValid = false;
                }
            }
        }

        private void scanner_ContentChanged(object sender, EventArgs e)
        {
        }

        private void scanner_AttributeErrorOccurred(object sender, AttributeErrorEventArgs e)
        {
            // An attribute error invalidates the manager permanently and detaches the handlers
            // listed below. The message is written to the console.
            isValid = false;
            scanner.ContentChanged -= scanner_ContentChanged;
            scanner.AttributeErrorOccurred -= scanner_AttributeErrorOccurred;
            scanner.Disposed -= scanner_Disposed;
            scanner.PersistenceInfoFound -= scanner_PersistenceInfoFound;
            scanner.PreferredFormatFound -= scanner_PreferredFormatFound;
            Console.WriteLine(e.Error.Message);
        }

        private void scanner_Disposed(object sender, EventArgs e)
        {
            scanner.ContentChanged -= scanner_ContentChanged;
            scanner.AttributeErrorOccurred -= scanner_AttributeErrorOccurred;
            scanner.Disposed -= scanner_Disposed;
            scanner.PersistenceInfoFound -= scanner_PersistenceInfoFound;
            scanner.PreferredFormatFound -= scanner_PreferredFormatFound;
        }

        private void scanner_PersistenceInfoFound(object sender, PersistenceInfoEventArgs e)
        {
            if (e.Info == null)
            {
                return;
            }
            foreach (InfoKey key in e.Info.Keys)
            {
                try
                {
                    // Both directions are registered without asking CanDecode or CanEncode first;
                    // the registries' Add methods perform that check.
                    decoders.Add(key.FormatId, key.Type, e.Info);
                    encoders.Add(key.Type, key.FormatId, e.Info);
                }
                catch (ArgumentException)
                {
                    // Conflicting entry found
                    PersistenceManagerErrorEventArgs ep = new PersistenceManagerErrorEventArgs(key.Type, e.Info);
                    OnConflictingEntryFound(ep);
                    if (ep.MustInvalidate)
                    {
                        isValid = false;
                    }
                }
            }
        }

        #region Nested type: Context

        /// <summary>
        /// Provides a context to the encoder/decoder characters collections.
        /// </summary>
        private class Context : IPersistenceContext, IDataFormatProvider
        {
            private readonly PersistenceManager owner;
            private readonly TypeFormatMapping mapping;
            private readonly IDictionary keyToEncoder;
            private readonly IDictionary keyToDecoder;

            /// <summary>
            /// Initializes a new instance of the <see cref="Context"/> class that depends on the given root for any lookup.
            /// </summary>
            /// <param name="owner">The root where the lookup will be applied to.</param>
            /// <param name="mapping">The type/format mapping to use.</param>
            /// <remarks>The current <see cref="T:Context"/> will delegate encoders/decoders to its roots.</remarks>
            /// <exception cref="ArgumentNullException">The parameter <paramref name="owner"/> cannot be <c>null</c>.
            /// -or-
            /// <paramref name="mapping"/> cannot be <c>null</c>.</exception>
            public Context(PersistenceManager owner, TypeFormatMapping mapping)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException("owner");
                }
                if (mapping == null)
                {
                    throw new ArgumentNullException("mapping");
                }
                this.owner = owner;
                this.mapping = mapping;
                // These per-context caches are keyed like the registries, by InfoKey of type and
                // format.
                keyToEncoder = new Hashtable();
                keyToDecoder = new Hashtable();
            }

            /// <summary>Gets the type to use to encode an object.</summary>
            /// <param name="obj">The object to encode.</param>
            /// <returns>The type that have to be used to encode the object.</returns>
            /// <remarks>The implementation should choose the appropriate type so when encoded this object
            /// should be decoded to an equal object. For example, and object of type <see cref="T:ArrayList"/> can
            /// be encoded as an Array, and decoded as an ArrayList if it's in the mapping.</remarks>
            public Type GetTypeForEncoding(object obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }
                Type o = obj.GetType();
                // All array types become Array, and subclasses of ArrayList become ArrayList, so
                // they reach the fallbacks added in AddCollectionToMapping. Example: int[] becomes
                // Array, which falls back to ICollection.
                if (o.IsArray)
                {
                    o = typeof(Array);
                }
                else if (o.IsSubclassOf(typeof(ArrayList)))
                {
                    o = typeof(ArrayList);
                }
                // Without a fallback the reduced type itself is returned, so a subclass of
                // ArrayList still encodes as ArrayList.
                Type type = mapping.GetFallback(o);
                
                if (type != null)
                {
                    return type;
                }
                return o;
            }

            /// <summary>Returns the data format registered with the given format ID.</summary>
            /// <param name="formatId">The format ID from the persistent object.</param>
            /// <returns>The <see cref="DataFormat"/> registered with this format ID.</returns>
            public DataFormat GetFormat(DataFormatId formatId)
            {
                return DataFormatRegistry.Instance.GetFormat(formatId);
            }

            /// <summary>Gets the field list from the data format registry.</summary>
            /// <param name="formatId">The format ID from the persistent object.</param>
            /// <returns>list of <see cref="T:DataFormat.Fields" />.</returns>
            public DataFieldGroup GetFields(DataFormatId formatId)
            {
                return DataFormatRegistry.Instance.GetFields(formatId);
            }

            /// <summary>Returns the FormatId to which this type corresponds.</summary>
            /// <param name="type">The type to encode.</param>
            /// <returns>The <see cref="DataFormatId"/> to use when encoding.</returns>
            /// <remarks>This method must not return <c>null</c> for any type, it should rather throw an exception to
            /// be caught by the caller if the type doesn't exist.</remarks>
            public DataFormatId GetDataFormatId(Type type)
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }
                // An unmapped type throws MissingFormatException, so this method never returns for
                // a type without a format.
                if (!mapping.Contains(type))
                {
                    throw new MissingFormatException(string.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.NoFormatFound, type));
                }
                return mapping.GetDataFormatId(type);
            }

            /// <summary>Returns the type corresponding to a format.</summary>
            /// <param name="item">The persistent object.</param>
            /// <returns>The <see cref="Type"/> to use when decoding this persistent item.</returns>
            /// <remarks>This method shall not take into account the given type hint.</remarks>
            public Type GetObjectType(IPersistentItem item)
            {
                Type type;
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }
                // The mapping takes priority. The type hint is used only for formats the mapping
                // does not know, and the result may be null.
                if (mapping.Contains(item.FormatId))
                {
                    type = mapping.GetObjectType(item.FormatId);
                }
                else
                {
                    type = GetTypeFromHint(item.TypeHint);
                    return type;
                }
                return type;
            }

            /// <summary>Gets the type corersponding to the given hint.</summary>
            /// <param name="typeHint">The type hint.</param>
            /// <returns>The type found corresponding to the given type hint.</returns>
            private static Type GetTypeFromHint(string typeHint)
            {
                if (typeHint == null)
                {
                    return null;
                }
                // Only hints with the "dotnet:" prefix are used. The 7 characters of the prefix
                // are removed and the rest goes to Type.GetType, which returns null for an unknown
                // name. Example: "dotnet:System.String" gives typeof(string). Any other hint gives
                // null.
                string value = typeHint.StartsWith("dotnet:", StringComparison.Ordinal) ? typeHint.Substring(7) : null;
                return value != null ? Type.GetType(value) : null;
            }

            /// <summary>
            /// Retrieves an <see cref="IObjectEncoder"/> instance.
            /// </summary>
            /// <param name="type">The .Net type for which an instance is required.</param>
            /// <param name="formatId">The format Id the encoder will produce.</param>
            /// <returns>The <see cref="IObjectEncoder"/> to apply to use the parameter <paramref name="type"/>
            /// can be resolved into a <see cref="DataFormat"/> with the <paramref name="formatId"/>;
            /// <c>null</c> otherwise.</returns>
            /// <exception cref="ArgumentNullException">The parameter <paramref name="type"/> cannot be <c>null</c>.</exception>
            public IObjectEncoder GetObjectEncoder(Type type, DataFormatId formatId)
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }
                IObjectEncoder encoder;
                InfoKey key = new InfoKey(type, formatId);
                if (keyToEncoder.Contains(key))
                {
                    encoder = (IObjectEncoder)keyToEncoder[key];
                }
                else
                {
                    IPersistenceInfo info = owner.Encoders.GetObjectEncoderInfo(type, formatId);
                    encoder = (info != null) ? info.GetObjectEncoder(this) : null;
                    // A null result is cached too, so a key with no encoder is looked up only
                    // once. An encoder registered later is not seen by this context.
                    keyToEncoder.Add(key, encoder);
                }
                return encoder;
            }

            /// <summary>
            /// Retrieves a <see cref="IDataDecoder"/> instance.
            /// </summary>
            /// <param name="formatId">The format the reader must work with.</param>
            /// <param name="type">The .Net type to produce.</param>
            /// <returns>The <see cref="IDataDecoder"/> to apply to produce an instance of the
            /// object with the given type and format; <c>null</c> otherwise.</returns>
            /// <exception cref="ArgumentNullException">The parameter <paramref name="type"/> cannot be <c>null</c>.</exception>
            public IDataDecoder GetDataDecoder(DataFormatId formatId, Type type)
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }
                IDataDecoder decoder;
                InfoKey key = new InfoKey(type, formatId);
                if (keyToDecoder.Contains(key))
                {
                    decoder = (IDataDecoder)keyToDecoder[key];
                }
                else
                {
                    IPersistenceInfo info = owner.Decoders.GetDataDecoderInfo(type, formatId);
                    decoder = (info != null) ? info.GetDataDecoder(this) : null;
                    // Same caching as GetObjectEncoder, including cached nulls.
                    keyToDecoder.Add(key, decoder);
                }
                return decoder;
            }
        }

        #endregion // Nested type: Context
    }
}
