using System.Collections;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for class to manage merge engine
    /// </summary>
    public interface IMergeEngine
    {
        /// <summary>
        /// Merges the specified report data resolver.
        /// </summary>
        /// <param name="dataResolver">The report data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language uses to merge data.</param>
        /// <param name="finalReportDocument">Final document.</param>
        /// <param name="documentFileFormat">Format of file</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <returns>
        /// Collection of merge exception.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, FileInfo finalReportDocument, DocumentFileFormat documentFileFormat, char dataDelimiter);

        /// <summary>
        /// Merges the specified report data resolver.
        /// </summary>
        /// <param name="dataResolver">The report data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language uses to merge data.</param>
        /// <param name="finalReportStream">Final document.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <returns>
        /// Collection of merge exception.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, Stream finalReportStream, char dataDelimiter);

        /// <summary>
        /// Merges the specified data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="documentFileFormat">Format of file.</param>
        /// <returns>
        /// Collection of merge exception.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, Stream finalReportStream, char dataDelimiter, DocumentFileFormat documentFileFormat);

        /// <summary>
        /// Merges the specified data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> we keep original document settings of templates before merging.</param>
        /// <returns>
        /// Collection of merge exception.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, Stream finalReportStream, char dataDelimiter, bool useOriginalSetting);

        /// <summary>
        /// Merges the specified data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> we keep original document settings of templates before merging.</param>
        /// <param name="documentFileFormat">Format of file.</param>
        /// <returns>
        /// Collection of merge exception.
        /// </returns>
        ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, Stream finalReportStream, char dataDelimiter, bool useOriginalSetting, DocumentFileFormat documentFileFormat);
    }

}
