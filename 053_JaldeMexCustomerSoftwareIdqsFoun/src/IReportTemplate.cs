using System.Collections;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for Document Template.
    /// </summary>
    public interface IReportTemplate
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>Template identifier.</value>
        string Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>Template name.</value>
        IGlobalObject<string> Name { get; }

       /// <summary>
       /// Gets the report items.
       /// </summary>
       /// <value>The report items.</value>
       IList ReportItems { get; }

       /// <summary>
       /// Gets or sets the document settings.
       /// </summary>
       /// <value>The document settings.</value>
       DocumentSettings DocumentSettings { get; set; }
    }
}
