using System.Collections;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for manage final document generation
    /// </summary>
    public interface IDocumentGenerator
    {
        /// <summary>
        /// Merges the report data into document.
        /// </summary>
        /// <param name="dataResolver">Data resolver.</param>
        /// <param name="documentTemplate">Document template.</param>
        /// <param name="reportDocument">Final document.</param>
        /// <param name="documentFileFormat">Format of file</param>
        /// <returns>
        /// Merge exception collection
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, FileInfo reportDocument, DocumentFileFormat documentFileFormat);

        /// <summary>
        /// Merges the report data into document.
        /// </summary>
        /// <param name="dataResolver">Data resolver.</param>
        /// <param name="documentTemplate">Document template.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> we keep original document settings of templates before merging.</param>
        /// <param name="reportStream">Final document stream.</param>
        /// <returns>
        /// Merge exception collection.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, Stream reportStream, bool useOriginalSetting);

        /// <summary>
        /// Merges the report data into document.
        /// </summary>
        /// <param name="dataResolver">Data resolver.</param>
        /// <param name="documentTemplate">Document template.</param>
        /// <param name="reportStream">Final document stream.</param>
        /// <param name="documentFileFormat">Format of file.</param>
        /// <returns>
        /// Merge exception collection.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, Stream reportStream, DocumentFileFormat documentFileFormat);

        /// <summary>
        /// Gets or sets the document language.
        /// </summary>
        /// <value>The document language.</value>
        CultureInfo DocumentLanguage { get; set; }

        /// <summary>
        /// Gets or sets the data delimiter.
        /// </summary>
        /// <value>The data delimiter.</value>
        char DataDelimiter { get; set; }
    }

}
