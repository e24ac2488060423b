using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Outcome of converting one property: a single status and at most one message, unlike the
    /// import-wide result.
    /// </summary>
    public class EcodialXmlPropertyConverterResult
    {
        #region Constructor

        public EcodialXmlPropertyConverterResult(ImportStatus ecodialXmlImportStatus, LocalizedMessage resultMessage)
        {
            EcodialXmlImportStatus = ecodialXmlImportStatus;
            ResultMessage = resultMessage;
        }

        #endregion

        #region Properties

        public ImportStatus EcodialXmlImportStatus { get; set; }

        /// <summary>
        /// Holds one message rather than a collection, so a converter reports only its most
        /// relevant note.
        /// </summary>
        public LocalizedMessage ResultMessage { get; set; }

        #endregion
    }
}
