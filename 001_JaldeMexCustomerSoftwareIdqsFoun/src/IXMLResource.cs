namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager {
    using System.Xml;

    /// <summary>
    /// Interface to read a resource as an XML document.
    /// </summary>
    public interface IXmlResource : ITextResource {
        /// <summary>
        /// Reads the resource as an object.
        /// <para>The resource must be valid.</para>
        /// <para>The contents must be parsable as a DOM object.</para>
        /// </summary>
        /// <returns>The DOM Document object.</returns>
        new XmlNode Read();
    }
}
