using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Defines whether an operation has been performed successfully or not.
    /// </summary>
    public enum ImportStatus
    {
        /// <summary>
        /// Undetermined status.
        /// </summary>
        Undefined,

        /// <summary>
        /// Operation has been performed successfully.
        /// </summary>
        Ok,

        /// <summary>
        /// Operation has been performed successfully but with minor issues.
        /// </summary>
        Warning,

        /// <summary>
        /// An error occurred.
        /// </summary>
        Error
    }

    /// <summary>
    /// Base interface defining the results of the import of a File.
    /// </summary>
    public interface IImportResult
    {
        /// <summary>
        /// Gets or sets the import restult status.
        /// </summary>
        ImportStatus ImportStatus { get; set; }

        /// <summary>
        /// Gets or sets the Localized Messages resulting from the import.
        /// </summary>
        Collection<LocalizedMessage> ResultMessages { get; set; }
    }
}
