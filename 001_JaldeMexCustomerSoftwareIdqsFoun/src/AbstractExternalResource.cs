namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

    /// <summary>
    /// A base implementation of IExternalResource.
    /// </summary>
    public abstract class AbstractExternalResource : IExternalResource {
        private readonly string id;
        /// <summary>
        /// Name and comment may be null. Only the ID and the type are required.
        /// </summary>
        private readonly IGlobalObject<string> name;
        private readonly IGlobalObject<string> comment;
        private readonly string type;

        /// <summary>
        /// Initializes a new instance of the AbstractExternalResource class.
        /// </summary>
        /// <param name="id">The ID for the resource.</param>
        /// <param name="name">The name for the resource.</param>
        /// <param name="type">The type of the resource.</param>
        protected AbstractExternalResource(string id, IGlobalObject<string> name, string type) : this(id, name, null, type) {
        }

        /// <summary>
        /// Initializes a new instance of the AbstractExternalResource class.
        /// </summary>
        /// <param name="id">The ID for the resource.</param>
        /// <param name="name">The name for the resource.</param>
        /// <param name="comment">The comment for the resource.</param>
        /// <param name="type">The type of the resource.</param>
        protected AbstractExternalResource(string id, IGlobalObject<string> name, IGlobalObject<string> comment, string type) {
            if (id == null) {
                throw new ArgumentNullException("id");
            }
            if (type == null) {
                throw new ArgumentNullException("type");
            }

            this.id = id;
            this.name = name;
            this.comment = comment;
            this.type = type;
        }

        /// <summary>
        /// Gets the ID of the resource.
        /// </summary>
        public string Id {
            get {
                return this.id;
            }
        }

        /// <summary>
        /// Gets the name of the resource.
        /// </summary>
        public IGlobalObject<string> Name {
            get {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the comment of the resource.
        /// </summary>
        public IGlobalObject<string> Comment {
            get {
                return this.comment;
            }
        }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        public virtual string Type {
            // Virtual, but sets key resources by the value read when the resource is added. An
            // override should therefore keep returning the same value.
            get {
                return this.type;
            }
        }
        
        /// <summary>
        /// Gets the size of the resource.
        /// </summary>
        public virtual long Size {
            get {
                // -1 means the size is unknown without reading the resource, as the interface
                // states.
                return -1;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether the resource is available.
        /// </summary>
        public abstract bool IsAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the resource is local.
        /// </summary>
        public abstract bool IsLocal { get; }
                
        /// <summary>
        /// Gets the value of the custom accessor.
        /// </summary>
        /// <returns>The value of the custom accessor.</returns>
        public virtual object GetCustomAccessor() {
            // The virtual accessors below all throw NotSupportedException. Subclasses override
            // only the ones named in AvailableAccessors.
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Launches the external viewer to open the resource.
        /// </summary>
        /// <returns>The process object of the spawned process.</returns>
        public virtual Process LaunchViewer() {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Gets the available accessors of the resource.
        /// </summary>
        public abstract ExternalResourceAccessors AvailableAccessors { get; }
        
        /// <summary>
        /// Reads the resource.
        /// </summary>
        /// <returns>The value of the resource.</returns>
        public virtual object Read() {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Opens a stream to read the resource.
        /// </summary>
        /// <returns>A stream to read the real data of the resource.</returns>
        public virtual Stream Open() {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Gets the file object of the resource.
        /// </summary>
        /// <returns>The file object to access the file on disk.</returns>
        public virtual FileInfo GetFile() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the URL of the resource.
        /// </summary>
        /// <returns>A URL for the resource.</returns>
        public virtual Uri GetUri() {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Returns a string combining the properties.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString() {
            // The placeholder order is deliberate: type, then ID in the parentheses, then the
            // name. For example: "(text/plain,r1) - Title".
            return String.Format(CultureInfo.InvariantCulture, "({0},{2}) - {1}", Type, Name, Id);
        }
    }
}
