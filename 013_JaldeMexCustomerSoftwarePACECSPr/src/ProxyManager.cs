using System;
using System.Collections.Generic;
using System.Net.Cache;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using Microsoft.Win32.SafeHandles;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement.Exception;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    ///  Provides services and entry points to manage HTTP proxy settings.
    /// </summary>
    public sealed class ProxyManager
    {
        #region Constructors

        /// <summary>
        /// Only static members are used, so no instances are created.
        /// </summary>
        private ProxyManager() { }

        #endregion

        #region Proxy Configuration

        /// <summary>
        /// Configures a specific WCF Client Endpoint for the proxy usage.
        /// This service acts also as a credential-requester.
        /// </summary>
        /// <typeparam name="TChannel">The interface type of the service.</typeparam>
        /// <param name="clientBase">The WCF Client for which the proxy have to be configured for.</param>
        /// <param name="parameters">See <see cref="StrategyParameters">StrategyParameters</see>.</param>
        public static void ConfigureProxy<TChannel>(ClientBase<TChannel> clientBase, StrategyParameters parameters)
            where TChannel : class
        {
            if (clientBase == null)
            {
                throw new ArgumentNullException("clientBase", "clientBase WCF service has not been provided");
            }

            if (clientBase.Endpoint == null)
            {
                throw new ArgumentNullException("clientBase", "clientBase.Endpoint : Endpoint for clientBase could not be found");
            }

            if (clientBase.Endpoint.Binding == null)
            {
                throw new ArgumentNullException("clientBase", "clientBase.Endpoint.Binding : Binding could not be found for clientBase.Endpoint");
            }

            if (clientBase.Endpoint.Address == null)
            {
                throw new ArgumentNullException("clientBase", "clientBase.Endpoint.Address : Destination address could not be found for clientBase.Endpoint");
            }

            if (clientBase.Endpoint.Address.Uri == null)
            {
                throw new ArgumentNullException("clientBase", "clientBase.Endpoint.Address.Uri : Destination Uri could not be found in clientBase.Endpoint.Address.Uri");
            }

            WebProxy webProxy = ConfigureProxy(clientBase.Endpoint.Address.Uri, parameters);
            BasicHttpBinding binding = clientBase.Endpoint.Binding as BasicHttpBinding;
            // Only a BasicHttpBinding gets the proxy. Other bindings, or a null result meaning "no
            // proxy needed", leave the binding as it was.
            if (binding != null && webProxy != null)
            {
                // Set WCF binding on selected proxy
                binding.ProxyAddress = webProxy.Address;
                // UseDefaultWebProxy is switched off after this so the explicit proxy takes
                // effect.
                binding.BypassProxyOnLocal = webProxy.BypassProxyOnLocal;

                // Deactivate use of default proxy setting
                binding.UseDefaultWebProxy = false;

                // The tested proxy, with the credentials it passed with, is what the calls go through.
                CustomBinding customBinding = new CustomBinding(binding);
                customBinding.Elements.Find<HttpTransportBindingElement>().Proxy = webProxy;
                clientBase.Endpoint.Binding = customBinding;
            }
        }

        /// <summary>
        /// Configures a specific destination for HTTP proxy usage.
        /// This service acts also as a credential-requester.
        /// </summary>
        /// <param name="destination">The Web site destination (Uri) for which the proxy
        /// configurations applies.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        /// <returns>
        /// Returns a configured WebProxy object based on the specified proxy
        /// rules for the destination specified; note that in some cases the
        /// method could return null to suggest that the proxy usage is not
        /// required.
        /// </returns>
        public static WebProxy ConfigureProxy(Uri destination, StrategyParameters parameters)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            return Configure(destination, parameters, new DefaultCredentialsRequester());
        }

        /// <summary>
        /// Configures a specific destination for HTTP proxy usage.
        /// </summary>
        /// <param name="destination">The Web site destination (Uri) for which the proxy
        /// configurations applies.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        /// <param name="credentialsRequester">An object that implements an appropriate
        /// ICredentials interface that could be used by ConfigureProxy to request
        /// user credentials in case they are required.</param>
        /// <returns>
        /// Returns a configured WebProxy object based on the specified proxy
        /// rules for the destination specified; note that in some cases the
        /// method could return null to suggest that the proxy usage is not
        /// required.
        /// </returns>
        public static WebProxy ConfigureProxy(Uri destination, StrategyParameters parameters, ICredentials credentialsRequester)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (credentialsRequester == null)
            {
                throw new ArgumentNullException("credentialsRequester");
            }

            return Configure(destination, parameters, credentialsRequester);
        }

        /// <summary>
        /// Configures a WebRequest for HTTP proxy usage. This service acts also
        /// as a credential-requester.
        /// </summary>
        /// <param name="request">The WebRequest for which the eventual proxy could
        /// be used.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        public static void ConfigureProxy(WebRequest request, StrategyParameters parameters)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Proxy detection, probing and any prompt all happen here, before the request is sent.
            request.Proxy = Configure(request.RequestUri, parameters, new DefaultCredentialsRequester());
        }

        /// <summary>
        /// Configures a WebRequest for HTTP proxy usage.
        /// </summary>
        /// <param name="request">The WebRequest for which the eventual proxy could
        /// be used.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        /// <param name="credentialsRequester">An object that implements an appropriate
        /// ICredentials interface that could be used by ConfigureProxy to request
        /// user credentials in case they are required.</param>
        public static void ConfigureProxy(WebRequest request, StrategyParameters parameters, ICredentials credentialsRequester)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (credentialsRequester == null)
            {
                throw new ArgumentNullException("credentialsRequester");
            }

            request.Proxy = Configure(request.RequestUri, parameters, credentialsRequester);
        }

        /// <summary>
        /// Configures a WebClient for HTTP proxy usage. This method acts also
        /// as a credential-requester.
        /// </summary>
        /// <param name="client">The WebClient for which the eventual proxy could
        /// be used.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        public static void ConfigureProxy(WebClient client, StrategyParameters parameters)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // BaseAddress must be an absolute URI; new Uri throws on an empty or relative value.
            client.Proxy = Configure(new Uri(client.BaseAddress), parameters, new DefaultCredentialsRequester());
        }

        /// <summary>
        /// Configures a WebClient for HTTP proxy usage.
        /// </summary>
        /// <param name="client">The WebClient for which the eventual proxy could
        /// be used.</param>
        /// <param name="parameters">The parameters that modulate the proxy configuration strategy;
        /// see <see cref="StrategyParameters">StrategyParameters</see> for a
        /// complete description.</param>
        /// <param name="credentialsRequester">An object that implements an appropriate
        /// ICredentials interface that could be used by ConfigureProxy to request
        /// user credentials in case they are required.</param>
        public static void ConfigureProxy(WebClient client, StrategyParameters parameters, ICredentials credentialsRequester)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (credentialsRequester == null)
            {
                throw new ArgumentNullException("credentialsRequester");
            }

            client.Proxy = Configure(new Uri(client.BaseAddress), parameters, credentialsRequester);
        }

        /// <summary>
        /// Returns the default proxy configuration setting <see cref="ProxyMethod">environment-based
        /// proxy</see>.
        /// </summary>
        /// <returns>A <see cref="StrategyParameters">StrategyParameters</see>
        /// filled with the default strategy configuration.
        /// </returns>
        public static StrategyParameters GetDefaultStrategy()
        {
            ProxySettings proxySettings = new ProxySettings();
            proxySettings.ManualProxyParameters = null;
            proxySettings.Method = ProxyMethod.Environment;

            StrategyParameters parameters = new StrategyParameters();
            // Verbose allows prompting, and prompted credentials are saved; this is the same
            // fallback Configure uses when parameters is null.
            parameters.Verbose = VerboseLevel.Verbose;
            parameters.SaveRequestedCredentials = true;
            parameters.CustomSettings = proxySettings;

            return parameters;
        }

        #endregion

        #region Shared settings

        /// <summary>
        /// Provides a way to load proxy settings from a local repository;
        /// many customer software applications can share common HTTP
        /// proxy settings.
        /// </summary>
        /// <returns>
        /// Returns a counted values of <see cref="ProxySettings">ProxySettings</see>
        /// complaint with the application proxy settings that could be consumed within
        /// a <see cref="StrategyParameters">StrategyParameters</see> object.
        /// Note that Host and credential could be accessed through
        /// <see cref="ProxySettings.ManualProxyParameters">ManualProxyParameters</see>.
        /// </returns>
        public static ProxySettings GetSharedProxySettings()
        {
            ProxySettings proxySettings = null;
            Uri proxyUri = null;
            
            try
            {
                // A missing file is not an error: the method then returns null.
                if (File.Exists(proxySettingsFileFullname))
                {
                    proxySettings = new ProxySettings();

                    StreamReader sr = new StreamReader(proxySettingsFileFullname);
                    try
                    {
                    // The file layout is: line 1 is the version tag, line 2 is the method as an
                    // integer, and line 3 is the host, present only for SpecificProxy. This must
                    // stay in step with the writer in ShareProxySettings.
                    string version = sr.ReadLine();
                    string methodString = sr.ReadLine();

                    // An unknown integer is still cast to ProxyMethod without validation.
                    proxySettings.Method = (ProxyMethod)Convert.ToInt32(methodString, CultureInfo.InvariantCulture);

                    if (proxySettings.Method == ProxyMethod.SpecificProxy)
                    {
                        string urlString = sr.ReadLine();
                        
                        proxyUri = new UriBuilder(urlString).Uri;
                    }

                    }
                    finally
                    {
                        sr.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new SharedProxyReadException(ExceptionResource.msgGetShareProxyFromCSApplicationsRepository, ex);
            }

            if (proxySettings != null)
            {
                try
                {
                    if (proxySettings.Method == ProxyMethod.SpecificProxy)
                    {
                        // The credential lookup key is "CS_" plus the proxy host, the same key
                        // that ShareProxySettings writes.
                        NetworkCredential cr = LoadFromCredentialsSet(string.Format(CultureInfo.InvariantCulture, "CS_{0}", proxyUri.Host));
                        // Without a stored credential, ManualProxyParameters stays null even when
                        // the method is SpecificProxy.
                        if (cr != null)
                        {
                            proxySettings.ManualProxyParameters = new ProxyAccessDescriptor();
                            UriBuilder host = new UriBuilder(proxyUri);
                            proxySettings.ManualProxyParameters.Host = host.Uri;
                            proxySettings.ManualProxyParameters.SetCredentials(cr);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new SharedProxyReadException(ExceptionResource.msgGetShareProxyFromCredentialsSet, ex);
                }
            }

            return proxySettings;
        }

        /// <summary>
        /// Shares proxy settings specified in its parameter in a local repository;
        /// many customer software applications can use the same proxy settings.
        /// </summary>
        /// <param name="settings"> The proxy settings to share.</param>
        public static void ShareProxySettings(ProxySettings settings)
        {
            try
            {
                FileInfo proxySettingsFileInfo = new FileInfo(proxySettingsFileFullname);

                // The directory is created first because StreamWriter does not create missing
                // folders.
                if (!proxySettingsFileInfo.Directory.Exists)
                {
                    Directory.CreateDirectory(proxySettingsFileInfo.Directory.FullName);
                }

                // The file is rewritten completely on every call.
                StreamWriter sw = new StreamWriter(proxySettingsFileFullname);
                try
                {
                sw.WriteLine("VERSION_V1");
                sw.WriteLine((int)settings.Method);
                if (settings.Method == ProxyMethod.SpecificProxy)
                {
                    sw.WriteLine(settings.ManualProxyParameters.Host);
                }
                }
                finally
                {
                    sw.Close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SharedProxyWriteException(ExceptionResource.msgShareProxyInCSApplicationsRepository, ex);
            }

            try
            {
                // The credential is saved in a separate step. If that step fails, the settings
                // file has already been written, and the failure is reported with a different
                // message.
                if (settings.Method == ProxyMethod.SpecificProxy && settings.ManualProxyParameters != null)
                {
                    SaveToCredentialsSet(string.Format(CultureInfo.InvariantCulture, "CS_{0}", settings.ManualProxyParameters.Host.Host), settings.ManualProxyParameters.GetCredentials());
                }
            }
            catch (System.Exception ex)
            {
                throw new SharedProxyWriteException(ExceptionResource.msgShareProxyInCredentialsSet, ex);
            }
        }

        #endregion

        #region Internal service methods

        internal static bool ExtractDomainFromUser(string user, ref string userName, ref string domain)
        {
            if (user != null)
            {
                // '@' is checked first, so a name containing both separators is split on '@'. Only
                // the first two parts are kept: "a@b@c" gives userName "a" and domain "b".
                if (user.Contains("@"))
                {
                    string[] userArray = user.Split('@');
                    userName = userArray[0];
                    domain = userArray[1];
                    return true;
                }
                if (user.Contains("\\"))
                {
                    string[] userArray = user.Split('\\');
                    domain = userArray[0];
                    userName = userArray[1];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Throws on null input. Otherwise it returns a copy whose UserName and Domain are split
        /// out when the user name carries a domain.
        /// </summary>
        internal static NetworkCredential ExtractDomainFromUser(NetworkCredential credentials)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException();
            }

            // The result is a new object, so the credential passed in is never modified.
            NetworkCredential newCredential = new NetworkCredential(credentials.UserName, credentials.Password, credentials.Domain);

            string username = credentials.UserName;
            string domain = credentials.Domain;
            if (ExtractDomainFromUser(username, ref username, ref domain))
            {
                newCredential.UserName = username;
                newCredential.Domain = domain;
            }

            return newCredential;
        }

        #endregion

        #region Private methods

        private static string GetProxySettingsFileFullname()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string subFolder = @"Proxy\Settings\Subfolder";
            string settingsFile = @"ProxySettings.txt";

            string sharedProxySettingsFilepath = Path.Combine(folder, subFolder);
            sharedProxySettingsFilepath = Path.Combine(sharedProxySettingsFilepath, settingsFile);

            return sharedProxySettingsFilepath;
        }

        private static WebProxy Configure(Uri destination, StrategyParameters parameters, ICredentials credentialsRequester)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            StrategyParameters tmpParameters = parameters;
            // When parameters is null, the default strategy applies (Environment method, prompting
            // allowed).
            if (parameters == null)
            {
                //use the default settings
                tmpParameters = GetDefaultStrategy();
            }

            ProxyMethod currentProxyMethod = ProxyMethod.Environment;
            // Without CustomSettings the method stays Environment.
            if (tmpParameters.CustomSettings != null)
            {
                currentProxyMethod = tmpParameters.CustomSettings.Method;
            }

            //if no ProxyMethod was selected proxy could stay unset
            if (currentProxyMethod == ProxyMethod.NoProxy)
            {
                return null;
            }

            //using a specific configured proxy
            if (currentProxyMethod == ProxyMethod.SpecificProxy)
            {
                //no parameter configured
                if (tmpParameters.CustomSettings.ManualProxyParameters == null)
                {
                    // SpecificProxy needs a host and credentials. Settings loaded by
                    // GetSharedProxySettings leave ManualProxyParameters null when no credential
                    // is stored, and end up here.
                    throw new WrongProxyException(ExceptionResource.msgWrongProxy);
                }

                NetworkCredential cred = tmpParameters.CustomSettings.ManualProxyParameters.GetCredentials();
                WebProxy webProxy = null;
                try
                {
                    webProxy = TestConnection(cred, tmpParameters.CustomSettings.ManualProxyParameters.Host, destination);
                }
                catch (WrongCredentialsException ex)
                {
                    ex.TestedWebProxy = webProxy;
                    throw;
                }
                catch (WrongProxyException ex2)
                {
                    ex2.TestedWebProxy = ex2.TestedWebProxy ?? webProxy;
                    throw;
                }

                return webProxy;
            }
            
            //using the environment proxy
            if (currentProxyMethod == ProxyMethod.Environment)
            {
                Uri proxyUri = null;

                // get the system proxy
                IWebProxy systemProxy = WebRequest.GetSystemWebProxy();

                if (systemProxy == null)
                {
                    return null;
                }

                // get the destination proxy
                proxyUri = systemProxy.GetProxy(destination);

                // if there is no proxy
                if (proxyUri == null || proxyUri == destination)
                {
                    // GetProxy returns null (.NET) or the destination itself (.NET Framework) when
                    // the destination bypasses the proxy: a direct connection is used.
                    return null;
                }

                // there is a proxy : try NETWORK CREDENTIAL
                WebProxy webProxy = null;
                try
                {
                    // The first attempt sends no credentials at all; only a 407 moves on to the
                    // credential list.
                    webProxy = TestConnection(null, proxyUri, destination);
                    return webProxy;
                }
                catch (WrongCredentialsException)
                {
                }
                catch (WrongProxyException ex)
                {
                    ex.TestedWebProxy = ex.TestedWebProxy ?? webProxy;
                    throw;
                }

                // Credentials are tried in this order: the encrypted entry saved after an earlier
                // prompt, the default network credentials, an entry stored under the bare host
                // name, and the default credentials. The first one that passes wins. A
                // WrongProxyException from any attempt stops the whole search.
                List<ICredentials> credList = new List<ICredentials>();

                // Try the saved one
                NetworkCredential savedPformCredentials = LoadFromCredentialsSet(string.Format(CultureInfo.InvariantCulture, "CS_ENV_{0}", proxyUri.Host));
                if (savedPformCredentials != null)
                {
                    // Entries under "CS_ENV_" are written in encrypted form after a prompt (see
                    // below), so they must be decrypted with the same user key and entropy before
                    // they are tested.
                    decryptCredentialSetPassword(ref savedPformCredentials);
                    credList.Add(savedPformCredentials);
                }

                // try DefaultNetworkCredentials
                NetworkCredential defaultNetworkCreds = CredentialCache.DefaultNetworkCredentials;
                if (defaultNetworkCreds != null)
                {
                    credList.Add(defaultNetworkCreds);
                }

                // try normal loading with hostname
                NetworkCredential cr = LoadFromCredentialsSet(proxyUri.Host);
                if (cr != null)
                {
                    credList.Add(cr);
                }
                
                // load the user default credential
                NetworkCredential defaultCreds = CredentialCache.DefaultCredentials as NetworkCredential;
                if (defaultCreds != null)
                {
                    credList.Add(defaultCreds);
                }

                // Test these credentialsList
                webProxy = null;
                foreach (NetworkCredential nc in credList)
                {
                    try
                    {
                        webProxy = TestConnection(nc, proxyUri, destination);
                        return webProxy;
                    }
                    catch (WrongCredentialsException)
                    {
                        //Do Nothing
                    }
                    catch (WrongProxyException ex)
                    {
                        ex.TestedWebProxy = ex.TestedWebProxy ?? webProxy;
                        throw;
                    }
                }

                // In Silent mode the user is never prompted; running out of candidate credentials
                // ends the search here.
                if (webProxy == null && tmpParameters.Verbose == VerboseLevel.Silent)
                {
                    throw new WrongCredentialsException(ExceptionResource.msgWrongCredentials);
                }

                // No credential works -> FORM
                if (credentialsRequester == null)
                {
                    // Default handler
                    credentialsRequester = new DefaultCredentialsRequester();
                }

                // prompt the user for credentialsList while not exception
                bool promptcontinue = true;
                // The loop repeats the prompt after each 407. It ends only on success, on
                // cancellation (a null credential), or on a proxy failure.
                while (promptcontinue)
                {
                    // The proxy URI is passed as the target and the auth type is empty; only the
                    // returned NetworkCredential is used.
                    NetworkCredential credential = credentialsRequester.GetCredential(proxyUri, String.Empty);

                    // A null credential from the requester means the user cancelled. That is
                    // reported separately from wrong credentials.
                    if (credential == null)
                    {
                        throw new RequestCancelledException(ExceptionResource.msgRequestCancelled);
                    }

                    try
                    {
                        webProxy = TestConnection(credential, proxyUri, destination);

                        if (webProxy != null)
                        {
                            if (tmpParameters.SaveRequestedCredentials)
                            {
                                // Encryption overwrites the password on the prompted credential
                                // itself. It is done only after a successful test, and the
                                // returned proxy holds its own copy of the credential, so it keeps
                                // the plain password.
                                encryptCredentialSetPassword(credential);
                                // Prompted credentials go under "CS_ENV_<host>", which keeps them
                                // apart from the "CS_<host>" entries written by
                                // ShareProxySettings. Those shared entries are stored and read
                                // without this encryption.
                                SaveToCredentialsSet(string.Format(CultureInfo.InvariantCulture, "CS_ENV_{0}", proxyUri.Host), credential);
                            }

                            return webProxy;
                        }

                        throw new WrongProxyException(ExceptionResource.msgWrongProxy);
                    }
                    catch (WrongCredentialsException)
                    {
                        //Do Nothing
                    }
                    catch (WrongProxyException ex)
                    {
                        ex.TestedWebProxy = ex.TestedWebProxy ?? webProxy;
                        throw;
                    }
                }
            }

            // This is reached only for ProxyMethod values other than NoProxy, SpecificProxy and
            // Environment.
            return null;
        }

        /// <summary>
        /// Replaces the password in place with its DPAPI user-key encryption; null credentials or
        /// null passwords are left untouched.
        /// </summary>
        private static void encryptCredentialSetPassword(NetworkCredential plainTextCredentials)
        {
            if ((plainTextCredentials != null) && (plainTextCredentials.Password != null))
            {
                plainTextCredentials.Password = DPAPI.Encrypt(DPAPI.KeyType.UserKey, plainTextCredentials.Password, "<DPAPI_ENTROPY_PLACEHOLDER>");
            }
        }

        /// <summary>
        /// Reverses encryptCredentialSetPassword, and needs the same entropy string to succeed.
        /// </summary>
        private static void decryptCredentialSetPassword(ref NetworkCredential encryptedCredentials)
        {
            if ((encryptedCredentials != null) && (encryptedCredentials.Password != null))
            {
                string unused;
                encryptedCredentials.Password = DPAPI.Decrypt(encryptedCredentials.Password, "<DPAPI_ENTROPY_PLACEHOLDER>", out unused);
            }
        }
        
        private static WebProxy TestConnection(NetworkCredential credToTest, Uri proxyUri, Uri destinationUri)
        {
            if (credToTest != null)
            {
                // This works on a copy, so the caller's credential keeps its original UserName and
                // Domain. The copy is what ends up in proxy.Credentials.
                credToTest = ExtractDomainFromUser(credToTest);
            }

            WebProxy proxy = new WebProxy(proxyUri);

            // Default credentials are switched off on both the proxy and the request, so only
            // credToTest is ever sent. A null credToTest therefore tests anonymous access.
            proxy.UseDefaultCredentials = false;
            proxy.Credentials = credToTest;
            
            HttpWebRequest req = WebRequest.Create(destinationUri) as HttpWebRequest;

            // The timeout is in milliseconds; the default of 5000 gives each probe 5 seconds. In
            // the Environment path several probes can run one after another, so the total wait is
            // a multiple of this value.
            req.Timeout = ProxyTestTimeout;
            // OPTIONS is a light request used only to probe the path through the proxy. The
            // response body is never read.
            req.Method = "OPTIONS";
            req.Proxy = proxy;
            req.UseDefaultCredentials = false;
            // Caching is disabled so that a cached reply cannot make an unreachable proxy or
            // rejected credentials look as if they work.
            req.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

            HttpWebResponse res;

            try
            {
                res = (HttpWebResponse)req.GetResponse();
                res.Close();
            }
            catch (WebException ex)
            {
                res = ex.Response as HttpWebResponse;
                if (res != null)
                {
                    // A 407 response is the only answer read as a credential problem. Any other
                    // HTTP status, even an error such as 404 or 500, shows that the proxy
                    // forwarded the request, so the proxy is returned as working.
                    HttpStatusCode statusCode = res.StatusCode;
                    res.Close();
                    if (statusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        throw new WrongCredentialsException(ExceptionResource.msgWrongCredentials);
                    }

                    return proxy;
                }
                
                // When no HTTP response arrived at all (for example a timeout, a DNS failure or a
                // refused connection), the proxy itself is considered unreachable.
                WrongProxyException newEx = new WrongProxyException(ExceptionResource.msgWrongProxy);
                newEx.TestedWebProxy = proxy;
                throw newEx;
            }

            return proxy;
        }

        #endregion

        #region Secured Windows CredentialsSet access

        private static bool SaveToCredentialsSet(string proxyUriHost, NetworkCredential networkCred)
        {
            if (networkCred == null)
            {
                throw new ArgumentNullException("networkCred"); 
            }

            string localUserName = networkCred.UserName;
            if (!string.IsNullOrEmpty(networkCred.Domain))
            {
                localUserName = networkCred.Domain + "\\" + networkCred.UserName;
            }

            // This writes a Generic credential with Enterprise persistence under the given key,
            // replacing any entry with the same key.
            NativeMethods.WriteCred(proxyUriHost, localUserName, networkCred.Password);

            return true;
        }

        /// <summary>
        /// Reads the credentials stored in Windows Credentials for the host
        /// </summary>
        /// <param name="host">Host as key</param>
        /// <returns>The stored NetworkCredential, or null if none is stored</returns>
        private static NetworkCredential LoadFromCredentialsSet(string host)
        {

            NetworkCredential credentials = NativeMethods.ReadCred(host);
            if (credentials != null)
            {
                credentials = ExtractDomainFromUser(credentials);
            }

            return credentials;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The path is resolved once, when the type is initialised, under the current user's
        /// LocalApplicationData folder.
        /// </summary>
        private static string proxySettingsFileFullname = GetProxySettingsFileFullname();

        private static int proxyTestTimeout = 5000;
        /// <summary>
        /// Time to wait until proxy test timeout.
        /// </summary>
        public static int ProxyTestTimeout
        {
            get { return proxyTestTimeout; }
            set { proxyTestTimeout = value; }
        }

        #endregion
    }

    /// <summary>
    /// Contains the proxy operation parameters for configuration Strategy.
    /// </summary>
    public class StrategyParameters
    {
        private ProxySettings customSettings;
        private bool saveRequestedCredentials;
        private VerboseLevel verbose;

        /// <summary>
        /// Gets or sets a value indicating whether to store credentials.
        /// Default value:<b>false</b>.
        /// </summary>
        public bool SaveRequestedCredentials
        {
            get { return saveRequestedCredentials; }
            set { saveRequestedCredentials = value; }
        }

        /// <summary>
        /// Gets or sets a value that represents the level of detail of the prompt window.
        /// </summary>
        public VerboseLevel Verbose
        {
            get { return verbose; }
            set { verbose = value; }
        }

        /// <summary>
        /// Gets or sets a value that represents the custom proxy settings
        /// </summary>
        public ProxySettings CustomSettings
        {
            get { return customSettings; }
            set { customSettings = value; }
        }
    }

    /// <summary>
    /// This class manages access to OS API
    /// </summary>
    public sealed class NativeMethods
    {
        /// <summary>
        /// Only static members are used, so no instances are created.
        /// </summary>
        private NativeMethods() { }

        #region OS_Use_CredentialsSet

        /// <summary>
        /// Information used to customize the credentials dialog box.
        /// </summary>
        /// <remarks>
        /// As defined in wincred.h
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CredUI_Info
        {
            /// <summary>
            /// DWORD -> unsigned int -> uint
            /// </summary>
            public uint cbSize;               // size of this structure

            /// <summary>
            /// HWND -> IntPtr handle of the parent window
            /// </summary>
            public IntPtr hwndParent;

            /// <summary>
            /// If the other string members (for example, pszCaptionText) contain NULL, this variable can specify an 
            /// alternate message to display on the credential dialog. 
            /// LPCTSTR -> Long pointer to a Const TSTR (T = 8 bits depending on TCHAR.h specification)
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszMessageText;

            /// <summary>
            /// In the case where the application is supplying the username to the dialog box, 
            /// and the user needs to supply only the password, place the application-defined caption text in pszCaptionText. 
            /// Note that pszCaptionText may contain NULL.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszCaptionText;

            /// <summary>
            ///If non-NULL, specifies a handle to a custom bitmap to display. If your application specifies a small bitmap, 
            ///it is used in place of the key icon. If your application specifies a large bitmap, it is displayed instead 
            ///of the key icon and the application and server names. 
            /// HBITMAP -> IntPtr handle of the bitmap
            /// </summary>
            public IntPtr hbmBanner;
        }
        #endregion

        #region CredMan_bindings

        /// <summary>
        /// Constants
        /// </summary>
        private const int USERNAME_MAX_CHARS = 255;
        private const int PASSWORD_MAX_CHARS = 255;

        /// <summary>
        /// Windows credentials bindings
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint CredUIPromptForCredentials(ref CredUI_Info pUiInfo, string pszTargetName,
        IntPtr Reserved, uint dwAuthError, StringBuilder pszUserName, uint ulUserNameMaxChars, StringBuilder pszPassword, uint ulPasswordMaxChars,
        ref bool pfSave, uint dwFlags);

        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CredRead(String target, CredentialType type, int reservedFlag, out IntPtr CredentialPtr);

        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CredWrite([In] ref NativeCredential userCredential, [In] uint flags);

        [DllImport("Advapi32.dll", SetLastError = true)]
        static extern bool CredFree([In] IntPtr cred);
        #endregion Credentials APIs

        /// <summary>
        /// Credential Manager Method to request user credentials
        /// </summary>
        /// <param name="pTargetName">Target Name for the credentials</param>
        /// <param name="pTitle">Title of the form</param>
        /// <param name="pLogo">SM Logo to use</param>
        /// <param name="pMessage">Message to show in the form</param>
        /// <param name="pUserName">In: Username default value, Out: user name entered by user</param>
        /// <param name="pPassword">In: Password default value, Out: plain text password entered by user</param>
        /// <param name="pRememberMeAvailable">If application being used</param>
        /// <param name="pRememberMeIsChecked">State of the remember me checkbox</param>
        /// <returns></returns>
        public static CredentialUIReturnCode OpenCredentialsWindow(string pTargetName,
                                                                    string pTitle,
                                                                    Bitmap pLogo,
                                                                    string pMessage,
                                                                    ref string pUserName,
                                                                    ref string pPassword,
                                                                    bool pRememberMeAvailable,
                                                                    ref bool pRememberMeIsChecked)
        {
            CredUI_Info credUiInfo = new CredUI_Info();
            credUiInfo.hwndParent = IntPtr.Zero; // We don't support calling from a UI thread for the moment
            credUiInfo.pszCaptionText = pTitle;
            credUiInfo.pszMessageText = pMessage;
            credUiInfo.hbmBanner = IntPtr.Zero; // We don't support the use of banners for the moment
            // The size depends only on the struct type, so it can be set after the other fields.
            credUiInfo.cbSize = (uint)Marshal.SizeOf(credUiInfo);

            uint authErrorCode = 0;

            // Ensuring maximum size
            StringBuilder usernameString = new StringBuilder(pUserName, USERNAME_MAX_CHARS);
            uint userNameMaxChars = Convert.ToUInt32(USERNAME_MAX_CHARS);
            StringBuilder passwordString = new StringBuilder(pPassword, PASSWORD_MAX_CHARS);
            uint passwordMaxChars = Convert.ToUInt32(PASSWORD_MAX_CHARS);
            bool rememberMeChecked = pRememberMeIsChecked;

            // Please refer to CREDUI_FLAGS on MSDN.
            uint theFlags = 0x40000 |     /* GENERIC_CREDENTIALS: user and password are not certs */
                            0x80 |        /* ALWAYS_SHOW_UI */
                            0x2;          /* DO_NOT_PERSIST: credential not persisted in Windows Credential Set */

            uint returnValue = CredUIPromptForCredentials(
                    ref credUiInfo,        // CredUI_Info structure
                    pTargetName,           // Target for the credentials: one credential per host
                    IntPtr.Zero,           // Reserved
                    authErrorCode,         // Extended error information, 0 for no error
                    usernameString,        // User name string builder
                    userNameMaxChars,      // Max number of char for user name
                    passwordString,        // Password string builder
                    passwordMaxChars,      // Max number of char for password
                    ref rememberMeChecked, // Remember me checkbox state
                    theFlags);             // Flags for the CredUIPromptForCredentials call

            // Get the user name returned by the CredUIPromptForCredentials
            pUserName = usernameString.ToString();
            // Get the password returned by the CredUIPromptForCredentials
            pPassword = passwordString.ToString();
            // Get the credential state returned by the CredUIPromptForCredentials
            pRememberMeIsChecked = rememberMeChecked;

            // The native return value is cast directly, so codes missing from
            // CredentialUIReturnCode come through as unnamed values.
            return (CredentialUIReturnCode)returnValue;
        }

        public static int WriteCred(string key, string userName, string password)
        {
            byte[] byteArray = Encoding.Unicode.GetBytes(password);
            // Encoding.Unicode uses two bytes per character for common text, so 512 bytes allows
            // about 256 characters. The check runs before any native memory is allocated for the
            // credential.
            if (byteArray.Length > 512)
            {
                throw new ArgumentOutOfRangeException("password", "The secret message has exceeded 512 bytes.");
            }

            // CredentialBlobSize is the byte length of the UTF-16 password, the same measure that
            // is checked above.
            NativeCredential userCredential = NativeCredential.GetNativeCredential(
                new Credential
                {
                    TargetName = key,
                    CredentialBlob = password,
                    CredentialBlobSize = (uint)Encoding.Unicode.GetBytes(password).Length,
                    UserName = userName,
                    AttributeCount = 0,
                    Attributes = IntPtr.Zero,
                    Comment = null,
                    TargetAlias = null,
                    Type = CredentialType.Generic,
                    Persist = CredentialPersistence.Enterprise
                });

            try
            {
            if (!CredWrite(ref userCredential, 0))
            {
                int lastError = Marshal.GetLastWin32Error();
                throw new ApplicationException(
                    string.Format(CultureInfo.CurrentCulture, "CredWrite failed with the error code {0}.", lastError)
                    );
            }
            }
            finally
            {
                Marshal.ZeroFreeCoTaskMemUnicode(userCredential.CredentialBlob);
                Marshal.FreeCoTaskMem(userCredential.TargetName);
                Marshal.FreeCoTaskMem(userCredential.UserName);
            }

            return 0;
        }

        public static NetworkCredential ReadCred(string key)
        {
            NetworkCredential networkCredential = null;

            if (string.IsNullOrEmpty(key))
            {
                return networkCredential;
            }

            // This marks the following code as a constrained execution region, so the handle
            // wrapping below is not interrupted by runtime-injected failures.
            RuntimeHelpers.PrepareConstrainedRegions();
            IntPtr credPointer;

            bool result = CredRead(key, CredentialType.Generic, 0, out credPointer);
            // The last Win32 error is read straight after CredRead, before any other call into
            // native code can overwrite it.
            int lastError = Marshal.GetLastWin32Error();

            if (result)
            {
                // Disposing the handle calls CredFree on the buffer that CredRead allocated. The
                // NetworkCredential is built inside the using block, before that memory is freed.
                using (CriticalCredentialHandle credHandle = new CriticalCredentialHandle(credPointer))
                {
                    Credential storedCredential = credHandle.GetCredential();
                    networkCredential = new NetworkCredential(storedCredential.UserName, storedCredential.CredentialBlob);
                }
            }
            else if (lastError != 1168)
            {
                // Any CredRead failure other than error code 1168 is raised. With code 1168 the
                // method falls through and returns null, which callers treat as "nothing stored".
                string message = string.Format("ReadCred failed with the error code {0}.", lastError);
                throw new System.Exception(message);
            }

            return networkCredential;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct NativeCredential
        {
            public uint Flags;
            public CredentialType Type;
            public IntPtr TargetName;
            public IntPtr Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public uint CredentialBlobSize;
            public IntPtr CredentialBlob;
            public uint Persist;
            public uint AttributeCount;
            public IntPtr Attributes;
            public IntPtr TargetAlias;
            public IntPtr UserName;

            /// <summary>
            /// Comment, TargetAlias and attributes are always null or zero; only the type,
            /// persistence, target, blob and user name are carried over.
            /// </summary>
            internal static NativeCredential GetNativeCredential(Credential cred)
            {
                NativeCredential ncred = new NativeCredential();
                ncred.AttributeCount = 0;
                ncred.Attributes = IntPtr.Zero;
                ncred.Comment = IntPtr.Zero;
                ncred.TargetAlias = IntPtr.Zero;
                ncred.Type = cred.Type;
                ncred.Persist = (uint)cred.Persist;
                ncred.CredentialBlobSize = cred.CredentialBlobSize;
                // The three strings are copied into CoTaskMem buffers, and the struct keeps only
                // their addresses for CredWrite.
                ncred.TargetName = Marshal.StringToCoTaskMemUni(cred.TargetName);
                ncred.CredentialBlob = Marshal.StringToCoTaskMemUni(cred.CredentialBlob);
                ncred.UserName = Marshal.StringToCoTaskMemUni(cred.UserName);
                return ncred;
            }
        }

        sealed class CriticalCredentialHandle : CriticalHandleZeroOrMinusOneIsInvalid
        {
            // Set the handle.
            internal CriticalCredentialHandle(IntPtr preexistingHandle)
            {
                // Ownership of the buffer from CredRead passes to this handle, which frees it in
                // ReleaseHandle.
                SetHandle(preexistingHandle);
            }

            internal Credential GetCredential()
            {
                // A zero or -1 pointer counts as invalid, as defined by
                // CriticalHandleZeroOrMinusOneIsInvalid.
                if (!IsInvalid)
                {
                    // Get the Credential from the mem location
                    NativeCredential ncred = (NativeCredential)Marshal.PtrToStructure(handle, typeof(NativeCredential));

                    // Create a managed Credential type and fill it with data from the native counterpart.
                    Credential cred = new Credential
                    {
                        CredentialBlobSize = ncred.CredentialBlobSize,
                        CredentialBlob = Marshal.PtrToStringUni(ncred.CredentialBlob, (int)ncred.CredentialBlobSize / 2),
                        UserName = Marshal.PtrToStringUni(ncred.UserName),
                        TargetName = Marshal.PtrToStringUni(ncred.TargetName),
                        TargetAlias = Marshal.PtrToStringUni(ncred.TargetAlias),
                        Type = ncred.Type,
                        Flags = ncred.Flags,
                        Persist = (CredentialPersistence)ncred.Persist
                    };
                    return cred;
                }
                throw new InvalidOperationException("Invalid CriticalHandle!");
            }

            // Perform any specific actions to release the handle in the ReleaseHandle method.
            // Often, you need to use Pinvoke to make a call into the Win32 API to release the 
            // handle. In this case, however, we can use the safe critical handle library.
            override protected bool ReleaseHandle()
            {
                // If the handle was set, free it. Return success.
                if (!IsInvalid)
                {
                    // NOTE: We should also ZERO out the memory allocated to the handle, before free it!! 
                    // There is no way to do this with the CriticalHandle Class

                    // Free the handle
                    NativeMethods.CredFree(handle);

                    // Mark the handle as invalid for future users.
                    SetHandleAsInvalid();
                    return true;
                }
                // Return false. 
                return false;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct Credential
        {
            public UInt32 Flags;
            public CredentialType Type;
            public string TargetName;
            public string Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public UInt32 CredentialBlobSize;
            public string CredentialBlob;
            public CredentialPersistence Persist;
            public UInt32 AttributeCount;
            public IntPtr Attributes;
            public string TargetAlias;
            public string UserName;
        }
    }
}
