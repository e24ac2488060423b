namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

    /// <summary>
    /// Interface representing a mutable collection of resources.
    /// </summary>
    public interface IMutableExternalResourceSet : IExternalResourceSet {
        /// <summary>
        /// Gets and sets the name of the resource set.
        /// </summary>
        new IGlobalObject<string> Name {
            // Hides the read-only Name of IExternalResourceSet. The setter is reachable only
            // through this interface.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the comment of the resource set.
        /// </summary>
        new IGlobalObject<string> Comment {
            get;
            set;
        }

        /// <summary>
        /// Adds a resource.
        /// </summary>
        /// <param name="resource">The resource to add.</param>
        void Add(IExternalResource resource);

        /// <summary>
        /// Removes the resource for a given type.
        /// </summary>
        /// <param name="resourceType">The resource type to remove.</param>
        bool Remove(string resourceType);

        /// <summary>
        /// Removes all the resources.
        /// </summary>
        void RemoveAll();
    }
}
