using System;
using System.Net;
using System.Security.Policy;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram.Properties;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement.Exception;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// This class handles specific behavior on top of auto-generated TrackingWebService.Designer.cs
    /// </summary>
    internal class TrackingWebServiceProxy : TrackingWebService
    {
        #region Private member

        /// <summary>
        /// The proxy strategy parameter instance to be used.
        /// </summary>
        private StrategyParameters strategy;

        #endregion

        #region Constructor

        /// <summary>
        /// Overloading the constructor
        /// </summary>
        /// <param name="serverType">the server to use</param>
        /// <remarks>This constructor create a webService that does not use the proxy.
        /// <para>You need to call ConfigureProxy</para></remarks>
        [Obsolete("Use TrackingWebServiceProxy(TrackingServerType serverType, bool configureProxy) instead")]
        public TrackingWebServiceProxy(TrackingServerType serverType)
            : this(serverType, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingWebServiceProxy"/> class.
        /// </summary>
        /// <param name="serverType">Type of the server.</param>
        /// <param name="configureProxy">if set to <c>true</c> [configure proxy].</param>
        public TrackingWebServiceProxy(TrackingServerType serverType, bool configureProxy)
        {
            // Setting ServerType also assigns Url, so it must run before ConfigureProxy, which
            // resolves the proxy for Url.
            ServerType = serverType;

            try
            {
                this.strategy = ProxyManager.GetDefaultStrategy();
                // NoUi keeps proxy resolution from showing any user interface.
                this.strategy.Verbose = VerboseLevel.NoUi;

                if (configureProxy)
                {
                    this.ConfigureProxy();
                }
            }
            catch (ProxyManagementException)
            {
                // If the strategy cannot be obtained it stays null, and later ConfigureProxy calls
                // pass a null strategy.
                this.Proxy = null;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Configure the proxy used by the web service accordingly to the task's setting.
        /// </summary>
        public void ConfigureProxy()
        {
            try
            {
                IWebProxy proxy = ProxyManager.ConfigureProxy(new Uri(this.Url), this.strategy);

                // A null proxy result leaves any previously set Proxy in place.
                if (proxy != null)
                {
                    this.Proxy = proxy;
                }
            }
            catch (ProxyManagementException)
            {
                // On failure Proxy is cleared. Callers check Proxy == null to retry configuration
                // on the next network use.
                this.Proxy = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The field starts as Project, but the constructor always overwrites it through the
        /// setter.
        /// </summary>
        private TrackingServerType serverType = TrackingServerType.Project;
        /// <summary>
        /// Gets or sets the type of the server.  Changes the URL of the WebService.
        /// </summary>
        /// <value>The type of the server.</value>
        public TrackingServerType ServerType
        {
            get
            {
                return this.serverType;
            }

            set
            {
                this.serverType = value;

                // Each known type maps to one configured URL. An unlisted enum value keeps the
                // previous Url.
                switch (this.serverType)
                {
                    case TrackingServerType.PACE:
                        {
                            this.Url = Settings.Default.WebServiceURLDev;
                            break;
                        }

                    case TrackingServerType.Project:
                    case TrackingServerType.Test:
                        {
                            this.Url = Settings.Default.WebServiceURLIntegration;
                            break;
                        }

                    case TrackingServerType.Production:
                    case TrackingServerType.TestProduction:
                        {
                            this.Url = Settings.Default.WebServiceURLProduction;
                            break;
                        }

                    case TrackingServerType.Custom:
                        {
                            // Custom is rejected here because it has no configured URL.
                            // UseCustomServer sets the backing field directly to bypass this
                            // throw.
                            throw new ArgumentException("TrackingServerType.Custom cannot be set directly. Please call TrackingServerService.UseCustomServer(Url) method instead.");
                        }

                    case TrackingServerType.Local:
                        {
                            this.Url = Settings.Default.WebServiceURLLocal;
                            break;
                        }
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Use a custom server.
        /// </summary>
        /// <param name="url">URL of the web server</param>
        public void UseCustomServer(Url url)
        {
            if (url != null)
            {
                // Writing the field rather than the property avoids the Custom exception in the
                // setter.
                this.serverType = TrackingServerType.Custom;
                this.Url = url.Value;
            }
        }
        #endregion
    }
}
