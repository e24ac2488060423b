namespace JaldeMex.SoftwareUpdate
{
    using System.Net;

    public static class InternetUtilities
    {
        /// <summary>
        /// Adds TLS 1.2 to the protocols that web requests of this process may use.
        /// </summary>
        public static void EnableTls12()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
