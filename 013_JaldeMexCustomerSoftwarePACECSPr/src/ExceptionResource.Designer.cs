using System.Globalization;
using System.Resources;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    /// A strongly-typed resource class for the proxy management messages.
    /// </summary>
    internal class ExceptionResource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("JaldeMex.CustomerSoftware.PACE.CSProxyManagement.ExceptionResource", typeof(ExceptionResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all lookups.
        /// </summary>
        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy settings could not be written to the shared settings file.
        /// </summary>
        internal static string msgShareProxyInCSApplicationsRepository {
            get { return ResourceManager.GetString("msgShareProxyInCSApplicationsRepository", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy credentials could not be saved in the Windows credentials set.
        /// </summary>
        internal static string msgShareProxyInCredentialsSet {
            get { return ResourceManager.GetString("msgShareProxyInCredentialsSet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy settings could not be read from the shared settings file.
        /// </summary>
        internal static string msgGetShareProxyFromCSApplicationsRepository {
            get { return ResourceManager.GetString("msgGetShareProxyFromCSApplicationsRepository", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy credentials could not be read from the Windows credentials set.
        /// </summary>
        internal static string msgGetShareProxyFromCredentialsSet {
            get { return ResourceManager.GetString("msgGetShareProxyFromCredentialsSet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy server could not be reached.
        /// </summary>
        internal static string msgWrongProxy {
            get { return ResourceManager.GetString("msgWrongProxy", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The proxy server refused the credentials.
        /// </summary>
        internal static string msgWrongCredentials {
            get { return ResourceManager.GetString("msgWrongCredentials", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The credentials request was cancelled.
        /// </summary>
        internal static string msgRequestCancelled {
            get { return ResourceManager.GetString("msgRequestCancelled", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Proxy authentication
        /// </summary>
        internal static string msgCredentialsTitle {
            get { return ResourceManager.GetString("msgCredentialsTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter your credentials for the proxy server {0}.
        /// </summary>
        internal static string msgCredentialsMessage {
            get { return ResourceManager.GetString("msgCredentialsMessage", resourceCulture); }
        }
    }
}
