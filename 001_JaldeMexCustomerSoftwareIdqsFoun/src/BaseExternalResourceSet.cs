namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

    /// <summary>
    /// A base implementation of IExternalResourceSet.
    /// </summary>
    public abstract class BaseExternalResourceSet : IExternalResourceSet {
        private readonly string id;
        private readonly CultureInfo culture;
        /// <summary>
        /// Holds one resource per type. The type string is the key, so a set cannot hold two
        /// resources of the same type.
        /// </summary>
        private readonly IDictionary<string, IExternalResource> typeToResource;
        private IGlobalObject<string> name;
        private IGlobalObject<string> comment;
        
        /// <summary>
        /// Initializes a new instance of the BaseExternalResourceSet class.
        /// </summary>
        /// <param name="id">The ID of the set.</param>
        /// <param name="culture">The culture of the set.</param>
        protected BaseExternalResourceSet(string id, CultureInfo culture) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }
            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            this.id = id;
            this.culture = culture;
            this.typeToResource = new Dictionary<string, IExternalResource>();
        }

        /// <summary>
        /// Gets the ID of the resource set.
        /// </summary>
        public string Id {
            get {
                return id;
            }
        }
        
        /// <summary>
        /// Gets the number of resources in the resource set.
        /// </summary>
        public int Count {
            get {
                return this.typeToResource.Count;
            }
        }
        
        /// <summary>
        /// Gets the distinct resource types present in the resource set.
        /// </summary>
        public ICollection<string> ResourceTypes {
            get {
                // Live key collection, so later additions and removals show up in it.
                return this.typeToResource.Keys;
            }
        }
        
        /// <summary>
        /// Retrieves a resource by type.
        /// </summary>
        /// <param name="resourceType">The resource type to retrieve.</param>
        /// <returns>The requested resource, or null if not found.</returns>
        public IExternalResource this[string resourceType] {
            get {
                if (resourceType == null) {
                    throw new ArgumentNullException("resourceType");
                }

                IExternalResource result;
                // TryGetValue leaves the result null for a missing type, so a miss returns null
                // rather than throwing.
                this.typeToResource.TryGetValue(resourceType, out result);
                return result;
            }
        }

        /// <summary>
        /// Gets the culture of the resource set.
        /// </summary>
        public CultureInfo Culture {
            get { 
                return this.culture; 
            }
        }
    
        /// <summary>
        /// Gets the name of the resource set.
        /// </summary>
        public IGlobalObject<string> Name {
            get {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the comment of the resource set.
        /// </summary>
        public IGlobalObject<string> Comment {
            get {
                return this.comment;
            }
        }

        /// <summary>
        /// Checks if a resource type is present in the set.
        /// </summary>
        /// <param name="type">The type to check.</param>
        /// <returns>True if the type is present, false otherwise.</returns>
        public bool ContainsResourceType(string type) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }

            return this.typeToResource.ContainsKey(type);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<IExternalResource> GetEnumerator() {
            return this.typeToResource.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The name to set.</param>
        protected void SetName(IGlobalObject<string> name) {
            // Stored as given, including null. There is no lock check at this level.
            this.name = name;
        }

        /// <summary>
        /// Sets the comment.
        /// </summary>
        /// <param name="comment">The comment to set.</param>
        protected void SetComment(IGlobalObject<string> comment) {
            this.comment = comment;
        }

        /// <summary>
        /// Adds a resource.
        /// </summary>
        /// <param name="resource">The resource to add.</param>
        /// <exception cref="ArgumentException">If the type of the resource is already present.</exception>
        protected void AddResource(IExternalResource resource) {
            if (resource == null) {
                throw new ArgumentNullException("resource");
            }

            // Reads Type only once, because the property is virtual and an override could return
            // different values.
            string type = resource.Type;

            if (type == null) {
                throw new ArgumentException();
            }

            // A second resource of the same type is rejected. Callers that merge sets check
            // ContainsResourceType first.
            if (this.typeToResource.ContainsKey(type)) {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, NonLocalizedResources.DuplicateResourceType, type));
            }

            this.typeToResource.Add(type, resource);
        }

        /// <summary>
        /// Removes the resource for the given type.
        /// </summary>
        /// <param name="resourceType">The type of the resource to remove.</param>
        /// <returns>True if the resource was removed, false if none present.</returns>
        protected bool RemoveResource(string resourceType) {
            if (resourceType == null) {
                throw new ArgumentNullException("resourceType");
            }

            // Returns false when the type is absent; it does not throw.
            return this.typeToResource.Remove(resourceType);
        }

        /// <summary>
        /// Removes all resources.
        /// </summary>
        protected void RemoveAllResources() {
            this.typeToResource.Clear();
        }
    }
}
