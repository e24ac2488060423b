using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

using System.IO;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for Report element.
    /// </summary>
    public interface IReportElement
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>Report element identifier.</value>
        string Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>Report element name.</value>
        IGlobalObject<string> Name { get; }

        /// <summary>
        /// Creates Customer Report element.
        /// </summary>
        /// <returns>Custom report element.</returns>
        ICustomReportElement CreateCustomReportElement();

        /// <summary>
        /// Gets the word template.
        /// </summary>
        /// <value>Word Template contain reference to data.</value>
        IGlobalObject<FileInfo> WordTemplate { get; }
    }
}
