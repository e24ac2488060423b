using System;
using System.Globalization;
using System.Net;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    /// Asks the user for proxy credentials through the Windows credentials window.
    /// Returns null when the user cancels.
    /// </summary>
    public class DefaultCredentialsRequester : ICredentials
    {
        /// <summary>
        /// Prompts the user for the credentials of the given proxy.
        /// </summary>
        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            string userName = string.Empty;
            string password = string.Empty;
            bool remember = false;
            CredentialUIReturnCode code = NativeMethods.OpenCredentialsWindow(
                uri.Host,
                ExceptionResource.msgCredentialsTitle,
                null,
                string.Format(CultureInfo.CurrentCulture, ExceptionResource.msgCredentialsMessage, uri.Host),
                ref userName,
                ref password,
                false,
                ref remember);

            if (code != CredentialUIReturnCode.NoError)
            {
                return null;
            }

            return new NetworkCredential(userName, password);
        }
    }
}
