namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using System.Runtime.Serialization;
    using System.Reflection;
    using System.IO;
    using System.Globalization;

    /// <summary>
    /// Exposes individual entries of a ResourceManager as IGlobalObject&lt;string&gt; values.
    /// </summary>
    public class ResourceBasedStrings
    {
        private readonly ResourceManager resourceManager;
        public ResourceBasedStrings(ResourceManager resources)
        {
            if (resources == null)
                throw new ArgumentNullException("resources");

            resourceManager = resources;
        }

        public ResourceBasedStrings(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            resourceManager = new ResourceManager(type);
        }

        public IGlobalObject<string> this[string id]
        {
            get
            {
                if (id == null)
                    throw new ArgumentNullException("id");

                // An id missing from the current UI culture and from its fallbacks yields null
                // rather than an entry.
                if (resourceManager.GetString(id) == null)
                    return null;
                else
                    return new Entry(this, id);
            }
        }

        /// <summary>
        /// Holds only the owner and the id; each read queries the ResourceManager again.
        /// </summary>
        [Serializable]
        class Entry : IGlobalObject<string>, ISerializable, IComparable
        {
            private readonly ResourceBasedStrings owner;
            private readonly string id;
            private List<CultureInfo> cultures;

            public Entry(ResourceBasedStrings owner, string id)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");

                this.owner = owner;

                if (id == null)
                    throw new ArgumentNullException("id");

                this.id = id;
            }

            /// <summary>
            /// Sets nothing and writes nothing, so a deserialized entry has a null owner and id,
            /// and its indexer throws.
            /// </summary>
            protected Entry(SerializationInfo info, StreamingContext context)
            {

            }

            public string this[CultureInfo culture]
            {
                get
                {
                    return owner.resourceManager.GetString(this.id, culture);
                }
            }

            public IEnumerable<CultureInfo> AvailableCultures
            {
                get
                {
                    if (cultures == null)
                    {
                        cultures = new List<CultureInfo>();

                        // Reads a non-public ResourceManager field through reflection, because the
                        // assembly that owns the resources is not exposed publicly.
                        var mainAssemblyFieldInfo = typeof(ResourceManager).GetField("MainAssembly", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);

                        var assembly = mainAssemblyFieldInfo.GetValue(owner.resourceManager) as Assembly;

                        var attributes = assembly.GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            // The assembly's neutral resources language is listed first, before
                            // any satellite cultures.
                            cultures.Add(new CultureInfo((attributes[0] as NeutralResourcesLanguageAttribute).CultureName));
                        }

                        var assemblyFileInfo = new FileInfo(assembly.Location);
                        // The list is built on first use and then cached. Satellite folders added
                        // later are not seen.
                        foreach (var locationSubFolder in assemblyFileInfo.Directory.GetDirectories())
                        {
                            try
                            {
                                var culture = new CultureInfo(locationSubFolder.Name);
                                Type.GetType(owner.resourceManager.BaseName);
                                // A culture counts only if its folder holds exactly one satellite
                                // file named after the main assembly.
                                var satelliteAssemblies = locationSubFolder.GetFiles(assemblyFileInfo.Name.Replace(".dll", ".resources.dll"));

                                if (satelliteAssemblies.Length == 1 && !cultures.Contains(culture))
                                    cultures.Add(culture);
                            }
                            catch (ArgumentException)
                            { }
                        }
                    }

                    return cultures.AsReadOnly();
                }
            }

            public string Default
            {
                get
                {
                    // The invariant culture resolves to the neutral resources embedded in the main
                    // assembly.
                    return this[CultureInfo.InvariantCulture];
                }
            }

            IEnumerable IGlobalObject.AvailableCultures
            {
                get
                {
                    return AvailableCultures;
                }
            }

            object IGlobalObject.this[CultureInfo culture]
            {
                get
                {
                    return this[culture];
                }
            }

            object IGlobalObject.Default
            {
                get
                {
                    return Default;
                }
            }

            #region ISerializable Members

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {

            }
            #endregion

            #region IComparable Members

            public int CompareTo(object obj)
            {
                var otherEntry = obj as Entry;
                if (otherEntry == null)
                    return 1;

                if (String.IsNullOrEmpty(this.id))
                {
                    if (String.IsNullOrEmpty(otherEntry.id))
                        return 0;
                    else
                        return -1;
                }
                else
                {
                    // Entries are ordered by id, not by text.
                    return this.id.CompareTo(otherEntry.id);
                }
            }
            #endregion
        }
    }
}
