using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for class holding the access of report elements.
    /// </summary>
    public interface ITemplateItem
    {
        /// <summary>
        /// Gets the report element.
        /// </summary>
        /// <value>The report element.</value>
        IReportElement ReportElement { get; }

        /// <summary>
        /// Gets the report template.
        /// </summary>
        /// <value>The report template.</value>
        IReportTemplate ReportTemplate { get; }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the document settings.
        /// </summary>
        /// <value>The document settings.</value>
        DocumentSettings DocumentSettings { get; set; }
    }
}
