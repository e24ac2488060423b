using System;
using System.Net;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    /// How the HTTP proxy is chosen. The integer value is what the shared settings file stores.
    /// </summary>
    public enum ProxyMethod
    {
        /// <summary>No proxy is used.</summary>
        NoProxy = 0,

        /// <summary>The system (environment) proxy is used.</summary>
        Environment = 1,

        /// <summary>The proxy given in <see cref="ProxySettings.ManualProxyParameters"/> is used.</summary>
        SpecificProxy = 2
    }

    /// <summary>
    /// Level of detail of the credential prompt.
    /// </summary>
    public enum VerboseLevel
    {
        /// <summary>The user may be prompted for credentials.</summary>
        Verbose,

        /// <summary>No user interface is expected.</summary>
        NoUi,

        /// <summary>The user is never prompted.</summary>
        Silent
    }

    /// <summary>
    /// Proxy settings of an application, shared through the settings file.
    /// </summary>
    [Serializable]
    public class ProxySettings
    {
        private ProxyMethod method;
        private ProxyAccessDescriptor manualProxyParameters;

        /// <summary>
        /// Gets or sets the proxy method.
        /// </summary>
        public ProxyMethod Method
        {
            get { return method; }
            set { method = value; }
        }

        /// <summary>
        /// Gets or sets the host and credentials of a specific proxy.
        /// </summary>
        public ProxyAccessDescriptor ManualProxyParameters
        {
            get { return manualProxyParameters; }
            set { manualProxyParameters = value; }
        }
    }

    /// <summary>
    /// Host and credentials of a specific proxy.
    /// </summary>
    [Serializable]
    public class ProxyAccessDescriptor
    {
        private Uri host;
        private string userName;
        private string password;
        private string domain;

        /// <summary>
        /// Gets or sets the proxy host.
        /// </summary>
        public Uri Host
        {
            get { return host; }
            set { host = value; }
        }

        /// <summary>
        /// Returns the proxy credentials.
        /// </summary>
        public NetworkCredential GetCredentials()
        {
            return new NetworkCredential(userName, password, domain);
        }

        /// <summary>
        /// Sets the proxy credentials.
        /// </summary>
        public void SetCredentials(NetworkCredential credentials)
        {
            userName = credentials == null ? null : credentials.UserName;
            password = credentials == null ? null : credentials.Password;
            domain = credentials == null ? null : credentials.Domain;
        }
    }
}
