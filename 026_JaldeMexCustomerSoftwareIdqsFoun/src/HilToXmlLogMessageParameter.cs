using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;
using System.Resources;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Principal Log 4 Hil Result parameters
    /// </summary>
    public class HilToXmlLogMessageParameter : IXmlStepLogMessageParameter
    {
        #region Constructor
        /// <summary>
        /// This constructor is the default constructor from the interface item
        /// </summary>
        public HilToXmlLogMessageParameter()
        {

        }

        #endregion

        #region Members

        /// <summary>
        /// Get the current resource manager
        /// </summary>
        public ResourceManager CurrentResourceManager
        {
            // Every message lookup goes through the cached manager of the generated resource
            // class, resolved against the current UI culture unless that class's Culture is set.
            get { return Resources.HilToXmlUserFriendlyMessages.ResourceManager; }
        }

        /// <summary>
        /// Gets the unknown message code resource UnknownMessageCodeResource
        /// </summary>
        public string UnknownMessageCodeResource
        {
            // The four unknown-code texts come from separate resource keys, so each can be
            // localized on its own even where their present texts are the same.
            get { return Resources.HilToXmlUserFriendlyMessages.UnknownMessageCode; }
        }

        /// <summary>
        /// Gets the unknown information code resource UnknownInformationCodeResource
        /// </summary>
        public string UnknownInformationCodeResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.UnknownInformationCode; }
        }

        /// <summary>
        /// Gets the unknown warning code resource UnknownWarningCodeResource
        /// </summary>
        public string UnknownWarningCodeResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.UnknownWarningCode; }
        }

        /// <summary>
        /// Gets the unknown error code resource UnknownErrorCodeResource
        /// </summary>
        public string UnknownErrorCodeResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.UnknownErrorCode; }
        }

        /// <summary>
        /// Gets the standard warning message resource StdWarningMessageResource
        /// </summary>
        public string StdWarningMessageResource
        {
            // The standard warning and error texts are likewise distinct keys, so changing one in
            // the resource file does not affect the other.
            get { return Resources.HilToXmlUserFriendlyMessages.StdWarningMessage; }
        }

        /// <summary>
        /// Gets the standard error message resource StdErrorMessageResource
        /// </summary>
        public string StdErrorMessageResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.StdErrorMessage; }
        }

        #endregion
    }
}
