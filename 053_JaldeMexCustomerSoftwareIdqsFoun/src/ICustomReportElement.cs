using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for custom report element.
    /// </summary>
    public interface ICustomReportElement : IReportElement
    {
        /// <summary>
        /// Add a Word template.
        /// </summary>
        /// <param name="culture">Language of the template.</param>
        /// <param name="fileInfo">Word template.</param>
        void AddWordTemplate(CultureInfo culture, FileInfo fileInfo);

        /// <summary>
        /// Removes the Word template.
        /// </summary>
        /// <param name="culture">Language of the template.</param>
        void RemoveWordTemplate(CultureInfo culture);

        /// <summary>
        /// Gets or sets the Word template
        /// </summary>
        new IMutableGlobalObject<FileInfo> WordTemplate { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        new IMutableGlobalObject<string> Name { get; set; }
    }
}
