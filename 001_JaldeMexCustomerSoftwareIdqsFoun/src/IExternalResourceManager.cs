namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Interface representing a container for resource sets.
    /// </summary>
    public interface IExternalResourceManager : IEnumerable<IExternalResourceSet> {
        /// <summary>
        /// Gets the IDs of the resource sets held by the manager.
        /// </summary>
        ICollection<string> ResourceSetIds {
            // Every ID that has a set in at least one culture.
            get;
        }

        /// <summary>
        /// Gets the cultures of the resource sets held by the manager.
        /// </summary>
        ICollection<CultureInfo> ResourceSetCultures {
            // Every culture that has at least one set, not only those with a set for a given ID.
            get;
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
        ICollection<string> GetMergedResourceSetIds(CultureInfo culture);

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
        IExternalResourceSet MergeResourceSets(string id, CultureInfo culture);

        /// <summary>
        /// Retrieves the resource set for a given resource set ID, a culture and, optionally, a sequence of fallback cultures to use.
        /// </summary>
        /// <param name="id">The id of the resource set to retrieve.</param>
        /// <param name="culture">The culture to get the resource set for.</param>
        /// <param name="parentCultureFallback">True if the resource set of the given culture should be missing, to use a resource set of a parent culture (ancestor), false otherwise.</param>
        /// <returns>The requested resource set.</returns>
        IExternalResourceSet GetResourceSet(string id, CultureInfo culture, bool parentCultureFallback);

        /// <summary>
        /// Retrieves all the resource sets of all cultures for a given resource set ID.
        /// </summary>
        /// <param name="id">The id of the resource set to retrieve.</param>
        /// <returns>The requested resource sets.</returns>
        ICollection<IExternalResourceSet> GetResourceSets(string id);

        /// <summary>
        /// Retrieves the resource sets of all the resource set IDs of a given culture and, optionally a sequence of fallback cultures to use.
        /// </summary>
        /// <param name="culture">The culture to get the resource set for.</param>
        /// <param name="parentCultureFallback">True if the resource set of a given culture should be missing, to use the resource sets of the parent culture (ancestor), false otherwise.</param>
        /// <returns>The requested resource sets.</returns>
        ICollection<IExternalResourceSet> GetResourceSets(CultureInfo culture, bool parentCultureFallback);
    }
}
