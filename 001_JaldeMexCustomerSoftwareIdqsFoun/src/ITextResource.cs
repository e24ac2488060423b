namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    /// <summary>
    /// Interface to read a resource as a text file.
    /// </summary>
    public interface ITextResource : IExternalResource {
        /// <summary>
        /// Reads the resource as a String object.
        /// <para>The resource must be valid.</para>
        /// <para>The contents must be a valid Unicode text file.</para>
        /// </summary>
        /// <returns>A string with all the file data.</returns>
        new string Read();
    }
}
