namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System;
    using System.Collections;

    /// <summary>
    /// An ExternalResourceSet is a collection of external resources, it holds
    /// resources with different IDs and types for a particular code.
    /// <para>
    /// This collection can hold resources of different IDs and different types.
    /// <example>
    /// Holding icon files of size 16*16, 32*32 and 128*128.
    /// </example>
    /// </para>
    /// </summary>
    [Obsolete("The class ExternalResourceSet has been replaced by the interfaces IExternalResourceManager, IExternalResourceSet and the class ExternalResourceManager", true)]
    public class ExternalResourceSet : ICollection, IEnumerable {
        /// <summary>
        /// Shared empty result returned for unknown types, so those lookups allocate nothing.
        /// </summary>
        private static Array emptyArray = Array.CreateInstance(typeof(object), 0);
        private bool                isReadOnly;
        /// <summary>
        /// Maps each type to an inner Hashtable of ID to resource. Resources are unique per type
        /// and ID pair, not per type.
        /// </summary>
        private readonly IDictionary            resources;
        private readonly string     code;

        /// <summary>
        /// Gets a value indicating whether the external resource is read-only.
        /// </summary>
        public bool IsReadOnly {
            get {
                return this.isReadOnly;
            }
        }

        /// <summary>
        /// Gets the code of the external resource set.
        /// </summary>
        public string Code {
            get {
                return this.code;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ExternalResourceSet class.
        /// </summary>
        /// <param name="isReadOnly">Indicates if sets of sets should be read-only.</param>
        /// <param name="code">The code of the set. Sets of sets with the same code should be equivalent. This information might or not be used by the container.</param>
        public ExternalResourceSet(bool isReadOnly, string code) {
            // When true at construction, every mutator throws from the start.
            this.isReadOnly = isReadOnly;
            this.resources = new Hashtable();
            this.code = code;
        }

        /// <summary>
        /// Returns a collection of all the type held in the manifest collection.
        /// </summary>
        /// <returns>The resources types.</returns>
        public ICollection GetResourceTypes() {
            return this.resources.Keys;
        }

        /// <summary>
        /// Returns a collection with all the resources of the specified type.
        /// </summary>
        /// <param name="type">The type of resources.</param>
        /// <returns>The resources of the specified type.</returns>
        public ICollection GetResources(string type) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }

            if (! this.resources.Contains(type)) {
                return emptyArray;
            }

            // Returns the live value collection of the inner table.
            return ((IDictionary) this.resources[type]).Values;
        }

        /// <summary>
        /// Returns a particular resource of the specified type and id.
        /// </summary>
        /// <param name="type">The type of resources.</param>
        /// <param name="id">The id of the resource.</param>
        /// <returns>The resource.</returns>
        public IExternalResource GetResource(string type, string id) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (! this.resources.Contains(type)) {
                return null;
            }

            IDictionary h = (IDictionary) this.resources[type];

            if (! h.Contains(id)) {
                return null;
            }

            return (IExternalResource) h[id];
        }

        /// <summary>
        /// Locks the manifest collection so that it can't be changed and optimization can be made.
        /// </summary>
        public void Lock() {
            this.isReadOnly = true;
        }

        /// <summary>
        /// Adds a resource to the collection.
        /// </summary>
        /// <param name="resource">The resource to add.</param>
        public void Add(IExternalResource resource) {
            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            if (resource == null) {
                throw new ArgumentNullException("resource");
            }

            // Creates the inner table for a type on first use. Remove drops it again when it
            // becomes empty.
            if (! this.resources.Contains(resource.Type)) {
                this.resources.Add(resource.Type, new Hashtable());
            }

            IDictionary h = (IDictionary) this.resources[resource.Type];

            // The same ID can appear under different types, but not twice under one type.
            if (h.Contains(resource.Id)) {
                throw new ArgumentException(NonLocalizedResources.ResourceExists);
            }

            h.Add(resource.Id, resource);
        }

        /// <summary>
        /// Removes the resource from the collection.
        /// </summary>
        /// <param name="type">The type of the resource to remove.</param>
        /// <param name="id">The id of the resource to remove.</param>
        public void Remove(string type, string id) {
            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            if (type == null) {
                throw new ArgumentNullException("type");
            }
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (! this.resources.Contains(type)) {
                return;
            }

            IDictionary h = (IDictionary) this.resources[type];

            if (! h.Contains(id)) {
                return;
            }

            h.Remove(id);

            // Dropping the emptied type keeps GetResourceTypes listing only types that still have
            // resources.
            if (h.Count == 0) {
                this.resources.Remove(type);
            }
        }

        /// <summary>
        /// Removes all the resources of the given type from the collection.
        /// </summary>
        /// <param name="type">The resource type.</param>
        public void RemoveAll(string type) {
            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            if (type == null) {
                throw new ArgumentNullException("type");
            }

            if (! this.resources.Contains(type)) {
                return;
            }

            this.resources.Remove(type);
        }

        /// <summary>
        /// Removes all the resources from the collection.
        /// </summary>
        public void RemoveAll() {
            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            this.resources.Clear();
        }

        /// <summary>
        /// Gets a value indicating whether the resources are thread-safe.
        /// </summary>
        public bool IsSynchronized {
            get {
                return this.resources.IsSynchronized;
            }
        }

        /// <summary>
        /// Gets the number of resources in the collection.
        /// </summary>
        public int Count {
            // Sums across all types, so the count is computed anew on every call.
            get {
                int size = 0;

                foreach (IDictionary h in this.resources.Values) {
                    size += h.Count;
                }

                return size;
            }
        }

        /// <summary>
        /// Copies the entire collection to a compatible one-dimensional array, starting at the given index of the target array.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="index">The relative index in the target array where copying begins.</param>
        public void CopyTo(Array array, int index) {
            // Copies the resources type by type. The index moves on by each inner count, so
            // resources from different types do not overlap in the array.
            int i = index;

            foreach (IDictionary h in this.resources.Values) {
                h.Values.CopyTo(array, i);
                i += h.Count;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize this collection's access.
        /// </summary>
        public object SyncRoot {
            get {
                return this.resources.SyncRoot;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        public IEnumerator GetEnumerator() {
            return new ResourceEnumerator(this.resources.Values.GetEnumerator());
        }

        /// <summary>
        /// Flattens the per-type tables into one sequence of resources. Empty tables are passed
        /// over.
        /// </summary>
        private class ResourceEnumerator : IEnumerator {
            private readonly IEnumerator main;
            private IEnumerator secondary;

            public ResourceEnumerator(IEnumerator main) {
                this.main = main;
            }

            public void Reset() {
                this.main.Reset();
                this.secondary = null;
            }

            public object Current {
                get {
                    // Null before the first MoveNext and after Reset.
                    if (this.secondary == null) {
                        throw new InvalidOperationException();
                    }
                    return this.secondary.Current;
                }
            }

            public bool MoveNext() {
                if (this.secondary == null) {
                    if (!this.main.MoveNext()) {
                        return false;
                    }
                    this.secondary = ((IDictionary) this.main.Current).Values.GetEnumerator();
                }

                bool ok = this.secondary.MoveNext();

                // Keeps moving to the next type until one yields an element, so an empty inner
                // table does not end the enumeration early.
                while (! ok) {
                    if (!this.main.MoveNext()) {
                        return false;
                    }
                    this.secondary = ((IDictionary) this.main.Current).Values.GetEnumerator();
                    ok = this.secondary.MoveNext();
                }

                return true;
            }
        }
    }
}
