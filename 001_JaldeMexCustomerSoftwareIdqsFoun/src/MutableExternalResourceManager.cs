namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A mutable implementation of IExternalResourceManager.
    /// </summary>
    public class MutableExternalResourceManager : IExternalResourceManager {
        /// <summary>
        /// Index by ID, then by culture. It must always hold the same set instances as
        /// cultureToSets, so every add or remove has to update both.
        /// </summary>
        private readonly IDictionary<string, IDictionary<CultureInfo, IExternalResourceSet>> idToSets;
        /// <summary>
        /// Index by culture, then by ID. It is the mirror of idToSets and lets the culture-based
        /// lookups avoid scanning every ID.
        /// </summary>
        private readonly IDictionary<CultureInfo, IDictionary<string, IExternalResourceSet>> cultureToSets;
        /// <summary>
        /// Only goes from false to true, through Lock. The mutating members of this class and of
        /// MutableSet check it.
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// Initializes a new instance of the MutableExternalResourceManager class.
        /// </summary>
        public MutableExternalResourceManager() {
            this.idToSets = new Dictionary<string, IDictionary<CultureInfo, IExternalResourceSet>>();
            this.cultureToSets = new Dictionary<CultureInfo, IDictionary<string, IExternalResourceSet>>();
        }
        
        /// <summary>
        /// Gets the IDs of the resource sets held by the manager.
        /// </summary>
        public ICollection<string> ResourceSetIds {
            get {
                // Returns the live key collection, not a copy, so it reflects later CreateSet
                // calls. Enumerating it while sets are created throws.
                return this.idToSets.Keys;
            }
        }

        /// <summary>
        /// Gets the cultures of the resource sets held by the manager.
        /// </summary>
        public ICollection<CultureInfo> ResourceSetCultures {
            get {
                return this.cultureToSets.Keys;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether the manager is read-only.
        /// </summary>
        public bool IsReadOnly {
            get {
                return this.isReadOnly;
            }
        }
        
        /// <summary>
        /// Returns the cultures to try, nearest first. For example, fr-CA gives fr-CA, fr and then
        /// Invariant. The list is read-only so callers cannot alter the search order.
        /// </summary>
        private static IList<CultureInfo> GetRelevantCultures(CultureInfo culture, bool useParentCultures) {
            List<CultureInfo> result = new List<CultureInfo>(4);

            if (useParentCultures) {
                // Find all parent cultures, stopping after InvariantCulture (which is its own parent)
                for (CultureInfo current = culture; current != null; current = current == CultureInfo.InvariantCulture ? null : current.Parent) {
                    result.Add(current);
                }
            }
            else {
                result.Add(culture);
            }

            return result.AsReadOnly();
        }
        
        /// <summary>
        /// Retrieves the IDs of the resource sets for a given culture.
        /// If a resource set does not exist for the given culture, its parent cultures will be searched next.
        /// The resulting collection contains the IDs from the closest culture.
        /// For example given IDs A and B with resource sets in English, and A and C with resource sets in Canadian English,
        /// the result of a call with Canadian English as the culture would return A and C.
        /// </summary>
        /// <param name="culture">The culture to find resource set IDs for.</param>
        /// <returns>The requested IDs.</returns>
        public ICollection<string> GetMergedResourceSetIds(CultureInfo culture) {
            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            // Maps each ID to the first (closest) culture in which it was seen. Only the keys are
            // returned.
            Dictionary<string, CultureInfo> map = new Dictionary<string, CultureInfo>(this.idToSets.Count);

            // First search the requested culture, then its parent cultures.
            foreach (CultureInfo current in GetRelevantCultures(culture, true)) {
                IDictionary<string, IExternalResourceSet> sets;

                this.cultureToSets.TryGetValue(current, out sets);

                if (sets != null) {
                    foreach (string id in sets.Keys) {
                        // Parent cultures are visited after the child, so an ID already found for
                        // a closer culture keeps that culture.
                        if (! map.ContainsKey(id)) {
                            map.Add(id, current);
                        }
                    }
                }
            }

            return map.Keys;
        }

        /// <summary>
        /// Retrieves the resource set for a given resource set ID and culture.
        /// If individual resources of this set are missing (not provided in this culture), or if the
        /// requested culture does not exist, those resources are the resources from the closest culture (parent culture of the given culture, or in general, ancestor).
        /// Since resource types are unique for a given ID and culture, the resulting set contains only resources of
        /// a same given culture (parent cultures apply on an individual resource basis).
        /// For example given an ID A, with a resource set for a resource R in English, and a resource set for resources R and S in Canadian English,
        /// the result of a call with A and Canadian English would return R and S, where the instance of R returned would be the one provided for Canadian English.
        /// </summary>
        /// <param name="id">The id of the resource set to retrieve.</param>
        /// <param name="culture">The culture to get the resource set for.</param>
        /// <returns>The requested resource set.</returns>
        public IExternalResourceSet MergeResourceSets(string id, CultureInfo culture) {
            // Stays null when no culture in the chain has a set for this ID, so callers get null
            // rather than an empty set.
            MergedSet result = null;

            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            // First search the requested culture, then its parent cultures.
            foreach (CultureInfo current in GetRelevantCultures(culture, true)) {
                // Fallback is off here because the loop itself walks the parent chain. Each
                // culture's set is merged rather than stopping at the first one found.
                IExternalResourceSet set = this.GetResourceSet(id, current, false);

                if (set != null) {
                    if (result == null) {
                        // The merged set carries the requested culture, even when all of its
                        // resources come from parent cultures.
                        result = new MergedSet(id, culture);
                    }
                    foreach (IExternalResource resource in set) {
                        // Closer cultures are merged first, so a resource type already present
                        // from a child culture is not replaced by the parent's.
                        result.AddIfNeeded(resource);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves the resource set for a given resource set ID, a culture and, optionally, a sequence of fallback cultures to use.
        /// </summary>
        /// <param name="id">The id of the resource set to retrieve.</param>
        /// <param name="culture">The culture to get the resource set for.</param>
        /// <param name="parentCultureFallback">True if the resource set of the given culture should be missing, to use a resource set of a parent culture (ancestor), false otherwise.</param>
        /// <returns>The requested resource set.</returns>
        public IExternalResourceSet GetResourceSet(string id, CultureInfo culture, bool parentCultureFallback) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            // An unknown ID yields null, not an exception.
            if (! this.idToSets.ContainsKey(id)) {
                return null;
            }

            IDictionary<CultureInfo, IExternalResourceSet> cultures = this.idToSets[id];
            IExternalResourceSet result = null;

            // With fallback off this checks only the exact culture. With it on, the first ancestor
            // that has a set wins as a whole; resources are not merged.
            foreach (CultureInfo current in GetRelevantCultures(culture, parentCultureFallback)) {
                if (cultures.ContainsKey(current)) {
                    result = cultures[current];
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Shared, read-only empty result, so lookups of an unknown ID allocate nothing and callers
        /// cannot add to it.
        /// </summary>
        private static readonly ICollection<IExternalResourceSet> emptyCollection = new List<IExternalResourceSet>().AsReadOnly();

        /// <summary>
        /// Retrieves all the resource sets of all cultures for a given resource set ID.
        /// </summary>
        /// <param name="id">The id of the resource set to retrieve.</param>
        /// <returns>The requested resource sets.</returns>
        public ICollection<IExternalResourceSet> GetResourceSets(string id) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (! this.idToSets.ContainsKey(id)) {
                return emptyCollection;
            }

            // Returns the live value collection of the inner dictionary.
            return this.idToSets[id].Values;
        }

        /// <summary>
        /// Retrieves the resource sets of all the resource sets of all the resource set IDs of a given culture and, optionally a sequence of fallback cultures to use.
        /// </summary>
        /// <param name="culture">The culture to get the resource set for.</param>
        /// <param name="parentCultureFallback">True if the resource set of a given culture should be missing, to use the resource sets of the parent culture (ancestor), false otherwise.</param>
        /// <returns>The requested resource sets.</returns>
        public ICollection<IExternalResourceSet> GetResourceSets(CultureInfo culture, bool parentCultureFallback) {
            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            // Keyed by ID, so each ID appears once, taken from the closest culture that has it.
            Dictionary<string, IExternalResourceSet> collectedResourceSets = new Dictionary<string, IExternalResourceSet>();

            foreach (CultureInfo current in GetRelevantCultures(culture, parentCultureFallback)) {
                if (this.cultureToSets.ContainsKey(current)) {
                    AddResourceSets(this.cultureToSets[current], collectedResourceSets);
                }
            }

            return collectedResourceSets.Values;
        }

        private static void AddResourceSets(IDictionary<string, IExternalResourceSet> source, IDictionary<string, IExternalResourceSet> destination) {
            foreach (KeyValuePair<string, IExternalResourceSet> entry in source) {
                if (! destination.ContainsKey(entry.Key)) {
                    // Keeps the existing entry. Because cultures are visited child-first, the
                    // closest culture's set wins.
                    destination.Add(entry);
                }
            }
        }

        /// <summary>
        /// Locks the manager, to prevent further changes.
        /// </summary>
        public void Lock() {
            this.isReadOnly = true;
        }
        
        /// <summary>
        /// Creates a new resource set with the given ID and culture.
        /// </summary>
        /// <param name="id">The resource set ID.</param>
        /// <param name="culture">The resource set culture.</param>
        /// <returns>The created resource set.</returns>
        public IMutableExternalResourceSet CreateSet(string id, CultureInfo culture) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            // Checked after the argument checks, so null arguments raise ArgumentNullException
            // even when the manager is locked.
            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            // Each ID and culture pair holds at most one set. A second create for the same pair
            // throws instead of replacing the first.
            if (this.idToSets.ContainsKey(id) && this.idToSets[id].ContainsKey(culture)) {
                throw new ArgumentException(NonLocalizedResources.KeyExists, "id");
            }

            // The set keeps a reference to this manager so that its Add and Remove methods obey
            // Lock.
            IMutableExternalResourceSet set = new MutableSet(this, id, culture);
            
            if (! this.idToSets.ContainsKey(id)) {
                this.idToSets.Add(id, new Dictionary<CultureInfo, IExternalResourceSet>());
            }
            if (! this.cultureToSets.ContainsKey(culture)) {
                this.cultureToSets.Add(culture, new Dictionary<string, IExternalResourceSet>());
            }
            // Both indexes get the same instance, so a change made through the returned set is
            // visible from either lookup path.
            this.idToSets[id].Add(culture, set);
            this.cultureToSets[culture].Add(id, set);

            return set;
        }
        
        /// <summary>
        /// Removes the resource set with the given ID and culture.
        /// </summary>
        /// <param name="id">The resource set ID.</param>
        /// <param name="culture">The resource set culture.</param>
        /// <returns>True if a set was removed, false otherwise.</returns>
        public bool RemoveSet(string id, CultureInfo culture) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            if (culture == null) {
                throw new ArgumentNullException("culture");
            }

            if (this.isReadOnly) {
                throw new InvalidOperationException();
            }

            IDictionary<string, IExternalResourceSet> c = this.cultureToSets.ContainsKey(culture) ? this.cultureToSets[culture] : null;
            IDictionary<CultureInfo, IExternalResourceSet> i = this.idToSets.ContainsKey(id) ? this.idToSets[id] : null;
            // True only when a set exists for this exact ID and culture pair.
            bool result = c != null && i != null && c.ContainsKey(id);

            if (result) {
                if (c.ContainsKey(id)) {
                    // Removes the set from both indexes. Any now-empty inner dictionaries are
                    // kept.
                    c.Remove(id);
                }
                if (i.ContainsKey(culture)) {
                    i.Remove(culture);
                }
            }
            return result;
        }

        /// <summary>
        /// A read-only result of MergeResourceSets. Its resources are the same instances held by
        /// the source sets.
        /// </summary>
        private class MergedSet : BaseExternalResourceSet {
            public MergedSet(string id, CultureInfo culture)
                : base(id, culture) {
            }

            /// <summary>
            /// Skips resource types already present, which prevents AddResource from throwing on a
            /// duplicate type.
            /// </summary>
            public void AddIfNeeded(IExternalResource resource) {
                if (! this.ContainsResourceType(resource.Type)) {
                    base.AddResource(resource);
                }
            }
        }

        private class MutableSet : BaseExternalResourceSet, IMutableExternalResourceSet {
            private readonly MutableExternalResourceManager owner;

            public MutableSet(MutableExternalResourceManager owner, string id, CultureInfo culture)
                : base(id, culture) {
                this.owner = owner;
            }

            /// <summary>
            /// Explicit implementation, so the setter is reachable only through
            /// IMutableExternalResourceSet. The inherited Name stays get-only.
            /// </summary>
            Internationalization.IGlobalObject<string> IMutableExternalResourceSet.Name { 
                get { 
                    return base.Name; 
                } 
                // This setter checks the owner's Lock state.
                set { 
                    if (this.owner.IsReadOnly) {
                        throw new InvalidOperationException();
                    }
                    base.SetName(value); 
                } 
            }

            Internationalization.IGlobalObject<string> IMutableExternalResourceSet.Comment { 
                get { 
                    return base.Comment; 
                } 
                set { 
                    if (this.owner.IsReadOnly) {
                        throw new InvalidOperationException();
                    }
                    base.SetComment(value); 
                } 
            }

            public void Add(IExternalResource resource) {
                if (resource == null) {
                    throw new ArgumentNullException("resource");
                }

                // Checked after the null check, so a null resource throws ArgumentNullException
                // even when the manager is locked.
                if (this.owner.IsReadOnly) {
                    throw new InvalidOperationException();
                }

                AddResource(resource);
            }

            public bool Remove(string resourceType) {
                if (resourceType == null) {
                    throw new ArgumentNullException("resourceType");
                }

                if (this.owner.IsReadOnly) {
                    throw new InvalidOperationException();
                }

                return RemoveResource(resourceType);
            }
            
            public void RemoveAll() {
                if (this.owner.IsReadOnly) {
                    throw new InvalidOperationException();
                }

                RemoveAllResources();
            }
        }

        /// <summary>
        /// Flattens a dictionary of dictionaries into a single sequence of inner values. Inner
        /// dictionaries that are empty are skipped.
        /// </summary>
        private class CustomEnumerator<K1, K2, T> : IEnumerator<T> {
            private IEnumerator<IDictionary<K2, T>> main;
            /// <summary>
            /// Null before the first MoveNext and after the sequence ends. In either state, Current
            /// throws.
            /// </summary>
            private IEnumerator<T> current;

            public CustomEnumerator(IDictionary<K1, IDictionary<K2, T>> source) {
                this.main = source.Values.GetEnumerator();
            }

            public T Current {
                get {
                    if (this.current == null) {
                        throw new InvalidOperationException();
                    }
                    else {
                        return this.current.Current;
                    }
                }
            }

            public void Dispose() {
                // Clears the fields before disposing, so any later MoveNext or Reset throws
                // InvalidOperationException.
                IDisposable main = this.main;
                IDisposable current = this.current;
                this.main = null;
                this.current = null;
                if (main != null) {
                    main.Dispose();
                }
                if (current != null) {
                    current.Dispose();
                }
                GC.SuppressFinalize(this);
            }

            object IEnumerator.Current {
                get { return Current; }
            }

            public bool MoveNext() {
                if (this.main == null) {
                    throw new InvalidOperationException();
                }

                if (this.current == null) {
                    // FindNextSubEnumerator returns an enumerator that is already positioned on
                    // its first element, so MoveNext is not called on it again here.
                    this.current = FindNextSubEnumerator();
                }
                else if (! this.current.MoveNext()) {
                    this.current = FindNextSubEnumerator();
                }

                return this.current != null;
            }

            private IEnumerator<T> FindNextSubEnumerator() {
                IEnumerator<T> newCurrent = null;
                while (this.main.MoveNext()) {
                    newCurrent = this.main.Current.Values.GetEnumerator();

                    // Empty inner dictionaries are passed over, so Current never points at a
                    // missing element.
                    if (newCurrent.MoveNext()) {
                        return newCurrent;
                    }
                }

                return null;
            }

            public void Reset() {
                if (this.main == null) {
                    throw new InvalidOperationException();
                }

                // Rewinds the outer enumerator. The next MoveNext then starts again from the first
                // non-empty inner dictionary.
                this.main.Reset();
                this.current = null;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<IExternalResourceSet> GetEnumerator() {
            // Enumerates every set of every culture, grouped by ID.
            return new CustomEnumerator<string, CultureInfo, IExternalResourceSet>(this.idToSets);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
