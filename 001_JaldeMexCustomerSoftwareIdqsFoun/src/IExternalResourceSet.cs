namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System.Collections.Generic;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

    /// <summary>
    /// Interface representing a collection of resources.
    /// </summary>
    public interface IExternalResourceSet : IEnumerable<IExternalResource> {        
        /// <summary>
        /// Gets the ID of the resource set.
        /// </summary>
        string Id { 
            // A set is identified by its ID together with its Culture. Several sets can share an
            // ID across cultures.
            get; 
        }
                
        /// <summary>
        /// Gets the number of resources in the resource set.
        /// </summary>
        int Count { 
            get; 
        }
        
        /// <summary>
        /// Gets the distinct resource types present in the resource set.
        /// </summary>
        ICollection<string> ResourceTypes { 
            // Each type appears at most once, because a set holds one resource per type.
            get; 
        }
        
        /// <summary>
        /// Retrieves a resource by type.
        /// </summary>
        /// <param name="resourceType">The resource type to retrieve.</param>
        /// <returns>The requested resource, or null if not found.</returns>
        IExternalResource this[string resourceType] {
            // A missing type yields null. A null resourceType argument throws.
            get;
        }

        /// <summary>
        /// Gets the culture of the resource set.
        /// </summary>
        CultureInfo Culture {
            get;
        }

        /// <summary>
        /// Gets the name of the resource set.
        /// </summary>
        IGlobalObject<string> Name {
            get;
        }

        /// <summary>
        /// Gets the comment of the resource set.
        /// </summary>
        IGlobalObject<string> Comment {
            get;
        }
    }
}
