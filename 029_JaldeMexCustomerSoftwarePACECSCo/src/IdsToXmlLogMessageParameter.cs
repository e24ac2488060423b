namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System.Resources;

    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Resources;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

    /// <summary>
    /// Class to store communicate parameters between IdSpec PlugIn and its parent web service.
    /// </summary>
    public class IdsToXmlLogMessageParameter : IXmlStepLogMessageParameter {
        /// <summary>
        /// Gets the current ressource manager.
        /// </summary>
        public ResourceManager CurrentResourceManager {
            get {
                // Log codes read from the technical log are looked up as resource names in this
                // manager, so a code such as E7001 must match a resource key.
                return IdSpecDataMigrationProcessing.ResourceManager;
            }
        }

        /// <summary>
        /// Gets the unknown message code resource.
        /// </summary>
        public string UnknownMessageCodeResource {
            get {
                // The fallback texts below are used when a log code has no matching resource; they
                // take the code and its extra text as two format arguments.
                return IdSpecDataMigrationProcessing.UnknownMessageCode;
            }
        }
        
        /// <summary>
        /// Gets the unknown information code resource.
        /// </summary>
        public string UnknownInformationCodeResource {
            get {
                return IdSpecDataMigrationProcessing.UnknownInformationCode;
            }
        }

        /// <summary>
        /// Gets the unknown warning code resource.
        /// </summary>
        public string UnknownWarningCodeResource {
            get {
                return IdSpecDataMigrationProcessing.UnknownWarningCode;
            }
        }

        /// <summary>
        /// Gets the unknown error code resource.
        /// </summary>
        public string UnknownErrorCodeResource {
            get {
                return IdSpecDataMigrationProcessing.UnknownErrorCode;
            }
        }

        /// <summary>
        /// Gets the standard warning message resource.
        /// </summary>
        public string StdWarningMessageResource {
            get {
                // The standard warning takes the target version as argument 0 and the language as
                // argument 1.
                return IdSpecDataMigrationProcessing.StdWarningMessage;
            }
        }

        /// <summary>
        /// Gets the standard error message resource.
        /// </summary>
        public string StdErrorMessageResource {
            get {
                return IdSpecDataMigrationProcessing.StdErrorMessage;
            }
        }
    }
}
