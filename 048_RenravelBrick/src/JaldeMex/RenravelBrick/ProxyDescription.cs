using System.Net;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Class ProxyDescription.
    /// </summary>
    public class ProxyDescription
    {
        /// <summary>
        /// Gets or sets the external communication proxy server address.
        /// </summary>
        /// <value>The external communication proxy server address.</value>
        public string ProxyAddress { get; set; }

        /// <summary>
        /// Gets or sets the external communication proxy server credentials.
        /// </summary>
        /// <value>The external communication proxy server credentials. Null by default.</value>
        public NetworkCredential ProxyCredential { get; set; }
    }
}
