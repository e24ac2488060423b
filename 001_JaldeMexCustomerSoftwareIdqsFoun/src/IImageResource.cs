namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System.Drawing;

    /// <summary>
    /// Interface to read a resource as an image.
    /// </summary>
    public interface IImageResource : IExternalResource {
        /// <summary>
        /// Reads the resource as an object.
        /// <para>The resource must be valid.</para>
        /// <para>The contents must be a valid image.</para>
        /// </summary>
        /// <returns>The image object.</returns>
        new Image Read();
    }
}
