using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Marked serializable so an import result can be persisted or passed across boundaries; every
    /// member type must stay serializable too.
    /// </summary>
    [Serializable]
    public class EcodialXmlImportResult : IImportResult
    {
        #region Constructor

        public EcodialXmlImportResult(ImportStatus ecodialXmlImportStatus, Collection<LocalizedMessage> resultMessages)
        {
            ImportStatus = ecodialXmlImportStatus;
            // The collection is stored as given, not copied, so later changes by the caller show
            // up here.
            ResultMessages = resultMessages;
        }

        #endregion

        #region IImportResult Members

        public ImportStatus ImportStatus { get; set; }

        public Collection<LocalizedMessage> ResultMessages { get; set; }

        #endregion
    }
}
