using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using FlxConnectClient;
using Microsoft.Win32;
using ConnectFactory = FlxDotNetClient.ConnectFactory;
using ExternalCommException = FlxDotNetClient.ExternalCommException;
using IConnect = FlxDotNetClient.IConnect;
using IProduct = FlxDotNetClient.IProduct;
using INotificationUpdate = FlxDotNetClient.INotificationUpdate;
using InvalidProductLanguageException = FlxDotNetClient.InvalidProductLanguageException;
using INotification = FlxDotNetClient.INotification;
using MessageStatusCode = FlxDotNetClient.MessageStatusCode;
using PublicConnectException = FlxDotNetClient.PublicConnectException;
using ServerResponseException = FlxDotNetClient.ServerResponseException;
using ServerErrorResponseException = FlxDotNetClient.ServerErrorResponseException;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// The main class of the brick.
    /// Used to retrieve a collection of updates ready to be downloaded.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Use of external classes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Use of external classes")]
    public class RenravelConnect : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Compared with ErrorCode of library exceptions below. The 13xxx codes are matched only
        /// after COM_SERVICE_BASE_CODE is subtracted from a COMException code.
        /// </summary>
        private const int CULTURE_NOT_FOUND_ERROR_CODE = 1610612737;
        private const int REGISTRY_DATA_ERROR_CODE = 1929379987;
        private const long COM_SERVICE_BASE_CODE = 2147745792L;
        private const int PRODUCT_CODE_NOT_FOUND_CODE = 13001;
        private const int PRODUCT_VERSION_NOT_FOUND_CODE = 13003;
        private const int SERVICE_NEVER_LAUNCHED_CODE = 13033;

        private readonly ConnectionCache _connectionCache;
        private ProxyDescription _renravelProxyDescription;
        private IConnect _connectObject;
        private bool _disposed;
        /// <summary>
        /// Static, so these per-product locks are shared by every RenravelConnect instance. One entry
        /// is added per distinct product code and never removed.
        /// </summary>
        private static readonly Dictionary<Guid, object> ProductLocks = new Dictionary<Guid, object>();
        #endregion

        #region Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="RenravelConnect"/> class with the default storage path.
        /// </summary>
        /// <param name="skipMultiPlatformUpdates">if true, multiplatform updates will be skipped and not shown at all</param>
        public RenravelConnect(bool skipMultiPlatformUpdates = false)
        {
            // Unlike the DirectoryInfo constructor, this one does not create the storage
            // directory. It is the only constructor that sets SkipMultiPlatformUpdates.
            SkipMultiPlatformUpdates = skipMultiPlatformUpdates;
            FncStoragePath = new DirectoryInfo(Constants.FncStoragePath);
            // May be null if the library object cannot be created. Version, ClientId and
            // StoragePath then return placeholder text instead of failing.
            _connectObject = CreateConnectObject();
            _connectionCache = new ConnectionCache(FncStoragePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RenravelConnect"/> class.
        /// </summary>
        /// <param name="storagePath">
        /// The path where downloaded updates will be stored.
        /// </param>
        public RenravelConnect(DirectoryInfo storagePath)
        {
            FncStoragePath = storagePath;
            if (!FncStoragePath.Exists)
            {
                // Created when missing, before the connection cache is built on this path.
                Directory.CreateDirectory(FncStoragePath.FullName);
            }

            _connectObject = CreateConnectObject();
            _connectionCache = new ConnectionCache(FncStoragePath);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RenravelConnect"/> class with a default storage path.
        /// </summary>
        public RenravelConnect() : this(new DirectoryInfo(Constants.FncStoragePath))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets downloaded updates storage path.
        /// </summary>
        /// <value>The FNC storage path.</value>
        public DirectoryInfo FncStoragePath { get; private set; }

        /// <summary>
        /// Gets or sets the proxy settings.
        /// </summary>
        /// <value>The proxy description.</value>
        public ProxyDescription RenravelProxyDescription
        {
            get { return _renravelProxyDescription; }
            set { _renravelProxyDescription = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [skip multi platform updates].
        /// </summary>
        /// <value>
        /// <c>true</c> if [skip multi platform updates]; otherwise, <c>false</c>.
        /// </value>
        public bool SkipMultiPlatformUpdates { get; private set; }

        /// <summary>
        /// Gets the client version.
        /// </summary>
        /// <value>The client version.</value>
        public string Version
        {
            get
            {
                if (_connectObject == null)
                    return StringTable.GetString102();
                else
                    return _connectObject.Version;
            }
        }

        /// <summary>
        /// Gets the unique identifier which MultiPlatform server uses to identify this client.
        /// If there is no client id available at this moment, returns no client id message.
        /// </summary>
        public string ClientId
        {
            get
            {
                if (_connectObject == null)
                    return StringTable.GetString103();
                else
                    return ((IClient)_connectObject).ClientId;
            }
        }

        /// <summary>
        /// Gets the client storage path.
        /// </summary>
        /// <value>The client storage path.</value>
        public string StoragePath
        {
            get
            {
                if (_connectObject == null)
                    return StringTable.GetString104();
                else
                    return _connectObject.StoragePath;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            // Calling this twice is harmless, because the second call sees _disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Retrieves a fresh set of updates from the Client Server System using English (United States) as the culture.
        /// </summary>
        /// <param name="productCode">Uniquely identifies the calling application.</param>
        /// <param name="productVersion">Locates the appropriate updates for this version of the calling application.</param>
        /// <returns>
        /// A RenravelRequest instance that you can inspect to see if the request succeeded and to display information
        /// about the updates that are available.
        /// </returns>
        public Collection<IRenravelUpdate> GetUpdates(Guid productCode, string productVersion)
        {
            // The shorter overloads fill in the production server, culture 1033 (the English
            // (United States) of the summary) and automatic platform detection.
            return GetUpdates(productCode, productVersion, NotificationServer.Production, new CultureInfo(1033), Platform.DetectAutomatically);
        }

        /// <summary>
        /// Retrieves a fresh set of updates from the Client Server System using English (United States) as the culture.
        /// </summary>
        /// <param name="productCode">Uniquely identifies the calling application.</param>
        /// <param name="productVersion">Locates the appropriate updates for this version of the calling application.</param>
        /// <param name="notificationServer">Type of notification server. Default value is NotificationServer.Production.</param>
        /// <returns>
        /// A RenravelRequest instance that you can inspect to see if the request succeeded and to display information
        /// about the updates that are available.
        /// </returns>
        public Collection<IRenravelUpdate> GetUpdates(Guid productCode, string productVersion, NotificationServer notificationServer)
        {
            return GetUpdates(productCode, productVersion, notificationServer, new CultureInfo(1033), Platform.DetectAutomatically);
        }

        /// <summary>
        /// Retrieves a fresh set of updates from the Client Server System.
        /// </summary>
        /// <param name="productCode">Uniquely identifies the calling application.</param>
        /// <param name="productVersion">Locates the appropriate updates for this version of the calling application.</param>
        /// <param name="notificationServer">Type of notification server. Default value is NotificationServer.Production.</param>
        /// <param name="cultureInfo">Identifies the specific client language that requests information from the server.</param>
        /// <returns>
        /// A RenravelRequest instance that you can inspect to see if the request succeeded and to display information
        /// about the updates that are available.
        /// </returns>
        public Collection<IRenravelUpdate> GetUpdates(Guid productCode, string productVersion, NotificationServer notificationServer, CultureInfo cultureInfo)
        {
            return GetUpdates(productCode, productVersion, notificationServer, cultureInfo, Platform.DetectAutomatically);
        }

        /// <summary>
        /// Retrieves a fresh set of updates from the Client Server System using the specified culture.
        /// </summary>
        /// <param name="productCode">Uniquely identifies the calling application.</param>
        /// <param name="productVersion">Locates the appropriate updates for this version of the calling application.</param>
        /// <param name="notificationServer">Type of notification server. Default value is NotificationServer.Production.</param>
        /// <param name="cultureInfo">Identifies the specific client language that requests information from the server.</param>
        /// <param name="platform">The OS platform used for service.</param>
        /// <returns>
        /// A RenravelRequest instance that you can inspect to see if the request succeeded and to display information
        /// about the updates that are available.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Replace Base Exception")]
        [SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers", Justification = "Needs to catch HTTP Errors which are thrown exceptions and not errors")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch MP stack trace")]
        public Collection<IRenravelUpdate> GetUpdates(Guid productCode, string productVersion, NotificationServer notificationServer, CultureInfo cultureInfo, Platform platform)
        {
            // Argument conversion runs first, so a null productVersion or cultureInfo throws
            // ArgumentNullException even on the short path below.
            string product = productCode.ToString(StringTable.GetString1()).ToUpper(CultureInfo.InvariantCulture);
            string version = ConvertParam(productVersion);
            string language = ConvertParam(cultureInfo);
            string platformString = ConvertParam(platform);

            // When the resolved server text matches this value, results come from BrickUpdate. No
            // product lock is taken and no server is contacted.
            if (GetServerUrl(notificationServer).Equals(StringTable.GetString105(), StringComparison.InvariantCultureIgnoreCase))
            {
                return BrickUpdate.GetTestUpdates(productCode, productVersion);
            }

            // Stays empty when multi-platform updates are skipped or a tolerated communication
            // error occurs.
            Collection<IRenravelUpdate> updates = new Collection<IRenravelUpdate>();

            // One product update per product at a time
            try
            {
                object lockObject;
                // The dictionary lock is held only for lookup and insertion. The per-product lock
                // below serializes checks for one product code, while different products proceed
                // in parallel.
                lock (ProductLocks)
                {
                    if (ProductLocks.ContainsKey(productCode))
                    {
                        lockObject = ProductLocks[productCode];
                    }
                    else
                    {
                        lockObject = new object();
                        ProductLocks.Add(productCode, lockObject);
                    }
                }

                lock (lockObject)
                {
                    if (!SkipMultiPlatformUpdates)
                    {
                        try
                        {
                            updates = CheckUpdates(
                                product, 
                                version, 
                                language, 
                                platformString, 
                                notificationServer);
                        }
                        catch (Exception communicationException)
                        {
                            Logger.LogError(StringTable.GetString106() + communicationException.GetType() + StringTable.GetString107() + communicationException.Message);

                            // Errors whose message contains either text are tolerated, and the
                            // empty collection is returned. Anything else is rethrown to the typed
                            // handlers below.
                            if(!communicationException.Message.Contains(StringTable.GetString108()) 
                                && !communicationException.Message.Contains(StringTable.GetString109()))
                            {
                                throw;
                            }
                        }
                    }

                    Logger.LogInfo(StringTable.GetString110() + updates.Count);
                }
            }
            catch (ServerErrorResponseException ex)
            {
                if (ex.StatusInformation != null)
                {
                    // Every branch throws, so the first status item alone decides the exception. A
                    // null or empty list ends in UnknownRenravelException.
                    foreach (var item in ex.StatusInformation)
                    {
                        switch (item.Code)
                        {
                            case MessageStatusCode.PMSI_S_PRODUCTVERSIONNOTFOUND:
                                throw new InvalidProductVersionException(productCode, productVersion, ex);

                            case MessageStatusCode.PMSI_S_PRODUCTCODENOTFOUND:
                                throw new InvalidProductCodeException(productCode, ex);

                            case MessageStatusCode.PMSI_S_CULTURENOTFOUND:
                                throw new NotSupportedCultureException(cultureInfo, ex);

                            default:
                                throw new UnknownRenravelException(ex);
                        }
                    }
                }

                // No detailed message (from USP) found
                throw new UnknownRenravelException(ex);
            }
            catch (ServerResponseException ex)
            {
                Logger.LogError(ex.Message);
                
                // A server response failure is reported as no connection to the resolved server
                // URL.
                throw new NoConnectionException(GetServerUrl(notificationServer), ex);
            }
            catch (InvalidProductLanguageException ex)
            {
                // Only this error code maps to NotSupportedCultureException. Any other language
                // error becomes UnknownRenravelException.
                if ((int)ex.ErrorCode == CULTURE_NOT_FOUND_ERROR_CODE)
                {
                    throw new NotSupportedCultureException(cultureInfo, ex);
                }

                throw new UnknownRenravelException(ex);
            }
            catch (ExternalCommException ex)
            {
                Logger.LogError(StringTable.GetString111() + ex.Message);

                // Only communication errors whose message contains this text count as no
                // connection.
                if (ex.Message.Contains(StringTable.GetString112()))
                {
                    throw new NoConnectionException(GetServerUrl(notificationServer), ex);
                }

                throw new UnknownRenravelException(ex);
            }
            catch (COMException ex)
            {
                Logger.LogError(StringTable.GetString113() + ex.Message);

                // The difference is computed as a long and then cast to int before it is compared
                // with the service codes.
                int serviceErrorCode = (int)(ex.ErrorCode - COM_SERVICE_BASE_CODE);
                Logger.LogError(string.Format(StringTable.GetString114(), ex.ErrorCode, serviceErrorCode));

                switch (serviceErrorCode)
                {
                    case PRODUCT_CODE_NOT_FOUND_CODE:
                        Logger.LogError(StringTable.GetString115());

                        // Throws only if no updates were collected before the failure; otherwise
                        // the collection is returned despite the error.
                        if (updates.Count == 0)
                        {
                            //only throw if there are no file updates available...
                            throw new InvalidProductCodeException(productCode, ex);
                        }

                        break;

                    case PRODUCT_VERSION_NOT_FOUND_CODE:
                        Logger.LogError(StringTable.GetString116());

                        if (updates.Count == 0)
                        {
                            //only throw if there are no file updates available...
                            throw new InvalidProductVersionException(productCode, productVersion, ex);
                        }

                        break;

                    case SERVICE_NEVER_LAUNCHED_CODE:
                        Logger.LogError(StringTable.GetString117());
                        throw new UnknownRenravelException(ex);
                    default:
                        throw new UnknownRenravelException(ex);
                }
            }

            return updates;
        }

        /// <summary>
        /// Any failure yields null instead of an exception, so construction still succeeds. Members
        /// that need the object check for null.
        /// </summary>
        private IConnect CreateConnectObject()
        {
            try
            {
                return ConnectFactory.GetConnect(ConnectConstants.ApplicationId, FncStoragePath.FullName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private Collection<IRenravelUpdate> CheckUpdates(string product, string version, string language, string platformString, NotificationServer notificationServer)
        {
            IConnect connection;
            try
            {
                // product came from Guid.ToString, so it parses back into the same Guid.
                connection = _connectionCache.GetConnection(new Guid(product), version, language);
            }
            catch (PublicConnectException ex)
            {
                Logger.LogError(StringTable.GetString118());
                Logger.LogError(ex.Message);
                Logger.LogError(StringTable.GetString119() + ex.Code.ToString());

                // A registry data error is reported as no connection to the registry-configured
                // server, whatever server was requested.
                if ((int)ex.ErrorCode == REGISTRY_DATA_ERROR_CODE)
                {
                    Logger.ErrorLogger(StringTable.GetString120());
                    throw new NoConnectionException(GetServerUrl(NotificationServer.FromRegistry), ex);
                }

                throw new UnknownRenravelException(ex);
            }

            IProduct product1;
            // Registers the product with version, language and platform on first use. An existing
            // product is reused, and these values are not passed to it.
            if (((IClient)connection).GetProduct(product) == null)
                product1 = ((IClient)connection).RegisterProduct(product, version, language, platformString);
            else
                product1 = ((IClient)connection).GetProduct(product);

            // Server and proxy are set on every check, so a reused product follows the current
            // arguments.
            product1.NotificationServer = GetServerUrl(notificationServer);
            // Default proxy credentials stay enabled. An explicit address and credentials,
            // possibly null, are applied only when RenravelProxyDescription is set.
            product1.Comm.ProxyUseDefaultCredentials = true;
            if (RenravelProxyDescription != null)
            {
                product1.Comm.ProxyServer = RenravelProxyDescription.ProxyAddress;
                product1.Comm.ProxyCredentials = RenravelProxyDescription.ProxyCredential;
            }

            // Get update of notification
            List<INotification> notificationsList = product1.NotificationCollectionCreate(true);

            Collection<IRenravelUpdate> updates = new Collection<IRenravelUpdate>();
            // A null list gives an empty collection.
            if (notificationsList != null)
            {
                Logger.LogInfo(
                    string.Format(StringTable.GetString121(), 
                    notificationsList.Count, product, version, language, product1.NotificationServer));

                foreach (INotification notificationItem in notificationsList)
                {
                    //Create a result set from this request with valid properties
                    //Some legacy updates are eliminated
                    var notificationUpdate = notificationItem as INotificationUpdate;
                    // Notifications that are not INotificationUpdate are dropped.
                    if (notificationUpdate != null)
                    {
                        updates.Add(new MultiPlatformUpdate(notificationUpdate, this, notificationServer));
                    }
                }
            }

            return updates;
        }

        /// <summary>
        /// Converts the cultureInfo parameter.
        /// </summary>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns>Formatted language parameter for RENRAVEL request.</returns>
        private static string ConvertParam(CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
            {
                throw new ArgumentNullException(StringTable.GetString122(), StringTable.GetString123());
            }

            // Sent as the decimal LCID, formatted invariantly.
            return cultureInfo.LCID.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the productVersion parameter.
        /// </summary>
        /// <param name="productVersion">The product version.</param>
        /// <returns>Formatted product version parameter for RENRAVEL request.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Exception explicitely thrown")]
        private static string ConvertParam(string productVersion)
        {
            if (productVersion == null)
            {
                throw new ArgumentNullException(StringTable.GetString124(), StringTable.GetString125());
            }

            // Passed through unchanged. Only null is rejected.
            return productVersion;
        }

        /// <summary>
        /// Converts the server notification server value parameter.
        /// </summary>
        /// <returns>Formatted server notification server url from flags.</returns>
        [SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers", Justification = "Read Registry method throws a non-specific exception")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Avoid Crash in Debug mode")]
        public static string GetServerUrl(NotificationServer notificationServer)
        {
            // Production is the result on every path that does not pick another server.
            string serverNotificationUrl = StringTable.GetString126();
            switch (notificationServer)
            {
                case NotificationServer.Production:
                    serverNotificationUrl = StringTable.GetString126();
                    break;

                case NotificationServer.Preproduction:
                    serverNotificationUrl = StringTable.GetString127();
                    break;

                case NotificationServer.FromRegistry:
                    try
                    {
                        // Read the notification server setting from the 32-bit machine registry
                        using (RegistryKey flxLocalMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                        {
                            // Opened read-only. A missing key leaves the production default.
                            using (RegistryKey flxRegistryKey = flxLocalMachineKey.OpenSubKey(StringTable.GetString100(), false))
                            {
                                if (flxRegistryKey != null)
                                {
                                    // A missing value reads as the default given here, which then
                                    // maps to production.
                                    string serverNotification = flxRegistryKey.GetValue(StringTable.GetString128(), StringTable.GetString129()).ToString();
                                    if (serverNotification != null)
                                    {
                                        // Upper-cased with the current culture before comparison.
                                        // Only the preproduction value selects preproduction;
                                        // anything else selects production.
                                        string serverType = serverNotification.ToUpper();
                                        if (serverType == StringTable.GetString129())
                                        {
                                            serverNotification = StringTable.GetString126();
                                        }
                                        else if (serverType == StringTable.GetString130())
                                        {
                                            serverNotification = StringTable.GetString127();
                                        }
                                        else
                                        {
                                            serverNotification = StringTable.GetString126();
                                        }

                                        if (serverNotification.Equals(StringTable.GetString127(), StringComparison.OrdinalIgnoreCase)
                                            || serverNotification.Equals(StringTable.GetString126(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            serverNotificationUrl = serverNotification;
                                        }
                                        else
                                        {
                                            Logger.LogError(StringTable.GetString131() + serverNotification);
                                            serverNotificationUrl = StringTable.GetString126();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        Logger.LogError(StringTable.GetString132());
                        Logger.LogError(StringTable.GetString133() + ex.Message);
                        serverNotificationUrl = StringTable.GetString126();
                    }
                    catch (Exception ex)
                    {
                        // Any other registry failure is logged and falls back to production, so
                        // FromRegistry never makes this method throw.
                        Logger.LogError(StringTable.GetString134());
                        Logger.LogError(StringTable.GetString135() + ex.GetType() + StringTable.GetString136() + ex.Message);
                        serverNotificationUrl = StringTable.GetString126();
                    }

                    break;

                default:
                    serverNotificationUrl = StringTable.GetString126();
                    break;
            }

            return serverNotificationUrl;
        }

        /// <summary>
        /// Converts the platform parameter.
        /// </summary>
        /// <param name="platform">The platform.</param>
        /// <returns>Formatted platform string</returns>
        private static string ConvertParam(Platform platform)
        {
            string platformString;
            switch (platform)
            {
                case Platform.Windows32Bit:
                    platformString = StringTable.GetString137();
                    break;

                case Platform.Windows64Bit:
                    platformString = StringTable.GetString138();
                    break;

                // A null platform leaves it unspecified when the product is registered.
                case Platform.DetectAutomatically:
                    platformString = null;
                    break;

                default:
                    platformString = null;
                    break;
            }

            return platformString;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        /// <filterpriority>2</filterpriority>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_connectObject != null)
                    {
                        // frees references for GC only. Does not close them
                        _connectObject = null;
                    }
                }

                // Set even when disposing is false, so any later call does nothing.
                _disposed = true;
            }
        }
        #endregion

    }
}
